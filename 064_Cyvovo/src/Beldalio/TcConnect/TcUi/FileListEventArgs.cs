using System.ComponentModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// Tells of a change of the browser's file list; <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class FileListEventArgs : PropertyChangedEventArgs
    {
        public FileListEventArgs(string propertyName)
            : base(propertyName)
        {
        }
    }
}
