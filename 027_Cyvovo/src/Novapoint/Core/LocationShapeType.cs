namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kind of a location shape: a free shape, a section of a reference link, a net element or a feature.
    /// </summary>
    public enum LocationShapeType
    {
        Free = 0,
        RefLinkSection,
        NetElement,
        Feature,
        LineString,
        LocationShapeFreeShape = Free,
        LocationRef_Section = RefLinkSection,
        LocationShapeReflinkSection = RefLinkSection
    }
}
