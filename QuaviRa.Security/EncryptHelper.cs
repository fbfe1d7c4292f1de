using System;
using System.Security.Cryptography;
using System.Text;
namespace QuaviRa.Security
{
    /// <summary>
    /// Help the user for encyprting password, 
    /// benefit : with same encrypte private key, there is no way to decrypt, 
    /// only valid password will encrypted to the same value
    /// </summary>
    public class EncryptHelper
    {
        /// <summary>
        /// contain the value of the  encription private key
        /// </summary>
        private string encryptPrivateKey;

        /// <summary>
        /// create new instance of encypthelper class, with the value of 
        /// encryption key
        /// </summary>
        /// <param name="encryptPrivateKey">the encryption key</param>
        public EncryptHelper(string encryptPrivateKey)
        {
            // the key is kept as given and turned into UTF-8 bytes on every Encrypt call, so a
            // null key throws only there. Changing the key changes every result, so values stored
            // under the old key never match again. Each result is 16 HMACMD5 bytes, always 24
            // base64 characters.
            this.encryptPrivateKey = encryptPrivateKey;
        }

        /// <summary>
        /// Encrypt the password
        /// </summary>
        /// <param name="password">the clear password</param>
        /// <returns>the encrypted password</returns>
        public string Encrypt(string password)
        {
            // encode the private key
            byte[] privateKey = Encoding.UTF8.GetBytes(encryptPrivateKey);

            // use the hashed message authenticator code wihtin MD5
            HMACMD5 hmac = new HMACMD5(privateKey);

            // convert to bytes array the password
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);

            // and compute the bytes
            byte[] computePassword = hmac.ComputeHash(passwordBytes);

            // convert to base64 string
            return Convert.ToBase64String(computePassword);            
        }
    }
}
