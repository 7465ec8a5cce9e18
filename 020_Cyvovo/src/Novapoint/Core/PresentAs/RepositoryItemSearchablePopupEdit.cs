using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Tools;
using DevExpress.XtraEditors.Repository;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The grid editor of an attribute type cell: a popup holding a searchable list of attribute types.
    /// </summary>
    public class RepositoryItemSearchablePopupEdit : RepositoryItemPopupContainerEdit
    {
        /// <summary>
        /// Makes the popup's list of the attribute types of the feature catalogues and gives it.
        /// </summary>
        public SearchableDropDownControl InitSearchableControl(List<FeatureCatalogueInfo> featureCatalogues, QuadriSelectionType selectionType, List<QuadriAttributeType> attributeTypes, string title, object owner)
        {
            var control = new SearchableDropDownControl(featureCatalogues, selectionType);
            control.AttributeTypeList = attributeTypes;
            PopupControl = control;
            return control;
        }
    }
}
