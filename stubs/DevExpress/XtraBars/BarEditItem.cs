// Stands in for DevExpress: an editor in a bar or ribbon: it shows an editor made from its Edit settings and keeps its EditValue.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private object m_editValue;

        public BarEditItem()
        {
        }

        public BarEditItem(BarManager manager, RepositoryItem edit)
        {
            Manager = manager;
            Edit = edit;
        }

        /// <summary>The settings of the editor the item shows.</summary>
        public RepositoryItem Edit { get; set; }

        public int EditWidth { get; set; } = 100;

        public int EditHeight { get; set; }

        public event EventHandler EditValueChanged;

        public event EventHandler ShowingEditor;

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value)) return;
                m_editValue = value;
                UpdateShown();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            // This stub keeps a live editor in the bar at all times and raises ShowingEditor when
            // that editor gets focus. DevExpress paints the value and creates the editor only when
            // the item is activated.
            var editor = (Edit ?? new RepositoryItemTextEdit()).CreateEditor();
            editor.Width = Width > 0 ? Width : EditWidth;
            if (EditHeight > 0) editor.Height = EditHeight;
            editor.EditValue = EditValue;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            editor.Enter += (s, e) => ShowingEditor?.Invoke(this, EventArgs.Empty);
            return new ToolStripControlHost(editor) { AutoSize = false, Width = editor.Width, Height = Math.Max(editor.Height, 22) };
        }

        protected override void UpdateShown(ToolStripItem item)
        {
            item.Enabled = Enabled;
            item.Visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
            item.ToolTipText = SuperTip != null ? SuperTip.ToString() : Hint;
            if (item is ToolStripControlHost host && host.Control is BaseEdit editor) editor.EditValue = EditValue;
        }
    }
}
