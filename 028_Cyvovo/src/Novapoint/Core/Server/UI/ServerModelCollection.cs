using Cyvovo.Core.Collections;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The server models of the <see cref="ServerModelManager"/>; tells before and after each change.
    /// </summary>
    public class ServerModelCollection : ObservableCollection<ServerModel>
    {
    }
}
