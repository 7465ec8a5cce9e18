/*
 * Keeps two ribbon combo boxes, WMTS style and image format, in step with a WmtsToolOptions object
 * in both directions. When the options are set or change, ReadValuesFromOptions refills the lists
 * from the chosen layer's capabilities, picks an item in each, and writes that choice back into
 * the options. When the user picks an item, WriteValuesToOptions copies both choices into the
 * options. Two flags stop the directions from feeding each other: m_Updating silences writes
 * caused by selections made while reading, and m_WritingToOptions silences reads caused by this
 * control's own writes. Each list opens with a placeholder item whose Tag is a resource string; it
 * stands for "no value".
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public class WmtsStyleAndFormatSettingsRibbonControl : RibbonToolOptionsControl
    {

        /// <summary>
        /// True while ReadValuesFromOptions changes the selections; the SelectedItemChanged
        /// handlers then reach WriteValuesToOptions, which returns early.
        /// </summary>
        private bool m_Updating;
        /// <summary>
        /// True while WriteValuesToOptions updates the options, so Options_Changed does not read
        /// the values back into the combos.
        /// </summary>
        private bool m_WritingToOptions;
        UiRibbonComboBox m_WmtsStyle;
        UiRibbonComboBox m_Format;
        /// <summary>
        /// Layer the lists were last built for; they are rebuilt only when options.Layer differs.
        /// It starts as null, so a null layer on the first read builds no lists.
        /// </summary>
        private string m_CurrentLayer;

        /// <summary>
        /// Builds the panel: the style and the picture format of those the chosen layer offers.
        /// </summary>
        public WmtsStyleAndFormatSettingsRibbonControl()
        {
            // The two combos are stacked vertically, style above format, each 180 by 22.
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            m_WmtsStyle = new UiRibbonComboBox("WmtsStyle") { Caption = Resources.WmtsSettingsLayerStylePropertyCaption, DisplaySize = new System.Drawing.Size(180, 22) };
            m_WmtsStyle.SelectedItemChanged += m_WmtsStyle_Changed;
            m_Format = new UiRibbonComboBox("WmtsFormat") { Caption = Resources.WmtsTaskFormatPropertyCaption, DisplaySize = new System.Drawing.Size(180, 22) };
            m_Format.SelectedItemChanged += m_Format_Changed;
            RibbonChunkItem.RibbonChunkItems.Add(m_WmtsStyle);
            RibbonChunkItem.RibbonChunkItems.Add(m_Format);
        }

        /// <summary>
        /// ReadValuesFromOptions and WriteValuesToOptions do nothing unless Options is actually of
        /// this type.
        /// </summary>
        public override Type ToolOptionsType
        {
            get { return typeof(WmtsToolOptions); }
        }

        void m_WmtsStyle_Changed(object sender, EventArgs e)
        {
            WriteValuesToOptions();
        }

        void m_Format_Changed(object sender, EventArgs e)
        {
            WriteValuesToOptions();
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
            // The base call comes first so that Options holds the new object before the read.
            base.OnOptionsSet(options);
            ReadValuesFromOptions();
        }
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            // Changes raised by this control's own writes are skipped; other changes reload the
            // combos.
            if (!m_WritingToOptions)
            {
                ReadValuesFromOptions();
            }
        }

        private void ReadValuesFromOptions()
        {
            if (Options == null)
            {
                return;
            }

            WmtsToolOptions options = Options as WmtsToolOptions;

            if (options == null)
            {
                return;
            }
            var currentStyle = m_WmtsStyle.SelectedItem;
            var currentFormat = m_Format.SelectedItem;
            // Candidate selections for the style and format combos; if they stay null, the current
            // selection is kept, as happens whenever the layer is unchanged.
            UiRibbonChunkItem mapButton = null;
            UiRibbonChunkItem orthoButton = null;
            try
            {
                // Set inside try so that the finally block clears it even if building the lists
                // throws.
                m_Updating = true;
                if (options.Layer != m_CurrentLayer)
                {
                    m_CurrentLayer = options.Layer;
                    // Clearing the list and adding a disabled placeholder at index 0 means a layer
                    // without styles still shows one item.
                    m_WmtsStyle.RibbonChunkItems.Clear();
                    ExtendedUiRibbonGalleryButton noStyleButton;
                    noStyleButton = new ExtendedUiRibbonGalleryButton(Resources.WmtsSettingsSelectStyle, Guid.NewGuid().ToString());

                    noStyleButton.Padding = new System.Windows.Forms.Padding(1);
                    noStyleButton.Margin = new System.Windows.Forms.Padding(1);
                    noStyleButton.Stretch = true;
                    noStyleButton.Tag = Resources.WmtsSettingsSelectStyle;
                    noStyleButton.Index = m_WmtsStyle.RibbonChunkItems.Count;
                    m_WmtsStyle.RibbonChunkItems.Add(noStyleButton);
                    mapButton = noStyleButton;
                    m_WmtsStyle.Enabled = false;
                    m_Format.RibbonChunkItems.Clear();

                    ExtendedUiRibbonGalleryButton noFormatButton;
                    noFormatButton = new ExtendedUiRibbonGalleryButton(Resources.WmtsSettingsSelectFormat, Guid.NewGuid().ToString());
                    noFormatButton.Padding = new System.Windows.Forms.Padding(1);
                    noFormatButton.Margin = new System.Windows.Forms.Padding(1);
                    noFormatButton.Stretch = true;
                    noFormatButton.Tag = Resources.WmtsSettingsSelectFormat;
                    noFormatButton.Index = m_Format.RibbonChunkItems.Count;
                    m_Format.RibbonChunkItems.Add(noFormatButton);
                    orthoButton = noFormatButton;
                    m_Format.Enabled = false;

                    // With an empty layer or CancelUpdate set, only the placeholders are added;
                    // they get selected and both combos stay disabled.
                    if (!String.IsNullOrEmpty(options.Layer) && !options.CancelUpdate)
                    {
                        // Only the first layer whose Identifier matches is used; the break at the
                        // end stops the search there.
                        foreach (var layer in options.Capabilities.Layers)
                        {
                            if (layer.Identifier != options.Layer)
                            {
                                continue;
                            }
                            if (layer != null)
                            {
                                foreach (var style in layer.Styles)
                                {
                                    // A style with an empty Title is shown as a generic "no name"
                                    // caption, but its Tag still holds the Identifier used for
                                    // matching.
                                    var styleButton = new ExtendedUiRibbonGalleryButton(String.IsNullOrEmpty(style.Title) ? Resources.WmtsStyleWithNoName : style.Title, Guid.NewGuid().ToString());

                                    styleButton.Padding = new System.Windows.Forms.Padding(1);
                                    styleButton.Margin = new System.Windows.Forms.Padding(1);
                                    styleButton.Stretch = true;
                                    styleButton.SuperToolTip = new SuperToolTip(layer.Title, string.Empty);
                                    styleButton.Tag = style.Identifier;
                                    styleButton.Index = m_WmtsStyle.RibbonChunkItems.Count;
                                    m_WmtsStyle.RibbonChunkItems.Add(styleButton);


                                    // The default style is picked first; if several are marked
                                    // default, the last one wins.
                                    if (style.IsDefault)
                                    {
                                        mapButton = styleButton;
                                    }
                                    m_WmtsStyle.Enabled = true;
                                }
                                // A stored style whose Identifier matches a Tag overrides the
                                // default, so the user's earlier choice survives a rebuild.
                                if (!String.IsNullOrEmpty(options.Style))
                                {
                                    foreach(var item in m_WmtsStyle.RibbonChunkItems)
                                    {
                                        if(item.Tag.ToString()== options.Style )
                                        {
                                            mapButton = item;
                                        }
                                    }
                                }
                                foreach (string format in layer.Formats)
                                {
                                    var formatButton = new ExtendedUiRibbonGalleryButton(format, Guid.NewGuid().ToString());

                                    formatButton.Padding = new System.Windows.Forms.Padding(1);
                                    formatButton.Margin = new System.Windows.Forms.Padding(1);
                                    formatButton.Stretch = true;
                                    formatButton.SuperToolTip = new SuperToolTip(layer.Title, string.Empty);
                                    formatButton.Tag = format;
                                    formatButton.Index = m_Format.RibbonChunkItems.Count;
                                    m_Format.RibbonChunkItems.Add(formatButton);
                                    // Index 1 is the first real format, because the placeholder
                                    // sits at 0; e.g. formats png then jpeg preselect png unless
                                    // options.Format names another.
                                    if (formatButton.Index == 1)
                                        orthoButton = formatButton;
                                    m_Format.Enabled = true;
                                }
                                if(!String.IsNullOrEmpty(options.Format))
                                {
                                    foreach (var item in m_Format.RibbonChunkItems)
                                    {
                                        if (item.Tag.ToString() == options.Format)
                                        {
                                            orthoButton = item;
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }
                }

                if (mapButton != null)
                {
                    // Selecting here fires SelectedItemChanged, but WriteValuesToOptions returns
                    // at once because m_Updating is set.
                    m_WmtsStyle.SelectedItem = mapButton;
                }

                if (orthoButton != null)
                {
                    m_Format.SelectedItem = orthoButton;
                }

                // Writes the chosen style back, e.g. a layer default picked during a rebuild. A
                // placeholder leaves options.Style as it was.
                if (m_WmtsStyle.SelectedItem != null)
                {
                    var style = m_WmtsStyle.SelectedItem.Tag.ToString();
                    if (style != Resources.WmtsSettingsSelectStyle)
                    {
                        options.Style = style;
                    }
                }

                if (m_Format.SelectedItem != null)
                {
                    var format = m_Format.SelectedItem.Tag.ToString();
                    if (format != Resources.WmtsSettingsSelectFormat)
                    {
                        options.Format = format;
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

            WmtsToolOptions options = Options as WmtsToolOptions;

            if (options == null)
            {
                return;
            }

            // Selections made by ReadValuesFromOptions must not be written back, or reading and
            // writing would drive each other.
            if (m_Updating)
            {
                return;
            }

            // Any Options_Changed raised in this block, including at EndUpdate, sees the flag and
            // skips reloading the combos.
            m_WritingToOptions = true;

            options.BeginUpdate();

            string wmtsStyleOption = m_WmtsStyle.SelectedItem != null ? m_WmtsStyle.SelectedItem.Tag.ToString() : null;
            // A placeholder selection becomes null here, whereas the read path leaves the option
            // unchanged in that case.
            wmtsStyleOption = wmtsStyleOption == Resources.WmtsSettingsSelectStyle ? null : wmtsStyleOption;
            options.Style = wmtsStyleOption;

            // Format follows the same rule as style: no selection or the placeholder both store
            // null.
            string formatOption = m_Format.SelectedItem != null ? m_Format.SelectedItem.Tag.ToString() : null;
            formatOption = formatOption == Resources.WmtsSettingsSelectFormat ? null : formatOption;
            options.Format = formatOption;

            options.EndUpdate();
            m_WritingToOptions = false;
        }
    }
}
