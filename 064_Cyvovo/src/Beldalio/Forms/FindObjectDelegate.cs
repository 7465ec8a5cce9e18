using Cyvovo.Core.Model;

namespace Cyvovo.Beldalio.Forms
{
    /// <summary>
    /// Method to look up an object by its id.
    /// </summary>
    public delegate IObjectBase FindObjectDelegate(string id);
}
