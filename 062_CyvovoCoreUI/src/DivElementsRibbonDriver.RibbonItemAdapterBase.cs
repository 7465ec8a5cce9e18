using System;
using System.Linq;

using Divelements.SandRibbon;

using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
	namespace DivElements
	{
		namespace Adapters
		{
			/// <summary>
			/// Base for classes that adapt ribbon items.
			/// </summary>
			abstract class RibbonItemAdapterBase
			{
				#region Public Constructors

				#region RibbonItemAdapterBase()

				/// <summary>
				/// Creates a new instance of <see cref="RibbonItemAdapterBase"/>.
				/// </summary>
				/// <param name="item">The item that's being decorated.</param>
				/// <param name="sandItem">The Sand object to use as the <see cref="SandItem"/>.</param>
				/// <param name="driver">The driver that uses this item.</param>
				/// <exception cref="ArgumentNullException"><paramref name="item"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="sandItem"/> is null.</exception>
				/// <exception cref="ArgumentNullException"><paramref name="driver"/> is null.</exception>
				protected RibbonItemAdapterBase(UiItem item, object sandItem, DivElementsRibbonDriver driver)
				{
					// All three arguments are required. The subscription made below keeps this
					// adapter alive as long as the item lives.
					if (item == null)
					{
						throw new ArgumentNullException("item");
					}
					if (sandItem == null)
					{
						throw new ArgumentNullException("sandItem");
					}
					if (driver == null)
					{
						throw new ArgumentNullException("driver");
					}

					this.Item = item;
					this.SandItem = sandItem;

					// This is subscribed before Driver is set. A Changed event raised during
					// construction would call CopyProperties while Driver is still null.
					item.Changed += ItemChanged;
					this.Driver = driver;

				}

				#endregion

				#endregion

				#region Public Properties

				#region Item

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public UiItem Item
				{
					get; private set;
				}

				#endregion

				#region SandItem

				/// <summary>
				/// Returns the item that is being adapted.
				/// </summary>
				public object SandItem
				{
					get; private set;
				}

				#endregion

				#region Driver

				/// <summary>
				/// Returns the driver that works with this item.
				/// </summary>
				public DivElementsRibbonDriver Driver
				{
					get; private set;
				}
				#endregion

				#endregion

				#region Public Methods

				#region AddChild()

				/// <summary>
				/// Adds another widget to this one.
				/// </summary>
				/// <param name="sandChildItem">The widget to add to this one.</param>
				/// <exception cref="InvalidOperationException">This object does not support child items.</exception>
				public virtual void AddChild(WidgetBase sandChildItem)
				{
					// The default rejects children. Only container adapters override this.
					throw new InvalidOperationException(
						string.Format(
							"Child items not supported for items handled by this adapter ({0})",
							GetType()));
				}

				#endregion

				#region RemoveChild()

				/// <summary>
				/// Removes another widget from this one.
				/// </summary>
				/// <param name="sandChildItem">The widget to remove.</param>
				/// <exception cref="InvalidOperationException">This object does not support child items.</exception>
				public virtual bool RemoveChild(WidgetBase sandChildItem)
				{
					throw new InvalidOperationException(
						string.Format(
							"Child items not supported for items handled by this adapter ({0})",
							GetType()));
				}

				#endregion

				#region Remove()

				/// <summary>
				/// Removes from UI.
				/// </summary>
				public virtual void Remove()
				{
					// Unsubscribes so the item stops calling back into a removed adapter.
					// Overrides must call this base method.
					Item.Changed -= ItemChanged;
				}


				/// <summary>
				/// Transfers the state of the item that has changed to the Sand UI control
				/// </summary>
				public abstract void CopyProperties(
					Core.Actions.ActionChangeType whatToCopy);

				#endregion

				/// <summary>
				/// The change flags are passed through as they arrive. Each CopyProperties decides
				/// what to copy from them.
				/// </summary>
				protected virtual void ItemChanged(object sender, ActionChangedEventArgs e)
				{
					CopyProperties(e.ChangeType);
				}

				#endregion
			}
		}
	}
}
