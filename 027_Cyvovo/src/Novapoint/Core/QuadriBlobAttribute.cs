using System;
using System.IO;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Represents a Quadri attribute that holds a file: its content and the name of the file it was read from.
    /// </summary>
    public class QuadriBlobAttribute : QuadriBaseAttribute
    {
        /// <summary>
        /// The content of the file (null when the attribute holds none).
        /// </summary>
        public byte[] Value
        {
            get
            {
                nvdb.BlobData blob = NativeValue as nvdb.BlobData;
                return null == blob ? null : blob.Content;
            }
        }

        /// <summary>
        /// The name of the file the content was read from (null when the attribute holds none).
        /// </summary>
        public string GetBlobFilename()
        {
            nvdb.BlobData blob = NativeValue as nvdb.BlobData;
            return null == blob ? null : blob.FileName;
        }

        /// <summary>
        /// The format of the content: the extension of its file name, without the dot.
        /// </summary>
        public string GetBlobFormat()
        {
            return Path.GetExtension(GetBlobFilename() ?? string.Empty).TrimStart('.');
        }

        /// <summary>
        /// Reads the content of the file <paramref name="fileName"/> into the attribute, with the file's name.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            NativeValue = new nvdb.BlobData(Path.GetFileName(fileName), File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// Writes the content to the file <paramref name="fileName"/>.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(fileName, Value ?? new byte[0]);
        }

        public override object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// Takes <paramref name="value"/> as the content (keeping the file name), or, given a file name, reads that file.
        /// </summary>
        public override void SetValue(object value)
        {
            byte[] content = value as byte[];
            if (null != content)
            {
                NativeValue = new nvdb.BlobData(GetBlobFilename(), content);
            }
            else
            {
                LoadFromFile(Convert.ToString(value));
            }
        }

        internal unsafe QuadriBlobAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.AttributeSet* attributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, attributeSet, ensureAttributeCurrent)
        {
        }
    }
}
