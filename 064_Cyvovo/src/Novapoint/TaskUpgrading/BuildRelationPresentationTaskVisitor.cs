/*
 * Groups long-section and cross-section tasks by the alignment feature their baseline query points
 * to, for use in task upgrading. The task serializer calls the overridden visit methods: other
 * task kinds are ignored, and the two section kinds resolve their baseline to a feature id and are
 * then filed under that id. The grouping is read back through RelationPresentationTasks after the
 * visits.
 */
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    using Novapoint = Cyvovo.Novapoint;
    class BuildRelationPresentationTaskVisitor : TaskVisitor
    {
        /// <summary>
        /// When true, only the alignment id seeded by the constructor collects tasks, and no new
        /// keys are added.
        /// </summary>
        bool _isSpecificAlignmentId = false;
        /// <summary>
        /// Maps an alignment feature id to the presentation tasks whose baseline resolves to it,
        /// kept in visit order.
        /// </summary>
        Dictionary<int, List<QuadriTaskDefinition>> _relationPresentationTasks;
        public Dictionary<int, List<Novapoint.Core.QuadriTaskDefinition>> RelationPresentationTasks
        {
            get { return _relationPresentationTasks; }
        }

        public BuildRelationPresentationTaskVisitor()
        {
            _isSpecificAlignmentId = false;
            _relationPresentationTasks = new Dictionary<int, List<QuadriTaskDefinition>>();
        }

        /// <summary>
        /// Seeding the single key with an empty list means the result holds that id even if no task
        /// matches it.
        /// </summary>
        public BuildRelationPresentationTaskVisitor(int specificAlignmentId)
        {
            _isSpecificAlignmentId = true;
            _relationPresentationTasks = new Dictionary<int, List<QuadriTaskDefinition>>();
            _relationPresentationTasks.Add(specificAlignmentId, new List<QuadriTaskDefinition>());
        }

        public override void visit(CollectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            //nothing to do for Collection Task
        }

        public override void visit(WaterSewerTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            //nothing to do for WaterSewer Task
        }

        public override void visit(RailwayTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            //nothing to do for Railway Task
        }

        public override void visit(RoadTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            //nothing to do for RoadTask
        }

        public override void visit(AlignmentTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            //nothing to do for alignment task
        }

        public override void visit(LongSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            // Tasks with a sketched baseline are skipped, so only baselines chosen from a feature
            // query get mapped.
            if(taskSerializer.SketchedBaseLine == false)
            {
                QuadriGeoBaseQuery baselineQuery = taskSerializer.BaselineForSelectedFeature;
                int alignmentBaseLineID = GetAlignmentBaseLineFeatureID(baselineQuery, taskDefinition);
                // An id of 0 means no feature was found, and the task is left out of every group.
                if(alignmentBaseLineID != 0)
                    MappingAlighmentBaseLineWithPresentationTask(alignmentBaseLineID, taskDefinition);
            }
        }

        public override void visit(CrossSectionTaskSerializer taskSerializer, QuadriTaskDefinition taskDefinition)
        {
            if (taskSerializer.SketchedBaseLine == false)
            {
                QuadriGeoBaseQuery baselineQuery = taskSerializer.BaselineForSelectedFeature;
                int alignmentBaseLineID = GetAlignmentBaseLineFeatureID(baselineQuery, taskDefinition);
                if (alignmentBaseLineID != 0)
                    MappingAlighmentBaseLineWithPresentationTask(alignmentBaseLineID, taskDefinition);
            }
        }

        /// <summary>
        /// Runs the query against the task's model in memory and returns the FeatureId of the first
        /// result that is a QuadriFeatureItem. It returns 0 for a null query or when no such item
        /// exists.
        /// </summary>
        private int GetAlignmentBaseLineFeatureID(QuadriGeoBaseQuery baselineQuery, QuadriTaskDefinition taskDefinition)
        {
            if (baselineQuery != null)
            {
                IObjectSet objSet = taskDefinition.Model.RunQueryInMemory(baselineQuery);

                for (int i = 0; i < objSet.Count; i++)
                {
                    QuadriFeatureItem featureItem = objSet.GetItem(i) as QuadriFeatureItem;
                    if (featureItem == null)
                        continue;

                    return featureItem.FeatureId;
                }
            }
            return 0;
        }

        /// <summary>
        /// In specific mode, built with id 7, a task whose baseline is 7 is added to the seeded
        /// list, while one resolving to 9 finds no key and is dropped.
        /// </summary>
        private void MappingAlighmentBaseLineWithPresentationTask(int alignmentFeatureID, QuadriTaskDefinition taskDefinition)
        {
            List<QuadriTaskDefinition> taskList = null;
            if (_relationPresentationTasks.ContainsKey(alignmentFeatureID))
            {
                taskList = _relationPresentationTasks[alignmentFeatureID];
            }
            else if(_isSpecificAlignmentId == false)
            {
                taskList = new List<QuadriTaskDefinition>();
                _relationPresentationTasks.Add(alignmentFeatureID, taskList);
            }

            // taskList stays null only in specific mode when the id is not the seeded one.
            if (taskList != null)
                taskList.Add(taskDefinition);
        }
    }
}
