/*
 * Settings for the point-reduction cleanup method, holding a single Tolerance value.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
    internal class PointReductionOptions : ICleanupParameters
    {
        public double Tolerance
        {
            get;
            set;
        }
    }
}
