namespace Cyvovo.Novapoint.Core.Network.EditRefLinkFSM
{
    /// <summary>
    /// The texts this machine's states read under its own namespace: those of the network editing resources.
    /// </summary>
    internal class Resources : Cyvovo.Novapoint.Core.Network.Resources
    {
    }
}
