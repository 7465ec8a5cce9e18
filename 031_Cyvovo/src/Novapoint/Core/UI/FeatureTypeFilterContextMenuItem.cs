namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Menu item in <see cref="QueryingVersionGrid"/>'s context menu.
    /// It may represent a FeatureType or an AttributeType.
    /// It may be a parent menu item node for another QueryContextMenuItem. 
    /// </summary>
    public class FeatureTypeFilterContextMenuItem
    {
        /// <summary>
        /// Parent may be null for a top-level menu item.
        /// </summary>
        public FeatureTypeFilterContextMenuItem(FeatureTypeFilterContextMenuItem parent)
        {
            Parent = parent;
        }

        #region Exposed properties
        /// <summary>
        /// Parent menu item
        /// </summary>
        public FeatureTypeFilterContextMenuItem Parent { get; private set; }

        /// <summary>
        /// Represents the FeatureType, if it represents a FeatureType
        /// </summary>
        public QuadriFeatureTypeItem FeatureType { get; set; }

        /// <summary>
        /// Represents the AttributeType, if it represents a AttributeType
        /// </summary>
        public QuadriAttributeType AttributeType { get; set; }

        #endregion
    }
}
