// Stands in for DevExpress: an editor whose value is a link; a double click opens it (OpenLink, or else the system's handler).
using System.Diagnostics;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class HyperLinkEdit : TextEdit
    {
        public HyperLinkEdit() : this(new RepositoryItemHyperLinkEdit())
        {
        }

        public HyperLinkEdit(RepositoryItemHyperLinkEdit properties) : base(properties)
        {
            Box.ForeColor = System.Drawing.Color.Blue;
            Box.DoubleClick += (s, e) => ShowBrowser();
        }

        public void ShowBrowser()
        {
            var e = new OpenLinkEventArgs(EditValue);
            if (!((RepositoryItemHyperLinkEdit)Properties).RaiseOpenLink(this, e) && e.EditValue != null)
                Process.Start(new ProcessStartInfo(e.EditValue.ToString()) { UseShellExecute = true });
        }
    }
}
