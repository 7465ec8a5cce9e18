/*
 * Collects the points of each color stripe primitive from the render system's vertex callbacks and
 * passes each finished primitive to the base class's ProcessDrawPrimitive for a PDF 3D render
 * target. BeginRendering binds the target and registers the drawing rule node's groups with it.
 * BeginRenderObject centers the target on the feature's bounding box and opens a group named after
 * the feature, and EndRenderObject closes it. Finished point lists pile up in m_Patches across an
 * object's primitives until EndRenderObject clears them, so beginDrawPrimitive must come before
 * any vertex call.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Configuration;
using Cyvovo.Novapoint.Core.UI;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    public class Pdf3DColorStripeRenderHandler : ColorStripeRenderHandlerBase
    {
        protected String m_matName;

        protected Pdf3DRenderTarget m_renderTarget = null;

        /// <summary>
        /// Points of the primitive being drawn; beginDrawPrimitive replaces it with a new list, so
        /// each entry added to m_Patches is a separate list.
        /// </summary>
        protected List<Point3D> m_Points;

        protected readonly List<List<Point3D>> m_Patches = new List<List<Point3D>>();

        protected readonly List<uint> m_Indexes = new List<uint>();
        protected DrawPrimitiveType m_primitiveType;

        protected int m_idStripe;

        public Pdf3DColorStripeRenderHandler() : base()
        {
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_Log.Debug("Begin Rendering PDF Render Handler for ColorStripe");
            // The target must be a Pdf3DRenderTarget: the as cast gives null otherwise, and
            // ManageGroups and every later use of m_renderTarget would throw.
            m_renderTarget = renderTarget as Pdf3DRenderTarget;
            if (null == DrawingRuleNode )
            {
                m_Log.Error("Rule Node not found for RenderHandler ColorStripe");
            }
            else
            {
                m_renderTarget.ManageGroups(DrawingRuleNode, this);
            }
        }

        public override void EndRendering()
        {
           m_renderTarget = null;
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_Log.DebugFormat("Begin primitive ColorStripe: {0}", primitiveType);
            m_primitiveType = primitiveType;
            m_Points = new List<Point3D>();
        }

        public override void vertex2D(double x, double y)
        {
            Point3D p = new Point3D(x, y, 0);
            m_Points.Add(p);
        }

        public override void vertex3D(double x, double y, double z)
        {
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            // The z argument is discarded and the point is placed at z = 0, so (5, 7, 12) is
            // stored as (5, 7, 0).
            Point3D p = new Point3D(x, y, 0);
            m_Points.Add(p);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // The homogeneous w is dropped without dividing x, y and z by it.
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        public override void index(uint i)
        {
            m_Indexes.Add(i);
        }

        public override void endDrawPrimitive()
        {
            m_Patches.Add(m_Points);
            m_Log.DebugFormat("End primitive ColorStripe: numPoints = {0}", m_Points.Count);
            ProcessDrawPrimitive(m_primitiveType);
            // Cleared after processing so the next primitive starts with no indices from this one.
            m_Indexes.Clear();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_Log.Debug("Begin Rendering PDF ColorStripe Render Handler");
            QuadriFeatureItem item = objectItem as QuadriFeatureItem;
            if (item != null)
            {
                m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", this.DrawingRuleNode.Text, item.FeatureTypeName, item.Name);
                Point3D center = item.Model.BoundingBox.Center;
                m_renderTarget.Center = center;
                m_renderTarget.StartGroup(item.Name);
                // The stripe counter restarts at 0 for each feature object.
                m_idStripe = 0;
            }

            // Returns true even when the item is not a QuadriFeatureItem, in which case no group
            // is opened.
            return true;
        }
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_Log.Debug("End RenderObject");
            if (null != item )
            {
                m_renderTarget.EndGroup();
            }
            m_Points.Clear();
            m_Patches.Clear();
        }

        public override String Description
        {
            get
            {
                return "Pdf3D ColorStripe render handler";
            }
        }
    }

}
