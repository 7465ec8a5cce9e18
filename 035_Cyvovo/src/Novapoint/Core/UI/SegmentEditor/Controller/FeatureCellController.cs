/*
 * Base for controllers of cells that show a feature: editing is allowed only while a feature is
 * set, alive and not read-only, and subclasses must reload an attribute from a header controller.
 * A plugin type declares an apply hook taking the controller and the cell; the Plugin field starts
 * as null.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public abstract class FeatureCellControllerPlugin
    {
        public abstract bool OnApplyValue(FeatureCellController controller, DataGridViewCell cell);
        protected FeatureCellControllerPlugin()
        {

        }

    }
    /// <summary>
    /// Class for controlling the behaviour of cell that represent a Feature
    /// </summary>
    public abstract class FeatureCellController : CellController
    {
        public QuadriFeatureItem Feature;
        public FeatureCellControllerPlugin Plugin=null;

        public FeatureCellController(QuadriFeatureItem feature)
        {
            Feature = feature;
        }

        public override bool CanEdit
        {
            get
            {
                return Feature != null && Feature.IsAlive && !Feature.ReadOnly;

            }
        }

        public abstract void ReloadAttribute(FeatureHeaderCellController headerCtrl);
       
    }
}
