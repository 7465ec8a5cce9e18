/*
 * Lets the user switch a medium value on or off with a check box and pick it from a combo box
 * filled with the legal values of one attribute type of the active model. The constructor reads
 * the display-order setting, fills the list, selects the option's stored value, then sets the
 * check box and enables the combo only while it is checked. UpdateToOptions parses the chosen text
 * back into a bare value and writes it, together with the on/off flag, into the options object.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core;

using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public partial class LandUsePlanMediumControl : UserControl
    {
        private bool m_DisplayNumberFirst = false;

        public LandUsePlanMediumControl(LandUsePlanMediumOptions options)
        {
            InitializeComponent();
            m_options = options;
            // Read before the list is filled because it decides the item text order and, later,
            // which side of the brackets holds the value.
            m_DisplayNumberFirst = Novapoint.PresentEnumWithCodeFirstAndThenDescription;
            this.FillControlValueList();
            this.PopulatePage();
            m_CheckBox_VerticalLevel.Checked = m_options.MediumOnObject;
            m_ComboBox_Medium.Enabled = m_CheckBox_VerticalLevel.Checked;
        }

        /// <summary>
        /// Relies on the combo holding one item per legal value in the same order, so the
        /// legal-value position is also the item index; with no match, the selection made by
        /// FillControlValueList remains.
        /// </summary>
        public virtual void PopulatePage()
        {
            // find index in m_valueList
            int i = 0;
            if (m_valueList != null)
            {
                foreach (QuadriEnumValue v in m_valueList.LegalValues)
                {
                    if (m_options.Medium == v.GetValue().ToString())
                    {
                        m_ComboBox_Medium.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
            }
        }

        public void UpdateToOptions()
        {
            if (m_CheckBox_VerticalLevel.Checked)
            {
                // Text without a bracket is taken whole: either an item added as a raw value or
                // text typed by the user.
                if (!(m_ComboBox_Medium.Text.Contains("[")))
                {
                    // valuelist is probably not editable, the field has been writte directly
                    m_options.Medium = m_ComboBox_Medium.Text;
                }
                else if (m_DisplayNumberFirst)
                {
                    // With the value first, as in "4 [Name]", the text before " [" is the value:
                    // "4".
                    int indx = m_ComboBox_Medium.Text.IndexOf(" [");
                    m_options.Medium = m_ComboBox_Medium.Text.Substring(0, indx);
                }
                else
                {
                    // Otherwise the value sits inside the brackets: for "Name [4]", start is 3 + 2
                    // = 5 and "]" is at 6, so length 1 gives "4".
                    int start = m_ComboBox_Medium.Text.IndexOf(" [") + 2;
                    int length = m_ComboBox_Medium.Text.IndexOf("]") - start;
                    m_options.Medium = m_ComboBox_Medium.Text.Substring(start, length);
                }
                m_options.MediumOnObject = true;
            }
            else
            {
                // An unchecked box clears the stored value so no medium is kept.
                m_options.MediumOnObject = false;
                m_options.Medium = "";
            }
        }

        public void FillControlValueList()
        {
            QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            Cyvovo.Beldalio.Core.QuadriMetaModel quadriMetaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(quadriModel);
            QuadriAttributeType attType = quadriMetaModel.AttributeTypes.Find(2100030);
            if (attType != null)
            {
                ReadOnlyCollection<QuadriEnumValue> enumcoll = attType.LegalValues;
                m_valueList = attType;
                foreach (QuadriEnumValue v in enumcoll)
                {
                    // Items use the formatted text when the short value is usable, else the raw
                    // value, which UpdateToOptions then takes unparsed.
                    if (v.ShortValueUsable) m_ComboBox_Medium.Items.Add(v.ToString(m_DisplayNumberFirst)); else m_ComboBox_Medium.Items.Add(v.GetValue());
                }
            }
            // Defaults to the second item when there are more than two; PopulatePage runs
            // afterwards and overrides this when the stored value matches.
            if (m_ComboBox_Medium.Items.Count > 2) m_ComboBox_Medium.SelectedIndex = 1;
        }

        private void GetMediumValueList()
        {
            QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            QuadriProject quadriProject = quadriModel.Project;
            if (quadriProject.IsShapeAttributeTypesDefined)
            {
                QuadriShapeAttributeTypeSet shapeAttributeTypes = quadriProject.GetShapeAttributeTypes();
                m_valueList = shapeAttributeTypes.Find(QuadriShapeAttributeType.MEDIUM);
            }
        }

        private void m_CheckBox_VerticalLevel_CheckedChanged(object sender, EventArgs e)
        {
            m_ComboBox_Medium.Enabled = m_CheckBox_VerticalLevel.Checked;
        }
    }
}
