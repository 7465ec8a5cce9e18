using System;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A line between the items of a ribbon chunk.
    /// </summary>
    public class UiRibbonSeparator : UiRibbonChunkItem
    {
        private int m_Height;

        public UiRibbonSeparator(string text, string id)
            : base(text, id)
        {
        }

        public UiRibbonSeparator()
            : this(string.Empty, Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// Height of the line in pixels; 0 for the height of the chunk.
        /// </summary>
        public int Height
        {
            get { return m_Height; }
            set
            {
                if (value != m_Height)
                {
                    m_Height = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
    }
}
