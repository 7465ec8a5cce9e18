/*
 * Collects the vertices of pattern primitives for a PDF 3D render target into one shared point
 * list. BeginRendering binds the target and registers the drawing rule node with it.
 * BeginRenderObject centers the target on the feature's bounding-box center and opens a group, and
 * EndRenderObject closes it. The point list is reused, and each beginDrawPrimitive clears it, so
 * it only holds the latest primitive's points.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core.Configuration;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    public class Pdf3DPatternRenderHandler : PatternStyleRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget = null;
        protected DrawPrimitiveType m_primitiveType;
        protected readonly List<Point3D> m_Points = new List<Point3D>();

        public Pdf3DPatternRenderHandler() : base()
        {    
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_Log.DebugFormat("PDF3D: BeginRendering PatternRenderHandler {0}", m_PatternStyleAttrs.PatternStyle);
            // The target must be a Pdf3DRenderTarget, or the as cast gives null and the
            // ManageGroups call throws.
            m_renderTarget = renderTarget as Pdf3DRenderTarget;
            if (null == this.DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for RenderHandler PATTERN");
            }
            else
            {
                m_renderTarget.ManageGroups(this.DrawingRuleNode, this);
            }
        }

        public override void EndRendering()
        {
            m_renderTarget = null;
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_primitiveType = primitiveType;
            m_Log.DebugFormat("Begin primitive Pattern: {0}", primitiveType);
            m_Points.Clear();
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
            // Unlike the color stripe handler, the given z is kept as passed.
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        /// <summary>
        /// Indices are ignored; only the vertex sequence is recorded.
        /// </summary>
        public override void index(uint i)
        {

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_Log.Debug("Begin RenderObject Pattern");
            QuadriFeatureItem item = objectItem as QuadriFeatureItem;
            // A group is opened only when the item is a QuadriFeatureItem and a rule node exists;
            // the method returns true in every case.
            if (item != null && null != DrawingRuleNode)
            {
                m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", this.DrawingRuleNode.Text, item.FeatureTypeName, item.Name);
                Point3D center = item.Model.BoundingBox.Center;
                m_renderTarget.Center = center;
                // The group is named after the rule node rather than the feature, so all features
                // under one rule share the same group name.
                m_renderTarget.StartGroup(this.DrawingRuleNode.Text);
            }

            return true;
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_Log.Debug("End RenderObject PatternRenderHandler");
            // The decision to end the group rests only on the rule node, not on the item type.
            if (null != this.DrawingRuleNode)
            {
                m_renderTarget.EndGroup();
            }          
        }

        public override String Description
        {
            get
            {
                return "Pdf3D Pattern render handler";
            }
        }
    }
}
