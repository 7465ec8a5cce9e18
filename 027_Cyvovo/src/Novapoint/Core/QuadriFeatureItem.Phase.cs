using System;
using System.Globalization;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriFeatureItem: the feature's phase (its life-cycle state), kept by the engine with the
    /// feature (the catalogue has no attribute for it): a text, or "ENUM:" and the id of an enum value; and
    /// its generic (user-defined) properties.
    /// </summary>
    public partial class QuadriFeatureItem
    {
        private const string EnumPrefix = "ENUM:";

        /// <summary>The feature's phase, empty when it has none.</summary>
        public string Phase
        {
            get
            {
                return NativeFeature.Phase;
            }
            set
            {
                nvdb.FeatureData feature = NativeFeature;
                feature.Phase = value ?? string.Empty;
                feature.IsDirty = true;
            }
        }

        /// <summary>The id of the enum value the phase names ("ENUM:id"), null for a phase given as text.</summary>
        public int? EnumPhase
        {
            get
            {
                int id;
                string phase = Phase;
                if (phase.StartsWith(EnumPrefix, StringComparison.Ordinal) &&
                    Int32.TryParse(phase.Substring(EnumPrefix.Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    return id;
                return null;
            }
        }
    
        /// <summary>Gives the feature the generic property (replacing one of the same name).</summary>
        internal void SetGenericProperty(string name, string type, string value)
        {
            nvdb.FeatureData feature = NativeFeature;
            feature.GenericProperties[name ?? string.Empty] = new System.Collections.Generic.KeyValuePair<string, string>(type ?? string.Empty, value ?? string.Empty);
            feature.IsDirty = true;
        }
    }
}
