/*
 * Keeps a UiRibbonComboBox and a SandRibbon ComboBox in step in both directions. Property changes
 * flow from the UI item through CopyProperties. Typing and selection in the widget flow back
 * through event handlers into the item's Text and SelectedItem. The m_Updating flag blocks one
 * direction while the other is writing, so a write does not bounce back. Focus and drop-down
 * events are forwarded to the item as notifications, and an optional key filter limits the text
 * box to numeric input.
 */
using System;
using System.Drawing;
using System.Reflection;
using log4net;
using System.Windows.Forms;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Divelements.SandRibbon;
using ComboBox = Divelements.SandRibbon.ComboBox;
using TextBox = System.Windows.Forms.TextBox;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class RibbonComboBoxAdapter : RibbonChunkItemAdapterBase
    {
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// True while a copy or a write-back is running. CopyProperties and the three sync handlers
        /// return at once when it is set, and each clears it in a finally block so an exception
        /// cannot leave it set.
        /// </summary>
        private bool m_Updating;

        #region Constructor and properties

        public RibbonComboBoxAdapter(UiRibbonComboBox item, DivElementsRibbonDriver driver)
            : base(item, new ComboBox(), driver)
        {
            // The first full copy runs before any widget handler is attached, so setting Value and
            // SelectedItem here cannot feed back into the UI item.
            this.CopyProperties(ActionChangeType.Any);

            ComboBox sandItem = this.SandItem;

            // Add click handlers
            sandItem.BeforeDropDown += SandItem_BeforeDropDown;
            sandItem.SelectedItemChanged += SandItem_SelectedItemChanged;
            sandItem.TextBox.TextChanged += TextBox_TextChanged;
            sandItem.TextBox.Leave += TextBox_Leave;
            sandItem.TextBox.Enter += TextBox_Enter;

            // Later selection changes made on the UI item reach the widget through this handler,
            // since CopyProperties copies the selection only on a full Any copy.
            item.SelectedItemChanged += Item_SelectedItemChanged;
        }

        public new UiRibbonComboBox Item
        {
            get { return (UiRibbonComboBox)base.Item; }
        }

        public new ComboBox SandItem
        {
            get { return (ComboBox)base.SandItem; }
        }
        #endregion

        #region Copy properties method
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            if (m_Updating) return;

            m_Updating = true;

            try
            {
                base.CopyProperties(whatToCopy);

                ComboBox sandItem = this.SandItem;
                UiRibbonComboBox fromItem = this.Item;
          
                if (whatToCopy.HasFlag(ActionChangeType.IsEnable))
                    sandItem.TextBox.Enabled = fromItem.Enabled;

                if (whatToCopy.HasFlag(ActionChangeType.Text))
                    sandItem.Value = fromItem.Text;

                if (whatToCopy.HasFlag(ActionChangeType.Margin))
                {
                    sandItem.Editable = fromItem.Editable;

                    Size newSize = fromItem.DisplaySize;
                    // Sizes are scaled by UiItem.TextSizeFactor and rounded with Math.Round; for
                    // example, a factor of 1.25 turns a 100 by 21 display size into 125 by 26,
                    // because 26.25 rounds to 26.
                    newSize.Height = (int)System.Math.Round(newSize.Height*UiItem.TextSizeFactor);
                    newSize.Width = (int)System.Math.Round(newSize.Width*UiItem.TextSizeFactor);
                    sandItem.DisplaySize = newSize;

                    sandItem.DropDownSize = fromItem.DropDownSize;

                    // Avoid duplicating handlers
                    sandItem.TextBox.KeyPress -= TextBox_KeyPress;

                    // Because the handler was just removed, repeated Margin copies leave at most
                    // one KeyPress subscription, and a filter of None leaves none.
                    if (fromItem.InputFilter != UiRibbonComboBox.InputFilterType.None)
                    {
                        sandItem.TextBox.KeyPress += TextBox_KeyPress;
                    }
                }

                // Equals, not HasFlag: the selection is copied only when whatToCopy is exactly
                // Any, so partial change notifications leave the widget's selection alone.
                if (whatToCopy.Equals(ActionChangeType.Any))
                {
                    UiRibbonChunkItem uiRibbonChunkItem = fromItem.SelectedItem;
                    // The driver supplies the widget for the selected UI item; a null selection
                    // clears the widget's selection.
                    sandItem.SelectedItem = (uiRibbonChunkItem == null) ? null : Driver.FindSandWidget(uiRibbonChunkItem);
                }

            }
            finally
            {
                m_Updating = false;
            }
        }

        #endregion

        #region Methods for nested items

        public override void AddChild(WidgetBase sandChildItem)
        {
            if (sandChildItem == null)
                throw new ArgumentNullException("sandChildItem");

            this.SandItem.Items.Add(sandChildItem);
        }

        /// <summary>
        /// Returns false and changes nothing when the widget is not one of the combo box's items.
        /// </summary>
        public override bool RemoveChild(WidgetBase sandChildItem)
        {
            WidgetCollection sandChildren = this.SandItem.Items;
            if (sandChildren.Contains(sandChildItem))
            {
                sandChildren.Remove(sandChildItem);
                return true;
            }
            return false;
        }

        #endregion

        #region Release resources
        
        public override void Remove()
        {
            ComboBox sandItem = this.SandItem;
            // The widget and item handlers are removed before the base detaches the widget from
            // its parent.
            sandItem.SelectedItemChanged -= SandItem_SelectedItemChanged;
            sandItem.TextBox.TextChanged -= TextBox_TextChanged;
            sandItem.TextBox.Leave -= TextBox_Leave;
            sandItem.TextBox.Enter -= TextBox_Enter;

            this.Item.SelectedItemChanged -= Item_SelectedItemChanged;

            base.Remove();
        }

        #endregion

        #region Event handling

        private void TextBox_Enter(object sender, EventArgs e)
        {
            Item.NotifyTextBoxEnter();
        }

        /// <summary>
        /// Pushes a selection made on the UI item into the widget; the guard stops the widget's own
        /// SelectedItemChanged from writing it back.
        /// </summary>
        void Item_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                UiRibbonChunkItem uiRibbonChunkItem = Item.SelectedItem;
                SandItem.SelectedItem = (uiRibbonChunkItem == null) ? null : Driver.FindSandWidget(uiRibbonChunkItem);
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void SandItem_BeforeDropDown(object sender, EventArgs e)
        {
            Item.NotifyBeforeDropDown();
        }

        private void SandItem_SelectedItemChanged(object sender, EventArgs e)
        {
            if (m_Updating) return;
            m_Updating = true;

            try
            {
                // The new widget selection is mapped back to a UI item through its Tag. The Tag
                // holds either the UI item itself or a RibbonChunkItemAdapterBase stored by that
                // adapter's constructor; any other Tag throws.
                var newSelection = SandItem.SelectedItem;
                if (newSelection == null)
                {
                    Item.SelectedItem = null;
                }
                else if (newSelection.Tag is UiItem)
                {
                    Item.SelectedItem = (UiRibbonChunkItem)  newSelection.Tag;
                }
                else if (newSelection.Tag is RibbonChunkItemAdapterBase)
                {
                    Item.SelectedItem = ((RibbonChunkItemAdapterBase)newSelection.Tag).Item;
                }
                else
                {
                    throw new InvalidOperationException(
                        string.Format("Unrecognized item selected in combobox ({0})", Item.SelectedItem));
                }
            } finally
            {
                m_Updating = false;
            }
        }

        private void TextBox_TextChanged(object sender, EventArgs eventArgs)
        {
            if (m_Updating) return;

            m_Updating = true;

            try
            {
                // Each text change copies the widget's Value into Item.Text; any CopyProperties
                // call reached during this write returns at once, without resetting the widget.
                Item.Text = SandItem.Value;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void TextBox_Leave(object sender, EventArgs e)
        {
            Item.NotifyTextBoxLeave();
        }

        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            UiRibbonComboBox.InputFilterType inputFilter = Item.InputFilter;

            if (inputFilter == UiRibbonComboBox.InputFilterType.None)
            {
                return;
            }

            // Mapping: AllNumbersOnly allows decimals and negatives, NotMinus allows decimals
            // only, NotFloatingPointNumber allows negatives only, and any other filter except None
            // allows neither.
            bool floatingPointAllowed = inputFilter == UiRibbonComboBox.InputFilterType.AllNumbersOnly ||
                                        inputFilter == UiRibbonComboBox.InputFilterType.NotMinus;
            bool negativeNumbersAllowed = inputFilter == UiRibbonComboBox.InputFilterType.AllNumbersOnly ||
                                          inputFilter == UiRibbonComboBox.InputFilterType.NotFloatingPointNumber;

            // Key presses from anything other than a WinForms TextBox pass through unfiltered.
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            KeyboardFiltering.FilterNumericTextBoxKeyPress(
                textBox, e, negativeNumbersAllowed, floatingPointAllowed);
        }
        #endregion

    }
}
