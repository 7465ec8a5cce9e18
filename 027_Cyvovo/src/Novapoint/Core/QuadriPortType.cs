namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a port of a net element: on a reference link or on a node.
    /// </summary>
    public enum QuadriPortType
    {
        LinkPort = 0,
        NodePort,
        End,
        Location,
        Node,
        RefNode
    }
}
