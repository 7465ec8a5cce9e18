using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Dialog choosing an attribute type of feature catalogues (a <see cref="SearchableDropDownControl"/>, with OK and
    /// Cancel).
    /// </summary>
    public class SearchableDropDownForm : Form
    {
        private readonly SearchableDropDownControl m_control;

        /// <summary>
        /// Shows the attribute types of the feature catalogues; <paramref name="attributeTypes"/> is the one chosen
        /// first (none when null).
        /// </summary>
        public SearchableDropDownForm(List<FeatureCatalogueInfo> featureCatalogues, QuadriSelectionType selectionType, List<QuadriAttributeType> attributeTypes, string title)
        {
            Text = title ?? string.Empty;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 300);
            m_control = new SearchableDropDownControl(featureCatalogues, selectionType) { Dock = DockStyle.Fill };
            m_control.AttributeTypeList = attributeTypes;
            m_control.ItemChosen += (sender, e) => DialogResult = DialogResult.OK;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_control);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gets the attribute type chosen (null when none is).
        /// </summary>
        public List<QuadriAttributeType> AttributeTypeList => m_control.AttributeTypeList;
    }
}
