using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Represents a set of Ui Object grouped together for selection e.g. a color map
    /// </summary>
    public class UiRibbonGallery : UiRibbonChunkItem
    {
        /// <summary>
        /// This defaults to Size.Empty, matching the DefaultValue attribute below, which designers
        /// use to decide whether to serialise or reset the property.
        /// </summary>
        private Size m_ViewportSize = Size.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonGallery" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The identifier.</param>
        public UiRibbonGallery(string text, string id) : base(text, id)
        {
            InitializeClassData();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonGallery" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="action">The action.</param>
        public UiRibbonGallery(string id, GroupAction action) : base(id, action)
        {
            InitializeClassData();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonGallery" /> class.
        /// </summary>
        /// <param name="text">The text.</param>
        public UiRibbonGallery(string text) : this(text, Guid.NewGuid().ToString())
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UiRibbonGallery" /> class.
        /// </summary>
        public UiRibbonGallery() : this(string.Empty, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// Gets or sets the view port size of the Ribbon Gallery.
        /// </summary>
        /// <value>The size of the viewport.</value>
        [Description("Indicates the size of the view port through which to view children.")]
        [DefaultValue(typeof(Size), "0,0")]
        [Category("Layout")]
        public Size ViewportSize
        {
            get
            {
                return m_ViewportSize;
            }
            set
            {
                if (value != m_ViewportSize)
                {
                    m_ViewportSize = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        /// <summary>
        /// Finds the popup heading.
        /// </summary>
        /// <param name="id">The id of the heading.</param>
        /// <returns>UiRibbonPopupHeading.</returns>
        public UiRibbonPopupHeading FindPopupHeading(string id)
        {
            if (id == null)
                throw new ArgumentNullException("id");
            // Only direct children are searched. The first heading whose ID matches exactly,
            // case-sensitive, is returned, or null when none match.
            return RibbonChunkItems.OfType<UiRibbonPopupHeading>().FirstOrDefault(heading => string.Equals(heading.ID, id));
        }
        /// <summary>
        /// Determines whether there is a label with the given text in the Ribbon Gallery.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns><c>true</c> if [contains label with text] [the specified text]; otherwise, <c>false</c>.</returns>
        public bool ContainsLabelWithText(string text)
        {
            // Every direct child's Text is checked, not only labels, with a case-sensitive
            // comparison.
            return RibbonChunkItems.Any(chunkItem => string.Equals(chunkItem.Text, text));
        }

        /// <summary>
        /// Gets the size of the gallery image.
        /// </summary>
        /// <returns>Size.</returns>
        public Size GetImageSize()
        {
            // The first image found wins: each child is checked, then its own children, before
            // moving on, and deeper levels are not searched. For example, if child one has no
            // image but a 24 by 24 grandchild and child two has 48 by 48, the result is 24 by 24.
            foreach (var ribbonChunkItem in RibbonChunkItems)
            {
                if (ribbonChunkItem.Image != null)
                    return ribbonChunkItem.Image.Size;
                if(ribbonChunkItem.RibbonChunkItems!=null)
                foreach (var subRibbonChunkItem in ribbonChunkItem.RibbonChunkItems)
                {
                    if(subRibbonChunkItem.Image!=null)
                        return subRibbonChunkItem.Image.Size;
                }
            }
            // This is the fallback when neither level holds an image.
            return new Size(32, 32);
        }
        private void InitializeClassData()
        {
           
        }
    }
}
