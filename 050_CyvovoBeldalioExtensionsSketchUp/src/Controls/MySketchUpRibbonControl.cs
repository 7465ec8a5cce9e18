/*
 * Builds a vertical ribbon section holding one large button. A click on that button asks the
 * owning tool to open its connect window.
 */
using System;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Extensions.SketchUp.Tools;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Controls
{
    public class MySketchUpRibbonControl : RibbonToolOptionsControl
    {
        private UiRibbonButton m_OpenConnectMySketchUpButton;

        public MySketchUpRibbonControl()
        {
            UiRibbonChunk uiRibbonChunk = new UiRibbonChunk(Properties.Resources.MySketchUpRibbonChunkText)
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemJustification = UiItemJustification.Near,
                ItemSpacing = 4,
                Visible = true,
            };
            RibbonChunkItem = uiRibbonChunk;

            // Environment.NewLine fills the {0} placeholder of the resource caption, if it has
            // one, so the button text can break onto two lines.
            m_OpenConnectMySketchUpButton = new UiRibbonButton(string.Format(Properties.Resources.OpenConnectMySketchUpButtonText, Environment.NewLine))
            {
                Image = Properties.Resources.SketchUp_Connect_Icon_32,
                TextContentRelation = UiTextContentRelation.TextRightOfImage,
                Style = UiRibbonButton.ButtonStyle.Large,
                Padding = new System.Windows.Forms.Padding(8, 4, 8, 4),
            };
            m_OpenConnectMySketchUpButton.Clicked += new EventHandler(m_OpenConnectMySketchUpButton_Clicked);

            // RibbonChunkItem must already be set to the new chunk, otherwise there is no
            // collection to add the button to.
            RibbonChunkItem.RibbonChunkItems.Add(m_OpenConnectMySketchUpButton);
        }

        /// <summary>
        /// Tool is cast to SketchUpTool, so this handler throws InvalidCastException if the control
        /// is attached to a tool of any other type.
        /// </summary>
        void m_OpenConnectMySketchUpButton_Clicked(object sender, EventArgs e)
        {
            ((SketchUpTool)Tool).OpenConnectMySketchUpWindow();
        }
    }
}
