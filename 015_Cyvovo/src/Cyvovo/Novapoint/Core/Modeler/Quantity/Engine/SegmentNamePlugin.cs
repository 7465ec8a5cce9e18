/*
 * Lists each segment's station as a column, written either as the number Station or as the
 * formatted StationFormat text, as chosen by the string parameter.
 */
using System;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class SegmentNamePlugin : BaseCalculationPlugin
    {
        public SegmentNamePlugin() : base("SegmentName", true)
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
      // Without a recognised parameter, the first segment alone decides: a non-empty StationFormat
      // there makes every row text, and otherwise every row is numeric. "StationOnly" forces
      // numbers and "StationFormatOnly" forces text.
      if (@params.Segments.Count > 0 && @params.Segments[0].StationFormat != null)
        flag3 = @params.Segments[0].StationFormat.Length > 0;
      foreach (BoundaryDataPerSegment segment in @params.Segments)
      {
        if (flag2)
          this.AppendStringRow(element, segment.StationFormat);
        else if (flag1 || !flag3)
          this.AppendDoubleRow(element, segment.Station);
        else
          this.AppendStringRow(element, segment.StationFormat);
      }

      return element;
    }
    }
}
