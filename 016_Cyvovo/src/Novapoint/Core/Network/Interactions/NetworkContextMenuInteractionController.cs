/*
 * State for the network context menu: the date that network operations act on and the tool
 * instances the menu offers, from editing and moving nodes to connecting, splitting, sewing,
 * merging, reversing, history and revert, plus a list of tools for creating new objects. Drawing
 * and detailed link connection may start only while this controller is the active one. Validate
 * requires OperateDate to have a value; the tools are plain settable references with no checks.
 */
#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.Network.Interactions {
    using System;
    using System.Collections.Generic;
    using Cyvovo.Core.Interaction;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core.Tools.Interactions;
    
    
    public class NetworkContextMenuInteractionController : ModelBasedInteractionControllerBase {
        
        /// <summary>
        /// Required by Validate; a menu built without it fails validation.
        /// </summary>
        private QuadriDateTime m_OperateDate;
        
        /// <summary>
        /// Tool slots stay null until assigned; nothing in this class fills them.
        /// </summary>
        private ToolBase m_EditNetworkTool;
        
        private ToolBase m_EditLocationalTool;
        
        private ToolBase m_MoveNodeTool;
        
        private ToolBase m_ConnectNetworkTool;
        
        private ToolBase m_DisconnectNetworkTool;
        
        private ToolBase m_MergeRefLinkTool;
        
        private ToolBase m_SewRefLinksTool;
        
        private ToolBase m_SewRefLinkPartsTool;
        
        /// <summary>
        /// These fields have no access modifier and so are private by C# default, like the fields
        /// above.
        /// </summary>
        ToolBase m_SplitRefLinkTool;
        
        ToolBase m_SplitRefLinkPartTool;
        
        ToolBase m_ReverseDirectionTool;
        
        ToolBase m_PutHistoryTool;
        
        ToolBase m_RevertReflinkTool;
        
        /// <summary>
        /// Holds any number of tools for creating objects, in the order they are added.
        /// </summary>
        private List<ToolBase> m_NewObjectTools;
        
        public NetworkContextMenuInteractionController() {
            // The list starts empty rather than null, so callers can add tools right away; the
            // setter can still replace it with null.
            this.NewObjectTools = new List<ToolBase>();
        }
        
        public QuadriDateTime OperateDate {
            get {
                return this.m_OperateDate;
            }
            set {
                this.m_OperateDate = value;
            }
        }
        
        public ToolBase EditNetworkTool {
            get {
                return this.m_EditNetworkTool;
            }
            set {
                this.m_EditNetworkTool = value;
            }
        }
        
        public ToolBase EditLocationalTool {
            get {
                return this.m_EditLocationalTool;
            }
            set {
                this.m_EditLocationalTool = value;
            }
        }
        
        public ToolBase MoveNodeTool {
            get {
                return this.m_MoveNodeTool;
            }
            set {
                this.m_MoveNodeTool = value;
            }
        }
        
        public ToolBase ConnectNetworkTool {
            get {
                return this.m_ConnectNetworkTool;
            }
            set {
                this.m_ConnectNetworkTool = value;
            }
        }
        
        public ToolBase DisconnectNetworkTool {
            get {
                return this.m_DisconnectNetworkTool;
            }
            set {
                this.m_DisconnectNetworkTool = value;
            }
        }
        
        public ToolBase MergeRefLinkTool {
            get {
                return this.m_MergeRefLinkTool;
            }
            set {
                this.m_MergeRefLinkTool = value;
            }
        }
        
        public ToolBase SewRefLinksTool {
            get {
                return this.m_SewRefLinksTool;
            }
            set {
                this.m_SewRefLinksTool = value;
            }
        }
        
        public ToolBase SewRefLinkPartsTool {
            get {
                return this.m_SewRefLinkPartsTool;
            }
            set {
                this.m_SewRefLinkPartsTool = value;
            }
        }
        
        public ToolBase SplitRefLinkTool {
            get {
                return this.m_SplitRefLinkTool;
            }
            set {
                this.m_SplitRefLinkTool = value;
            }
        }
        
        public ToolBase SplitRefLinkPartTool {
            get {
                return this.m_SplitRefLinkPartTool;
            }
            set {
                this.m_SplitRefLinkPartTool = value;
            }
        }
        
        public ToolBase ReverseDirectionTool {
            get {
                return this.m_ReverseDirectionTool;
            }
            set {
                this.m_ReverseDirectionTool = value;
            }
        }
        
        public ToolBase PutHistoryTool {
            get {
                return this.m_PutHistoryTool;
            }
            set {
                this.m_PutHistoryTool = value;
            }
        }
        
        public ToolBase RevertReflinkTool {
            get {
                return this.m_RevertReflinkTool;
            }
            set {
                this.m_RevertReflinkTool = value;
            }
        }
        
        public List<ToolBase> NewObjectTools {
            get {
                return this.m_NewObjectTools;
            }
            // Replaces the whole list; the given reference is stored, so later changes by the
            // caller show through here.
            set {
                this.m_NewObjectTools = value;
            }
        }
        
        /// <summary>
        /// Base validation runs first, so its failures are reported before the missing date.
        /// </summary>
        public override void Validate() {
            base.Validate();
            QuadriDateTime networkOperateDate = this.OperateDate;
            // Throws InvalidOperationException when no operate date is set.
            if (!networkOperateDate.HasValue) {
                throw new System.InvalidOperationException("No OperateDate set");
            }
        }
    }
}

#pragma warning restore 1591
