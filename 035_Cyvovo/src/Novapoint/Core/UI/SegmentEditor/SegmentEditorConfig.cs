/*
 * Keeps one shared segment-editor configuration. It holds two lists of settings file paths, one
 * for the link sequence view and one for the feature view, and each list starts with a default
 * path under the application folder. It can also limit lane values and link measurement values to
 * the legal values of an enum attribute type. Callers first set the attribute type id and an
 * optional standard. The internal lookups then find that attribute type in the open project's
 * attribute type groups and cache the result per feature catalogue persistent id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public class SegmentEditorConfig
    {
        #region static/singleton
        /// <summary>
        /// Built when the type is initialized, so the default paths use EnvironmentBase.AppPath as
        /// it is at that moment.
        /// </summary>
        public static SegmentEditorConfig Instance = new SegmentEditorConfig();
        #endregion static/singleton

        #region ctor
        private List<string> m_predefiedLinkSeqViewSettings = new List<string>();
        private List<string> m_predefiedFeatureViewSettings = new List<string>();

        private SegmentEditorConfig() {
            // This default path is always the first entry, and AddSettingFile appends after it.
            m_predefiedLinkSeqViewSettings.Add(Path.Combine(EnvironmentBase.AppPath, @"Configuration", @"Default" , @"SegmentEditor", @"Configuration.xml"));
            m_predefiedFeatureViewSettings.Add(Path.Combine(EnvironmentBase.AppPath, @"Configuration", @"Default" , @"SegmentEditor", @"FeatureEditorConfig.xml"));
        }
        #endregion ctor

        #region Setting Files
        /// <summary>
        /// Returns the backing list itself, so files added later through AddSettingFile show up in
        /// this view.
        /// </summary>
        public IReadOnlyList<string> LinkSeqViewSettingsFiles => m_predefiedLinkSeqViewSettings;
        public IReadOnlyList<string> FeatureViewSettingsFiles => m_predefiedFeatureViewSettings;
        /// <summary>
        /// The path is appended as given, with no check for null, duplicates or whether the file
        /// exists.
        /// </summary>
        public void AddSettingFile(string file, bool isForLinkSeqView)
        {
            if (isForLinkSeqView)
                m_predefiedLinkSeqViewSettings.Add(file);
            else
                m_predefiedFeatureViewSettings.Add(file);
        }
        #endregion Setting Files
        #region  Validation Values

        private int m_validLaneValueAttrTypeId = 0;
        private string m_validLaneValueAttrTypeIdFCStandard = null; //  std or realvia for example
        /// <summary>
        /// A cached null set means there is no lane restriction for that catalogue.
        /// </summary>
        private Dictionary<int, HashSet<string>> m_validLaneValues = new Dictionary<int, HashSet<string>>(); // only if FC is the right one, otherwise ignore

        private int m_validLinkMeasurementValueTypeId = 0;
        private string m_validLinkMeasurementValueTypeIdFCStandard = null; //  std or realvia for example
        /// <summary>
        /// Keyed the same way as m_validLaneValues, and a null entry likewise means no restriction.
        /// </summary>
        private Dictionary<int, ReadOnlyCollection<QuadriEnumValue>> m_linkMeaValidValues = new Dictionary<int, ReadOnlyCollection<QuadriEnumValue>>();// only if FC is the right one, otherwise ignore

        /// <summary>
        /// <br>validLaneValueAttrTypeId is the persistent id of a QuadriAttributeType attribute that is on the Link side in the QuadriNetElementSet</br>
        /// <br>The attribute must be enum typed</br>
        /// <br>fcStandard can be null or empty, otherwise its value must match the project currently open, example: if you set this "realvia" , it will be effective only on projects of this standard, and ignored otherwise</br>
        /// </summary>
        /// <param name="fcStandard">can be empty </param>
        /// <param name="validLaneValueAttrTypeId"></param>
        public void SetValidLaneValues(string fcStandard, int validLaneValueAttrTypeId)
        {
            m_validLaneValueAttrTypeId = validLaneValueAttrTypeId;
            m_validLaneValueAttrTypeIdFCStandard = fcStandard;
        }
        internal bool IsLaneValueValid(string val, QuadriModel model)
        {
            // An id of 0 means the check is off, so every value passes.
            if (m_validLaneValueAttrTypeId == 0)
                return true; // SetValidLaneValues not called

            // The configured standard is compared with the catalogue's standard ignoring case, and
            // a null or empty standard matches any catalogue.
            FeatureCatalogueInfo fci = model.Project.FeatureCatalogue;
            HashSet<string> set = null;
            // Check Feature Catalogue Standard
            if (string.IsNullOrEmpty(m_validLaneValueAttrTypeIdFCStandard) || string.Compare(fci.Standard, m_validLaneValueAttrTypeIdFCStandard,true) == 0)
            {
                QuadriAttributeType at;
                int fciId = fci.PersistentId;
                // Null results are cached too, so the group search runs at most once per catalogue
                // id.
                if (!m_validLaneValues.TryGetValue(fciId, out set))
                {
                    set = null;
                    // The search stops at the first group that contains the id, even when that
                    // attribute turns out not to be an enum.
                    foreach (QuadriAttributeTypeGroup g in model.Project.AttributeTypeGroups)
                    {
                        if (g.TryGetAttributeType(m_validLaneValueAttrTypeId, out at))
                        {
                            if (at.IsEnumAttribute)
                            {
                                var vals = at.LegalValues;
                                if (vals.Count > 0)
                                {
                                    set = new HashSet<string>();
                                    foreach (QuadriEnumValue v in vals)
                                    {
                                        // Short values are trimmed and empty ones are skipped, so
                                        // " L1 " is stored as "L1". The value being checked is not
                                        // trimmed before the lookup.
                                        var val2 = ((object)v.GetUsableOrNotUsableShortValue()).ToString().Trim();
                                        if (!string.IsNullOrEmpty(val2) && !set.Contains(val2))
                                            set.Add(val2);
                                    }
                                }
                            }
                            break;
                        }
                    }
                    m_validLaneValues.Add(fciId, set);
                }
            }
            // A null set lets any value through. This happens when the standard does not match,
            // the attribute is missing or not an enum, or it has no legal values. Otherwise the
            // match is exact and case-sensitive.
            return set == null || set.Contains(val);
        }

        public void SetValidLinkMeasurementValues(string fcStandard, int validLinkMeasurementValueTypeId)
        {
            m_validLinkMeasurementValueTypeId = validLinkMeasurementValueTypeId;
            m_validLinkMeasurementValueTypeIdFCStandard = fcStandard;
        }
        /// <summary>
        /// Returns null when the check is off, the standard does not match, or the attribute is
        /// missing or not an enum. Otherwise it returns the attribute's legal values, which may be
        /// empty.
        /// </summary>
        internal ReadOnlyCollection<QuadriEnumValue> GetLinkMeasurementValidValues(QuadriModel model)
        {
            if (m_validLinkMeasurementValueTypeId == 0)
                return null; // SetValidLinkMeasurementValues not called

            FeatureCatalogueInfo fci = model.Project.FeatureCatalogue;
            ReadOnlyCollection<QuadriEnumValue> vals = null;
            // Check Feature Catalogue Standard
            if (string.IsNullOrEmpty(m_validLinkMeasurementValueTypeIdFCStandard) || string.Compare(fci.Standard, m_validLinkMeasurementValueTypeIdFCStandard, true) == 0)
            {
                QuadriAttributeType at;
                int fciId = fci.PersistentId;
                if (!m_linkMeaValidValues.TryGetValue(fciId, out vals))
                {
                    vals = null;
                    foreach (QuadriAttributeTypeGroup g in model.Project.AttributeTypeGroups)
                    {
                        if (g.TryGetAttributeType(m_validLinkMeasurementValueTypeId, out at))
                        {
                            if (at.IsEnumAttribute)
                            {
                                // Stores the attribute's LegalValues collection as it is, with no
                                // trimming or filtering, unlike the lane check.
                                vals = at.LegalValues;
                            }
                            break;
                        }
                    }
                    // Caches null as well, so later calls for this catalogue skip the search.
                    m_linkMeaValidValues.Add(fciId, vals);
                }
            }
            return vals;
        }
        #endregion Validation Values
    }
}
