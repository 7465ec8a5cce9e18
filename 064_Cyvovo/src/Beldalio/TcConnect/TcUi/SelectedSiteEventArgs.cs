using System.ComponentModel;

namespace Cyvovo.Beldalio.TcConnect.TcUi
{
    /// <summary>
    /// Tells of a change of the selected site;
    /// <see cref="PropertyChangedEventArgs.PropertyName"/> names what changed.
    /// </summary>
    public class SelectedSiteEventArgs : PropertyChangedEventArgs
    {
        public SelectedSiteEventArgs(string propertyName)
            : base(propertyName)
        {
        }
    }
}
