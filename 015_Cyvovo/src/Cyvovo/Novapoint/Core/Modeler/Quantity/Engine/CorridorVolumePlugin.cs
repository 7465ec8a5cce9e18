/*
 * Produces a column of corridor volumes with one row per segment. CollectQuantityOfGeometries
 * first records each feature's whole volume and a zero running total.
 * CalculateFeatureInSingleSegment then walks the segments in order and adds the volume of every
 * selected feature found in a segment to that segment's row and to the feature's running total.
 * PreProcess reads the string parameter and turns on the DXF settings when it names a .dxf file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

using nvdb;
using NativeLayout;

using Cyvovo.Novapoint.Core.Modeler.Quadri;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;

using Quadri.System;

using Quadri.Math;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class CorridorVolumePlugin : BaseCalculationPlugin
    {
        private NativeVolumeSet* m_corridorVolumes;
        private bool m_doDumpDXFFile;
        private string m_dxfFileName;

        public CorridorVolumePlugin() : base("CorridorVolume", true)
    {
      // The flag stays false if any assignment throws, so the finally block disposes the base
      // before the exception leaves the constructor.
      bool flag = false;
      try
      {
        this.m_doDumpDXFFile = false;
        this.m_dxfFileName = string.Empty;
        this.m_corridorVolumes = null;
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

  protected override void PreProcess(CalculationParamSet @params)
    {
      string fileName = this.GetStringParam(@params);
      // A result of 0 or -1 leaves dumping off: "out.dxf" gives 3 and enables it, while ".dxf" on
      // its own gives 0 and does not.
      if (fileName.IndexOf(".dxf") <= 0)
        return;
      this.m_doDumpDXFFile = true;
      this.m_dxfFileName = fileName;
    }

  protected override void CollectQuantityOfGeometries(CalculationParamSet @params)
    {
      QuadriFeatureItem featureItem1 = (QuadriFeatureItem) null;
      using (List<QuadriFeatureItem>.Enumerator enumerator = @params.Features.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          featureItem1 = enumerator.Current;
          double volume = GeometryInThread.GetVolume(featureItem1);
          m_quantityOfGeometry.Add(featureItem1.FeatureId, volume);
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
      int index = 0;
      while (index < @params.Segments.Count)
      {
        double num1 = 0.0;
        using (List<QuadriFeatureItem>.Enumerator enumerator = @params.Features.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            featureItem1 = enumerator.Current;
            if (featureIds.Contains(featureItem1.FeatureId) && this.IsFeatureInSegment(featureItem1.FeatureId, index))
            {
              // The whole-feature volume is added, since no segment is passed in, so a feature of
              // volume 5 found in segments 0 and 2 adds 5 to both rows and ends with a running
              // total of 10.
              double volume = this.GetVolume(featureItem1);
              if (m_summaryQuantitySegments.ContainsKey(featureItem1.FeatureId))
                m_summaryQuantitySegments[featureItem1.FeatureId] += volume;
              num1 += volume;
            }
          }
        }
        this.AppendDoubleRow(element, num1);
        ++index;
      }
      IElement element1 = element;

      return element1;
    }

  protected double GetVolume(QuadriFeatureItem featureItem)
    {
      return GeometryInThread.GetVolume(featureItem);
    }
  }
}
