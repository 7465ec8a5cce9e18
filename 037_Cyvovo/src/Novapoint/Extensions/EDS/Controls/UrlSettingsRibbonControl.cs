using System;
using System.Drawing;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    /// <summary>
    /// Ribbon options panel of a tool that reads its data from an address (<see cref="IUrlToolOptions"/>, e.g. the model
    /// server preview's project address): the address typed is written to the options as it changes.
    /// </summary>
    public class UrlSettingsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonComboBox m_UrlCombobox;

        /// <summary>
        /// Set while the box is filled from the options, so that the TextChanged event this raises does not write the
        /// same value straight back.
        /// </summary>
        private bool m_Updating;

        public UrlSettingsRibbonControl()
        {
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            m_UrlCombobox = new UiRibbonComboBox("Url") { Editable = true, Caption = Resources.QuadriDcmPreview_Url_PROPERTY_CAPTION, DisplaySize = new Size(360, 22) };
            m_UrlCombobox.TextChanged += UrlCombobox_TextChanged;
            RibbonChunkItem.RibbonChunkItems.Add(m_UrlCombobox);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(IUrlToolOptions); }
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
            var urlOptions = Options as IUrlToolOptions;
            if (urlOptions == null || m_UrlCombobox.Text == (urlOptions.Url ?? string.Empty))
                return;

            m_Updating = true;
            try
            {
                m_UrlCombobox.Text = urlOptions.Url ?? string.Empty;
            }
            finally
            {
                m_Updating = false;
            }
        }

        private void UrlCombobox_TextChanged(object sender, EventArgs e)
        {
            var urlOptions = Options as IUrlToolOptions;
            if (urlOptions != null && !m_Updating)
                urlOptions.Url = m_UrlCombobox.Text.Trim();
        }
    }
}
