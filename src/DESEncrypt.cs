using System.Security.Cryptography;

namespace Common
{
    #region DES加密-解密（提供字符串类型）
    public class DESEncrypt
    {
        /// <summary>
        /// Text made by this overload must be decrypted with the one-argument Decrypt.
        /// </summary>
        public static string Encrypt(string Text)
        {
            return null;
        }

        /// <summary>
        /// Text made with one key can only be decrypted by the Decrypt overload given the same key.
        /// </summary>
        public static string Encrypt(string Text, string sKey)
        {
            return null;
        }

        public static string Decrypt(string Text)
        {
            return null;
        }

        public static string Decrypt(string Text, string sKey)
        {
            return null;
        }
    }
    #endregion
}
