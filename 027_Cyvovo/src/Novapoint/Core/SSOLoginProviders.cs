namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The single sign-on a model server is logged on to with; the servers XML names it.
    /// </summary>
    public enum SSOLoginProviders
    {
        DEFAULT = 0
    }
}
