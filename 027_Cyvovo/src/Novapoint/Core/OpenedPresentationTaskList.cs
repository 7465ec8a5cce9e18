/*
 * Keeps the presentation tasks a binder had open, saves them as XML and reopens them later. Each
 * entry is a task identifier made of a model GUID and a task GUID. Add and Remove tell the owning
 * binder it changed; ReadFromXML and Clear replace or empty the list without doing so. Reading
 * accepts both the GUID form and an older integer task id form. It keeps only tasks still found
 * through the binder's models and logs and skips the rest. RunPresentationTasks then hands each
 * stored task to the registry's Open performer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    public class OpenedPresentationTaskList
    {
        /// <summary>
        /// Element names shared by WriteToXML and ReadFromXML; TAG_TASK_ID is only read, for the
        /// older format.
        /// </summary>
        private const string TAG_OPENED_PRESENTATION_TASKS = "OpenedPresentationTasks";
        private const string TAG_PRESENTATION_TASK = "PresentationTask";
        private const string TAG_MODEL_ID = "ModelID";
        private const string TAG_TASK_ID = "TaskID";
        private const string TAG_TASK_GUID = "TaskGUID";

        /// <summary>
        /// Walked in insertion order by RunPresentationTasks and WriteToXML; Add keeps it free of
        /// equal entries.
        /// </summary>
        private List<TaskIdentifier> m_presentationTasks = new List<TaskIdentifier>();
        /// <summary>
        /// Used to mark the binder modified and to look up models by GUID; never null after
        /// construction.
        /// </summary>
        private Binder m_Owner;

        private static readonly ILog m_Log = LogManager.GetLogger(typeof(OpenedPresentationTaskList));

        /// <summary>
        /// The owner is stored before its null check, but the check still throws before any XML is
        /// read.
        /// </summary>
        public OpenedPresentationTaskList(Binder owner, XmlElement binderNode)
        {
            m_Owner = owner;
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            if (binderNode == null)
            {
                throw new ArgumentNullException("binderNode");
            }
            ReadFromXML(binderNode);
        }

        public OpenedPresentationTaskList(Binder owner)
        {
            m_Owner = owner;
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
        }

        public void Add(TaskIdentifier presentationTaskIdentifier)
        {
            if (presentationTaskIdentifier == null)
            {
                throw new ArgumentNullException("presentationTaskIdentifier");
            }
            // Contains uses TaskIdentifier's equality, so adding an equal identifier again leaves
            // one entry and does not mark the binder modified.
            if (m_presentationTasks.Contains(presentationTaskIdentifier) == false)
            {
                m_presentationTasks.Add(presentationTaskIdentifier);
                m_Owner.MarkModified();
            }
        }

        public void Remove(TaskIdentifier presentationTaskIdentifier)
        {
            if (presentationTaskIdentifier == null)
            {
                throw new ArgumentNullException("presentationTaskIdentifier");
            }
            // List.Remove returns false when the identifier is absent, and then the binder is left
            // unmodified.
            if (m_presentationTasks.Remove(presentationTaskIdentifier))
            {
                m_Owner.MarkModified();
            }
        }

        public int Count
        {
            get
            {
                return m_presentationTasks.Count;
            }
        }

        public void RunPresentationTasks()
        {
            if (m_presentationTasks.Count != 0)
            {
                ITaskPerformerRegistry taskPerformerRegistry = QuadriModel.ConfigurationParams.TaskPerformerRegistry;
                foreach (TaskIdentifier taskId in m_presentationTasks)
                {
                    // Each task is looked up again by its GUIDs; one that cannot be found is
                    // logged and skipped, and the loop goes on.
                    QuadriTaskDefinition task = FindTask(taskId);

                    if (task == null)
                    {
                        Guid taskGuid = taskId.TaskGuid;
                        m_Log.WarnFormat("ReOpening presentation task failed. Could not find task with GUID {0}.", taskGuid);
                    }
                    else
                    {
                        string taskTypeTag = task.TaskTypeTag;
                        ITaskPerformer taskPerformer = taskPerformerRegistry.FindTaskPerformer(taskTypeTag, TaskPerformerVerb.Open);
                        if (taskPerformer == null)
                        {
                            object[] logargs = {};
                            m_Log.Warn(string.Format("ReOpening presentation task failed. Could not find taskperformer for loaded task.", logargs));
                        }
                        else
                        {
                            // CanPerformTask is checked first, so a performer that refuses the
                            // task produces a warning instead of a call.
                            if (taskPerformer.CanPerformTask(task))
                            {
                                taskPerformer.PerformTask(task);
                            }
                            else
                            {
                                object[] logargs = {};
                                m_Log.Warn(string.Format("ReOpening presentation task failed. Could not perform presentation task.", logargs));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one PresentationTask element with ModelID and TaskGUID children per entry, inside
        /// one OpenedPresentationTasks element. It always uses the GUID form, and an empty list
        /// still writes the outer element.
        /// </summary>
        public void WriteToXML(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(TAG_OPENED_PRESENTATION_TASKS);
            foreach (TaskIdentifier taskId in m_presentationTasks)
            {
                xmlWriter.WriteStartElement(TAG_PRESENTATION_TASK);

                xmlWriter.WriteStartElement(TAG_MODEL_ID);
                Guid modelGuid = taskId.ModelId;
                xmlWriter.WriteString(modelGuid.ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement(TAG_TASK_GUID);
                Guid taskGuid = taskId.TaskGuid;
                xmlWriter.WriteString(taskGuid.ToString());
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        public void ReadFromXML(XmlElement binderNode)
        {
            // Reading replaces the whole list and does not mark the binder modified.
            m_presentationTasks.Clear();
            foreach (XmlNode currentNode in binderNode.SelectNodes(TAG_OPENED_PRESENTATION_TASKS + "/" + TAG_PRESENTATION_TASK))
            {
                // Detect what older format we used...
                XmlNode taskIdNode = currentNode.SelectSingleNode(TAG_TASK_ID);

                Guid modelGuid = new Guid();
                // Both formats need the model GUID, so an entry with a missing or unreadable
                // ModelID is skipped before either branch.
                if (ReadGuidFromXmlNode(currentNode.SelectSingleNode(TAG_MODEL_ID), "Model ID", ref modelGuid) == false)
                {
                    continue;
                }

                // No TaskID child means the GUID form; the identifier is kept only if FindTask
                // still resolves it.
                if (taskIdNode == null)
                {
                    Guid taskGuid = new Guid();
                    if (ReadGuidFromXmlNode(currentNode.SelectSingleNode(TAG_TASK_GUID), "Task GUID", ref taskGuid))
                    {
                        TaskIdentifier taskIdentifier = new TaskIdentifier(modelGuid, taskGuid);
                        if (FindTask(taskIdentifier) != null)
                        {
                            m_presentationTasks.Add(taskIdentifier);
                        }
                        else
                        {
                            m_Log.WarnFormat("Loading of saved presentation task failed. Task with GUID {0} not found.", taskGuid);
                        }
                    }
                    continue;
                }
                else
                {
                    try
                    {
                        // Older form: the integer id is resolved to a task and stored as that
                        // task's GUID identifier, so the next WriteToXML saves it in the GUID
                        // form. Only FormatException is caught here; a number outside the int
                        // range raises OverflowException out of this method.
                        int taskID = Convert.ToInt32(taskIdNode.InnerText);
                        QuadriTaskDefinition task = FindTask(modelGuid, taskID);
                        if (task != null)
                        {
                            m_presentationTasks.Add(task.GetIdentifier());
                        }
                        else
                        {
                            m_Log.WarnFormat("Loading of saved presentation task failed. Task with id {0} not found.", taskID);
                        }
                    }
                    catch (FormatException fe)
                    {
                        m_Log.Error(string.Format("Loading of saved presentation task failed. Could not parse TaskId '{0}'.", taskIdNode.InnerText), fe);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the model by GUID through the owner and searches its task index by integer id.
        /// Returns null when the model is missing or not a QuadriModel, or when the task is absent.
        /// </summary>
        private QuadriTaskDefinition FindTask(Guid modelId, int taskId)
        {
            QuadriTaskDefinition task = null;
            QuadriModel model = m_Owner.FindModel(modelId) as QuadriModel;
            if (model != null)
            {
                task = model.TaskTree.TaskIndex.FindTaskDefinition(taskId);
            }
            return task;
        }

        /// <summary>
        /// GUID lookup used by both reading and running: a null identifier throws, while an unknown
        /// model or task gives null.
        /// </summary>
        public QuadriTaskDefinition FindTask(TaskIdentifier taskIdentifier)
        {
            if (taskIdentifier == null)
            {
                throw new ArgumentNullException("taskIdentifier");
            }
            QuadriTaskDefinition task = null;
            Guid modelGuid = taskIdentifier.ModelId;
            QuadriModel model = m_Owner.FindModel(modelGuid) as QuadriModel;
            if (model != null)
            {
                Guid taskGuid = taskIdentifier.TaskGuid;
                task = model.TaskTree.TaskIndex.FindTaskDefinition(taskGuid);
            }
            return task;
        }

        public void Clear()
        {
            m_presentationTasks.Clear();
        }


        /// <summary>
        /// On success stores the parsed GUID in guid and returns true. On a missing node or any
        /// parse exception it logs an error, leaves guid unchanged and returns false.
        /// </summary>
        private bool ReadGuidFromXmlNode(XmlNode xmlNode, string idDescription, ref Guid guid)
        {
            if (xmlNode == null)
            {
                m_Log.ErrorFormat("Loading of saved presentation task failed. Missing {0}", idDescription);
                return false;
            }
            string idString = xmlNode.InnerText;
            try
            {
                Guid newGuid = new Guid(idString);
                guid = newGuid;
                return true;
            }
            catch (Exception e)
            {
                m_Log.Error(string.Format("Loading of saved presentation task failed. Invalid {0} '{1}'", idDescription, idString), e);
                return false;
            }
        }
    }
}
