/*
 * Ribbon chunk that offers the reference-link creation tools from
 * NetworkEditToolOptions.RefLinkTypeTools as one split drop-down button. Each activation rebuilds
 * the chunk. The first tool becomes the button's main action and label, and every tool, the first
 * included, also appears as an entry in the drop-down. Clicking the main button or an entry
 * activates the tool stored in that button's Tag through the application's tool manager.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Network.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class NetworkRefLinkTypeRibbonControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_splitButton;
        private readonly List<ToolBase> m_reflinkTools = new List<ToolBase>();
        
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkRefLinkTypeRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.NewRefLinkType_ChunkText);

            // Placeholder button that is shown until the first activation with tools replaces it.
            m_splitButton = new UiRibbonButton("Types") { Style = UiRibbonButton.ButtonStyle.SplitDropDown, Enabled = true };
            RibbonChunkItem.RibbonChunkItems.Add(m_splitButton);
        }

        /// <summary>
        /// Virtual so a derived control can supply the options from another source.
        /// </summary>
        public virtual ToolOptions GetOptions()
        {
            return Options;
        }

        /// <see cref="RibbonControlBase.OnToolActivated"/>
        public override void OnToolActivated()
        {
            var options = GetOptions() as NetworkEditToolOptions;
            // With any other options type the chunk is left as it is.
            if (options == null) return;

            // The chunk is emptied and refilled on each activation, so the buttons match the tool
            // list as it stands at that moment.
            RibbonChunkItem.RibbonChunkItems.Clear();

            m_reflinkTools.Clear();
            bool first = true;
            foreach (var refLinkTypeTool in options.RefLinkTypeTools)
            {
                if (first)
                {
                    // The first tool gets a fresh split button that carries its label and tool;
                    // later tools are only added to its drop-down.
                    m_splitButton = new UiRibbonButton(refLinkTypeTool.ModusText) { Style = UiRibbonButton.ButtonStyle.SplitDropDown, Enabled = true };
                    m_splitButton.Image = RibbonResources.NetworkNewLink_32;
                    m_splitButton.Tag = refLinkTypeTool;
                    m_splitButton.Clicked += Button_Clicked;
                    first = false;
                }
                var button = new UiRibbonButton(refLinkTypeTool.ModusText) { Tag = refLinkTypeTool, Enabled = true };
                button.Image = RibbonResources.NetworkNewLink_32;
                button.Clicked += Button_Clicked;
                m_splitButton.RibbonChunkItems.Add(button);

            }
            RibbonChunkItem.RibbonChunkItems.Add(m_splitButton);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Buttons without a tool in their Tag are ignored.
            var tool = (sender as UiRibbonButton)?.Tag as ToolBase;
            if (tool == null) return;
            ApplicationBase.Instance.ToolManager.Activate(tool);
        }
    }
}
