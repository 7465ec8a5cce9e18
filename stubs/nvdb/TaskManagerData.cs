// Stand-in for the native model engine (nvdb): the task tree of a model, kept in memory and in its task file.

namespace nvdb
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The task tree of a model (its task file): the root folder with all task types below it. Save writes it as XML,
    /// Load reads it back; ids are given out by the tree and kept in the file.
    /// </summary>
    public sealed class TaskManagerData
    {
        public string FileName;
        public int NextId = 1;
        public TaskTypeData Root;

        /// <summary>A tree holding only its root folder.</summary>
        public static TaskManagerData CreateNew(string fileName)
        {
            TaskManagerData tree = new TaskManagerData();
            tree.FileName = fileName;
            tree.Root = tree.CreateTaskType(TaskType.Folder, string.Empty);
            return tree;
        }

        /// <summary>A new task type of <paramref name="kind"/>, not yet placed in a folder.</summary>
        public TaskTypeData CreateTaskType(TaskType kind, string name)
        {
            TaskTypeData taskType = new TaskTypeData();
            taskType.Id = NextId++;
            taskType.Tree = this;
            taskType.Kind = kind;
            taskType.Name = name ?? string.Empty;
            taskType.Guid = Guid.NewGuid();
            taskType.Date = DateTime.Now;
            return taskType;
        }

        /// <summary>A new execution of <paramref name="definition"/>.</summary>
        public TaskData CreateTask(TaskTypeData definition)
        {
            TaskData task = new TaskData();
            task.Id = NextId++;
            task.Time = DateTime.Now;
            definition.Tasks.Add(task);
            return task;
        }

        /// <summary>Writes the tree to <paramref name="fileName"/>.</summary>
        public void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            string tempFileName = fileName + ".tmp";
            using (XmlWriter writer = XmlWriter.Create(tempFileName, settings))
            {
                writer.WriteStartElement("TaskTree");
                writer.WriteAttributeString("nextId", NextId.ToString(CultureInfo.InvariantCulture));
                // The root folder's name and description also stand on the document element: a list of
                // task files (e.g. of process templates) shows each by those of its first element.
                writer.WriteAttributeString("name", Root.Name);
                writer.WriteAttributeString("description", Root.Description ?? string.Empty);
                WriteTaskType(writer, Root, true);
                writer.WriteEndElement();
            }
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(tempFileName, fileName);
            FileName = fileName;
            MarkSaved(Root);
        }

        /// <summary>Reads a tree written by <see cref="Save"/>.</summary>
        public static TaskManagerData Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            TaskManagerData tree = new TaskManagerData();
            tree.FileName = fileName;
            tree.NextId = int.Parse(document.DocumentElement.GetAttribute("nextId"), CultureInfo.InvariantCulture);
            tree.Root = tree.ReadTaskType((XmlElement)document.DocumentElement.SelectSingleNode("TaskType"), null);
            return tree;
        }

        /// <summary>
        /// A task type (with all below it) read from a TaskType element as <see cref="Save"/> writes it, outside any tree.
        /// </summary>
        public static TaskTypeData ReadTaskType(XmlElement element)
        {
            return new TaskManagerData().ReadTaskType(element, null);
        }

        /// <summary>
        /// <paramref name="taskType"/> as the task file holds it, without the task types below it (what a model server keeps
        /// of a task shared to it).
        /// </summary>
        public static string Record(TaskTypeData taskType)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                WriteTaskType(writer, taskType, false);
            return text.ToString();
        }

        /// <summary>
        /// Takes a task type written by <see cref="Record"/> (another model's, received from a model server) into the tree:
        /// the one of its GUID gets its name, description, date, properties, predecessors, successors and executions; one
        /// the tree does not hold is added, read-only (this model has not reserved it), to the folder of the GUID
        /// <paramref name="parent"/> (the root folder when the tree holds none). Executions get ids of the tree.
        /// </summary>
        public void Take(string record, Guid parent)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(record);
            TaskTypeData received = ReadTaskType(document.DocumentElement);
            TaskTypeData local = Find(Root, received.Guid);
            if (local == null)
            {
                local = CreateTaskType(received.Kind, received.Name);
                local.Guid = received.Guid;
                local.ReadOnly = true;
                local.Parent = Find(Root, parent) ?? Root;
                local.Parent.Children.Add(local);
            }
            local.Name = received.Name;
            local.Description = received.Description;
            local.Date = received.Date;
            local.IsUpdated = true;
            local.Predecessors.Clear();
            local.Predecessors.AddRange(received.Predecessors);
            local.Successors.Clear();
            local.Successors.AddRange(received.Successors);
            local.Properties.Values.Clear();
            foreach (var property in received.Properties.Values)
                local.Properties.Set(property.Key, property.Value.Kind, property.Value.Value).AttachmentType = property.Value.AttachmentType;
            local.Tasks.Clear();
            foreach (TaskData task in received.Tasks)
            {
                TaskData copy = CreateTask(local);
                copy.Time = task.Time;
                foreach (var property in task.Properties.Values)
                    copy.Properties.Set(property.Key, property.Value.Kind, property.Value.Value).AttachmentType = property.Value.AttachmentType;
            }
        }

        private static TaskTypeData Find(TaskTypeData folder, Guid guid)
        {
            if (folder.Guid == guid)
                return folder;
            foreach (TaskTypeData child in folder.Children)
            {
                TaskTypeData found = Find(child, guid);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The bytes <paramref name="taskType"/> takes in the task file, without the task types below it.</summary>
        public static ulong GetStreamSize(TaskTypeData taskType)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true }))
                    WriteTaskType(writer, taskType, false);
                return (ulong)stream.Length;
            }
        }

        private static void WriteTaskType(XmlWriter writer, TaskTypeData taskType, bool withChildren)
        {
            writer.WriteStartElement("TaskType");
            writer.WriteAttributeString("id", taskType.Id.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("kind", taskType.Kind.ToString());
            writer.WriteAttributeString("guid", taskType.Guid.ToString());
            writer.WriteAttributeString("name", taskType.Name);
            writer.WriteAttributeString("description", taskType.Description ?? string.Empty);
            writer.WriteAttributeString("date", taskType.Date.ToString("o", CultureInfo.InvariantCulture));
            writer.WriteAttributeString("readOnly", taskType.ReadOnly ? "true" : "false");
            foreach (Guid predecessor in taskType.Predecessors)
                writer.WriteElementString("Predecessor", predecessor.ToString());
            foreach (Guid successor in taskType.Successors)
                writer.WriteElementString("Successor", successor.ToString());
            taskType.Properties.Write(writer);
            foreach (TaskData task in taskType.Tasks)
            {
                if (task.IsTemporary)
                    continue;
                writer.WriteStartElement("Task");
                writer.WriteAttributeString("id", task.Id.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("time", task.Time.ToString("o", CultureInfo.InvariantCulture));
                task.Properties.Write(writer);
                writer.WriteEndElement();
            }
            if (withChildren)
            {
                foreach (TaskTypeData child in taskType.Children)
                    WriteTaskType(writer, child, true);
            }
            writer.WriteEndElement();
        }

        private TaskTypeData ReadTaskType(XmlElement element, TaskTypeData parent)
        {
            TaskTypeData taskType = new TaskTypeData();
            taskType.Tree = this;
            taskType.Id = int.Parse(element.GetAttribute("id"), CultureInfo.InvariantCulture);
            taskType.Kind = (TaskType)Enum.Parse(typeof(TaskType), element.GetAttribute("kind"));
            taskType.Guid = new Guid(element.GetAttribute("guid"));
            taskType.Name = element.GetAttribute("name");
            taskType.Description = element.GetAttribute("description");
            taskType.Date = DateTime.Parse(element.GetAttribute("date"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            taskType.ReadOnly = element.GetAttribute("readOnly") == "true";
            taskType.IsNew = false;
            taskType.Parent = parent;
            foreach (XmlElement predecessor in element.SelectNodes("Predecessor"))
                taskType.Predecessors.Add(new Guid(predecessor.InnerText));
            foreach (XmlElement successor in element.SelectNodes("Successor"))
                taskType.Successors.Add(new Guid(successor.InnerText));
            taskType.Properties.Read(element);
            foreach (XmlElement taskElement in element.SelectNodes("Task"))
            {
                TaskData task = new TaskData();
                task.Id = int.Parse(taskElement.GetAttribute("id"), CultureInfo.InvariantCulture);
                task.Time = DateTime.Parse(taskElement.GetAttribute("time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                task.Properties.Read(taskElement);
                task.Properties.IsChanged = false;
                task.IsNew = false;
                taskType.Tasks.Add(task);
            }
            foreach (XmlElement childElement in element.SelectNodes("TaskType"))
                taskType.Children.Add(ReadTaskType(childElement, taskType));
            return taskType;
        }

        private static void MarkSaved(TaskTypeData taskType)
        {
            taskType.IsNew = false;
            taskType.IsUpdated = false;
            foreach (TaskData task in taskType.Tasks)
            {
                task.IsNew = false;
                task.Properties.IsChanged = false;
            }
            foreach (TaskTypeData child in taskType.Children)
                MarkSaved(child);
        }
    }
}
