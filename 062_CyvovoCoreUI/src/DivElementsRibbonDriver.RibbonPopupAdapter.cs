using System;

using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

using PopupResizeType = Divelements.SandRibbon.PopupResizeType;
using RibbonPopup = Divelements.SandRibbon.Popup;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Adapter for the <see cref="UiRibbonPopup"/> class.
			/// </summary>
			class RibbonPopupAdapter : ParentWidgetAdapterBase
			{
				#region Public Constructors

				#region RibbonPopupAdapter()

				/// <summary>
				/// Creates a new instance of <see cref="RibbonPopupAdapter"/>.
				/// </summary>
				/// <param name="uiRibbonPopup">The item that's being adapted.</param>
				/// <param name="driver">The driver that uses this item.</param>
				/// <exception cref="ArgumentNullException"><paramref name="uiRibbonPopup"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
				public RibbonPopupAdapter(UiRibbonPopup uiRibbonPopup, DivElementsRibbonDriver driver)
					:
					base(uiRibbonPopup, CreatePopup(), driver)
				{
					// Copies all state once at construction. Later updates arrive through the
					// Changed handler in the base class.
					this.CopyProperties(
						ActionChangeType.AllChanged);
				}

				#endregion

				#endregion

				#region Public Properties

				#region Item

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new UiRibbonPopup Item
				{
					get { return (UiRibbonPopup)base.Item; }
				}

				#endregion

				#region SandItem

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new Divelements.SandRibbon.Popup SandItem
				{
					get { return (Divelements.SandRibbon.Popup)base.SandItem; }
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
					base.CopyProperties(whatToCopy);
				}

				#endregion

				#region AddChild()

				/// <summary>
				/// Adds another widget to this one.
				/// Accepts <see cref="WidgetBase"/> objects as children.
				/// </summary>
				/// <param name="sandChildItem">The widget to add to this one.</param>
				/// <exception cref="ArgumentNullException"><paramref name="sandChildItem"/> is null.</exception>
				public override void AddChild(
					WidgetBase sandChildItem)
				{
					AddChild(
						this.SandItem,
						sandChildItem);
				}

				#endregion

				#region RemoveChild()

				/// <summary>
				/// Removes another widget from this one.
				/// Accepts <see cref="WidgetBase"/> objects as children.
				/// </summary>
				/// <param name="sandChildItem">The widget to remove.</param>
				public override bool RemoveChild(
					WidgetBase sandChildItem)
				{
					return RemoveChild(
						this.SandItem,
						sandChildItem);
				}

				#endregion

				#region InsertChild()

				internal static void InsertChild(
					RibbonPopup sandPopup,
					WidgetBase sandChildItem,
					int index
					)
				{
					if (sandPopup == null)
					{
						throw new ArgumentNullException("sandPopup");
					}
					if (sandChildItem == null)
					{
						throw new ArgumentNullException("sandChildItem");
					}

					// Index must lie between 0 and Items.Count. An index outside that range is
					// passed on to the Sand collection unchecked.
					sandPopup.Items.Insert(index, sandChildItem);

					// Only the first gallery added becomes the resizable gallery. Any later
					// gallery never takes that role unless the first is removed.
					if ((sandChildItem is Gallery) && (sandPopup.ResizableGallery == null))
					{
						sandPopup.ResizableGallery = (Gallery)sandChildItem;
					}
				}

				#endregion

				#region AddChild()

				internal static void AddChild(
					RibbonPopup sandPopup,
					WidgetBase sandChildItem)
				{
					if (sandPopup == null)
					{
						throw new ArgumentNullException("sandPopup");
					}

					// Appending is an insert at Count, so the gallery rule is applied in one
					// place.
					InsertChild(sandPopup, sandChildItem, sandPopup.Items.Count);
				}

				#endregion

				#region RemoveChild()

				internal static bool RemoveChild(
					RibbonPopup sandPopup,
					WidgetBase sandChildItem)
				{
					if (sandPopup == null)
					{
						throw new ArgumentNullException("sandPopup");
					}

					// The resizable-gallery link is cleared even when the child turns out not to
					// be in Items.
					if (sandPopup.ResizableGallery == sandChildItem)
					{
						sandPopup.ResizableGallery = null;
					}

					if (sandPopup.Items.Contains(sandChildItem))
					{
						sandPopup.Items.Remove(sandChildItem);
						return true;
					}
					else
					{
						return false;
					}
				}

				#endregion

				internal static RibbonPopup CreatePopup()
				{
					// Resizing the viewport lets a gallery grow. 220 by 200 is the smallest size
					// it may shrink to.
					return new RibbonPopup()
					{
						ResizeType = PopupResizeType.Viewport,
						MinimumViewportSize = new System.Drawing.Size(220, 200)
					};
				}

				#endregion
			}
		}
	}
}
