namespace Cyvovo.Novapoint.ImportExport.GML
{
    /// <summary>
    /// Where a gml:id or an xlink:href was met: on a feature, on a feature's property, or on a part a geometry
    /// consists of (whose spatials a reference copies).
    /// </summary>
    public enum HrefIdentificator
    {
        Feature,
        FeatureProperty,
        ConsistOf
    }
}
