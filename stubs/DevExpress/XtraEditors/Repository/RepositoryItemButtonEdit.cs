// Stands in for DevExpress: the settings of a text editor with buttons.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
        }

        public EditorButtonCollection Buttons { get; private set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(BaseEdit editor, EditorButton button)
        {
            button.PerformClick();
            ButtonClick?.Invoke(editor, new ButtonPressedEventArgs(button));
        }
    }
}
