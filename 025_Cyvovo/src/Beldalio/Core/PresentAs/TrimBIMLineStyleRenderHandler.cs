/*
 * Line-style handler for TrimBIM that supplies TrimBIM line and point handlers to the base class.
 */
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    public class TrimBIMLineStyleRenderHandler : LineStyleRenderHandlerBase
    {
        public override string Description { get { return "TrimBIM Line render handler"; } }

        protected override LineRenderHandlerBase CreateLineHandler()
        {
            return new TrimBIMLineRenderHandler();
        }

        protected override PointRenderHandlerBase CreatePointHandler()
        {
            return new TrimBIMPointRenderHandler();
        }
    }
}
