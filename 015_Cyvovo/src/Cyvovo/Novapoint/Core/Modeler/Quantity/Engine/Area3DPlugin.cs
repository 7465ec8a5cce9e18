/*
 * Computes surface areas in 3D by reusing the Area2D calculation flow and replacing only where the
 * areas come from. Whole features are measured through GeometryInThread.GetArea with its flag set
 * to true, and TIN surfaces and mesh triangles are handed to Module1 routines.
 * CollectQuantityOfGeometries records each feature's whole area once and starts the feature's
 * running per-segment sum at zero.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.TinSurfaceService;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Math;
using Cyvovo.Core.Math.TIN.HalfEdge;
using Cyvovo.Novapoint.Core.Modeler.Quadri;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Quadri.System;
using Quadri.Math;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class Area3DPlugin : Area2DPlugin
    {
        public Area3DPlugin() : base("Area3D")
    {
    }

  protected override void CollectQuantityOfGeometries(CalculationParamSet @params)
    {
      QuadriFeatureItem featureItem1 = (QuadriFeatureItem) null;
      using (List<QuadriFeatureItem>.Enumerator enumerator = @params.Features.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          featureItem1 = enumerator.Current;
          double area = GeometryInThread.GetArea(featureItem1, true);
          m_quantityOfGeometry.Add(featureItem1.FeatureId, area);
          m_summaryQuantitySegments.Add(featureItem1.FeatureId, 0.0);
        }
      }
    }

  protected override double GetArea(QuadriFeatureItem featureItem)
    {
      return GeometryInThread.GetArea(featureItem, true);
    }

  protected override double GetArea(ITinSurface* tinSurface)
    {
      return Module1.ComputeTinSurfaceArea(tinSurface);
    }

  /// <summary>
  /// The triangle overload also takes the boundary polygon, so only the part of the triangle that
  /// Module1 reports as lying outside it is counted.
  /// </summary>
  protected override double GetArea(MeshTriangle* meshTriangle, Polygon2D* boundary)
    {
      return Module1.ComputeTriangleAreaOutsideBoundary(meshTriangle, boundary);
    }
  }
}
