// Stands in for DevExpress: the settings of an editor whose popup is a PopupContainerControl.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        private PopupContainerControl m_popupControl;

        public PopupContainerControl PopupControl
        {
            get { return m_popupControl; }
            set
            {
                m_popupControl = value;
                if (value != null) value.Properties = this;
            }
        }

        public event Controls.QueryResultValueEventHandler QueryResultValue;

        /// <summary>The value the popup gives when it closes; handlers may set it.</summary>
        internal object RaiseQueryResultValue(BaseEdit editor, object value)
        {
            var e = new Controls.QueryResultValueEventArgs(value);
            QueryResultValue?.Invoke(editor, e);
            return e.Value;
        }

        public override BaseEdit CreateEditor()
        {
            return new PopupContainerEdit(this);
        }
    }
}
