/*
 * Checks that EncryptAES output decrypts back to the plaintext with a separate AES-CBC/PKCS7
 * decryptor built from CryptoUtils' own Key and IV, which are read by reflection so the test
 * follows those constants.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Launcher.Scripts;
using Xunit;

namespace Launcher.Tests
{
    public class CryptoUtilsTests
    {
        [Fact]
        public void SupportPageDecryptsTheUuidWithTheSameKeyAndIV()
        {
            byte[] cipher = Convert.FromBase64String(CryptoUtils.EncryptAES("a1b2-uuid"));

            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.UTF8.GetBytes(PrivateConstant("Key"));
                aes.IV = Encoding.UTF8.GetBytes(PrivateConstant("IV"));
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    Assert.Equal("a1b2-uuid", Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length)));
                }
            }
        }

        private static string PrivateConstant(string name)
        {
            // Reads a private const through its static field. GetField returns null for a wrong
            // name, so a renamed constant fails here with NullReferenceException.
            return (string)typeof(CryptoUtils).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
    }
}
