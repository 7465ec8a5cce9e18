/*
 * Finds doublets, meaning import features that match existing features under compare rules, and
 * records them in the shared DoubletRegister so the user can confirm the import in a dialog. Check
 * calls CheckForDoublets, which puts the existing features and rules on
 * DoubletEnvironment.Instance and runs each import feature through PerformDoubletCheck inside a
 * progress task. It then adds the existing features that nothing matched as ExistingEqual entries.
 * The register and environment are static singletons that keep their contents across calls, so
 * Reset clears them between runs. The other static helpers match single features or attributes
 * against rules, or turn Quadri sets and list attributes into plain lists and maps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Holds only static members; all state lives in DoubletRegister.Register and
    /// DoubletEnvironment.Instance rather than in instances of this class.
    /// </summary>
    public class DoubletCheck
    {
        /// <summary>
        /// Returns true without any dialog when the register has no doublet entries or AnyChange
        /// reports nothing. Otherwise it shows DoubletForm modally, owned by the main form, and
        /// returns true only when the user chooses OK. If there are no existing features,
        /// CheckForDoublets adds nothing, so a freshly reset register yields true.
        /// </summary>
        public static bool Check(QuadriFeatureSet importFeatureSet,
            QuadriFeatureSet existingFeatureSet, CompareRules rules)
        {
            // import quadri to list
            CheckForDoublets(importFeatureSet, existingFeatureSet, rules);
            // finish/visualize doublets and show triggered rules per doublet
            if (DoubletRegister.Register.DoubletsByType.Any() == false) {
                // No entries at all, so there is nothing to confirm.
                return true;
            }

            if (DoubletRegister.Register.AnyChange() == false) {
                // nothing changed, no need to ask the user
                return true;
            }
            // The form gets the whole shared register, including entries left from earlier calls
            // that were not followed by Reset.
            DoubletForm dialog = new DoubletForm(DoubletRegister.Register, rules);
            DialogResult userDesision = dialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
            return userDesision == DialogResult.OK;
        }

        /// <summary>
        /// <see cref="Check(QuadriFeatureSet, QuadriFeatureSet, CompareRules)"/> comparing the features by the
        /// attribute types <paramref name="attributeTypeIds"/> alone (all of them when it is empty).
        /// </summary>
        public static bool Check(QuadriFeatureSet importFeatureSet,
            QuadriFeatureSet existingFeatureSet, CompareRules rules, IList<int> attributeTypeIds)
        {
            // The attribute filter is a global setting on the environment, so it is in force for
            // every comparison made during this call.
            DoubletEnvironment.Instance.ComparedAttributeTypeIds = attributeTypeIds;
            try
            {
                return Check(importFeatureSet, existingFeatureSet, rules);
            }
            finally
            {
                // Runs even if Check throws, so later calls of the three-argument overload never
                // inherit this filter.
                DoubletEnvironment.Instance.ComparedAttributeTypeIds = null;
            }
        }

        /// <summary>
        /// Clears the environment, the stored task execution and the register. Without it, features
        /// registered by a previous run are skipped by IsRegistered in the next one.
        /// </summary>
        public static void Reset()
        {
            DoubletEnvironment.Reset();
            PreviousTaskExecution.Reset();
            DoubletRegister.Reset();
        }

        /// <summary>
        /// Runs in two phases inside one progress task. First each unregistered import feature is
        /// checked and its DoubletFeature added under its feature type. Then each existing feature
        /// that no import claimed is added as ExistingEqual, so the register describes both sets.
        /// </summary>
        private static void CheckForDoublets(QuadriFeatureSet importFeatureSet, QuadriFeatureSet existingFeatureSet, CompareRules compareRules)
        {
            FeatureRules defaultRules;
            List<QuadriFeatureItem> existingFeatures = FeatureSetToList(existingFeatureSet);
            // The existing list and rules are stored before the empty check below, so they are set
            // even when no comparison runs.
            DoubletEnvironment.Instance.ExistingFeatures = existingFeatures;
            DoubletEnvironment.Instance.Rules = compareRules;
            // With no existing features, no progress task starts and the register is left as it
            // was.
            if (existingFeatures.Count == 0) {
                return;
            }

            // Key 0 holds the default feature rules for types without their own entry. If it is
            // missing, defaultRules stays null and PerformDoubletCheck looks it up again.
            compareRules.RulesPerFeatureType.TryGetValue(0, out defaultRules);

            int progressMax = importFeatureSet.Count;
            DoubletEnvironment.Instance.ProgressMax = progressMax;

            int processTimeMax = importFeatureSet.Count;
            DoubletEnvironment.Instance.ProgressCount = 0;

            // The callback does all the work; the progress item it receives is also published on
            // the environment so code reached from the comparisons can report progress.
            Cyvovo.Core.Application.ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Indeterminate | ProgressFlags.Determinate, (progressItem =>
            {
                progressItem.StartSubprocess(100);
                progressItem.StartProcess(processTimeMax);
                DoubletEnvironment.Instance.ProgressItem = progressItem;
                // With no DuplicateOrderRules, import features are checked in set order. Otherwise
                // only the listed types are checked, in list order, and features of unlisted types
                // are never checked. For example, the list [5, 3] checks all type-5 features
                // before any type-3 feature.
                if (compareRules.DuplicateOrderRules == null || compareRules.DuplicateOrderRules.Count == 0)
                {
                    for (int i = 0; i < importFeatureSet.Count; i++)
                    {
                        QuadriFeatureItem importFeature = importFeatureSet.GetItem(i);
                        // only check if not already registered
                        if (!DoubletRegister.Register.IsRegistered(importFeature))
                        {
                            DoubletFeature doubletFeature = PerformDoubletCheck(importFeature, existingFeatures, compareRules, defaultRules);
                            if (doubletFeature != null)
                            {
                                DoubletRegister.Register.Add(doubletFeature.FeatureTypeId, doubletFeature);
                            }
                        }
                    }
                } else
                {
                    Dictionary<int, List<int>> featureIdsByTypes = importFeatureSet.GetFeatureIdsByTypeList();
                    foreach (int relevantTypeId in compareRules.DuplicateOrderRules)
                    {
                        if (featureIdsByTypes.Keys.Contains(relevantTypeId)) {
                            List<int> importFeatureIds = featureIdsByTypes[relevantTypeId];

                            // The query is deferred, so the foreach below filters, checks and adds
                            // one feature at a time. A feature registered earlier in the same loop
                            // is therefore seen by the IsRegistered filter.
                            var doubletFeatures = importFeatureIds.Select((int id) => { return importFeatureSet.GetItemFromID(id); })
                                .Where((QuadriFeatureItem importFeature) => { return !DoubletRegister.Register.IsRegistered(importFeature); })
                                .Select((QuadriFeatureItem importFeature) => { return PerformDoubletCheck(importFeature, existingFeatures, compareRules, defaultRules); });
                            foreach (DoubletFeature doubletFeature in doubletFeatures)
                            {
                                if (doubletFeature != null)
                                {
                                    DoubletRegister.Register.Add(doubletFeature.FeatureTypeId, doubletFeature);
                                }
                            }
                        }
                    }
                }

                // reset process count and set the max to the number of existing features
                DoubletEnvironment.Instance.ProgressCount = 0;
                // The second phase reuses the same counter, now measured against the existing
                // features.
                DoubletEnvironment.Instance.ProgressMax = existingFeatureSet.Count;

                // add existing features without doublets
                for (int i = 0; i < existingFeatureSet.Count; i++) 
                {
                    DoubletEnvironment.Instance.ProgressCount++;
                    // Updates progress only on every tenth item: with 25 existing features, steps
                    // happen at i = 0, 10 and 20, three in all.
                    if (i % 10 == 0)
                    {
                        progressItem.PerformStep();
                        progressItem.SetMessage(string.Format(
                            Cyvovo.Novapoint.Core.ConfigurationResources.DoubletCheck_CheckForDoublets_Checking_for_Doublets_x_y,
                            DoubletEnvironment.Instance.ProgressCount, DoubletEnvironment.Instance.ProgressMax));
                    }
                    QuadriFeatureItem existingFeature = existingFeatureSet.GetItem(i);

                    // only add if not already part of register, same as in the import features
                    if (!DoubletRegister.Register.IsExistingRegistered(existingFeature) 
                        && existingFeature.FeatureTypeId != 1500026)
                    {
                        // A null third argument is passed, unlike the matched entries, which also
                        // get the compare rules.
                        DoubletFeature e = new DoubletFeature(existingFeature, ChangeStatusEnum.ExistingEqual, null);
                        DoubletRegister.Register.Add(existingFeature.FeatureTypeId, e);
                    }
                }
                progressItem.EndSubprocess();
                // The callback's return value goes to the progress manager; this callback always
                // returns true.
                return true;
            }));
        }

        /// <summary>
        /// Picks the rules for the feature's own type, falling back to defaultRules and then to the
        /// key-0 entry. Only the first filter match is used. The result is a DoubletFeature with no
        /// existing partner when no rules apply, nothing matches, or the first match is already
        /// claimed.
        /// </summary>
        public static DoubletFeature PerformDoubletCheck(QuadriFeatureItem importFeature, 
            List<QuadriFeatureItem> existingFeatures, CompareRules compareRules, FeatureRules defaultRules = null)
        {
            if (defaultRules == null)
            {
                compareRules.RulesPerFeatureType.TryGetValue(0, out defaultRules);
            }

            FeatureRules rules;
            if (!compareRules.RulesPerFeatureType.TryGetValue(importFeature.FeatureTypeId, out rules))
            {
                rules = defaultRules;
            }

            if (rules == null)
            {
                // no rules. no need to look further
                return new DoubletFeature(importFeature, (QuadriFeatureItem)null);
            }

            List<QuadriFeatureItem> matches = rules.Filters(importFeature, existingFeatures);
            DoubletFeature doubletFeature;
            if (matches.Count >= 1)
            {
                QuadriFeatureItem existingFeature = matches[0];
                // The first match already belongs to an earlier import feature, so this one is
                // treated as unpaired and a warning naming it goes to the user log. Later matches
                // in the list are not tried.
                if (DoubletRegister.Register.IsExistingRegistered(existingFeature))
                {
                    doubletFeature = new DoubletFeature(importFeature, (QuadriFeatureItem)null);
                    Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).
                        WarnFormat(Properties.Resources.TwoOrMoreMatchesWithExisting, importFeature.Name);
                }
                else
                {
                    doubletFeature = new DoubletFeature(importFeature, existingFeature, compareRules);
                }
            }
            else
            {
                doubletFeature = new DoubletFeature(importFeature, (QuadriFeatureItem)null);
            }
            return doubletFeature;
        }

        /// <summary>
        /// Uses the same rule lookup as PerformDoubletCheck but returns the raw first match,
        /// without checking the register, or null when there are no rules or no match.
        /// </summary>
        public static QuadriFeatureItem GetDoubletMatch(QuadriFeatureItem importFeature,
            List<QuadriFeatureItem> existingFeatures, CompareRules compareRules, FeatureRules defaultRules = null)
        {
            if (defaultRules == null)
            {
                compareRules.RulesPerFeatureType.TryGetValue(0, out defaultRules);
            }

            FeatureRules rules;
            if (!compareRules.RulesPerFeatureType.TryGetValue(importFeature.FeatureTypeId, out rules))
            {
                rules = defaultRules;
            }

            if (rules == null)
            {
                // no rules. no need to look further
                return null;
            }

            List<QuadriFeatureItem> matches = rules.Filters(importFeature, existingFeatures);
            if (matches.Count >= 1)
            {
                QuadriFeatureItem existingFeature = matches[0];
                return existingFeature;
            }
            return null;
        }

        /// <summary>
        /// Returns every match in filter order, or a new empty list when no rules apply or nothing
        /// matches; the result is never null.
        /// </summary>
        public static List<QuadriFeatureItem> GetDoubletMatches(QuadriFeatureItem importFeature,
            List<QuadriFeatureItem> existingFeatures, CompareRules compareRules, FeatureRules defaultRules = null)
        {
            if (defaultRules == null)
            {
                compareRules.RulesPerFeatureType.TryGetValue(0, out defaultRules);
            }

            FeatureRules rules;
            if (!compareRules.RulesPerFeatureType.TryGetValue(importFeature.FeatureTypeId, out rules))
            {
                rules = defaultRules;
            }

            if (rules == null)
            {
                // no rules. no need to look further
                return new List<QuadriFeatureItem>();
            }
            
            List <QuadriFeatureItem> matches = rules.Filters(importFeature, existingFeatures);
            if (matches.Count < 1)
            {
                return new List<QuadriFeatureItem>();
            }
            return matches;
        }

        /// <summary>
        /// Returns null when the attribute's type has no attribute rules. Otherwise it pairs the
        /// attribute with the first entry of the filtered map, passing that entry's key as the
        /// existing index. With no match, it returns an unpaired DoubletAttribute.
        /// </summary>
        public static DoubletAttribute PerformAttributeCheck(QuadriBaseAttribute importAttribute, int importIndex, Dictionary<int, QuadriBaseAttribute> attributeMap, CompareRules compareRules)
        {
            AttributeRules rules;
            DoubletAttribute doubletAttribute = null;
            if (compareRules.RulesPerAttributeType.TryGetValue(importAttribute.AttributeType.Id, out rules))
            {
                // gets first match
                Dictionary<int, QuadriBaseAttribute> matchingAttributes = rules.Filters(importAttribute, attributeMap);
                if (matchingAttributes.Count >= 1)
                {
                    // First means first in the dictionary's enumeration order, which is what
                    // Filters returns.
                    QuadriBaseAttribute existingAttribute = matchingAttributes.First().Value;
                    doubletAttribute = new DoubletAttribute(importAttribute, existingAttribute, compareRules, importIndex, matchingAttributes.First().Key);
                }
                else
                {
                    doubletAttribute = new DoubletAttribute(importAttribute, importIndex);
                }
            }
            return doubletAttribute;
        }

        /// <summary>
        /// Copies the set into a list in index order; the list is the input used by the feature
        /// filters.
        /// </summary>
        public static List<QuadriFeatureItem> FeatureSetToList(QuadriFeatureSet existingFeatureSet)
        {
            var featureItems = new List<QuadriFeatureItem>();
            for (int i = 0; i < existingFeatureSet.Count; i++)
            {
                QuadriFeatureItem item = existingFeatureSet.GetItem(i);
                featureItems.Add(item);
            }
            return featureItems;
        }

        public static List<QuadriBaseAttribute> AttributeSetToList(QuadriAttributeSet existingAttributeSet)
        {
            var featureItems = new List<QuadriBaseAttribute>();
            for (int i = 0; i < existingAttributeSet.Count; i++)
            {
                QuadriBaseAttribute item = existingAttributeSet.GetAttributeAt(i);
                featureItems.Add(item);
            }
            return featureItems;
        }

        public static List<QuadriBaseSpatialAttribute> SpatialAttributeSetToList(QuadriSpatialAttributeSet existingSpatialAttributeSet)
        {
            var featureItems = new List<QuadriBaseSpatialAttribute>();
            for (int i = 0; i < existingSpatialAttributeSet.Count; i++)
            {
                QuadriBaseSpatialAttribute item = existingSpatialAttributeSet.GetAttributeAt(i);
                featureItems.Add(item);
            }
            return featureItems;
        }

        /// <summary>
        /// Composite dictionary key made of an attribute type id and a list position, compared by
        /// value.
        /// </summary>
        public struct AttributeTypeListIndexKey : IEquatable<AttributeTypeListIndexKey>
        {
            public int AttributeTypeId { get; set; }
            public int ListIndex { get; set; }

            /// <summary>
            /// The call to this() initialises the struct so its auto-properties can be assigned in
            /// the constructor.
            /// </summary>
            public AttributeTypeListIndexKey(int typeId, int index)
                : this()
            {
                AttributeTypeId = typeId;
                ListIndex = index;
            }

            #region Comparison

            // this is the equals implementation. this struct is not a reference type and when comparing
            // we want to compare object value and not references
            public bool Equals(AttributeTypeListIndexKey other)
            {
                return AttributeTypeId == other.AttributeTypeId && ListIndex == other.ListIndex;
            }

            public override bool Equals(object other)
            {
                return other is AttributeTypeListIndexKey && Equals((AttributeTypeListIndexKey)other);
            }

            public override int GetHashCode()
            {
                // XOR makes swapped pairs collide: (3, 5) and (5, 3) both hash to 6, and any (n,
                // n) hashes to 0. Equals still tells them apart.
                return AttributeTypeId.GetHashCode() ^ ListIndex.GetHashCode();
            }

            public static bool operator ==(AttributeTypeListIndexKey key1, AttributeTypeListIndexKey key2)
            {
                return key1.Equals(key2);
            }
            public static bool operator !=(AttributeTypeListIndexKey key1, AttributeTypeListIndexKey key2)
            {
                return !key1.Equals(key2);
            }
            #endregion
        };

        /// <summary>
        /// A null argument gives an empty list. Entries that are not associations, or whose
        /// associated feature is null, are skipped, so the result can be shorter than the list.
        /// </summary>
        public static List<QuadriFeatureItem> QuadriListToAssociatedFeaturesList(QuadriListAttribute listOfAssociations)
        {
            var features = new List<QuadriFeatureItem>();
            if (listOfAssociations == null)
            {
                return features;
            }

            for (int i = 0; i < listOfAssociations.List.Count; i++)
            {
                QuadriBaseAttribute attribute = listOfAssociations.List.GetAttributeAt(i);
                QuadriAssociationAttribute association = attribute as QuadriAssociationAttribute;
                if (association != null)
                {
                    QuadriFeatureItem feature = association.AssociatedFeature;
                    if (association.AssociatedFeature != null)
                    {
                        features.Add(feature);
                    }
                }
            }
            return features;
        }

        /// <summary>
        /// Keeps only entries that are struct attributes, in list order.
        /// </summary>
        public static List<QuadriBaseAttribute> QuadriListToStructAttributeList(QuadriListAttribute listOfStructs)
        {
            var structAttributes = new List<QuadriBaseAttribute>();
            for (int i = 0; i < listOfStructs.List.Count; i++)
            {
                QuadriBaseAttribute attribute = listOfStructs.List.GetAttributeAt(i);
                QuadriStructAttribute structAttribute = attribute as QuadriStructAttribute;
                if (structAttribute != null)
                {
                    structAttributes.Add(structAttribute);
                }
            }
            return structAttributes;
        }

        public static List<QuadriBaseAttribute> QuadriListToBaseAttributeList(QuadriListAttribute listOfAttributes)
        {
            var baseAttributes = new List<QuadriBaseAttribute>();
            for (int i = 0; i < listOfAttributes.List.Count; i++)
            {
                QuadriBaseAttribute attribute = listOfAttributes.List.GetAttributeAt(i);
                if (attribute != null)
                {
                    baseAttributes.Add(attribute);
                }
            }
            return baseAttributes;
        }

        /// <summary>
        /// Keys are the original list positions, so null entries leave gaps. For example, [a, null,
        /// b] gives {0: a, 2: b}.
        /// </summary>
        public static Dictionary<int, QuadriBaseAttribute> QuadriListToIndexMap(QuadriListAttribute listOfAttributes)
        {
            var indexMap = new Dictionary<int, QuadriBaseAttribute>();
            for (int i = 0; i < listOfAttributes.List.Count; i++)
            {
                QuadriBaseAttribute attribute = listOfAttributes.List.GetAttributeAt(i);
                if (attribute != null)
                {
                    indexMap.Add(i, attribute); 
                }
            }
            return indexMap;
        }

        public static Dictionary<AttributeTypeListIndexKey, QuadriBaseAttribute> QuadriListToIndexBasedMap(QuadriListAttribute listOfAttributes)
        {
            var basedMap = new Dictionary<AttributeTypeListIndexKey, QuadriBaseAttribute>();
            for (int i = 0; i < listOfAttributes.List.Count; i++)
            {
                QuadriBaseAttribute attribute = listOfAttributes.List.GetAttributeAt(i);
                if (attribute != null)
                {
                    // Pairs the attribute's GetId value with its position, so two entries with the
                    // same id stay distinct as long as their positions differ.
                    basedMap.Add(new AttributeTypeListIndexKey(attribute.GetId(), i), attribute);
                }
            }
            return basedMap;
        }

        /// <summary>
        /// Builds a new set holding only existing features whose type has its own entry in
        /// RulesPerFeatureType. Types covered only by the key-0 default rules are dropped here,
        /// even though PerformDoubletCheck would use those defaults for them.
        /// </summary>
        public static QuadriFeatureSet FilterExistingFeatures(QuadriFeatureSet existingFeatures, CompareRules rules)
        {
            List<QuadriFeatureItem> existingFeatureList = FeatureSetToList(existingFeatures);
            ICollection<int> relevantTypes = rules.RulesPerFeatureType.Keys;
            existingFeatures.Model.Project.GetEmptyFeatureSet();
            // The result is a fresh set from the project; features are added to it, not removed
            // from the input set.
            var filteredExistingFeatures = existingFeatures.Model.Project.GetEmptyFeatureSet();
            foreach (var item in existingFeatureList.Where(item => relevantTypes.Contains(item.FeatureTypeId)))
            {
                filteredExistingFeatures.AddItem(item);
            }
            return filteredExistingFeatures;
        }
    }
}
