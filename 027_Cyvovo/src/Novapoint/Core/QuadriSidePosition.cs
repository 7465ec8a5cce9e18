namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The side of a reference link a position lies on.
    /// </summary>
    public enum QuadriSidePosition
    {
        SIDEPOS_NULL_T = 0,
        LeftSide,
        MiddlePosition,
        RightSide,
        None = SIDEPOS_NULL_T,
        NotDefined = SIDEPOS_NULL_T
    }
}
