using System.Linq;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Lets the user pick one attribute type of a model's feature catalogue, by name, to filter on.
    /// </summary>
    public class SelectAttributeDialog : Form
    {
        private readonly ListBox m_List = new ListBox { Dock = DockStyle.Fill, Sorted = true };

        public SelectAttributeDialog()
        {
            Text = Resources.AttributeTypes;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = ok.Height + 8 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_List);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_List.DisplayMember = "Name";
            m_List.DoubleClick += (s, e) => { if (SelectedAttributeType != null) { DialogResult = DialogResult.OK; } };
        }

        /// <summary>
        /// Lists the attribute types of <paramref name="model"/>'s feature catalogue.
        /// </summary>
        public void Initialize(QuadriModel model)
        {
            m_List.Items.Clear();
            QuadriAttributeTypeSet attributeTypes = new QuadriMetaModel(model).AttributeTypes;
            m_List.Items.AddRange(Enumerable.Range(0, attributeTypes.Count).Select(i => (object)attributeTypes[i]).ToArray());
        }

        /// <summary>
        /// The picked attribute type, or null while none is picked.
        /// </summary>
        public QuadriAttributeType SelectedAttributeType
        {
            get { return m_List.SelectedItem as QuadriAttributeType; }
        }
    }
}
