using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Gives the features a read made the life cycle dates its settings name.
    /// </summary>
    public static class SetDateToFeaturesWrapper
    {
        /// <summary>
        /// Sets the start date (when one is given) of every feature of the set, and its end date when one is set
        /// (otherwise the features get none).
        /// </summary>
        public static void SetDate(QuadriFeatureSet features, DateTime startDate, DateTime endDate, bool isEndDateSet)
        {
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                if (startDate != default(DateTime))
                    feature.VersionStartDate = startDate;
                feature.VersionEndDate = isEndDateSet ? endDate : (DateTime?)null;
            }
        }
    }
}
