using Divelements.SandRibbon;

using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Adapter for the <see cref="UiStripLayout"/> class.
			/// </summary>
			class StripLayoutAdapter : StripLayoutAdapterBase
			{
				#region Public Constructors

				#region StripLayoutAdapter()

				/// <summary>
				/// Creates a new instance of <see cref="StripLayoutAdapter"/>.
				/// </summary>
				/// <param name="item">The item that's being adapted.</param>
				/// <param name="driver">The driver that uses this item.</param>
				/// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
				public StripLayoutAdapter(UiStripLayout item, DivElementsRibbonDriver driver)
					:
					base(item, new Divelements.SandRibbon.StripLayout(), driver)
				{
					// Copies all state once. Later updates come through the Changed handler.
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
				public new UiStripLayout Item
				{
					get { return (UiStripLayout)base.Item; }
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
					// The base sets direction and spacing first. Justification is only applied
					// when Metadata is flagged.
					base.CopyProperties(whatToCopy);

					if (whatToCopy.HasFlag(Core.Actions.ActionChangeType.Metadata))
					{
						var sandItem = this.SandItem;
						var item = this.Item;

						sandItem.ItemJustification = DivElementsRibbonDriver.TranslateItemJustification(item.ItemJustification);
					}
				}

				#endregion

				#endregion
			}
		}
	}
}
