// Stands in for DevExpress: the panel a PopupContainerEdit drops down.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerControl : Panel
    {
        public PopupContainerControl()
        {
            Visible = false;
        }

        /// <summary>The editor showing this panel now.</summary>
        public PopupContainerEdit OwnerEdit { get; internal set; }

        internal RepositoryItemPopupContainerEdit Properties { get; set; }
    }
}
