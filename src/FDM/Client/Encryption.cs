using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FDM.Client {
	/// <summary>
	/// Converts between a string and a hex text that carries a random IV and 3DES ciphertext. Both
	/// directions must use the same passphrase.
	/// </summary>
	internal static class Encryption {
		/// <summary>
		/// Static string encryption method.
		/// </summary>
		/// <param name="s">
		/// Input string to be encrypted.
		/// </param>
		/// <param name="passphrase">
		/// Passphrase used to encrypt the data.
		/// The passphrase is an encryption key.
		/// If lost, the encrypted data cannot be retrived.
		/// </param>
		/// <returns>Encrypted string.</returns>
		internal static string Encrypt(string s, string passphrase) {
			// Whitespace-only input is rejected here, while Decrypt returns an empty string for
			// the same input.
			if(StringHelper.IsNullOrWhiteSpace(s))
				throw new ArgumentNullException("s");

			if(StringHelper.IsNullOrWhiteSpace(passphrase))
				throw new ArgumentNullException("passphrase");

			try {
				// Step 1. We hash the passphrase using MD5
				// We use the MD5 hash generator as the result is a 16-byte key used by 3DES.
				UTF8Encoding utf8 = new UTF8Encoding();
				byte[] dataToEncrypt = utf8.GetBytes(s);
				TripleDESCryptoServiceProvider tDESalg = new TripleDESCryptoServiceProvider();

				// This is our secret key. Must be the same on every system in order to 
				// be able to decrypt.
				MD5CryptoServiceProvider MD5provider = new MD5CryptoServiceProvider();
				// MD5 yields 16 bytes, which is a valid two-key 3DES key length, so a passphrase
				// of any length maps to a usable key.
				tDESalg.Key = MD5provider.ComputeHash(utf8.GetBytes(passphrase));

				// Step 2. Create the initialization vector
				tDESalg.GenerateIV();

				// Step 3. Create and run the encryptor - this is where the encryption occurs
				ICryptoTransform encryptor = tDESalg.CreateEncryptor();
				// A fresh IV is generated on every call, so encrypting the same text twice gives
				// different output.
				byte[] encryptedData = encryptor.TransformFinalBlock(dataToEncrypt, 0, dataToEncrypt.Length);
				encryptor.Dispose();
				MD5provider.Dispose();

				// Step 4. What's returned is the bytes of the encrypted data, including
				// the bytes of the initialization vector
				// Convert this "byte array" into a "string"
				StringBuilder ret = new StringBuilder();
				const string HEX = "0123456789ABCDEF";

				// The first part is the initialization vector, with its length in front (hex encoded)
				ret.Append(tDESalg.IV.Length.ToString("X4"));
				foreach(byte currentByte in tDESalg.IV) {
					ret.Append(HEX[currentByte >> 4]);
					ret.Append(HEX[currentByte & 0xf]);
				}

				// The rest is the encrypted data
				foreach(byte currentByte in encryptedData) {
					ret.Append(HEX[currentByte >> 4]);
					ret.Append(HEX[currentByte & 0xf]);
				}

				// This is disposed only after the IV has been written out above, because the IV is
				// read from this object.
				tDESalg.Dispose();
				return ret.ToString();
			} catch(Exception ex) {
				Log.Debug(ex);
				throw;
			}
		}

		/// <summary>
		/// Static string decryption method.
		/// </summary>
		/// <param name="s">
		/// Input encrypted string to be decrypted.
		/// </param>
		/// <param name="passphrase">
		/// Passphrase used to encrypt the data.
		/// The passphrase is an encryption key.
		/// If lost, the encrypted data cannot be retrived.
		/// </param>
		/// <returns>Decrypted string.</returns>
		internal static string Decrypt(string s, string passphrase) {
			if(StringHelper.IsNullOrWhiteSpace(s))
				return string.Empty;
			
			if(StringHelper.IsNullOrWhiteSpace(passphrase))
				return string.Empty;

			try {
				// Step 1. Convert the hex encoded string to bytes
				byte[] bytes = new byte[s.Length / 2];
				// The table is indexed by the upper-cased character minus '0', which is why
				// lower-case digits also work.
				int[] hexDigits = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0, 0, 10, 11, 12, 13, 14, 15 };
				int i = 0;
				for(int j = 0; j < s.Length; j += 2) {
					bytes[i] = (byte)((hexDigits[Char.ToUpper(s[j + 0]) - '0'] << 4) | hexDigits[Char.ToUpper(s[j + 1]) - '0']);
					i++;
				}

				// Step 2. Extract the initialization vector
				// Get the length of the IV
				if(2 > bytes.Length)
					return string.Empty;

				// The first two bytes are the "X4" length that Encrypt wrote, high byte first. For
				// example, "0008" gives 0*256+8 = 8.
				int ivLength = (bytes[0] * 256) + bytes[1];

				// Make sure the lenght of the string is long enough to contain an encrypted string as well.
				// Just in case somebody transferred nonsense to us.
				if(bytes.Length < (ivLength + 2))
					return string.Empty;

				// Now extract the IV
				byte[] iv = new byte[ivLength];
				Array.Copy(bytes, 2, iv, 0, ivLength);

				// Step 3. Create Triple DES service provider
				#region ---------------------------------
				UTF8Encoding utf8 = new UTF8Encoding();
				TripleDESCryptoServiceProvider tDESalg = new TripleDESCryptoServiceProvider();

				// This is our secret key. Must be the same on every system in order to 
				// be able to decrypt.
				MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
				tDESalg.Key = provider.ComputeHash(utf8.GetBytes(passphrase));

				// Step 4. Set the initialization vector
				tDESalg.IV = iv;

				//Step 5. Create a decryptor
				ICryptoTransform crypto = tDESalg.CreateDecryptor();
				// The ciphertext starts after the 2 length bytes and the IV. A wrong passphrase
				// usually fails the padding check here and throws.
				byte[] plainText = crypto.TransformFinalBlock(bytes, 2 + ivLength, bytes.Length - 2- ivLength);
				crypto.Dispose();
				tDESalg.Dispose();
				provider.Dispose();
				return utf8.GetString(plainText, 0, plainText.Length);
				#endregion
			} catch(Exception ex) {
				Log.Debug(ex);
				throw;
			}
		}
	}
}
