/*
 * Dialog with Crossing/Window and Inside/Outside radio groups and OK/Cancel buttons.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI
{
    public partial class LocationQueryOptionForm : Form
    {
        public LocationQueryOptionForm()
        {
            // OK and Cancel set DialogResult, ending ShowDialog without handlers.
            InitializeComponent();
        }
    }
}
