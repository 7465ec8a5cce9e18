using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress.Obsolete;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Representing the Binder with Object Models (IModel's - hereby referred to
    /// as 'Model') and objects (IObjectBase - referred to as 'Object') and
    /// relations between the objects.
    /// </summary>
    public partial class Binder : ModelSet, ISelectableObject, IDisposable
    {
        /// <summary>
        /// The default file extension of the Novapoint binder.
        /// </summary>
        public const string FileExtension = ".npbinder";

        /// <summary>
        /// Held only in this static field; the Current property reads and replaces it, and nothing
        /// in this class sets it on construction or clears it on dispose.
        /// </summary>
        private static Binder m_Current = null;

        static readonly ILog m_Log = LogManager.GetLogger(typeof(Binder));        
        
        /// <summary>
        /// Static, so every constructor call overwrites it; it is the version written into each
        /// saved file, and ReadFromXml compares loaded versions against it.
        /// </summary>
        static Version m_BinderVersion = null;

        private FileInfo m_FileInfo;
        private FileStream m_FileStream;
        private bool m_Disposed;

        private ObservableCollection<Object> m_RemoteImageGroups;
        private OpenedPresentationTaskList m_OpenedPresentationTaskList;

        private Cyvovo.Core.Interaction.EditManager m_EditManager;

        /// <summary>
        /// Set by ReadFromXmlVer2 when a model's stored id differs from the loaded one, so that
        /// Load leaves the binder marked as modified and the new id reaches disk on the next save.
        /// </summary>
        private bool m_KeepModifiedAfterLoad;
        private Cyvovo.Core.UI.Progress.IProgressItem m_LoadProgressItem;

        /// Undecided filename is decided by the user using the binder, set in SaveAs and should not 
        /// be used in Save This is also set by the CTor.
        private bool m_FileNameUndecided;

        /// <summary>
        /// Creates a new <see cref="Novapoint.Core.Binder"/> object instance with the 
        /// specified filename.
        /// </summary>
        /// <param name="filename">The filename of the binder.</param>
        public Binder(string filename)
        {
            // The fields are cleared first so that Dispose, called from the finally block on a
            // failed construction, sees a consistent state.
            m_FileInfo = null;
            m_FileStream = null;
            m_Disposed = false;

            // Let us be explicit about this
            if (null == filename)
            {
                m_FileNameUndecided = true;
            }
            else
            {
                m_FileNameUndecided = false;
            }

            // Any exception before this flag is set makes the finally block dispose the partly
            // built binder before the exception propagates.
            bool isInited = false;
            try
            {
                m_BinderVersion = new Version("2.2");

                if (null == filename)
                {
                    var binderName = DefaultBinderName;
                    if (string.IsNullOrWhiteSpace(DefaultBinderName))
                    {
                        // The braces hold a literal inside an interpolated string, so this always
                        // yields "Binder 1".
                        binderName = $"Binder {1}";
                    }
                    
                    // With no filename the binder points at a temporary path and FileNameUndecided
                    // stays true, so Save refuses it until SaveAs supplies a real name.
                    filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), binderName);
                }

                m_FileInfo = new FileInfo(filename);
                m_OpenedPresentationTaskList = new OpenedPresentationTaskList(this);

                m_RemoteImageGroups = new ObservableCollection<Object>();
                // A new binder starts modified because nothing of it is on disk yet.
                Modified = true;
                isInited = true;
            }
            finally
            {
                if (!isInited)
                {
                    Dispose();
                }
            }

        }

        /// <summary>
        /// Runs at most once; it closes the binder's open file handle, and afterwards every member
        /// that calls EnsureNotDisposed throws.
        /// </summary>
        void OnDispose()
        {
            if (!m_Disposed)
            {
                FileStream stream = m_FileStream;

                if (null != stream)
                {
                    stream.Close();
                }

                m_FileStream = null;
                m_FileInfo = null;
                m_Disposed = true;
            }

        }

        /// <summary>
        /// Gets or sets the currently active <see cref="QuadriModel"/>.
        /// The active model is any of the models contained in this binder; null while it is one
        /// that could not be loaded (an unloaded proxy).
        /// </summary>
        public QuadriModel ActiveModel
        {
            get
            {
                return base.ActiveModel as QuadriModel;
            }

            set
            {
                // Changing the active model changes the saved file content, so the binder is
                // marked modified.
                base.ActiveModel = value;

                Modified = true;
            }
        }

        /// <value>The filename of the binder.</value>
        public string Filename
        {
            get
            {
                this.EnsureNotDisposed();

                return m_FileInfo.FullName;
            }
        }

        /// <value>The name of the binder.</value>
        public string Name
        {
            get
            {
                EnsureNotDisposed();

                return System.IO.Path.GetFileNameWithoutExtension(m_FileInfo.Name);
            }
        }

        public override string ToString()
        {
            EnsureNotDisposed();

            return Name;
        }

        /// <value>The date at which the binder file was created.</value>
        public ValueType DateCreated
        {
            get
            {
                this.EnsureNotDisposed();
                return m_FileInfo.CreationTime;
            }
        }

        /// <value>The date at which the binder file was last modified.</value>
        public ValueType DateModified
        {
            get
            {
                this.EnsureNotDisposed();
                return m_FileInfo.LastWriteTime;
            }
        }

        public bool FileNameUndecided
        {
            get { return m_FileNameUndecided; }
        }

        public ObservableCollection<Object> RemoteImageGroups
        {
            get
            {
                return m_RemoteImageGroups;
            }
            set
            {
                m_RemoteImageGroups = value;
            }
        }

        /// <summary>
        /// Gets the edit manager for this Binder
        /// </summary>
        public Cyvovo.Core.Interaction.EditManager EditManager
        {
            get 
            {
                if (null == m_EditManager)
                {
                    // Created on first access and kept for the life of the binder.
                    m_EditManager = new Cyvovo.Core.Interaction.EditManager();
                }
                
                return m_EditManager;
            }
        }

        /// <summary>
        /// Executes all the default queries on the model.
        /// </summary>
        /// <param name="model">The model to run the queries on.</param>
        /// <remarks>
        /// This can for instance be used to run queries for a newly loaded model
        /// or and newly created lazy loaded query.
        /// </remarks>
        public void RunDefaultQueries(IModel model)
        {
            foreach (IQuery defaultQuery in model.CreateDefaultQueries())
            {
                // Query results are discarded; any result that is IDisposable is disposed at once.
                IDisposable res = model.RunQuery(defaultQuery) as IDisposable;
                if (res != null)
                    res.Dispose();
            }
        }

        /// <summary>
        /// Unloads the <see cref="Cyvovo.Core.Model.IModel"/> in the binder and replaces
        /// it with an <see cref="Cyvovo.Core.Model.UnloadedModelProxy"/>.
        /// </summary>
        /// <param name="model">The model to unload in this <see cref="Binder"/>.</param>
        public void UnloadModel(IModel model)
        {
            if (null == model)
                throw new ArgumentNullException("model");

            int pmIndex = Models.IndexOf(model);
            if (-1 == pmIndex)
                throw new ArgumentException(String.Format("The specified model '{0}' is not present in this binder.", model.Name));

            UnloadedModelProxy proxyModel = null;
            // The proxy resolves the model's file relative to the binder's folder, the same base
            // path used when loading.
            string basePath = System.IO.Path.GetDirectoryName(this.Filename);
            proxyModel = new UnloadedModelProxy(model, String.Empty, basePath);

            m_Log.Debug(String.Format(
                "Unload model '{0}' at index {1} replace with proxy model '{2}'",
                model.Name,
                pmIndex,
                proxyModel.Name));

            // The proxy takes the model's old index, so the order of models in the saved file is
            // kept.
            this.Models[pmIndex] = proxyModel;
        }

        /// <summary>
        /// Reloads the <see cref="Cyvovo.Core.Model.UnloadedModelProxy"/> into a
        /// <see cref="Cyvovo.Core.Model.IModel"/> and replaces the proxy in the binder
        /// with the loaded model.
        /// </summary>
        /// <param name="proxyModel">The proxy to reload.</param>
        /// <param name="loadingFailedCallback">The loading failed callback.</param>
        /// <param name="modelUpgradeCallback">The model upgrade callback.</param>
        public void ReloadModel(
            UnloadedModelProxy proxyModel,
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback)
        {
            string basePath = System.IO.Path.GetDirectoryName(this.Filename);
            // CreateModelFromXml returns an UnloadedModelProxy rather than null when loading
            // fails, so a failed reload can replace the proxy with a new proxy.
            IModel model = CreateModelFromXml(proxyModel.ModelElement, basePath, loadingFailedCallback, modelUpgradeCallback, null);
            if (model == null)
            {
                throw new System.NullReferenceException("Model is null! CreateModelFromXml should always return a valid model object.");
            }
            // The index is looked up after loading; if the proxy was removed in the meantime, the
            // loaded model is discarded and an exception is thrown.
            int pmIndex = Models.IndexOf(proxyModel);
            if (pmIndex != -1)
            {
                m_Log.Debug(String.Format(
                            "Reload model '{0}' at index {1} replace with model '{2}'",
                            proxyModel.Name,
                            pmIndex,
                            model.Name));

                Models[pmIndex] = model;
            }
            else
            {
                throw new ArgumentOutOfRangeException("pmIndex");
            }
        }

        /// <summary>
        /// Saves the XML file including modified models.
        /// </summary>
        /// <param name="savingFailedCallback">The callback to called if saving failed.</param>
        /// <returns>A value indication whether saving succeded or not.</returns>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown if the filename of the <see cref="Binder"/> is undecided. SaveAs should
        /// be used instead.
        /// </exception>
        public bool Save(ModelSavingFailed savingFailedCallback)
        {
            this.EnsureNotDisposed();

            // A binder with an undecided filename would otherwise be saved to its temporary path.
            if (m_FileNameUndecided)
            {
                throw new InvalidOperationException("Binder can not be saved because the filename is undecided. SaveAs should be used instead.");
            }

            Exception lastException = null;
            bool modelsSaved = true;
            m_Log.Debug(String.Format("Saving Binder '{0}'", m_FileInfo));
            OnSaving(EventArgs.Empty);

            // The first save opens and keeps the file open with FileShare.Read, so other processes
            // can read the file but not write to it while the binder is open.
            if (null == m_FileStream)
            {
                if (!m_FileInfo.Exists)
                {
                    string path = m_FileInfo.DirectoryName;
                    if (!Directory.Exists(path))
                        Directory.CreateDirectory(path);
                }

                // FileMode.Create truncates an existing file, so a new save never leaves old
                // content behind.
                m_FileStream = m_FileInfo.Open(
                    FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            }
            else
            {
                try
                {
                    // Reusing the held stream means truncating it before the write; if that fails,
                    // the stream is dropped and Save recurses to reopen the file.
                    m_FileStream.SetLength(0);
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    m_Log.Error(String.Format("Unable to access binder file '{0}'. File will be reopened.", m_FileInfo), lastException);
                    FileStream tmpStream = m_FileStream;
                    if (tmpStream!=null)
                    {
                        tmpStream.Dispose();
                    }
                    m_FileStream = null;
                    // The recursion takes the null-stream branch, so it reopens the file and goes
                    // no deeper.
                    return Save(savingFailedCallback);
                }

            }

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            // Fragment conformance means no XML declaration is written; the file starts directly
            // with the Binder element.
            writerSettings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter w = XmlWriter.Create(m_FileStream, writerSettings);

            WriteToXml(w);
            w.Close();
            m_FileStream.Flush();

            //to make sure binder doesnt see itself as modified after successfully saving
            Modified = false;

            QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(Binder));

            // Each model is saved separately; one failure is reported and the loop goes on, so the
            // remaining models are still saved.
            using (IEnumerator<IModel> models = this.Models.GetEnumerator())
            {
                while (models.MoveNext())
                {
                    IModel model = models.Current;
                    try
                    {
                        // Save only modified models.
                        if (!model.Modified)
                            continue;

                        // Save model and skip to next if successfull.
                        model.Save();
                        continue;
                    }
                    catch (Exception ex)
                    {
                        // We did not save the model.
                        modelsSaved = false;

                        // Save last exception.
                        lastException = ex;

                        if (null != savingFailedCallback)
                        {
                            QuadriModel qmodel = model as QuadriModel;
                            // Only QuadriModel exposes a file name; other models are reported with
                            // an empty string.
                            String fileName = null != qmodel ? qmodel.FileName : String.Empty;
                            savingFailedCallback(model.Name, fileName, lastException);
                        }
                        else
                        {

                            m_Log.Error(
                                String.Format(
                                "Saving of model '{0}' failed.",
                                model.Name),
                                lastException);
                        }
                    }
                }
            }

            OnSaved(EventArgs.Empty);
            m_Log.Info(String.Format("Binder '{0}' saved.", m_FileInfo));
            // True only if every modified model saved; the binder file itself has already been
            // written either way.
            return modelsSaved;
        }

        public bool SaveAs(string newFilename, ModelSavingFailed savingFailedCallback)
        {
            this.EnsureNotDisposed();

            // The handle on the old file is released so that Save opens the new path.
            FileStream stream = m_FileStream;
            if (null != stream)
            {
                stream.Close();
                m_FileStream = null;
            }

            m_FileInfo = new FileInfo(newFilename);
            //No longer undecided, because user has decided
            m_FileNameUndecided = false;
            bool r = Save(savingFailedCallback);
            // Raised after saving, because the name and path of the binder have changed.
            OnChanged(EventArgs.Empty);

            return r;
        }

        /// <summary>
        /// Loads the object models in from disk.
        /// </summary>
        /// <remarks>The object models are set to unmodified.</remarks>
        public void Load(
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback,
            BinderProgressReport progressCallback)
        {
            EnsureNotDisposed();
            // Reset on every load; ReadFromXmlVer2 may set it again while reading.
            m_KeepModifiedAfterLoad = false;
            if (null != progressCallback)
            {
                progressCallback(BinderProgressArgs.Create(null, Filename, BinderProgressEventType.LoadingBinderFile));
            }

            if (null == m_FileStream)
            {
                // The file must already exist because FileMode.Open is used; the handle stays open
                // with write access so later saves reuse it.
                m_FileStream = m_FileInfo.Open(
                                FileMode.Open,
                                FileAccess.ReadWrite,
                                FileShare.Read);
            }

            // Rewind stream.
            m_FileStream.Seek(0, SeekOrigin.Begin);

            try
            {
                // Load binder.

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(m_FileStream);

                m_Log.DebugFormat("Loading binder '{0}'", m_FileInfo.FullName);
                Stopwatch sw = Stopwatch.StartNew();

                //  The whole binder is contained in the root node.
                XmlElement binderNode = xmlDoc.DocumentElement;

                // Make sure this is a binder and not any other XML document.
                if (null != binderNode && binderNode.LocalName.Equals("Binder"))
                {
                    // Read Object Model sets.
                    this.ReadFromXml(
                        binderNode,
                        loadingFailedCallback,
                        modelUpgradeCallback,
                        progressCallback);
                    m_Log.DebugFormat("Binder loaded. Time used loading binder {0}ms", sw.ElapsedMilliseconds);
                }
                else
                {
                    throw new XmlException("No <Binder> root tag found.");
                }
            }
            finally
            {
                // Runs even when reading throws, so a failed load still clears the flag unless
                // ReadFromXmlVer2 asked to keep it.
                if (!m_KeepModifiedAfterLoad)
                {
                    //binder should not see itself as modified after successfully loading
                    Modified = false;
                }
            }
        }

        public void Load(
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback)
        {
            Load(
                loadingFailedCallback,
                modelUpgradeCallback,
                null);
        }

        /// <summary>
        /// Loads the object models in from disk; a model upgraded while loading reports its upgrade to
        /// <paramref name="progressItem"/>.
        /// </summary>
        public void Load(
            ModelLoadingFailed loadingFailedCallback,
            ModelUpgrade modelUpgradeCallback,
            BinderProgressReport progressCallback,
            Cyvovo.Core.UI.Progress.IProgressItem progressItem)
        {
            m_LoadProgressItem = progressItem;
            try
            {
                Load(loadingFailedCallback, modelUpgradeCallback, progressCallback);
            }
            finally
            {
                m_LoadProgressItem = null;
            }
        }

        /// <summary>
        /// Determines if this <see cref="Cyvovo.Novapoint.Core.Binder"/> contains a particular
        /// Quadri model.
        /// </summary>
        /// <param name="fileName">
        /// The filename of the <see cref="Cyvovo.Novapoint.Core.QuadriModel"/>.
        /// </param>
        /// <returns>A value indicating whether the Quadri model is present or not.</returns>
        public bool ContainsQuadriModel(String fileName)
        {
            return (null == FindQuadriModel(fileName)) ? false : true;
        }

        /// <summary>
        /// Finds the quadri model by filename.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The <see cref="QuadriModel"/> with the matching filename if found. 
        /// Otherwise null.</returns>
        public QuadriModel FindQuadriModel(String fileName)
        {
            if (null == fileName)
            {
                throw new ArgumentNullException("fileName");
            }

            using (IEnumerator<IModel> enumerator = Models.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    QuadriModel curModel = enumerator.Current as QuadriModel;
                    // File names are compared without regard to case.
                    if (null != curModel && fileName.Equals(curModel.FileName, StringComparison.OrdinalIgnoreCase))
                    {
                        return curModel;
                    }
                }
            }

            return null;
        }

        /// <value>The presentation task list.</value>
        public OpenedPresentationTaskList Presentations
        {
            get
            {
                OpenedPresentationTaskList presentationTaskList = m_OpenedPresentationTaskList;
                if (null == presentationTaskList)
                {
                    throw new InvalidOperationException("Presentation task list is null");
                }

                return presentationTaskList;
            }
        }

        #region IObjectBase overrides
        public virtual int CompareTo(IObjectBase other)
        {
            Binder otherBinder = other as Binder;
            if (null != otherBinder)
            {
                // The arguments are reversed, so binders sort by filename in descending order.
                return otherBinder.Filename.CompareTo(Filename);
            }

            return 1;
        }

        public virtual bool Equals(IObjectBase other)
        {
            if (other is Binder)
            {
                return base.Equals(other);
            }
            return false;
        }
        #endregion IObjectBase overrides

        /// <summary>
        /// This method will Close all models without saving them. All models which are configured 
        /// for write access will be rolled back to their backed up states. All models that did 
        /// not have write access will be left untouched.
        /// </summary>
        /// <param name="lockedFileCallback">This callback will be called when a file was locked and could not be accessed.</param>
        /// <exception cref="System.ArgumentNullException">If lockedFileCallback is null</exception>
        public void CloseAndRollback(Action<String> lockedFileCallback)
        {
            if (null == lockedFileCallback)
            {
                throw new ArgumentNullException("lockedFileCallback");
            }

            // Get all the files we need to rollback
            System.Collections.Generic.List<String> modelFilenames = new System.Collections.Generic.List<String>();
            using (IEnumerator<IModel> models = this.Models.GetEnumerator())
            {
                while (models.MoveNext())
                {
                    QuadriModel quadriModel = models.Current as QuadriModel;
                    if (null != quadriModel)
                    {
                        // Server models should also be rolled back because the user can not expect
                        // different behavior depending on the type of the model. 
                        if (quadriModel.Modified)
                        {
                            // Only Local and Server models are rolled back; other categories are
                            // left as they are.
                            if (quadriModel.Category == QuadriModelCategory.Local ||
                                quadriModel.Category == QuadriModelCategory.Server)
                            {
                                //Rolling the file back if and only if the model has write access. Rolling back 
                                //a model that does not have write access WILL result in unexpected behavior!
                                if (quadriModel.IsBackupInSync() == 1 && quadriModel.FileAccess.HasFlag(FileAccess.Write))
                                {
                                    modelFilenames.Add(quadriModel.FileName);
                                }
                            }
                        }
                    }
                }
            }

            m_Log.InfoFormat("CloseAndRollback Models to rollback: {0}", string.Join(", ", modelFilenames));

            if (null != this)
            {
                // We need to dispose the binder, to disconnect the models before the can roll them back.
                ((IDisposable)this).Dispose();
            }

            // Rollback the models.
            System.Collections.Generic.List<String> modelsNotSaved = new System.Collections.Generic.List<String>();
            foreach (String filename in modelFilenames)
            {
                // Any model that fails to roll back is collected and reported once at the end
                // instead of stopping the loop.
                if (!QuadriModel.SafeRollBack(filename, lockedFileCallback))
                {
                    modelsNotSaved.Add(filename);
                }
            }

            // Let the user know what happened
            if (modelsNotSaved.Count > 0)
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                var resources = new System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", assembly);
                string unformattedMessage = resources.GetString("FailedToRollBack");
                // The same message goes to the log with comma-separated names and to the user log
                // with one name per line.
                m_Log.FatalFormat(unformattedMessage, String.Join(", ", modelsNotSaved));
                ILog u = (ILog)QuadriModel.ConfigurationParams.UserLoggerProvider.GetUserLogger(typeof(Binder));
                u.FatalFormat(unformattedMessage, String.Join("\n", modelsNotSaved));
            }
        }

        /// <summary>
        /// Rolls back the model to the state it were in when the when the file was saved last time.
        /// </summary>
        /// <param name="model">The model to be rolled back.</param>
        /// <param name="lockedFileCallback">Code to be invoked when a file was locked and could not be accessed.</param>
        public void RollbackModel(IModel model, Action<String> lockedFileCallback)
        {
            QuadriModel quadriModel = model as QuadriModel;
            if (null != quadriModel)
            {
                // The result of the rollback is ignored; the callback is the only signal of a
                // locked file.
                QuadriModel.SafeRollBack(quadriModel.FileName, lockedFileCallback);
            }
        }


        /// <summary>
        /// Read the xml meta data about all models in the a <see cref="Binder"/> file
        /// </summary>
        /// <param name="binderFileName">The filename of the binder.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="binderFileName"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown if <paramref name="binderFileName"/> contains an the specified path 
        /// is not-empty and contains one more of the following Invalid
        /// characters: ", &lt;, &gt;, |, \b, \0, \x0001, \x0002, \x0003, \x0004, \x0005,
        /// \x0006, \x0007, \b, \t, \n, \v, \f, \r, \x000e, \x000f, \x0010, \x0011, \x0012,
        /// \x0013, \x0014, \x0015, \x0016, \x0017, \x0018, \x0019, \x001a, \x001b, \x001c
        /// , \x001d, \x001e, \x001f. -or- <paramref name="binderFileName"/> could not be found.
        /// </exception> 
        /// <exception cref="IOException">
        /// Thrown if <paramref name="binderFileName"/> could not be read from the disk.
        /// </exception> 
        /// <exception cref="UnauthorizedAccessException">
        /// Thrown if <paramref name="binderFileName"/> has insufficient read permissions.
        /// </exception> 
        /// <remarks>
        /// For more type of exceptions that could be thrown refer to documentation regarding
        /// <seealso cref="File.Open(string, FileMode, FileAccess)"/>
        /// </remarks>
        public static List<String> GetModelPaths(string binderFileName)
        {
            if (null == binderFileName)
            {
                throw new ArgumentNullException("binderFileName");
            }
            if (!File.Exists(binderFileName))
            {
                throw new ArgumentException(String.Format("File doesnt't exist. ({0})", binderFileName), "binderFileName");
            }

            string basePath = Path.GetDirectoryName(binderFileName);

            XmlDocument xmlDoc = new XmlDocument();
            // Read-only with FileShare.ReadWrite, so this works while a binder holds the file open
            // for writing.
            using (FileStream stream = File.Open(binderFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                xmlDoc.Load(stream);
            }
            //  The whole binder is contained in the root node.

            m_Log.DebugFormat("Reading binder '{0}'", binderFileName);
            XmlElement binderNode = xmlDoc.DocumentElement;

            // Make sure this is a binder and not any other XML document.
            if (null != binderNode && binderNode.LocalName.Equals("Binder"))
            {
                List<String> modelPaths = new List<String>();
                XmlNodeList modelElements;

                // Version 1.0 files keep models under WorksetGroup/Workset; later versions keep
                // them under ModelGroup.
                if (binderNode.GetAttribute("version").Equals("1.0"))
                {
                    String xpath = String.Format(
                                       "{0}/{1}",
                                       "WorksetGroup",
                                       "Workset");
                    modelElements = binderNode.SelectNodes(xpath);
                }
                else
                {
                    String xpath = String.Format(
                            "{0}/*",
                            "ModelGroup");

                    modelElements = binderNode.SelectNodes(xpath);
                }

                foreach (XmlNode node in modelElements)
                {
                    XmlElement modelElement = node as XmlElement;
                    if (null != modelElement)
                    {
                        // A model's filename attribute is stored relative to the binder's folder.
                        string modelPath = Path.Combine(basePath, modelElement.GetAttribute("filename"));
                        modelPaths.Add(modelPath);
                    }
                }
                return modelPaths;
            }

            throw new XmlException("No <Binder> root tag found.");
        }

        /// <summary>
        /// Tries to add an UnloadedModelProxy to the Binder for a file that could not be loaded
        /// yet still should be a part of the Binder
        /// </summary>
        /// <param name="fileName"></param>
        public bool AddFailedUnloadedProxy(string fileName)
        {
            if (null == fileName)
            {
                throw new ArgumentNullException("fileName");
            }
            try
            {
                using (QuadriModel.Info modelInfo = QuadriModel.Info.CreateFromFile(fileName, FileAccess.Read))
                {
                    StringBuilder sb = new StringBuilder();
                    XmlWriter infoWriter = XmlWriter.Create(sb);
                    modelInfo.WriteMetaToXml(infoWriter, m_FileInfo.DirectoryName);
                    infoWriter.Flush();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(sb.ToString());
                    // The proxy is built from the model file's own metadata, so the entry is kept
                    // and written to the binder on the next save.
                    UnloadedModelProxy pmProxy = new UnloadedModelProxy(doc.DocumentElement, ErrorMessages.ModelLoadFailed, m_FileInfo.DirectoryName);
                    Models.Add(pmProxy);
                    return true;
                }
            } catch (Exception ex)
            {
                m_Log.Error(String.Format("Exception in AddFailedUnloadedProxy [fileName:{0}]", fileName), ex);
            }
            // Any failure is only logged, and false is returned.
            return false;
        }
    } // class
} // namespace
