/*
 * Renders text through a DGN render target. Each pass creates a level in the text colour and keeps
 * it in m_level. Each object first goes through the base class's begin step, then receives the
 * configured rotation angle as its default, and is drawn from the current text information when
 * the object ends. Blank font names are ignored, so the font set before them stays in effect.
 * Dispose releases the level handle after the base class.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public unsafe class DgnTextRenderHandler : TextRenderHandlerBase
    {
        protected DgnRenderTarget m_renderTarget;

        protected readonly LevelRecordHandle m_level;

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_renderTarget = (renderTarget as DgnRenderTarget);
            LevelRecordHandle level = default(LevelRecordHandle);
            // The colour is read through the DrawingAttrsBase view of the text attributes. As in
            // the other handlers, the temporary level handle is disposed once m_level holds its
            // pointer, and also on failure.
            Color color = ((DrawingAttrsBase)m_TextAttrs).Color;
            m_renderTarget.createLevel(ref level, this, color, true);
            try
            {
                OdDgLevelTableRecord* ptr = level.op_Implicit();
                m_level.op_Assign(ptr);
            }
            catch
            {
                level.Dispose();
                throw;
            }
            level.Dispose();
        }

        public override void EndRendering()
        {
            m_renderTarget = null;
            m_level.op_Assign(0L);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            bool replacement;
            // The rotation is written only when the base accepts the object. A rejected object
            // returns false and leaves m_DefaultTextInformation untouched.
            if (base.BeginRenderObject(objectItem, args, traversalType))
            {
                double rotationAngle = m_TextAttrs.RotationAngle;
                m_DefaultTextInformation.rotation = rotationAngle;
                replacement = true;
            }
            else
            {
                replacement = false;
            }
            return replacement;
        }

        /// <summary>
        /// Draws from m_CurrentTextInformation, not from the default information set in
        /// BeginRenderObject.
        /// </summary>
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            RenderObjectTextInformation(m_CurrentTextInformation);
        }

        public override string Description
        {
            get
            {
                string replacement = "Dgn ColorStripe render handler";
                return replacement;
            }
        }

        /// <summary>
        /// A font of null, "" or "  " is dropped without calling the base, so the previously set
        /// font keeps applying.
        /// </summary>
        public override void textFont(string font)
        {
            if (!string.IsNullOrWhiteSpace(font))
            {
                base.textFont(font);
            }
        }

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
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((IDisposable)m_level).Dispose();
                    }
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

        private void OnFinalize()
        {}

        private void OnDispose()
        {
            OnFinalize();
        }
    }
}
