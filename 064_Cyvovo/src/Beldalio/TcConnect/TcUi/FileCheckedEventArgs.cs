using System.ComponentModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// Whether any file is checked in the browser's file list.
    /// <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class FileCheckedEventArgs : PropertyChangedEventArgs
    {
        public FileCheckedEventArgs(string propertyName, bool isChecked)
            : base(propertyName)
        {
            IsChecked = isChecked;
        }

        public bool IsChecked { get; private set; }
    }
}
