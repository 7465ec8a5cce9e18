/*
 * Upgrades a task definition's last result to a new form built from a template. The public
 * UpgradeTask overloads check the task, create a template helper from a temporary serializer over
 * the task's last execution, and pick a template either by name or by matching a design task's
 * type tag against template folder names. They then call the private UpgradeTask, which applies
 * that template or the default one and copies the helper's settings into a fresh serializer. It
 * then finds the old output feature among the last results, builds a replacement feature, copies
 * geometry and reference link, deletes the old feature and rewrites the result queries. Model
 * edits sit inside BeginRecordChanges/EndRecordChanges and BeginUpdate/EndUpdate, so an upgrade
 * that does not reach Upgraded is reverted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.Quadri;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    /// <summary>
    /// Utility to help to migrate Alignment task upgrading according to
    /// our guide line.
    /// </summary>
    internal static class AlignmentTaskMigrationProcessing
    {
        #region Properties

        /// <summary>
        /// Developer diagnostics logger keyed to the declaring type; messages meant for the user go
        /// through the IUserLog fetched inside the private UpgradeTask instead.
        /// </summary>
        private static log4net.ILog Log { get; } = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public methods

        /// <summary>
        /// DO NOT consider to use this static method. This new static method will not initiate
        /// a task instance and it's not depending on product ver. Instead it will look for a
        /// design node and design reference, and upgrade to a new alignment having 
        /// equvilantly result and actual ava in the new ava system.
        /// </summary>
        /// <param name="alignmentTaskDefinition"></param>
        /// <param name="templateName"></param>
        /// <param name="taskProgressMsg"></param>
        /// <returns></returns>
        public static AlignmentTaskMigrationResult UpgradeTask(QuadriTaskDefinition alignmentTaskDefinition, string templateName, string taskProgressMsg)
        {
            // Passes 0 as the feature type id, so when the chosen template has no feature template
            // file the output type becomes 0 and CreateFromSelectedFeatureType throws
            // ArgumentException inside the recorded change block.
            return UpgradeTask(alignmentTaskDefinition, templateName, 0, taskProgressMsg);
        }

        /// <summary>
        /// DO NOT consider to use this static method. This new static method will not initiate
        /// a task instance and it's not depending on product ver. Instead it will look for a
        /// design node and design reference, and upgrade to a new alignment having 
        /// equvilantly result and actual ava in the new ava system.
        /// </summary>
        /// <param name="alignmentTaskDefinition"></param>
        /// <param name="templateName"></param>
        /// <param name="alignmentFeatureTypeId"></param>
        /// <param name="taskProgressMsg"></param>
        /// <returns></returns>
        public static AlignmentTaskMigrationResult UpgradeTask(
            QuadriTaskDefinition alignmentTaskDefinition,
            string templateName,
            int alignmentFeatureTypeId,
            string taskProgressMsg,
            bool doValidate = true,
            bool nonAlignment = false)
        {
            // Each guard returns its own result code before anything in the model is created or
            // changed; the order is null, read-only, then empty template name.
            if (alignmentTaskDefinition == null)
                return AlignmentTaskMigrationResult.AlignmentTaskIsNull;
            if (alignmentTaskDefinition.ReadOnly)
                return AlignmentTaskMigrationResult.AlignmentTaskIsReadOnly;
            if (string.IsNullOrEmpty(templateName))
                return AlignmentTaskMigrationResult.TemplateMissing;

            QuadriModel model = alignmentTaskDefinition.Model;
            // The temporary serializer only exists to build the template helper, which supplies
            // the TemplateManager searched below and later applies the chosen template.
            AlignmentTaskSerializer alignmentTaskSerializerTemporary = new AlignmentTaskSerializer();
            alignmentTaskSerializerTemporary.InitializeTemporary(alignmentTaskDefinition.LastExecution);

            AlignmentTaskUpgradeFromTemplateUtil upgradeFromTemplateUtil = new AlignmentTaskUpgradeFromTemplateUtil(alignmentTaskSerializerTemporary, model);
            TemplateManager templateManager = upgradeFromTemplateUtil.TemplateManager;
            // A null here is not an error: the private UpgradeTask falls back to the default
            // template when no template name matches.
            Template foundTemplate = FindTemplateByName(templateManager, templateName);

            // doValidate and nonAlignment are passed through unchanged, so only this overload can
            // request an upgrade of a result feature without geometry.
            return UpgradeTask(alignmentTaskDefinition, foundTemplate, alignmentFeatureTypeId, upgradeFromTemplateUtil, taskProgressMsg, doValidate, nonAlignment);
        }

        /// <summary>
        /// Selects the template from a design task instead of a name; it passes feature type 0 and
        /// leaves nonAlignment at its false default.
        /// </summary>
        public static AlignmentTaskMigrationResult UpgradeTask(
            QuadriTaskDefinition alignmentTaskDefinition,
            QuadriTaskDefinition designTaskDefinition,
            string taskProgressMsg,
            bool doValidate = true)
        {
            if (alignmentTaskDefinition == null)
                return AlignmentTaskMigrationResult.AlignmentTaskIsNull;
            if (alignmentTaskDefinition.ReadOnly)
                return AlignmentTaskMigrationResult.AlignmentTaskIsReadOnly;
            // A null design task is rejected here, although FindTemplateFromDesignTask itself
            // would carry on with an empty tag.
            if (designTaskDefinition == null)
                return AlignmentTaskMigrationResult.DesignTaskIsNull;

            QuadriModel model = alignmentTaskDefinition.Model;
            AlignmentTaskSerializer alignmentTaskSerializerTemporary = new AlignmentTaskSerializer();
            alignmentTaskSerializerTemporary.InitializeTemporary(alignmentTaskDefinition.LastExecution);

            AlignmentTaskUpgradeFromTemplateUtil upgradeFromTemplateUtil = new AlignmentTaskUpgradeFromTemplateUtil(alignmentTaskSerializerTemporary, model);
            TemplateManager templateManager = upgradeFromTemplateUtil.TemplateManager;
            // The template lookup is by substring of the template's folder name, so the result
            // depends on category and template order.
            Template foundTemplate = FindTemplateFromDesignTask(templateManager, designTaskDefinition);

            return UpgradeTask(alignmentTaskDefinition, foundTemplate, 0, upgradeFromTemplateUtil, taskProgressMsg, doValidate);
        }

        #endregion

        #region Private methods

        private static Template FindTemplateFromDesignTask(TemplateManager templateManager, QuadriTaskDefinition designTaskDefinition)
        {
            // With a null design task the tag stays empty, and an empty tag matches the first
            // template that has a folder name, because Contains("") is true.
            string designTaskTypeTag = string.Empty;
            if (designTaskDefinition != null)
            {
                designTaskTypeTag = designTaskDefinition.TaskTypeTag;
                // Everything from the first "Design" onwards is dropped: "RoadDesign" becomes
                // "Road" and then "road". IndexOf(string) is case-sensitive, so a lower-case
                // "design" is kept, and a tag starting with "Design" becomes empty.
                int indexOfDesign = designTaskTypeTag.IndexOf("Design");
                if (indexOfDesign >= 0)
                    designTaskTypeTag = designTaskTypeTag.Remove(indexOfDesign);
            }

            // The tag and the folder name below are both lower-cased, making the comparison
            // case-insensitive.
            designTaskTypeTag = designTaskTypeTag.ToLower();

            foreach (TemplateCategory category in templateManager.TemplateCategories)
            {
                foreach (Template template in category.Templates)
                {
                    // Templates without a TaskInfoContainer, or whose container data is not a
                    // TaskTemplateInfo, end up with a null dirName and are skipped.
                    TaskInfoContainer taskInfoContainer = template?.DataContainers.OfType<TaskInfoContainer>().FirstOrDefault();
                    TaskTemplateInfo taskInfo = taskInfoContainer?.Data as TaskTemplateInfo;

                    // Path.GetFileName on a directory path yields its last folder, so a template
                    // stored under a folder named "RoadAlignment" gives "roadalignment", which
                    // contains "road" and is returned at once.
                    string dirName = Path.GetFileName(taskInfo?.FileInfo.DirectoryName)?.ToLower();
                    if (dirName != null && dirName.Contains(designTaskTypeTag))
                    {
                        return template;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Exact, case-insensitive name match; the first match in category order wins, and null
        /// means no template has that name.
        /// </summary>
        private static Template FindTemplateByName(TemplateManager templateManager, string templateName)
        {
            string templateNameForCompare = templateName.ToLower();
            foreach (TemplateCategory category in templateManager.TemplateCategories)
            {
                foreach (Template template in category.Templates)
                {
                    if (templateNameForCompare == template.Name.ToLower())
                    {
                        return template;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the previous output feature type id from a serializer over the last execution,
        /// then searches without collecting the other result features.
        /// </summary>
        internal static QuadriFeatureItem FindAlignmentFeatureFromPreviousVersion(QuadriTaskDefinition alignmentTaskDefinition)
        {
            if (alignmentTaskDefinition == null)
                return null;

            AlignmentTaskSerializer alignmentSerializer = new AlignmentTaskSerializer();
            alignmentSerializer.Initialize(alignmentTaskDefinition.LastExecution);
            int outFeatureTypeId = alignmentSerializer.OutputFeatureTypeId;

            return FindAlignmentFeatureFromPreviousVersion(alignmentTaskDefinition, outFeatureTypeId, null);
        }

        /// <summary>
        /// Runs the last execution's result query and picks the old output feature. Null is
        /// returned, with an error logged, when there is no query or no result. With several
        /// results it returns the first one whose type id matches, adding every result to
        /// resultObjects. Example: results of types 10, 20 and 20 with featureTypeId 20 return the
        /// second item, and all three are collected. No match gives null with only a debug message.
        /// </summary>
        internal static QuadriFeatureItem FindAlignmentFeatureFromPreviousVersion(QuadriTaskDefinition taskDefinition, int featureTypeId, ResultObjects resultObjects)
        {
            QuadriModel model = taskDefinition.Model;
            if (taskDefinition.LastExecution.ResultQuery == null)
            {
                Log.Error($"FindAlignmentFeatureFromPreviousVersion: No result query found on task '{taskDefinition}'");
                return null;
            }

            QuadriFeatureSet resultFeaturesSet = model.RunQuery(taskDefinition.LastExecution.ResultQuery) as QuadriFeatureSet;
            if (resultFeaturesSet == null || resultFeaturesSet.Count == 0)
            {
                Log.Error($"FindAlignmentFeatureFromPreviousVersion: No result features found on task '{taskDefinition}'");
                return null;
            }

            // A single result is returned without checking its feature type id.
            if (resultFeaturesSet.Count == 1)
            {
                QuadriFeatureItem feature = resultFeaturesSet.GetItem(0);
                resultObjects?.FeatureResult.Add(feature);

                return feature;
            }

            QuadriFeatureItem alignmentFeature = null;
            for (int i = 0; i < resultFeaturesSet.Count; i++)
            {
                QuadriFeatureItem resultFeature = resultFeaturesSet.GetItem(i);
                resultObjects?.FeatureResult.Add(resultFeature);

                if (resultFeature.FeatureTypeId == featureTypeId && alignmentFeature == null)
                {
                    alignmentFeature = resultFeature;
                }
            }

            if (alignmentFeature == null)
            {
                Log.Debug($"FindAlignmentFeatureFromPreviousVersion: None of the {resultFeaturesSet.Count} result features of task " +
                    $"'{taskDefinition}' is of type {featureTypeId}.");
            }
            return alignmentFeature;
        }

        /// <summary>
        /// Does the actual migration and returns a status that the caller can turn into text with
        /// GetStatusMessage. Paths that get past template application end at
        /// FinishUpgradingFeature, which reports whether the task counts as upgraded.
        /// </summary>
        private static AlignmentTaskMigrationResult UpgradeTask(QuadriTaskDefinition alignmentTaskDefinition, Template alignmentTemplate, int alignmentFeatureTypeId, AlignmentTaskUpgradeFromTemplateUtil upgradeFromTemplateUtil, string taskProgressMsg, bool doValidate = true, bool nonAlignment = false)
        {
            if (alignmentTaskDefinition == null)
                return AlignmentTaskMigrationResult.AlignmentTaskIsNull;
            if (alignmentTaskDefinition.ReadOnly)
                return AlignmentTaskMigrationResult.AlignmentTaskIsReadOnly;

            // A template found by the caller is applied; otherwise the helper's default template
            // is used. Either failure returns before any model change or notification.
            if (alignmentTemplate != null)
            {
                if (!upgradeFromTemplateUtil.ApplyFromTemplate(alignmentTemplate))
                    return AlignmentTaskMigrationResult.ApplyFromTemplateFailed;
            }
            else if (!upgradeFromTemplateUtil.ApplyFromDefaultTemplate())
            {
                return AlignmentTaskMigrationResult.ApplyFromDefaultTemplateFailed;
            }

            // User-facing log used for the invalid-feature and missing-geometry messages, separate
            // from the diagnostic Log.
            IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            string conversionFileToGetInput = upgradeFromTemplateUtil.ConversionFileToGetInput;
            string conversionFileToMakeResult = upgradeFromTemplateUtil.ConversionFileToMakeResult;
            AlignmentTaskSerializer.CreationModes creationMode = upgradeFromTemplateUtil.CreationMode;
            string featureTemplateFile = upgradeFromTemplateUtil.FeatureTemplateFile;
            // A non-empty feature template file makes the helper's OutFeatureTypeID the output
            // type; otherwise the caller's id is used. For example, an empty file with caller id 0
            // yields 0.
            bool featureTemplateFileIsNotInvalid = (!string.IsNullOrEmpty(featureTemplateFile));
            int outFeatureTypeID = featureTemplateFileIsNotInvalid ? upgradeFromTemplateUtil.OutFeatureTypeID : alignmentFeatureTypeId;
            string phase = upgradeFromTemplateUtil.Phase;
            string quadriXmlTemplateFile = upgradeFromTemplateUtil.QuadriXmlTemplateFile;

            // A fresh serializer over the same last execution receives the helper's conversion
            // files, creation mode, phase and output type. The values are then read back from its
            // properties below.
            AlignmentTaskSerializer localSerializer = new AlignmentTaskSerializer();
            localSerializer.Initialize(alignmentTaskDefinition.LastExecution);
            localSerializer.ApplyConversionFileToGetInput(conversionFileToGetInput);
            localSerializer.ApplyConversionFileToMakeResult(conversionFileToMakeResult);
            localSerializer.CreationMode = creationMode;
            localSerializer.Phase = phase;
            localSerializer.OutputFeatureTypeId = outFeatureTypeID;

            // Get the serialized in putting values
            var networkFeaturesToBeCopied = localSerializer.NetworkFeaturesToBeCopied;
            // The old feature is looked up by the type id read back from the serializer, not by
            // the local outFeatureTypeID.
            int toOutFeatureTypeID = localSerializer.OutputFeatureTypeId;
            string toQuadriXmlTemplateFile = localSerializer.QuadriXmlTemplateFile;
            string toConversionFileToGetInput = localSerializer.ConversionFileToGetInput;
            string toConversionFileToMakeResult = localSerializer.ConversionFileToMakeResult;
            AlignmentTaskSerializer.CreationModes toCreationMode = localSerializer.CreationMode;
            string toPhase = localSerializer.Phase;
            // End - Get the serialized in putting values

            ResultObjects resultObjects = new ResultObjects();
            // resultObjects collects every old result feature here. The remaining old results
            // therefore end up in the new result query together with the newly created features.
            QuadriFeatureItem alignmentFeatureToReplace = FindAlignmentFeatureFromPreviousVersion(alignmentTaskDefinition, toOutFeatureTypeID, resultObjects);

            AlignmentTaskMigrationResult status = AlignmentTaskMigrationResult.Undefined;
            bool isUpgraded = false;

            if (alignmentFeatureToReplace != null)
            {
                // An old feature without spatial attributes is accepted only when nonAlignment is
                // set; the geometry copy further down is then skipped.
                if ((alignmentFeatureToReplace.SpatialAttributes != null && alignmentFeatureToReplace.SpatialAttributes.Count > 0) || nonAlignment)
                {
                    // ValidateFeature must return 0 to count as valid; with doValidate false the
                    // feature is accepted unchecked.
                    bool isValid = doValidate ? alignmentFeatureToReplace.ValidateFeature() == 0 : true;
                    if (isValid)
                    {
                        QuadriModel modelOut = alignmentTaskDefinition.Model;

                        // Record changes encloses the update. The revert flag passed to
                        // EndRecordChanges rolls everything back unless status is Upgraded,
                        // including when an exception escapes.
                        modelOut.BeginRecordChanges();

                        try
                        {
                            modelOut.BeginUpdate();

                            try
                            {
                                // Without a feature template file the replacement is a bare
                                // feature of outFeatureTypeID; with one, it comes from importing
                                // that file.
                                bool resultFeatureIsCreated = featureTemplateFileIsNotInvalid
                                    ? CreateResultFromTemplate(resultObjects, modelOut, featureTemplateFile, outFeatureTypeID)
                                    : CreateFromSelectedFeatureType(resultObjects, modelOut, outFeatureTypeID);
                                if (!resultFeatureIsCreated)
                                {
                                    Log.Debug($"Upgrade Alignment Failed at CreateResultFromTemplate()");
                                    status = AlignmentTaskMigrationResult.CreateResultFailed;
                                    // The goto leaves through both finally blocks, so EndUpdate
                                    // runs and changes are reverted because status is
                                    // CreateResultFailed.
                                    goto FinishUpgradingFeature;
                                }

                                // Set same name as old feature
                                resultObjects.LineFeature.Name = alignmentTaskDefinition.Name;

                                // Copy geometry
                                if (alignmentFeatureToReplace.SpatialAttributes != null && alignmentFeatureToReplace.SpatialAttributes.Count > 0)
                                {
                                    // CopyCurveAndNetwork works on resultObjects.LineFeature,
                                    // which the creation step above must already have set.
                                    if (!CopyCurveAndNetwork(alignmentFeatureToReplace, resultObjects, networkFeaturesToBeCopied))
                                        status = AlignmentTaskMigrationResult.CopyCurveAndNetworkFailed;
                                }

                                // The old feature is removed from the collected results before
                                // deletion, so the instance query built below does not refer to a
                                // deleted feature.
                                resultObjects.FeatureResult.Remove(alignmentFeatureToReplace);
                                alignmentFeatureToReplace.Delete();

                                // Upgrade task version
                                TaskMigrationHelper.UpgradeTaskVersion(alignmentTaskDefinition);

                                // The task version is upgraded before the result queries are
                                // replaced on the task's last execution.
                                QuadriTaskExecution lastExec = alignmentTaskDefinition.LastExecution;
                                // The new result query covers every collected feature: the other
                                // old results, the created features and any copied network
                                // features.
                                lastExec.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(resultObjects.FeatureResult);

                                // Set Result Feature on new LastExecution
                                lastExec.NetElementResultQuery = resultObjects.NetElementResult.Count == 0
                                    ? null
                                    : QuadriNetElementQuery.CreateInstanceQuery(resultObjects.NetElementResult);

                                // Upgrade task successfull !
                                status = AlignmentTaskMigrationResult.Upgraded;
                                // Jumps past the else branches to the notification; the finally
                                // blocks still run, and the changes are kept because status is
                                // Upgraded.
                                goto FinishUpgradingFeature;
                            }
                            finally
                            {
                                modelOut.EndUpdate();
                            }
                        }
                        finally
                        {
                            // isUpgraded is set in the finally block so that an exception, which
                            // leaves status at Undefined or an earlier failure, still produces a
                            // revert.
                            isUpgraded = (status == AlignmentTaskMigrationResult.Upgraded);

                            modelOut.EndRecordChanges(revert: !isUpgraded);
                        }
                    }
                    else
                    {
                        // Feature was NOT VALID!
                        isUpgraded = false;
                        // No model change has been started on this path, so no revert is needed;
                        // the failure is reported as CreateResultFailed.
                        status = AlignmentTaskMigrationResult.CreateResultFailed;
                        logger.ErrorFormat(Resources.AlignmentTask_UpgradeFail_InvalidFeature, alignmentTaskDefinition.Name);
                    }
                }
                else
                {
                    // Missing spatial
                    status = AlignmentTaskMigrationResult.AlignmentSpatialMissing;
                    // Reached only when the old feature has no spatial attributes and nonAlignment
                    // is false.
                    Log.Debug($"Upgrade Alignment feature has missing a spatial");
                    logger.ErrorFormat(Resources.AlignmentTask_UpgradeFail_MissingSpatial, alignmentTaskDefinition.Name);
                }
            }
            else
            {
                // With no old output feature found, the only change is the task version upgrade,
                // still recorded so it can be reverted; this counts as Upgraded.
                QuadriModel modelOut = alignmentTaskDefinition.Model;

                modelOut.BeginRecordChanges();

                try
                {
                    modelOut.BeginUpdate();

                    TaskMigrationHelper.UpgradeTaskVersion(alignmentTaskDefinition);
                    status = AlignmentTaskMigrationResult.Upgraded;
                    modelOut.EndUpdate();
                }
                finally
                {
                    // As above, an exception from UpgradeTaskVersion leaves status Undefined and
                    // reverts the recorded change.
                    isUpgraded = (status == AlignmentTaskMigrationResult.Upgraded);

                    modelOut.EndRecordChanges(revert: !isUpgraded);
                }
            }

// All branches and both gotos meet here, so the task's upgrade status is reported once with the
// final isUpgraded flag.
FinishUpgradingFeature:

            TaskMigrationHelper.NotifyUpgradeTaskStatus(alignmentTaskDefinition, isUpgraded, taskProgressMsg);

            return status;
        }

        #region Line spatial

        /// <summary>
        /// Creates one empty feature of the given type and makes it the line feature. It returns
        /// true or throws; a type id of 0 is rejected.
        /// </summary>
        private static bool CreateFromSelectedFeatureType(ResultObjects resultObjects, QuadriModel model, int featureTypeId)
        {
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));
            if (model == null) throw new ArgumentNullException(nameof(model));
            if (featureTypeId == 0) throw new ArgumentException("No Feature Type set for the Line Feature in AlignmentTool", nameof(featureTypeId));

            QuadriFeatureSet feat_set = model.Project.GetEmptyFeatureSet();
            QuadriFeatureItem lineFeature = feat_set.CreateNewFeature(featureTypeId, false);
            // VersionStartDate is filled with today's date only when the new feature has none.
            if(lineFeature.VersionStartDate == null)
                lineFeature.VersionStartDate = DateTime.Today;

            resultObjects.FeatureResult.Add(lineFeature);
            resultObjects.LineFeature = lineFeature;

            return true;
        }

        /// <summary>
        /// Imports the feature template file into the project and collects what it created. It
        /// returns false when the file is missing, when nothing is created, when no feature has the
        /// main type, or on XmlImportException. It opens its own BeginUpdate/EndUpdate pair, nested
        /// inside the caller's.
        /// </summary>
        private static bool CreateResultFromTemplate(ResultObjects resultObjects, QuadriModel model, string featureTemplateFile, int outFeatureTypeID)
        {
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));

            string fileName = featureTemplateFile;
            int mainFtId = outFeatureTypeID;

            // A blank or missing file is logged and rejected before the import, so the model is
            // not touched.
            if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
            {
                Log.Error($"No feature template file found (fileName:'{fileName}']");
                return false;
            }

            model.BeginUpdate();
            try
            {
                Dictionary<int, int> ftMap = null;
                Dictionary<int, int> netMap = null;
                // The importer fills both maps; their values are the ids of the created features
                // and net elements in the project.
                bool imported = XmlImporter.ImportProject(model.Project.ProjectPtr, fileName, ref netMap, ref ftMap);

                if (imported)
                {
                    // A successful import that created no features is still treated as a failure.
                    if (ftMap.Count == 0)
                    {
                        Log.Error($"No features created when importing the QuadriXML '{fileName}'");
                        return false;
                    }

                    foreach (int createdFtId in ftMap.Values)
                    {
                        // Every created feature is added to the results, not only the main one,
                        // and gets today's date when it has no VersionStartDate.
                        QuadriFeatureItem resultFeature = model.Project.GetFeatureItemFromId(createdFtId);
                        if (resultFeature.VersionStartDate == null)
                            resultFeature.VersionStartDate = DateTime.Today;

                        resultObjects.FeatureResult.Add(resultFeature);
                    }

                    var lineFeature = resultObjects.FeatureResult.FirstOrDefault(f => f.FeatureTypeId == mainFtId);
                    // Failing to find a feature with the main type id means there is no line
                    // feature for the later geometry copy.
                    if (lineFeature == null)
                    {
                        Log.Error($"No feature of type {mainFtId} was created from the QuadriXML '{fileName}'");
                        return false;
                    }
                    resultObjects.LineFeature = lineFeature;

                    if (netMap.Count > 0)
                    {
                        // Builds an instance query from the model id and the imported net element
                        // ids, then loads those elements as net element results.
                        var netQueryRes = QuadriNetElementQuery.CreateInstanceQuery(model.ModelId, netMap.Values);//netquery res
                        var netElementSet = model.Project.GetNetElements(netQueryRes, false);
                        for (int i = 0; i < netElementSet.Count; i++)
                        {
                            var netElem = netElementSet.GetItem(i);
                            resultObjects.NetElementResult.Add(netElem);
                        }
                    }
                }
                // True here means the import succeeded and passed the checks above; false means
                // the importer itself reported failure.
                return imported;
            }
            catch (XmlImportException ex)
            {
                Log.Error($"Exception occured when creating feature from QuadriXml in Alignment Template [Filename: {fileName}]", ex);
                return false;
            }
            finally
            {
                model.EndUpdate();
            }
        }

        /// <summary>
        /// Copies the old feature's geometry onto the new line feature and gives it a reference
        /// link. A 3D design curve is copied as is. If the line feature is a reference alignment,
        /// the old reference link is duplicated or a new one created. Any other first geometry is
        /// converted to a design curve and a reference link is created. It returns false only when
        /// locating or converting fails.
        /// </summary>
        private static bool CopyCurveAndNetwork(QuadriFeatureItem srcFeature, ResultObjects resultObjects, HashSet<int> networkFeaturesToBeCopied)
        {
            if (srcFeature == null) throw new ArgumentNullException(nameof(srcFeature));
            if (resultObjects == null) throw new ArgumentNullException(nameof(resultObjects));

            QuadriSpatialAttributeSet attrSetSrc = srcFeature.SpatialAttributes;
            QuadriSpatialAttributeSet attrSetDst = resultObjects.LineFeature.SpatialAttributes;

            // A source without geometry is not a failure; nothing is copied.
            if (attrSetSrc.Count == 0)
            {
                Log.Debug("Source has no geometry" );
                return true;
            }

            // Only the first spatial attribute decides which path is taken.
            QuadriBaseSpatialAttribute attr = attrSetSrc.GetAttributeAt(0);
            if (attr is QuadriDesignCurve3DAttribute)
            {
                // The whole source attribute set is copied to the destination, not only its first
                // attribute.
                attrSetDst.CreateFromSpatialAttribute(attrSetSrc);

                // Geometry is copied even for a non-reference-alignment line feature; only the
                // network step is skipped.
                if(!QuadriAlignment.IsReferenceAlignmentFeature(resultObjects.LineFeature))
                {
                    Log.Debug($"CopyCurveAndNetwork: LineFeature '{resultObjects.LineFeature}' [{resultObjects.LineFeature?.FeatureType}]" +
                        $" is no reference alignment feature. No network copied or created.");
                    return true;
                }

                QuadriRefLink refLink = GetRefLinkFromAlignment(srcFeature);
                if (refLink != null)
                {
                    // Get a copy of the old AVA stationing on a copied net element
                    QuadriModel model = srcFeature.Model;
                    QuadriNetElementSet netSet = model.Project.GetEmptyNetElementSet();
                    // The old reference link is copied into a new net element set, so the new
                    // feature gets its own link and the old one stays untouched until the old
                    // feature is deleted.
                    QuadriRefLink refLinkCopy = (QuadriRefLink)netSet.CopyFrom(refLink);

                    // Locates the line feature along the full copied link, from 0.0 to 1.0, in
                    // start-to-end direction.
                    if (!SetLocation(resultObjects.LineFeature, refLinkCopy, 0.0, 1.0))
                    {
                        Log.Error($"CopyCurveAndNetwork: SetLocation failed for feature '{resultObjects.LineFeature}'");
                        return false;
                    }

                    resultObjects.NetElementResult.Add(refLinkCopy);

                    // Only features on the old link whose type id is in networkFeaturesToBeCopied
                    // are duplicated; a null or empty set copies none.
                    if (networkFeaturesToBeCopied != null && networkFeaturesToBeCopied.Count>0)
                    {
                        // create a copy of all features on the refLink, based on
                        QuadriFeatureSet featureSet = model.Project.GetEmptyFeatureSet();
                        QuadriFeatureSet featureNetSet = refLink.GetAllFeatures();
                        for (int i = 0; i < featureNetSet.Count; i++)
                        {
                            QuadriFeatureItem feature = featureNetSet.GetItem(i);
                            if (networkFeaturesToBeCopied.Contains(feature.FeatureTypeId))
                            {
                                // Copy the feature and replace elementId with that of the copied net element on the out feature
                                QuadriFeatureItem newFeature = featureSet.CreateFeatureCopy(feature, true);
                                // The copy's locational attributes are switched from the old link
                                // to its copy, so the copied features lie on the new network.
                                var numReplaced = newFeature.ReplaceNetElementInLocationalAttributes(refLink, refLinkCopy);
                                resultObjects.FeatureResult.Add(newFeature);
                            }
                        }
                    }
                }
                else
                {
                    // Without an existing link, one is created or updated from the line feature; a
                    // null alignment adds no net element result.
                    QuadriAlignment alignment = QuadriAlignment.CreateNewOrUpdateRefLinkNoTask(resultObjects.LineFeature);
                    if (alignment != null)
                    {
                        resultObjects.NetElementResult.Add(alignment.RefLink);
                    }
                }
            }
            else
            {
                // Create a design curve and a refLink that continueously matches that specific design curve
                QuadriFeatureTypeItem resultFeatureType = resultObjects.LineFeature.FeatureType;
                QuadriSpatialAttributeTypeSet ftAttrSetDst = resultFeatureType.SpatialAttributeTypes;
                // Converts the source curve into a design curve using the result feature type's
                // spatial attribute types; failure aborts the copy.
                if (!attrSetDst.CreateDesignCurveFromCurve(attrSetSrc, ftAttrSetDst))
                {
                    Log.Error($"CopyCurveAndNetwork: CreateDesignCurveFromCurve failed. [src:'{srcFeature}', dst:'{resultObjects.LineFeature}']");
                    return false;
                }

                QuadriAlignment alignment = QuadriAlignment.CreateNewOrUpdateRefLinkNoTask(resultObjects.LineFeature);
                if (alignment != null)
                {
                    resultObjects.NetElementResult.Add(alignment.RefLink);
                }
            }

            return true;
        }

        /// <summary>
        /// Scans the locational attributes for list extent attributes and returns the reference
        /// link of the first list whose first entry is a line extent with a link. Other attribute
        /// kinds are skipped, and null means none was found.
        /// </summary>
        private static QuadriRefLink GetRefLinkFromAlignment(QuadriFeatureItem alignment)
        {
            QuadriLocationalAttributeSet attrSet = alignment.LocationalAttributes;
            if (attrSet.Count == 0)
                return null;

            for (int i = 0; i < attrSet.Count; i++)
            {
                QuadriListExtentAttribute listExtentAttribute = attrSet.GetLocationalAttributeAt(i) as QuadriListExtentAttribute;
                QuadriLocationalAttributeList list = listExtentAttribute?.List;
                if (list != null && list.Count > 0)
                {
                    QuadriLineExtentAttribute lineExtentAttribute = list.GetLocationalAttributeAt(0) as QuadriLineExtentAttribute;
                    QuadriRefLink refLink = lineExtentAttribute?.RefLink;
                    if (refLink != null)
                    {
                        return refLink;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Both positions must lie in [0..1], otherwise ArgumentOutOfRangeException is thrown.
        /// False means CreateLineExtent could not provide a line extent for the feature type.
        /// </summary>
        private static bool SetLocation(QuadriFeatureItem featureItem, QuadriRefLink refLink, double start, double end)
        {
            if (featureItem == null)
                throw new ArgumentNullException(nameof(featureItem));

            if (refLink == null)
                throw new ArgumentNullException(nameof(refLink));

            if (start < 0.0 || start > 1.0)
                throw new ArgumentOutOfRangeException(nameof(start), start, $"Must be in the range [0..1]");

            if (end <0.0 || end > 1.0)
                throw new ArgumentOutOfRangeException(nameof(end), end, $"Must be in the range [0..1]");

            QuadriLocationalAttributeSet locAttributes = featureItem.LocationalAttributes;
            QuadriLocationalAttributeTypeSet locAttrTypes = featureItem.FeatureType.LocationalAttributeTypes;

            // The new extent is filled in after creation, so a null return leaves the feature's
            // locational attributes as CreateLineExtent left them.
            QuadriLineExtentAttribute lineExtAttr = CreateLineExtent(locAttributes, locAttrTypes);
            if (lineExtAttr == null)
                return false;

            lineExtAttr.RefLink = refLink;
            lineExtAttr.Start = start;
            lineExtAttr.End = end;
            lineExtAttr.Direction = QuadriDirection.Start2End;
            return true;
        }

        /// <summary>
        /// The first locational attribute type whose extent kind is Line or List decides the
        /// result; types of any other kind are passed over.
        /// </summary>
        private static QuadriLineExtentAttribute CreateLineExtent(QuadriLocationalAttributeSet locAttributes, QuadriLocationalAttributeTypeSet locAttrTypes)
        {
            for (int i = 0; i < locAttrTypes.Count; i++)
            {
                QuadriLocationalAttributeType locAttrType = locAttrTypes[i];
                QuadriExtentType extentType = locAttrType.ExtentType;

                switch (extentType)
                {
                    // A Line type yields a new extent only if the feature does not have one yet;
                    // an existing one gives null rather than being reused.
                    case QuadriExtentType.Line:
                        // Create the LineExtent if not already instantiated
                        if (!locAttributes.ContainsLocationalAttribute(locAttrType.Id))
                        {
                            return locAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriLineExtentAttribute;
                        }

                        return null;

                    case QuadriExtentType.List:
                        QuadriLocationalAttributeTypeSet subLocAttrTypes = locAttrType.SubLocationalAttributeTypes;
                        // A List type is usable only when its first sub-type is a Line extent.
                        if (subLocAttrTypes.Count == 0 || QuadriExtentType.Line != subLocAttrTypes[0].ExtentType)
                        {
                            return null;
                        }

                        // the first sublocational attribute maps onto the list.
                        QuadriListExtentAttribute listAttr = locAttributes.ContainsLocationalAttribute(locAttrType.Id) ?
                            locAttributes.GetLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute :
                            locAttributes.CreateNewLocationalAttribute(locAttrType.Id) as QuadriListExtentAttribute;

                        // The list attribute is reused if present or created otherwise, and a new
                        // line extent is appended to its list.
                        return listAttr?.List.CreateNewLocationalAttribute() as QuadriLineExtentAttribute;
                }
            }

            // Reached when no Line or List type exists, in which case SetLocation reports failure.
            return null;
        }
        #endregion

        #region Others

        /// <summary>
        /// Converts the status with whatever TypeConverter is registered for the enum; the default
        /// enum converter returns the member name.
        /// </summary>
        public static string GetStatusMessage(AlignmentTaskMigrationResult status)
        {
            TypeConverter convert = TypeDescriptor.GetConverter(typeof(AlignmentTaskMigrationResult));
            return convert.ConvertToString(status);
        }

        #endregion Others

        #endregion
    }
}
