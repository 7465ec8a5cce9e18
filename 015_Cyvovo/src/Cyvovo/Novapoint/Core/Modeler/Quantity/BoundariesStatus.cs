namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    /// <summary>
    /// What the volume manager found of a boundary feature it was given: whether its ring can bound the
    /// volume, and if not, why.
    /// </summary>
    public enum BoundariesStatus
    {
        /// <summary>A closed ring running clockwise.</summary>
        ValidBoundaries,
        /// <summary>A closed ring running counter-clockwise: kept all the same.</summary>
        ValidNotClockwise,
        /// <summary>The line does not end where it starts.</summary>
        Unclosed,
        /// <summary>Two edges of the ring cross.</summary>
        SelfIntersected,
        /// <summary>The boundary line is made of more than one curve.</summary>
        SplitSurface,
        /// <summary>No ring of three points or more (no surface or line geometry).</summary>
        BoundaryDefinitionProblem
    }
}
