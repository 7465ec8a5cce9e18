/*
 * Runs a user-chosen list of network cleanup methods over a selected set of net elements as one
 * maintenance task. A query sub-tool supplies the selection, and the options object holds the
 * method list and the template file name. InitializeOptions, Confirm and Exit move that state to
 * and from the task serializer. Enter starts recording model changes and Exit ends the recording,
 * passing whether the tool was confirmed. DoRun hands DoRunDelegate to the progress manager and
 * returns the outcome the delegate stored in a shared field.
 */
using Cyvovo.Novapoint.Core.Tools.Utilities;
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Actions;
    using Cyvovo.Core.Log;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.Tools;
    using Cyvovo.Core.UI.Progress;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Cyvovo.Core;
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Selection;
    using Cyvovo.Core.Templates;

    using System.IO;
    using Cyvovo.Core.UI;
    using VT = Cyvovo.Core.Templates;
    using IUserLogger = Cyvovo.Core.Log.IUserLog;


    public class NetworkCleanupTool : TaskPerformerComprehensiveTool
    {
        /// <summary>
        /// Created in SetupSubTools; Enter, DoRun, DoRunDelegate and the selection handler all
        /// dereference it, so they need SetupSubTools to have run first.
        /// </summary>
        private NetElementQueryTool m_netElementSelector;
        private bool m_isOptionChanged;
        /// <summary>
        /// Set only by a confirm whose run succeeded; Exit reads it to decide whether to log a user
        /// cancel and what to pass to EndRecordChanges, and ResetFlags then clears it.
        /// </summary>
        private bool m_isConfirmed;
        /// <summary>
        /// Only decides whether DoRunDelegate reports a backup progress step; Run sets it and
        /// Confirm clears it.
        /// </summary>
        private bool m_doBackup;
        /// <summary>
        /// Outcome written by DoRunDelegate and returned by DoRun once StartProgress comes back.
        /// </summary>
        private bool m_doRunReturn;
        /// <summary>
        /// Re-entry guard: DoRun clears it before starting progress, and DoRunDelegate sets it on
        /// entry so any further call of the delegate returns false without doing work.
        /// </summary>
        private bool m_inRunDelegate;   

        public NetworkCleanupTool() : base(new NetworkCleanupToolOptions())
        {
        }

        public override TaskPerformerVerb Verb
        {
            get
            {
                return TaskPerformerVerb.Maintenance;
            }
        }

        /// <summary>
        /// CanPreview returns false in every case, so the gate named in this attribute never allows
        /// the action.
        /// </summary>
        [ActionMethod("Preview", AllowedToRunMethodName = "CanPreview")]
        public void Preview()
        {
        }

        public bool CanPreview()
        {
            return false;
        }

        protected override void Enter()
        {
            base.Enter();
            // Both the selector and the change recording below use the model from
            // Helper.EnsureCurrentModel; recording is skipped when there is none.
            m_netElementSelector.Options.CurrentModel = Helper.EnsureCurrentModel();

            QuadriModel model = Helper.EnsureCurrentModel();

            if (model != null)
            {
                // Paired with EndRecordChanges in Exit, so changes made while the tool is active
                // fall inside one recording.
                model.BeginRecordChanges();
            }
        }

        protected override void SetupSubTools(System.Collections.Generic.IList<ToolBase> subTools)
        {
            m_netElementSelector = new NetElementQueryTool("NetElementSelector", false);
            // SelectAll is switched off, so no element is selected until the query is set.
            m_netElementSelector.Options.SelectionQuery.NetElementQuery.SelectAll = false;
            // Keeps Options.SelectedNetElements in step with the query results; Exit removes this
            // handler again.
            m_netElementSelector.Options.Changed += netElementSelectionChanged;

            subTools.Add(m_netElementSelector);
        }

        public NetworkCleanupToolOptions Options
        {
            get
            {
                return (NetworkCleanupToolOptions)base.Options;
            }
        }

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer();
        }

        /// <summary>
        /// Rebuilds the tool state from a stored task in this order: selection query, then the
        /// methods template, then the saved method list. A serializer of another type leaves the
        /// options untouched.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer spatialCleanupTaskSerializer = taskSerializer as global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer;
            if (spatialCleanupTaskSerializer == null)
            {
                return;
            }

            QuadriModel quadriModel = Helper.EnsureCurrentModel();

            // Feature options
            SelectObjectsUtils.ApplyQueryToNetElementQueryToolOptions(spatialCleanupTaskSerializer.NetElementSelection.NetElementQuery, m_netElementSelector.Options, quadriModel);
            // Copies the query result as it is; unlike netElementSelectionChanged, items that are
            // not net elements are not filtered out here.
            this.Options.SelectedNetElements = m_netElementSelector.Options.CurrentNetElements;

            // The template is applied before the saved list is loaded; the saved list replaces
            // MethodExecuters only when it holds at least one method, so an empty or null result
            // leaves the previous list in place.
            FillCleanUpMethodsFromTemplate(spatialCleanupTaskSerializer);
             
            List<MethodExecuter> taskSerializerCleanUpMethods = MethodExecuterFactory.LoadFromXml(spatialCleanupTaskSerializer.MethodList);
            if (taskSerializerCleanUpMethods != null && taskSerializerCleanUpMethods.Count > 0)
            {
                NetworkCleanupToolOptions toolOptions = this.Options as NetworkCleanupToolOptions;
                if (toolOptions != null)
                {
                    toolOptions.MethodExecuters = taskSerializerCleanUpMethods;
                }
            }
        }

        /// <summary>
        /// Only a non-null file name ending in ".Template.xml", compared case-insensitively, is
        /// used: "Roads.template.XML" passes, while "Roads.xml" returns without setting
        /// MethodsTemplateFile.
        /// </summary>
        private void FillCleanUpMethodsFromTemplate(global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer spatialCleanupTaskSerializer)
        {
            VT.TemplateManager templateManager = new VT.TemplateManager();

            
            string templateFile = spatialCleanupTaskSerializer.MethodsTemplateFile;
            if (templateFile == null)
            {
                return;
            }
            if (!templateFile.EndsWith(".Template.xml", StringComparison.InvariantCultureIgnoreCase))
            {
   
                return;
            }

            NetworkCleanupToolOptions toolOptions = this.Options as NetworkCleanupToolOptions;
            if (toolOptions != null)
            {
                toolOptions.MethodsTemplateFile = templateFile;
            }

            // Create a template category
            VT.TemplateCategory methodsCategory = VT.TemplateManager.CreateCategoryFromFiles(new FileInfo[] { new FileInfo(templateFile) }, null);
            templateManager.TemplateCategories.Add(methodsCategory);
   
            // Each template in the category is read again from its source file and applied with
            // this tool as the receiver.
            foreach (VT.Template template in methodsCategory.Templates)
            {
                VT.Template data = templateManager.ReadTemplate(template.SourceFile);
                data.Apply(this);
            }
        }

        protected override bool CanConfirm()
        {
            // A confirm needs a selection object, even an empty one; a null selection blocks it
            // before the base checks run.
            if (this.Options.SelectedNetElements == null)
            {
                return false;
            }
            
            return base.CanConfirm();
        }

        /// <summary>
        /// Runs the cleanup without backup when CanRun allows it and confirms only if that run
        /// succeeds; with no methods set, CanRun is false and the confirm goes ahead without a run.
        /// </summary>
        protected override void Confirm(ref bool bConfirm)
        {
            bConfirm = true;

            if (CanRun())
            {              
                bConfirm = DoRun(false);
            }

            if (bConfirm)
            {
                QuadriTaskExecution taskExecution = null;
                if (taskExecution == null) taskExecution = Helper.EnsureTaskExecution(true);

                // The method list, the template file name and a query rebuilt from the selected
                // net elements are written back so that InitializeOptions can restore them from
                // the stored task.
                global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer networkGeometryCleanupTaskSerializer = Helper.TaskSerializer as global::Cyvovo.Beldalio.Core.IO.NetworkGeometryCleanupTaskSerializer;
 
                if (networkGeometryCleanupTaskSerializer != null)
                {
                    NetworkCleanupToolOptions toolOptions = this.Options as NetworkCleanupToolOptions;

                    if (toolOptions != null)
                    {
                        networkGeometryCleanupTaskSerializer.MethodList = MethodExecuterFactory.SaveToXml(toolOptions.MethodExecuters);
                        networkGeometryCleanupTaskSerializer.ApplyMethodsTemplateFile(toolOptions.MethodsTemplateFile);

                        // Feature selection
                        QuadriSelection netElementSelection = new QuadriSelection();
                        netElementSelection.NetElementQuery = SelectObjectsUtils.CreateNetElementQueryForSelection(this.Options.SelectedNetElements);
                        networkGeometryCleanupTaskSerializer.NetElementSelection = netElementSelection;
                    }
                }
                // Set only after a confirmed result, so Exit treats a failed run the same as a
                // cancel.
                m_isConfirmed = true;
            }
        }
                
        protected override void Exit()
        {
            // Any exit without a successful Confirm, including one whose run failed, is logged as
            // a user cancel.
            if (!m_isConfirmed)
            {
                IUserLogger logger = ApplicationBase.GetUserLogger(GetType());
                logger.Info(new UserLogItem(0, Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Resources.UserCancel));
            }
            
            m_netElementSelector.Options.Changed -= netElementSelectionChanged;

            base.Exit();

            QuadriModel model = Helper.EnsureCurrentModel();

            if (model != null)
            {
                // Receives true when the tool was not confirmed and false after a confirm, closing
                // the recording opened in Enter.
                model.EndRecordChanges(!m_isConfirmed);
            }

            // Clears the flags so that the next Enter starts unconfirmed.
            ResetFlags();
        }

        protected void ResetFlags()
        {
            m_isOptionChanged = false;
            m_isConfirmed = false;
        }

        /// <summary>
        /// Refuses to run, logging a fatal message with a default point, when the current query
        /// result holds any read-only item; otherwise it resets the run state and starts
        /// DoRunDelegate under the progress dialog.
        /// </summary>
        protected bool DoRun(bool doBackup)
        {
            if (m_netElementSelector.Options.RunCurrentQuery(true).ContainsAnyReadOnlyItems())
            {
                 ApplicationBase.GetUserLogger(typeof(NetworkCleanupTool)).Fatal(0, Resources.CannotModifyReadOnlyFeatures, new Point3D());
                return false;
            }
            m_isOptionChanged = false;
            m_doBackup = doBackup;
            m_doRunReturn = false;
            m_inRunDelegate = false;
            
            ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.AllInProgressDialog, new WorkerDelegate(DoRunDelegate));
            
            // Setting the guard after the progress run stops a later call of the same delegate
            // from doing work until DoRun clears it again.
            m_inRunDelegate = true;
            return m_doRunReturn;
        }

        /// <summary>
        /// Returns true and stores true when there is no model or no method to run, and when at
        /// least one net element was selected and the methods ran; returns true but stores false
        /// when the selection held no net element.
        /// </summary>
        protected bool DoRunDelegate(IProgressItem item)
        {
            if (m_inRunDelegate)
            {
                return false;
            }
   
            m_inRunDelegate = true;

            QuadriModel model = Helper.EnsureCurrentModel();
            if (model == null)
            {
                m_doRunReturn = true;
                return true;
            }

            List<MethodExecuter> executerList = this.Options.MethodExecuters;
            if (executerList == null || executerList.Count == 0)
            {
                m_doRunReturn = true;
                return true;
            }

            if (item != null)
            {
                // Reserves one step for the rollback message, one for the optional backup message
                // and one per method: with three methods the bar gets 5 steps, and only 4 are used
                // when no backup is made.
                item.StartProcess(executerList.Count + 2);
                item.SetMessage(Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Resources.CleanupTool_Rolback);
                item.PerformStep();
            }

            // Only QuadriNetElementItem objects from the current selection go into the set; other
            // selected items are skipped.
            QuadriNetElementSet netElementSet = Model.Project.GetEmptyNetElementSet();

            foreach (SelectedItemBase sItem in m_netElementSelector.Options.CurrentNetElements)
            {
                QuadriNetElementItem fItem = sItem.ObjectItem as QuadriNetElementItem;
                
                if (fItem != null)
                {
                    netElementSet.AddItem(fItem);
                }
            }

            if (netElementSet.Count > 0)
            {
                if (m_doBackup && item != null)
                {
                    item.SetMessage(Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Resources.CleanupTool_Backup);
                    item.PerformStep();
                }

                if (executerList != null && executerList.Count > 0)
                {
                    // BeginUpdate and EndUpdate go through the main form's Invoke rather than
                    // being called directly from the worker delegate, and together they bracket
                    // the whole method list.
                    UpdateModel updater = () => { model.BeginUpdate(); };
                    ApplicationBase.Instance.MainForm.Invoke(updater);


                    // Methods run in list order on the same element set, so each later method
                    // works on the set after the earlier ones have run.
                    foreach (MethodExecuter cleanUpMethod in executerList)
                    {
                        if (item != null)
                        {
                            item.SetMessage(string.Format(Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Resources.CleanupTool_Executing, cleanUpMethod.Name));
                            item.PerformStep();
                        }
                        // Entries that are not a NetworkMethodExecuter still take a progress step
                        // but run nothing.
                        NetworkMethodExecuter executer = cleanUpMethod as NetworkMethodExecuter;
                        if (executer != null)
                          executer.RunCleanup(netElementSet);
                    }

                    updater = () => { model.EndUpdate(); };
                    ApplicationBase.Instance.MainForm.Invoke(updater);
                }

                m_doRunReturn = true;
                return true;
            }

            m_doRunReturn = false;
            return true;
        }

        /// <summary>
        /// Rebuilds the selection from the query results, keeping only net element items, and
        /// stores it as a new SelectionSet object before flagging the input as changed.
        /// </summary>
        protected void netElementSelectionChanged(object sender, EventArgs e)
        {
            SelectionSet selectionSet = new SelectionSet();
            foreach (SelectedItemBase item in m_netElementSelector.Options.CurrentNetElements)
            {
                if (item.ObjectItem is QuadriNetElementItem)
                {
                    selectionSet.Add(item);
                }
            }
            this.Options.SelectedNetElements = selectionSet;
            InputDataChanged();
        }

        protected void OnExecuteListChanged(object sender, EventArgs e)
        {
            InputDataChanged();
        }


        /// <summary>
        /// Only sets the changed flag; DoRun and ResetFlags clear it again.
        /// </summary>
        protected void InputDataChanged()
        {
           m_isOptionChanged = true;
       }

        [ActionMethod("Run", AllowedToRunMethodName = "CanRun")]
        public void Run()
        {
            // Differs from Confirm only in asking for the backup progress step; the returned
            // result is not used.
            DoRun(true);
        }

        /// <summary>
        /// False while a read-only task is being performed; otherwise true only when at least one
        /// cleanup method is set.
        /// </summary>
        public bool CanRun()
        {
            if (TaskBeingPerformed != null && TaskBeingPerformed.ReadOnly)
            {
                return false;
            }

            List<MethodExecuter> executerList = this.Options.MethodExecuters;
            return executerList != null && executerList.Count > 0;
        }
    }
}
