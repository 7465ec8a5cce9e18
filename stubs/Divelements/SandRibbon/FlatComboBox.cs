// Stands in for Divelements SandRibbon: the combo box a WindowsComboBox shows, drawn flat.
using System.Windows.Forms;

namespace Divelements.SandRibbon
{
    /// <summary>A standard combo box with a flat look, as shown on ribbons and status bars.</summary>
    public class FlatComboBox : System.Windows.Forms.ComboBox
    {
        public FlatComboBox()
        {
            FlatStyle = FlatStyle.Flat;
        }
    }
}
