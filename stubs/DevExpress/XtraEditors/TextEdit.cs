// Stands in for DevExpress: a text editor.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly TextBox m_box = new TextBox();

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        public TextEdit(RepositoryItem properties) : base(properties)
        {
            m_box.TextChanged += (s, e) => { if (!Showing) TakeText(m_box.Text); };
            Host(m_box);
        }

        public string SelectedText
        {
            get { return m_box.SelectedText; }
        }

        public int SelectionStart
        {
            get { return m_box.SelectionStart; }
            set { m_box.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return m_box.SelectionLength; }
            set { m_box.SelectionLength = value; }
        }

        /// <summary>The text box the value is typed in.</summary>
        protected TextBox Box
        {
            get { return m_box; }
        }

        /// <summary>Takes typed text as the new value.</summary>
        protected virtual void TakeText(string text)
        {
            EditValue = text;
        }

        protected override void ShowValueCore()
        {
            m_box.Text = Properties.GetDisplayText(EditValue);
            var style = (Properties as RepositoryItemTextEdit)?.TextEditStyle ?? TextEditStyles.Standard;
            // Any style other than Standard just makes the box read-only here; DevExpress hides
            // the text box altogether for HideTextEditor.
            m_box.ReadOnly = Properties.ReadOnly || style != TextEditStyles.Standard;
        }
    }
}
