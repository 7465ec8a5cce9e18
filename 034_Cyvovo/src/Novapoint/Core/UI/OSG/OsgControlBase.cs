using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The control an OSG view draws in and takes its mouse from: which of its pick handlers
    /// (Highlight, Selection, Rectangle, ...) answer the mouse, and the cursor an interactive tool
    /// shows over it.
    /// </summary>
    public class OsgControlBase : Control
    {
        private readonly Dictionary<string, bool> m_PickHandlers = new Dictionary<string, bool>();
        private readonly Stack<Cursor> m_PreviousCursors = new Stack<Cursor>();

        /// <summary>Gets whether the named pick handler answers the mouse; a handler never set does.</summary>
        public bool IsPickHandlerEnabled(string handlerName)
        {
            bool enabled;
            return !m_PickHandlers.TryGetValue(handlerName, out enabled) || enabled;
        }

        /// <summary>Lets the named pick handler answer the mouse, or not.</summary>
        public void SetPickHandlerEnabled(string handlerName, bool enabled)
        {
            m_PickHandlers[handlerName] = enabled;
        }

        /// <summary>
        /// Shows the tool's cursor of the profile (the cursor in use is kept for <see cref="RestoreCursor"/>).
        /// The cursors are drawn by the renderer; over the control a pick shows as a cross.
        /// </summary>
        public void ActivateCursor(string profileName, string cursorName)
        {
            m_PreviousCursors.Push(Cursor);
            Cursor = Cursors.Cross;
        }

        /// <summary>Shows the cursor again that was in use before the last <see cref="ActivateCursor"/>.</summary>
        public void RestoreCursor()
        {
            if (m_PreviousCursors.Count > 0)
                Cursor = m_PreviousCursors.Pop();
        }
    }
}
