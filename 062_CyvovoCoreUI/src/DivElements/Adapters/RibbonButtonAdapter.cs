using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
	/// <summary>
	/// Represents the adapter class for a <see cref="UiRibbonButton"/>.
	/// </summary>
	internal class RibbonButtonAdapter : RibbonButtonAdapterBase
	{
		/// <summary>
		/// Initializes a new <see cref="RibbonButtonAdapter"/> instance.
		/// </summary>
		/// <param name="item">
		/// The ribbon button for which to create the adapter.
		/// </param>
		/// <param name="driver">The driver this adapter belongs to.</param>
		public RibbonButtonAdapter(UiRibbonButton item, DivElementsRibbonDriver driver)
			: base(item, new Button(), driver)
		{
			// All properties are copied once at construction; after that, callers pass only the
			// flags that changed.
			CopyProperties(ActionChangeType.All);
		}
		
		#region IRibbonItemAdapter Members

		/// <summary>
		/// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DivElements item.
		/// </summary>
		/// <param name="whatToCopy">One or more properties to copy.</param>
		/// <remarks>
		/// <para>The type of ribbon button this adapter represents is immutable, so the style should only be copied at the adapter's creation time.
		/// If the type is to be changed later, the ribbon item adapter should be destroyed and recreated.</para>
		/// <para>The <paramref name="whatToCopy"/> parameter for child items is expected not to include <see cref="ActionChangeType.ChildItems"/>. If it does anyway, this
		/// method will never access the child items' properties.</para>
		/// </remarks>
		public override sealed void CopyProperties(ActionChangeType whatToCopy)
		{
			// Sealed so that subclasses cannot change the copy logic; it adds nothing to the base
			// behaviour.
			base.CopyProperties(whatToCopy);
		}
		#endregion
	}
}
