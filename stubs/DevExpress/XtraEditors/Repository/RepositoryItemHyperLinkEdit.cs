// Stands in for DevExpress: the settings of a link editor; opening the link raises OpenLink.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        public bool SingleClick { get; set; }

        public event OpenLinkEventHandler OpenLink;

        /// <summary>Opens the link: raises OpenLink; true when a handler took it.</summary>
        internal bool RaiseOpenLink(BaseEdit editor, OpenLinkEventArgs e)
        {
            OpenLink?.Invoke(editor, e);
            return e.Handled;
        }

        public override BaseEdit CreateEditor()
        {
            return new HyperLinkEdit(this);
        }
    }
}
