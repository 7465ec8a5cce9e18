using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Dialog in which the user builds the query of a selection: its tasks, feature types with their
    /// attribute filters, and location shapes. The query control edits the given selection itself;
    /// the close button ends the dialog with OK.
    /// </summary>
    public class FeatureQueryForm : Form
    {
        private readonly FeatureQueryControl m_QueryControl;

        public FeatureQueryForm()
        {
            m_QueryControl = new FeatureQueryControl { Dock = DockStyle.Fill };
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            // The form is as large as the control is laid out (its resources' size), not the default form size.
            ClientSize = m_QueryControl.Size;
            Controls.Add(m_QueryControl);
            ShowInTaskbar = false;
            AcceptButton = m_QueryControl.buttonClose;
            CancelButton = m_QueryControl.buttonClose;
        }

        /// <summary>
        /// Shows the query of <paramref name="selection"/> in <paramref name="model"/> for editing.
        /// </summary>
        public void Initialize(QuadriModel model, QuadriSelection selection, FeatureQuerySetupArgs setupArgs)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            m_QueryControl.InitializeSingleModelSelection(model, selection, setupArgs);
            Text = model.Name;
        }
    }
}
