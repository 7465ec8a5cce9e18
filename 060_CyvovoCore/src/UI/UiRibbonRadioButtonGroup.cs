using System;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A group of ribbon items of which one is checked at a time.
    /// </summary>
    public class UiRibbonRadioButtonGroup : UiRibbonChunkItem
    {
        private int m_SelectedItem = -1;

        public UiRibbonRadioButtonGroup(string id)
            : base(string.Empty, id)
        {
            RibbonChunkItems.Changed += Items_Changed;
        }

        /// <summary>
        /// Raised when another item of the group is selected.
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// The index of the checked item in <see cref="UiRibbonChunkItem.RibbonChunkItems"/>; -1 for none.
        /// Clicking an item selects it.
        /// </summary>
        public int SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                if (value == m_SelectedItem)
                    return;
                m_SelectedItem = value;
                NotifyReset();
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the selection again: the selected item checked, the others not.
        /// </summary>
        public void NotifyReset()
        {
            for (var i = 0; i < RibbonChunkItems.Count; i++)
            {
                RibbonChunkItems[i].Checked = i == m_SelectedItem;
            }
        }

        private void Items_Changed(object sender, ObservableCollectionEventArgs<UiRibbonChunkItem> e)
        {
            if (e.ChangeType == CollectionChangeType.Add)
                e.ChangedItem.Click += Item_Click;
            else if (e.ChangeType == CollectionChangeType.Remove)
                e.ChangedItem.Click -= Item_Click;
        }

        private void Item_Click(object sender, EventArgs e)
        {
            SelectedItem = RibbonChunkItems.IndexOf((UiRibbonChunkItem)sender);
        }
    }
}
