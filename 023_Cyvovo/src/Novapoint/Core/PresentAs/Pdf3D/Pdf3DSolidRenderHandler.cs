/*
 * Exports solid surfaces to a PDF 3D render target and keeps only 3D triangle primitives.
 * Vertices, indices and the end-of-primitive step are acted on only when the current type is
 * PrimitiveType_3dTriangles, and each finished triangle set is added to m_Patches and passed to
 * the base class's ProcessDrawPrimitive. BeginRendering binds the target and opens a progress
 * subprocess, and when the target has an OccFilter it installs a filter in front of it;
 * EndRendering closes the subprocess. For each object, BeginRenderObject opens a group centered on
 * the feature's bounding box. EndRenderObject writes the feature's attributes, closes the group
 * and checks for cancellation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Configuration;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    public class Pdf3DSolidRenderHandler : SolidRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget = null;
        protected List<Point3D> m_Points = null;
        protected readonly List<List<Point3D>> m_Patches = new List<List<Point3D>>();

        protected readonly List<uint> m_Indexes = new List<uint>();

        protected readonly Dictionary<string, uint> m_Textures = new Dictionary<string, uint>();

        protected readonly Dictionary<string, Color> m_ComputedTextureColors = new Dictionary<string, Color>();

        protected DrawPrimitiveType m_primitiveDraw;

        private uint m_idTransparentMat;

        public Pdf3DSolidRenderHandler() : base()
        {
            m_idTransparentMat = UInt32.MaxValue;
        }

        public void SetRenderTarget(Pdf3DRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget;
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_Log.Debug("Begin Rendering PDF Solid Render Handler");
            m_renderTarget = renderTarget as Pdf3DRenderTarget;
            // Opens a progress subprocess of 100 units; EndRendering closes it, so the two calls
            // must be paired.
            m_renderTarget.ProgressItem.StartSubprocess(100);
            if (null == DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for RenderHandler SOLID");
            }
            else
            {
                m_renderTarget.ProgressItem.SetMessage("Exporting " + this.DrawingRuleNode.Text);
                m_renderTarget.ManageGroups(this.DrawingRuleNode, this);
            }

            if (null != m_renderTarget.OccFilter)
            {
                // The new filter is placed in front of the target's OccFilter through Next, then
                // installed with setFilter; without an OccFilter no filter is set here.
                QuadriToDrawPrimitiveFilter quadriToDrawPFilter = new QuadriToDrawPrimitiveFilter(this);
                quadriToDrawPFilter.registerDrawVisitor("QuadriDrawPolygonNVDBVisitor", new QuadriDrawSolidNVDBVisitor());
                quadriToDrawPFilter.Next = m_renderTarget.OccFilter;

                this.setFilter(quadriToDrawPFilter);
            }

        }

        public override void EndRendering()
        {
            m_renderTarget.ProgressItem.EndSubprocess();
            m_renderTarget = null;
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_primitiveDraw = primitiveType;
            m_Log.DebugFormat("Begin primitive Solid: {0}", primitiveType.GetType());
            // A fresh list per primitive, so a list already stored in m_Patches is not altered by
            // later primitives.
            m_Points = new List<Point3D>();
        }


        /// <summary>
        /// 2D vertices are dropped for every primitive type.
        /// </summary>
        public override void vertex2D(double x, double y)
        {
        }

        public override void vertex3D(double x, double y, double z)
        {
            if (m_primitiveDraw == DrawPrimitiveType.PrimitiveType_3dTriangles)
            {
                Point3D p = new Point3D(x, y, z);
                m_Points.Add(p);
            }
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // Forwards to vertex3D without using w, so the same triangle-only check applies.
            vertex3D(x, y, z);
        }

        public override void index(uint i)
        {
            if (m_primitiveDraw == DrawPrimitiveType.PrimitiveType_3dTriangles)
            {
                m_Indexes.Add(i);
            }
        }

        public override void endDrawPrimitive()
        {
            if (m_primitiveDraw == DrawPrimitiveType.PrimitiveType_3dTriangles)
            {
                // Points and indices are kept only for triangles; the indices are cleared after
                // ProcessDrawPrimitive so they do not carry into the next triangle primitive.
                m_Patches.Add(m_Points);
                ProcessDrawPrimitive(m_primitiveDraw);

                m_Indexes.Clear();
            }

            // Logged for every primitive type; for non-triangle types the count is 0 because
            // vertex3D adds nothing.
            m_Log.DebugFormat("End primitive Solid: numPoints = {0}", m_Points.Count);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_Log.Debug("Begin RenderObject");
            QuadriFeatureItem item = objectItem as QuadriFeatureItem;

            if (item != null)
            {
                m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", this.DrawingRuleNode.Text, item.FeatureTypeName, item.Name);

                Point3D center = item.Model.BoundingBox.Center;
                m_renderTarget.Center = center;
                m_renderTarget.StartGroup(item.Name);
            }

            return true;
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            if (null != item)
            {
                m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
                m_renderTarget.EndGroup();
            }

            // Cancellation is checked once per object, after its group is closed.
            if (m_renderTarget.ProgressItem.CancellationPending)
            {
                m_renderTarget.CancelExport();
            }
            m_Log.Debug("End RenderObject Solid");
        }

        /// <summary>
        /// Texture begin and end calls are accepted and do nothing.
        /// </summary>
        public override void beginTexture(FeatureBuiltinTextureWrapper texture)
        {
        }

        public override void endTexture()
        {
        }

        public override String Description
        {
            get
            {
                return "Pdf3D Solid render handler";
            }
        }

        public override DrawMode Mode
        {
            get
            {
                return DrawMode.GenericDynamicMode;
            }
        }
    }
}
