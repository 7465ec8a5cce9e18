using System;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Lays its chunk items out one after another in a ribbon chunk, in its layout direction.
    /// </summary>
    public class UiStripLayout : UiRibbonChunkItem
    {
        private UiItemJustification m_ItemJustification = UiItemJustification.Near;
        private UiItemAlignment m_ItemAlignment = UiItemAlignment.Near;

        public UiStripLayout(string text, string id)
            : base(text, id)
        {
        }

        public UiStripLayout()
            : this(string.Empty, Guid.NewGuid().ToString())
        {
        }

        public UiItemJustification ItemJustification
        {
            get { return m_ItemJustification; }
            set
            {
                if (value != m_ItemJustification)
                {
                    m_ItemJustification = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// Where the items stand across the layout direction.
        /// </summary>
        public UiItemAlignment ItemAlignment
        {
            get { return m_ItemAlignment; }
            set
            {
                if (value != m_ItemAlignment)
                {
                    m_ItemAlignment = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
    }
}
