/*
 * Contract for controlling features, either a given list or a model's features optionally limited
 * to modified ones, and for updating road numbers, each reporting to a progress item; the
 * properties hold check switches, a date and a minimum length.
 */
using System.Collections.Generic;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public interface IObjectEditApply
    {
        bool ControlFeatures(List<QuadriFeatureItem> features, IProgressItem progressItem);
        bool ControlFeatures(QuadriModel model, bool modifiedOnly, IProgressItem progressItem);

        QuadriFeatureSet UpdateRoadNumbers(QuadriModel model, IProgressItem progressItem);

        bool CheckCompleteCoverage { get; set; }
        bool CheckFeatureDates { get; set; }
        bool CheckLineExtentLengths { get; set; }
        bool CheckMissingLocationalAttributes { get; set; }
        bool CheckOverlaps { get; set; }
        bool CheckTransportType { get; set; }
        QuadriDateTime DateTime { get; set; }
        double MinimumLineExtentLength { get; set; }
    }
}
