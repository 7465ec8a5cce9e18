// Stands in for DevExpress: an editor control: it shows and edits its EditValue and raises EditValueChanging and EditValueChanged.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public abstract class BaseEdit : Control
    {
        private object m_editValue;
        private bool m_showing;

        protected BaseEdit(RepositoryItem properties)
        {
            Properties = properties;
            properties.OwnerEdit = this;
            LookAndFeel = new UserLookAndFeel();
            Height = 20;
        }

        public RepositoryItem Properties { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; ShowValue(); }
        }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        /// <summary>The value edited; setting it shows it and raises the change events.</summary>
        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value)) return;
                var changing = new ChangingEventArgs(m_editValue, value);
                EditValueChanging?.Invoke(this, changing);
                if (changing.Cancel || !Properties.RaiseEditValueChanging(this, m_editValue, value))
                {
                    ShowValue();
                    return;
                }
                m_editValue = changing.NewValue;
                ShowValue();
                OnEditValueChanged();
            }
        }

        public override string Text
        {
            get { return Properties.GetDisplayText(EditValue); }
            set { EditValue = value; }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            Properties.RaiseEditValueChanged(this);
        }

        /// <summary>Brings the inner control in line with the value.</summary>
        protected void ShowValue()
        {
            if (m_showing) return;
            m_showing = true;
            try { ShowValueCore(); }
            finally { m_showing = false; }
        }

        protected abstract void ShowValueCore();

        /// <summary>True while the editor is showing its value (so the inner control's change is not taken as an edit).</summary>
        protected bool Showing
        {
            get { return m_showing; }
        }

        /// <summary>Hosts the inner Windows Forms control and passes its keys and focus on as the editor's.</summary>
        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            inner.KeyDown += (s, e) => { OnKeyDown(e); Properties.RaiseKeyDown(this, e); };
            inner.KeyPress += (s, e) => { OnKeyPress(e); Properties.RaiseKeyPress(this, e); };
            inner.Enter += (s, e) => Properties.RaiseEnter(this);
            inner.Leave += (s, e) => Properties.RaiseLeave(this);
            inner.Click += (s, e) => { OnClick(e); Properties.RaiseClick(this); };
            Controls.Add(inner);
        }
    }
}
