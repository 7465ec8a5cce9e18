/*
 * Measures feature lengths in 3D by reusing the Length2D flow with the 3D flag passed to its
 * constructor, so the per-segment sums use 3D lengths. CollectQuantityOfGeometries is overridden
 * so that the whole-feature totals are also taken in 3D, each paired with a zero running total.
 */
using System.Collections.Generic;
using NativeLayout;
using nvdb;
using Quadri.Math;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

using Cyvovo.Novapoint.Core.Modeler.Quadri;
using Quadri.System;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class Length3DPlugin : Length2DPlugin
    {
        public Length3DPlugin() : base("Length3D", true)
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
          double length = GeometryInThread.GetLength(featureItem1, true);
          m_quantityOfGeometry.Add(featureItem1.FeatureId, length);
          m_summaryQuantitySegments.Add(featureItem1.FeatureId, 0.0);
        }
      }
    }
  }
}
