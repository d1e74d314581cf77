using System;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace IXVEVO.Omen.Core.Common.Utilities
{
    /// <summary>
    /// Encrypts stored data with AES-CBC under a key of this user and machine. Encrypted data is the
    /// base64 of the IV followed by the ciphertext.
    /// </summary>
    public class CryptUtil
    {
        /// <summary>
        /// A 16-byte key derived from the user and machine names.
        /// </summary>
        public byte[] GetDecrypt16bitKey()
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.UserName + "|" + Environment.MachineName)).Take(16).ToArray();
            }
        }

        public string EncryptData(byte[] key, string data)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, aes.IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
            }
        }

        /// <summary>
        /// Decrypts what EncryptData wrote; empty data gives an empty string.
        /// </summary>
        public SecureString DecrptyDataToSecureString(byte[] key, string data)
        {
            SecureString result = new SecureString();
            if (!string.IsNullOrEmpty(data))
            {
                byte[] bytes = Convert.FromBase64String(data);
                using (Aes aes = Aes.Create())
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, bytes.Take(16).ToArray()))
                {
                    foreach (char c in Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 16, bytes.Length - 16)))
                    {
                        result.AppendChar(c);
                    }
                }
            }
            result.MakeReadOnly();
            return result;
        }

        public static string ConvertToUnsecureString(SecureString secure)
        {
            return new NetworkCredential(string.Empty, secure).Password;
        }
    }
}
