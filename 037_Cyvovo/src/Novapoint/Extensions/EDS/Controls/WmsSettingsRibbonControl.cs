/*
 * Ribbon panel that edits a WMS tool's options through an editable URL box and a row holding a
 * Layers button and two labels for the chosen layers. Option changes arrive through OnOptionsSet
 * and Options_Changed and go to ReadValuesFromOptions. It fills in the URL and checks the stored
 * layers against the service's capabilities. Typing in the URL box goes back out through
 * WriteValuesToOptions. The shared m_Updating flag stops a read from being echoed back as a write.
 * The layers themselves are picked in a modal dialog that is kept and reused.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using System.Reflection;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;
using Image = System.Drawing.Image;


namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public class WmsSettingsRibbonControl : RibbonToolOptionsControl
    {
        #region Members

        /// <summary>
        /// Created on the first click of the Layers button and kept for later clicks, with its
        /// options reassigned each time.
        /// </summary>
        private WmsLayerSelectionForm m_LayerSelectionForm;

        private UiRibbonButton m_LayersButton;

        private readonly UiRibbonLabel m_LayersLabel;
        private readonly UiRibbonLabel m_LayersLabelDynamic;


        /// <summary>
        /// True while ReadValuesFromOptions fills the controls, so the TextChanged event that
        /// setting the URL text raises does not write the loaded value back into the options.
        /// </summary>
        private bool m_Updating;

        private readonly UiRibbonComboBox m_UrlCombobox;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the panel: the service URL (typed), the Layers button that opens the layer selection of the service,
        /// and the layers chosen.
        /// </summary>
        public WmsSettingsRibbonControl()
        {
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            // Editable so any URL can be typed; its 260-pixel display width is also the limit used
            // to decide whether the layer list shown in the label must be shortened.
            m_UrlCombobox = new UiRibbonComboBox("WmsUrl") { Editable = true, Caption = Resources.WmsTaskUrlPropertyCaption, DisplaySize = new Size(260, 22) };
            m_UrlCombobox.TextChanged += m_UrlCombobox_TextChanged;
            m_LayersButton = new UiRibbonButton(Resources.WmsTaskLayersPropertyCaption) { Image = Resources.Layers_16 };
            m_LayersButton.Clicked += m_LayersButton_Clicked;
            m_LayersLabel = new UiRibbonLabel(Resources.WmsTaskLayersPropertyCaption + ":");
            m_LayersLabelDynamic = new UiRibbonLabel(Resources.WmsSettingsLayersLabelNoLayersSelected);
            var layers = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 6 };
            layers.RibbonChunkItems.Add(m_LayersButton);
            layers.RibbonChunkItems.Add(m_LayersLabel);
            layers.RibbonChunkItems.Add(m_LayersLabelDynamic);
            RibbonChunkItem.RibbonChunkItems.Add(m_UrlCombobox);
            RibbonChunkItem.RibbonChunkItems.Add(layers);
        }

        #endregion

        #region Functions

        public override Type ToolOptionsType
        {
            get { return typeof(WmsToolOptions); }
        }

        public override void OnToolActivated()
        {
            // Resets the tooltip of both labels to the no-layers text on each activation;
            // ReadValuesFromOptions replaces it once stored layers are matched against the
            // service.
            SuperToolTip infoTooltip = new SuperToolTip(Resources.WmsSettingsLayersLabelSuperTooltipTitle, Resources.WmsSettingsLayersLabelNoLayersSelected, Resources.Layers_32);
            m_LayersLabelDynamic.SuperToolTip = infoTooltip;
            m_LayersLabel.SuperToolTip = infoTooltip;

            base.OnToolActivated();
        }

        protected override void OnOptionsSet(Cyvovo.Core.Tools.ToolOptions options)
        {
            base.OnOptionsSet(options);
            ReadValuesFromOptions();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            ReadValuesFromOptions();
        }

        private void ReadValuesFromOptions()
        {
            if (Options == null)
            {
                return;
            }

            WmsToolOptions wmsToolOptions = Options as WmsToolOptions;
            if (wmsToolOptions == null)
            {
                return;
            }

            m_Updating = true;
            try
            {
                m_UrlCombobox.Text = wmsToolOptions.WmsUrl;

                // Stored layers are one comma-separated string; null or empty gives no entries and
                // empty pieces are dropped, so "a,,b" yields a and b.
                string[] strLayers = (string.IsNullOrEmpty(wmsToolOptions.WmsLayers) ? "" : wmsToolOptions.WmsLayers).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                string strNewLayers = "";
                // With no capabilities, the layer label and tooltips are left as they were and
                // only the URL is refreshed.
                Capabilities capabilities = wmsToolOptions.GetCapabilities();
                
                if (capabilities != null)
                {
                    // Check that the stored layers are supported by the service
                    foreach (var strLayer in strLayers)
                    {
                        bool layerExist = false;

                        foreach (WmsLayer layerCapabilities in wmsToolOptions.GetAllLayers(capabilities))
                        {
                            if (string.IsNullOrEmpty(layerCapabilities.Name))
                            {
                                continue;
                            }

                            // Matching ignores case, and the service's own spelling is kept, so a
                            // stored "roads" checked against a service layer "Roads" adds "Roads".
                            // Stored layers the service lacks are logged as errors and left out of
                            // the rebuilt list.
                            if (strLayer.ToLower() == layerCapabilities.Name.ToLower())
                            {
                                if (!string.IsNullOrEmpty(strNewLayers))
                                {
                                    strNewLayers += ",";
                                }
                                strNewLayers += layerCapabilities.Name;

                                layerExist = true;
                            }

                            if (layerExist)
                            {
                                break;
                            }
                        }
                        if (!layerExist)
                        {
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.WMSLayerStoredInTaskDoesntExist, strLayer);
                        }
                    }

                    // Returning here still runs the finally block, so m_Updating is cleared.
                    if (string.IsNullOrEmpty(strNewLayers))
                    {
                        m_LayersLabelDynamic.Text = Resources.WmsSettingsLayersLabelNoLayersSelected;
                        return;
                    }

                    string strMaxLengthLayers = strNewLayers;

                    using (Graphics gfx = Graphics.FromImage(new Bitmap(1, 1)))
                    {
                        // Measures the joined names in Segoe UI 9 pt on a throwaway 1×1 bitmap
                        // surface and compares the width with the URL box width.
                        SizeF size = gfx.MeasureString(strMaxLengthLayers, new System.Drawing.Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point));

                        if (size.Width > m_UrlCombobox.DisplaySize.Width)
                        {
                            m_LayersLabelDynamic.Text = $"{strMaxLengthLayers.Substring(0, (int)Math.Min(46, strMaxLengthLayers.Split(new char[] { ',' }).Length)).TrimEnd(new char[] { ',' })}...";

                            // In both branches the tooltip lists every matched layer, one per
                            // line, so the full list can still be read when the label text is cut
                            // short.
                            SuperToolTip infoTooltip = new SuperToolTip(Resources.WmsSettingsLayersLabelSuperTooltipTitle, strMaxLengthLayers.Replace(",", "\n"), Resources.Layers_32);
                            m_LayersLabelDynamic.SuperToolTip = infoTooltip;
                            m_LayersLabel.SuperToolTip = infoTooltip;
                        }
                        else
                        {
                            m_LayersLabelDynamic.Text = strMaxLengthLayers;

                            SuperToolTip infoTooltip = new SuperToolTip(Resources.WmsSettingsLayersLabelSuperTooltipTitle, strMaxLengthLayers.Replace(",", "\n"), Resources.Layers_32);
                            m_LayersLabelDynamic.SuperToolTip = infoTooltip;
                            m_LayersLabel.SuperToolTip = infoTooltip;
                        }
                    }
                }
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void WriteValuesToOptions()
        {
            if (Options == null)
            {
                return;
            }

            WmsToolOptions wmsToolOptions = Options as WmsToolOptions;
            if (wmsToolOptions == null)
            {
                return;
            }

            if (m_Updating)
            {
                return;
            }

            wmsToolOptions.BeginUpdate();

            Uri validUri = null;

            // The URL is cleared first, so text that fails validation stores an empty URL rather
            // than keeping the previous one. A valid entry is stored as the string form of the
            // parsed Uri.
            wmsToolOptions.WmsUrl = "";
            if (WmsModelManager.CheckValidUrlString(m_UrlCombobox.Text, out validUri))
            {
                wmsToolOptions.WmsUrl = validUri.ToString();
            }

            wmsToolOptions.EndUpdate();
        }

        private void m_LayersButton_Clicked(object sender, EventArgs e)
        {
            if (m_LayerSelectionForm == null)
            {
                m_LayerSelectionForm = new WmsLayerSelectionForm(Options as WmsToolOptions);
            }
            else
            {
                // Options are reassigned on each click so the reused form works on whatever
                // options object the control holds now.
                m_LayerSelectionForm.Options = (WmsToolOptions)Options;
            }

            // Shown modally with the main window as owner, so this call returns only after the
            // dialog closes.
            m_LayerSelectionForm.ShowDialog(ApplicationBase.Instance.MainForm);
        }

        private void m_UrlCombobox_TextChanged(object sender, EventArgs e)
        {
            WriteValuesToOptions();
        }
        #endregion
    }
}
