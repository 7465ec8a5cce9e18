/*
 * Passes line-style drawing attributes to the inherited line render handler. The DrawingAttributes
 * property stores one value in two typed fields, the base field and a line-style field, and
 * returns only the line-style one. Disposal runs the class's own cleanup hook before passing the
 * call to the base class.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public class DgnLineStyleRenderHandler : DgnLineRenderHandler
    {
        protected LineStyleDrawingAttrs m_lsAttributes;

        /// <summary>
        /// The setter uses as-casts. A value that is a DrawingAttrsBase but not a
        /// LineStyleDrawingAttrs sets m_DrawAttrs and leaves m_lsAttributes null, so the getter
        /// then returns null even though a value was assigned.
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                DrawingAttributes drawingAttributes = m_lsAttributes;
                return drawingAttributes;
            }
            set
            {
                m_DrawAttrs = (value as DrawingAttrsBase);
                m_lsAttributes = (value as LineStyleDrawingAttrs);
            }
        }

        /// <summary>
        /// A_0 is true for an explicit Dispose and false on the finalizer path. In both cases the
        /// finally block disposes the base class with the same flag, even when the local hook
        /// throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    OnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    OnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        public DgnLineStyleRenderHandler()
        {}

        private void OnFinalize()
        {}

        private void OnDispose()
        {
            OnFinalize();
        }
    }
}
