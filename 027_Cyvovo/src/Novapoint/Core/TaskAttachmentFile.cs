using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A file kept inside the task file (a blob attachment): its name and its content.
    /// </summary>
    public class TaskAttachmentFile
    {
        public TaskAttachmentFile(string fileName, byte[] content)
        {
            if (null == fileName)
                throw new ArgumentNullException("fileName");
            FileName = fileName;
            Content = content ?? new byte[0];
        }

        public string FileName { get; private set; }

        public byte[] Content { get; set; }

        /// <summary>The file as one text: its name and its content in base 64, as the task file holds it.</summary>
        internal string ToBlob()
        {
            return FileName + "|" + Convert.ToBase64String(Content);
        }

        internal static TaskAttachmentFile FromBlob(string blob)
        {
            int separator = blob.IndexOf('|');
            return new TaskAttachmentFile(blob.Substring(0, separator), Convert.FromBase64String(blob.Substring(separator + 1)));
        }
    }
}
