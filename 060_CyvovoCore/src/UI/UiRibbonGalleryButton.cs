using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a gallery button that can be placed in a gallery
    /// </summary>
    public class UiRibbonGalleryButton : UiRibbonButton
    {
        /// <summary>
        /// The minimum size defaults to 32 by 16. Construction also replaces whatever padding the
        /// button base set with 4.
        /// </summary>
        private Size m_MinimumSize = new Size(32, 16);

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonGalleryButton" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The unique identifier for this button.</param>
        public UiRibbonGalleryButton(string text, string id)
            : base(text, id)
        {
            InitializeClassData();

        }

        /// <summary>
        /// Gets or sets the minimum size of the gallery button item.
        /// </summary>
        /// <value>The minimum size.</value>
        public Size MinimumSize
        {
            get
            {
                return m_MinimumSize;
            }
            set
            {
                if (value != m_MinimumSize)
                {
                    // Zero is allowed, but a negative width or height throws. The check runs only
                    // for a new value, so reassigning the current size never throws.
                    if (value.Width < 0 || value.Height < 0)
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }
                    m_MinimumSize = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        private void InitializeClassData()
        {
            Padding = new Padding(4);
        }
    }
}
