/*
 * Sub-tool that holds PresentAsDgnToolOptions and exposes them through a typed Options property.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class PresentAsDgnOptionsTool : Tool
    {
        public PresentAsDgnOptionsTool()
            : base(true, new PresentAsDgnToolOptions())
        {
        }

        public new PresentAsDgnToolOptions Options => base.Options as PresentAsDgnToolOptions;
    }
}
