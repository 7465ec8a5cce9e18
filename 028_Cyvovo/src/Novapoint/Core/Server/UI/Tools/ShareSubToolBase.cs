using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Server.UI.Tools
{
    public abstract class ShareSubToolBase : Tool
    {
        protected ShareSubToolBase(bool isSubTool, ToolOptions options) : base(isSubTool, options)
        {
        }

        public QuadriModel CurrentModel
        {
            get
            {
                QuadriModel model = null;
                ShareToolOptions shareOptions = Options as ShareToolOptions;
                if (shareOptions != null)
                {
                    model = shareOptions.CurrentModel;
                }
                return model;
            }
            set
            {
                ShareToolOptions shareOptions = Options as ShareToolOptions;
                if (shareOptions != null)
                {
                    shareOptions.CurrentModel = value;
                }
            }
        }
    }
}
