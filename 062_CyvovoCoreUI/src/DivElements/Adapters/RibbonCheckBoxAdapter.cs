using System;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Represents the adapter class for a <see cref="UiRibbonCheckbox"/>.
    /// </summary>
    internal sealed class RibbonCheckBoxAdapter : RibbonLabelAdapterBase
    {
        // this flag is used to avoid recursion - sometimes changing one of the
        // checkboxes' properties triggers the same actions that were executed after
        // clicking this checkbox, which would result in a loop dead
        // so, instead of checking individually what parts of the item's copy we don't
        // want to repeat, we use this flag to avoid all of that - it will be TRUE
        // when the checkbox is changing and will stop from executing other actions.
        private bool m_Updating;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonCheckBoxAdapter" /> class.
        /// </summary>
        /// <param name="item">The ribbon checkbox for which to create the adapter.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="item"/> is <b>null</b>.</exception>
        public RibbonCheckBoxAdapter(UiRibbonCheckbox item, DivElementsRibbonDriver driver)
            : base(item, new Divelements.SandRibbon.CheckBox(), driver)
        {
            // The handler is hooked before the initial copy; the copy's own Checked assignment is
            // blocked by m_Updating.
            SandItem.CheckedChanged += SandItem_CheckedChanged;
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
        /// Gets the wrapped DivElements <see cref="Divelements.SandRibbon.CheckBox"/> instance.
        /// </summary>
        public new Divelements.SandRibbon.CheckBox SandItem
        {
            get { return (Divelements.SandRibbon.CheckBox)base.SandItem; }
        }

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DivElements item.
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

            // The flag is set before the base copy too, so any check event the base copy raises is
            // also ignored.
            m_Updating = true;

            try
            {
                base.CopyProperties(whatToCopy);
                if (whatToCopy.HasFlag(ActionChangeType.Checked))
                {
                    // This write raises CheckedChanged, which returns at once because m_Updating
                    // is true.
                    SandItem.Checked = Item.Checked;
                }
            }
            finally
            {
                //make sure the flag is correctly disabled no matter what
                //would happen in the above code
                m_Updating = false;
            }
        }

        #endregion

        public override void Remove()
        {
            // The handler is unhooked so that a removed checkbox cannot push state into its UI
            // item.
            SandItem.CheckedChanged -= SandItem_CheckedChanged;
            base.Remove();    
        }

        #region Event Handlers

        private void SandItem_CheckedChanged(object sender, EventArgs e)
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
                // Writing to the UI item may trigger CopyProperties, which returns early while the
                // flag is set.
                Item.Checked = SandItem.Checked;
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
