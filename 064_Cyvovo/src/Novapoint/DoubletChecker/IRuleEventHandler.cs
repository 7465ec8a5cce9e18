using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Told when an imported feature is merged with the existing feature it doubles.
    /// </summary>
    public interface IRuleEventHandler
    {
        /// <summary>
        /// Before the merge of <paramref name="doublet"/>: the attributes of one feature are about to go to the other.
        /// </summary>
        void OnBeforeMerge(DoubletFeature doublet, QuadriFeatureItem first, QuadriFeatureItem second);

        /// <summary>
        /// After the merge of <paramref name="doublet"/>, before the merged-away feature is deleted.
        /// </summary>
        void OnAfterMerge(DoubletFeature doublet, QuadriFeatureItem first, QuadriFeatureItem second);
    }
}
