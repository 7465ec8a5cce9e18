// Stand-in for the native model engine (nvdb): the value of a blob attribute.

namespace nvdb
{
    /// <summary>
    /// The value of a blob attribute: the content of a file and the name of the file it was read from.
    /// </summary>
    public sealed class BlobData
    {
        public readonly string FileName;
        public readonly byte[] Content;

        public BlobData(string fileName, byte[] content)
        {
            FileName = fileName ?? string.Empty;
            Content = content ?? new byte[0];
        }
    }
}
