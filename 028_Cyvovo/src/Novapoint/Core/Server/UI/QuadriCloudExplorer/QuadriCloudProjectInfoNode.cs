/*
 * Leaf tree node that shows the StatusText of a ServerProjectInfoModel. It has no tooltip and no
 * image, and assigning Text has no effect.
 */
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    class QuadriCloudProjectInfoNode : NodeBase
    {
        public QuadriCloudProjectInfoNode(object tag)
            : base(tag)
        {
            ServerProjectInfoModel = tag as ServerProjectInfoModel;
        }
        protected ServerProjectInfoModel ServerProjectInfoModel { get; private set; }

        public override string Text
        {
            get { return ServerProjectInfoModel.StatusText; }
            set { ; }
        }

        public override string ToolTip
        {
            get { return string.Empty; }
        }

        public override RenderHint RenderHint
        {
            get { return RenderHint.None; }
        }

        public override void RegisterImages()
        {
            // Nothing is registered, which matches the empty ImageKey.
            return;
        }

        public override string ImageKey
        {
            get { return string.Empty; }
        }
    }
}
