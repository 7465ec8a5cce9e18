/*
 * Stamps each ObjectSection in a list of sections with the GUID of the task definition that owns
 * its object. The tree-based SetTaskGuid caches the task GUID for each object id in a dictionary
 * that lasts across calls until Clear. Because of this cache, objects seen before skip the
 * task-tree lookup. The other overload assigns one given GUID to every object section and does not
 * use the cache.
 */
using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Service.Quadri
{
    internal class SectionObjectTaskGuidSetter
    {
        /// <summary>
        /// Only successful lookups are cached, so objects with no task definition are looked up
        /// again on every call.
        /// </summary>
        private Dictionary<long, Guid> m_objectsByTasks;
        private ILog m_log;

        public SectionObjectTaskGuidSetter()
        {
            m_log = LogManager.GetLogger(typeof(SectionObjectTaskGuidSetter));

            m_objectsByTasks = new Dictionary<long, Guid>();
        }

        public void Clear()
        {
            m_objectsByTasks.Clear();
        }

        public void SetTaskGuid(List<Section> result, QuadriTaskTree taskTree)
        {
            foreach (Section section in result)
            {
                foreach (ObjectSection objectSection in section.ObjectSections.Values)
                {
                    if (!m_objectsByTasks.ContainsKey(objectSection.ObjectId))
                    {
                        QuadriTaskDefinition taskDefinition = FindTaskDefinition(taskTree, objectSection);
                        if (null == taskDefinition)
                        {
                            // Such object sections keep whatever TaskGuid they already had.
                            continue;
                        }

                        Guid taskGuid = taskDefinition.GUID;
                        m_objectsByTasks[objectSection.ObjectId] = taskGuid;
                    }

                    Guid taskGuid1 = m_objectsByTasks[objectSection.ObjectId];
                    objectSection.TaskGuid = taskGuid1;
                }
            }

            return;
        }

        public void SetTaskGuid(List<Section> result, Guid taskGuid)
        {
            foreach (Section section in result)
            {
                foreach (ObjectSection objectSection in section.ObjectSections.Values)
                {
                    objectSection.TaskGuid = taskGuid;
                }
            }
        }

        private QuadriTaskDefinition FindTaskDefinition(QuadriTaskTree taskTree, ObjectSection objectSection)
        {
            // ObjectId is a long but is narrowed to int for the tree lookup.
            List<QuadriTaskDefinition> taskDefinitions2 = taskTree.GetTaskDefinitions((int)objectSection.ObjectId);

            if (null != taskDefinitions2)
            {
                if (taskDefinitions2.Count > 0)
                {
                    // For alignment objects, a task whose type tag matches the alignment
                    // serializer's tag is preferred; otherwise, and for every other object type,
                    // the first definition is used.
                    if ((objectSection.ObjectType == ObjectSection.ObjectTypeType.Alignment) || (objectSection.ObjectType == ObjectSection.ObjectTypeType.AlignmentNoVerticalCurve))
                    {
                        Novapoint.Core.IO.AlignmentTaskSerializer axsSerializer = new Novapoint.Core.IO.AlignmentTaskSerializer();
                        foreach (QuadriTaskDefinition taskDefinition3 in taskDefinitions2)
                        {
                            if (taskDefinition3.TaskTypeTag == axsSerializer.Tag)
                            {
                                return taskDefinition3;
                            }
                        }
                    }

                    return taskDefinitions2[0];
                }
            }

            // A null or empty definition list means the object has no task definition.
            return null;
        }

    }
}
