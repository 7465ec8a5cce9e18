/*
 * Computes cross sections through the features of a Quadri task and of the tasks it depends on,
 * then merges them into a command result. ComputeSections(command) must run first. It finds the
 * task, builds a dependency tree under it and stores the command. When the command has no cutting
 * sections it sets up a temporary alignment. It then fills several fields: per-node results in the
 * tree, root feature sections, illustration sections and composed sections keyed by flag. Last, it
 * sets 2D alignment heights and removes the temporary alignment. SetSectionResult later merges all
 * of those stored lists into the caller's result list.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Exceptions;
using log4net;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.LinearReferences.Images;
using Cyvovo.Novapoint.Core.Quantity;
using Cyvovo.Novapoint.Core;
using nvdb;
using Cyvovo.Core.IO.IniFileManager;
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.LinearReferences;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Commands;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Beldalio.Service.Quadri;
using Section = Cyvovo.Novapoint.Core.LinearReferences.Images.Section;
using ObjectSection = Cyvovo.Novapoint.Core.LinearReferences.Images.ObjectSection;
using ComposedSection = Cyvovo.Novapoint.Service.Commands.GetSectionCommand.ComposedSection;

namespace Cyvovo.Novapoint.Service.Quadri
{
    partial class ProfileGenerator : IDisposable
    {
        #region Attributes

        private QuadriModel m_model;
        private TaskDependencyTree m_taskDependencyTree;
        /// <summary>
        /// Holds composed sections by flag; the code here only ever fills the AllExceptMedium
        /// entry, and its lists are merged with composed set to true.
        /// </summary>
        private readonly Dictionary<ComposedSection, List<Section>> m_composedSections;
        private GetSectionCommand m_sectionCommand;
        /// <summary>
        /// Stays null until a root computation yields sections; it is filled through a ref
        /// parameter so the first non-empty list can be adopted directly.
        /// </summary>
        private List<Section> m_featureSectionsFromRootTask;
        private List<Section> m_illustationObjectsSections;
        private unsafe ObjectPool* m_designCurvePool;
        private unsafe DesignCurve* m_designCurve;
        private SectionObjectTypeSetter m_sectionObjectTypeSetter;
        private SectionObjectTaskGuidSetter m_sectionObjectTaskGuidSetter;
        private AlignmentSectionTools m_alignmentSectionTools;
        private ILog m_log;

        #endregion

        #region Constructor

        /// <summary>
        /// The two section setters are not made here; they are created lazily on the first
        /// ComputeSections(command) call.
        /// </summary>
        public unsafe ProfileGenerator(QuadriModel model)
        {
            m_model = model;
            m_composedSections = new Dictionary<ComposedSection, List<Section>>();
            m_designCurvePool = null;
            m_designCurve = null;
            Guid modelId = model.ModelId;
            m_alignmentSectionTools = new AlignmentSectionTools(modelId);
            m_taskDependencyTree = new TaskDependencyTree();
            m_log = LogManager.GetLogger(typeof(ProfileGenerator));
        }

        #endregion

        #region IDisposable Members
        #region Implementation of IDisposable
        /// <summary>
        /// From Dispose, the owned dependency tree and alignment tools are disposed; from the
        /// finalizer, only ReleaseNativeResources runs, because other managed objects may already
        /// be finalized at that point.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                TaskDependencyTree taskDependencyTree = m_taskDependencyTree;
                if (taskDependencyTree != null)
                {
                    taskDependencyTree.Dispose();
                }

                AlignmentSectionTools alignmentSectionTools = m_alignmentSectionTools;
                if (alignmentSectionTools != null)
                {
                    alignmentSectionTools.Dispose();
                }
            }
            else
            {
                ReleaseNativeResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~ProfileGenerator()
        {
            Dispose(false);
        }
        #endregion
        #endregion

        #region Private methods

        #region ComputeSections

        /// <summary>
        /// Preconditions: m_sectionCommand and both setters must already be set by
        /// ComputeSections(command). The query runs in memory, and the native FeatureSet pointer
        /// taken from the result feeds one of two geometry paths.
        /// </summary>
        private unsafe List<Section> ComputeSections(QuadriBaseQuery query, bool surfacesOnly, ObjectSection.ObjectTypeType objectType, bool setObjectType, Guid taskGuid)
        {
            List<Section> result;

            QuadriFeatureSet features = (QuadriFeatureSet)m_model.RunQueryInMemory(query);
            FeatureSet* ptr = (FeatureSet*)(void*)((IntPtr)features.FeatureSetPtr);
            // A non-empty cutting section list selects explicit sections; otherwise sections come
            // from the base line set up in PrepareComputations.
            if (0 < m_sectionCommand.CuttingSectionList.Count)
            {
                result = ComputeSectionsFromSectionLists(ptr, surfacesOnly);
            }
            else
            {
                result = ComputeSectionsFromBaseLine(ptr, surfacesOnly);
            }

            #region Set object type
            if (setObjectType)
            {

                this.m_sectionObjectTypeSetter.SetSectionObjectType(features, objectType, result);
            }
            #endregion

            #region Set object task guid
            // Guid.Empty means each section's task is resolved from the model's task tree; any
            // other value is stamped on every section as given.
            if (Guid.Empty == taskGuid)
            {

                this.m_sectionObjectTaskGuidSetter.SetTaskGuid(result, m_model.TaskTree);
            }
            else
            {
                this.m_sectionObjectTaskGuidSetter.SetTaskGuid(result, taskGuid);
            }

            #endregion
            // Keeps the managed feature set reachable until here, so it cannot be collected or
            // finalized while code still uses the native pointer taken from it.
            GC.KeepAlive(features);

            if (features != null)
            {
                features.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Uses the root node's active task definition. Its serializer is chosen by task type tag
        /// and initialized with the last execution. Only serializers that expose a calculation
        /// basis produce sections; any other type makes this method do nothing.
        /// </summary>
        private void ComputeSections()
        {
            ICalculationBasisSerializer calculationBasisSerializer;

            TaskSerializerBase taskSerializer = HelperMethods.GetTaskSerializer(m_taskDependencyTree.GetRootNode().activeTaskDefinition.TaskTypeTag);
            calculationBasisSerializer = taskSerializer as ICalculationBasisSerializer;
            taskSerializer.Initialize(m_taskDependencyTree.GetRootNode().activeTaskDefinition.LastExecution);
            if (null != calculationBasisSerializer)
            {
                // A root task with no dependents is sectioned directly, with object types
                // classified, and its composed surfaces are built from those sections.
                if (0 == m_taskDependencyTree.GetRootNode().children.Count)
                {

                    ComputeSectionsForRootTask(ref this.m_featureSectionsFromRootTask, calculationBasisSerializer.CalculationBasisSelection, true, ObjectSection.ObjectTypeType.ModelObject, true);


                    ComputeComposedSurfacesUsingMedium();

                }
                else
                {
                    // With dependents, only the feature ids of the root's calculation basis are
                    // passed down, and the dependent tasks compute their own sections.
                    List<int> featuresIdFromRootTask = ((QuadriFeatureSet)m_model.RunQueryInMemory(calculationBasisSerializer.CalculationBasisSelection)).GetFeaturesIdList();
                    ComputeSectionsForDependentTasks(m_taskDependencyTree.GetRootNode().children, featuresIdFromRootTask);
                }
                if (!this.m_sectionCommand.IgnoreIllustrationObjects)
                {

                    // Illustration objects are sectioned with surfacesOnly false and are tagged
                    // Illustration unless the configured setter classifies them.
                    ComputeSectionsForRootTask(ref this.m_illustationObjectsSections, calculationBasisSerializer.IllustrationObjectSelection, false, ObjectSection.ObjectTypeType.Illustration, true);
                }
            }
        }

        /// <summary>
        /// An unknown task GUID makes this a no-op. The command is stored before
        /// PrepareComputations because that method and everything after it read m_sectionCommand.
        /// If preparation fails, nothing else runs, including TerminateComputations.
        /// </summary>
        public void ComputeSections(GetSectionCommand command)
        {
            if (null == this.m_sectionObjectTypeSetter)
            {
                SectionObjectTypeSetter sectionObjectTypeSetter = new SectionObjectTypeSetter();
                this.m_sectionObjectTypeSetter = sectionObjectTypeSetter;
                // The config file is loaded once, when the setter is first created, and the setter
                // is reused on later calls.
                sectionObjectTypeSetter.LoadConfigFile();
            }
            if (null == this.m_sectionObjectTaskGuidSetter)
            {
                this.m_sectionObjectTaskGuidSetter = new SectionObjectTaskGuidSetter();
            }
            Guid taskGUID = command.TaskGUID;
            QuadriTaskDefinition taskById = this.m_model.TaskTree.TaskIndex.FindTaskDefinition(taskGUID);
            if (null != taskById)
            {
                this.m_taskDependencyTree.BuildTaskDependencyTree(taskById);
                this.m_log.Info("Computing sections...");
                this.m_sectionCommand = command;
                if (PrepareComputations())
                {
                    ComputeSections();
                    this.m_log.Info("Sections computed.");
                    // This may replace the AllExceptMedium list already built by
                    // ComputeComposedSurfacesUsingMedium when level-0 tasks carry section results.
                    if (ComposedSection.None != command.ComposedSectionFlags)
                    {
                        this.m_log.Info("Computing composed surfaces...");
                        ComputeComposedSurfaces(this.m_taskDependencyTree.GetSortedLevel0Tasks());
                        this.m_log.Info("Composed surfaces computed.");
                    }



                    // Runs after composed surfaces exist because it reads the AllExceptMedium list
                    // for heights.
                    Set2DAlignmentsElevation();


                    // Undoes the base line setup from PrepareComputations, using the same cutting
                    // section test.
                    TerminateComputations();
                    this.m_log.Info("ProfileGenerator finished to compute sections.");
                }
            }
        }

        #endregion

        #region SetSectionResult
        /// <summary>
        /// Only dependency nodes with at least one section contribute; each is merged into result
        /// as a plain, non-composed section.
        /// </summary>
        private void SetSectionResult(List<Section> result)
        {
            foreach (TaskDependencyNode taskDependencyNode in this.m_taskDependencyTree.GetNodes().Values)
            {
                List<Section> sectionResult = taskDependencyNode.sectionResult;
                if (null != sectionResult && sectionResult.Count > 0)
                {
                    MergeResults(taskDependencyNode.sectionResult, result, false);
                }
            }
        }
        /// <summary>
        /// Merges into res.Sections in place, in this order: dependency nodes, root features,
        /// illustration objects, then each composed list with composed set to true.
        /// </summary>
        public void SetSectionResult(GetSectionCommandResult res)
        {
            List<Section> sections = res.Sections;
            SetSectionResult(sections);
            if (null != this.m_featureSectionsFromRootTask)
            {
                MergeResults(this.m_featureSectionsFromRootTask, sections, false);
            }
            if (null != this.m_illustationObjectsSections)
            {
                MergeResults(m_illustationObjectsSections, sections, false);
            }
            foreach (List<Section> resultToMerge in this.m_composedSections.Values)
            {
                MergeResults(resultToMerge, sections, true);
            }
        }
        #endregion

        #region PrepareComputations
        /// <summary>
        /// With cutting sections nothing needs preparing. Otherwise the outcome of creating the
        /// temporary alignment decides whether the computation proceeds.
        /// </summary>
        private bool PrepareComputations()
        {
            if (this.m_sectionCommand.CuttingSectionList.Count > 0)
            {
                return true;
            }
            return CreateAlignmentInTemporaryDatabase();
        }
        #endregion

        #region TerminateComputations
        private unsafe void TerminateComputations()
        {
            if (0 == this.m_sectionCommand.CuttingSectionList.Count)
            {
                this.RemoveBaseLineProject();
            }
        }
        #endregion

        #region ComputeSectionsForRootTask
        /// <summary>
        /// A null selection or an empty result leaves featureSections unchanged, which may be null.
        /// Otherwise the new sections are appended, or adopted when the list is still null. Types
        /// are set here only when ComputeSections did not already set them.
        /// </summary>
        private void ComputeSectionsForRootTask(ref List<Section> featureSections, QuadriSelection quadriSelection, bool surfacesOnly, ObjectSection.ObjectTypeType defaultObjectType, bool setObjectType)
        {
            if (null != quadriSelection)
            {
                List<Section> sectionList = ComputeSections(quadriSelection, surfacesOnly, defaultObjectType, setObjectType, Guid.Empty);
                if (0 != sectionList.Count)
                {
                    if (!setObjectType)
                    {
                        this.m_sectionObjectTypeSetter.SetSectionObjectType(defaultObjectType, sectionList);
                    }
                    if (null != featureSections)
                    {
                        featureSections.AddRange(sectionList);
                    }
                    else
                    {
                        featureSections = sectionList;
                    }
                }
            }
        }
        #endregion

        #region ComputeComposedSurfaces
        /// <summary>
        /// For each index i up to the first level-0 task's count, every non-medium task with
        /// results segments its i-th section, and the resulting intervals are merged. For example,
        /// two such tasks with 3 sections each give 3 composed sections, each merging 2 intervals.
        /// Precondition: each contributing list holds at least count entries, aligned by index.
        /// </summary>
        private void ComputeComposedSurfaces(List<TaskDependencyNode> level0Tasks)
        {
            if (0 != level0Tasks.Count && null != level0Tasks[0].sectionResult)
            {
                List<Section> list = new List<Section>();
                int count = level0Tasks[0].sectionResult.Count;
                int i = 0;
                if (0 < count)
                {
                    do
                    {
                        Section section = new Section();
                        Interval interval = null;
                        foreach (TaskDependencyNode current in level0Tasks)
                        {
                            if (ObjectSection.ObjectTypeType.Medium != current.type && null != current.sectionResult)
                            {
                                Segmenter segmenter = new Segmenter();
                                segmenter.Insert(current.sectionResult[i]);
                                // The station is taken from each contributing task in turn, so the
                                // last one wins; tasks are assumed to share stations at the same
                                // index.
                                section.Station = current.sectionResult[i].Station;
                                // The first contributing task seeds the interval from a single
                                // resulting section; later tasks merge their resulting sections
                                // into it.
                                if (null == interval)
                                {
                                    interval = segmenter.GetResultingSection();
                                }
                                else
                                {
                                    interval = Segmenter.Merge(segmenter.GetResultingSections(), interval);
                                }
                            }
                        }
                        if (null != interval)
                        {
                            foreach (ObjectSection current2 in interval.Objects)
                            {
                                // Every merged object is retagged ComposedModelObject and
                                // collected under key 1, which is created on first use.
                                current2.ObjectType = ObjectSection.ObjectTypeType.ComposedModelObject;
                                if (!section.ComposedObjectSections.ContainsKey(1L))
                                {
                                    section.ComposedObjectSections.Add(1L, new List<ObjectSection>());
                                }
                                section.ComposedObjectSections[1L].Add(current2);
                            }
                        }
                        list.Add(section);
                        i++;
                    }
                    while (i < count);
                }
                m_composedSections[ComposedSection.AllExceptMedium] = list;
            }
        }
        #endregion

        /// <summary>
        /// Builds one composed section per root feature section with the same station, so the list
        /// length always matches the root list. Objects are filled only when the command flags
        /// share bits with AllExceptMedium; otherwise an empty section is still added.
        /// </summary>
        private void ComputeComposedSurfacesUsingMedium()
        {
            if (null != m_featureSectionsFromRootTask)
            {
                foreach (Section current in m_featureSectionsFromRootTask)
                {
                    var section = new Section();
                    section.Station = current.Station;
                    var sectionCommand = m_sectionCommand;
                    if ((sectionCommand.ComposedSectionFlags & ComposedSection.AllExceptMedium) != ComposedSection.None)
                    {
                        var segmenter = new Segmenter();
                        segmenter.Insert(current);
                        section.Station = current.Station;
                        var resultingSection = segmenter.GetResultingSection();
                        if (null != resultingSection)
                        {
                            foreach (var objectSection in resultingSection.Objects)
                            {
                                objectSection.ObjectType = ObjectSection.ObjectTypeType.ComposedModelObject;
                            }

                            // Key 1 is the only key used for composed objects in this class.
                            section.ComposedObjectSections[1] = resultingSection.Objects;
                        }
                    }
                    if (!this.m_composedSections.ContainsKey(ComposedSection.AllExceptMedium))
                    {
                        this.m_composedSections[ComposedSection.AllExceptMedium] = new List<Section>();
                    }
                    this.m_composedSections[ComposedSection.AllExceptMedium].Add(section);
                }
            }
        }



        /// <summary>
        /// Copies the identity, task and 2D fields into a new ObjectSection tagged
        /// ComposedModelObject. The source's SpatialSections value is assigned to the copy rather
        /// than rebuilt.
        /// </summary>
        private void AddObjectToComposedSection(ObjectSection objectSection, Section section)
        {
            ObjectSection objectSection2 = new ObjectSection();
            objectSection2.ObjectId = objectSection.ObjectId;
            objectSection2.ObjectTypeId = objectSection.ObjectTypeId;
            objectSection2.ObjectVersionId = objectSection.ObjectVersionId;
            objectSection2.ObjectType = ObjectSection.ObjectTypeType.ComposedModelObject;
            Guid taskGuid = objectSection.TaskGuid;
            objectSection2.TaskGuid = taskGuid;
            objectSection2.Is2D = objectSection.Is2D;
            objectSection2.SpatialSections = objectSection.SpatialSections;
            if (!section.ComposedObjectSections.ContainsKey(1L))
            {
                section.ComposedObjectSections.Add(1L, new List<ObjectSection>());
            }
            section.ComposedObjectSections[1L].Add(objectSection2);
        }

        #region MergeResults
        /// <summary>
        /// With an empty result, all incoming sections are appended. Otherwise each incoming
        /// section is matched by station: an equal station is merged into the existing section. The
        /// scan stops at the first larger station, so it relies on result being in ascending
        /// station order.
        /// </summary>
        private void MergeResults(List<Section> resultToMerge, List<Section> result, bool composed)
        {
            if (0 == result.Count)
            {
                result.AddRange(resultToMerge);
            }
            else
            {
                foreach (Section current in resultToMerge)
                {
                    foreach (Section current2 in result)
                    {
                        if (current2.Station == current.Station)
                        {
                            MergeSectionResults(current, current2, composed);
                            // Breaking right after a merge or insert is required; continuing the
                            // foreach over result after Insert would throw
                            // InvalidOperationException.
                            break;
                        }
                        else
                        {
                            if (current2.Station > current.Station)
                            {
                                int num = result.IndexOf(current2) - 1;
                                int index;
                                if (0 > num)
                                {
                                    index = 0;
                                }
                                else
                                {
                                    index = num;
                                }
                                result.Insert(index, current);
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Needs both illustration sections and the AllExceptMedium composed list. For each
        /// illustration section, it finds the composed section at the same station. Each point of a
        /// 2D alignment then gets its height from that section at the point's distance.
        /// </summary>
        private void Set2DAlignmentsElevation()
        {
            if (null != this.m_illustationObjectsSections && this.m_composedSections.ContainsKey(ComposedSection.AllExceptMedium))
            {
                List<Section> list = this.m_composedSections[ComposedSection.AllExceptMedium];
                foreach (Section current in this.m_illustationObjectsSections)
                {
                    Section srcInterval = SectionCommandTools.FindSectionByStation(current.Station, list);
                    if (null != list)
                    {
                        foreach (ObjectSection current2 in current.ObjectSections.Values)
                        {
                            if (ObjectSection.ObjectTypeType.Alignment2D == current2.ObjectType)
                            {
                                foreach (SpatialSection current3 in current2.SpatialSections)
                                {
                                    foreach (SectionPoint current4 in current3.Points)
                                    {
                                        current4.Height = Images.GetHeightFromInterval(current4.Distance, srcInterval);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
