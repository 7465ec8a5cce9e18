/*
 * Pairs an imported feature with an existing one so a doublet check can show what an import would
 * change. Each constructor fills DoubletAttributes and DoubletSpatialAttributes with attribute
 * pairs. SetSelectedValue then derives Selected from ChangeStatus, and the compare-rules
 * constructor may go on to mark the pair for add-and-delete replacement. ChangeStatus is
 * recomputed from the two features and those lists on every read, so the lists must be filled
 * before it is first read. Every instance advances the shared progress item in DoubletEnvironment
 * as it is built.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.DoubletChecker;

namespace Cyvovo.Novapoint.DoubletChecker
{
    internal class HeaderNode
    {
    }

    /// <summary>
    /// Holds one import/existing pair. Either side may be null: import only reads as New, and
    /// existing only reads as ExistingEqual or Deleted.
    /// </summary>
    public class DoubletFeature
        
    {
        #region Private fields

        private bool m_HasReplaceStatus;
        private bool m_IsDeleteReImport;
        /// <summary>
        /// Null until ChangeStatus is set or first read. The getter stores its result here, and
        /// only a stored Deleted survives the next read.
        /// </summary>
        private ChangeStatusEnum? m_ChangeStatus;

        #endregion
        
        #region Constructors

        private DoubletFeature()
        {
            DoubletAttributes = new List<DoubletAttribute>();
            DoubletSpatialAttributes = new List<DoubletSpatialAttribute>();
            m_ChangeStatus = null;
            m_HasReplaceStatus = false;
            m_IsDeleteReImport = false;
            ImportAction = DoubletAction.NONE;
            ExistingAction = DoubletAction.NONE;
            // Runs for every instance through constructor chaining, so ProgressCount counts the
            // pairs built. The message is only rewritten on every 20th pair, e.g. at counts 20 and
            // 40 but not at 21.
            DoubletEnvironment.Instance.ProgressItem.PerformStep();
            DoubletEnvironment.Instance.ProgressCount++;
            if ((DoubletEnvironment.Instance.ProgressCount % 20) == 0)
            {
                DoubletEnvironment.Instance.ProgressItem.SetMessage(string.Format(ConfigurationResources.DoubletCheck_CheckForDoublets_Checking_for_Doublets_x_y, DoubletEnvironment.Instance.ProgressCount, DoubletEnvironment.Instance.ProgressMax));
            }
        }

        /// <summary>
        /// Compares an import feature with its matched existing feature under compareRules.
        /// importFeature must be non-null, because PopulateAttributes reads its attributes without
        /// a check. The import ends as ADD and the existing feature as DELETE only when the pair
        /// has replace status, is ExistingDifferent and is selected.
        /// </summary>
        public DoubletFeature(QuadriFeatureItem importFeature, QuadriFeatureItem existingFeature, CompareRules compareRules): this()
        {
            ImportFeature = importFeature;
            ExistingFeature = existingFeature;
            // mark all attributes that should be replaced
            PopulateAttributes(compareRules);
            PopulateSpatialAttributes();
            if (ImportFeature != null && ExistingFeature != null)
            {
                // Type 1500028 gets replace status here unless the next check finds that the
                // import feature's first hierarchical parent is of type 1500026, the same type
                // HasGroundInvestigationParent tests.
                if (compareRules.ReplaceWhenEqualType.Contains(ImportFeature.FeatureTypeId) || GetFeatureTypeId() == 1500028)
                {
                    HasReplaceStatus = true;
                }
                if (GetFeatureTypeId() == 1500028)
                {
                    var association = importFeature.GetAssociationParents(QuadriAffiliationType.HIERARCHICAL);
                    if (association != null && association.Count > 0)
                    {
                        var parent = association.GetItem(0);
                        if (parent != null && parent.FeatureTypeId == 1500026)
                        {
                            HasReplaceStatus = false;
                        }
                    }
                }
            }

            // Selected must be set before the checks below, which read it. Its value depends on
            // ChangeStatus, which is computed from the attribute lists just filled.
            SetSelectedValue();

            if (!HasReplaceStatus)
            {
                return;
            }
            // Marks the ExistingEqual spatial pairs, and the equal levels of each attribute pair,
            // as selected too.
            if (Selected)
            {
                UpdateAttributesAndSpatialAttributesWithSelected(Selected);
            }
            if (ChangeStatus != ChangeStatusEnum.ExistingDifferent)
            {
                return;
            }
            // The status is ExistingDifferent at this point, so this returns only when the pair is
            // not selected.
            if (ChangeStatus == ChangeStatusEnum.ExistingDifferent && !Selected)
            {
                return;
            }
            // Reached only with replace status, ExistingDifferent and Selected all holding.
            ImportAction = DoubletAction.ADD;
            ExistingAction = DoubletAction.DELETE;
        }

        /// <summary>
        /// Builds an unpaired listing: every import attribute and every existing attribute becomes
        /// its own one-sided pair. There is no IsCompared filtering, no pairing by type and no
        /// replace status; spatial attributes are still paired by type.
        /// </summary>
        public DoubletFeature(QuadriFeatureItem importFeature, QuadriFeatureItem existingFeature) : this()
        {            
            ImportFeature = importFeature;
            ExistingFeature = existingFeature;
            // mark all attributes that should be replaced
            PopulateNewAttributes();
            PopulateExistingAttributes();
            PopulateSpatialAttributes();
            SetSelectedValue();
        }

        /// <summary>
        /// Builds an entry for an existing feature with no import counterpart. The given status is
        /// stored, but unless it is Deleted the getter recomputes it from the existing feature
        /// alone on later reads. A Deleted status also sets IsDeleteReImport, and compareRules only
        /// decide replace status.
        /// </summary>
        public DoubletFeature(QuadriFeatureItem existingFeature, ChangeStatusEnum changeStatus, CompareRules compareRules = null): this()
        {
            ImportFeature = null;
            ExistingFeature = existingFeature;
            // mark all attributes that should be replaced
            PopulateExistingAttributes();
            PopulateSpatialAttributes();
            ChangeStatus = changeStatus;
            if (compareRules != null)
            {
                HasReplaceStatus = compareRules.ReplaceWhenEqualType.Contains(existingFeature.FeatureTypeId);
            }
            if (ChangeStatus == ChangeStatusEnum.Deleted)
            {
                IsDeleteReImport = true;
            }
            SetSelectedValue();
        }

        private void SetSelectedValue()
        {
            // Default: New and ExistingDifferent pairs start selected, while ExistingEqual and
            // Deleted pairs do not. Each read of ChangeStatus here recomputes it.
            Selected = (ChangeStatus != ChangeStatusEnum.ExistingEqual && ChangeStatus != ChangeStatusEnum.Deleted);
            // A Deleted feature whose supertype is 1500001 is still selected unless its first
            // hierarchical parent is of type 1500026. The parent check is only evaluated when the
            // earlier conditions hold, so a feature is set by then.
            if (ChangeStatus == ChangeStatusEnum.Deleted && ExistingFeature != null && ExistingFeature.FeatureType.SuperType != null && ExistingFeature.FeatureType.SuperType.FeatureTypeId == 1500001 && !HasGroundInvestigationParent())
            {
                Selected = true;
            }
            // With replace status, a Deleted pair is selected unless it came from a re-import; the
            // next rule selects type 1500007 even then.
            if (ChangeStatus == ChangeStatusEnum.Deleted && ExistingFeature != null && HasReplaceStatus && !IsDeleteReImport)
            {
                Selected = true;
            }
            if (ChangeStatus == ChangeStatusEnum.Deleted && ExistingFeature != null && HasReplaceStatus && ExistingFeature.FeatureTypeId == 1500007)
            {
                Selected = true;
            }
            // Overrides the default for ExistingDifferent: selection follows the child pairs, so a
            // differing feature whose attribute and spatial pairs are all unselected ends up
            // unselected.
            if (ChangeStatus == ChangeStatusEnum.ExistingDifferent)
            {
                Selected = DoubletAttributes.Any((DoubletAttribute item) => item.Selected) || 
                    DoubletSpatialAttributes.Any((DoubletSpatialAttribute spatialItem) => spatialItem.Selected);
            }
        }

        /// <summary>
        /// Pairs spatial attributes by spatial attribute type id in two passes. First, each import
        /// attribute is matched to the first existing one of the same type, or given a null
        /// partner; then existing ones not yet paired are added alone. Example: import types A and
        /// B against existing A and C give (A,A), (B,null) and C alone, marked Deleted because both
        /// features exist.
        /// </summary>
        private void PopulateSpatialAttributes()
        {
            if (ImportFeature != null && ImportFeature.SpatialAttributes != null)
            {
                for (var i = 0; i < ImportFeature.SpatialAttributes.Count; i++)
                {
                    var importSpatialAttribute = ImportFeature.SpatialAttributes.GetAttributeAt(i);
                    // Null entries in the import set are skipped and produce no pair.
                    if(importSpatialAttribute == null)
                    {
                        continue;
                    }
                    var foundExisting = false;
                    if (ExistingFeature != null && ExistingFeature.SpatialAttributes != null)
                    {
                        for (var j = 0; j < ExistingFeature.SpatialAttributes.Count; j++)
                        {
                            var existingSpatialAttribute = ExistingFeature.SpatialAttributes.GetAttributeAt(j);
                            // Only the first existing attribute of a type is paired here; a second
                            // one of the same type is left for the second pass.
                            if (existingSpatialAttribute.SpatialAttributeType.Id == importSpatialAttribute.SpatialAttributeType.Id)
                            {
                                // found existingFeature with the same spatial type
                                var doubletAttribute = new DoubletSpatialAttribute(importSpatialAttribute, existingSpatialAttribute);
                                DoubletSpatialAttributes.Add(doubletAttribute);
                                foundExisting = true;
                                break;
                            }
                        }
                    }
                    if (!foundExisting)
                    {
                        var spatialAttribute = new DoubletSpatialAttribute(importSpatialAttribute, null);
                        DoubletSpatialAttributes.Add(spatialAttribute);
                    }
                }
            }
            if (ExistingFeature == null || ExistingFeature.SpatialAttributes == null)
            {
                return;
            }
            // Second pass: existing spatial attributes are matched against the already paired ones
            // by GetId, not by type.
            var spatialAttributeList = DoubletCheck.SpatialAttributeSetToList(ExistingFeature.SpatialAttributes);
            // Leftovers count as Deleted only when there is an import to compare with; on an
            // existing-only entry they are ExistingEqual.
            var changeStatus = ChangeStatusEnum.ExistingEqual;
            if (ExistingFeature != null && ImportFeature != null)
            {
                changeStatus = ChangeStatusEnum.Deleted;
            }
            foreach (var existingSpatialAttribute in spatialAttributeList.Where((QuadriBaseSpatialAttribute existingSpatialAttribute) => !InDoubletSpatialAttributes(existingSpatialAttribute)))
            {
                DoubletSpatialAttribute spatialAttribute = new DoubletSpatialAttribute(existingSpatialAttribute, changeStatus);
                DoubletSpatialAttributes.Add(spatialAttribute);
            }
        }

        /// <summary>
        /// Pairs each compared import attribute with the existing attribute of the same attribute
        /// type id and lets DoubletAttribute judge the difference with compareRules. Without an
        /// existing feature the partner is null and no rules are passed. Existing attributes that
        /// pass IsCompared but were not paired are then added alone, as Deleted when both features
        /// exist.
        /// </summary>
        private void PopulateAttributes(CompareRules compareRules)
        {
            for (var i = 0; i < ImportFeature.Attributes.Count; i++)
            {
                var importAttribute = ImportFeature.Attributes.GetAttributeAt(i);
                if (!IsCompared(importAttribute))
                {
                    continue;
                }

                QuadriBaseAttribute existingAttribute = null;
                if (ExistingFeature != null)
                {
                    ExistingFeature.Attributes.TryGetAttribute(importAttribute.AttributeType.Id, out existingAttribute);
                    DoubletAttributes.Add(new DoubletAttribute(importAttribute, existingAttribute, compareRules));
                }
                else
                {
                    DoubletAttributes.Add(new DoubletAttribute(importAttribute, null));
                }
            }
            if (ExistingFeature == null || ExistingFeature.Attributes == null)
            {
                return;
            }
            var propertyList = DoubletCheck.AttributeSetToList(ExistingFeature.Attributes);
            ChangeStatusEnum changeStatus;
            if (ExistingFeature != null && ImportFeature != null)
            {
                changeStatus = ChangeStatusEnum.Deleted;
            }
            else
            {
                changeStatus = ChangeStatusEnum.ExistingEqual;
            }
            // Both filters apply: attributes outside the compared set are ignored entirely, and
            // those already paired are recognised by GetId.
            foreach (var existingAttribute in propertyList.Where((QuadriBaseAttribute existingAttribute) => IsCompared(existingAttribute) && !InDoubletAttributes(existingAttribute)))
            {
                var doubletAttribute = new DoubletAttribute(existingAttribute, changeStatus);
                DoubletAttributes.Add(doubletAttribute);
            }
        }

        /// <summary>
        /// Adds every import attribute, unfiltered, as a one-sided pair with a null existing side.
        /// Does nothing without an import feature.
        /// </summary>
        private void PopulateNewAttributes()
        {
            if (ImportFeature == null)
            {
                return;
            }
            for (var i = 0; i < ImportFeature.Attributes.Count; i++)
            {
                var importAttribute = ImportFeature.Attributes.GetAttributeAt(i);
                var doubletAttribute = new DoubletAttribute(importAttribute, null);
                DoubletAttributes.Add(doubletAttribute);
            }
        }

        /// <summary>
        /// Mirror of PopulateNewAttributes: every existing attribute becomes a pair with a null
        /// import side.
        /// </summary>
        private void PopulateExistingAttributes()
        {
            if (ExistingFeature == null)
            {
                return;
            }
            for (var i = 0; i < ExistingFeature.Attributes.Count; i++)
            {
                var existingAttribute = ExistingFeature.Attributes.GetAttributeAt(i);
                var doubletAttribute = new DoubletAttribute(null, existingAttribute);
                DoubletAttributes.Add(doubletAttribute);
            }
        }

        #endregion

        public QuadriFeatureItem ImportFeature { get; set; }
        public QuadriFeatureItem ExistingFeature { get; set; }
        public List<DoubletAttribute> DoubletAttributes { get; set; }
        public List<DoubletSpatialAttribute> DoubletSpatialAttributes { get; set; }
        public DoubletAction ImportAction { get; set; }
        public DoubletAction ExistingAction { get; set; }

        /// <summary>
        /// Told before and after the doublet is merged, or null when nothing is to be told.
        /// </summary>
        public IRuleEventHandler RuleEventHandler { get; set; }

        /// <summary>
        /// Set by the constructors and read by SetSelectedValue and the ADD/DELETE decision in the
        /// compare-rules constructor.
        /// </summary>
        public bool HasReplaceStatus
        {
            get => m_HasReplaceStatus;
            set => m_HasReplaceStatus = value;
        }

        /// <summary>
        /// True when a Deleted status comes from a re-import. It is set by the existing-only
        /// constructor and, as a side effect, by the ChangeStatus getter.
        /// </summary>
        public bool IsDeleteReImport
        {
            get => m_IsDeleteReImport;
            set => m_IsDeleteReImport = value;
        }

        #region Public Properties

        /// <summary>
        /// Recomputed on every read unless Deleted is stored, which sticks. With both features, any
        /// attribute pair not ExistingEqual gives ExistingDifferent, ignoring attribute types
        /// 1500351 and 1500339; so does any spatial pair not ExistingEqual. Otherwise the result is
        /// ExistingEqual. An import feature alone gives New.
        /// </summary>
        public ChangeStatusEnum ChangeStatus
        {
            get
            {
                if(m_ChangeStatus == ChangeStatusEnum.Deleted)
                {
                    return m_ChangeStatus.Value;
                }
                if (ImportFeature != null && ExistingFeature != null)
                {
                    // A name difference alone is enough: equal attributes under different names
                    // still give ExistingDifferent.
                    if (ImportFeature.Name != ExistingFeature.Name)
                    {
                        m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
                    }
                    else if (DoubletAttributes.Any(doubletAttribute => (doubletAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual && doubletAttribute.AttributeTypePid() != 1500351 && doubletAttribute.AttributeTypePid() != 1500339)) || 
                        DoubletSpatialAttributes.Any(doubletSpatialAttribute => doubletSpatialAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual))
                    {
                        m_ChangeStatus = ChangeStatusEnum.ExistingDifferent;
                    }
                    else
                    {
                        m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
                    }
                }
                else if (ImportFeature != null)
                {
                    m_ChangeStatus = ChangeStatusEnum.New;
                }
                else if (ExistingFeature != null)
                {
                    // An existing feature listed among the previous re-import's feature instances,
                    // but with no import now, is Deleted. Reading ChangeStatus therefore also sets
                    // m_IsDeleteReImport.
                    if(PreviousTaskExecution.Instance.IsReImport && PreviousTaskExecution.Instance.FeatureInstances.Contains(ExistingFeature.FeatureId))
                    {
                        m_ChangeStatus = ChangeStatusEnum.Deleted;
                        m_IsDeleteReImport = true;
                    }
                    else
                    {
                        m_ChangeStatus = ChangeStatusEnum.ExistingEqual;
                    }
                }
                // With neither feature set, nothing above assigns m_ChangeStatus. This then
                // returns the last stored value, and throws InvalidOperationException if none was
                // ever stored.
                return m_ChangeStatus.Value;
            }
            set => m_ChangeStatus = value;
        }

        /// <summary>
        /// Prefers the import side's feature type and falls back to the existing side; null when
        /// neither feature is set.
        /// </summary>
        public QuadriFeatureTypeItem FeatureType
        {
            get
            {
                if (ImportFeature != null)
                {
                    return ImportFeature.FeatureType;
                }
                if (ExistingFeature != null)
                {
                    return ExistingFeature.FeatureType;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns -1 when there is no feature type, whereas GetFeatureTypeId returns 0 for a pair
        /// with no features.
        /// </summary>
        public int FeatureTypeId
        {
            get
            {
                var featureType = FeatureType;
                if (featureType == null)
                {
                    return -1;
                }
                return featureType.FeatureTypeId;
            }
        }

        public string ImportFeatureName => FeatureName(ImportFeature);

        public string ExistingFeatureName => FeatureName(ExistingFeature);

        /// <summary>
        /// Set by SetSelectedValue. The compare-rules constructor reads it to decide whether to
        /// propagate selection and whether to assign ADD/DELETE.
        /// </summary>
        public bool Selected { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// A null or empty ComparedAttributeTypeIds list means every attribute is compared;
        /// otherwise only the listed attribute type ids are.
        /// </summary>
        private static bool IsCompared(QuadriBaseAttribute attribute)
        {
            IList<int> attributeTypeIds = DoubletEnvironment.Instance.ComparedAttributeTypeIds;
            return attributeTypeIds == null || attributeTypeIds.Count == 0 || attributeTypeIds.Contains(attribute.AttributeType.Id);
        }

        /// <summary>
        /// Uses the name attribute type that DoubletRegister lists for the feature's type, if the
        /// feature has that attribute, and converts its value with the current culture. Otherwise
        /// it returns feature.Name, and an empty string for a null feature.
        /// </summary>
        private static string FeatureName(QuadriFeatureItem feature)
        {
            if (feature == null)
            {
                return string.Empty;
            }
            if (DoubletRegister.Register.NameAttributes.TryGetValue(feature.FeatureTypeId, out int nameAttributeTypeId)
                && feature.Attributes != null && feature.Attributes.TryGetAttribute(nameAttributeTypeId, out QuadriBaseAttribute nameAttribute)
                && nameAttribute != null)
            {
                return System.Convert.ToString(nameAttribute.GetValue(), System.Globalization.CultureInfo.CurrentCulture);
            }
            return feature.Name;
        }
        
        /// <summary>
        /// Matches by the existing attribute's GetId and skips pairs without an existing side. Used
        /// to find existing attributes not yet paired.
        /// </summary>
        private bool InDoubletAttributes(QuadriBaseAttribute attribute)
        {
            return DoubletAttributes.Where(doubletAttribute => doubletAttribute.ExistingAttribute != null).Any(doubletAttribute => doubletAttribute.ExistingAttribute.GetId() == attribute.GetId());
        }

        /// <summary>
        /// Spatial counterpart of InDoubletAttributes, also matching by GetId on the existing side.
        /// </summary>
        private bool InDoubletSpatialAttributes(QuadriBaseSpatialAttribute spatialAttribute)
        {
            return DoubletSpatialAttributes.Where(doubletSpatialAttribute => doubletSpatialAttribute.ExistingAttribute != null).Any(doubletSpatialAttribute => doubletSpatialAttribute.ExistingAttribute.GetId() == spatialAttribute.GetId());
        }

        /// <summary>
        /// Looks at the first hierarchical parent of the import feature, or of the existing feature
        /// when there is no import, and reports whether its type is 1500026. One of the two
        /// features must be set.
        /// </summary>
        private bool HasGroundInvestigationParent()
        {
            var hasGroundInvestigationParent = false;
            var parents = ImportFeature != null ? ImportFeature.GetAssociationParents(QuadriAffiliationType.HIERARCHICAL) : ExistingFeature.GetAssociationParents(QuadriAffiliationType.HIERARCHICAL);
            if (parents != null && parents.Count > 0 && parents.GetItem(0).FeatureTypeId == 1500026)
            {
                hasGroundInvestigationParent = true;
            }
            return hasGroundInvestigationParent;
        }

        /// <summary>
        /// Only spatial pairs that are ExistingEqual take the new value, so differing spatial pairs
        /// keep their own selection. Each attribute pair applies it through
        /// SetSelectedForExistingEqualAllLevels.
        /// </summary>
        public void UpdateAttributesAndSpatialAttributesWithSelected(bool selected)
        {
            foreach (var spatialAttribute in DoubletSpatialAttributes.Where(spatialAttribute => spatialAttribute.ChangeStatus == ChangeStatusEnum.ExistingEqual))
            {
                spatialAttribute.Selected = selected;
            }
            foreach (var doubletAttribute in DoubletAttributes)
            {
                doubletAttribute.SetSelectedForExistingEqualAllLevels(selected);
            }
        }

        /// <summary>
        /// Prefers the import feature's id; returns 0 when neither feature is set.
        /// </summary>
        public int GetFeatureId()
        {
            if(ImportFeature == null)
            {
                if (ExistingFeature == null)
                {
                    return 0;
                }
                return ExistingFeature.FeatureId;
            }
            return ImportFeature.FeatureId;
        }

        /// <summary>
        /// Same precedence as GetFeatureId. In the compare-rules constructor both features are set,
        /// so it yields the import feature's type there.
        /// </summary>
        public int GetFeatureTypeId()
        {
            if (ImportFeature == null)
            {
                if (ExistingFeature == null)
                {
                    return 0; 
                }
                return ExistingFeature.FeatureTypeId;
            }
            return ImportFeature.FeatureTypeId;
        }

        #endregion

    }
}
