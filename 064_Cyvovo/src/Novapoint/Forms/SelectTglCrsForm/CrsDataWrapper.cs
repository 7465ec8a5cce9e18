using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Collections;

namespace Cyvovo.Novapoint.Forms.SelectTglCrsForm {
    /// <summary>
    /// Wraps an <see cref="ICrsData"/> for displaying in a <see cref="DataGridView"/>
    /// </summary>
    internal class CrsDataWrapper : ITextFilterable {
        public CrsDataWrapper(ICrsData crsData) {
            var crsDataInfo = crsData.GetInfo();
            var projInfo = crsDataInfo?.Projection;
            if (projInfo != null) {
                GroupName = projInfo.GroupName ?? string.Empty;
                ProjectionName = projInfo.Name ?? string.Empty;
                // An EPSG id of 0 stays an empty string rather than "0", so searching for "0" does
                // not match every entry without a code.
                if (projInfo.EpsgId != 0)
                {
                    // Invariant culture keeps the code free of group separators, so 4326 is shown
                    // and searched as "4326" on any locale.
                    ProjectionEpsg = projInfo.EpsgId.ToString(CultureInfo.InvariantCulture);
                }
            }
            var vertInfo = crsDataInfo?.Vertical;
            if (vertInfo != null) {
                VerticalName = vertInfo.Name ?? string.Empty;
                if (vertInfo.EpsgId != 0)
                {
                    VerticalEpsg = vertInfo.EpsgId.ToString(CultureInfo.InvariantCulture);
                }
            }
            // The compound code is only read through a null-conditional chain, so a missing info
            // or compound leaves CompoundEpsg empty; an id of 0 is treated as absent.
            if (crsDataInfo?.Compound?.EpsgId is int compoundEpsg && compoundEpsg != 0) {
                CompoundEpsg = compoundEpsg.ToString(CultureInfo.InvariantCulture);
            }

            CrsData = crsData;
        }

        // --- Properties ---

        public string GroupName { get; private set; } = string.Empty;
        /// <summary>
        /// Every text property starts as an empty string, never null, so ContainsText can call
        /// IndexOf on each one without null checks.
        /// </summary>
        public string ProjectionName { get; private set; } = string.Empty;
        public string VerticalName { get; private set; } = string.Empty;
        public string ProjectionEpsg { get; private set; } = string.Empty;
        public string VerticalEpsg { get; private set; } = string.Empty;
        public string CompoundEpsg { get; private set; } = string.Empty;
        public ICrsData CrsData { get; private set; }

        // --- ITextFilterable ---

        /// <summary>
        /// Checks whether the specified <paramref name="text"/> is contained in any of the values of this wrapper
        /// </summary>
        public bool ContainsText(string text) {
            // Matching ignores case in the invariant culture, so "utm" finds "UTM" in any user
            // locale.
            const StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
            return GroupName.IndexOf(text, comparison) != -1
                || ProjectionName.IndexOf(text, comparison) != -1
                || VerticalName.IndexOf(text, comparison) != -1
                || ProjectionEpsg.IndexOf(text, comparison) != -1
                || VerticalEpsg.IndexOf(text, comparison) != -1
                || CompoundEpsg.IndexOf(text, comparison) != -1;
        }

        /// <summary>
        /// Checks whether all of the specified <paramref name="words"/> are contained in the values of this wrapper.
        /// The words don't need to be contained in the same value, but they have to be somewhere
        /// </summary>
        public bool ContainsWords(IEnumerable<string> words) {
            // An empty word list matches every entry. Each word may be found in a different value,
            // for example "UTM" in the name and "25832" in the EPSG code.
            foreach (string word in words)
                if (!ContainsText(word))
                    return false;
            return true;
        }
    }
}
