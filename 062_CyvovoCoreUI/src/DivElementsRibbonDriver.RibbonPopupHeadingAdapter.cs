using System;

using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

using RibbonPopupHeading = Divelements.SandRibbon.PopupHeading;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Sand adapter for the <see cref="UiRibbonPopupHeading"/> class.
			/// </summary>
			sealed class RibbonPopupHeadingAdapter : RibbonChunkItemAdapterBase
			{
				#region Public Constructors

				#region RibbonPopupHeadingAdapter()

				/// <summary>
				/// Creates a new instance of <see cref="RibbonPopupHeadingAdapter"/>.
				/// </summary>
				/// <param name="item">The item that's being adapted.</param>
				/// <param name="driver">The driver that uses this item.</param>
				/// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
				public RibbonPopupHeadingAdapter(UiRibbonPopupHeading item, DivElementsRibbonDriver driver)
					:
					base(item, new RibbonPopupHeading(), driver)
				{
					// Copies all state once. Later updates come through the base class's Changed
					// handler.
					this.CopyProperties(ActionChangeType.AllChanged);
				}

				#endregion

				#endregion

				#region Public Properties

				#region Item

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new UiRibbonPopupHeading Item
				{
					get { return (UiRibbonPopupHeading)base.Item; }
				}

				#endregion

				#region SandItem

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new Divelements.SandRibbon.PopupHeading SandItem
				{
					get { return (Divelements.SandRibbon.PopupHeading)base.SandItem; }
				}

				#endregion

				#endregion

				#region Public Methods

				#region AddChild()

				/// <summary>
				/// Adds another widget to this one.
				/// </summary>
				/// <param name="sandChildItem">The widget to add to this one.</param>
				/// <exception cref="ArgumentNullException"><paramref name="sandChildItem"/> is null.</exception>
				public override void AddChild(WidgetBase sandChildItem)
				{
					// The parent is read from the Sand heading itself, so the heading must already
					// be inserted into a strip or popup. Otherwise parent is null and the call
					// throws.
					if (sandChildItem == null)
					{
						throw new ArgumentNullException("sandChildItem");
					}
					ParentWidgetBase parent = GetSandParent(); //typically Ribbon.Strip or Popup

					// Insert after this item, but before the next PopupHeading.
					int position = parent.Items.IndexOf(this.SandItem);
					// By default insert at end
					int next = parent.Items.Count;
					// Find next nearest PopupHeading
					for (int i = position + 1; i < parent.Items.Count; i++)
					{
						if (parent.Items[i] is RibbonPopupHeading)
						{
							next = i;
							break;
						}
					}
					// Inserting into a popup goes through the popup adapter so the
					// resizable-gallery rule still applies.
					if (parent is Popup)
					{
						RibbonPopupAdapter.InsertChild(
							(Popup)parent,
							sandChildItem, next);
					}
					else
					{
						parent.Items.Insert(next, sandChildItem);
					}
				}

				#endregion

				#region RemoveChild()

				/// <summary>
				/// Removes another widget from this one.
				/// </summary>
				/// <param name="sandChildItem">The widget to remove.</param>
				public override bool RemoveChild(WidgetBase sandChildItem)
				{
					// Removal searches the whole parent, not only the items in this heading's
					// section.
					WidgetCollection items = GetSandParent().Items;
					if (items.Contains(sandChildItem))
					{
						items.Remove(sandChildItem);
						return true;
					}
					return false;
				}

				#endregion

				#region Remove()

				/// <summary>
				/// Removes the item from the UI.
				/// </summary>
				public override void Remove()
				{
					// Manually remove its children because callers often assume they get removed automatically
					foreach (UiRibbonChunkItem childItem in Item.RibbonChunkItems)
					{
						// Children are removed before base.Remove, because the driver removal may
						// still need this heading to be in place.
						Driver.RemoveItem(childItem);
					}

					base.Remove();
				}

				#endregion

				#endregion

				#region Private Methods

				#region GetSandParent()

				/// <summary>
				/// Returns the parent Sand widget.
				/// </summary>
				/// <returns>The parent.</returns>
				ParentWidgetBase GetSandParent()
				{
					return this.SandItem.ParentItem;
				}

				#endregion

				#endregion
			}
		}
	}
}
