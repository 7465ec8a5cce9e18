// Stands in for DevExpress: a panel that shows a note.
using System.Windows.Forms;

namespace DevExpress.Utils.Frames
{
    public class NotePanel : Label
    {
        public NotePanel()
        {
            AutoSize = false;
            BorderStyle = BorderStyle.FixedSingle;
            Padding = new Padding(4);
        }
    }
}
