// Stands in for DevExpress: a colour editor; its button opens the system colour picker.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ColorEdit : BaseEdit
    {
        private readonly Button m_swatch = new Button { FlatStyle = FlatStyle.Flat };

        public ColorEdit() : this(new RepositoryItemColorEdit())
        {
        }

        public ColorEdit(RepositoryItemColorEdit properties) : base(properties)
        {
            // The button opens the Windows colour dialog in this stub; DevExpress ColorEdit opens
            // its own colour popup instead.
            m_swatch.Click += (s, e) =>
            {
                using (var dialog = new ColorDialog { Color = Color })
                    if (!Properties.ReadOnly && dialog.ShowDialog(this) == DialogResult.OK) EditValue = dialog.Color;
            };
            Host(m_swatch);
        }

        public Color Color
        {
            get { return EditValue is Color c ? c : Color.Empty; }
            set { EditValue = value; }
        }

        protected override void ShowValueCore()
        {
            m_swatch.BackColor = Color.IsEmpty ? SystemColors.Control : Color;
            m_swatch.Text = ((RepositoryItemColorEdit)Properties).TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor ? string.Empty : Properties.GetDisplayText(EditValue);
        }
    }
}
