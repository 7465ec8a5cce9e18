namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a location shape: a free shape, a section of a reference link (of a net element), a feature or a line.
    /// </summary>
    public enum LocationShapeType
    {
        Free = 0,
        RefLinkSection,
        Feature = 3,
        LineString,

        // Files of other versions name some values by other names: those stand for the same value.
        LocationShapeFreeShape = Free,
        LocationRef_Section = RefLinkSection,
        LocationShapeReflinkSection = RefLinkSection,
        NetElement = RefLinkSection
    }
}
