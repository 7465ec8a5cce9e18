/*
 * Converts the results of alignment-design tasks into features of another feature type. It first
 * finds which such tasks qualify. Then it loads a template task to learn which feature types are
 * possible targets. It copies each source task's result features, with their spatial data and
 * their attributes matched by type Id, into new features of the chosen type. Finally it swaps a
 * task's stored result for the new features. ConvertFeatures wraps its copying in
 * destModel.BeginUpdate/EndUpdate. Each tuple it returns holds a converted QuadriFeatureSet, the
 * kind of set that UpdateTaskResults takes to delete the old result features and net elements and
 * point the task's result query at the new ones.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Application;
using System.Reflection;
using System.IO;
using Cyvovo.Novapoint.Core.IO;
using static Cyvovo.Core.Templates.TemplateManager;
using System;
using Cyvovo.Novapoint.Properties;
using log4net;
using TaskTemplateInfo = Cyvovo.Beldalio.Core.TaskTemplateInfo;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// A static helper with no instance state; every member is static, and the two public string
    /// fields are its only shared data.
    /// </summary>
    internal class NonAlignmentConverter
    {
        public static string TemplateName = "Other Line";
        /// <summary>
        /// Substring matched against template relative names in GetNonAlignmentTaskTemplateInfo;
        /// the field is public and writable, so assigning it changes which templates are found.
        /// </summary>
        public static string RelativeName = "OtherLine";

        /// <summary>
        /// Lists the TaskTypeID of every task definition in the model's task index tagged
        /// "AlignmentDesign", in index order. It does not check read-only state or results, keeps
        /// duplicates, and returns an empty list when none match.
        /// </summary>
        public static List<int> GetAlignmentTaskTypeIds(QuadriModel activeModel)
        {
            var taskDefs = activeModel.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>()
                    .Where(taskDef => taskDef.TaskTypeTag == "AlignmentDesign").ToList();
            List<int> alignmentTaskTypeIds = new List<int>();
            foreach (var taskDef in taskDefs)
            {
                alignmentTaskTypeIds.Add(taskDef.TaskTypeID);
            }
            return alignmentTaskTypeIds;
        }

        /// <summary>
        /// A narrower form of GetAlignmentTaskTypeIds. A task qualifies only if it is writable, has
        /// a result, has a last execution with a result, its result query yields a non-empty
        /// feature set, and the first feature's line locational attribute has a ref link whose
        /// feature count is exactly one.
        /// </summary>
        public static List<int> GetConvertiableAlignmentTaskTypeIds(QuadriModel activeModel)
        {
            var taskDefs = activeModel.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>()
                    .Where(taskDef => taskDef.TaskTypeTag == "AlignmentDesign").ToList();
            List<int> alignmentTaskTypeIds = new List<int>();
            foreach (var taskDef in taskDefs)
            {
                // LastExecution is tested for null before its HasResult is read, so short-circuit
                // evaluation avoids dereferencing a missing execution.
                if (!taskDef.ReadOnly && taskDef.HasResult && taskDef.LastExecution != null && taskDef.LastExecution.HasResult)
                {
                    var resultObjs = GetResultObjects(taskDef);
                    // When the query result is not a QuadriFeatureSet, the as-cast gives null and
                    // the task is skipped.
                    var resultFeatures = (resultObjs as QuadriFeatureSet);
                    if (resultFeatures != null && resultFeatures.Count > 0)
                    {
                        // Only the first result feature is inspected; any further features do not
                        // affect the decision.
                        var resultFeature = resultFeatures.GetItem(0);
                        var refLink = FindRefLink(resultFeature);
                        if (refLink != null)
                        {
                            var features = refLink.GetAllFeatures();
                            // A ref link that carries more features, for example two, keeps the
                            // task out of the list, as does one with zero.
                            if (features.Count == 1)
                            {
                                alignmentTaskTypeIds.Add(taskDef.TaskTypeID);
                            }
                        }
                    }
                }
            }
            return alignmentTaskTypeIds;
        }

        /// <summary>
        /// Find a refLink on a alignmentFeature
        /// </summary>
        /// <param name="alignmentFeature"></param>
        /// <returns></returns>
        private static QuadriRefLink FindRefLink(QuadriFeatureItem alignmentFeature)
        {
            // Walks this attribute and its sub locational attributes and returns the ref link of
            // the first one whose extent type is Line. Later line attributes are ignored, and null
            // is returned when there is none.
            var locationalAttributes = alignmentFeature.LocationalAttributes.GetThisAndSubLocationalAttributes();
            foreach (var locationalAttribute in locationalAttributes)
            {
                if (locationalAttribute.LocationalAttributeType.ExtentType == QuadriExtentType.Line)
                {
                    // Relies on a Line extent type meaning the object is a
                    // QuadriLineExtentAttribute; if it were not, the as-cast would give null and
                    // reading RefLink would throw.
                    var lineExtendedAttribute = (locationalAttribute as QuadriLineExtentAttribute);
                    return lineExtendedAttribute.RefLink;
                }
            }
            return null;
        }

        public static List<int> GetConvertibleFeatureTypeIds(QuadriModel model)
        {
            // The first template whose relative name contains RelativeName is used; if none
            // matches, no feature type is offered (the empty list below).
            IEnumerable<TemplateItemInfoBase> nonAlignmentTemplateInfo = GetNonAlignmentTaskTemplateInfo();
            var info = nonAlignmentTemplateInfo.FirstOrDefault();
            var models = model.Project.FeatureCatalogue.AllStandards;
            // Builds a template category from the matched template infos, resolved against every
            // standard in the project's feature catalogue.
            var category = TemplateManager.CreateCategoryFromInfo(nonAlignmentTemplateInfo, models);
            var template = category.Templates.FirstOrDefault();
            if (template != null)
            {
                // Only the first data container of the first template is read, and it must carry a
                // TaskTemplateInfo; otherwise the method falls through to the empty list.
                var container = template.DataContainers.FirstOrDefault();
                if (container != null)
                {
                    var taskTemplateInfo = container.Data as TaskTemplateInfo;
                    if (taskTemplateInfo != null)
                    {
                        // Reads the task definition from the template's file; a missing file or a
                        // file with no top-level definition yields null and an empty result.
                        var task = GetTaskFromFile(taskTemplateInfo.FileInfo);
                        if (task != null)
                        {
                            // The template file's own directory is handed to the serializer as its
                            // base directory, so paths in the template are resolved next to the
                            // file.
                            var baseDirInfo = taskTemplateInfo.FileInfo.Directory;
                            var taskSerializer = new AlignmentTaskSerializer();
                            taskSerializer.InitializeWithTemplate(task, baseDirInfo.FullName);
                            // The serializer's list is returned as it is, with no filtering or
                            // copying here.
                            var possibleFeatureTypeIds = taskSerializer.PossibleFeatureTypeIds;
                            return possibleFeatureTypeIds;
                        }
                    }
                }
            }

            return new List<int>();
        }

        /// <summary>
        /// Get template info for "non alignment tasks"
        /// </summary>
        /// <returns></returns>
        internal static IEnumerable<TemplateItemInfoBase> GetNonAlignmentTaskTemplateInfo()
        {
            // Where is lazy, so the filter runs each time the sequence is enumerated;
            // GetConvertibleFeatureTypeIds enumerates it more than once. string.Contains is
            // case-sensitive, so a relative name containing "OtherLine" matches while one
            // containing "otherline" does not.
            IEnumerable<TemplateItemInfoBase> taskInfos = NovapointConfiguration.GetTaskTemplateInfos("AlignmentDesign");
            var taskInfos1 = taskInfos.Where(templateInfo => templateInfo.RelativeName.Contains(RelativeName));
            return taskInfos1;
        }

        /// <summary>
        ///  Deserialize task from a task template file (*.tasks).
        ///  Returns null if file does not exists or it cannnot proceed.
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private static QuadriTaskDefinition GetTaskFromFile(FileInfo fileInfo)
        {
            // Opens the task tree with read-write access and returns the first direct sub task of
            // the root that is a QuadriTaskDefinition. Deeper levels are not searched.
            if (fileInfo.Exists)
            {
                var taskTree = QuadriTaskTree.CreateFromFile(fileInfo.FullName, FileAccess.ReadWrite);
                foreach (var subTask in taskTree.Root.SubTaskTypes)
                {
                    // The direct cast throws if an entry is not a QuadriTaskType; the as-cast on
                    // the next line then picks out definitions only.
                    var taskType = (QuadriTaskType)subTask;    // Cast to get intellisense
                    var taskDef = taskType as QuadriTaskDefinition;
                    if (taskDef != null)
                    {
                        return taskDef;
                    }
                }
            }
            return null;
        }

        /// <summary>
        ///  Convert features from source task definitions into new features.
        ///  This do not require that task definitions belongs to same QuadriModel
        /// </summary>
        /// <param name="destModel">
        ///     Model that new features will be part of
        /// </param>
        /// <param name="destFeatureTypeItem">
        ///     Feature type
        /// </param>
        /// <param name="srcTaskDefs">
        ///     Task definitions containing features
        /// </param>
        /// <returns></returns>
        public static List<Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>> ConvertFeatures(QuadriModel destModel, QuadriFeatureTypeItem destFeatureTypeItem,
            IEnumerable<QuadriTaskDefinition> srcTaskDefs)
        {
            // The counter adds up converted features across tasks while the loop runs.
            int countOfNewFeatures = 0;
            // BeginUpdate and EndUpdate bracket all conversions with no try/finally, so an
            // exception inside the loop leaves the model without the matching EndUpdate call.
            destModel.BeginUpdate();
            var newFeatures = new List<Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>>();
            foreach (QuadriTaskDefinition taskDef in srcTaskDefs)
            {
                // HasResult on the task is checked before LastExecution is read; tasks without
                // results add no tuple, so the returned list can be shorter than srcTaskDefs.
                if (taskDef.HasResult && taskDef.LastExecution.HasResult)
                {
                    var resultObjs = GetResultObjects(taskDef);
                    // If the result is not a feature set, resultFeatures is null,
                    // CreateConvertedFeatures returns an empty set, and the task still gets a
                    // tuple with zero converted features.
                    var resultFeatures = (resultObjs as QuadriFeatureSet);
                    var convertedFeatures = CreateConvertedFeatures(destModel, destFeatureTypeItem, resultFeatures);
                    countOfNewFeatures += convertedFeatures.Count;
                    // Each tuple holds the source task, its original result objects and the newly
                    // created set, in that order.
                    newFeatures.Add(new Tuple<QuadriTaskDefinition, IObjectSet, IObjectSet>(taskDef, resultObjs, convertedFeatures));
                    IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    // One info line per converted task is written to the user log, naming the task
                    // and the target feature type.
                    logger.InfoFormat(Resources.ConvertedNonAlignmentFeaturesToFeatureType, taskDef.Name, destFeatureTypeItem.Name);
                }
            }
            destModel.EndUpdate();
            return newFeatures;
        }

        /// <summary>
        /// Updates task result by delete existing result and assign it a new query
        /// </summary>
        /// <param name="taskDef"></param>
        /// <param name="updateResultFeatures">
        /// New features on new FeatureType that should be assigned to task as result 
        /// </param>
        public static void UpdateTaskResults(QuadriTaskDefinition taskDef, QuadriFeatureSet updateResultFeatures, out int countDeletedFeature, out int countDeletedNetElement)
        {
            // Both out counters are set before the null guard, so callers get zeros even when
            // nothing is done.
            countDeletedFeature = 0;
            countDeletedNetElement = 0;
            if (taskDef == null || updateResultFeatures == null)
            {
                return;
            }
            IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // Old result features must be deleted while ResultQuery still points at them, because
            // that query is overwritten two lines below. The boolean outcomes of both deletes are
            // ignored, so the query is replaced even if some deletes failed. For example, three
            // old features with one failed delete give countDeletedFeature = 2.
            DeleteExistingResultFeatures(taskDef, out countDeletedFeature);
            DeleteExistingResultNetElements(taskDef, out countDeletedNetElement); 
            taskDef.LastExecution.ResultQuery = QuadriFeatureQuery.CreateInstanceQuery(updateResultFeatures);
            // Clearing the net element query stops the task from referring to the net elements
            // that were just deleted.
            taskDef.LastExecution.NetElementResultQuery = null;
        }

        /// <summary>
        /// Returns false when the task, execution, model or query is missing, and also when the
        /// query lists no ids. So false does not by itself mean a delete failed. It returns true
        /// only when every listed feature is deleted.
        /// </summary>
        private static bool DeleteExistingResultFeatures(QuadriTaskDefinition taskDef, out int countDeletedResultFeatures)
        {
            countDeletedResultFeatures = 0;
            if (taskDef == null)
            {
                return false;
            }
            if (taskDef.LastExecution == null || taskDef.Model == null)
            {
                return false;
            }
            QuadriModel model = taskDef.Model;
            QuadriFeatureQuery resultFeatureQuery = taskDef.LastExecution.ResultQuery;
            if (resultFeatureQuery == null)
            {
                return false;
            }
            List<int> resultFeatureInstanceIds = resultFeatureQuery.GetFeatureInstancesFromTypeQuery();
            if (resultFeatureInstanceIds.Count == 0)
            {
                return false;
            }
            IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            bool allDeleted = true;
            foreach (var resultFeatureInstanceId in resultFeatureInstanceIds)
            {
                // A failed delete is logged with the task name and instance id, and the loop goes
                // on with the remaining ids rather than stopping.
                if (!model.Project.DeleteFeatureById(resultFeatureInstanceId))
                {
                    allDeleted = false;
                    logger.ErrorFormat(Resources.ConvertedNonAlignmentErrorCannotDeleteResultFeature, taskDef.Name, resultFeatureInstanceId);
                }
                else
                {
                    countDeletedResultFeatures++;
                }
            }
            return allDeleted;
        }


        /// <summary>
        /// Follows the same pattern as DeleteExistingResultFeatures, for the net elements listed by
        /// the execution's net element query: false on missing pieces or an empty list, a count of
        /// successful deletes, and each failure logged.
        /// </summary>
        private static bool DeleteExistingResultNetElements(QuadriTaskDefinition taskDef, out int countDeletedResultNetElements)
        {
            countDeletedResultNetElements = 0;
            if (taskDef == null)
            {
                return false;
            }
            if (taskDef.LastExecution == null || taskDef.Model == null)
            {
                return false;
            }
            QuadriModel model = taskDef.Model;
            QuadriNetElementQuery resultNetElementQuery = taskDef.LastExecution.NetElementResultQuery;
            if (resultNetElementQuery == null)
            {
                return false;
            }
            List<int> resultNetElementInstanceIds = resultNetElementQuery.GetNetElementInstancesFromRefLinkSections();
            if (resultNetElementInstanceIds.Count == 0)
            {
                return false;
            }
            IUserLog logger = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            bool allDeleted = true;
            foreach (var resultNetElementInstanceId in resultNetElementInstanceIds)
            {
                if (!model.Project.DeleteNetElementById(resultNetElementInstanceId))
                {
                    allDeleted = false;
                    logger.ErrorFormat(Resources.ConvertedNonAlignmentErrorCannotDeleteResultNetElement, taskDef.Name, resultNetElementInstanceId);
                }
                else
                {
                    countDeletedResultNetElements++;
                }
            }
            return allDeleted;
        }

        /// <summary>
        /// Runs the task's last result query against the task's own model, not the destination
        /// model. This is what lets ConvertFeatures take source tasks from another model.
        /// LastExecution must be non-null here.
        /// </summary>
        private static IObjectSet GetResultObjects(QuadriTaskDefinition taskDef)
        {
            var query = taskDef.LastExecution.ResultQuery;
            var model = taskDef.Model;
            var resultObjs = model.RunQuery(query);
            return resultObjs;
        }

        /// <summary>
        /// Returns null only when destModel is null. Otherwise the result is a set from the
        /// destination project, empty when the type or the sources are missing, and it gets one new
        /// feature per source feature in source order, so four sources give four features.
        /// </summary>
        private static QuadriFeatureSet CreateConvertedFeatures(QuadriModel destModel, QuadriFeatureTypeItem destFeatureTypeItem, QuadriFeatureSet srcFeatures)
        {
            if (destModel == null)
            {
                return null;
            }
            var newFeatures = destModel.Project.GetEmptyFeatureSet();
            if (destFeatureTypeItem == null || srcFeatures == null)
            {
                return newFeatures;
            }
            for (int i = 0; i < srcFeatures.Count; i++)
            {
                var srcFeature = srcFeatures.GetItem(i);
                // The created feature is not used here; CreateNewFeature has already placed it in
                // newFeatures.
                CreateConvertedFeatures(destFeatureTypeItem, newFeatures, srcFeature);
            }
            return newFeatures;
        }

        private static QuadriFeatureItem CreateConvertedFeatures(QuadriFeatureTypeItem destFeatureTypeItem,
            QuadriFeatureSet destFeatures, QuadriFeatureItem srcFeature)
        {
            if (srcFeature == null || destFeatureTypeItem == null || destFeatures == null)
            {
                return null;
            }
            // The new feature is created inside destFeatures with the destination type; spatial
            // data is copied first, then attributes.
            var destFeature = destFeatures.CreateNewFeature(destFeatureTypeItem);
            // Attribute types come from the new feature's type, so attributes are matched against
            // the destination schema, not the source one.
            var attributeTypes = destFeature.FeatureType.AttributeTypes;
            CreateConvertedSpatialAttributes(destFeature.SpatialAttributes, srcFeature.SpatialAttributes);
            CreateConvertedAttributes(destFeature.Attributes, attributeTypes, srcFeature.Attributes);

            return destFeature;
        }

        /// <summary>
        /// Each source attribute is looked up in the destination types by its attribute type Id.
        /// For example, source types with Ids 10 and 11 against destination types holding only 10
        /// copy just the attribute of type 10. Struct attributes call this again for their sub
        /// attributes.
        /// </summary>
        private static void CreateConvertedAttributes(QuadriAttributeSet destAttributes, QuadriAttributeTypeSet destAttributeTypes, QuadriAttributeSet srcAttributes)
        {
            if (destAttributes == null || destAttributeTypes == null || destAttributeTypes.Count == 0 || srcAttributes == null || srcAttributes.Count == 0)
            {
                return;
            }

            for (int i = 0; i < srcAttributes.Count; i++)
            {
                var srcAttribute = srcAttributes.GetAttributeAt(i);
                var destAttributeType = destAttributeTypes.Find(srcAttribute.AttributeType.Id);
                CreateConvertedAttribute(destAttributes, destAttributeType, srcAttribute);
            }
        }

        private static void CreateConvertedAttribute(QuadriAttributeSet destAttributes, QuadriAttributeType destAttributeType, QuadriBaseAttribute srcAttribute)
        {
            // A source attribute whose type Id has no destination match is dropped.
            if (destAttributeType == null)
            {
                return;
            }

            var destAttribute = destAttributes.CreateNewAttribute(destAttributeType.Id);
            SetAttributeValue(destAttribute, srcAttribute);
        }

        /// <summary>
        /// Branches on the source attribute's value type. Structs recurse through
        /// CreateConvertedAttributes with the destination's sub attribute types, lists go through
        /// SetListAttributeValues, and anything else copies the plain value. The struct branch
        /// dereferences both as-casts, so the destination attribute must have the same value type.
        /// </summary>
        private static void SetAttributeValue(QuadriBaseAttribute destAttribute, QuadriBaseAttribute srcAttribute)
        {
            if (destAttribute == null)
            {
                return;
            }
            if (srcAttribute.AttributeType.ValueType == QuadriAttributeValueType.Struct)
            {
                var srcStructAttribute = srcAttribute as QuadriStructAttribute;
                var destStructAttribute = destAttribute as QuadriStructAttribute;
                CreateConvertedAttributes((destStructAttribute.SubAttributes), (destAttribute.AttributeType.SubAttributeTypes), (srcStructAttribute.SubAttributes));
            }
            else if (srcAttribute.AttributeType.ValueType == QuadriAttributeValueType.List)
            {
                QuadriListAttribute srcListAttribute = srcAttribute as QuadriListAttribute;
                QuadriListAttribute destListAttribute = destAttribute as QuadriListAttribute;
                SetListAttributeValues(srcListAttribute, destListAttribute);
            }
            else
            {
                destAttribute.SetValue(srcAttribute.GetValue());
            }
        }

        private static void SetListAttributeValues(QuadriListAttribute srcListAttribute, QuadriListAttribute destListAttribute)
        {
            if (srcListAttribute == null || destListAttribute == null)
            {
                return;
            }
            QuadriAttributeType srcAttributeType = srcListAttribute.AttributeType;
            QuadriAttributeType destAttributeType = destListAttribute.AttributeType;

            // Every source item gets a newly appended destination item, and SetAttributeValue then
            // handles nested structs or lists inside it. Existing destination items are not
            // cleared, so items are added after whatever is already there.
            for (int i = 0; i < srcListAttribute.List.Count; i++)
            {
                var srcListItem = srcListAttribute.List.GetAttributeAt(i);
                var destListItem = destListAttribute.List.CreateNewAttribute();
                SetAttributeValue(destListItem, srcListItem);
            }
        }

        private static void CreateConvertedLocationalAttributes(QuadriLocationalAttributeSet destAttributes,
            QuadriLocationalAttributeTypeSet locationalAttributeTypes,
            QuadriLocationalAttributeSet srcAttributes)
        {
            // Returns without doing anything when the destination set, the types or the sources
            // are missing, or when there are no source attributes.
            if (destAttributes == null || locationalAttributeTypes == null || srcAttributes == null || srcAttributes.Count == 0)
            {
                return;
            }

            // Locational attribute types
            // Create dictionary over existing extend types
            // Extend types might exists many times, but only create one temporary locational attribute by extend type
            Dictionary<QuadriExtentType, QuadriLocationalAttributeType> extendTypes = new Dictionary<QuadriExtentType, QuadriLocationalAttributeType>();
            // The first type listed for an extent type wins. For example, types A (Line), B (Line)
            // and C (Point) map Line to A and Point to C.
            for (int i = 0; i < locationalAttributeTypes.Count; i++)
            {
                var locAttType = locationalAttributeTypes[i];
                if (!extendTypes.ContainsKey(locAttType.ExtentType))
                {
                    extendTypes.Add(locAttType.ExtentType, locAttType);
                }
            }

            // Create converted locational attributes
            for (int i = 0; i < srcAttributes.Count; i++)
            {
                var srcAttribute = srcAttributes.GetLocationalAttributeAt(i);
                var srcLocAttributeType = srcAttribute.LocationalAttributeType;
                QuadriLocationalAttributeType destLocationalAttributeType = null;
                // Source attributes whose extent type has no destination type are skipped without
                // any log entry.
                if (extendTypes.TryGetValue(srcLocAttributeType.ExtentType, out destLocationalAttributeType))
                {
                    var destAttribute = destAttributes.CreateNewLocationalAttribute(destLocationalAttributeType.Id);
                    CreateConvertedLocationalAttributes(destAttribute, srcAttribute, destLocationalAttributeType);
                }
            }
        }

        private static void CreateConvertedLocationalAttributes(QuadriBaseLocationalAttribute destAttribute,
            QuadriBaseLocationalAttribute srcAttribute, QuadriLocationalAttributeType destLocationalAttributeType)
        {
            // Copies by the destination extent type. List items recurse using each new item's own
            // type. Line and Point copy their reference and position fields, and any other extent
            // type copies nothing.
            if (destLocationalAttributeType.ExtentType == QuadriExtentType.List)
            {
                QuadriListExtentAttribute srcListLocationalAttribute = srcAttribute as QuadriListExtentAttribute;
                QuadriListExtentAttribute destListLocationalAttribute = destAttribute as QuadriListExtentAttribute;
                for (int i = 0; i < srcListLocationalAttribute.List.Count; i++)
                {
                    var srcLocationalAtt = srcListLocationalAttribute.List.GetLocationalAttributeAt(i);
                    var destLocationalAtt = destListLocationalAttribute.List.CreateNewLocationalAttribute();
                    CreateConvertedLocationalAttributes(destLocationalAtt, srcLocationalAtt, destLocationalAtt.LocationalAttributeType);
                }
            }
            else if (destLocationalAttributeType.ExtentType == QuadriExtentType.Line)
            {
                var srcLineAttribute = srcAttribute as QuadriLineExtentAttribute;
                var destLineAttribute = destAttribute as QuadriLineExtentAttribute;
                destLineAttribute.RefLink = srcLineAttribute.RefLink;
                destLineAttribute.Start = srcLineAttribute.Start;
                destLineAttribute.End = srcLineAttribute.End;
                destLineAttribute.Direction = srcLineAttribute.Direction;
                destLineAttribute.Lane = srcLineAttribute.Lane;
                // Lanes is emptied or created and then refilled, so the destination holds exactly
                // the source's lanes in a list of its own; if the source Lanes were null, AddRange
                // would throw ArgumentNullException.
                if (destLineAttribute.Lanes == null)
                {
                    destLineAttribute.Lanes = new List<string>();
                }
                else
                {
                    destLineAttribute.Lanes.Clear();
                }
                destLineAttribute.Lanes.AddRange(srcLineAttribute.Lanes);
                destLineAttribute.SidePosition = srcLineAttribute.SidePosition;
            }
            else if (destLocationalAttributeType.ExtentType == QuadriExtentType.Point)
            {
                var srcPointAttribute = srcAttribute as QuadriPointExtentAttribute;
                var destPointAttribute = destAttribute as QuadriPointExtentAttribute;
                // Point attributes copy a single Location in place of the Start and End that line
                // attributes carry; the other fields match the line case.
                destPointAttribute.RefLink = srcPointAttribute.RefLink;
                destPointAttribute.Location = srcPointAttribute.Location;
                destPointAttribute.Direction = srcPointAttribute.Direction;
                destPointAttribute.Lane = srcPointAttribute.Lane;
                if (destPointAttribute.Lanes == null)
                {
                    destPointAttribute.Lanes = new List<string>();
                }
                else
                {
                    destPointAttribute.Lanes.Clear();
                }
                destPointAttribute.Lanes.AddRange(srcPointAttribute.Lanes);
                destPointAttribute.SidePosition = srcPointAttribute.SidePosition;
            }
        }


        private static void CreateConvertedSpatialAttributes(QuadriSpatialAttributeSet destAttributes, QuadriSpatialAttributeSet srcAttributes)
        {
            // An empty or missing source leaves the destination untouched; otherwise the
            // destination set builds its spatial attributes from the whole source set in one call.
            if (destAttributes == null || srcAttributes == null || srcAttributes.Count == 0)
            {
                return;
            }
            destAttributes.CreateFromSpatialAttribute(srcAttributes);

        }

    }

}
