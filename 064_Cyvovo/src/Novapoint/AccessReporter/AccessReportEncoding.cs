/*
 * Turns text into Base64 AES ciphertext and back, using a key the caller supplies. EncryptString
 * writes the text through a CryptoStream into memory and Base64-encodes the bytes. DecryptString
 * reverses this by Base64-decoding the input and reading it through a decrypting CryptoStream.
 * Both methods build the same 16-byte IV array, so a string made by one is read back by the other
 * when given the same key.
 */
using System.IO;
using System.Security.Cryptography;

namespace Cyvovo.Novapoint.AccessReporter
{
    internal static class AccessReportEncoding
    {
        /// <summary>
        /// The key must be a length AES accepts (16, 24 or 32 bytes), or setting Key throws. Input
        /// that is not valid Base64 throws FormatException from FromBase64String.
        /// </summary>
        public static string DecryptString(byte[] key, string cipherText)
        {
            var iv = new byte[16];
            var cipher = System.Convert.FromBase64String(cipherText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (var msDecrypt = new MemoryStream(cipher))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Reading to the end drives the decryptor, which strips the padding
                            // from the last block. A wrong key usually shows up here as a
                            // CryptographicException for bad padding.
                            string decryptedString = srDecrypt.ReadToEnd();
                            return decryptedString;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A fresh Aes instance comes with a randomly generated key, 256-bit by default. The key is
        /// returned Base64-encoded, the form MakeEncryptedString expects.
        /// </summary>
        internal static string GenerateKey()
        {
            byte[] key = Aes.Create().Key;
            string strKey = System.Convert.ToBase64String(key);
            return strKey;
        }


        /// <summary>
        /// Takes the Base64 key text produced by GenerateKey and returns the Base64 ciphertext from
        /// EncryptString.
        /// </summary>
        internal static string MakeEncryptedString(string strKey, string text)
        {
            var key = System.Convert.FromBase64String(strKey);
            var cipher = EncryptString(key, text);

            var decryptedString = DecryptString(key, cipher);
            return cipher;
        }


        public static string EncryptString(byte[] key, string text)
        {
            var iv = new byte[16];

            var array = new byte[16];

            using (Aes aesAlg = Aes.Create())
            {
                try
                {
                    aesAlg.Key = key;
                    aesAlg.IV = iv;
                }
                catch (System.Exception e)
                {
                    return e.Message;
                }

                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);



                using (var memoryStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (var streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(text);
                        }
                        // ToArray runs only after the writer's using block has closed the
                        // CryptoStream, which flushes the final padded block. MemoryStream.ToArray
                        // still works on a closed stream.
                        array = memoryStream.ToArray();
                    }
                }
            }
            var base64string = System.Convert.ToBase64String(array);
            return base64string;
        }
    }
}
