namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Which end of a ref link part is attached to a port.
    /// </summary>
    public enum AttachPortPos
    {
        Start,
        End
    }
}
