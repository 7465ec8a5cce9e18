/*
 * A WinForms panel for editing a LandUsePlanNationalLUPIdOptions object. The user picks country,
 * county or municipality with radio buttons, and only the matching inputs stay enabled. County and
 * municipality each show as a number combo and a name combo. Each pair holds parallel lists at
 * equal indices, loaded from the legal enum values of attribute types in the active Quadri model.
 * Selecting in either combo selects the same index in its partner, and opening a drop-down
 * rebuilds both lists from a number-to-name dictionary, sorted by number or by name. The
 * constructor reads the options into the controls, and the caller must call UpdateToOptions to
 * write the user's choices back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    using Novapoint = Cyvovo.Novapoint;

    public class LandUsePlanNationalLUPIdControl : UserControl
    {
        /// <summary>
        /// Options object passed in by the caller; the control edits it in place, and only
        /// UpdateToOptions writes to it.
        /// </summary>
        LandUsePlanNationalLUPIdOptions m_options;
        string m_CountryCode;
        string m_CountyNo;
        string m_MunicipalityNo;
        string m_NationalLandUsePlanId;

        private Panel panel2;
        private Label label3;
        private ComboBox m_ComboBox_MunicipalityNo;
        private ComboBox m_ComboBox_MunicipalityName;
        private RadioButton m_RadioButton_CountryCode;
        private RadioButton m_RadioButton_CountyNumber;
        private RadioButton m_RadioButton_MunicipalityNumber;
        private TextBox m_TextBox_CountryCode;
        private ComboBox m_ComboBox_CountyNo;
        private ComboBox m_ComboBox_CountyName;
        private Label label1;
        private TextBox m_TextBox_PlanId;
        private Label label5;

        /// <summary>
        /// Number-to-name maps filled beside the combo lists; SortCounty and SortMunicipality
        /// rebuild the combos from them alone, so they must hold every entry shown.
        /// </summary>
        Dictionary<string, string> m_countyDictionary = new Dictionary<string, string>();
        Dictionary<string, string> m_municipalityDictionary = new Dictionary<string, string>();

        public LandUsePlanNationalLUPIdControl( LandUsePlanNationalLUPIdOptions options )
        {
            // Must run first: it creates the controls and wires the CheckedChanged handlers that
            // the radio assignments below rely on.
            InitializeComponent();

            // The chain below checks the first level whose code is non-empty, in the order
            // country, county, municipality, and falls back to municipality. Options fresh from
            // Reset have CountryCode "NO", so country is checked. Each Checked = true fires
            // UpdateControlFocus.
            m_options = options;

            // Radio button
            if ((options.CountryCode != null) && (options.CountryCode.Length > 0)) 
            {
                m_CountryCode = options.CountryCode;
                m_RadioButton_CountryCode.Checked = true;
            }
            else if ((options.CountyCode != null) && (options.CountyCode.Length > 0))
            {
                m_CountyNo = options.CountyCode;
                m_RadioButton_CountyNumber.Checked = true;
            }
            else if ((options.MunicipalityCode != null) && (options.MunicipalityCode.Length > 0))
            {
                m_MunicipalityNo = options.MunicipalityCode;
                m_RadioButton_MunicipalityNumber.Checked = true;
            }
            else m_RadioButton_MunicipalityNumber.Checked = true;

            m_NationalLandUsePlanId = options.NationalLandUsePlanId;

            UpdateControlFocus();
            // The combo lists must be filled before SetCountyName and SetMunicipalityName, which
            // search them for the stored codes.
            GetCountyNumberAndNameDictionary();
            GetMunicipalityNumberAndNameDictionary();

            SetCountyName();
            SetMunicipalityName();

            m_TextBox_PlanId.Text = m_options.NationalLandUsePlanId;
        }

        /// <summary>
        /// Finds the stored county number among the number combo's items and selects the name at
        /// that index; the name combo's handler then selects the same number. A null or unlisted
        /// number leaves both unselected.
        /// </summary>
        private void SetCountyName()
        {
            int i = 0;
            foreach (string line in m_ComboBox_CountyNo.Items)
            {
                if (line == m_CountyNo)
                {
                    m_ComboBox_CountyName.SelectedIndex = i;
                    return;
                }
                i++;
            }
        }


        /// <summary>
        /// Same lookup as SetCountyName, for the stored municipality number.
        /// </summary>
        private void SetMunicipalityName()
        {
            int i = 0;
            foreach (string line in m_ComboBox_MunicipalityNo.Items)
            {
                if (line == m_MunicipalityNo)
                {
                    m_ComboBox_MunicipalityName.SelectedIndex = i;
                    return;
                }
                i++;
            }
        }

        /// <summary>
        /// The checked level's code comes from its text box or number combo, and the other two
        /// codes become null, so exactly one code is non-null. The empty-string defaults remain
        /// only when no button is checked. The plan id is copied whatever the level.
        /// </summary>
        public void UpdateToOptions() 
        {
            m_options.CountryCode = "";
            m_options.CountyCode = "";
            m_options.MunicipalityCode = "";
            
            if (m_RadioButton_CountryCode.Checked)
            {
                m_options.CountryCode = m_TextBox_CountryCode.Text;
                m_options.CountyCode = null;
                m_options.MunicipalityCode = null;
            }
            else if (m_RadioButton_CountyNumber.Checked)
            {
                m_options.CountryCode = null;
                m_options.CountyCode = m_ComboBox_CountyNo.Text;
                m_options.MunicipalityCode = null;
            }
            else if (m_RadioButton_MunicipalityNumber.Checked)
            {
                m_options.CountryCode = null;
                m_options.CountyCode = null;
                m_options.MunicipalityCode = m_ComboBox_MunicipalityNo.Text;
            }

            m_options.NationalLandUsePlanId = m_TextBox_PlanId.Text;
        }

        public void FillControlValueList() 
        {
        }

        private void m_RadioButton_CountryCode_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlFocus();
        }

        private void m_RadioButton_CountyNumber_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlFocus();
        }

        private void m_RadioButton_MunicipalityNumber_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlFocus();
        }
        /// <summary>
        /// Enables the inputs of the checked level and disables the rest. Choosing country also
        /// fills an empty country box with "NO"; that box is read-only, so the user cannot type
        /// another code there.
        /// </summary>
        private void UpdateControlFocus() 
        {
            if (m_RadioButton_CountryCode.Checked) 
            {
                m_NationalLandUsePlanId = "Country";
                m_TextBox_CountryCode.Enabled = true;
                if(m_TextBox_CountryCode.Text==null || m_TextBox_CountryCode.Text != null && m_TextBox_CountryCode.Text.Length == 0) m_TextBox_CountryCode.Text = "NO";
                m_ComboBox_CountyNo.Enabled = false;
                m_ComboBox_CountyName.Enabled = false;
                m_ComboBox_MunicipalityNo.Enabled = false;
                m_ComboBox_MunicipalityName.Enabled = false;
            }
            else if (m_RadioButton_CountyNumber.Checked) 
            {
                m_NationalLandUsePlanId = "County";
                m_TextBox_CountryCode.Enabled = false;
                m_ComboBox_CountyNo.Enabled = true;
                m_ComboBox_CountyName.Enabled = true;
                m_ComboBox_MunicipalityNo.Enabled = false;
                m_ComboBox_MunicipalityName.Enabled = false;
            }
            else if (m_RadioButton_MunicipalityNumber.Checked) 
            {
                m_NationalLandUsePlanId = "Municipality";
                m_TextBox_CountryCode.Enabled = false;
                m_ComboBox_CountyNo.Enabled = false;
                m_ComboBox_CountyName.Enabled = false;
                m_ComboBox_MunicipalityNo.Enabled = true;
                m_ComboBox_MunicipalityName.Enabled = true;
            }
        }

        /// <summary>
        /// Keeps the name combo at the number combo's index; that raises the name handler, which
        /// writes back the index the number combo already holds.
        /// </summary>
        private void m_ComboBox_MunicipalityNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_ComboBox_MunicipalityName.SelectedIndex = m_ComboBox_MunicipalityNo.SelectedIndex;
        }

        private void m_ComboBox_MunicipalityName_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_ComboBox_MunicipalityNo.SelectedIndex = m_ComboBox_MunicipalityName.SelectedIndex;
        }

        private void m_ComboBox_MunicipalityNo_TextChanged(object sender, EventArgs e)
        {
            // Acts only once four characters are present, the width of the padded municipality
            // numbers. An exact match selects the name at that index, and the pair syncs through
            // the name handler; for example, typing a listed "0301" selects its name. With no
            // match, the number combo is set back to the name combo's index, dropping the typed
            // text.
            if (m_ComboBox_MunicipalityNo.Text.Length == 4)
            {
                int i = 0;

                int index = m_ComboBox_MunicipalityName.SelectedIndex;

                foreach (string line in m_ComboBox_MunicipalityNo.Items)
                {
                    if (line == m_ComboBox_MunicipalityNo.Text)
                    {
                        m_ComboBox_MunicipalityName.SelectedIndex = i;
                        return;
                    }
                    i++;
                }

                m_ComboBox_MunicipalityNo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// County counterpart of the municipality index sync, wired to the county number combo.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_ComboBox_CountyName.SelectedIndex = m_ComboBox_CountyNo.SelectedIndex;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void m_ComboBox_CountyName_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_ComboBox_CountyNo.SelectedIndex = m_ComboBox_CountyName.SelectedIndex;
        }

        private void m_ComboBox_CountyNo_TextChanged(object sender, EventArgs e)
        {
            // Same as the municipality text check, but for the two-character county numbers.
            if (m_ComboBox_CountyNo.Text.Length == 2)
            {
                int i = 0;

                int index = m_ComboBox_CountyName.SelectedIndex;

                foreach (string line in m_ComboBox_CountyNo.Items)
                {
                    if (line == m_ComboBox_CountyNo.Text)
                    {
                        m_ComboBox_CountyName.SelectedIndex = i;
                        return;
                    }
                    i++;
                }

                m_ComboBox_CountyNo.SelectedIndex = index;
            }
        }

        private void GetCountyNumberAndNameDictionary()
        {
            // Only the dictionary is recreated; the combo items are appended to, so a second call
            // would list every county twice.
            m_countyDictionary = new Dictionary<string, string>();

            // Reads the active model as a QuadriModel and looks up the attribute type whose legal
            // values become the entries; if that type is not found, the dictionary and both combos
            // stay empty.
            Novapoint.Core.QuadriModel quadriModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Novapoint.Core.QuadriModel;
            Cyvovo.Beldalio.Core.QuadriMetaModel metaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(quadriModel);
            Novapoint.Core.QuadriAttributeType type = metaModel.AttributeTypes.Find(2200125);
            if (type != null)
            {
                var OP_name = type.LegalValues;
                foreach (Novapoint.Core.QuadriEnumValue val in OP_name)
                {
                    string str = val.GetValue().ToString();
                    // Pads one-digit numbers to two, e.g. 3 becomes "03", so keys match the length
                    // check in m_ComboBox_CountyNo_TextChanged and sort in numeric order as
                    // strings.
                    if (str.Length == 1) str = "0" + str;

                    // Dictionary.Add throws ArgumentException on a repeated number. Number and
                    // short value go into both combos in the same step, keeping their indices
                    // parallel.
                    m_countyDictionary.Add(str, val.GetShortValue().ToString());

                    m_ComboBox_CountyNo.Items.Add(str);
                    m_ComboBox_CountyName.Items.Add(val.GetShortValue().ToString());
                }
            }
        }

        private void GetMunicipalityNumberAndNameDictionary()
        {
            m_municipalityDictionary = new Dictionary<string, string>();

            Novapoint.Core.QuadriModel quadriModel = Cyvovo.Core.Application.ApplicationBase.DataManager.ActiveModel as Novapoint.Core.QuadriModel;
            Cyvovo.Beldalio.Core.QuadriMetaModel metaModel = new Cyvovo.Beldalio.Core.QuadriMetaModel(quadriModel);
            Novapoint.Core.QuadriAttributeType type = metaModel.AttributeTypes.Find(2200126);
            if (type != null)
            {
                var OP_name = type.LegalValues;
                foreach (Novapoint.Core.QuadriEnumValue val in OP_name)
                {
                    string str = val.GetValue().ToString();
                    // Left-pads to four digits, e.g. 301 becomes "0301" and 5 becomes "0005";
                    // values of four or more digits pass unchanged.
                    if (str.Length == 3) str = "0" + str;
                    else if (str.Length == 2) str = "00" + str;
                    else if (str.Length == 1) str = "000" + str;

                    m_municipalityDictionary.Add(str, val.GetShortValue().ToString());

                    m_ComboBox_MunicipalityNo.Items.Add(str);
                    m_ComboBox_MunicipalityName.Items.Add(val.GetShortValue().ToString());
                }
            }
        }

        /// <summary>
        /// Empties both county combos, which drops the current selection, then refills them from
        /// the dictionary ordered by name or by number. Both lists take entries in one pass over
        /// the same key sequence, so index i still pairs a number with its name.
        /// </summary>
        private void SortCounty(bool sortByName)
        {
            string countyName = m_ComboBox_CountyName.SelectedText;
            string countyNo = m_ComboBox_CountyNo.SelectedText;
            
            m_ComboBox_CountyNo.Items.Clear();
            m_ComboBox_CountyName.Items.Clear();

            if (sortByName)
            {
                IOrderedEnumerable<string> sortedItems = from key in m_countyDictionary.Keys orderby m_countyDictionary[key] select key;
                foreach (var item in sortedItems)
                {
                    m_ComboBox_CountyNo.Items.Add(item);
                    m_ComboBox_CountyName.Items.Add(m_countyDictionary[item]);
                }
            }
            else
            {
                IOrderedEnumerable<string> sortedItems = from key in m_countyDictionary.Keys orderby key select key;
                foreach (var item in sortedItems)
                {
                    m_ComboBox_CountyNo.Items.Add(item);
                    m_ComboBox_CountyName.Items.Add(m_countyDictionary[item]);
                }
            }
        }

        /// <summary>
        /// Municipality version of SortCounty, with the same parallel refill.
        /// </summary>
        private void SortMunicipality(bool sortByName)
        {
            string municipalitytName = m_ComboBox_MunicipalityName.SelectedText;
            string municipalitytNo = m_ComboBox_MunicipalityNo.SelectedText;
            
            m_ComboBox_MunicipalityNo.Items.Clear();
            m_ComboBox_MunicipalityName.Items.Clear();

            if (sortByName)
            {
                IOrderedEnumerable<string> sortedItems = from key in m_municipalityDictionary.Keys orderby m_municipalityDictionary[key] select key;
                foreach (var item in sortedItems)
                {
                    m_ComboBox_MunicipalityNo.Items.Add(item);
                    m_ComboBox_MunicipalityName.Items.Add(m_municipalityDictionary[item]);
                }
            }
            else
            {
                IOrderedEnumerable<string> sortedItems = from key in m_municipalityDictionary.Keys orderby key select key;
                foreach (var item in sortedItems)
                {
                    m_ComboBox_MunicipalityNo.Items.Add(item);
                    m_ComboBox_MunicipalityName.Items.Add(m_municipalityDictionary[item]);
                }
            }
        }

        /// <summary>
        /// Opening the number list sorts by number; opening the name list (below) sorts by name.
        /// </summary>
        private void m_ComboBox_MunicipalityNo_DropDown(object sender, EventArgs e)
        {
            SortMunicipality(false);
        }

        private void m_ComboBox_MunicipalityName_DropDown(object sender, EventArgs e)
        {
            SortMunicipality(true);
        }

        private void m_ComboBox_CountyNo_DropDown(object sender, EventArgs e)
        {
            SortCounty(false);
        }

        private void m_ComboBox_CountyName_DropDown(object sender, EventArgs e)
        {
            SortCounty(true);
        }

        /// <summary>
        /// Designer disposal pattern: releases the components container when present, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds designer-managed components; it stays null here, so Dispose skips it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Designer-generated: creates the controls, applies localized text and layout from
        /// resources, and wires the drop-down, selection, text and check events that drive the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LandUsePlanNationalLUPIdControl));
            this.panel2 = new Panel();
            this.label3 = new Label();
            this.m_ComboBox_MunicipalityNo = new ComboBox();
            this.m_ComboBox_MunicipalityName = new ComboBox();
            this.m_RadioButton_CountryCode = new RadioButton();
            this.m_RadioButton_CountyNumber = new RadioButton();
            this.m_RadioButton_MunicipalityNumber = new RadioButton();
            this.m_TextBox_CountryCode = new TextBox();
            this.m_ComboBox_CountyNo = new ComboBox();
            this.m_ComboBox_CountyName = new ComboBox();
            this.label1 = new Label();
            this.m_TextBox_PlanId = new TextBox();
            this.label5 = new Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = SystemColors.InactiveBorder;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = Color.Transparent;
            this.label3.Name = "label3";
            // 
            // m_ComboBox_MunicipalityNo
            // 
            this.m_ComboBox_MunicipalityNo.FormattingEnabled = true;
            resources.ApplyResources(this.m_ComboBox_MunicipalityNo, "m_ComboBox_MunicipalityNo");
            this.m_ComboBox_MunicipalityNo.Name = "m_ComboBox_MunicipalityNo";
            this.m_ComboBox_MunicipalityNo.DropDown += new EventHandler(this.m_ComboBox_MunicipalityNo_DropDown);
            this.m_ComboBox_MunicipalityNo.SelectedIndexChanged += new EventHandler(this.m_ComboBox_MunicipalityNo_SelectedIndexChanged);
            this.m_ComboBox_MunicipalityNo.TextChanged += new EventHandler(this.m_ComboBox_MunicipalityNo_TextChanged);
            // 
            // m_ComboBox_MunicipalityName
            // 
            resources.ApplyResources(this.m_ComboBox_MunicipalityName, "m_ComboBox_MunicipalityName");
            this.m_ComboBox_MunicipalityName.FormattingEnabled = true;
            this.m_ComboBox_MunicipalityName.Name = "m_ComboBox_MunicipalityName";
            this.m_ComboBox_MunicipalityName.DropDown += new EventHandler(this.m_ComboBox_MunicipalityName_DropDown);
            this.m_ComboBox_MunicipalityName.SelectedIndexChanged += new EventHandler(this.m_ComboBox_MunicipalityName_SelectedIndexChanged);
            // 
            // m_RadioButton_CountryCode
            // 
            resources.ApplyResources(this.m_RadioButton_CountryCode, "m_RadioButton_CountryCode");
            this.m_RadioButton_CountryCode.Name = "m_RadioButton_CountryCode";
            this.m_RadioButton_CountryCode.TabStop = true;
            this.m_RadioButton_CountryCode.UseVisualStyleBackColor = true;
            this.m_RadioButton_CountryCode.CheckedChanged += new EventHandler(this.m_RadioButton_CountryCode_CheckedChanged);
            // 
            // m_RadioButton_CountyNumber
            // 
            resources.ApplyResources(this.m_RadioButton_CountyNumber, "m_RadioButton_CountyNumber");
            this.m_RadioButton_CountyNumber.Name = "m_RadioButton_CountyNumber";
            this.m_RadioButton_CountyNumber.TabStop = true;
            this.m_RadioButton_CountyNumber.UseVisualStyleBackColor = true;
            this.m_RadioButton_CountyNumber.CheckedChanged += new EventHandler(this.m_RadioButton_CountyNumber_CheckedChanged);
            // 
            // m_RadioButton_MunicipalityNumber
            // 
            resources.ApplyResources(this.m_RadioButton_MunicipalityNumber, "m_RadioButton_MunicipalityNumber");
            this.m_RadioButton_MunicipalityNumber.Name = "m_RadioButton_MunicipalityNumber";
            this.m_RadioButton_MunicipalityNumber.TabStop = true;
            this.m_RadioButton_MunicipalityNumber.UseVisualStyleBackColor = true;
            this.m_RadioButton_MunicipalityNumber.CheckedChanged += new EventHandler(this.m_RadioButton_MunicipalityNumber_CheckedChanged);
            // 
            // m_TextBox_CountryCode
            // 
            resources.ApplyResources(this.m_TextBox_CountryCode, "m_TextBox_CountryCode");
            this.m_TextBox_CountryCode.Name = "m_TextBox_CountryCode";
            this.m_TextBox_CountryCode.ReadOnly = true;
            this.m_TextBox_CountryCode.TextChanged += new EventHandler(this.textBox1_TextChanged);
            // 
            // m_ComboBox_CountyNo
            // 
            this.m_ComboBox_CountyNo.FormattingEnabled = true;
            resources.ApplyResources(this.m_ComboBox_CountyNo, "m_ComboBox_CountyNo");
            this.m_ComboBox_CountyNo.Name = "m_ComboBox_CountyNo";
            this.m_ComboBox_CountyNo.DropDown += new EventHandler(this.m_ComboBox_CountyNo_DropDown);
            this.m_ComboBox_CountyNo.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.m_ComboBox_CountyNo.TextChanged += new EventHandler(this.m_ComboBox_CountyNo_TextChanged);
            // 
            // m_ComboBox_CountyName
            // 
            resources.ApplyResources(this.m_ComboBox_CountyName, "m_ComboBox_CountyName");
            this.m_ComboBox_CountyName.FormattingEnabled = true;
            this.m_ComboBox_CountyName.Name = "m_ComboBox_CountyName";
            this.m_ComboBox_CountyName.DropDown += new EventHandler(this.m_ComboBox_CountyName_DropDown);
            this.m_ComboBox_CountyName.SelectedIndexChanged += new EventHandler(this.m_ComboBox_CountyName_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_TextBox_PlanId
            // 
            resources.ApplyResources(this.m_TextBox_PlanId, "m_TextBox_PlanId");
            this.m_TextBox_PlanId.Name = "m_TextBox_PlanId";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // LandUsePlanNationalLUPIdControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_TextBox_PlanId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_ComboBox_CountyName);
            this.Controls.Add(this.m_ComboBox_CountyNo);
            this.Controls.Add(this.m_TextBox_CountryCode);
            this.Controls.Add(this.m_RadioButton_MunicipalityNumber);
            this.Controls.Add(this.m_RadioButton_CountyNumber);
            this.Controls.Add(this.m_RadioButton_CountryCode);
            this.Controls.Add(this.m_ComboBox_MunicipalityName);
            this.Controls.Add(this.m_ComboBox_MunicipalityNo);
            this.Controls.Add(this.panel2);
            this.Name = "LandUsePlanNationalLUPIdControl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
