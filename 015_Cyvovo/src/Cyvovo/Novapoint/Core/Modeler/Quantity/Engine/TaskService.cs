using System;
using System.Collections.Generic;
using System.IO;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// The quantity engine's access to a task of a model by its GUID: its properties, its main project file
    /// (attachment) and the features of its result.
    /// </summary>
    public static class TaskService
    {
        /// <summary>The name of the collection of a task's result features.</summary>
        public const string ResultCollection = "RESULT";

        /// <summary>
        /// The features of the task's last result (collection "RESULT"); empty when the task has none.
        /// </summary>
        public static List<QuadriFeatureItem> QueryFeatureItems(string taskGUID, QuadriModel model, string collection)
        {
            if (collection != ResultCollection)
                throw new ArgumentException("Only the result collection of a task can be queried", "collection");
            var items = new List<QuadriFeatureItem>();
            QuadriTaskExecution execution = Find(taskGUID, model).LastExecution;
            if (execution == null || execution.ResultQuery == null)
                return items;
            QuadriFeatureQuery query = execution.ResultQuery;
            query.ModelId = model.ModelId;
            var features = model.RunQueryInMemory(query) as QuadriFeatureSet;
            for (int i = 0; features != null && i < features.Count; i++)
                items.Add(features.GetItem(i));
            return items;
        }

        /// <summary>The task's text property, null when it has none.</summary>
        public static string GetStringProperty(string taskGUID, string name, QuadriModel model)
        {
            return Find(taskGUID, model).Properties.TryGetStringProperty(name);
        }

        /// <summary>The task's yes/no property, false when it has none.</summary>
        public static bool GetBooleanProperty(string taskGUID, string name, QuadriModel model)
        {
            TaskPropertyHelper properties = Find(taskGUID, model).Properties;
            return properties.ContainsBooleanProperty(name) && properties.get_BooleanProperties(name);
        }

        /// <summary>The task's number property, 0 when it has none.</summary>
        public static double GetDoubleProperty(string taskGUID, string name, QuadriModel model)
        {
            TaskPropertyHelper properties = Find(taskGUID, model).Properties;
            return properties.ContainsDoubleProperty(name) ? properties.get_DoubleProperties(name) : 0.0;
        }

        /// <summary>The full path of the task's main project file (its attachment), null when it has none.</summary>
        public static string GetTaskAttachment(string taskGUID, QuadriModel model)
        {
            QuadriTaskDefinition task = Find(taskGUID, model);
            if (!task.Properties.ContainsAttachmentProperty("MainProjectFile"))
                return null;
            string name = task.Properties.get_AttachmentProperties("MainProjectFile");
            return String.IsNullOrEmpty(name) ? null : Path.Combine(model.GetModelPath(), TaskSerializerBase.GetAttachmentFolderName(task), name);
        }

        /// <summary>
        /// The tasks right under the task (a composite task's children), in their order.
        /// </summary>
        public static List<Task> GetChildTasks(string taskGUID, QuadriModel model)
        {
            var tasks = new List<Task>();
            var folder = Find(taskGUID, model) as ITaskFolder;
            if (folder == null)
                return tasks;
            foreach (ITaskType type in folder.SubTaskTypes)
            {
                var task = type as QuadriTaskDefinition;
                if (task != null)
                    tasks.Add(new Task { Name = task.Name, GUID = task.GUID.ToString(), TypeTag = task.TaskTypeTag });
            }
            return tasks;
        }

        /// <summary>
        /// The GUID as Base64 text of its bytes (Guid.ToByteArray order), the way the water and sewer
        /// program's files name a trench task; an empty GUID for an empty text.
        /// </summary>
        public static string EncodeBase64GUID(string taskGUID)
        {
            Guid guid = string.IsNullOrEmpty(taskGUID) ? Guid.Empty : new Guid(taskGUID);
            return Convert.ToBase64String(guid.ToByteArray());
        }

        /// <summary>The task of the model whose GUID is given (in any of its written forms).</summary>
        internal static QuadriTaskDefinition Find(string taskGUID, QuadriModel model)
        {
            Guid guid = new Guid(taskGUID);
            QuadriTaskDefinition task = Find(model.TaskRoot, guid);
            if (task == null)
                throw new ArgumentException("The model has no task " + taskGUID, "taskGUID");
            return task;
        }

        static QuadriTaskDefinition Find(ITaskFolder folder, Guid guid)
        {
            foreach (ITaskType type in folder.SubTaskTypes)
            {
                var task = type as QuadriTaskDefinition;
                if (task != null && task.GUID == guid)
                    return task;
                var subFolder = type as ITaskFolder;
                QuadriTaskDefinition found = subFolder == null ? null : Find(subFolder, guid);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
