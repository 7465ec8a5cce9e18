/*
 * Holds one clipboard item shared through Instance. Add replaces any earlier item. CanPasteTo and
 * PasteTo pass the call on to the stored item and return false while no item has been added.
 */
using System;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Clipboard
{
    public class Clipboard
    {
        private static Clipboard m_instance = new Clipboard();

        public static Clipboard Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Only the most recent item is kept. A new copy overwrites the old one.
        /// </summary>
        private ClipboardItem m_item = null;
        
        //Single instance 
        private Clipboard(){}

        public bool CanPasteTo(DataGridViewEx grid, IEditor editor)
        {
            if (m_item == null)
                return false;
            return m_item.CanPasteTo(grid, editor);
        }

        public void Add(ClipboardItem item)
        {
            m_item = item;
        }

        public bool PasteTo(DataGridViewEx grid, IEditor editor, bool isOverride = false)
        {            
            if (m_item != null)
                return m_item.PasteTo(grid, editor, isOverride);
            return false;
        }
    }
}
