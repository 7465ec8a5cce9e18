using System.Collections.ObjectModel;
namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Defines the methods to convert the content of a file into a generic of another form.
    /// </summary>
    /// <typeparam name="T">Target generic type to convert a file to.</typeparam>
    public interface IFileContentConverter<T>
    {
        /// <summary>Converts the content of the file.
        /// </summary>
        /// <param name="content">The content of the file to convert.</param>
        /// <returns>The generic value.</returns>
        T Convert(FileContent content);

        /// <summary>
        /// Returns the collection of unconverted lines.
        /// </summary>
        ReadOnlyCollection<FileLine> UnconvertedLines { get; }
    }
}
