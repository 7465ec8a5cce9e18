/*
 * Tree node for a ServerModel that shows the model name. The node is drawn grey while the model
 * schema is unavailable. Its tooltip combines the server's about text, a resource label, the
 * model's schema comments and, when the schema is missing, an unavailable notice.
 */
using System.Drawing;
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudModelNode : NodeBase
    {
        public QuadriCloudModelNode(object tag)
            : base(tag)
        {
            ServerModel = tag as ServerModel;
            OverrideParentForeColor = true;
            if (ServerModel != null)
            {
                // The initial colour is greyed only when the schema is unavailable; the Text
                // getter keeps it up to date afterwards.
                if (!ServerModel.ModelSchemaIsAvailable)
                {
                    BranchForeColor = SystemColors.GrayText;
                }
            }
        }
        protected ServerModel ServerModel { get; set; }

        public override string Text
        {
            get
            {
                if (ServerModel == null)
                    return string.Empty;

                // The colour is recomputed on every read of Text, so a change in schema
                // availability shows on the next redraw without rebuilding the node.
                BranchForeColor = ServerModel.ModelSchemaIsAvailable ? SystemColors.WindowText : SystemColors.GrayText;

                return ServerModel.ModelName;
            }
            set { ; }
        }
        public override string ToolTip
        {
            get
            {
                var serverEntity = ServerModel.ServerEntity;
                string tooltip = Resource1.ToolTip_Quadri_DCM_Model;
                if (serverEntity != null &&
                    !string.IsNullOrEmpty(serverEntity.QuadriAboutText))
                {
                    // The first 15 characters, the length of "Brimeto Quadri ", are cut from the
                    // resource label, and the server's about text goes in their place. A label
                    // "Brimeto Quadri model" with about text "X 2" becomes "X 2 model". Labels of
                    // 15 characters or fewer are kept whole.
                    int post = "Brimeto Quadri ".Length;
                    tooltip = string.Format("{0} {1}", serverEntity.QuadriAboutText, (post < tooltip.Length ? tooltip.Substring(post) : tooltip));
                }
                var strModelInfo = ServerModel.ModelSchemaComments;
                // With the schema unavailable, the result is the label, the comments, a blank
                // line, and then the model name directly followed by the unavailable text.
                // Otherwise it is just the label and the comments, one per line.
                var toolTipText = ServerModel.ModelSchemaIsAvailable == false ? string.Format("{0}\n{1}\n\n{2}", tooltip, strModelInfo, ServerModel.ModelName + Resource1.ToolTip__is_currently_unavailable) : string.Format("{0}\n{1}", tooltip, strModelInfo);

                return toolTipText;
            }
        }

        public override RenderHint RenderHint
        {
            get { return RenderHint.None; }
        }

        public override void RegisterImages()
        {
            RegisterImageKey("quadricloudmodelnode_16", ConfigurationResources.QuadriDCMModel_24);
        }

        public override string ImageKey
        {
            get { return "quadricloudmodelnode_16"; }
        }

        public override ChildSortType ChildrenSortType
        {
            get
            {
                return ChildSortType.Alphabetical;
            }
        }
        public override bool AutoExpandOnChildAdded
        {
            get
            {
                return true;
            }
        }

    }
}
