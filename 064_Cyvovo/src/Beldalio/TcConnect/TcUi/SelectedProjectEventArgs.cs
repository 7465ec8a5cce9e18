using System.ComponentModel;
using Cyvovo.Core.IO.ConnectionModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// The project that became selected in the browser; null when none is.
    /// <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class SelectedProjectEventArgs : PropertyChangedEventArgs
    {
        public SelectedProjectEventArgs(string propertyName, ConnectedProject selectedProject)
            : base(propertyName)
        {
            SelectedProject = selectedProject;
        }

        public ConnectedProject SelectedProject { get; private set; }
    }
}
