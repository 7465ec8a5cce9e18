/*
 * Leaf tree node that displays a ServerModelInfo through its ToString result. It has no tooltip,
 * no image and no editable text.
 */
using Cyvovo.Core.UI.VisualNodes;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    class QuadriCloudModelInfoNode : NodeBase
    {
        public QuadriCloudModelInfoNode(object tag)
            : base(tag)
        {
            ServerModelInfo = tag as ServerModelInfo;
        }
        protected ServerModelInfo ServerModelInfo { get; private set; }

        public override string Text
        {
            get { return ServerModelInfo.ToString(); }
            // Assignments are ignored, so the displayed text always comes from the tag.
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
            // No image is registered, which matches the empty ImageKey.
            return;
        }

        public override string ImageKey
        {
            get { return string.Empty; }
        }
    }
}
