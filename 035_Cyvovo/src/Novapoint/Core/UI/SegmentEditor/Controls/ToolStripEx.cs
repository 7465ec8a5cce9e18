/*
 * Tool strip that rewrites button messages before default handling: a 0x0202 message that arrives
 * with no recorded 0x0201 is preceded by a synthesized 0x0201, so the base always sees a pair. The
 * tracking flag is static, so all instances share it.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
    public class ToolStripEx : ToolStrip
    {
        protected override void WndProc(ref Message m)
        {
            //https://stackoverflow.com/questions/2377092/toolstrip-lose-focus-when-its-clicked-in
            //https://stackoverflow.com/questions/36222635/c-sharp-toolstrip-hide-on-mouse-up
            //https://referencesource.microsoft.com/#System.Windows.Forms/winforms/Managed/System/WinForms/ToolStrip.cs,3385
            //https://msdn.microsoft.com/en-us/library/system.windows.forms.control.onmouseup(v=vs.110).aspx
            //https://referencesource.microsoft.com/#System.Windows.Forms/winforms/Managed/System/WinForms/ToolStrip.cs,3394
            //https://stackoverflow.com/questions/2377092/toolstrip-lose-focus-when-its-clicked-in
            //https://msdn.microsoft.com/en-us/library/windows/desktop/dd375731(v=vs.85).aspx
            if (m.Msg == 0x0202)
            {
                // Flag clear means no 0x0201 was seen, so the base first gets this message
                // relabelled as 0x0201.
                if (!m_isMouseDown)
                {
                    m.Msg = 0x0201;
                    base.WndProc(ref m);
                    // Restored so that the shared call at the end passes the original 0x0202 on.
                    m.Msg = 0x0202;
                }
                else
                {
                    // A matching 0x0201 was recorded; the flag is consumed and 0x0202 passes
                    // through unchanged.
                    m_isMouseDown = false;
                }
            }
            else
            if (m.Msg == 0x0201)
            {
                m_isMouseDown = true;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Static, so it is set and cleared across every ToolStripEx instance rather than per
        /// strip.
        /// </summary>
        private static bool m_isMouseDown = false;

    }
}
