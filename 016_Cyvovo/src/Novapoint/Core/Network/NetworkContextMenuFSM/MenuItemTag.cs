/*
 * A context-menu item's tag, naming the tool to activate and two flags about selecting the
 * reference link.
 */
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Network.NetworkContextMenuFSM
{
    class MenuItemTag
    {
        private ToolBase toolToActivate;
        private bool selectRefLink;
        private bool replaceSelectedRefLink;

        /// <summary>
        /// Defaults to selecting the reference link without replacing the current selection.
        /// </summary>
        public MenuItemTag(ToolBase toolToActivate)
        {
            this.toolToActivate = toolToActivate;
            selectRefLink = true;
            replaceSelectedRefLink = false;
        }

        /// <summary>
        /// Sets both flags explicitly.
        /// </summary>
        public MenuItemTag(ToolBase toolToActivate, bool selectRefLink, bool replaceSelectedRefLink)
        {
            this.toolToActivate = toolToActivate;
            this.selectRefLink = selectRefLink;
            this.replaceSelectedRefLink = replaceSelectedRefLink;
        }

        public ToolBase ToolToActivate
        {
            get { return toolToActivate; }
            set { toolToActivate = value; }
        }

        public bool SelectRefLink
        {
            get { return selectRefLink; }
            set { selectRefLink = value; }
        }

        public bool ReplaceSelectedRefLink
        {
            get { return replaceSelectedRefLink; }
            set { replaceSelectedRefLink = value; }
        }
    }
}
