/*
 * Ties a WMTS tool's service URL and layer options to two ribbon combo boxes. Typing in the
 * editable URL box restarts a 500 ms timer, and only when the timer fires is the text turned into
 * a Uri and written to options.WmtsUrl, so the option is written once typing pauses. Any change of
 * options rebuilds the layer list from the capabilities through ReadValuesFromOptions and
 * UpdateControls. During that rebuild m_Updating is set, so the URL text written back does not
 * restart the timer and nested re-reads return at once. Picking a layer writes its identifier to
 * options.Layer.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Extensions.EDS.WmtsCapabilities;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public class WmtsServerAndLayerSettingsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonLabel m_LayerLabel;
        /// <summary>
        /// True while UpdateControls runs; it stops URL text changes from restarting the timer and
        /// stops nested re-reads.
        /// </summary>
        private bool m_Updating;
        private readonly UiRibbonComboBox m_WmtsServerUrl;
        private readonly UiRibbonComboBox m_Layer;
        /// <summary>
        /// Each URL edit restarts this timer, and its tick writes the URL.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer;

        /// <summary>
        /// Builds the panel: the service address (typed; read once typing pauses) and the layer of those the
        /// service offers.
        /// </summary>
        public WmtsServerAndLayerSettingsRibbonControl()
        {
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            m_WmtsServerUrl = new UiRibbonComboBox("WmtsUrl") { Editable = true, Caption = Resources.WmtsTaskUrlPropertyCaption, DisplaySize = new System.Drawing.Size(260, 22) };
            m_WmtsServerUrl.TextChanged += m_WmtsServerUrl_Changed;
            m_LayerLabel = new UiRibbonLabel(Resources.WmtsTaskLayerPropertyCaption);
            m_Layer = new UiRibbonComboBox("WmtsLayer") { Caption = Resources.WmtsTaskLayerPropertyCaption, DisplaySize = new System.Drawing.Size(260, 22) };
            m_Layer.SelectedItemChanged += m_WmtsLayer_ItemChanged;
            m_Timer = new System.Windows.Forms.Timer { Interval = 500 };
            m_Timer.Tick += OnTick;
            RibbonChunkItem.RibbonChunkItems.Add(m_WmtsServerUrl);
            RibbonChunkItem.RibbonChunkItems.Add(m_Layer);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(WmtsToolOptions); }
        }

        private void OnTick(Object sender, EventArgs e)
        {
            // Stopped first so one pause in typing is handled once. Text that
            // TryCreateValidUriFromString rejects is ignored, leaving the previous WmtsUrl in
            // place; a valid URL is stored as the parsed Uri's string, not the raw text.
            m_Timer.Stop();
            Uri validWmsUri;
            if (WmsModelManager.TryCreateValidUriFromString(m_WmtsServerUrl.Text, out validWmsUri))
            {
                ((Options as WmtsToolOptions)).WmtsUrl = validWmsUri.ToString();
            }
        }

        private void m_WmtsLayer_ItemChanged(object sender, EventArgs e)
        {
            var options = Options as WmtsToolOptions;
            var capabilities = options.Capabilities;
            // Without capabilities the selection is not written. Otherwise the item's Tag is
            // written as is, which for the no-layer item is its text.
            if (capabilities == null)
            {
                return;
            }
            var selectedLayerItem = m_Layer.SelectedItem;
            options.Layer = (string)selectedLayerItem.Tag;
        }

        private void m_WmtsServerUrl_Changed(object sender, EventArgs e)
        {
            if (m_Updating) return;
            // Stopping and starting again restarts the 500 ms count, so the tick comes 500 ms
            // after the last edit.
            m_Timer.Enabled = false;
            m_Timer.Stop();
            m_Timer.Start();
            m_Timer.Enabled = true;
        }

        /// <summary>
        /// Writes the URL unless the box shows the no-project text, and writes the layer
        /// identifier, using null for the no-layer item. With no capabilities the URL is written as
        /// null.
        /// </summary>
        private void WriteValuesToOptions()
        {
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (Options == null) return;
            var options = Options as WmtsToolOptions;
            if (options == null) return;
            if (m_Updating) return;
            options.BeginUpdate();
            if (m_WmtsServerUrl.Text != Resources.WmtsSettingsProjectLabelNoProjectSelected)
            {
                options.WmtsUrl = m_WmtsServerUrl.Text;
                if (options.Capabilities != null)
                {
                    if (m_Layer.SelectedItem != null)
                        options.Layer = (string)m_Layer.SelectedItem.Tag !=
                                        Resources.WmtsSettingNoLayerSelected
                                            ? (string)m_Layer.SelectedItem.Tag
                                            : null;
                }
                else
                {
                    options.WmtsUrl = null;
                }
            }
            else
            {
                options.WmtsUrl = null;
            }
            options.EndUpdate();
            m_Updating = false;
        }

        private void UpdateControls()
        {
            var options = Options as WmtsToolOptions;
            // The list is rebuilt from scratch with the no-layer item at index 0, and stays
            // disabled until capabilities supply layers.
            m_Layer.RibbonChunkItems.Clear();
            m_Layer.Enabled = false;
            // Add "NoLayerSlected"
            var noProjSelectedItem = new ExtendedUiRibbonGalleryButton(Resources.WmtsSettingNoLayerSelected, Guid.NewGuid().ToString())
            {
                Padding = new System.Windows.Forms.Padding(1),
                Margin = new System.Windows.Forms.Padding(1),
                Stretch = true,
                SuperToolTip = new SuperToolTip(Resources.WmtsSettingNoLayerSelected, String.Empty),
                Tag = Resources.WmtsSettingNoLayerSelected,
                Index = m_Layer.RibbonChunkItems.Count
            };
            m_Layer.RibbonChunkItems.Add(noProjSelectedItem);

            // Without options only the no-layer item remains, and it is not selected.
            if (options == null) return;
            var capabilities = options.Capabilities;
            // This runs under m_Updating, so the text change does not restart the timer.
            m_WmtsServerUrl.Text = options.WmtsUrl;
            bool selectedItemIsNoLayerSelected = false;
            if (capabilities != null)
            {
                foreach (var l in (capabilities.Layers))
                {
                    // Shows the layer Title but tags the item with its Identifier, which is what
                    // options.Layer holds and is compared with.
                    var item = new ExtendedUiRibbonGalleryButton(l.Title, Guid.NewGuid().ToString())
                    {
                        Padding = new System.Windows.Forms.Padding(1),
                        Margin = new System.Windows.Forms.Padding(1),
                        Stretch = true,
                        SuperToolTip = new SuperToolTip(l.Title, String.Empty),
                        Tag = l.Identifier,
                        Index = m_Layer.RibbonChunkItems.Count
                    };
                    m_Layer.RibbonChunkItems.Add(item);

                    if (options.Layer == l.Identifier)
                    {
                        // selectedItemIsNoLayerSelected turns true once a layer matching
                        // options.Layer is selected; while it is false, the no-layer item is
                        // selected below.
                        selectedItemIsNoLayerSelected = true;
                        // Selecting fires m_WmtsLayer_ItemChanged, which writes options.Layer; any
                        // Options_Changed raised by that returns at the m_Updating check.
                        m_Layer.SelectedItem = item;
                    }
                }

                m_Layer.Enabled = true;
            }
            if (!selectedItemIsNoLayerSelected)
            {
                m_Layer.SelectedItem = noProjSelectedItem;
            }
        }

        protected override void OnOptionsSet(ToolOptions options)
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
            // Calls made while the controls are being rebuilt return here, so a change raised
            // during the rebuild does not start another one.
            if (m_Updating) return;
            m_Updating = true;
            try
            {
                UpdateControls();
            }
            finally
            {
                m_Updating = false;
            }
        }
    }
}
