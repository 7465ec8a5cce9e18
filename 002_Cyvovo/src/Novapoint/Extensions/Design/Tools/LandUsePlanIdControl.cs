/*
 * Lets the user enter a plan identifier and pick a municipality from two parallel combo boxes, one
 * of four-digit codes and one of names. Both boxes are filled from a legal-value list of the
 * active model, and the environment's country decides which list. The constructor fills the lists,
 * then selects the code stored in the options; a selection change in either box is mirrored to the
 * other by index, and typing a full four-character code selects its name. Opening either drop-down
 * re-sorts both lists together, by code or by name. UpdateToOptions copies the typed plan id and
 * the code box's text back into the options object passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public partial class LandUsePlanIdControl : UserControl
    {
        /// <summary>
        /// Maps each zero-padded code to its name; it is kept after filling so Sort can rebuild
        /// both lists in a new order without reading the model again.
        /// </summary>
        private Dictionary<string, string> m_municipalityDictionary = new Dictionary<string, string>();

        public LandUsePlanIdControl(LandUsePlanIdOptions options)
        {
            InitializeComponent();
            m_options = options;
            // Copied before the lists are filled because SetMunicipalityName matches against this
            // field, not against the combo text.
            m_MunicipalityNo = options.MunicipalityCode;
            m_TextBox_PlanId.Text = m_options.PlanId;
            // The lists must be filled before the code text is set and the name selected;
            // otherwise there are no items to match and both boxes stay unselected.
            GetMunicipalityNumberAndNameDictionary();
            // Assigning Text raises TextChanged, which already selects the matching name when the
            // stored code has four characters.
            m_ComboBox_MunicipalityNo.Text = m_options.MunicipalityCode;
            SetMunicipalityName();
        }

        /// <summary>
        /// Finds the position of the stored code in the code list and selects the same position in
        /// the name list; that selection's change handler then selects the code as well. If the
        /// code is absent, for example an empty string, nothing is selected.
        /// </summary>
        private void SetMunicipalityName()
        {
            int i = 0;
            foreach (string s in m_ComboBox_MunicipalityNo.Items)
            {
                if (s == m_MunicipalityNo)
                {
                    m_ComboBox_MunicipalityName.SelectedIndex = i;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Commits the current entries into the shared options object; the combo's Text is taken as
        /// is, so a typed code that is not in the list is stored too.
        /// </summary>
        public void UpdateToOptions()
        {
            m_options.PlanId = m_TextBox_PlanId.Text;
            m_options.MunicipalityCode = m_ComboBox_MunicipalityNo.Text;
        }

        public void FillControlValueList()
        {

        }

        /// <summary>
        /// Both lists hold the same municipalities in the same order, so equal indexes pair a code
        /// with its name.
        /// </summary>
        private void m_ComboBox_MunicipalityNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sync the 2 comboboxes
            m_ComboBox_MunicipalityName.SelectedIndex = m_ComboBox_MunicipalityNo.SelectedIndex;
        }

        /// <summary>
        /// Mirror of the handler above, so choosing a name also selects its code.
        /// </summary>
        private void m_ComboBox_MunicipalityName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sync the 2 comboboxes
            m_ComboBox_MunicipalityNo.SelectedIndex = m_ComboBox_MunicipalityName.SelectedIndex;
        }

        private void m_ComboBox_MunicipalityNo_TextChanged(object sender, EventArgs e)
        {
            // Acts only once exactly four characters are present, matching the padded code length;
            // typing "12" does nothing, while a four-character text found at position 7 selects
            // name 7, which in turn selects code 7.
            if (m_ComboBox_MunicipalityNo.Text.Length == 4)
            {
                int listIndex = 0;
                // Taken from the name box, which still holds the previous pairing while the user
                // types, and restored to the code box when no code matches.
                int oldSelectedIndex = m_ComboBox_MunicipalityName.SelectedIndex;

                // Sync the 2 comboboxes
                foreach (string municipality in m_ComboBox_MunicipalityNo.Items)
                {
                    if (municipality == m_ComboBox_MunicipalityNo.Text)
                    {
                        m_ComboBox_MunicipalityName.SelectedIndex = listIndex;
                        return;
                    }
                    listIndex++;
                }

                // reset selected value if new code not in list
                m_ComboBox_MunicipalityNo.SelectedIndex = oldSelectedIndex;
            }
        }


        /// <summary>
        /// Creates a dictionary that contains both municipality number and municipality name for all municipalities in the valuelist 2200126 Municipality
        /// </summary>
        private void GetMunicipalityNumberAndNameDictionary()
        {
            // Starts a fresh dictionary so the keys reflect only the current model.
            m_municipalityDictionary = new Dictionary<string, string>();
            QuadriModel quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            QuadriMetaModel quadriMetaModel = new QuadriMetaModel(quadriModel);
            // The country code chooses the attribute type; the comparison is made in lower case,
            // and any country other than the two handled leaves both lists and the dictionary
            // empty.
            string country = ((EnvironmentBase)Novapoint.Instance.Environment).CountryCode;

            string countryLower = country.ToLower();
            if (countryLower == "norway")
            {
                // Municipality No for Norway
                QuadriAttributeType attType = quadriMetaModel.AttributeTypes.Find(2200126);
                if (attType != null)
                {
                    ReadOnlyCollection<QuadriEnumValue> enumcoll = attType.LegalValues;
                    foreach (QuadriEnumValue v in enumcoll)
                    {
                        string MuncipalValue = v.GetValue().ToString();
                        // Left-pads codes to four digits so they match the four-character check in
                        // the text handler: "5" becomes "0005" and "123" becomes "0123"; values of
                        // four or more characters stay unchanged.
                        if (MuncipalValue.Length == 3)
                            MuncipalValue = "0" + MuncipalValue;
                        else if (MuncipalValue.Length == 2)
                            MuncipalValue = "00" + MuncipalValue;
                        else if (MuncipalValue.Length == 1)
                            MuncipalValue = "000" + MuncipalValue;

                        // Dictionary.Add throws ArgumentException if two legal values pad to the
                        // same code, which stops construction of the control.
                        m_municipalityDictionary.Add(MuncipalValue, v.GetShortValue().ToString());
                        // Code and name are appended in step so both lists keep the same order.
                        m_ComboBox_MunicipalityNo.Items.Add(MuncipalValue);
                        m_ComboBox_MunicipalityName.Items.Add(v.GetShortValue().ToString());
                    }
                }
            }
            else if (countryLower == "sweden")
            {
                // Municipality No for Sweden
                QuadriAttributeType attType = quadriMetaModel.AttributeTypes.Find(1200001);
                if (attType != null)
                {
                    ReadOnlyCollection<QuadriEnumValue> enumcoll = attType.LegalValues;
                    foreach (QuadriEnumValue v in enumcoll)
                    {
                        string MuncipalValue = v.GetValue().ToString();
                        // Same padding as in the first country branch.
                        if (MuncipalValue.Length == 3)
                            MuncipalValue = "0" + MuncipalValue;
                        else if (MuncipalValue.Length == 2)
                            MuncipalValue = "00" + MuncipalValue;
                        else if (MuncipalValue.Length == 1)
                            MuncipalValue = "000" + MuncipalValue;

                        m_municipalityDictionary.Add(MuncipalValue, v.GetShortValue().ToString());
                        m_ComboBox_MunicipalityNo.Items.Add(MuncipalValue);
                        m_ComboBox_MunicipalityName.Items.Add(v.GetShortValue().ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds both lists in the same order from the dictionary so the index pairing the sync
        /// handlers rely on still holds. Sorting by name orders codes by their names; otherwise
        /// codes are ordered as strings, which for padded four-digit codes matches numeric order.
        /// </summary>
        private void Sort(bool sortByName)
        {
            string municipalitySelectedName = m_ComboBox_MunicipalityName.SelectedText;
            string municipalitySelectedNumber = m_ComboBox_MunicipalityNo.SelectedText;
            m_ComboBox_MunicipalityNo.Items.Clear();
            m_ComboBox_MunicipalityName.Items.Clear();

            if (sortByName)
            {
                // Sort by municipality name and then add to comboboxes
                var sortedList = from key in m_municipalityDictionary.Keys orderby m_municipalityDictionary[key] select key;
                foreach (string municipalityNo in sortedList)
                {
                    m_ComboBox_MunicipalityNo.Items.Add(municipalityNo);
                    m_ComboBox_MunicipalityName.Items.Add(m_municipalityDictionary[municipalityNo]);
                }
            }
            else
            {
                // Sort by municipality No and then add to comboboxes
                var sortedList = from key in m_municipalityDictionary.Keys orderby key select key;
                foreach (string municipalityNo in sortedList)
                {
                    m_ComboBox_MunicipalityNo.Items.Add(municipalityNo);
                    m_ComboBox_MunicipalityName.Items.Add(m_municipalityDictionary[municipalityNo]);
                }
            }
        }

        /// <summary>
        /// Re-sorts by code just before the code list opens.
        /// </summary>
        private void m_ComboBox_MunicipalityNo_DropDown_1(object sender, EventArgs e)
        {
            Sort(false);
        }

        /// <summary>
        /// Re-sorts by name just before the name list opens.
        /// </summary>
        private void m_ComboBox_MunicipalityName_DropDown_1(object sender, EventArgs e)
        {
            Sort(true);
        }
    }
}
