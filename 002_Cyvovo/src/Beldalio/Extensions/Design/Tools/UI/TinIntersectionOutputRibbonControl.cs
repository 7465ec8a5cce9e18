/*
 * Provides a ribbon combo box for choosing whether a TIN intersection tool outputs line strings or
 * polygons. On each activation, the tool's OutputType_ is reset to Polygon and the combo is
 * refilled with one entry per type, with the entry matching the option selected. When the
 * selection changes, the handler maps the chosen text back to the enum and stores it in the
 * options, so the options hold the current choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Beldalio.Extensions.Design.Properties;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    public class TinIntersectionOutputRibbonControl : RibbonToolOptionsControl
    {
        /// <summary>
        /// The combo is not editable, so only the two listed entries can be chosen.
        /// </summary>
        private UiRibbonComboBox m_OutputTypeCombo;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TinIntersectionOutputRibbonControl class.
        /// </summary>
        public TinIntersectionOutputRibbonControl()
        {
            this.m_OutputTypeCombo = new UiRibbonComboBox(Guid.NewGuid().ToString())
            {
                Editable = false,
                DisplaySize = new Size(150, 20),
                DropDownSize = new Size(150, 300),
                LayoutDirection = UiLayoutDirection.Vertical
            };

            this.m_OutputTypeCombo.SelectedItemChanged += OutputTypeCombo_Changed;
            RibbonChunkItem = m_OutputTypeCombo;
        }
        #endregion

        #region Public

        private void OutputTypeCombo_Changed(object sender, System.EventArgs e)
        {
            // The comparison uppercases both sides, so case does not matter. Any text other than
            // LineString, including Polygon, maps to Polygon.
            if (m_OutputTypeCombo.SelectedItem.Text.ToUpper() == TinIntersectionToolOptions.OutputType.LineString.ToString().ToUpper())
                this.Options.OutputType_ = TinIntersectionToolOptions.OutputType.LineString;
            else
                this.Options.OutputType_ = TinIntersectionToolOptions.OutputType.Polygon;
        }

        public override void OnToolDeactivated()
        {
        }

        /// <summary>
        /// Called when this tool has been activated.
        /// </summary>
        public override void OnToolActivated()
        {
            // Every activation resets the choice to Polygon before the list is rebuilt, so an
            // earlier LineString selection is not carried over.
            this.Options.OutputType_ = TinIntersectionToolOptions.OutputType.Polygon;

            PopulateOutputTypes();
        }

        private void PopulateOutputTypes()
        {
            // Clearing first keeps repeated activations from adding duplicate entries.
            this.m_OutputTypeCombo.RibbonChunkItems.Clear();

            this.m_OutputTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(TinIntersectionToolOptions.OutputType.LineString.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            this.m_OutputTypeCombo.RibbonChunkItems.Add(new UiRibbonGalleryButton(TinIntersectionToolOptions.OutputType.Polygon.ToString(), Guid.NewGuid().ToString()) { Stretch = true });
            
            // Each entry's text is its enum name, so the case-insensitive match against
            // OutputType_ selects the Polygon entry right after activation.
            foreach (UiRibbonChunkItem crossSectionRibbonChunk in this.m_OutputTypeCombo.RibbonChunkItems)
            {
                if (crossSectionRibbonChunk.Text.ToUpper() == this.Options.OutputType_.ToString().ToUpper())
                {
                    m_OutputTypeCombo.SelectedItem = crossSectionRibbonChunk;
                }
            }
        }

        /// <summary>
        /// This tool's options.
        /// </summary>
        public TinIntersectionToolOptions Options
        {
            get
            {
                return (TinIntersectionToolOptions)base.Options;
            }
            set
            {
                base.Options = value;
            }
        }
        #endregion
    }
}
