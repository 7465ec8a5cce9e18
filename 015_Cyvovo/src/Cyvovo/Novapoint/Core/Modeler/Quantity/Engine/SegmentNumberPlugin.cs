/*
 * Numbers the segments from 1 in a column, with no TotalPreviousSegments offset, so three segments
 * always give 1, 2 and 3.
 */
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class SegmentNumberPlugin : BaseCalculationPlugin
    {
        public SegmentNumberPlugin() : base("SegmentNo", true)
    {
    }

  protected override IElement Calculate(CalculationParamSet @params)
    {
      IElement element = this.CreateColumn();
      for (int index = 0; index < @params.Segments.Count; ++index)
        this.AppendIntRow(element, index + 1);

      return element;
    }
    }
}
