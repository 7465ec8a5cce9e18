namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor
{
    public enum OnwerCellType
    {
        /// <summary>
        /// Zero is the default, so an unassigned value means the cell has no owning feature.
        /// </summary>
        CellBelongToNoFeature = 0,
        CellBelongToFeatue = 1,
        CellBelongToExternalFeature = 2,
        /// <summary>
        /// The cell shows an attribute of the property set feature that the row's feature carries.
        /// </summary>
        CellBelongToFeatureUsingPset = 3,
    }
}
