namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a reference link part.
    /// </summary>
    public enum QuadriRefLinkPartType
    {
        Part = 0,
        MainPart,
        DetailedPart,
        MainConnectionPart,
        DetailedConnectionPart,
        MergableSequenceRefLinkPart,
        Trimming,
        Main = MainPart,
        Detailed = DetailedPart,
        Link = Part,
        RefLinkPart = Part
    }
}
