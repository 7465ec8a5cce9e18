/*
 * Defines a tool that creates a PresentAsPdf3DToolOptions at construction and exposes it through a
 * typed property.
 */
using Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

namespace Cyvovo.Beldalio.Core.PresentAs.Pdf3D.UI
{
    public class PresentAsPdf3DOptionsTool : Cyvovo.Core.Tools.Tool
    {
        public PresentAsPdf3DOptionsTool()
            : base(true, new PresentAsPdf3DToolOptions())
        {
        }

        public PresentAsPdf3DToolOptions Options
        {
            // The constructor gives the base this type, but the cast throws InvalidCastException
            // if base.Options holds another type.
            get { return (PresentAsPdf3DToolOptions)base.Options; }
        }
    }
}
