using System;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Utils
{
    /// <summary>
    /// Shows the wait cursor while it lives: <c>using (new WaitCursor()) { ... }</c>. Disposing it
    /// puts back the cursor that was shown before.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor m_PreviousCursor;

        public WaitCursor()
        {
            m_PreviousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_PreviousCursor;
        }
    }
}
