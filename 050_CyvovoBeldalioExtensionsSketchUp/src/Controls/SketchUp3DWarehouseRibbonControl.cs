/*
 * Builds a ribbon section with a button that opens a modal 3D Warehouse form over the main window.
 * The form is created with the tool options and a DownloadHandler. When a download is requested,
 * the handler calls back into DownloadRequested, which closes the form and passes the URL and file
 * name to the tool's StartDownloadProcess. The form is held in a static field, so every instance
 * of this control shares it. A new form is made only when none exists or the old one was disposed;
 * otherwise the existing form is reused with fresh options.
 */
using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers;
using Cyvovo.Beldalio.Extensions.SketchUp.Tools;
using Cyvovo.Novapoint.Extensions.SketchUp.Controls;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Controls
{
    public class SketchUp3DWarehouseRibbonControl : RibbonToolOptionsControl
    {
        UiRibbonButton m_Open3DWarehouseButton;

        /// <summary>
        /// This field is static, so one form is shared by every instance. A form created by one
        /// control keeps that control's download handler, even when it is later shown from another
        /// control.
        /// </summary>
        static SketchUp3DWarehouseForm m_SketchUp3DWarehouseForm;

        public SketchUp3DWarehouseRibbonControl()
        {
            
            UiRibbonChunk uiRibbonChunk = new UiRibbonChunk(Properties.Resources.SketchUp3DWarehouseRibbonChunkText)
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemJustification = UiItemJustification.Near,
                ItemSpacing = 4,
                Visible = true,
            };
            RibbonChunkItem = uiRibbonChunk;

            m_Open3DWarehouseButton = new UiRibbonButton(Properties.Resources.Open3DWarehouseButtonText)
            {
                Image = Properties.Resources.SketchUp3DWarehouse_Icon_red_32,
                TextContentRelation = UiTextContentRelation.TextRightOfImage,
                Style = UiRibbonButton.ButtonStyle.Large,
                Padding = new System.Windows.Forms.Padding(8, 4, 8, 4),
            };
            m_Open3DWarehouseButton.SuperToolTip = new SuperToolTip(Properties.Resources.Open3DWarehouseButtonTooltipTitle, Properties.Resources.Open3DWarehouseButtonTooltipDescription);
            m_Open3DWarehouseButton.Clicked += new EventHandler(m_Open3DWarehouseButton_Clicked);
            RibbonChunkItem.RibbonChunkItems.Add(m_Open3DWarehouseButton);

            // The handler is created once per control and bound to this instance's
            // DownloadRequested. It is passed to the form only when a new form is built.
            SkpDownloadHandler = new DownloadHandler(DownloadRequested);
        }

        /// <summary>
        /// The method is async void so it fits the Action&lt;string, string&gt; that
        /// DownloadHandler expects. Nothing awaits it, so exceptions from StartDownloadProcess do
        /// not reach the handler.
        /// </summary>
        private async void DownloadRequested(string url, string suggestedFilename)
        {
            // Closing the form first ends its modal ShowDialog before the tool starts downloading.
            m_SketchUp3DWarehouseForm.Close();
            await ((SketchUp3DWarehouseTool)Tool).StartDownloadProcess(url, suggestedFilename);
        }

        void m_Open3DWarehouseButton_Clicked(object sender, EventArgs e)
        {
            // Closing a form shown with ShowDialog hides it without disposing it, so normally the
            // same form is reused here.
            if (m_SketchUp3DWarehouseForm == null || m_SketchUp3DWarehouseForm.IsDisposed)
            {
                m_SketchUp3DWarehouseForm = new SketchUp3DWarehouseForm(Options as SketchUp3DWarehouseToolOptions, SkpDownloadHandler);
            }
            else
            {
                m_SketchUp3DWarehouseForm.Options = (SketchUp3DWarehouseToolOptions)Options;
            }

            // The form is shown modally, owned by the application's main form.
            m_SketchUp3DWarehouseForm.ShowDialog(ApplicationBase.Instance.MainForm);
        }

        private DownloadHandler SkpDownloadHandler { get; set; }
    }
}
