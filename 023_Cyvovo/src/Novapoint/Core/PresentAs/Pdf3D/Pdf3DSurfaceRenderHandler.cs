using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D
{
    /// <summary>
    /// Collects surface patches for one drawing rule, groups them per feature and stops the export
    /// when the user cancels.
    /// </summary>
    public class Pdf3DSurfaceRenderHandler : SurfaceRenderHandlerBase
    {
        protected Pdf3DRenderTarget m_renderTarget;
        protected List<Point3D> m_Points;
        protected readonly List<List<Point3D>> m_Patches;
        protected readonly List<uint> m_Indexes;
        protected readonly Dictionary<string, uint> m_Textures;
        protected readonly Dictionary<string, System.Drawing.Color> m_ComputedTextureColors;
        protected DrawPrimitiveType m_primitiveType;
        private bool m_FillProcessed;
        private uint m_idTransparentMat;

        #region Constructors

        public Pdf3DSurfaceRenderHandler()
        {
            m_Patches = new List<List<Point3D>>();
            m_Indexes = new List<uint>();
            m_Textures = new Dictionary<string, uint>();
            m_ComputedTextureColors = new Dictionary<string, System.Drawing.Color>();

            // MaxValue marks that no transparent material has been made yet.
            m_idTransparentMat = UInt32.MaxValue;
        }
        #endregion

        public void SetRenderTarget(Pdf3DRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget;
        }
        /// <summary>
        /// Begins the render pass.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_renderTarget = renderTarget as Pdf3DRenderTarget;

            m_renderTarget.ProgressItem.StartSubprocess(100);

            if (null == DrawingRuleNode)
            {
                m_Log.Error("Rule Node not found for RenderHandler SURFACE");
            }
            else
            {
                m_renderTarget.ProgressItem.SetMessage("Exporting " + DrawingRuleNode.Text);

                m_renderTarget.ManageGroups(DrawingRuleNode, this);
            }

            // Unlike the other handlers, the filter is chained even when no rule node is found.
            if (null != m_renderTarget.OccFilter)
            {
                QuadriToDrawPrimitiveFilter drawPrimitiveFilter = new QuadriToDrawPrimitiveFilter(this);
                drawPrimitiveFilter.registerDrawVisitor("QuadriDrawPolygonNVDBVisitor", new QuadriDrawPolygonNVDBVisitor());
                drawPrimitiveFilter.Next = m_renderTarget.OccFilter;
                setFilter(drawPrimitiveFilter);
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

            m_Log.DebugFormat("Begin primitive Surface: {0}", primitiveType.GetType());

            // Each primitive gets a new list, because the previous list object stays referenced in
            // m_Patches.
            m_Points = new List<Point3D>();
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
            Point3D p = new Point3D(x, y, z);
            m_Points.Add(p);
        }

        /// <summary>
        /// Adds an index value to the current primitive.
        /// </summary>
        /// <param name="i">Index value.</param>
        public override void index(uint i)
        {
            // Indexes are kept only for the current primitive and cleared in endDrawPrimitive.
            m_Indexes.Add(i);
        }

        /// <summary>
        /// Ends the drawing primitive.
        /// </summary>
        public override void endDrawPrimitive()
        {
            // Every primitive is added as a patch, even an empty one, but only a non-empty one is
            // processed.
            m_Patches.Add(m_Points);

            if (m_Points.Count > 0)
                ProcessDrawPrimitive(m_primitiveType);

            // Clearing indexes after processing keeps one primitive's indexes from leaking into
            // the next.
            m_Indexes.Clear();
        }

        #region ISurfaceStyleRenderHandler Members

        public override DrawMode Mode
        {
            get { return DrawMode.PdfVisualization; }
        }

        #endregion

        #region RenderHandlerBase Members

        /// <summary>
        /// Begin feature rendering
        /// </summary>
        /// <param name="objectItem">feature to be processed.</param>
        /// <param name="args">Render arguments.</param>
        /// <param name="traversalType">Type of traversal.</param>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            QuadriFeatureItem feature = objectItem as QuadriFeatureItem;
            if (null != feature)
            {
                Point3D center = feature.Model.BoundingBox.Center;
                m_renderTarget.Center = center;
                // Opens the feature's group; EndRenderObject closes it for any non-null item.
                m_renderTarget.StartGroup(feature.Name);

                // Reset per feature so fill handling starts over for each one.
                m_FillProcessed = false;
            }
            return true;
        }

        /// <summary>
        /// Ends feature rendering
        /// </summary>
        /// <param name="item">feature to be processed.</param>
        /// <param name="traversalType">Type of traversal.</param>
        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_Log.Debug("End RenderObject");

            if (null != item)
            {
                m_renderTarget.WriteAttributes(item as QuadriFeatureItem);
                m_renderTarget.EndGroup();
            }

            // m_Points is null until the first primitive begins, hence the null-conditional clear.
            m_Points?.Clear();
            m_Patches.Clear();

            // Cancellation is checked once per finished feature, so the current feature's group is
            // fully closed before the export stops.
            if (m_renderTarget.ProgressItem.CancellationPending)
                m_renderTarget.CancelExport();
        }

        public override string Description
        {
            get { return "Pdf3D Surface render handler"; }
        }
        #endregion

        /// <summary>
        /// Null means no edge lines are drawn around surfaces.
        /// </summary>
        protected override LineRenderHandlerBase getEdgeRenderHandler()
        {
            return null;
        }
    }
}
