/*
 * A ribbon chunk item that groups buttons, set up with 32-pixel icons and no padding around its
 * contents.
 */
namespace Cyvovo.Core.UI
{
    public class UiRibbonButtonGroup : UiRibbonChunkItem
    {
        #region Construction and destruction
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Text</param>
		/// <param name="id">Identification</param>
        public UiRibbonButtonGroup(string text, string id)
            : base(text, id)
        {
            InitializeClassData();
        }
        #endregion
        #region Private methods/properties
        /// <summary>
        /// Zero padding places the grouped buttons directly against the group's edges.
        /// </summary>
        private void InitializeClassData()
        {
            this.PreferredIconSize = Actions.IconSize.Px32;
            Padding = new System.Windows.Forms.Padding(0);
        }
        #endregion
    }
}
