/*
 * Handles text features for a PDF 3D render target. The base class's BeginRenderObject decides
 * whether an object is drawn. When it accepts, the rotation from the text attributes is copied
 * into the default text information, and for a QuadriFeatureItem a group centered on its bounding
 * box is opened. EndRenderObject writes the item's attributes and closes the group. BeginRendering
 * and EndRendering pair a progress subprocess, and when an OccFilter is present BeginRendering
 * installs a text-drawing filter in front of it.
 */
using System;
using System.Drawing;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Configuration;
using Cyvovo.Novapoint.Core.UI;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    public class Pdf3DTextRenderHandler : TextRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget = null;

        protected DrawPrimitiveType m_primitiveType;

        protected int CanvasWidth;

        protected int CanvasHeight;

        protected Bitmap m_imgCanvas;

        protected unsafe byte* m_bufferCanvas;

        public Pdf3DTextRenderHandler() : base()
        {
            // The canvas is a fixed 512 x 512 32-bit ARGB bitmap, created once per handler and
            // made transparent.
            CanvasWidth = 512;
            CanvasHeight = 512;
            m_imgCanvas = new Bitmap(CanvasWidth, CanvasHeight, PixelFormat.Format32bppArgb);
            m_imgCanvas.MakeTransparent();

        }

        public void SetRenderTarget(Pdf3DRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget;
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget as Pdf3DRenderTarget;
            // Must be paired with EndSubprocess in EndRendering.
            m_renderTarget.ProgressItem.StartSubprocess(100);

            if (null == DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for RenderHandler TEXT");
            }
            else
            {
                m_renderTarget.ProgressItem.SetMessage("Exporting " + this.DrawingRuleNode.Text);
                m_renderTarget.ManageGroups(this.DrawingRuleNode, this);
            }

            if (null != m_renderTarget.OccFilter)
            {
                QuadriToDrawPrimitiveFilter quadriToDrawPFilter = new QuadriToDrawPrimitiveFilter(this);
                // Registers a QuadriDrawTextNVDBVisitor under the key "QuadriDrawText2NVDBVisitor"
                // before chaining the OccFilter after this filter.
                quadriToDrawPFilter.registerDrawVisitor("QuadriDrawText2NVDBVisitor", new QuadriDrawTextNVDBVisitor());

                quadriToDrawPFilter.Next = m_renderTarget.OccFilter;

                this.setFilter(quadriToDrawPFilter);
            }
        }

        public override void EndRendering()
        {
            m_renderTarget.ProgressItem.EndSubprocess();
            m_renderTarget = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Without a rule node the object is rejected with false before the base class is
            // consulted.
            if (null == DrawingRuleNode)
            {
                return false;
            }
            if (base.BeginRenderObject(objectItem, args, traversalType))
            {
                // Copied after the base call, so the value that the base call leaves in
                // m_TextAttrs is the one used.
                m_DefaultTextInformation.rotation = m_TextAttrs.RotationAngle;
                m_Log.Debug("Begin RenderObject TEXT");
                QuadriFeatureItem item = objectItem as QuadriFeatureItem;
                if (item != null)
                {
                    Point3D center = item.Model.BoundingBox.Center;
                    m_renderTarget.Center = center;
                    m_renderTarget.StartGroup(item.Name);
                }

                return true;
            }

            return false;
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            // Runs for every item, with no null or rule-node check; WriteAttributes receives null
            // when the item is not a QuadriFeatureItem.
            m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
            m_renderTarget.EndGroup();
        }

        public override String Description
        {
            get
            {
                return "Pdf3D Text render handler";
            }
        }
    }
}
