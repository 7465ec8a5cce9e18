/*
 * Only forwards the feature and attribute to the base controller; date cells get no behaviour of
 * their own.
 */
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DateFeatureAttributeCellController : FeatureAttributeCellController
    {
        public DateFeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {
        }
    }
}
