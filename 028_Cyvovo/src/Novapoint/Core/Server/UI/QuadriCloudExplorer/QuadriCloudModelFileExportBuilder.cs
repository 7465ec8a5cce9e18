/*
 * Builds and maintains the file-export project nodes under a ServerModel. BuildAll logs on if
 * needed, downloads the model, and builds a node for each entry in FileExportProjects. After that,
 * the model's events keep the children in sync. FileExportProjectsChanging removes the current
 * nodes, and FileExportProjectsChanged builds the new ones. LocalProjectAdded and
 * LocalProjectRemoved handle only ServerProjectFileExport items. InsideBuildAll stops the Changed
 * handler from adding nodes that BuildAll returns itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.UI.VisualNodes;
using Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer;
using log4net;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    class QuadriCloudModelFileExportBuilder : NodeChildBuilderBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            InsideBuildAll = true;
            try
            {
                // The cursor is saved before the wait cursor is shown; when the parent is not a
                // ServerModel, this is the value restored at the end.
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                var newNodes = new List<NodeBase>();

                var serverModel = parent as ServerModel;
                if (serverModel != null)
                {
                    try
                    {
                        // Because of short-circuit evaluation, LogOn is called only when the model
                        // is not already logged on. A false result gives an empty child list and a
                        // warning.
                        if (!(serverModel.IsLoggedOn || serverModel.LogOn()))
                        {
                            m_Log.Warn($"LogOn to model {serverModel.ModelName} failed!");
                            return newNodes;
                        }
                    }
                    catch (Exception exception)
                    {
                        // The exception is logged and rethrown unchanged; the outer finally still
                        // clears InsideBuildAll.
                        m_Log.Error("LogOn failed with an unknown exception!", exception);
                        throw;
                    }

                    oldCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // The model is downloaded before FileExportProjects is read, so the list
                    // reflects the download.
                    serverModel.Download(false);
                    foreach (var serverProjectExport in serverModel.FileExportProjects)
                    {
                        // Factory results that are null are skipped rather than added.
                        var newNode = factory.Build(serverProjectExport);
                        if (newNode != null)
                        {
                            newNodes.Add(newNode);
                        }
                    }
                }

                Cursor.Current = oldCursor;
                return newNodes;
            }
            finally
            {
                InsideBuildAll = false;
            }
        }

        private bool InsideBuildAll { get; set; }

        protected override void RegisterParentEventHandlers(object parent)
        {
            // Base registration runs first; the model-specific handlers are then added only for
            // ServerModel parents.
            base.RegisterParentEventHandlers(parent);

            var serverModel = parent as ServerModel;
            if (serverModel == null) return;
            serverModel.LocalProjectAdded += ServerModelLocalProjectAdded;
            serverModel.LocalProjectRemoved += ServerModelLocalProjectRemoved;
            serverModel.FileExportProjectsChanging += serverModel_FileExportProjectsChanging;
            serverModel.FileExportProjectsChanged += serverModel_FileExportProjectsChanged;
        }

        protected override void UnregisterParentEventHandlers(object parent)
        {
            base.UnregisterParentEventHandlers(parent);

            var serverModel = parent as ServerModel;
            if (serverModel == null) return;
            serverModel.LocalProjectAdded -= ServerModelLocalProjectAdded;
            serverModel.LocalProjectRemoved -= ServerModelLocalProjectRemoved;
            serverModel.FileExportProjectsChanging -= serverModel_FileExportProjectsChanging;
            serverModel.FileExportProjectsChanged -= serverModel_FileExportProjectsChanged;
        }


        void serverModel_FileExportProjectsChanged(object sender, EventArgs e)
        {
            // Skipped while BuildAll runs, because BuildAll collects the same nodes itself.
            if (InsideBuildAll) return;
            var serverModel = sender as ServerModel;
            if (serverModel != null)
                foreach (var projectExport in serverModel.FileExportProjects)
                {
                    Factory.BuildAndAddChild(serverModel, projectExport);
                }
        }

        /// <summary>
        /// Raised before the list changes; it removes a node for each export currently listed, so
        /// the Changed handler can rebuild from the new list.
        /// </summary>
        void serverModel_FileExportProjectsChanging(object sender, EventArgs e)
        {
            m_Log.Debug("FileExportProjectsChanging");
            var serverModel = sender as ServerModel;
            if (serverModel != null)
                foreach (var fileExport in serverModel.FileExportProjects)
                {
                    Factory.TearDownAndRemoveChild(serverModel, fileExport);
                }
        }

        void ServerModelLocalProjectRemoved(object sender, LocalProjectEventArgs e)
        {
            // Only ServerProjectFileExport items are removed here. ServerProjectModel items are
            // handled by QuadriCloudModelProjectBuilder's own handler on the same event.
            if (sender is ServerModel && e.Items != null)
            {
                foreach (var item in e.Items)
                {
                    if (item is ServerProjectFileExport)
                    {
                        Factory.TearDownAndRemoveChild(sender, item);
                        m_Log.Debug("Removing local file export project");
                    }
                }
            }
        }

        void ServerModelLocalProjectAdded(object sender, LocalProjectEventArgs e)
        {
            var serverModel = sender as ServerModel;
            if (serverModel == null) return;
            // Unlike the removal handler, this one does not check e.Items for null.
            foreach (var item in e.Items)
            {
                if (item is ServerProjectFileExport)
                {
                    Factory.BuildAndAddChild(serverModel, item);
                    m_Log.Debug("Adding local file export project");
                }
            }
        }

        public override Type ParentType
        {
            get { return typeof(ServerModel); }
        }

        public override bool HasChildren(object parent, NodeFactory factory)
        {
            var serverModel = parent as ServerModel;
            // Models whose schema is unavailable report no children, so they cannot be expanded
            // and no logon is triggered.
            return serverModel != null && serverModel.ModelSchemaIsAvailable;
        }
    }
}
