using System.Collections.Generic;

using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    /// <summary>
    /// Collects line vertices for one drawing rule and wraps each feature in a PDF group that
    /// carries its attributes.
    /// </summary>
    public class Pdf3DLineRenderHandler : LineRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget;
        protected DrawPrimitiveType m_primitiveType;
        protected readonly List<Point3D> m_Points = new List<Point3D>();
        protected readonly List<int> m_Segments = new List<int>();

        #region Constructors

        public Pdf3DLineRenderHandler()
        {
        }


        #endregion

        /// <summary>
        /// Lets a line-style handler hand over its target without going through BeginRendering.
        /// </summary>
        public void SetRenderTarget(Pdf3DRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget;
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_Log.Debug("Begin Rendering PDF Render Handler for Line");

            // A target of any other type leaves this null, and the progress call below then
            // throws.
            m_renderTarget = renderTarget as Pdf3DRenderTarget;

            // Paired with EndSubprocess in EndRendering.
            m_renderTarget.ProgressItem.StartSubprocess(100);

            if (null == DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for Line RenderHandler");
            }
            else
            {
                m_renderTarget.ProgressItem.SetMessage("Exporting " + DrawingRuleNode.Text);

                m_renderTarget.ManageGroups(DrawingRuleNode, this);

                // Without an OccFilter no draw-primitive filter is set for this pass.
                if (null != m_renderTarget.OccFilter)
                {
                    QuadriToDrawPrimitiveFilter drawPrimitiveFilter = new QuadriToDrawPrimitiveFilter(this);
                    drawPrimitiveFilter.registerDrawVisitor("QuadriDrawLinesNVDBVisitor", new QuadriDrawLinesNVDBVisitor());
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
            m_renderTarget = null;
        }

        /// <summary>
        /// Delineates the beginning of a drawing primitive.
        /// </summary>
        /// <param name="primitiveType">Type of primitive.</param>
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_primitiveType = primitiveType;

            m_Log.DebugFormat("Begin primitive Line: {0}", primitiveType);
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
        /// Vertices with an undefined Z are ignored.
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
            // W is dropped; the point keeps X, Y and Z.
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

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            // Groups are opened only when a rule node exists, matching the same test in
            // EndRenderObject so StartGroup and EndGroup stay balanced.
            if (null != feature && null != DrawingRuleNode)
            {
                Point3D center = feature.Model.BoundingBox.Center;
                m_renderTarget.Center = center;
                m_renderTarget.StartGroup(feature.Name);
            }

            return true;
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_Log.Debug("End RenderObject");

            // Must test the same condition as BeginRenderObject; otherwise EndGroup would run
            // without a matching StartGroup.
            if (null != DrawingRuleNode)
            {
                // Attributes are written inside the group before it closes; a non-feature item is
                // passed on as null.
                m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
                m_renderTarget.EndGroup();
                // Only segments are reset per feature; the point list keeps growing across
                // features.
                m_Segments.Clear();
            }
        }

        public override string Description
        {
            get { return "Pdf3D Line render handler"; }
        }

        /// <summary>
        /// Returning null means no symbol or text handlers are created for lines.
        /// </summary>
        protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler()
        {
            return null;
        }

        protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler()
        {
            return null;
        }
    }
}
