/*
 * Loads a task tree from a template file into a model. TaskFileSectionHandler resolves the File
 * child of a Tasks section against CurrentFilenameFolder and returns a TasksTemplateFileInfo.
 * TaskFileApplier later takes that object, or a plain FileInfo, and loads the file as a read-only
 * QuadriTaskTree. It then copies the tree's root into the receiving QuadriModel's task root.
 */
using System;
using System.IO;
using System.Xml;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Log;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;

using Log4Net = log4net;

namespace Cyvovo.Novapoint.Wizard
{
    public class TaskFileApplier : DataApplier
    {
        /// <summary>
        /// The receiver is checked before data. A receiver that is not a QuadriModel is silently
        /// ignored even when data is null, while null data with a valid model throws
        /// ArgumentNullException.
        /// </summary>
        public override void Apply(object data, object receiver)
        {
            var model = receiver as QuadriModel;
            if (model == null) return;

            if (data == null) throw new ArgumentNullException("data");

            var dataObj = data as TasksTemplateFileInfo;
            // Accepts either the template wrapper or a bare FileInfo. Any other type, or a wrapper
            // whose FileInfo is null, ends in the ArgumentException below.
            FileInfo fileInfo = dataObj != null ? dataObj.FileInfo : data as FileInfo;
            if (fileInfo == null)
                throw new ArgumentException("Not a valid TasksTemplateFileInfo object", "data");

            // The tree must be loaded before Root is inspected. A loaded tree without a root
            // leaves the model untouched.
            var srcTree = new QuadriTaskTree(fileInfo.FullName, FileAccess.Read);
            srcTree.Load();

            if (srcTree.Root != null)
            {
                var selecter = new QuadriFeatureIdList();
                // The copy receives OverwriteSource and an empty QuadriFeatureIdList as selector.
                // How these shape the result is decided inside CopyUsingSelectedMethod.
                var args = new QuadriModelCopyArgs { SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.OverwriteSource };

                model.TaskRoot.CopyUsingSelectedMethod(srcTree.Root, selecter, args);
            }
        }
    }

    public class TaskFileSectionHandler : SectionHandlerBase
    {
        #region Public constants

        public const string TAG_TASKS = "Tasks";
        public const string TAG_FILE = "File";
        #endregion

        #region Public Methods

        /// <summary>
        /// Uses the same reading rule as the other file sections. It returns null for a null node
        /// or another tag, takes the last File child and combines it with the current template
        /// folder.
        /// </summary>
        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            TasksTemplateFileInfo ret = null;
            var filename = "";
            if (xNode == null) return ret;

            if (xNode.LocalName == TAG_TASKS)
            {
                foreach (XmlNode node in xNode.ChildNodes)
                {
                    switch (node.LocalName)
                    {
                        case TAG_FILE:
                            filename = node.InnerText;
                            break;
                        default:
                            break;

                    }
                }

                ret = new TasksTemplateFileInfo(Path.Combine(CurrentFilenameFolder, filename));
            }
            return ret;
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_TASKS);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }

#region FileInfo classes
    /// <summary>
    /// Wrapper the applier unpacks through its FileInfo property.
    /// </summary>
    internal class TasksTemplateFileInfo : TemplateFileInfoBase
    {
        public TasksTemplateFileInfo()
            : base(null)
        { }

        public TasksTemplateFileInfo(FileInfo fileInfo)
            : base(fileInfo)
        { }

        public TasksTemplateFileInfo(string filename): base(new FileInfo(filename))
        {
            
        }
    }
#endregion FileInfo classes

}
