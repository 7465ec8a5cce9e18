/*
 * Opens an encrypted configuration file as a readable text stream by passing its path and a key to
 * EncryptDecrypt.DecryptFile; the key is decoded from a Base64 constant into UTF-8 text before
 * use.
 */
using System;
using System.Security.Permissions;
using System.Text;
using System.IO;


namespace Cyvovo.Core.Configuration
{
    public class SealedFileConfigReader
    {


        /// <summary>
        /// Only stored here; the file is opened on each ReadSourceStream call.
        /// </summary>
        private readonly string m_FileName;

        public SealedFileConfigReader(string file)
        {
            m_FileName = file;
        }

        public StreamReader ReadSourceStream()
        {
            return EncryptDecrypt.DecryptFile(m_FileName, GetString("UExBQ0VIT0xERVJfS0VZ"));
        }

        private static string GetString(string input)
        {
            byte[] data = Convert.FromBase64String(input);
            string result = Encoding.UTF8.GetString(data);
            return result;
        }
    }
}
