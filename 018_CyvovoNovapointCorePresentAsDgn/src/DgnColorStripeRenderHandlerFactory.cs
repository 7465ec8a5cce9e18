using System;
using System.Runtime.ExceptionServices;

using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

// Do not use using for Novapoint.Core.UI.CadStyles because the LineStyle conflicts with
// System.Drawing.LineStyle. At the moment, dcm::LineStyle is use everywhere, we keep using it.
using dcm = Cyvovo.Novapoint.Core.UI.CadStyles;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    /// <summary>
    /// DGN render handler factory for handling color stripe data.
    /// </summary>
    public class DgnColorStripeRenderHandlerFactory : IRenderHandlerFactory, IDisposable
    {
        /// <summary>
        /// Default attributes shared by every caller of DefaultDrawingAttributes; the factory
        /// disposes them in Dispose.
        /// </summary>
        protected ColorStripeDrawingAttrs m_defAttr;

        public DgnColorStripeRenderHandlerFactory()
        {
            // Initialize default attributes.
            m_defAttr = new ColorStripeDrawingAttrs();
        }

        ~DgnColorStripeRenderHandlerFactory()
        {
            // The finalizer path also disposes m_defAttr, because both branches of Dispose(bool)
            // do the same work.
            Dispose(false);
        }

        #region IRenderHandlerFactory member methods

        public virtual IRenderHandler CreateRenderHandler()
        {
            // Each call returns a new handler, so handlers are never shared between callers.
            IRenderHandler returnValue = new DgnColorStripeRenderHandler();
            return returnValue;
        }

        public virtual string RenderHandlerType
        {
            get
            {
                string returnValue = "ColorStripe";
                return returnValue;
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                string returnValue = "Default ColorStripe Render Handler for Dgn";
                return returnValue;
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                // This is always the same instance, and it is disposed with the factory, so
                // callers must not keep it past Dispose.
                return m_defAttr;
            }
        }

        #endregion
     
        #region IDisposable member methods

        /// <summary>
        /// Destructor to implement inheritance.
        /// </summary>
        /// <param name="disposing_">True if the base object should be destroyed.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing_)
        {
            // Both branches run the same code, so the attributes are released whether the factory
            // is disposed or finalized.
            if (disposing_)
            {
                // Dispose managed resources.
                if (m_defAttr != null) { m_defAttr.Dispose(); }
            }
            else
            {
                // Dispose not managed resources only.
                if (m_defAttr != null) { m_defAttr.Dispose(); }
            }
        }

        /// <summary>
        /// IDisposable interface implementation.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Take the instance off the finalization queue.
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
