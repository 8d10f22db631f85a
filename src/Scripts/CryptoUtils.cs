using System;
using System.Security.Cryptography;
using System.Text;

namespace Launcher.Scripts
{
    public static class CryptoUtils
    {
        // The support page decrypts the uid with this same key and IV: change them only together
        // with the page.
        private const string Key = "Lz7q2Wm9Xc4Vb8Nk3Hf6Jd1Sg5Pt0Ra2";
        private const string IV = "Qe4Ty8Ui2Op6As0D";

        /// <summary>
        /// AES-CBC with PKCS7 padding over the UTF-8 bytes, returned as Base64.
        /// </summary>
        public static string EncryptAES(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.UTF8.GetBytes(Key);
                aes.IV = Encoding.UTF8.GetBytes(IV);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
                }
            }
        }
    }
}
