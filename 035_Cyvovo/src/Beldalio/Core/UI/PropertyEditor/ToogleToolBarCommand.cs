/*
 * Defines a dock controller command that flips the visibility of the toolbar passed as its
 * parameter. It can always run, and it has no effect when the parameter is not a Bar. Its
 * identifier is an int cast to DockManagerStringId, chosen by the caller or set by the default
 * constructor.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Controller;
using DevExpress.XtraBars;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor
{
    public class ToogleToolBarCommand : DockControllerCommand
    {
        /// <summary>
        /// With the default constructor, this is one above the largest DockManagerStringId value,
        /// e.g. N+1 when N is the maximum.
        /// </summary>
        protected int m_id;

        public ToogleToolBarCommand(int id)
        {
            m_id = id;
        }

        /// <summary>
        /// A command of its own id: the one after the dock manager's last.
        /// </summary>
        public ToogleToolBarCommand() : this(System.Linq.Enumerable.Max(System.Linq.Enumerable.Cast<int>(System.Enum.GetValues(typeof(DockManagerStringId)))) + 1)
        {
        }

        public DockManagerStringId ThisId
        {
            get { return (DockManagerStringId)m_id; }
        }

        /// <summary>
        /// Returns the same value as ThisId; the dock controller identifies the command through it.
        /// </summary>
        protected override DockManagerStringId ID
        {
            get { return (DockManagerStringId)m_id; }
        }

        protected override bool CanExecuteCore(IDockController controller, object parameter)
        {
            return true;
        }

        protected override void ExecuteCore(IDockController controller, object parameter)
        {
            Bar toolbar = parameter as Bar;
            if (toolbar != null) toolbar.Visible = !toolbar.Visible;

        }
    }
}
