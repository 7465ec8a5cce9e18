using log4net;
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    /// <summary>
    /// Collects the vertices of point primitives for one drawing rule and opens a named PDF group
    /// per feature. The point list is never cleared here, so it grows across all features of a
    /// pass.
    /// </summary>
    public class Pdf3DPointRenderHandler : PointRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget;
        protected DrawingRuleTreeNode m_ruleNode;
        protected DrawPrimitiveType m_primitiveType;
        protected readonly List<Point3D> m_Points = new List<Point3D>();

        public Pdf3DPointRenderHandler()
        {
        }

        /// <summary>
        /// Begins the render pass.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_Log.Debug("Begin Rendering PDF Point Render Handler");

            // The target must be a Pdf3DRenderTarget; any other target leaves this null and the
            // next line throws.
            m_renderTarget = renderTarget as Pdf3DRenderTarget;

            // Opens a progress subprocess of 100 steps that EndRendering closes, so the two calls
            // must stay paired.
            m_renderTarget.ProgressItem.StartSubprocess(100);

            if (null == DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for RenderHandler POINT");
            }
            else
            {
                m_renderTarget.ProgressItem.SetMessage("Exporting " + DrawingRuleNode.Text);

                // Registers this handler with the group of its drawing rule before any feature is
                // rendered.
                m_renderTarget.ManageGroups(DrawingRuleNode, this);

                // The draw-primitive filter is chained in front of the target's OccFilter only
                // when one exists; without it the handler gets no filter.
                if (null != m_renderTarget.OccFilter)
                {
                    QuadriToDrawPrimitiveFilter drawPrimitiveFilter = new QuadriToDrawPrimitiveFilter(this);
                    drawPrimitiveFilter.registerDrawVisitor("QuadriDrawPointNVDBVisitor", new QuadriDrawPointsNVDBVisitor());
                    drawPrimitiveFilter.Next = m_renderTarget.OccFilter;
                    setFilter(drawPrimitiveFilter);
                }
            }
        }

        /// <summary>
        /// Ends the render pass.
        /// </summary>
        public override void EndRendering()
        {
            m_renderTarget.ProgressItem.EndSubprocess();
            // Clears the target so a later pass must call BeginRendering again before any other
            // call.
            m_renderTarget = null;
        }

        /// <summary>
        /// Delineates the beginning of a drawing primitive.
        /// </summary>
        /// <param name="primitiveType">Type of primitive.</param>
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_Log.DebugFormat("Begin primitive Point {0}", primitiveType);
            m_primitiveType = primitiveType;
        }

        /// <summary>
        /// Adds a vertex without a Z to the current primitive.
        /// </summary>
        /// <param name="x">X value.</param>
        /// <param name="y">Y value.</param>
        public override void vertex2D(double x, double y)
        {
            Point3D p = new Point3D(x, y, 0);
            m_Points.Add(p);
        }

        /// <summary>
        /// Adds a vertex with a Z to the current primitive.
        /// </summary>
        /// <param name="x">X value. </param>
        /// <param name="y">Y value. </param>
        /// <param name="z">Z value. </param>
        public override void vertex3D(double x, double y, double z)
        {
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        /// <summary>
        /// Vertices with an undefined Z are dropped rather than stored with a guessed height.
        /// </summary>
        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
        }

        /// <summary>
        /// Adds a four-dimensional vertex to the current primitive.
        /// </summary>
        /// <param name="x"> X value. </param>
        /// <param name="y"> Y value. </param>
        /// <param name="z"> Z value.</param>
        /// <param name="w"> W value.</param>
        public override void vertex4D(double x, double y, double z, double w)
        {
            // The W component is discarded; only X, Y and Z reach the PDF.
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        /// <summary>
        /// Adds an index value to the current primitive.
        /// </summary>
        /// <param name="i">Index value.</param>
        public override void index(uint i)
        {
        }

        /// <summary>
        /// Ends the drawing primitive.
        /// </summary>
        public override void endDrawPrimitive()
        {
            m_Log.Debug("End primitive Point");
        }

        /// <summary>
        /// Begin feature rendering
        /// </summary>
        /// <param name="objectItem">feature to be processed.</param>
        /// <param name="args">Render arguments.</param>
        /// <param name="traversalType">Type of traversal.</param>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            m_Log.Debug("Begin RenderObject");

            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            // Tests m_ruleNode, not DrawingRuleNode, and nothing in this class assigns m_ruleNode,
            // so no group is started unless a subclass sets it.
            if (null != feature && null != m_ruleNode)
            {
                m_Log.DebugFormat("PDF : Rule Node= {0} -> Feat: {1} - {2}", m_ruleNode.Text, feature.FeatureTypeName, feature.Name);
                Point3D center = feature.Model.BoundingBox.Center;
                // Every feature of one model sets the same center, taken from the whole model's
                // bounding box rather than the feature's own.
                m_renderTarget.Center = center;
                m_renderTarget.StartGroup(feature.Name);
            }

            return true;
        }

        public override string Description
        {
            get { return "Pdf3D Point render handler"; }
        }
    }
}
