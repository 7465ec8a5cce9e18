/*
 * Provides the "LimeCementPile" handler kind to the object render system. Each CreateRenderHandler
 * call returns a new GeoSuiteSectionOSGLimeCementHandler. One GeoSuiteLimeCementDrawingAttributes
 * object is built on the first read of DefaultDrawingAttributes and reused until disposal, when it
 * is released and the field is cleared.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

// OSG
namespace Cyvovo.Novapoint.Core.UI
{
    // -- class/struct/interface declaration -------------------------------------------------------

    public class GeoSuiteSectionOSGLimeCementHandlerFactory : IRenderHandlerFactory, System.IDisposable
    {
        // -- variable declaration -----------------------------------------------------------------
        GeoSuiteLimeCementDrawingAttributes m_defaultDrawingAttribute;
        // -- constructor declaration --------------------------------------------------------------
        public GeoSuiteSectionOSGLimeCementHandlerFactory()
        {
            // A null field marks the default attributes as not yet built, so the constructor
            // allocates nothing.
            m_defaultDrawingAttribute = null;
        }
        // -- destructor declaration ---------------------------------------------------------------

        // -- procedure declaration ----------------------------------------------------------------
        // -- function declaration -----------------------------------------------------------------
        // -- property declaration -----------------------------------------------------------------
        // -- delegate declaration -----------------------------------------------------------------
        // -- event declaration --------------------------------------------------------------------
        // -- method declaration -------------------------------------------------------------------
        #region Methods

        void ReleaseDefaultDrawingAttribute()
        {
            // With the field already null, as after an earlier Dispose, the release is skipped.
            if (m_defaultDrawingAttribute != null)
            {
                // The object is disposed only if its runtime type implements IDisposable.
                if (m_defaultDrawingAttribute is System.IDisposable)
                    ((System.IDisposable)m_defaultDrawingAttribute).Dispose();
            }
            // Resetting to null means a later read of DefaultDrawingAttributes creates fresh
            // attributes.
            m_defaultDrawingAttribute = null;
        }
        public virtual Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandler CreateRenderHandler()
        {
            // A new handler is returned on every call, and its lifetime is left to the caller.
            return new GeoSuiteSectionOSGLimeCementHandler();
        }
        #endregion

        #region Properties
        public virtual string RenderHandlerType
        {
            get
            {
                // Fixed key for this factory's handler kind; the Environment factory returns
                // "Environment" instead.
                return "LimeCementPile";
            }
        }
        public virtual string RenderHandlerDescription
        {
            get
            {
                return "GeoSuite OSG LimeCementPile Section Render Handler Factory";
            }

        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Lazy creation: the first read allocates the attributes, and every later read
                // returns that same shared object.
                if (m_defaultDrawingAttribute == null)
                    m_defaultDrawingAttribute = new GeoSuiteLimeCementDrawingAttributes();
                return m_defaultDrawingAttribute;
            }
        }
        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // The cached attributes are released only on the disposing path; with false nothing
            // happens.
            if (disposing)
            {
                ReleaseDefaultDrawingAttribute();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true) so a finalizer added by a derived class does not run
            // again on an object already cleaned up.
            System.GC.SuppressFinalize(this);
        }
        #endregion  
    }
}
