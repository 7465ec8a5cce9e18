using System.ComponentModel;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// The folder that became selected in the browser; null when none is.
    /// <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class SelectedFolderEventArgs : PropertyChangedEventArgs
    {
        public SelectedFolderEventArgs(string propertyName, ConnectedFolder selectedFolder)
            : base(propertyName)
        {
            SelectedFolder = selectedFolder;
        }

        public ConnectedFolder SelectedFolder { get; private set; }
    }
}
