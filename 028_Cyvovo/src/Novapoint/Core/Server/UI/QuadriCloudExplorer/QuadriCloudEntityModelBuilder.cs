/*
 * Builds and maintains the child nodes under a ServerEntity in the explorer tree, one node per
 * server model. When the tree expands an entity, BuildAll logs on, builds nodes for the entity's
 * ServerModels through the factory, and reports a failed connection unless the user cancelled.
 * Afterwards the parent's events keep the children in step. ServerModelsChanding removes the nodes
 * for the current models, and ServerModelsChanged builds nodes for the new list. InfoChanged swaps
 * the info node. The InsideBuildAll flag makes the Changed handler do nothing while BuildAll
 * itself is producing the nodes. A subscription to the ServerModelManager singleton copies the
 * active entity's connection state onto its node.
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
    public class QuadriCloudEntityModelBuilder : NodeChildBuilderBase
    {
        /// <summary>
        /// Passed as the first argument to ServerEntity.LogOn in BuildAll.
        /// </summary>
        private readonly bool m_OnlyAllowAdminUsers;
        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public QuadriCloudEntityModelBuilder(bool onlyAllowAdminUsers = false)
        {
            // The constructor hooks the singleton directly, so every builder instance receives
            // every active-entity change.
            ServerModelManager.Instance.ActiveServerEntityChanged += ActiveServerEntityChanged;
            m_OnlyAllowAdminUsers = onlyAllowAdminUsers;
        }

        protected override void RegisterParentEventHandlers(object parent)
        {
            // Parents of other types get no handlers, which matches the ServerEntity ParentType.
            if (!(parent is ServerEntity)) return;

            ((ServerEntity)parent).InfoChanged += EntityInfoChanged;
            ((ServerEntity)parent).ServerModelsChanged += EntityServerModelsChanged;
            ((ServerEntity)parent).ServerModelsChanding += EntityServerModelsChanding;
        }

        void EntityInfoChanged(object sender, EntityInfoEventArgs e)
        {
            // A null or ServerModelInfo.Empty value on either side is skipped. The old info node
            // is removed before the new one is added, so a change from one real info to another
            // leaves exactly one info node.
            if (e.OldInfo != null && e.OldInfo != ServerModelInfo.Empty)
            {
                m_log.Debug("Info changed remove");
                Factory.TearDownAndRemoveChild(sender, e.OldInfo);
            }
            if (e.NewInfo != null && e.NewInfo != ServerModelInfo.Empty)
            {
                m_log.Debug("Info changed add");
                Factory.BuildAndAddChild(sender, e.NewInfo);
            }
        }

        /// <summary>
        /// Raised before the model list is replaced. It removes the nodes for the models still
        /// listed so that EntityServerModelsChanged can add nodes for the new list without leaving
        /// stale ones behind.
        /// </summary>
        void EntityServerModelsChanding(object sender, EventArgs e)
        {
            var serverEntity = sender as ServerEntity;
            if (serverEntity != null)
            {
                var models = serverEntity.ServerModels;
                if (models != null) foreach (var model in models) { Factory.TearDownAndRemoveChild(serverEntity, model); }
            }
        }

        protected override void UnregisterParentEventHandlers(object parent)
        {
            if (!(parent is ServerEntity)) return;

            ((ServerEntity)parent).InfoChanged -= EntityInfoChanged;
            
            ((ServerEntity)parent).ServerModelsChanged -= EntityServerModelsChanged;
            ((ServerEntity)parent).ServerModelsChanding -= EntityServerModelsChanding;
        }

        void EntityServerModelsChanged(object sender, EventArgs e)
        {
            // Any ServerModelsChanged raised while BuildAll runs, for example during LogOn, is
            // ignored, because BuildAll returns those nodes itself; adding them here too would
            // duplicate them.
            if (InsideBuildAll) return;
            
            var serverEntity = sender as ServerEntity;
            if (serverEntity != null)
            {
                var models = serverEntity.ServerModels;
                // A null ServerModels list is not checked here, unlike in the Changing handler.
                if (serverEntity.ServerModels.Count > 0)
                    foreach (var model in models) { Factory.BuildAndAddChild(serverEntity, model); }
            }
        }

        public override ICollection<NodeBase> BuildAll(object parent, NodeFactory factory)
        {
            // Set before LogOn so that events fired during logon are suppressed; the finally block
            // clears it on every exit path, including exceptions.
            InsideBuildAll = true;
            var sw = new Stopwatch();
            sw.Start();
            try
            {
                var newNodes = new List<NodeBase>();
                var entity = parent as ServerEntity;
                if (entity != null)
                {
                    // LogOn returns a DialogResult. Its result is only compared with Cancel below;
                    // node building goes ahead whatever it returned.
                    var result = entity.LogOn(m_OnlyAllowAdminUsers,false);
                    var models = entity.ServerModels;

                    // Nodes are built from whatever ServerModels holds after the logon attempt.
                    // Null results from the factory are dropped.
                    if (models.Count > 0)
                        newNodes.AddRange(models.Select(factory.Build).Where(node => node != null));
                    m_log.Debug($"ServerModels added in {sw.ElapsedMilliseconds} ms");

                    // The error box is shown only when the user did not cancel and the entity is
                    // still not connected; a cancelled logon fails silently.
                    if (DialogResult.Cancel != result && !entity.IsConnected)
                    {
                        m_log.Error("Could not connect to server '" + entity.ServerName + "'.");
                        MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, entity.ServerName),
                            ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
                return newNodes;
            }
            finally
            {
                InsideBuildAll = false;
            }
        }

        private void ActiveServerEntityChanged(object sender, EventArgs e)
        {
            var entity = ServerModelManager.Instance.ActiveServerEntity;

            if (entity != null)
            {
                // Only the first node found for the entity is updated, and only its IsConnected
                // flag and colour change; no logon is attempted.
                var nodes = Factory.FindNodes(entity);
                if (nodes != null)
                {
                    // Only set the connected state to the node, don't generate a login dialog
                    (nodes[0] as QuadriCloudEntityNode).IsConnected = entity.IsConnected;
                }
            }
        }

        public override Type ParentType
        {
            get { return typeof(ServerEntity); }
        }

        public override bool HasChildren(object parent, NodeFactory factory)
        {
            // Any ServerEntity reports children without contacting the server, so the node can be
            // expanded and BuildAll then triggers the logon.
            if (!(parent is ServerEntity)) return false;

            return true;
        }

        private bool InsideBuildAll { get; set; }
    }
}
