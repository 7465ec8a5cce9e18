/*
 * A ribbon chunk item for a checkbox; it adds no state of its own to the base item.
 */
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    public class UiRibbonCheckbox : UiRibbonChunkItem
    {
		#region Construction and destruction
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Text</param>
		/// <param name="id">Identification</param>
		public UiRibbonCheckbox(string text, string id)
			: base(text, id)
		{
			InitializeClassData();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Text</param>
		public UiRibbonCheckbox(string text)
			: this(text, System.Guid.NewGuid().ToString())
		{
		}
		#endregion

        #region Private methods/properties
        private void InitializeClassData()
        {
        }
        #endregion
    }
}
