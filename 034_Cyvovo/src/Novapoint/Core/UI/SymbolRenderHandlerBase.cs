/*
 * Defines the abstract base for symbol (point) render handlers. The constructor installs a
 * QuadriToDrawPrimitiveFilter with a points visitor registered in it, and subclasses implement the
 * primitive callbacks. Attributes are kept in two synchronized fields exactly as in the line
 * handler. LineRenderHandlerBase gets instances of this type from its factory and styles them
 * through DrawAttrs.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI
{
    public abstract class SymbolRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SymbolRenderHandlerBase()
        {
            m_DrawAttrs = null;

            // On failure, the base part is disposed before the exception is rethrown, so the base
            // cleanup still runs for a partly constructed handler.
            try
            {
                // Set the filter.
                QuadriToDrawPrimitiveFilter quadriFilter = new QuadriToDrawPrimitiveFilter(this);
                quadriFilter.registerDrawVisitor("QuadriDrawPointsNVDBVisitor", new QuadriDrawPointsNVDBVisitor());
                setFilter(quadriFilter);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }
        #endregion

        #region Operations for IDrawBasicPrimitive

        public abstract void beginDrawPrimitive(DrawPrimitiveType primitiveType);
        public abstract void vertex2D(double x, double y);
        public abstract void vertex3D(double x, double y, double z);
        public abstract void vertex3DWithUndefinedZ(double x, double y, double z);
        public abstract void vertex4D(double x, double y, double z, double w);
        public abstract void index(uint index);
        public abstract void endDrawPrimitive();

        #endregion

        #region Properties that are unique for the SymbolRenderHandlerBase class

        /// <summary>
        /// Represents the attributes of this render handler.
        /// If you want to set attributes, always set them via SymbolDrawingAttrs instead of
        /// directly accessing this field
        /// </summary>
        protected Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttrsBase m_DrawAttrs;
        protected SymbolDrawingAttrs m_SymbolAttributes;

        #endregion

        #region Implementing the wrapper class for SymbolDrawingAttrs m_SymbolAttributes, delegating static to m_DrawAttrs

        public override Cyvovo.Core.UI.ObjectRenderSystem.DrawingAttributes DrawingAttributes
        {
            get
            {
                return DrawAttrs;
            }
            set
            {
                // A value that is not a SymbolDrawingAttrs casts to null, which clears both
                // fields; the next DrawAttrs read then creates a default.
                SymbolDrawingAttrs drawAttrs = value as SymbolDrawingAttrs;
                m_SymbolAttributes = drawAttrs;
                m_DrawAttrs = drawAttrs;
            }
        }
        #endregion

        #region Implementing the RenderHandlerBase abstract functions

        public override string Name
        {
            get
            {
                return "Symbol";
            }
        }
        #endregion

        #region Access to the m_SymbolAttributes instance member as a property, m_DrawAttrs cast as a SymbolDrawingAttrs

        /// <summary>
        /// The getter creates attributes on first use and never returns null. The line handler's
        /// label initializers rely on this when they write colors and sizes straight into a new
        /// handler's DrawAttrs.
        /// </summary>
        public SymbolDrawingAttrs DrawAttrs
        {
            get
            {
                if (m_SymbolAttributes == null)
                {
                    m_SymbolAttributes = new SymbolDrawingAttrs();
                }
                SymbolDrawingAttrs drawAttrs = m_SymbolAttributes;
                m_DrawAttrs = drawAttrs;
                return drawAttrs;
            }
            set
            {
                m_SymbolAttributes = value;
                m_DrawAttrs = value;
            }
        }
        #endregion

        #region Overriding the Dispose function

        /// <summary>
        /// With true, managedDispose runs, which also does the unmanaged cleanup; with false, only
        /// unmanagedDispose runs. Either way, the finally block forwards the same flag to the base
        /// Dispose.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                    managedDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            try
            {
                unmanagedDispose();
            }
            finally
            {
                base.Dispose(false);
            }
        }
        private void managedDispose()
        {
            unmanagedDispose();
        }

        private void unmanagedDispose()
        {
        }
        #endregion
    }
}
