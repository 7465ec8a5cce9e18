/*
 * Connects ISelectItemSupport to the SelectManager singleton. CanSelectItem asks whether an object
 * can be selected, and SelectItem makes it the new selection. With no SelectManager instance,
 * SelectItem does nothing and CanSelectItem returns false.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Implementation of ISelectItemSupport that enables item selection
    /// in the Novapoint selection manager
    /// </summary>
    public class NovapointSelectItemSupport : ISelectItemSupport
    {
        public void SelectItem(object item)
        {
            SelectManager sm = SelectManager.Instance;
            if (sm == null)
                return;
            // This method tests for ISelectableObject while CanSelectItem tests for IObjectBase.
            // An object passing that check is therefore ignored here unless it also implements
            // ISelectableObject.
            ISelectableObject selectableItem = item as ISelectableObject;
            if (selectableItem != null)
                sm.ItemChosen(selectableItem, ItemCombinationMethod.New);
        }

        public bool CanSelectItem(object item)
        {
            IObjectBase appCenterItem = item as IObjectBase;
            if (appCenterItem == null)
                return false;
            SelectManager sm = SelectManager.Instance;
            return (sm != null && sm.IsItemSelectable(appCenterItem));
        }
    }
}
