/*
 * Loads a client key from an encrypted string or file, or downloads one from a server, and turns
 * the key's server list into candidate URLs. Every load decrypts the text with the pass phrase,
 * decodes it into a ClientKeyDTO and keeps the encrypted text, which alone decides equality,
 * hashing and ToString. Downloads start in the private BeginDownloadFromServer, which records a
 * DownloadKeyFileAsyncResult in a static list under a lock; EndDownloadFromServer removes it,
 * waits on its handle and takes the key. The blocking and Try variants wrap begin, wait and end,
 * and the Try methods report failure as false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using FDM.Client.COMInterface;
using FDM.DTO;
using FDM.JSON;

namespace FDM.Client
{
	[Guid("08198B74-9146-472C-A0C9-CB475A7624EF")]
	[ProgId("FDM.Client.KeyFile")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class KeyFile
		: COMInterface.IKeyFile
	{
		/// <summary>
		/// Pending download results shared by all callers; both places that touch it lock the list
		/// itself, and an entry stays until EndDownloadFromServer removes it.
		/// </summary>
		private static List<IAsyncResult>	asyncOperations;
		private static bool					webbrowsermode;
		/// <summary>
		/// Starts as English; the Language setter ignores values outside the four it lists.
		/// </summary>
		private static Languages			language;

		/// <summary>
		/// Decoded key; GetAllURL reads its servers and the renewal overloads pass its
		/// FDMAuthorizationSalt.
		/// </summary>
		private				ClientKeyDTO	clientKeyDTO;
		/// <summary>
		/// The encrypted text exactly as supplied, never the decrypted form; it alone decides
		/// Equals, GetHashCode and ToString.
		/// </summary>
		private				string			rawkey;

		static KeyFile()
		{
			KeyFile.asyncOperations = new List<IAsyncResult>();
			KeyFile.webbrowsermode	= false;
			KeyFile.language		= Languages.English;
		}

		/// <summary>
		/// Only the static factories below call this, each after decryption and decoding succeeded.
		/// </summary>
		private KeyFile(ClientKeyDTO DTO,string RawData)
		{
			this.clientKeyDTO	= DTO;
			this.rawkey			= RawData;
		}

		internal ClientKeyDTO GetClientKeyDTO()
		{
			return DTOHelper.Clone(this.clientKeyDTO);
		}

		/// <summary>
		/// Picks the first of GetAllURL's candidates, so the type priority there decides which
		/// address wins; empty string when no address produced a URL.
		/// </summary>
		public string GetURL()
		{
			string[]	urls;

			urls = this.GetAllURL();
			if (urls != null   &&   0 < urls.Length)
				return urls[0];
			else
				return string.Empty;
		}
		private string[] GetAllURL()
		{
			string[]		types;
		 List<string>		urls;
			string			hostfilter;
			string			hostname;
			string			url;
			string			injecturl;

			types = new string[]
			{
				"DNS",
				"IPv4",
				"IPv6",
				"LoopbackIPv4",
				"LoopbackIPv6",
				"InjectLoopbackIPv4",
			};
			urls = new List<string>();
			for (int i=0; i<types.Length; i++)
			{
				foreach (ClientKeyServerDTO server in this.clientKeyDTO.Servers)
				{
					// The part of the server name before any backslash, lowercased and compared
					// with this machine's name, so loopback addresses are only used when the
					// server names this machine.
					hostfilter = server.ServerName.Split('\\')[0].ToLowerInvariant();
					hostname   = Environment.MachineName.ToLowerInvariant();
					foreach (ClientKeyServerAddressDTO address in server.Addresses)
					{
						if (address.AddressType == types[i])
						{
							url = string.Empty;
							switch (address.AddressType)
							{
							case "DNS":
							case "IPv4":
								// Port 80 is the HTTP default and is left out of the URL.
								if (80 != address.Port)
									url = "http://" + address.Address + ":" + address.Port.ToString();
								else
									url = "http://" + address.Address;
								break;

							case "LoopbackIPv4":
								if (hostfilter == hostname)
								{
									if (80 != address.Port)
										url = "http://" + address.Address + ":" + address.Port.ToString();
									else
										url = "http://" + address.Address;
								}
								break;

							case "IPv6":
								// IPv6 literals are bracketed so the port's colon is not read as
								// part of the address.
								if (80 != address.Port)
									url = "http://[" + address.Address + "]" + ":" + address.Port.ToString();
								else
									url = "http://[" + address.Address + "]";
								break;

							case "LoopbackIPv6":
								if (hostfilter == hostname)
								{
									if (80 != address.Port)
										url = "http://[" + address.Address + "]" + ":" + address.Port.ToString();
									else
										url = "http://[" + address.Address + "]";
								}
								break;
							}
							// url stays empty when the loopback filter rejected the address or its
							// type has no case above.
							if (string.Empty != url   &&   !urls.Contains(url))
								urls.Add(url);
						}
						else if ("InjectLoopbackIPv4" == types[i])
						{
							injecturl = (80 == address.Port) ? "http://127.0.0.1" : "http://127.0.0.1:" + address.Port.ToString();
							if (!urls.Contains(injecturl))
								urls.Add(injecturl);
						}
					}
				}
			}

			return urls.ToArray();
		}

		/// <summary>
		/// Compares only the encrypted text, ordinal and case-sensitive; keys with the same
		/// contents but different encrypted text are unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			KeyFile		key;

			key = obj as KeyFile;
			if (null == key)
				return false;
			return string.Equals(this.rawkey,key.rawkey);
		}
		public override int GetHashCode()
		{
			// Every factory sets rawkey from non-blank text, so it is not null here.
			return this.rawkey.GetHashCode();
		}
		public override string ToString()
		{
			return this.rawkey;
		}

		public static bool WebBrowserMode
		{
			get	{ return KeyFile.webbrowsermode; }
			set	{ KeyFile.webbrowsermode = value; }
		}
		public static Languages Language
		{
			get	{ return KeyFile.language; }
			// Values other than the four listed are silently ignored and the current language
			// stays.
			set
			{
				switch (value)
				{
				case Languages.English:
				case Languages.Nederlands:
				case Languages.Français:
				case Languages.Deutsch:
					KeyFile.language = value;
					break;

				default:
					break;
				}
			}
		}

		/// <summary>
		/// Null arguments throw ArgumentNullException and blank ones a plain Exception; the text is
		/// then decrypted and decoded, each failing stage throwing its own message, and the input
		/// string, not the decrypted one, becomes rawkey.
		/// </summary>
		public static KeyFile CreateFromString(string KeyString,string PassPhrase)
		{
			if (null == KeyString)
				throw new ArgumentNullException("KeyString");
			if (null == PassPhrase)
				throw new ArgumentNullException("PassPhrase");

			if (StringHelper.IsNullOrWhiteSpace(KeyString))
				throw new Exception("The key string can not be null or an empty string.");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new Exception("The pass phrase can not be null or an empty string.");

			string			rawdata;
			string			decrypteddata;
			ClientKeyDTO	dto;
			KeyFile			key;

			rawdata		 = KeyString;
			decrypteddata = Encryption.Decrypt(KeyString,PassPhrase);
			if (StringHelper.IsNullOrWhiteSpace(decrypteddata))
				throw new Exception("The key string could not be decrypted using the specified pass phrase.");

			if (!Decoder.TryDecode(decrypteddata,out dto))
				throw new Exception("The key string is in a format that is not understood.");
		
			key = new KeyFile(dto,rawdata);
			return key;
		}
		/// <summary>
		/// Same steps as CreateFromString, but each failure, including exceptions from Decrypt or
		/// TryDecode, goes to Log.Debug and returns false with Key still null.
		/// </summary>
		public static bool TryCreateFromString(string KeyString,string PassPhrase,out KeyFile Key)
		{
			string			rawdata;
			string			decrypteddata;
			ClientKeyDTO	dto;
			KeyFile			key;

			Key = null;
			try
			{
				if (StringHelper.IsNullOrWhiteSpace(KeyString))
				{
					Log.Debug("The key string can not be null or an empty string.");
					return false;
				}
				if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				{
					Log.Debug("The pass phrase can not be null or an empty string.");
					return false;
				}

				rawdata		  = KeyString;
				decrypteddata = Encryption.Decrypt(KeyString,PassPhrase);
				if (StringHelper.IsNullOrWhiteSpace(decrypteddata))
				{
					Log.Debug("The key string could not be decrypted using the specified pass phrase.");
					return false;
				}

				if (!Decoder.TryDecode(decrypteddata,out dto))
				{
					Log.Debug("The key string is in a format that is not understood.");
					return false;
				}

				key = new KeyFile(dto,rawdata);
				Key = key;
				return true;
			}
			catch (Exception ex)
			{
				Log.Debug(ex);
				return false;
			}
		}

		/// <summary>
		/// Same as CreateFromString applied to the whole file text, with extra checks that the file
		/// exists and is not blank.
		/// </summary>
		public static KeyFile LoadFromFile(string Path,string PassPhrase)
		{
			if (null == Path)
				throw new ArgumentNullException("Path");
			if (null == PassPhrase)
				throw new ArgumentNullException("PassPhrase");

			if (StringHelper.IsNullOrWhiteSpace(Path))
				throw new Exception("The path can not be null or an empty string.");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new Exception("The pass phrase can not be null or an empty string.");
			// File.Exists also returns false for paths the caller may not access, so both cases
			// throw here.
			if (!File.Exists(Path))
				throw new FileNotFoundException("The key file does not exist or it could not be accessed.",Path);

			string			rawdata;
			string			encryptedfiledata;
			string			decrypteddata;
			ClientKeyDTO	dto;
			KeyFile			key;

			encryptedfiledata = KeyFile.ReadAllFileText(Path);
			if (StringHelper.IsNullOrWhiteSpace(encryptedfiledata))
				throw new Exception("The key file is empty or could not be read.");

			rawdata		  = encryptedfiledata;
			decrypteddata = Encryption.Decrypt(encryptedfiledata,PassPhrase);
			if (StringHelper.IsNullOrWhiteSpace(decrypteddata))
				throw new Exception("The key file could not be decrypted using the specified pass phrase.");

			if (!Decoder.TryDecode(decrypteddata,out dto))
				throw new Exception("The key file is in a format that is not understood.");

			key = new KeyFile(dto,rawdata);
			return key;
		}
		/// <summary>
		/// File counterpart of TryCreateFromString: the checks of LoadFromFile, each logged and
		/// turned into false.
		/// </summary>
		public static bool TryLoadFromFile(string Path,string PassPhrase,out KeyFile Key)
		{
			string			encryptedfiledata;
			string			rawdata;
			string			decrypteddata;
			ClientKeyDTO	dto;
			KeyFile			key;

			Key = null;
			try
			{
				if (StringHelper.IsNullOrWhiteSpace(Path))
				{
					Log.Debug("The path can not be null or an empty string.");
					return false;
				}
				if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				{
					Log.Debug("The pass phrase can not be null or an empty string.");
					return false;
				}
				if (!File.Exists(Path))
				{
					Log.Debug("The key file does not exist or it could not be accessed.");
					return false;
				}

				encryptedfiledata = KeyFile.ReadAllFileText(Path);
				if (StringHelper.IsNullOrWhiteSpace(encryptedfiledata))
				{
					Log.Debug("The key file is empty or could not be read.");
					return false;
				}

				rawdata		  = encryptedfiledata;
				decrypteddata = Encryption.Decrypt(encryptedfiledata,PassPhrase);
				if (StringHelper.IsNullOrWhiteSpace(decrypteddata))
				{
					Log.Debug("The key file could not be decrypted using the specified pass phrase.");
					return false;
				}

				if (!Decoder.TryDecode(decrypteddata,out dto))
				{
					Log.Debug("The file is in a format that is not understood.");
					return false;
				}

				key = new KeyFile(dto,rawdata);
				Key = key;
				return true;
			}
			catch (Exception exception)
			{
				Log.Debug(exception);
				return false;
			}
		}

		/// <summary>
		/// File.ReadAllText detects the encoding from a byte order mark and otherwise reads UTF-8.
		/// </summary>
		private static string ReadAllFileText(string Path)
		{
			return File.ReadAllText(Path);
		}

		/// <summary>
		/// Checks the arguments, turns address and port into one URL through UrlHelper.Create, and
		/// starts a download with user name and password and no salt.
		/// </summary>
		public static IAsyncResult BeginDownloadFromServer(string ServerAddress,int Port,string Username,string Password,string PassPhrase,AsyncCallback Callback,object State)
		{
			if (StringHelper.IsNullOrWhiteSpace(ServerAddress))
				throw new ArgumentException("ServerAddress");
			if (0 == Port)
				throw new ArgumentException("Port");
			if (StringHelper.IsNullOrWhiteSpace(Username))
				throw new ArgumentException("Username");
			// An empty password is allowed; only null is refused.
			if (null == Password)
				throw new ArgumentNullException("Password");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new ArgumentException("PassPhrase");

			string[]		urls;

			urls = new string[] { UrlHelper.Create(ServerAddress,Port) };

			return KeyFile.BeginDownloadFromServer(urls,Username,Password,null,PassPhrase,Callback,State);
		}
		/// <summary>
		/// Starts a renewal: tries every URL derived from the old key and passes its
		/// FDMAuthorizationSalt where the other overload passes user name and password.
		/// </summary>
		public static IAsyncResult BeginDownloadFromServer(KeyFile OldKey,string PassPhrase,AsyncCallback Callback,object State)
		{
			if (null == OldKey)
				throw new ArgumentNullException("OldKey");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new ArgumentException("PassPhrase");

			string[]		urls;

			urls = OldKey.GetAllURL();

			return KeyFile.BeginDownloadFromServer(urls,null,null,OldKey.clientKeyDTO.FDMAuthorizationSalt,PassPhrase,Callback,State);
		}
		/// <summary>
		/// Creates the result and adds it to asyncOperations inside the same lock that
		/// EndDownloadFromServer takes to remove it.
		/// </summary>
		private static IAsyncResult BeginDownloadFromServer(string[] URLs,string Username,string Password,string Salt,string PassPhrase,AsyncCallback Callback,object State)
		{
			IAsyncResult		ar;

			lock (KeyFile.asyncOperations)
			{
				ar = new DownloadKeyFileAsyncResult(URLs,Username,Password,Salt,PassPhrase,Callback,State);
				asyncOperations.Add(ar);
			}

			return ar;
		}

		/// <summary>
		/// Takes the result out of the shared list, then waits on its handle and asks it for the
		/// key; exceptions pass through with their stack trace kept by the bare throw.
		/// </summary>
		public static KeyFile EndDownloadFromServer(IAsyncResult ar)
		{
			KeyFile							key;
			DownloadKeyFileAsyncResult		dasync;

			if (null == ar)
				throw new ArgumentNullException("ar");

			dasync = ar as DownloadKeyFileAsyncResult;
			if (null == dasync)
				throw new ArgumentException("This IAsyncResult was not obtained by a call to BeginDownloadFromServer.","ar");

			key = null;
			try
			{
				lock (KeyFile.asyncOperations)
				{
					if (KeyFile.asyncOperations.Contains(ar))
						KeyFile.asyncOperations.Remove(ar);
				}

				// WaitOne with no timeout blocks until the download signals its handle.
				if (dasync.AsyncWaitHandle.WaitOne())
					key = dasync.GetKeyFile();
			}
			catch (Exception)
			{
				throw;
			}

			return key;
		}

		/// <summary>
		/// Blocking form of the credential download: same checks as its begin overload, then begin,
		/// wait and end on the calling thread with no callback.
		/// </summary>
		public static KeyFile DownloadFromServer(string ServerAddress,int Port,string Username,string Password,string PassPhrase)
		{
			string[]		urls;
			IAsyncResult	ar;
			KeyFile			key;

			if (StringHelper.IsNullOrWhiteSpace(ServerAddress))
				throw new ArgumentException("ServerAddress");
			if (0 == Port)
				throw new ArgumentException("Port");
			if (StringHelper.IsNullOrWhiteSpace(Username))
				throw new ArgumentException("Username");
			if (null == Password)
				throw new ArgumentNullException("Password");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new ArgumentException("PassPhrase");

			try
			{
				urls = new string[] { UrlHelper.Create(ServerAddress,Port) };

				ar  = KeyFile.BeginDownloadFromServer(urls,Username,Password,null,PassPhrase,null,null);
				ar.AsyncWaitHandle.WaitOne();
				key = KeyFile.EndDownloadFromServer(ar);
				return key;
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// Blocking renewal from an old key, built from the same begin, wait and end steps.
		/// </summary>
		public static KeyFile DownloadFromServer(KeyFile OldKey,string PassPhrase)
		{
			string[]		urls;
			IAsyncResult	ar;
			KeyFile			key;

			if (null == OldKey)
				throw new ArgumentNullException("OldKey");
			if (StringHelper.IsNullOrWhiteSpace(PassPhrase))
				throw new ArgumentException("PassPhrase");

			try
			{
				urls = OldKey.GetAllURL();

				ar  = KeyFile.BeginDownloadFromServer(urls,null,null,OldKey.clientKeyDTO.FDMAuthorizationSalt,PassPhrase,null,null);
				ar.AsyncWaitHandle.WaitOne();
				key = KeyFile.EndDownloadFromServer(ar);
				return key;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Bad arguments give false before any download starts; any exception from the download is
		/// swallowed, and a null key also gives false.
		/// </summary>
		public static bool TryDownloadFromServer(string ServerAddress,int Port,string Username,string Password,string PassPhrase,out KeyFile Key)
		{
			string[]		urls;
			IAsyncResult	ar;
			KeyFile			key;

			Key = null;
			if (StringHelper.IsNullOrWhiteSpace(ServerAddress)  ||
				0 == Port                                   ||
				StringHelper.IsNullOrWhiteSpace(Username)     ||
				null == Password                            ||
				StringHelper.IsNullOrWhiteSpace(PassPhrase))
			{
				return false;
			}

			try
			{
				urls = new string[] { UrlHelper.Create(ServerAddress,Port) };

				ar  = KeyFile.BeginDownloadFromServer(urls,Username,Password,null,PassPhrase,null,null);
				ar.AsyncWaitHandle.WaitOne();
				key = KeyFile.EndDownloadFromServer(ar);
				if (null != key)
					Key = key;
			}
			catch (Exception)
			{
			}

			return (null != Key);
		}
		/// <summary>
		/// Renewal counterpart of the method above, with the same swallow-and-return-false
		/// handling.
		/// </summary>
		public static bool TryDownloadFromServer(KeyFile OldKey,string PassPhrase,out KeyFile Key)
		{
			string[]		urls;
			IAsyncResult	ar;
			KeyFile			key;

			Key = null;
			if (null == OldKey   ||   StringHelper.IsNullOrWhiteSpace(PassPhrase))
				return false;

			try
			{
				urls = OldKey.GetAllURL();

				ar  = KeyFile.BeginDownloadFromServer(urls,null,null,OldKey.clientKeyDTO.FDMAuthorizationSalt,PassPhrase,null,null);
				ar.AsyncWaitHandle.WaitOne();
				key = KeyFile.EndDownloadFromServer(ar);
				if (null != key)
					Key = key;
			}
			catch (Exception)
			{
			}
		
			return (null != Key);
		}
	}
}
