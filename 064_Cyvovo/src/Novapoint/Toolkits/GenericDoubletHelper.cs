/*
 * Turns the choices stored in the shared DoubletRegister.Register, grouped by type into
 * DoubletFeatures, into lists of feature ids to remove, merge or terminate, and carries out merges
 * in a destination model. MergeDoubletFeatures looks up each pair's doublet through
 * GetDoubletFeature and gathers the ids of the attributes to copy through
 * GetSelectedAttributeFromDoublets, which in turn walks attribute trees with
 * AddSelectedAttributes. The register must already hold the doublets before any of these methods
 * runs, because they read it and do not fill it. The post-process methods collect the updated
 * features of each doublet group, hand them to the format adapter and then reset DoubletCheck.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Novapoint.Toolkits
{
    using Novapoint = Cyvovo.Novapoint;

    public static class GenericDoubletHelper
    {
        /// <summary>
        /// Returns an empty list when the register holds no types; otherwise the choice of features
        /// is made by ImportFileTaskAndFeatureToolkit.
        /// </summary>
        public static List<int> GetFeaturesToBeRemovedFromDoublets()
        {
            List<int> ret = new List<int>();
            if (DoubletRegister.Register.DoubletsByType.Count > 0)
            {
                ret = ImportFileTaskAndFeatureToolkit.GetDoubletFeaturesToRemove(DoubletRegister.Register.DoubletsByType);
            }

            return ret;
        }

        /// <summary>
        /// Builds pairs of (import feature id, existing feature id) for doublets that are selected,
        /// have both features and whose import action is Merge or MergeAttributes.
        /// </summary>
        public static List<KeyValuePair<int, int>> GetFeaturesToBeMergedFromDoublets()
        {
            List<KeyValuePair<int, int>> ret = new List<KeyValuePair<int, int>>();
            foreach (KeyValuePair<int, DoubletFeatures> item in DoubletRegister.Register.DoubletsByType)
            {
                foreach (DoubletFeature pair in item.Value)
                {
                    if (pair.ImportAction == DoubletAction.Merge || pair.ImportAction == DoubletAction.MergeAttributes)
                    {
                        if (pair.ExistingFeature != null && pair.Selected && pair.ImportFeature != null)
                        {
                            ret.Add(new KeyValuePair<int, int>(pair.ImportFeature.FeatureId, pair.ExistingFeature.FeatureId));
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same pattern as the removal list: empty when the register holds no types, otherwise
        /// delegated to ImportFileTaskAndFeatureToolkit.
        /// </summary>
        public static List<int> GetFeaturesToBeTerminatedFromDoublets()
        {
            List<int> ret = new List<int>();
            if (DoubletRegister.Register.DoubletsByType.Count > 0)
            {
                ret = ImportFileTaskAndFeatureToolkit.GetDoubletFeaturesToTerminate(
                    DoubletRegister.Register.DoubletsByType);
            }

            return ret;
        }

        /// <summary>
        /// Matches on the existing feature's id only and returns the first hit across all types, or
        /// null if no doublet refers to that id.
        /// </summary>
        public static DoubletFeature GetDoubletFeature(int featureId)
        {
            foreach (KeyValuePair<int, DoubletFeatures> item in DoubletRegister.Register.DoubletsByType)
            {
                DoubletFeatures doublets = item.Value;
                if (doublets != null)
                {
                    foreach (DoubletFeature doublet in doublets)
                    {
                        if(doublet.ExistingFeature != null && doublet.ExistingFeature.FeatureId == featureId)
                        {
                            return doublet;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the attribute ids of the first selected doublet whose existing feature has
        /// featureId and whose attribute list is set; spatial ids go to spatialAttrs, and both
        /// lists are empty when nothing matches.
        /// </summary>
        public static List<int> GetSelectedAttributeFromDoublets(int featureId, bool bSelected, out List<int> spatialAttrs)
        {
            List<int> ret = new List<int>();
            spatialAttrs = new List<int>();

            foreach (KeyValuePair<int, DoubletFeatures> item in DoubletRegister.Register.DoubletsByType)
            {
                DoubletFeatures doublets = item.Value;
                if (doublets != null)
                {
                    foreach (DoubletFeature doublet in doublets)
                    {
                        if (doublet.Selected && doublet.ExistingFeature != null && doublet.ExistingFeature.FeatureId == featureId && doublet.DoubletAttributes != null)
                        {
                            // With bSelected true every attribute is taken whatever its own
                            // selection; with false only attributes marked selected are taken.
                            AddSelectedAttributes(ret, doublet.DoubletAttributes, bSelected);
                            AddSelectedAttributes(spatialAttrs, doublet.DoubletSpatialAttributes, bSelected);

                            return ret;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds ids depth first: a node's own id comes before its children's, and children are
        /// visited even when the parent itself was not taken.
        /// </summary>
        public static void AddSelectedAttributes(List<int> ret, List<DoubletAttribute> doubletAttributes,
            bool bSelected)
        {
            foreach (DoubletAttribute doubletAttribute in doubletAttributes)
            {
                // The id of the import attribute is used when there is one; the existing
                // attribute's id is used only when no import attribute is set.
                if (bSelected || doubletAttribute.Selected)
                {
                    if (doubletAttribute.ImportAttribute != null)
                    {
                        ret.Add(doubletAttribute.ImportAttribute.GetId());
                    }
                    else if (doubletAttribute.ExistingAttribute != null)
                    {
                        ret.Add(doubletAttribute.ExistingAttribute.GetId());
                    }
                }

                if (doubletAttribute.ChildAttributes != null)
                {
                    AddSelectedAttributes(ret, doubletAttribute.ChildAttributes, bSelected);
                }
            }
        }

        /// <summary>
        /// Same selection rule as the overload above, but spatial attributes have no children, so
        /// there is no recursion.
        /// </summary>
        public static void AddSelectedAttributes(List<int> ret, List<DoubletSpatialAttribute> doubletAttributes,
            bool bSelected)
        {
            foreach (DoubletSpatialAttribute doubletAttribute in doubletAttributes)
            {
                if (bSelected || doubletAttribute.Selected)
                {
                    if (doubletAttribute.ImportAttribute != null)
                    {
                        ret.Add(doubletAttribute.ImportAttribute.GetId());
                    }
                    else if (doubletAttribute.ExistingAttribute != null)
                    {
                        ret.Add(doubletAttribute.ExistingAttribute.GetId());
                    }
                }
            }
        }

        /// <summary>
        /// Merges into the destination model held by the file options.
        /// </summary>
        public static void MergeDoubletFeatures(PrePostCopyProperties properties)
        {
            MergeDoubletFeatures(properties, properties.FileOptions.DestinationModel);
        }

        /// <summary>
        /// For each pair, the feature found through the mapped key and the feature found through
        /// the value are merged: rule handlers are notified, locational and selected attributes are
        /// copied, and the feature found through the key is deleted.
        /// </summary>
        public static void MergeDoubletFeatures(PrePostCopyProperties properties, QuadriModel destinationModel)
        {
            destinationModel.BeginUpdate();
            // Versions created by a MergeAttributes merge start now, unless the task sets
            // FEATURES_STARTDATE to text that parses exactly as an eight-digit year, month and
            // day.
            DateTime iFeatVrsBeginDate = DateTime.Now;
            if (properties.TaskDefinition != null)
            {
                if (properties.TaskDefinition.Properties.ContainsDateProperty("FEATURES_STARTDATE"))
                {
                    if (!DateTime.TryParseExact(properties.TaskDefinition.Properties.get_DateProperties("FEATURES_STARTDATE").ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out iFeatVrsBeginDate))
                    {
                        iFeatVrsBeginDate = DateTime.Now;
                    }
                }
            }

            foreach (KeyValuePair<int, int> mergePair in properties.FeaturesToMerge)
            {
                int oldImportFeatureId = mergePair.Key;
                // The key is first translated through MappedFeatureIdList to its new id, while the
                // value is looked up in the destination as it stands.
                int importFeatureId = properties.MappedFeatureIdList.GetNewId(oldImportFeatureId);
                QuadriFeatureItem QitemExisting = destinationModel.Project.GetFeatureItemFromId(importFeatureId);
                QuadriFeatureItem QitemImport = destinationModel.Project.GetFeatureItemFromId(mergePair.Value);
                if (QitemExisting != null && QitemImport != null)
                {
                    // The doublet is found by the id of the feature looked up from the value,
                    // since GetDoubletFeature matches on existing feature ids.
                    DoubletFeature doublet = GetDoubletFeature(QitemImport.FeatureId);
                    IRuleEventHandler handler = doublet.RuleEventHandler;
                    handler?.OnBeforeMerge(doublet, QitemExisting, QitemImport);

                    // Locational attributes are copied only when the first feature has them and
                    // the second has none, so existing locational data is never overwritten here.
                    if (QitemImport.HasLocationalAttributes() && !QitemExisting.HasLocationalAttributes())
                    {
                        Novapoint.Core.IO.FeatureConverter.CopyHelper.copyLocationalAttributes(QitemImport, QitemExisting, null, null, true, false);
                    }

                    List<int> importSpatialAttrs;
                    // Only MergeAttributes clears the end date and starts a new feature version
                    // before copying; both branches then copy the same selected attributes.
                    if (doublet.ImportAction == DoubletAction.MergeAttributes)
                    {
                        QitemImport.VersionEndDate = null;
                        QitemImport.CreateFeatureVersion(iFeatVrsBeginDate);

                        List<int> attrs = GetSelectedAttributeFromDoublets(QitemImport.FeatureId, false, out importSpatialAttrs);
                        ImportFileTaskAndFeatureToolkit.CopyAttributes(QitemImport, QitemExisting, attrs, importSpatialAttrs);
                    }
                    else
                    {
                        List<int> attrs = GetSelectedAttributeFromDoublets(QitemImport.FeatureId, false, out importSpatialAttrs);
                        ImportFileTaskAndFeatureToolkit.CopyAttributes(QitemImport, QitemExisting, attrs, importSpatialAttrs);

                    }

                    // The after-merge handler runs before the delete, so it still sees both
                    // features.
                    handler?.OnAfterMerge(doublet, QitemExisting, QitemImport);

                    // The feature found through the mapped key is deleted once its data has been
                    // merged.
                    QitemExisting.Delete();
                }
            }


            destinationModel.EndUpdate();
        }

        public static void PostProcessDoublets(OpenFileToolOptions fileOptions)
        {
            PostProcessDoublets(fileOptions.Adapter, fileOptions.DoubletsByType, fileOptions.DestinationModel);
        }

        /// <summary>
        /// Does nothing unless there is an adapter with a doublet check; DoubletCheck.Reset then
        /// runs even when no doublet map was given.
        /// </summary>
        public static void PostProcessDoublets(ImExNovapointFormatAdapterBase adapter, Dictionary<int, DoubletFeatures> doubletsByType, QuadriModel destinationModel)
        {
            if (adapter != null)
            {
                if (adapter.HasDoubletCheck())
                {
                    if (doubletsByType != null)
                    {
                        // The updated features of every type are joined into one list before the
                        // adapter's post-process.
                        List<DoubletFeatures > featuresSpatialRuleList = doubletsByType.Values.ToList();
                        List<QuadriFeatureItem> OngoingFeaturesInRefData = new List<QuadriFeatureItem>();
                        foreach (var item in featuresSpatialRuleList)
                        {
                            OngoingFeaturesInRefData.AddRange(item.GetUpdatedFeatures());
                        }

                        destinationModel.BeginUpdate();
                        // The list is passed by ref, so the adapter may replace it; the change is
                        // wrapped in one model update.
                        adapter.ImportPostProcess(ref OngoingFeaturesInRefData);
                        destinationModel.EndUpdate();
                    }

                    DoubletCheck.Reset();
                }
            }
        }

        /// <summary>
        /// The existing features a DBS import removes: those removed or exported that are selected and not
        /// replaced by a selected new or changed imported feature of the same GUID, and the selected unchanged
        /// ones of feature type 1500007; each once.
        /// </summary>
        public static List<int> GetDbsFeaturesToRemove(Dictionary<int, DoubletFeatures> doubletsByType)
        {
            // Each doublet is checked against the other doublets of its own type group only.
            var removed = new List<int>();
            foreach (DoubletFeatures doublets in doubletsByType.Values)
            {
                foreach (DoubletFeature doublet in doublets.Where(d => d.Selected && d.ExistingFeature != null))
                {
                    // For a Changed candidate the replacement test uses the outer doublet's
                    // ImportAction, not the candidate's, while New candidates count whatever the
                    // action.
                    bool replaced = doublets.Any(d => d.Selected && d.ImportFeature != null
                        && (d.ChangeStatus == ChangeStatusEnum.New
                            || (d.ChangeStatus == ChangeStatusEnum.Changed && doublet.ImportAction == DoubletAction.ReplaceExistingWithImport))
                        && d.ImportFeature.Guid == doublet.ExistingFeature.Guid);
                    if ((doublet.ChangeStatus == ChangeStatusEnum.Removed || doublet.ExistingAction == DoubletAction.ExportExisting) && !replaced)
                    {
                        removed.Add(doublet.ExistingFeature.FeatureId);
                    }
                    // Selected unchanged features of type 1500007 are removed whether or not they
                    // were replaced.
                    if (doublet.ChangeStatus == ChangeStatusEnum.Unchanged && doublet.ExistingFeature.FeatureTypeId == 1500007)
                    {
                        removed.Add(doublet.ExistingFeature.FeatureId);
                    }
                }
            }
            // Distinct drops repeats, for example when one existing feature sits in several
            // doublets or meets both rules.
            return removed.Distinct().ToList();
        }

        /// <summary>
        /// Same steps as PostProcessDoublets, applied to the file options' DbsDoubletsByType map
        /// and destination model.
        /// </summary>
        public static void PostProcessDbsDoublets(OpenFileToolOptions fileOptions)
        {
            ImExNovapointFormatAdapterBase adapter = fileOptions.Adapter;
            if (adapter != null)
            {
                if (adapter.HasDoubletCheck())
                {
                    if (fileOptions.DbsDoubletsByType != null)
                    {
                        List<DoubletChecker.DoubletFeatures> featuresSpatialRuleList = fileOptions.DbsDoubletsByType.Values.ToList();
                        List<QuadriFeatureItem> OngoingFeaturesInRefData = new List<QuadriFeatureItem>();
                        foreach (var item in featuresSpatialRuleList)
                        {
                            OngoingFeaturesInRefData.AddRange(item.GetUpdatedFeatures());
                        }

                        fileOptions.DestinationModel.BeginUpdate();
                        adapter.ImportPostProcess(ref OngoingFeaturesInRefData);
                        fileOptions.DestinationModel.EndUpdate();
                    }

                    DoubletCheck.Reset();
                }
            }
        }
    }
}
