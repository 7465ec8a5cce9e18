/*
 * Forwards its arguments to FeatureAttributeCellController and adds nothing, so time cells behave
 * exactly like the base.
 */
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class TimeFeatureAttributeCellController : FeatureAttributeCellController
    {
        public TimeFeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {
        }
    }
}
