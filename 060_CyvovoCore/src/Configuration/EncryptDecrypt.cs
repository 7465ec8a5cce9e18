using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// The encryption of sealed configuration files (.sxml): AES in CBC mode with a 256 bit key
    /// made from the key text (its SHA-256 hash); the file is the 16 byte initialisation vector
    /// followed by the encrypted UTF-8 text.
    /// </summary>
    public static class EncryptDecrypt
    {
        private const int IvLength = 16;

        /// <summary>
        /// A reader of the decrypted text of the sealed file.
        /// </summary>
        public static StreamReader DecryptFile(string fileName, string key)
        {
            byte[] content = File.ReadAllBytes(fileName);
            if (content.Length < IvLength)
            {
                throw new InvalidDataException(string.Format("'{0}' is no sealed file", fileName));
            }
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
                byte[] iv = new byte[IvLength];
                Array.Copy(content, iv, IvLength);
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(content, IvLength, content.Length - IvLength);
                    return new StreamReader(new MemoryStream(plain), Encoding.UTF8);
                }
            }
        }
    }
}
