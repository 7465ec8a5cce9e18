/*
 * Derives from RefLinkPartAttributeCellController without overrides, so date-time cells behave
 * exactly as the base controller defines.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DateTimeRefLinkPartAttributeCellController : RefLinkPartAttributeCellController
    {
        public DateTimeRefLinkPartAttributeCellController(QuadriRefLinkPart refLinkPart, QuadriBaseAttribute attr) : base(refLinkPart, attr)
        {

        }
    }
}
