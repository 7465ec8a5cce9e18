using System;
using DevExpress.XtraBars;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Represents the adapter class for a <see cref="UiRibbonCheckbox"/>.
    /// </summary>
    internal sealed class DevExRibbonCheckBoxAdapter : DevExRibbonBarItemAdapter
    {
        // this flag is used to avoid recursion - sometimes changing one of the
        // checkboxes' properties triggers the same actions that were executed after
        // clicking this checkbox, which would result in a loop dead
        // so, instead of checking individually what parts of the item's copy we don't
        // want to repeat, we use this flag to avoid all of that - it will be TRUE
        // when the checkbox is changing and will stop from executing other actions.
        private bool m_Updating;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevExRibbonCheckBoxAdapter" /> class.
        /// </summary>
        /// <param name="item">The ribbon checkbox for which to create the adapter.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is <b>null</b>.</exception>
        public DevExRibbonCheckBoxAdapter(UiRibbonCheckbox item, DevExpressRibbonDriver driver)
            : base(item, new BarCheckItem(), driver)
        {
            DevExItem.Tag = this;

            // The handler is hooked before the first copy, but m_Updating blocks the
            // CheckedChanged event that setting Checked raises during that copy.
            DevExItem.CheckedChanged += DevExItem_CheckedChanged;

            CopyProperties(ActionChangeType.All);
        }

        /// <summary>
        /// Gets the wrapped <see cref="UiRibbonCheckbox"/> instance.
        /// </summary>
        public new UiRibbonCheckbox Item
        {
            get { return (UiRibbonCheckbox)base.Item; }
        }

        /// <summary>
        /// Gets the wrapped DevEx <see cref="BarCheckItem"/> instance.
        /// </summary>
        public new BarCheckItem DevExItem
        {
            get { return (BarCheckItem)base.DevExItem; }
        }

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DevEx item.
        /// </summary>
        /// <param name="whatToCopy">One or more properties to copy.</param>
        /// <remarks>
        /// <para>The <paramref name="whatToCopy"/> parameter for child items is expected not to include <see cref="ActionChangeType.ChildItems"/>. If it does anyway, this
        /// method will never access the child items' properties.</para>
        /// </remarks>
        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            // if we're already updating  stop here
            // see the notes in the flag's declaration for further understanding
            if (m_Updating)
            {
                return;
            }
            m_Updating = true;

            try
            {
                base.CopyProperties(whatToCopy);
                // Style, caption and checkbox position are set on every copy, whatever flags were
                // passed.
                DevExItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
                DevExItem.Caption = Item.Text;
                DevExItem.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;

                if (whatToCopy.HasFlag(ActionChangeType.Checked))
                {
                    // Setting Checked raises CheckedChanged; the handler sees m_Updating and
                    // returns, so the value is not written back to the UI item.
                    DevExItem.Checked = Item.Checked;
                }
            }
            finally
            {
                //make sure the flag is correctly disabled no matter what
                //would happen in the above code
                m_Updating = false;
            }

            // This runs outside the guard, so the shortcut is still applied after the flag has
            // been cleared.
            if (whatToCopy.HasFlag(ActionChangeType.Shortcut))
            {
                DevExItem.ItemShortcut = new BarShortcut(Item.Shortcut);
            }
        }

        #endregion

        public override void Remove()
        {
            // The handler is unhooked before removal so that later check changes on the bar item
            // do not reach the UI item.
            DevExItem.CheckedChanged -= DevExItem_CheckedChanged;
            base.Remove();
        }

        #region Event Handlers

        private void DevExItem_CheckedChanged(object sender, EventArgs e)
        {
            // if we're already updating  stop here
            // see the notes in the flag's declaration for further understanding
            if (m_Updating)
            {
                return;
            }
            m_Updating = true; //momentarily enter the Updating status to prevent loopholes

            try
            {
                // Setting Checked on the UI item may call CopyProperties back; the flag makes that
                // call return at once.
                Item.Checked = DevExItem.Checked;
            }
            finally
            {
                //make sure the flag is correctly disabled no matter what
                //would happen in the above code
                m_Updating = false;
            }
        }

        #endregion
    }
}
