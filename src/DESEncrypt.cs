/*
 * Encrypts and decrypts strings with DES, carrying ciphertext as Base64 of the UTF-8 bytes.
 * CreateDES derives both key and IV from one key string, so Decrypt reverses Encrypt only when
 * both get the same key. The overloads without a key use DefaultKey.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    #region DES加密-解密（提供字符串类型）
    public class DESEncrypt
    {
        /// <summary>
        /// 默认密钥
        /// </summary>
        private const string DefaultKey = "Common";

        public static string Encrypt(string Text)
        {
            return Encrypt(Text, DefaultKey);
        }

        public static string Encrypt(string Text, string sKey)
        {
            using (DES des = CreateDES(sKey))
            {
                byte[] input = Encoding.UTF8.GetBytes(Text);
                // DES.Create defaults to CBC with PKCS7 padding, so output grows to the next
                // multiple of 8 bytes, a full extra block when already aligned: 5 bytes give 8,
                // and 8 give 16.
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length));
            }
        }

        public static string Decrypt(string Text)
        {
            return Decrypt(Text, DefaultKey);
        }

        public static string Decrypt(string Text, string sKey)
        {
            using (DES des = CreateDES(sKey))
            {
                byte[] input = Convert.FromBase64String(Text);
                // A wrong key usually fails padding and throws CryptographicException. Non-Base64
                // text throws FormatException first.
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length));
            }
        }

        /// <summary>
        /// 由密钥的MD5前8字节生成DES的Key和IV
        /// </summary>
        private static DES CreateDES(string sKey)
        {
            DES des = DES.Create();
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sKey));
                byte[] key = new byte[8];
                // MD5 yields 16 bytes. The first 8 form the 64-bit DES key, which is also used as
                // the IV.
                Array.Copy(hash, key, key.Length);
                des.Key = key;
                des.IV = key;
            }
            return des;
        }
    }
    #endregion
}
