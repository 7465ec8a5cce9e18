/*
 * A DevExpress grid control whose default view is a custom GridView subclass, and which swallows
 * some key messages while the first selected cell sits in the first visible column. The control
 * adds a registrator to its available views. That registrator answers to CustomViewName by
 * building the subclass with the grid, so CreateDefaultView can request the view by that name.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using log4net;

namespace Cyvovo.Novapoint.UserControls
{
    internal class DevExFieldCodeGrid : GridView
    {
        /// <summary>
        /// Chains to the grid constructor with a null grid.
        /// </summary>
        public DevExFieldCodeGrid() : this(null) {}

        public DevExFieldCodeGrid(GridControl grid) : base(grid) {}

        /// <summary>
        /// The view, the registrator and the control's default-view lookup must all use this same
        /// name.
        /// </summary>
        public const string CustomViewName = "CustomView";

        protected override string ViewName
        {
            get { return CustomViewName; }
        }
    }

    internal class DevExFieldCodeGridControl : GridControl
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override BaseView CreateDefaultView()
        {
            return CreateView(DevExFieldCodeGrid.CustomViewName);
        }

        protected override void RegisterAvailableViewsCore(InfoCollection infoCollection)
        {
            base.RegisterAvailableViewsCore(infoCollection);
            // Added after the base registrations so that CreateView(CustomViewName) can resolve to
            // the custom view.
            infoCollection.Add(new DevExFieldCodeGridInfoRegistrator());
        }

        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            GridCell[] cells = (MainView as GridView).GetSelectedCells();
            if (cells.Length > 0)
            {
                // Only the first selected cell decides whether keys are filtered.
                GridCell gridCell = cells.First();
                if ((gridCell != null) && (gridCell.Column.VisibleIndex == 0))
                {
                    // WParam is read as a Keys value. Despite its name, blockMessage being true
                    // lets the message fall through to base: for example, Keys.Left goes to base,
                    // while a letter key with Msg 256 returns true and is consumed here.
                    var bKey = (Keys)m.WParam.ToInt32();
                    bool blockMessage = ((bKey == Keys.Left) || (bKey == Keys.Right) || (bKey == Keys.Up) ||
                                         (bKey == Keys.Down) || (bKey == Keys.F2));
                    if (m.Msg == 256 && !blockMessage)
                    {
                        m_Log.DebugFormat("Found a 256! And it's not a arrow key or F2");
                        return true;
                    }
                }
            }
            return base.ProcessKeyEventArgs(ref m);
        }
    }

    internal class DevExFieldCodeGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return DevExFieldCodeGrid.CustomViewName; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new DevExFieldCodeGrid(grid as DevExFieldCodeGridControl);
        }
    }
}
