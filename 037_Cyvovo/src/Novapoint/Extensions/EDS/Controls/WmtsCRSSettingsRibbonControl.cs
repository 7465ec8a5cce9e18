/*
 * Keeps a WMTS tool's CRS option in step with a ribbon combo box. When options are set or change,
 * ReadValuesFromOptions puts the model's projected CRS into a label. It then rebuilds the combo
 * from the supported CRS of each tile matrix set of the chosen layer and preselects one. Choosing
 * an item writes its raw CRS string back to options.CRS. Two flags keep these paths from feeding
 * each other: m_Updating blocks writes while the label is refreshed, and m_WritingToOptions stops
 * Options_Changed from re-reading while this control writes. A refresh button asks for
 * confirmation, then refreshes the model's disk cache data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quadri.GeodeticParameters;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public class WmtsCRSSettingsRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// Set by PopulateCrsCombobox when one of its matching rules picked an item; while false it
        /// falls back to the placeholder at index 0.
        /// </summary>
        private bool m_CouldSetCrsAutomatically = false;
        private readonly UiRibbonComboBox m_CrsCombobox;
        private readonly UiRibbonLabel m_CrsQuadriValueLabel;
        /// <summary>
        /// Projected CRS id of the current model; 0, its value before any detection, leaves the
        /// label blank. It keeps the last detected value when no model is present.
        /// </summary>
        private int m_QuadrimodelCRS;
        private UiRibbonButton m_RefreshDataButton;
        /// <summary>
        /// True while ReadValuesFromOptions refreshes the label, so WriteValuesToOptions does
        /// nothing then.
        /// </summary>
        private bool m_Updating = false;
        /// <summary>
        /// True while WriteValuesToOptions changes options, so the resulting Options_Changed does
        /// not rebuild the combo box under the selection being written.
        /// </summary>
        private bool m_WritingToOptions = false;

        /// <summary>
        /// Builds the panel: the coordinate system of those the chosen layer's tile sets are in, the model's own
        /// beside it, and the button that fetches the map again.
        /// </summary>
        public WmtsCRSSettingsRibbonControl()
        {
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            m_CrsCombobox = new UiRibbonComboBox("WmtsCrs") { Caption = Resources.WmsTaskCrsPropertyCaption, DisplaySize = new System.Drawing.Size(260, 22) };
            m_CrsCombobox.SelectedItemChanged += m_CrsCombobox_SelectedItemChanged;
            m_CrsQuadriValueLabel = new UiRibbonLabel(" ");
            m_RefreshDataButton = new UiRibbonButton(Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Title);
            m_RefreshDataButton.Clicked += m_RefreshDataButton_Clicked;
            RibbonChunkItem.RibbonChunkItems.Add(m_CrsCombobox);
            RibbonChunkItem.RibbonChunkItems.Add(m_CrsQuadriValueLabel);
            RibbonChunkItem.RibbonChunkItems.Add(m_RefreshDataButton);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(WmtsToolOptions); }
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();
            DetectQuadriModelCrs();
            // Detection runs first so the label shows the current model's CRS each time the tool
            // is activated.
            m_CrsQuadriValueLabel.Text = m_QuadrimodelCRS == 0 ? " " : String.Format(GetEpgsText(m_QuadrimodelCRS));
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            ReadValuesFromOptions();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            if (m_WritingToOptions) return;
            ReadValuesFromOptions();
        }

        private void DetectQuadriModelCrs()
        {
            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;
            // With no current model the previously detected id is left unchanged.
            if (options.CurrentModel != null) m_QuadrimodelCRS = options.CurrentModel.Project.CRS.ProjectedCrsId;
        }


        /// <summary>
        /// Looks the code up as a projected, then vertical, then compound parameter and uses the
        /// first one found. If the parameter's text already contains EPSG in any letter case it is
        /// returned as is; otherwise it is prefixed, so a parameter printing as Name gives
        /// "EPSG:Name". An unknown code gives an empty string, which GetEpsgTextFromString treats
        /// as not found.
        /// </summary>
        private static string GetEpgsText(int epsgCode)
        {
            var gpc = GeodeticParametersContainer.Create(
                GeodeticParametersContainer.CreateOptions.FullDatabaseEnumeration);
            GeodeticParameter_BaseClass obj = gpc.FindProjectedGeodeticParameter(epsgCode, true);
            if (obj == null)
                obj = gpc.FindVerticalGeodeticParameter(epsgCode, true);
            if (obj == null)
                obj = gpc.FindCompoundGeodeticParameter(epsgCode, true);
            if (obj == null) return String.Empty;
            if (obj.ToString().ToUpper().Contains("EPSG")) return obj.ToString();
            return String.Format("EPSG:{0}", obj);
        }

        /// <summary>
        /// Drops everything up to and including the first colon and tries the rest as a number, so
        /// "EPSG:1234" is looked up as 1234. If parsing fails, as with "EPSG:" or text holding a
        /// second colon, or if the lookup finds nothing, the input string is returned unchanged.
        /// </summary>
        private static string GetEpsgTextFromString(string epsgCodeString)
        {
            string initialString = epsgCodeString;
            if (epsgCodeString.Contains(":"))
            {
                int index = epsgCodeString.IndexOf(':');
                if (index < epsgCodeString.Length)
                {
                    epsgCodeString = epsgCodeString.Substring(index + 1);
                }
            }
            int epsgCodeInt;
            if (Int32.TryParse(epsgCodeString, out epsgCodeInt))
            {
                string result = GetEpgsText(epsgCodeInt);
                if (result == String.Empty)
                    return initialString;
                return result;
            }
            return initialString;
        }

        private void PopulateCrsCombobox(string layer, string chosenCrs)
        {
            // Cleared first so each call starts without a match; the early returns below leave the
            // combo box as it was.
            m_CouldSetCrsAutomatically = false;

            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;
            if (String.IsNullOrEmpty(layer)) return;
            IEnumerable<Layer> enumerable = from ll in options.Capabilities.Layers where ll.Identifier == layer select ll;
            // A layer identifier that matches no layer or several layers leaves the combo box
            // untouched.
            if (enumerable.Count() != 1) return;
            Layer wmsLayer = enumerable.First();

            // clean up combobox
            m_CrsCombobox.RibbonChunkItems.Clear();
            m_CrsCombobox.Enabled = false;

            // add mock item, which is the selected one when the combobox has been cleaned
            string text = Resources.WmsDataSettingsSelectCrsComboPlaceHolderText;
            // Placeholder at index 0; WriteValuesToOptions recognises it by its text and writes an
            // empty CRS for it.
            ExtendedUiRibbonGalleryButton mockItem =
                new ExtendedUiRibbonGalleryButton(text, Guid.NewGuid().ToString())
                {
                    Padding = new System.Windows.Forms.Padding(1),
                    Margin = new System.Windows.Forms.Padding(1),
                    Stretch = true,
                    SuperToolTip = new SuperToolTip(Resources.WmsDataSettingsSelectCrsComboPlaceHolderText,
                                                    String.Empty),
                    Tag = Resources.WmsDataSettingsSelectCrsComboPlaceHolderText,
                    Index = 0
                };
            m_CrsCombobox.RibbonChunkItems.Add(mockItem);
            m_CrsCombobox.SelectedItem = mockItem;
                // entry is necessary for mock items and defualt values in case no capabilities are available

            // Check if capabilities are available
            if (options.Capabilities == null || options.Capabilities.InvalidCredentials) return;

            List<string> supportedCRS = new List<string>();
            // Each matrix set the layer links to adds its SupportedCRS, but only when exactly one
            // matrix set has that identifier; repeated CRS strings are kept as separate entries.
            foreach (string ml in wmsLayer.MatrixSets)
            {
                IEnumerable<MatrixSet> enumerable2 = from ms in options.Capabilities.MatrixSets where ms.Identifier == ml select ms;
                if (enumerable2.Count() != 1) continue;
                supportedCRS.Add(enumerable2.First().SupportedCRS);
            }

            // add the supported crs in the capabilities
            foreach (var crs in supportedCRS)
            {
                int itemCount = m_CrsCombobox.RibbonChunkItems.Count;
                ExtendedUiRibbonGalleryButton crsObject = null;
                // The display text is the looked-up EPSG text, while Tag keeps the raw capability
                // string that WriteValuesToOptions stores.
                string s = GetEpsgTextFromString(crs);
                crsObject =
                    new ExtendedUiRibbonGalleryButton(s, Guid.NewGuid().ToString())
                    {
                        Padding = new Padding(1),
                        Margin = new Padding(1),
                        Stretch = true,
                        SuperToolTip =
                            new SuperToolTip(crs,
                                             String.Empty),
                        Tag = crs,
                        Index = itemCount
                    };
                // Replaces the tooltip set just above, so the tooltip shows the display text
                // rather than the raw string.
                crsObject.SuperToolTip = new SuperToolTip(crsObject.Text, String.Empty);
                m_CrsCombobox.RibbonChunkItems.Add(crsObject);
                // Enabled only once a real CRS item exists.
                m_CrsCombobox.Enabled = true;
            }

            // If one of crs codes is the same in the url and the quadrimodel, pre-select it. Otherwise, select first value of combobox
            foreach (var lx in m_CrsCombobox.RibbonChunkItems)
            {
                // Items are checked in list order, placeholder included, and the first item
                // passing any check wins. Each test is a substring test on the raw Tag. With no
                // chosen CRS, an item passes if it contains the model CRS number or a code that
                // HackedCRSMappings lists for it. With a chosen CRS, an item passes if it contains
                // that string.
                string thisComboBoxItemString = lx.Tag.ToString();
                if (String.IsNullOrEmpty(chosenCrs) && thisComboBoxItemString.Contains(String.Format("{0}", m_QuadrimodelCRS)))
                {
                    m_CrsCombobox.SelectedItem = lx;
                    m_CouldSetCrsAutomatically = true;
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("Preselectecd CRS as the one in the quadri model: " + m_QuadrimodelCRS.ToString());
                    return;
                }

                if (!String.IsNullOrEmpty(chosenCrs) && thisComboBoxItemString.Contains(chosenCrs))
                {
                    m_CrsCombobox.SelectedItem = lx;
                    m_CouldSetCrsAutomatically = true;
                    LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("Preselectecd CRS as the one chosen: " + chosenCrs);
                    return;
                }

                if (String.IsNullOrEmpty(chosenCrs) && WmsDataSettingsRibbonControl.HackedCRSMappings.ContainsKey(m_QuadrimodelCRS))
                {
                    foreach (string crsCode in WmsDataSettingsRibbonControl.HackedCRSMappings[m_QuadrimodelCRS])
                    {
                        if (thisComboBoxItemString.Contains(crsCode))
                        {
                            m_CrsCombobox.SelectedItem = lx;
                            m_CouldSetCrsAutomatically = true;
                            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).InfoFormat("Preselecting {0}", crsCode);
                            return;
                        }
                    }
                }
            }
            // Nothing matched, so the placeholder is selected again.
            if (!m_CouldSetCrsAutomatically)
                m_CrsCombobox.SelectedItem = m_CrsCombobox.RibbonChunkItems[0];
        }

        private void ReadValuesFromOptions()
        {
            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;

            // The flag covers only the label refresh. It is cleared before PopulateCrsCombobox
            // runs, so selections made while rebuilding reach WriteValuesToOptions and write
            // options.CRS, an empty string for the placeholder.
            m_Updating = true;
            try
            {
                this.DetectQuadriModelCrs();
                m_CrsQuadriValueLabel.Text = m_QuadrimodelCRS == 0 ? " " : String.Format(GetEpgsText(m_QuadrimodelCRS));
            }
            finally
            {
                m_Updating = false;
                PopulateCrsCombobox(options.Layer, options.CRS);
            }
        }

        private void WriteValuesToOptions()
        {
            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;
            if (m_Updating) return;
            m_WritingToOptions = true;
            // Changes are bracketed by BeginUpdate and EndUpdate with m_WritingToOptions set, so
            // Options_Changed ignores the resulting notification.
            options.BeginUpdate();
            // The placeholder is found by its display text; any other item stores its raw Tag
            // string, not its display text.
            if (m_CrsCombobox.SelectedItem.Text == Resources.WmsDataSettingsSelectCrsComboPlaceHolderText)
                options.CRS = String.Empty;
            else
                options.CRS = m_CrsCombobox.SelectedItem.Tag as string;
            options.EndUpdate();
            m_WritingToOptions = false;
        }

        private void m_CrsCombobox_SelectedItemChanged(object sender, EventArgs e)
        {
            WriteValuesToOptions();
        }

        private void m_RefreshDataButton_Clicked(object sender, EventArgs e)
        {
            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;
            var wmsModel = options.WmtsModel;
            if (wmsModel == null) return;
            // Disk cache data is refreshed only after the user answers Yes.
            if (MessageBox.Show(Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Message,
                                Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Title,
                                MessageBoxButtons.YesNo) ==
                DialogResult.Yes)
            {              
                wmsModel.RefreshCacheDiskData();
            }
        }
    }
}
