namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The proxy state of a model item.
    /// </summary>
    public enum ProxyState
    {
        NO_PROXY = 0
    }
}
