using System.Drawing;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents the UiRibbonEditingContext class
    /// </summary>
    public class UiRibbonEditingContext
    {
        /// <summary>
        /// This is a plain holder of an id, text and colour, and no setter validates or raises
        /// notifications. The constructor always replaces the white default with the colour it is
        /// given.
        /// </summary>
        private string m_ID;
        private string m_Text;
        private Color m_Color = Color.White;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonEditingContext"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        public UiRibbonEditingContext(string id, string text, Color color)
        {
            // A null id or text is stored as given.
            ID = id;
            Text = text;
            Color = color;
        }
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public string ID { get { return m_ID; } set { m_ID = value;} }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get { return m_Text; } set { m_Text = value;} }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public Color Color { get { return m_Color; } set { m_Color = value;} }

    }
}
