using Cyvovo.Beldalio.Core;
using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Interface Tools can be implemented on to manipulate the features before sent to Quadri.
    /// </summary>
    public interface IImportPreProcess
    {
        /// <summary>
        /// The DWG Code IO controller calls this method just
        /// before sending features to Quadri.
        /// </summary>
        /// <param name="quadriFeatures">The features destined for Quadri prior to projection.</param>
        bool PreProcessImport(QuadriFeatureSet quadriFeatures);
    }
}
