/*
 * Provides the "Environment" handler kind to the object render system. Each CreateRenderHandler
 * call builds a new GeoSuiteSectionOSGEnvironmentHandler. One GeoSuiteEnvironmentDrawingAttributes
 * object is created the first time DefaultDrawingAttributes is read, and later reads share it.
 * Dispose releases that cached object.
 */
using Cyvovo.Core.UI.ObjectRenderSystem;

// OSG
namespace Cyvovo.Novapoint.Core.UI
{
    // -- class/struct/interface declaration -------------------------------------------------------

    public class GeoSuiteSectionOSGEnvironmentHandlerFactory : IRenderHandlerFactory, System.IDisposable
    {
        // -- variable declaration -----------------------------------------------------------------

        GeoSuiteEnvironmentDrawingAttributes m_defaultDrawingAttribute;
        // -- constructor declaration --------------------------------------------------------------

        public GeoSuiteSectionOSGEnvironmentHandlerFactory()
        {
            // Starting from null defers building the drawing attributes until
            // DefaultDrawingAttributes is first read.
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
            // The null check lets this run more than once without harm.
            if (m_defaultDrawingAttribute != null)
            {
                // The type test disposes the attributes only when the runtime object implements
                // IDisposable.
                if (m_defaultDrawingAttribute is System.IDisposable)
                    ((System.IDisposable)m_defaultDrawingAttribute).Dispose();
            }
            // Clearing the field makes a later read of DefaultDrawingAttributes build a new object
            // instead of handing back a released one.
            m_defaultDrawingAttribute = null;
        }
        public virtual Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandler CreateRenderHandler()
        {
            // Handlers are not cached: every call returns a separate instance that this factory
            // neither tracks nor disposes.
            return new GeoSuiteSectionOSGEnvironmentHandler();
        }
        #endregion

        #region Properties
        public virtual string RenderHandlerType
        {
            get
            {
                // Fixed key for the handler kind this factory produces, distinct from the
                // "LimeCementPile" key of the sibling factory.
                return "Environment";
            }
        }
        public virtual string RenderHandlerDescription
        {
            get
            {
                return "GeoSuite OSG Environment Section Render Handler Factory";
            }

        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // Every read after the first returns the same object, so changes a caller makes to
                // it are seen by all later readers.
                if (m_defaultDrawingAttribute == null)
                    m_defaultDrawingAttribute = new GeoSuiteEnvironmentDrawingAttributes();
                return m_defaultDrawingAttribute;
            }
        }
        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases the cached attributes; with false nothing happens.
            if (disposing)
            {
                ReleaseDefaultDrawingAttribute();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization keeps any finalizer added by a derived class from running
            // after explicit disposal.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
