using System;
using System.Security.Cryptography;
using System.Text;

namespace FDM.Rest
{
    /// <summary>
    /// Encode and decode FDM authentication in HTTP request headers.
    /// </summary>
    /// <remarks>See the FDM reference manual for details.</remarks>
    internal class RestAuthentication
    {
        /// <summary>
        /// Creates the FDM-Authorization hash for an http request (header + body) or an http response (header + body).
        /// </summary>
        /// <param name="Method">HTTP method [GET, PUT, POST, DELETE].</param>
        /// <param name="Date">[UTC time] Format "ddd, dd MMM yyyy HH:mm:ss G\\MT".</param>
        /// <param name="Salt">The salt to use as provided by ELROREN.</param>
        /// <param name="JSON">The JSON to hash.</param>
        /// <returns>Returns a base64 encoded hashcode for the first level fdm-authorization header.</returns>
        internal static string CreateHash(string Method, DateTime Date, string Salt, string JSON)
        {
            // The "r" pattern formats the value as given and only labels it GMT, so Date must
            // already be UTC; the result looks like "Mon, 15 Jun 2009 20:45:30 GMT".
            return CreateHash(Method, Date.ToString("r"), Salt, JSON);
        }
        /// <summary>
        /// Creates the FDM-Authorization hash for an http request (header + body) or an http response (header + body).
        /// </summary>
        /// <param name="Method">HTTP method [GET, PUT, POST, DELETE].</param>
        /// <param name="Date">The date string.</param>
        /// <param name="Salt">The salt to use as provided by ELROREN.</param>
        /// <param name="JSON">The JSON to hash.</param>
        /// <returns>
        /// Returns a base64 encoded hashcode for the first level fdm-authorization header.
        /// </returns>
        internal static string CreateHash(string Method, string Date, string Salt, string JSON)
        {
            // The parts are joined with no separator in this fixed order, and the other side must
            // hash them in the same order; a null part adds nothing to the text.
            StringBuilder builder = new StringBuilder();
            builder.Append(Method);
            builder.Append(Date);
            builder.Append(Salt);
            builder.Append(JSON);

            SHA1 sha = SHA1.Create();

            // SHA-1 yields 20 bytes, which Base64 turns into 28 characters ending in "=".
            return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(builder.ToString())));

        }
        /// <summary>
        /// Encodes the basic http authentication (RFC 2617).
        /// </summary>
        /// <param name="Username">The username.</param>
        /// <param name="Password">The password.</param>
        /// <returns>Authentication string.</returns>
        internal static string EncodeBasic(string Username, string Password)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append(Username);
            builder.Append(":");
            builder.Append(Password);

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(builder.ToString()));
        }
        /// <summary>
        /// Decodes the basic http authentication (<a href="http://tools.ietf.org/html/rfc2617">RFC 2617</a>).
        /// </summary>
        /// <param name="s">The Base64 encoded string provided in the request header.</param>
        /// <param name="Username">The username.</param>
        /// <param name="Password">The password.</param>
        /// <returns>If decoding succeeds Username and Password will be filled and <c>true</c> is returned, otherwise returns <c>false</c>.</returns>
        internal static bool TryDecodeBasic(string s, out string Username, out string Password)
        {
            // The outputs stay null on every path that returns false.
            Username = null;
            Password = null;

            try
            {
                byte[]  array = Convert.FromBase64String(s);
                // With a limit of 2 the split happens only at the first colon, so the password may
                // contain colons but the username may not; with no colon there is a single part
                // and false is returned.
                string[] arr = Encoding.UTF8.GetString(array, 0, array.Length).Split(new char[] { ':' }, 2);

                if (arr != null && 2 == arr.Length)
                {
                    Username = arr[0];
                    Password = arr[1];

                    return true;
                }

                return false;


            }
            catch (Exception)
            {

                // Invalid Base64 or a null s throws inside the try and is reported as false, with
                // both outputs still null.
                return false;
            }
            
        }
    }
}
