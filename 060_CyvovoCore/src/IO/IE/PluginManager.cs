namespace Cyvovo.Core.IO.IE
{
    /// <summary>
    /// The import/export plugins of the adapter manager. Nothing in the program adds plugins to
    /// it, so it holds none.
    /// </summary>
    public class PluginManager
    {
    }
}
