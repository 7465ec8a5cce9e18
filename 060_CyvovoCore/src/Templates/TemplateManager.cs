using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Templates
{
    /// <summary>
    /// Keeps the categories of templates a user chooses from (installed, user, project rule
    /// templates ...). A category is made from template definition files: each file's header (name,
    /// description, icon, the models it is meant for) is read, and only the templates meant for
    /// the given models are kept. The whole template (its containers and wizard pages) is read
    /// from its file when it is used.
    /// </summary>
    public class TemplateManager
    {
        public List<TemplateCategory> TemplateCategories { get; } = new List<TemplateCategory>();

        /// <summary>
        /// Reads the whole template from its definition file; null when the file holds none.
        /// </summary>
        public Template ReadTemplate(string file)
        {
            return new TemplateSectionHandler().Read(file, new TemplateReadArgs(TemplateReadType.Deep)).OfType<Template>().FirstOrDefault();
        }

        /// <summary>
        /// A category of the templates (and template folders) whose definition files the infos name.
        /// </summary>
        /// <param name="infos">The template definition files.</param>
        /// <param name="models">The models the templates are for; null keeps every template.</param>
        public static TemplateCategory CreateCategoryFromInfo(IEnumerable<TemplateItemInfoBase> infos, IEnumerable<ModelInfo> models)
        {
            return CreateCategoryFromFiles(infos?.Where(i => i != null).Select(i => i.File), models);
        }

        /// <summary>
        /// A category of the templates (and template folders) defined in the files. A template that
        /// names the models it is meant for is kept only when one of them is compatible with one of
        /// the given models.
        /// </summary>
        /// <param name="files">The template definition files.</param>
        /// <param name="models">The models the templates are for; null keeps every template.</param>
        public static TemplateCategory CreateCategoryFromFiles(IEnumerable<FileInfo> files, IEnumerable<ModelInfo> models)
        {
            var category = new TemplateCategory();
            if (files == null)
            {
                return category;
            }
            List<ModelInfo> modelList = models?.ToList();
            var shallow = new TemplateReadArgs(TemplateReadType.Shallow);
            foreach (FileInfo file in files.Where(f => f != null))
            {
                TemplateItemBase item = new TemplateSectionHandler().Read(file.FullName, shallow).OfType<TemplateItemBase>().FirstOrDefault()
                                        ?? new TemplateFolderSectionHandler().Read(file.FullName, shallow).OfType<TemplateItemBase>().FirstOrDefault();
                if (item != null && IsMeantFor(item, modelList))
                {
                    category.TemplateItems.Add(item);
                }
            }
            return category;
        }

        private static bool IsMeantFor(TemplateItemBase item, List<ModelInfo> models)
        {
            return models == null || item.ModelInfos == null || item.ModelInfos.Count == 0 || item.ModelInfos.Any(info => info.IsCompatible(models));
        }

        /// <summary>
        /// Names a template definition file that the configuration holds.
        /// </summary>
        public class TemplateItemInfoBase
        {
            public TemplateItemInfoBase(FileInfo file)
            {
                File = file;
            }

            public FileInfo File { get; }

            /// <summary>
            /// The file's path below the folder it was found in, e.g. "OtherLine\\Default.Template.xml".
            /// </summary>
            public string RelativeName { get; set; }
        }
    }
}
