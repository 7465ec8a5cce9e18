/*
 * Computes 2D area quantities for features and splits them into per-segment totals.
 * CollectQuantityOfGeometries records each feature's full area and starts its running segment sum
 * at zero. CalculateFeatureInSingleSegment then builds a column with one row per segment, adding
 * those sums as it goes. Running it after collection lets each feature's segment sums be compared
 * with its full area. The pointer overloads measure TIN surfaces and triangles through native
 * routines, and subclasses can override them.
 */
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    using nvdb;
    using Quadri.Math;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyvovo.Core.Math.TIN.HalfEdge;
    using Cyvovo.Core.Util;
    using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
    using Cyvovo.Novapoint.Core.Modeler.TinSurfaceService;

    /// <summary>
    /// Calculates 2D area quantities.
    /// </summary>
    internal partial class Area2DPlugin : BaseCalculationPlugin
    {
        #region Fields

        /// <summary>
        /// All TIN surfaces.
        /// </summary>
        private unsafe NativeLayout.TinSurfaces* m_surfaces;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Area2DPlugin"/> class.
        /// </summary>
        protected Area2DPlugin(string pluginName)
            : base(pluginName, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Area2DPlugin"/> class.
        /// </summary>
        public unsafe Area2DPlugin()
            : base("Area2D", true)
        {
            // No surfaces are attached at construction.
            this.m_surfaces = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets quantity of features.
        /// </summary>
        protected override void CollectQuantityOfGeometries(CalculationParamSet @params)
        {
            foreach (var feature in @params.Features)
            {
                var area = GeometryInThread.GetArea(feature, false);
                this.m_quantityOfGeometry.Add(feature.FeatureId, area);
                // A zero entry is needed here because the segment pass only adds to feature ids
                // that already have a key.
                this.m_summaryQuantitySegments.Add(feature.FeatureId, 0);
            }
        }

        /// <summary>
        /// Calculates feature in one segment.
        /// </summary>
        protected override IElement CalculateFeatureInSingleSegment(CalculationParamSet @params, SortedSet<int> featureIds)
        {
            var element = this.CreateColumn();
            for (int i = 0; i < @params.Segments.Count; i++)
            {
                double quantity = 0.0;
                foreach (var feature in @params.Features)
                {
                    double pointQuantity = 0;
                    // A feature adds area only if it is in the selected set and lies in segment i;
                    // otherwise it adds zero.
                    if (featureIds.Contains(feature.FeatureId) && this.IsFeatureInSegment(feature.FeatureId, i))
                    {
                        pointQuantity = this.GetArea(feature);
                    }

                    // Features with no summary entry still count toward the segment total but are
                    // left out of the per-feature sums.
                    if (this.m_summaryQuantitySegments.ContainsKey(feature.FeatureId))
                    {
                        this.m_summaryQuantitySegments[feature.FeatureId] += pointQuantity;
                    }

                    quantity += pointQuantity;
                }

                // Rows are appended in segment order, so row i holds segment i; for example,
                // selected features of area 3.0 and 5.0 in segment 0 give 8.0 in row 0.
                this.AppendDoubleRow(element, quantity);
            }

            return element;
        }

        /// <summary>
        /// Gets area.
        /// </summary>
        protected virtual double GetArea(QuadriFeatureItem featureItem)
        {
            var area = GeometryInThread.GetArea(featureItem, false);
            return area;
        }

        /// <summary>
        /// Gets area of a TIN surface.
        /// </summary>
        protected unsafe virtual double GetArea(ITinSurface* tinSurface)
        {
            var area = Module1.ComputeSurfaceArea(tinSurface);
            return area;
        }

        /// <summary>
        /// Gets area of a triangle within a boundary.
        /// </summary>
        protected virtual unsafe double GetArea(MeshTriangle* meshTriangle, Polygon2D* boundary)
        {
            var area = Module1.ComputeTriangleAreaWithinBoundary(meshTriangle, boundary);
            return area;
        }

        /// <summary>
        /// Gets area in segment.
        /// </summary>
        protected unsafe double GetArea(FeatureSet* featureSet, Polygon2D* segmentBoundary)
        {
            double area = 0;

            // The features are triangulated into a CDT surface; if that returns null, the area
            // stays 0.
            var tinSurface = Module1.CreateTinSurfaceFromFeatures(featureSet, TinSurfaceService.TinSurfaceType.CDT);
            if (tinSurface != null)
            {
                area = this.GetArea(tinSurface, segmentBoundary);

                // The temporary surface is released once it has been measured, and only when one
                // was created.
                Module1.delete(tinSurface, 8);
            }

            return area;
        }
        #endregion
    }
}
