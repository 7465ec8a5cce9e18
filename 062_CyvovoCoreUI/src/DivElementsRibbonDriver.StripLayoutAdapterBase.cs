using Divelements.SandRibbon;

using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Base adapter for the <see cref="UiStripLayout"/> and <see cref="UiStripLayoutV"/> classes.
			/// </summary>
			abstract class StripLayoutAdapterBase : ParentWidgetAdapterBase
			{
                #region Protected Constructors

                #region StripLayoutAdapterBase()

                /// <summary>
                /// Creates a new instance of <see cref="StripLayoutAdapterBase"/>.
                /// </summary>
                /// <param name="item">The item that's being adapted.</param>
                /// <param name="sandItem">The Sand <see cref="Divelements.SandRibbon.StripLayout"/> being adapted.</param>
                /// <param name="driver">The driver that uses this item.</param>
                /// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
                /// <exception cref="ArgumentNullException"><paramref name="sandItem"/> is null.</exception>
                /// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
                protected StripLayoutAdapterBase(
					UiRibbonChunkItem item,
					Divelements.SandRibbon.StripLayout sandItem, 
					DivElementsRibbonDriver driver)
					:
					base(item, sandItem, driver)
				{
				}

				#endregion

				#endregion

				#region Public Properties

				#region SandItem

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public new Divelements.SandRibbon.StripLayout SandItem
				{
					get { return (Divelements.SandRibbon.StripLayout)base.SandItem; }
				}

				#endregion

				#endregion

				#region Public Methods

				#region CopyProperties()

				/// <summary>
				/// Transfers the state from the item to Sand's item.
				/// </summary>
				public override void CopyProperties(
					Core.Actions.ActionChangeType whatToCopy)
				{
					// The base is called first, so the generic state is set before the
					// strip-specific fields.
					base.CopyProperties(whatToCopy);

					var sandItem = this.SandItem;
					var item = this.Item;

					// Direction and spacing are only copied for Metadata changes. Text or other
					// flags leave them as they are.
					if (whatToCopy.HasFlag(Core.Actions.ActionChangeType.Metadata))
					{
						sandItem.LayoutDirection = DivElementsRibbonDriver.TranslateLayoutDirection(item.LayoutDirection);
						sandItem.ItemSpacing = item.ItemSpacing;
					}
				}

				#endregion

				#endregion
			}
		}
	}
}
