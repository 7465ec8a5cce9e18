using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Finds a model's project rule tasks (tag <see cref="ProjectRuleTaskSerializer.TAG"/>), the folders their rule
    /// files are kept in (each task's attachment folder), and stores rule files on them.
    /// </summary>
    public static class ProjectRuleTaskHelper
    {
        /// <summary>
        /// All project rule tasks of <paramref name="model"/>, at every level of its task tree; none without a model.
        /// </summary>
        public static List<QuadriTaskDefinition> GetAllProjectRuleTasks(this QuadriModel model)
        {
            if (model == null)
                return new List<QuadriTaskDefinition>();
            return model.TaskTree.GetAllTaskDefinitions()
                .Where(t => string.Equals(t.TaskTypeTag, ProjectRuleTaskSerializer.TAG, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// The rule folders of every project rule task of <paramref name="model"/>.
        /// </summary>
        public static List<string> GetProjectRuleFolders(QuadriModel model)
        {
            return GetAllProjectRuleTasks(model).Select(GetBasePath).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// The rule folders of every project rule task of <paramref name="model"/> (the active model when null),
        /// followed by the sub folders that hold its rule files of kind <paramref name="type"/>.
        /// </summary>
        public static List<string> GetProjectRuleFolders(ProjectRuleType type, QuadriModel model = null)
        {
            model = model ?? ApplicationBase.DataManager?.ActiveModel as QuadriModel;
            var folders = new List<string>();
            foreach (var task in GetAllProjectRuleTasks(model))
            {
                var serializer = new ProjectRuleTaskSerializer();
                serializer.Initialize(task);
                folders.Add(GetBasePath(task));
                folders.AddRange((GetRuleFiles(serializer, type) ?? new string[0])
                    .Where(f => !string.IsNullOrEmpty(f)).Select(Path.GetDirectoryName));
            }
            return folders.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>
        /// The folder of <paramref name="model"/> where the rule files of <paramref name="taskDefinition"/> are kept;
        /// every kind of rule shares the task's attachment folder.
        /// </summary>
        public static string GetProjectRuleFolder(QuadriModel model, QuadriTaskDefinition taskDefinition, ProjectRuleType type)
        {
            return Path.Combine(model.GetModelPath(), TaskSerializerBase.GetAttachmentFolderName(taskDefinition));
        }

        /// <summary>
        /// The folder where the rule files of <paramref name="task"/> are kept, in the task's own model.
        /// </summary>
        public static string GetProjectRuleFolder(QuadriTaskDefinition task)
        {
            return GetProjectRuleFolder(task.Model, task, ProjectRuleType.ConversionRule);
        }

        /// <summary>
        /// The folder that rule files saved on <paramref name="taskDefinition"/> keep their sub folders under.
        /// </summary>
        public static string GetBasePath(QuadriTaskDefinition taskDefinition)
        {
            return GetProjectRuleFolder(taskDefinition);
        }

        /// <summary>
        /// Stores the template files <paramref name="paths"/> on the project rule task <paramref name="taskDefinition"/>,
        /// keeping their sub folders under <paramref name="basePath"/>.
        /// </summary>
        public static void SaveTemplateToTask(string[] paths, string basePath, QuadriTaskDefinition taskDefinition)
        {
            var serializer = new ProjectRuleTaskSerializer();
            serializer.Initialize(taskDefinition);
            serializer.ApplyProjectRules(ProjectRuleType.ProcessTemplate, paths, basePath);
        }

        /// <summary>
        /// Adds the rule file of <paramref name="info"/>, under its suggested name, to the conversion rules of its project
        /// rule task, and points the info at it.
        /// </summary>
        public static void SaveAsProjectRuleAttachement(ConversionFileInfo info)
        {
            var serializer = new ProjectRuleTaskSerializer();
            serializer.Initialize(info.ProjectRuleTask);
            var name = info.FullFilenameSuggestion;
            var rules = (serializer.ConversionRules ?? new string[0]).ToList();
            rules.Add(name);
            info.FullFilename = name;
            serializer.ConversionRules = rules.ToArray();
        }

        private static string[] GetRuleFiles(ProjectRuleTaskSerializer serializer, ProjectRuleType type)
        {
            switch (type)
            {
                case ProjectRuleType.ConversionRule:
                    return serializer.ConversionRules;
                case ProjectRuleType.DrawingRule:
                    return serializer.DrawingRules;
                case ProjectRuleType.LayerMapping:
                    return serializer.LayerMappings;
                case ProjectRuleType.Template:
                    return serializer.TaskTemplates;
                case ProjectRuleType.AutoCheckRule:
                    return serializer.AutoCheckRules;
                default:
                    return null;
            }
        }
    }
}
