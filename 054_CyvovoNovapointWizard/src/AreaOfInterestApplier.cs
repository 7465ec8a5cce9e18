/*
 * Copies an AoiData polygon onto a QuadriCreateModelArgs receiver as its area of interest; any
 * other data or receiver type is silently ignored.
 */
namespace Cyvovo.Novapoint.Wizard
{
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core;

    /// <summary>
    /// Apply the created area of interest <see cref="AoiData"/>
    /// </summary>
    public class AreaOfInterestApplier : DataApplier
    {
        public override void Apply(object data, object receiver)
        {
            var aoiData = data as AoiData;
            if (aoiData != null)
            {
                if (receiver is QuadriCreateModelArgs args) args.AreaOfInterest = aoiData.Polygon;
            }
        }
    }
}
