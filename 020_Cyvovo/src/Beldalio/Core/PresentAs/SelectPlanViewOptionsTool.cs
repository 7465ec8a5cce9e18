using Cyvovo.Core.Tools;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    /// <summary>
    /// The step of the DWG export that chooses the view exported (<see cref="SelectPlanViewOptions"/>).
    /// </summary>
    public class SelectPlanViewOptionsTool : Tool
    {
        public SelectPlanViewOptionsTool()
            : base(true, new SelectPlanViewOptions())
        {
        }

        /// <summary>
        /// The view chosen.
        /// </summary>
        public new SelectPlanViewOptions Options
        {
            get { return base.Options as SelectPlanViewOptions; }
        }
    }
}
