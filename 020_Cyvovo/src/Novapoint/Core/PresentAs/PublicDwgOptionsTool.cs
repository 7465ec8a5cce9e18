/*
 * Wraps a PublicDwgOptions built from the given plan view options in a Tool, and exposes it
 * through a typed property.
 */
using Cyvovo.Novapoint.Core.PresentAs;
using Cyvovo.Beldalio.Core.PresentAs;
using System.Xml.Serialization;
using Cyvovo.Core.Tools;
namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class PublicDwgOptionsTool : Tool
    {
        public PublicDwgOptionsTool(SelectPlanViewOptions selectViewOptions) : base(true, new PublicDwgOptions(selectViewOptions))
        {
            // Empty.
        }

        public new PublicDwgOptions Options
        {
            get
            {
                // The as cast returns null rather than throwing if the base options are not
                // PublicDwgOptions.
                return (base.Options as PublicDwgOptions);
            }
        }
    }
}
