using System;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Source
{
    /// <summary>
    /// The Wait class can be used to wrap long-running code and ensure that the cursor
    /// is properly changed to a wait cursor and restored afterwards, even in the event
    /// of exceptions or multiple return paths.
    /// 
    /// using (new Wait(form))
    /// {
    ///     ... long-running code
    /// }
    /// 
    /// </summary>
    public class Wait : IDisposable
    {
        /// <summary>
        /// The cursor is captured at construction and put back on Dispose, including when the
        /// guarded code throws.
        /// </summary>
        private Cursor _savedCursor;
        private Form _form;

        public Wait(Form form)
        {
            if (form == null)
            {
                throw new ArgumentException("form");
            }

            _form = form;
            _savedCursor = _form.Cursor;
            _form.Cursor = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            _form.Cursor = _savedCursor;
        }
    }
}
