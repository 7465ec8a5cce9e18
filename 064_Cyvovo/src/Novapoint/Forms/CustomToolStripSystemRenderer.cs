/*
 * Draws no border for strips whose runtime type is exactly ToolStrip; derived strip types still
 * get the standard system border.
 */
#region

using System.Windows.Forms;

#endregion


namespace Cyvovo.Novapoint.Forms
{
    public class CustomToolStripSystemRenderer : ToolStripSystemRenderer
    {
        public CustomToolStripSystemRenderer() { }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip.GetType() != typeof(ToolStrip)) base.OnRenderToolStripBorder(e);
        }
    }
}
