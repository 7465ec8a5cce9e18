namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// Feature types of the catalogue the quantity engine looks for by id.
    /// </summary>
    public enum QuadriFeatureTypeEnum
    {
        /// <summary>The road alignment (its design curve), the catalogue's alignment feature type (vnFeatureAlignment).</summary>
        ROADALIGNMENT = 1000194,
        /// <summary>The road's centre line: the catalogue holds it as the alignment feature type.</summary>
        ROADCENTERLINE = ROADALIGNMENT
    }
}
