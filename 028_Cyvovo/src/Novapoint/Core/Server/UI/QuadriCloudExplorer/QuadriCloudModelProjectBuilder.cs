/*
 * Builds and maintains the project nodes under a ServerModel. BuildAll logs on, reads
 * ServerProjects, and returns either a single info node, when the model's Info has status text, or
 * one node per project. Later, the model's events keep the tree current. InfoChanged swaps the
 * info node. TaskTreeChanging and TaskTreeChanged remove and rebuild the non-local projects.
 * LocalProjectAdded and LocalProjectRemoved handle ServerProjectModel items. InsideBuildAll stops
 * TaskTreeChanged from adding nodes while BuildAll is building them, and timings of each step are
 * written to the debug log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.UI.VisualNodes;
using log4net;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudModelProjectBuilder : NodeChildBuilderBase
    {
        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            InsideBuildAll = true;
            try
            {
                var oldCursor = Cursor.Current;
                var newNodes = new List<NodeBase>();

                var serverModel = parent as ServerModel;
                if (serverModel != null)
                {
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    try
                    {
                        // Unlike the file-export builder, this calls LogOn even when the model is
                        // already logged on; a false result returns an empty list.
                        if (!serverModel.LogOn())
                        {
                            m_Log.Warn($"LogOn to model {serverModel.ModelName} failed!");
                            return newNodes;
                        }
                    }
                    catch (Exception exception)
                    {
                        // The exception is logged and rethrown; the finally block still resets
                        // InsideBuildAll.
                        m_Log.Error("LogOn failed with an unknown exception!", exception);
                        throw;
                    }

                    m_Log.Debug($"LogOn.. {stopwatch.ElapsedMilliseconds}ms");

                    // The cursor is switched to the wait cursor only after logon succeeds, and
                    // ServerProjects is read while it is shown.
                    oldCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    var projects = serverModel.ServerProjects;


                    m_Log.Debug($"Got projects.. {stopwatch.ElapsedMilliseconds}ms");

                    // A non-empty status text replaces the project list. For example, with a
                    // status message set, the model shows just that one node and none of its
                    // projects.
                    if (serverModel.Info.StatusText != string.Empty)
                    {
                        var newNode = factory.Build(serverModel.Info);
                        // This node is added without the null filter used for projects.
                        newNodes.Add(newNode);
                    }
                    else
                    {
                        // Null nodes from the factory are filtered out.
                        newNodes.AddRange(projects.Select(factory.Build).Where(node => node != null));
                        m_Log.Debug($"Projects added.. {stopwatch.ElapsedMilliseconds}ms");

                    }
                    m_Log.Debug($"BuildAll.. use a total of {stopwatch.ElapsedMilliseconds}ms");
                }


                // Not reached on the early return after a failed logon.
                Cursor.Current = oldCursor;
                return newNodes;
            }
            finally
            {
                InsideBuildAll = false;
            }
        }

        private bool InsideBuildAll { get; set; }
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override void RegisterParentEventHandlers(object parent)
        {
            base.RegisterParentEventHandlers(parent);

            var serverModel = parent as ServerModel;
            if (serverModel != null)
            {
                serverModel.InfoChanged += ServerModelInfoChanged;
                serverModel.LocalProjectAdded += ServerModelEventLocalProjectAdded;
                serverModel.LocalProjectRemoved += ServerModelEventLocalProjectRemoved;
                serverModel.TaskTreeChanging += ServerModelTaskTreeChanging;
                serverModel.TaskTreeChanged += ServerModelEventTaskTreeChanged;
            }
        }

        void ServerModelInfoChanged(object sender, ServerInfoEventArgs e)
        {
            // The values are compared only with the Empty sentinel and not checked for null. The
            // old node goes before the new one is added.
            if (e.OldInfo != ServerProjectInfoModel.Empty)
            {
                m_Log.Debug("Info changed remove");
                Factory.TearDownAndRemoveChild(sender, e.OldInfo);
            }
            if (e.NewInfo != ServerProjectInfoModel.Empty)
            {
                m_Log.Debug("Info changed add");
                Factory.BuildAndAddChild(sender, e.NewInfo);
            }

        }

        protected override void UnregisterParentEventHandlers(object parent)
        {
            base.UnregisterParentEventHandlers(parent);

            var serverModel = parent as ServerModel;
            if (serverModel != null)
            {
                serverModel.InfoChanged -= ServerModelInfoChanged;
                serverModel.LocalProjectAdded -= ServerModelEventLocalProjectAdded;
                serverModel.LocalProjectRemoved -= ServerModelEventLocalProjectRemoved;
                serverModel.TaskTreeChanging -= ServerModelTaskTreeChanging;
                serverModel.TaskTreeChanged -= ServerModelEventTaskTreeChanged;
            }
        }

        /// <summary>
        /// Only non-local projects are removed; local ones stay, because the LocalProjectAdded and
        /// LocalProjectRemoved handlers manage them.
        /// </summary>
        void ServerModelTaskTreeChanging(object sender, EventArgs e)
        {
            m_Log.Debug("ServerModelTaskTreeChanging");
            var serverModel = sender as ServerModel;
            if (serverModel != null)
            {
                foreach (var serverProjectTaskType in serverModel.ServerProjects)
                {
                    if (!serverProjectTaskType.IsLocalProject)
                    {
                        Factory.TearDownAndRemoveChild(serverModel, serverProjectTaskType);
                    }
                }
            }
        }
        void ServerModelEventTaskTreeChanged(object sender, EventArgs e)
        {
            // Ignored during BuildAll, which returns these nodes itself.
            if (InsideBuildAll) return;
            var serverModel = sender as ServerModel;
            if (serverModel != null)
            {
                foreach (var serverProjectTaskType in serverModel.ServerProjects)
                {
                    if (!serverProjectTaskType.IsLocalProject)
                    {
                        Factory.BuildAndAddChild(serverModel, serverProjectTaskType);
                    }
                    else
                    {
                        // A local project in ServerProjects at this point is treated as an error.
                        // The exception leaves the handler after nodes have already been added for
                        // the earlier entries in the list.
                        throw new Exception($"Found a Local Project! Shall not be local projects in this list. See --> {serverProjectTaskType.TaskType.Name}");
                    }
                }
            }
        }

        void ServerModelEventLocalProjectRemoved(object sender, LocalProjectEventArgs e)
        {
            if (sender is ServerModel && e.Items != null)
            {
                foreach (var item in e.Items)
                {
                    // Only ServerProjectModel items are handled here; ServerProjectFileExport
                    // items belong to QuadriCloudModelFileExportBuilder.
                    if (item is ServerProjectModel)
                    {
                        Factory.TearDownAndRemoveChild(sender, item);
                    }
                }
            }
        }

        void ServerModelEventLocalProjectAdded(object sender, LocalProjectEventArgs e)
        {
            var serverModel = sender as ServerModel;
            if (serverModel == null) return;
            foreach (var item in e.Items)
            {
                if (item is ServerProjectModel)
                {
                    Factory.BuildAndAddChild(serverModel, item);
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
            // Returns false for models without an available schema, so BuildAll and its logon
            // never run for them.
            return serverModel != null && serverModel.ModelSchemaIsAvailable;
        }
    }
}
