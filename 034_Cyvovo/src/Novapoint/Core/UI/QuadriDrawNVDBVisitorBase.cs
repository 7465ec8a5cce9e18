using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

using Cyvovo.Core;
using Cyvovo.Core.ClrUtilities;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// <para><b>Delegate:</b> The DrawNVDBVisitor handles the database traversal
    ///                        and functionality of the drawing.</para>
    /// <para>Extends the QuadriDrawNVDBVisitor to set up Color, LineStyle and other draw enhancements</para>
    /// </summary>

    public abstract class QuadriDrawNVDBVisitorBase
        : IDisposable
    {
        #region Attributes

        /// <summary>
        /// Dispose(bool) clears this holder with reset(0L); only the disposing path also disposes
        /// the holder itself.
        /// </summary>
        protected readonly gu m_NativeVisitor;
        #endregion

        #region Methods

        /// <summary>
        /// Gets the native pointer to the visitor
        /// </summary>
        public unsafe nvdb.util.DrawNVDBVisitorBase* GetNativeDrawNVDBVisitor()
	    {
		    global::Module1.dry(m_NativeVisitor.@get());
		    // Returns the held pointer itself after first handing it to Module1.dry.
		    return m_NativeVisitor.@get();
	    }
        #endregion
        #region Constructors \& destructors
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The finally disposes the holder even when reset throws.
                    m_NativeVisitor.reset(0L);
                }
                finally
                {
                    m_NativeVisitor.Dispose();
                }
            }
            else
            {
                // Finalizer path: the pointer is cleared but the holder itself is left alone.
                m_NativeVisitor.reset(0L);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
