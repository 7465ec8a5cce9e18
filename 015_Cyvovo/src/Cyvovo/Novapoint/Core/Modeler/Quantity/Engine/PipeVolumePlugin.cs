/*
 * Fills a column with one pipe volume per segment, taken from PipeVolumes at the same index.
 */
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    internal unsafe class PipeVolumePlugin : BaseCalculationPlugin
    {
        public PipeVolumePlugin() : base("PipeVolume", true)
    {
    }

  protected override IElement Calculate(CalculationParamSet @params)
    {
      IElement element1 = this.CreateColumn();
      for (int index = 0; index < @params.Segments.Count; ++index)
      {
        double num = 0.0;
        // A null or shorter list gives 0: with three segments and PipeVolumes [2.5], the rows are
        // 2.5, 0 and 0.
        if (@params.PipeVolumes != null && @params.PipeVolumes.Count > index)
          num = @params.PipeVolumes[index];        
        this.AppendDoubleRow(element1, num);
      }
      IElement element2 = element1;

      return element2;
    }
  }
}
