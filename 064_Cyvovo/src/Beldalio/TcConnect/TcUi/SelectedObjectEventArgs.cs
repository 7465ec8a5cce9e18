using System.ComponentModel;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// The connected object (project, folder, ...) that became selected in the browser; null when the selection was cleared.
    /// <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class SelectedObjectEventArgs : PropertyChangedEventArgs
    {
        public SelectedObjectEventArgs(string propertyName, ConnectedObject selectedObject)
            : base(propertyName)
        {
            SelectedObject = selectedObject;
        }

        public ConnectedObject SelectedObject { get; private set; }
    }
}
