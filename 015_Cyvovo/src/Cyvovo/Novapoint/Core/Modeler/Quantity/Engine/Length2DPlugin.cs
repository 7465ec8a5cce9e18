/*
 * Measures line lengths and reports them as a column with one row per segment.
 * CollectQuantityOfGeometries stores each feature's whole 2D length together with a zero running
 * total. CalculateFeatureInSingleSegment then sums, for each segment, the lengths of the selected
 * features in that segment and adds each length to the feature's running total as well. The
 * per-segment lengths come from GetLength(QuadriFeatureItem), which follows m_use3DOperation, so a
 * subclass can switch to 3D measuring. Helper methods sum lengths over curve sets and overlap line
 * sets and sort spatial types into curve kinds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NativeLayout;
using nvdb;
using Quadri.Math;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

using Cyvovo.Novapoint.Core.Modeler.Quadri;
using Quadri.System;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe partial class Length2DPlugin : BaseCalculationPlugin
    {
        private NativeLineStringSet* m_lineStrings;
        /// <summary>
        /// Set once in a constructor and read by GetLength(QuadriFeatureItem) to choose between 3D
        /// and 2D measuring.
        /// </summary>
        private bool m_use3DOperation;

        /// <summary>
        /// Lets a subclass pick its plugin name and measuring mode. If an assignment throws, the
        /// finally block disposes the base before the exception escapes.
        /// </summary>
        protected Length2DPlugin(string pluginName, [MarshalAs(UnmanagedType.U1)] bool use3DOperation) : base(pluginName, true)
    {
      bool flag = false;
      try
      {
        this.m_lineStrings = null;
        this.m_use3DOperation = use3DOperation;
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

  public Length2DPlugin() : base("Length2D", true)
    {
      bool flag = false;
      try
      {
        this.m_lineStrings = null;
        this.m_use3DOperation = false;
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

  protected override void CollectQuantityOfGeometries(CalculationParamSet @params)
    {
      QuadriFeatureItem featureItem1 = (QuadriFeatureItem) null;
      using (List<QuadriFeatureItem>.Enumerator enumerator = @params.Features.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          featureItem1 = enumerator.Current;
          // This whole-feature total is always measured in 2D, whatever m_use3DOperation holds.
          double length = GeometryInThread.GetLength(featureItem1, false);
          m_quantityOfGeometry.Add(featureItem1.FeatureId, length);
          m_summaryQuantitySegments.Add(featureItem1.FeatureId, 0.0);
        }
      }
    }

  protected override IElement CalculateFeatureInSingleSegment(
    CalculationParamSet @params,
    SortedSet<int> featureIds)
    {
      QuadriFeatureItem featureItem1 = (QuadriFeatureItem) null;
      IElement element = this.CreateColumn();
      int index1 = 0;
      while (index1 < @params.Segments.Count)
      {
        double num1 = 0.0;
        using (List<QuadriFeatureItem>.Enumerator enumerator = @params.Features.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            featureItem1 = enumerator.Current;
            if (featureIds.Contains(featureItem1.FeatureId) && this.IsFeatureInSegment(featureItem1.FeatureId, index1))
            {
              // A feature lying in several segments adds its full length to each one: a length of
              // 4 in segments 1 and 2 puts 4 in both rows and 8 in its running total.
              double length = this.GetLength(featureItem1);
              if (m_summaryQuantitySegments.ContainsKey(featureItem1.FeatureId))
                m_summaryQuantitySegments[featureItem1.FeatureId] += length;
              num1 += length;
            }
          }
        }
        this.AppendDoubleRow(element, num1);
        ++index1;
      }

      return element;
    }

  protected double GetLengthOfCurveSet(CurveSet* curveSet, Polygon2D* boundary)
    {
      LineString3D* lineString = Module1.GetCurveSetLineString(curveSet);
      return this.GetLength(lineString, boundary);
    }

  protected virtual double GetLength(LineString3D* lineString)
    {
      return Module1.GetLineString3DLength(lineString);
    }

  protected double GetLength(QuadriFeatureItem featureItem)
    {
      return GeometryInThread.GetLength(featureItem, this.m_use3DOperation);
    }

  protected double GetLength(LineProxy3D* overlapLines)
    {
      double num1 = 0.0;
      // An empty set gives a count of 0, so the loop is skipped and the sum is 0.
      int num2 = (int) Module1.GetLineCount(overlapLines);
      for (int index = 0; index < num2; ++index)
        num1 += this.GetLength(Module1.GetLineAt(overlapLines, (ulong) index));
      return num1;
    }

  [return: MarshalAs(UnmanagedType.U1)]
  protected bool IsCurve(SpatialType type)
    {
      // Only LineSegment and PolyBezierCurve count as curves; every other type, including
      // Alignment and CrossSection, returns false.
      switch (type)
      {
        case SpatialType.LineSegment:
        case SpatialType.PolyBezierCurve:
          return true;
        default:
          return false;
      }
    }

  [return: MarshalAs(UnmanagedType.U1)]
  protected bool IsDesignCurve(SpatialType type)
    {
      switch (type)
      {
        case SpatialType.Alignment:
        case SpatialType.CrossSection:
          return true;
        default:
          return false;
      }
    }
  }
}
