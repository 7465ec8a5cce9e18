/*
 * Adds a ribbon chunk with a single button that tells the segmented classification tool to refresh
 * its classification features. Whether the button is enabled is asked of the tool only when the
 * tool is activated, not on each click.
 */
using System;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Ribbon control for the segmented classification tool.
    /// </summary>
    public class SegmentedClassificationToolRibbonControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_btnRefreshClassificationFeature;

        public SegmentedClassificationToolRibbonControl()
        {
            var chunk = new UiRibbonChunk(RibbonResources.SegmentedClassificationChunk);
            RibbonChunkItem = chunk;

            m_btnRefreshClassificationFeature = new UiRibbonButton(RibbonResources.RefreshClassificationFeature)
            {
                TextContentRelation = UiTextContentRelation.TextBelow,
                Image = RibbonResources.Refresh_32
            };

            m_btnRefreshClassificationFeature.Clicked += OnRefreshClassificationFeatures;
            chunk.RibbonChunkItems.Add(m_btnRefreshClassificationFeature);
        }

        public SegmentedClassificationTool Tool
        {
            get { return (SegmentedClassificationTool)base.Tool; }
        }

        /// <summary>
        /// The button's enabled state is set here from the tool's check, so it reflects the state
        /// at activation time.
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();        

            m_btnRefreshClassificationFeature.Enabled = Tool.CanRefreshClassificationFeatures();
        }

        /// <summary>
        /// Forwards the click directly to the tool, which does the refresh itself.
        /// </summary>
        private void OnRefreshClassificationFeatures(object sender, EventArgs e)
        {
            Tool.RefreshClassificationFeatures();
        }
    }
}
