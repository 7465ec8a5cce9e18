/*
 * Base for design tools whose task carries one main project file plus a set of further project
 * files. On initialize, the options are filled from an AttachedProjectFileTaskSerializerBase. On
 * store, they are written back only when the options are dirty, and then read back from the
 * serializer so the options show what it actually kept. Both paths cast the serializer, so any
 * other serializer type throws an InvalidCastException.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public abstract class AttachedProjectFileToolBase : DesignToolBase
    {
        protected AttachedProjectFileToolBase(AttachedProjectFileToolOptions toolOptions,bool useCompositeTaskDefinitions)
            : base(toolOptions, useCompositeTaskDefinitions)
        { }

        protected AttachedProjectFileToolBase(AttachedProjectFileToolOptions toolOptions)
            : base(toolOptions)
        { }

        public new AttachedProjectFileToolOptions Options
        {
            get { return ((AttachedProjectFileToolOptions)(base.Options)); }
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null) throw new ArgumentNullException("taskSerializer");
            // Null is rejected first; a serializer of another type fails on this cast, before
            // BeginUpdate, so no update bracket is left open.
            var projectFileTaskSerializer = (AttachedProjectFileTaskSerializerBase)taskSerializer;
            var options = Options;
            options.BeginUpdate();
            try
            {
                options.MainProjectFileName = projectFileTaskSerializer.MainProjectFile;
                options.MiscProjectFiles = projectFileTaskSerializer.MiscProjectFiles;
                options.IsFromExisting = projectFileTaskSerializer.IsFromExisting;
                if (Helper.InEditMode) options.IsDirty = false;  // sätt IsDirty till false för verktyg eftersom kalkylhuset initieras på ett felaktigt sätt
                var miscProjectFiles = options.MiscProjectFiles;
                // MiscProjectFiles may be null, in which case nothing is logged.
                if (null != miscProjectFiles)
                {
                    m_Log.Debug(string.Format("{0} misc project files to be attached:{1}", 
                        miscProjectFiles.Length, 
                        string.Join(Environment.NewLine, miscProjectFiles)));
                }
            }
            finally
            {
                // EndUpdate runs even if one of the property assignments throws.
                options.EndUpdate();
            }
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            if (serializer == null) throw new ArgumentNullException("serializer");
            var projectFileTaskSerializer = (AttachedProjectFileTaskSerializerBase)serializer;
            var options = Options;
            // Options that are not dirty mean nothing changed since they were loaded, so the
            // serializer is left as it is.
            if (!options.IsDirty)
            {
                m_Log.Debug(
                    string.Format("StoreOptions IsDirty=false => aborting [Task:{0}]",
                    Helper.CurrentTaskDefinition));
                return;
            }
            m_Log.Debug(string.Format("StoreOptions [options.MainProjectFile:{0}, Task:{1}]",
                        options.MainProjectFileName, Helper.CurrentTaskDefinition));
            projectFileTaskSerializer.ApplyMainProjectFile(options.MainProjectFileName);
            // When the main project file exists on disk, its folder is passed along with the misc
            // files; otherwise the misc files are applied without a folder.
            if (File.Exists(options.MainProjectFileName))
                projectFileTaskSerializer.ApplyMiscProjectFiles(options.MiscProjectFiles, Path.GetDirectoryName(options.MainProjectFileName));
            else
                projectFileTaskSerializer.ApplyMiscProjectFiles(options.MiscProjectFiles);
            options.BeginUpdate();
            try
            {
                // Reading the values back after applying them lets the options take the form the
                // serializer stored. Clearing IsDirty makes a second store call return early
                // instead of reapplying the same values.
                options.MainProjectFileName = projectFileTaskSerializer.MainProjectFile;
                options.MiscProjectFiles = projectFileTaskSerializer.MiscProjectFiles;
                options.IsDirty = false;
            }
            finally
            {
                options.EndUpdate();
            }
        }

        /// <summary>
        /// One logger for the class, named after its declaring type.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    }
}
