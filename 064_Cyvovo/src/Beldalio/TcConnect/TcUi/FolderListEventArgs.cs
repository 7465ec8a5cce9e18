using System.ComponentModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// Tells of a change of the browser's folder list; <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class FolderListEventArgs : PropertyChangedEventArgs
    {
        public FolderListEventArgs(string propertyName)
            : base(propertyName)
        {
        }
    }
}
