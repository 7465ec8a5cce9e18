/*
 * Fills a column with the same TrenchName text once per segment, so the name repeats on every row
 * and an empty segment list gives a column with no rows.
 */
using IElement = Cyvovo.Novapoint.Core.Modeler.Quantity.Model.IElement;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class TrenchNamePlugin : BaseCalculationPlugin
    {
        public TrenchNamePlugin() : base("TrenchName", true)
    {
    }

  protected override IElement Calculate(CalculationParamSet @params)
    {
      IElement element = this.CreateColumn();
      foreach (BoundaryDataPerSegment segment in @params.Segments)
        this.AppendStringRow(element, @params.TrenchName);

      return element;
    }
    }
}
