/*
 * Lists each segment's start station as a column, written either as the number From or as the
 * formatted FromFormat text.
 */
using System;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class SegmentStartPlugin : BaseCalculationPlugin
    {
        public SegmentStartPlugin() : base("SegmentStart", true)
    {
    }

  protected override IElement Calculate(CalculationParamSet @params)
    {
      IElement element = this.CreateColumn();
      string stringParam = this.GetStringParam(@params);
      bool flag1 = false;
      bool flag2 = false;
      bool flag3 = false;
      if (stringParam.CompareTo("StationOnly") == 0)
      {
        flag1 = true;
      }
      else
      {
        if (stringParam.CompareTo("StationFormatOnly") == 0)
          flag2 = true;
      }
      // Only the first segment's FromFormat sets the default: if it is non-empty, every row is
      // text, and otherwise every row is numeric. "StationOnly" forces numbers and
      // "StationFormatOnly" forces text, whatever the first segment holds.
      if (@params.Segments.Count > 0 && @params.Segments[0].FromFormat != null)
        flag3 = @params.Segments[0].FromFormat.Length > 0;
      foreach (BoundaryDataPerSegment segment in @params.Segments)
      {
        if (flag2)
          this.AppendStringRow(element, segment.FromFormat);
        else if (flag1 || !flag3)
          this.AppendDoubleRow(element, segment.From);
        else
          this.AppendStringRow(element, segment.FromFormat);
      }

      return element;
    }
    }
}
