using Cyvovo.Core.Actions;
using System.Linq;

namespace Cyvovo.Core.UI
{
    public class UiRibbonButton : UiRibbonChunkItem
    {
        /// <summary>
        /// Specifies the style to use when drawing the ribbon button.
        /// </summary>
        public enum ButtonStyle
        {
            /// <summary>Automatic rendering. Style dependant on other properties.</summary>
            Auto,

            /// <summary>Ribbon button rendering.</summary>
            Normal,

            /// <summary>Drop down button rendering.</summary>
            DropDownButton,

			/// <summary> Split button rendering </summary>
			SplitButton,

            /// <summary>Toggle button rendering.</summary>
            Toggle,

            /// <summary>Drop down list rendering.</summary>
            DropDownList,

            /// <summary>Gallery drop down rendering.</summary>
            Gallery,

            // Files of other versions name some values by other names: those stand for the same value.
            SplitDropDown = SplitButton,
            ToggleButton = Toggle,
            Large = Normal,
            Image = Normal,
            ImageAboveText = Normal,
            ToolbarView = Normal,
            FullDropDown = DropDownButton,
        }

        /// <summary>
        /// Defaults to Auto, the first enum value, until a style is set.
        /// </summary>
        private ButtonStyle m_Style;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Text</param>
		/// <param name="id">Identification</param>
		public UiRibbonButton(string text, string id)
			: base(text, id)
		{
			// Set after the base constructor, so every button starts with a 32 px icon preference.
			PreferredIconSize = IconSize.Px32;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="text">Text</param>
		public UiRibbonButton(string text)
			: this(text, System.Guid.NewGuid().ToString())
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public UiRibbonButton()
			: this(string.Empty, System.Guid.NewGuid().ToString())
		{
		}

        /// <summary>
        /// Whether the button holds items of its own (shown in its drop down).
        /// </summary>
        public bool HasChildren
        {
            get { return RibbonChunkItems.Count > 0 || Items.Count > 0; }
        }

        /// <summary>
        /// Gets or sets the button style to use.
        /// </summary>
        public ButtonStyle Style
        {
            get { return m_Style; }
            set
            {
                if (value != m_Style)
                {
                    m_Style = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// Find UiRibbonGallery with specified id in the dropdownlist
        /// </summary>
        /// <param name="id">Identity of the gallery</param>
        /// <returns>UiRibbonGallery item</returns>
        public UiRibbonGallery FindGallery(string id)
        {
            // Searches only this button's RibbonChunkItems, ignoring case ordinally. Returns the
            // first match or null.
            return RibbonChunkItems.OfType<UiRibbonGallery>().FirstOrDefault(gallery => string.Equals(gallery.ID, id, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
