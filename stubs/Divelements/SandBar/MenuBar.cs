// Stands in for Divelements SandBar (TD.SandBar): the menu bar of a form.
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>A tool bar that shows menu titles, each dropping down its items.</summary>
    public class MenuBar : ToolBar
    {
        protected override ToolStrip CreateStrip()
        {
            return new MenuStrip();
        }
    }
}
