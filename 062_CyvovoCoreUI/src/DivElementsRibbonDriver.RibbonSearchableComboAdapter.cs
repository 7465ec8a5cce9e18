/*
 * Keeps a UiRibbonSearchableCombo and a Sand SearchableComboBox in step in both directions. The
 * constructor first copies all properties to the Sand box, then subscribes to the box's drop-down
 * and selection events and to the item's selection event. Selection changes flow from either side
 * to the other through the two handlers, while CopyProperties pushes text, grouping, display size
 * and selection to the box. The shared m_Updating flag marks a transfer in progress, so the echo
 * event raised by writing the other side's SelectedItem is ignored instead of being sent back.
 */
using System;
using System.Linq;
using System.Reflection;

using log4net;

using Divelements.SandRibbon;

using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.DivElements.Extensions;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Adapter for the <see cref="UiRibbonSearchableCombo"/> class.
			/// </summary>
			class RibbonSearchableComboAdapter : RibbonChunkItemAdapterBase
			{
				#region Private Fields

				static readonly ILog m_Log = LogManager.GetLogger(
					MethodBase.GetCurrentMethod().DeclaringType);

				/// <summary>
				/// True while state is being written from one side to the other. Both selection
				/// handlers and CopyProperties return at once when it is set, and each clears it in
				/// a finally block so an exception cannot leave it stuck.
				/// </summary>
				bool m_Updating;

				#endregion

				#region Public Constructors

				#region RibbonSearchableComboAdapter()

				/// <summary>
				/// Creates a new instance of <see cref="RibbonSearchableComboAdapter"/>.
				/// </summary>
				/// <param name="item">The item that's being adapted.</param>
				/// <param name="driver">The driver that uses this item.</param>
				/// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
				public RibbonSearchableComboAdapter(UiRibbonSearchableCombo item, DivElementsRibbonDriver driver)
					:
					base(item, new SearchableComboBox(item.DropDownItems), driver)
				{
					// Runs before the handlers below are subscribed, so writing the initial
					// selection here cannot reach SandItem_SelectedItemChanged.
					this.CopyProperties(ActionChangeType.AllChanged);

					var sandItem = this.SandItem;
					sandItem.BeforeDropDown += SandItem_BeforeDropDown;
					sandItem.SelectedItemChanged += SandItem_SelectedItemChanged;

					item.SelectedItemChanged += Item_SelectedItemChanged;

					m_Log.DebugFormat("SearchableComboBox created {0}", sandItem);
				}

				#endregion

				#endregion

				#region Private methods

				/// <summary>
				/// Pushes the item's selection to the Sand box. If the box raises
				/// SelectedItemChanged during the assignment, that handler finds m_Updating set and
				/// returns.
				/// </summary>
				private void Item_SelectedItemChanged(object sender, EventArgs e)
				{
					if (m_Updating)
					{
						return;
					}

					m_Updating = true;
					try
					{
						var uiSelectedItem = this.Item.SelectedItem;
						this.SandItem.SelectedItem = uiSelectedItem;
					}
					finally
					{
						m_Updating = false;
					}
				}

				/// <summary>
				/// The reverse path: a selection made in the Sand box is written to the item, and
				/// the item's own SelectedItemChanged is suppressed by the flag.
				/// </summary>
				private void SandItem_SelectedItemChanged(object sender, EventArgs e)
				{
					if (m_Updating)
					{
						return;
					}

					m_Updating = true;
					try
					{
						this.Item.SelectedItem = this.SandItem.SelectedItem;
					}
					finally
					{
						m_Updating = false;
					}
				}

				/// <summary>
				/// Lets the item react before the list opens by calling NotifyBeforeDropDown.
				/// </summary>
				private void SandItem_BeforeDropDown(object sender, EventArgs e)
				{
					this.Item.NotifyBeforeDropDown();
				}

				#endregion

				#region Public Properties

				#region Item

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new UiRibbonSearchableCombo Item
				{
					get { return (UiRibbonSearchableCombo)base.Item; }
				}

				#endregion

				#region SandItem

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new SearchableComboBox SandItem
				{
					get { return (SearchableComboBox)base.SandItem; }
				}

				#endregion

				#endregion

				#region Public Methods

				#region CopyProperties()

				/// <summary>
				/// Transfers the state from the item to Sand's item.
				/// </summary>
				public sealed override void CopyProperties(
					Core.Actions.ActionChangeType whatToCopy)
				{
                    // A CopyProperties call made while a selection is being transferred, for
                    // example from an item Changed event, is skipped entirely.
                    if (m_Updating)
                    {
                        return;
                    }

                    m_Updating = true;
                    try
                    {
                        var sandItem = this.SandItem;
                        var item = this.Item;

                        if (whatToCopy.HasFlag(Core.Actions.ActionChangeType.Text))
                        {
                            // The item's Text is shown as the box's EmptyText, not through the
                            // base class's text handling.
                            sandItem.EmptyText = item.Text;

                            // For example, Text|Metadata becomes Metadata here, so the base call
                            // below does not set the text a second time.
                            whatToCopy &= ~Core.Actions.ActionChangeType.Text; // remove flag when copying to avoid double setting via base and descendant
                        }

                        base.CopyProperties(whatToCopy);

                        if (whatToCopy.HasFlag(Core.Actions.ActionChangeType.Metadata))
                        {
                            sandItem.UseGrouping = item.UseGrouping;
                            // The item's DisplaySize is scaled with UiItem.ScaleByTextSizeFactor
                            // before it is handed to the Sand box.
                            sandItem.DisplaySize = UiItem.ScaleByTextSizeFactor(item.DisplaySize);
                        }

                        if (whatToCopy == Core.Actions.ActionChangeType.AllChanged)
                        {
                            var selectedItem = item.SelectedItem;
                            sandItem.SelectedItem = selectedItem;
                        }
                    }
                    finally
                    {
                        m_Updating = false;
                    }
				}

				#endregion

				#endregion
			}
		}
	}
}
