namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Gives the features a tool made the phase its options name.
    /// </summary>
    public static class SetPhaseToFeaturesWrapper
    {
        /// <summary>Sets the phase of every feature of the set.</summary>
        public static void SetPhase(QuadriFeatureSet features, string phase)
        {
            for (int i = 0; i < features.Count; i++)
                features.GetItem(i).Phase = phase;
        }

        /// <summary>Sets the phase of the feature.</summary>
        public static void SetPhase(QuadriFeatureItem feature, string phase)
        {
            feature.Phase = phase;
        }
    }
}
