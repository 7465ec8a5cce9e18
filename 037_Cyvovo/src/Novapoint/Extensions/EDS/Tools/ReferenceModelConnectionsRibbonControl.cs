/*
 * Builds and updates the reference model tool's ribbon strip, which holds a select-file button and
 * a connections button with a drop-down gallery for connection-service clients. The controls are
 * created on the first activation that finds at least one connection-service client, and a flag
 * stops them being built twice. Button clicks call the async file-selection methods of the current
 * ReferenceModelTool. Each options change rewrites the file count shown on both buttons.
 * Deactivation resets the options.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Tools;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
  using Novapoint = Cyvovo.Novapoint;

  public class ReferenceModelConnectionsRibbonControl : RibbonToolOptionsControl
  {
    private UiStripLayout m_ButtonStripLayout;
    private UiRibbonPopupHeading m_PopupHeading;
    private UiRibbonGallery m_Gallery;
    private UiRibbonButton m_ConnectionsButton;
    private UiRibbonButton m_SelectFileButton;
    private UiRibbonButton m_BrimetoConnectButton;
    /// <summary>
    /// Becomes true only after the controls are built, so an activation with no clients leaves it
    /// false and a later activation tries again.
    /// </summary>
    private bool m_ActivatedFirstTime;

    public ReferenceModelToolOptions Options
    {
      get { return (ReferenceModelToolOptions)base.Options; }
    }

    public ReferenceModelConnectionsRibbonControl()
    {
      m_ButtonStripLayout = new UiStripLayout();
      m_ButtonStripLayout.ItemSpacing = 6;
      m_ButtonStripLayout.LayoutDirection = UiLayoutDirection.Horizontal;
      base.RibbonChunkItem = m_ButtonStripLayout;
      m_ActivatedFirstTime = false;
    }

    public override void OnToolActivated()
    {
      // With no connection clients the strip stays empty and the build is put off rather than
      // done.
      if (ApplicationBase.DataManager.ConnectionServiceClients.Count == 0)
      {
        return;
      }

      if (!m_ActivatedFirstTime)
      {
        // The "(0)" count suffix is replaced by UpdateButtonsWithFiles once options change.
        m_SelectFileButton = new UiRibbonButton(Properties.Resources.SelectFileButtonText + "(0)");
        m_SelectFileButton.TextContentRelation = UiTextContentRelation.ChunkPicture;
        m_SelectFileButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(Properties.Resources.SelectFileButtonToolTip, Properties.Resources.SelectFileToolTipDescription);
        m_SelectFileButton.Image = Novapoint.Core.ConfigurationResources.select_files_32;

        m_ConnectionsButton = new UiRibbonButton(Properties.Resources.Connections_Button + "(0)");
        m_ConnectionsButton.TextContentRelation = UiTextContentRelation.ChunkPicture;
        m_ConnectionsButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(Properties.Resources.ConnectionsButton_ToolTip, Properties.Resources.ConnectionsButton_ToolTipDescription);
        m_ConnectionsButton.Image = Novapoint.Core.ConfigurationResources.cloud_hollow_32;

        // The width grows with the number of clients, e.g. 2 clients give 40 + 80 * 2 = 200
        // pixels, with a fixed height of 80.
        int viewportWidth = 40 + (80 * ApplicationBase.DataManager.ConnectionServiceClients.Count);
        m_Gallery = new UiRibbonGallery(Properties.Resources.ConnectionsGallery)
        {
          ViewportSize = new Size(viewportWidth, 80),
        };

        m_PopupHeading = new UiRibbonPopupHeading(Properties.Resources.SelectConnection_PopupHeading, "1");
        foreach (IConnectionServiceClient connection in ApplicationBase.DataManager.ConnectionServiceClients)
        {
          // Only the BrimetoConnect client gets a button; other client types are counted in the
          // width but not shown.
          if (connection.ServiceClientType == "BrimetoConnect")
          {
            m_BrimetoConnectButton = new UiRibbonButton(Properties.Resources.BrimetoConnect_Button);
            m_BrimetoConnectButton.TextContentRelation = UiTextContentRelation.ChunkPicture;
            m_BrimetoConnectButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(Properties.Resources.BrimetoConnect_ButtonToolTip, Properties.Resources.BrimetoConnect_ButtonToolTipDescription);
            m_BrimetoConnectButton.Image = Novapoint.Core.ConfigurationResources.BrimetoConnect_32;
            m_PopupHeading.RibbonChunkItems.Add(m_BrimetoConnectButton);
          }
        }
        m_Gallery.RibbonChunkItems.Add(m_PopupHeading);

        // Nesting order: BrimetoConnect button inside the popup heading, the heading inside the
        // gallery, and the gallery inside the connections button's drop-down.
        m_ConnectionsButton.RibbonChunkItems.Add(m_Gallery);
        m_ButtonStripLayout.RibbonChunkItems.Add(m_SelectFileButton);
        m_ButtonStripLayout.RibbonChunkItems.Add(m_ConnectionsButton);

        // The button exists only when a BrimetoConnect client was found.
        if (m_BrimetoConnectButton != null)
        {
          m_BrimetoConnectButton.Clicked += new EventHandler(BrimetoConnect_Clicked);
        }
        m_SelectFileButton.Clicked += new EventHandler(SelectFile_Clicked);

        m_ActivatedFirstTime = true;
      }
    }

    public override void OnToolDeactivated()
    {
      // Options are reset only when the current tool is a ReferenceModelTool.
      if (!(Tool is ReferenceModelTool))
      {
        return;
      }
      ReferenceModelToolOptions options = Options;
      if (options != null)
      {
        options.Reset();
      }
    }

    public async void BrimetoConnect_Clicked(object sender, EventArgs e)
    {
      // Does nothing when the current tool is not a ReferenceModelTool.
      if (!(Tool is ReferenceModelTool refModelTool))
      {
        return;
      }
      await refModelTool.SelectBrimetoFile();
    }

    public async void SelectFile_Clicked(object sender, EventArgs e)
    {
      if (!(Tool is ReferenceModelTool refModelTool))
      {
        return;
      }
      await refModelTool.SelectFile();
    }

    protected override void Options_Changed(object sender, EventArgs e)
    {
      base.Options_Changed(sender, e);
      // UpdateUI gets the options cast to ReferenceModelToolOptions, so it returns early when they
      // are null.
      this.UpdateUI(Options);
    }

    private void UpdateUI(ReferenceModelToolOptions options)
    {
      if (options == null)
      {
        return;
      }

      UpdateButtonsWithFiles();
    }

    private void UpdateButtonsWithFiles()
    {
      // Buttons that are still null because the tool has not been activated with a client are
      // skipped by the null checks below.
      if (!(Tool is ReferenceModelTool))
      {
        return;
      }
      ReferenceModelToolOptions options = Options;
      if (options == null)
      {
        return;
      }

      // At most one button shows a non-zero count. For example, with ImportFromConnection true and
      // 3 files, the connections button reads " (3)" and the select-file button " (0)". With it
      // false, the counts swap.
      if (options.ImportFromConnection && m_ConnectionsButton != null && options.Files != null && options.Files.Count > 0)
      {
        m_ConnectionsButton.Text = Properties.Resources.Connections_Button + " (" + options.Files.Count.ToString() + ")";
      }
      else if (m_ConnectionsButton != null)
      {
        m_ConnectionsButton.Text = Properties.Resources.Connections_Button + " (0)";
      }
      if (m_SelectFileButton != null && options.Files != null && options.Files.Count > 0 && !options.ImportFromConnection)
      {
        m_SelectFileButton.Text = Properties.Resources.SelectFileButtonText + " (" + options.Files.Count.ToString() + ")";
      }
      else if (m_SelectFileButton != null)
      {
        m_SelectFileButton.Text = Properties.Resources.SelectFileButtonText + " (0)";
      }
    }
  }
}
