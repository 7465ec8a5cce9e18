namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a net element: a reference link or a node (the other names stand for the same two).
    /// </summary>
    public enum QuadriNetElementItemType
    {
        Link = 0,
        Node,
        RefLink = Link,
        REF_LINK = Link,
        Refline = Link,
        QuadriNetElementItemTypeLine = Link,
        NetElementTypeItem_RefLink = Link,
        QuadriNetElementItemTypeNode = Node
    }
}
