using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

using Cyvovo.Core;
using Cyvovo.Core.ClrUtilities;
using Cyvovo.Core.UI.ObjectRenderSystem;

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
        /// Draws one geometry of the visited feature through <paramref name="target"/>, when it is of a
        /// spatial type this visitor draws.
        /// </summary>
        /// <param name="spatialType">The spatial type of the geometry.</param>
        /// <param name="parts">The points (x, y, z) of each part of the geometry.</param>
        /// <param name="target">The filter that hands the primitives on.</param>
        protected internal abstract void DrawGeometry(QuadriSpatialType spatialType, double[][][] parts, RenderFilter target);

        /// <summary>
        /// Hands one part to <paramref name="target"/> as a primitive of the given type, its points with their
        /// heights or, for a 2D geometry, without.
        /// </summary>
        protected static void DrawPart(RenderFilter target, DrawPrimitiveType primitiveType, double[][] part, bool threeD)
        {
            target.beginDrawPrimitive(primitiveType);
            foreach (double[] point in part)
            {
                if (threeD && point.Length > 2)
                    target.vertex3D(point[0], point[1], point[2]);
                else
                    target.vertex2D(point[0], point[1]);
            }
            target.endDrawPrimitive();
        }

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
        protected unsafe QuadriDrawNVDBVisitorBase()
        {
            m_NativeVisitor = new gu(nvdb.util.DrawNVDBVisitorBase.Create());
        }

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
