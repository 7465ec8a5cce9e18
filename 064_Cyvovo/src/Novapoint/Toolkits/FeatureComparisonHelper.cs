/*
 * Finds features that share an external identifier and either strips that identifier from them or
 * only logs them, before imported data is accepted. Each public entry point turns a feature set
 * into a list, then calls GetItemsWithExternalIdentifiers to group feature ids under a key built
 * from feature type, namespace and local id. GetFeaturesWithDuplicateIdentifier flattens every
 * group with more than one member into one id list, and DeleteDuplicateIdentifierAttributes acts
 * on those ids. The entry points differ in where the feature set comes from, whether a dialog can
 * refuse the result, and what they write back into the file options.
 */
using Divelements.SandGrid;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    public static class FeatureComparisonHelper
    {
        /// <summary>
        /// Attribute type ids for the path to an external identifier: a metadata struct on the
        /// feature holds an external identifier struct, which in turn holds the namespace and local
        /// id sub-attributes.
        /// </summary>
        private const int MetadataAttributeTypeId = 1900007;
        private const int ExternalIdentifierTypeId = 1900015;
        private const int NameSpaceAttributeTypeId = 1900014;
        private const int LocalIdAttributeTypeId = 1900013;

        public static bool ApproveFeatureComparisonResult(ref OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions, QuadriModel importModel)
        {
            if (!fileOptions.Adapter.FeatureComparison) return true; //If the Adapter doesn't use Feature Comparison, use the incoming data

            // When the import target is the model the query tool is showing, only the current
            // query result (rerun with true) is checked; any other model is checked over its
            // project's complete feature set.
            var compareFeatureSet = importModel == queryOptions.CurrentModel ? queryOptions.RunCurrentQuery(true) : importModel.Project.GetCompleteFeatureSet();
            List<QuadriFeatureItem> featuresToCheck = ImportFileTaskAndFeatureToolkit.FeatureSetToList(compareFeatureSet);

            int featuresWithNoId = 0;
            // featuresWithNoId counts every feature missing any level of the identifier path, so
            // featuresToCheck.Count minus it is the number of features that do carry an
            // identifier.
            Dictionary<string, List<int>> itemsWithExternalIdentifier = GetItemsWithExternalIdentifiers(featuresToCheck, out featuresWithNoId);

            // This flag is only ever raised here, never cleared, so a previous file in the same
            // run can leave it true.
            if (itemsWithExternalIdentifier.Count > 0) fileOptions.AnyImportFeaturesWithExternalId = true;
            List<int> duplicateExternalIds = GetFeaturesWithDuplicateIdentifier(itemsWithExternalIdentifier);
            // The duplicate cleanup is applied to the model before any dialog is shown, so what
            // the user picks later does not change it.
            DeleteDuplicateIdentifierAttributes(featuresToCheck, duplicateExternalIds, compareFeatureSet.Model, fileOptions.Adapter.IsQuadriImport());

            // Set to true whether or not duplicates were found.
            fileOptions.IsExternalIdsApproved = true;

            if (fileOptions.ReaderOptions.ReImportOption.DoShowMergeDialog)
            {
                bool singleModelRead = fileOptions.FilesReadForCurrentExecution.Count == 1;
                // The form gets counts, not features: with 10 features of which 3 lack an
                // identifier and 2 share one, it receives 7, 3 and 2.
                FeatureComparisonForm dlg = new FeatureComparisonForm(featuresToCheck.Count - featuresWithNoId, featuresWithNoId, duplicateExternalIds.Count, fileOptions.Adapter.IsQuadriImport(), singleModelRead, fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod);
                DialogResult act = dlg.ShowDialog();
                if (act == DialogResult.OK)
                {
                    // On OK the user's choice to show this dialog again is kept for the current
                    // run and also stored as a setting under the adapter's format name.
                    fileOptions.ReaderOptions.ReImportOption.DoShowMergeDialog = dlg.DoShowMergeDialog;
                    fileOptions.ReaderOptions.SetShowMergeWindowSetting(dlg.DoShowMergeDialog, fileOptions.Adapter.SupportedFormatName);
                    return true;
                }
                else
                {
                    // Cancelling only reports refusal to the caller; the identifier deletions done
                    // above stay in the model.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the same comparison, flag setting and cleanup as ApproveFeatureComparisonResult but
        /// never opens the dialog, so it returns true on every path.
        /// </summary>
        public static bool ApproveFeatureComparisonResultSilent(ref OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions, QuadriModel importModel)
        {
            if (!fileOptions.Adapter.FeatureComparison) return true; //If the Adapter doesn't use Feature Comparison, use the incoming data

            var compareFeatureSet = importModel == queryOptions.CurrentModel ? queryOptions.RunCurrentQuery(true) : importModel.Project.GetCompleteFeatureSet();
            List<QuadriFeatureItem> featuresToCheck = ImportFileTaskAndFeatureToolkit.FeatureSetToList(compareFeatureSet);

            int featuresWithNoId = 0;
            Dictionary<string, List<int>> itemsWithExternalIdentifier = GetItemsWithExternalIdentifiers(featuresToCheck, out featuresWithNoId);

            if (itemsWithExternalIdentifier.Count > 0) fileOptions.AnyImportFeaturesWithExternalId = true;
            List<int> duplicateExternalIds = GetFeaturesWithDuplicateIdentifier(itemsWithExternalIdentifier);
            DeleteDuplicateIdentifierAttributes(featuresToCheck, duplicateExternalIds, compareFeatureSet.Model, fileOptions.Adapter.IsQuadriImport());

            fileOptions.IsExternalIdsApproved = true;

            return true;
        }

        /// <summary>
        /// Always checks the whole project and passes true as the Quadri-import flag, so duplicate
        /// identifiers are only logged as not unique and never deleted; the result is used as a
        /// pass or fail verdict.
        /// </summary>
        public static bool ApproveExternalIdentifersInModel(QuadriModel importModel)
        {
            QuadriFeatureSet compareFeatureSet = importModel.Project.GetCompleteFeatureSet();
            List<QuadriFeatureItem> featuresToCheck = ImportFileTaskAndFeatureToolkit.FeatureSetToList(compareFeatureSet);

            int featuresWithNoId = 0;
            Dictionary<string, List<int>> itemsWithExternalIdentifier = GetItemsWithExternalIdentifiers(featuresToCheck, out featuresWithNoId);
            List<int> duplicateExternalIds = GetFeaturesWithDuplicateIdentifier(itemsWithExternalIdentifier);
            DeleteDuplicateIdentifierAttributes(featuresToCheck, duplicateExternalIds, compareFeatureSet.Model, true);

            return (!duplicateExternalIds.Any()); // The run is approved if no duplicates are found, hence the !duplicateExternalIds.Any()
        }

        /// <summary>
        /// Walks each feature once and returns a map from composite identifier to the ids of the
        /// features carrying it, in the order they were met; features without a full identifier are
        /// not in the map and are only counted through the out parameter.
        /// </summary>
        internal static Dictionary<string, List<int>> GetItemsWithExternalIdentifiers(List<QuadriFeatureItem> featuresToCheck, out int featuresWithNoId)
        {
            List<QuadriFeatureItem> featuresWithNoIdAtt = new List<QuadriFeatureItem>();
            Dictionary<string, List<int>> itemsWithExternalIdentifier = new Dictionary<string, List<int>>();

            foreach (QuadriFeatureItem item in featuresToCheck)
            {
                if (!item.Attributes.ContainsAttribute(MetadataAttributeTypeId)) //Metadata
                {
                    featuresWithNoIdAtt.Add(item);
                    continue;
                }

                // Get the metadata struct attribute
                QuadriStructAttribute metadataAttribute = item.Attributes.GetAttribute(MetadataAttributeTypeId) as QuadriStructAttribute;
                if (metadataAttribute == null || !metadataAttribute.SubAttributes.ContainsAttribute(ExternalIdentifierTypeId)) //ExternalIdentifier
                {
                    featuresWithNoIdAtt.Add(item);
                    continue;
                }
                
                // Get the ExternalIdentifier struct attribute
                QuadriStructAttribute externalIdAttribute = metadataAttribute.SubAttributes.GetAttribute(ExternalIdentifierTypeId) as QuadriStructAttribute;
                 // Both the namespace and the local id must be present; a feature with only one of
                 // them is counted as having no identifier.
                 if (externalIdAttribute == null || !externalIdAttribute.SubAttributes.ContainsAttribute(NameSpaceAttributeTypeId) || !externalIdAttribute.SubAttributes.ContainsAttribute(LocalIdAttributeTypeId))
                {
                    featuresWithNoIdAtt.Add(item);
                    continue;
                }

                QuadriBaseAttribute localIdAttribute = externalIdAttribute.SubAttributes.GetAttribute(LocalIdAttributeTypeId);
                // A value that is not a string becomes null through the as cast, and string
                // concatenation below treats null as empty.
                string localId = localIdAttribute.GetValue() as string;
                QuadriBaseAttribute nameSpaceAttribute = externalIdAttribute.SubAttributes.GetAttribute(NameSpaceAttributeTypeId);
                string nameSpaceId = nameSpaceAttribute.GetValue() as string;
                // The feature type id is part of the key, so equal namespace and local id on
                // different feature types are not duplicates; type 12, namespace "ns" and local id
                // "7" give the key "12ns7".
                string uniqueFeatureExternalIdentifier = item.FeatureTypeId.ToString() + nameSpaceId + localId;

                if (!itemsWithExternalIdentifier.ContainsKey(uniqueFeatureExternalIdentifier))
                {
                    itemsWithExternalIdentifier.Add(uniqueFeatureExternalIdentifier, new List<int> { item.FeatureId });
                }
                else
                {
                    itemsWithExternalIdentifier[uniqueFeatureExternalIdentifier].Add(item.FeatureId);
                }
            }

            featuresWithNoId = featuresWithNoIdAtt.Count;
            return itemsWithExternalIdentifier;
        }

        /// <summary>
        /// Returns the ids of all members of every group larger than one, including the first
        /// member, so each feature in a clash is treated alike.
        /// </summary>
        private static List<int> GetFeaturesWithDuplicateIdentifier(Dictionary<string, List<int>> itemsWithExternalIdentifier)
        {
            List<int> duplicateExternalIds = new List<int>();
            // Quick check so that nothing is looped over or logged when no key has more than one
            // feature.
            if (itemsWithExternalIdentifier.Keys.Any(identifier => itemsWithExternalIdentifier[identifier].Count > 1))
            {
                //Print the message in the logger with the corresponding Ids.
                foreach (string uniqueIdentifier in itemsWithExternalIdentifier.Keys)
                {
                    string duplicates = string.Empty;
                    if (itemsWithExternalIdentifier[uniqueIdentifier].Count > 1)
                    {
                        //Create the list of id text.
                        for (int i = 0; i < itemsWithExternalIdentifier[uniqueIdentifier].Count; i++)
                        {
                            // A group holding ids 5 and 9 builds the text "5, 9, " and adds both
                            // ids to the result.
                            duplicates += itemsWithExternalIdentifier[uniqueIdentifier][i].ToString() + ", ";
                            duplicateExternalIds.Add(itemsWithExternalIdentifier[uniqueIdentifier][i]);
                        }

                        // One error line is written per duplicated key, listing the key and the
                        // ids that share it.
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.DuplicatedExternalId, uniqueIdentifier, duplicates);
                    }
                }
            }

            return duplicateExternalIds;
        }

        /// <summary>
        /// For every id in the duplicate list, either removes the external identifier from that
        /// feature or only warns, based on isQuadriImport; ids not found in featureList are
        /// skipped.
        /// </summary>
        private static void DeleteDuplicateIdentifierAttributes(List<QuadriFeatureItem> featureList, List<int> featuresWithDuplicateIdentifiers, QuadriModel model, bool isQuadriImport)
        {
            // All attribute changes happen between BeginUpdate and EndUpdate on the model the
            // features came from.
            model.BeginUpdate();

            foreach (int id in featuresWithDuplicateIdentifiers)
            {
                // There should always be a match, assert - since we just got the Id directly from featureList object.
                QuadriFeatureItem featureItem = featureList.Find(qIt => qIt.FeatureId.Equals(id));
                if (featureItem != null)
                {
                    if (featureItem.Attributes.ContainsAttribute(MetadataAttributeTypeId))
                    {
                        // Get the metadata struct attribute
                        QuadriStructAttribute metadataAttribute = featureItem.Attributes.GetAttribute(MetadataAttributeTypeId) as QuadriStructAttribute;
                        if (metadataAttribute != null && metadataAttribute.SubAttributes.ContainsAttribute(ExternalIdentifierTypeId))
                        {
                            // For a non-Quadri import the identifier is deleted; for a Quadri
                            // import it is kept and only a not-unique warning is written.
                            if (!isQuadriImport)
                            {
                                metadataAttribute.SubAttributes.DeleteAttribute(ExternalIdentifierTypeId);
                                // A metadata struct left with no sub-attributes is removed from
                                // the feature as well, rather than kept empty.
                                if (metadataAttribute.SubAttributes.Count == 0)
                                {
                                    featureItem.Attributes.DeleteAttribute(MetadataAttributeTypeId);
                                }

                                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Resources.ExternalIdAttrDeleted, featureItem.FeatureTypeName + " " + featureItem.Name, featureItem.FeatureId);
                            }
                            else
                            {
                                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Resources.ExternalIdAttrNotUnique, featureItem.FeatureTypeName + " " + featureItem.Name, featureItem.FeatureId);
                            }
                        }
                    }
                }
            }

            model.EndUpdate();
        }
    }
}
