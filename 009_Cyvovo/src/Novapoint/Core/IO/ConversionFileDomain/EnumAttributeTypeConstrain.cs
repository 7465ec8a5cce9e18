using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileDomain
{
    /// <summary>
    /// The legal values an enumerated attribute type allows in one feature type (see
    /// <see cref="FeatureCatalog.AttributeTypesRow.FindConstrainActiveFeatureType"/>).
    /// </summary>
    public class EnumAttributeTypeConstrain
    {
        private readonly HashSet<string> m_EnumPids;

        public EnumAttributeTypeConstrain(IEnumerable<string> enumPids)
        {
            m_EnumPids = new HashSet<string>(enumPids);
        }

        /// <summary>True when the legal value <paramref name="enumRow"/> is allowed.</summary>
        public bool IsValid(FeatureCatalog.EnumsRow enumRow)
        {
            return m_EnumPids.Contains(enumRow.EnumPid);
        }
    }
}
