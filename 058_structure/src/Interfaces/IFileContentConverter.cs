using PriveLiaClassLibrary.PointCloudImport;

namespace structure.Interfaces
{
    /// <summary>
    /// Converts the content of a file, read and formatted line by line, into a value of another
    /// form (for example the points of a scanner data file).
    /// </summary>
    /// <typeparam name="T">The type the file content is converted to.</typeparam>
    public interface IFileContentConverter<T>
    {
        T Convert(FileContent content);
    }
}
