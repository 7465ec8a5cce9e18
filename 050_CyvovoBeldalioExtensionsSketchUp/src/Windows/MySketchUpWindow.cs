/*
 * Hosts a Chromium browser in a WinForms window that shows the SketchUp web app, either its start
 * page or one model in viewer or edit mode. The public load methods only set BrowserUrl and call
 * UpdateUI. UpdateUI also runs on the window's Load event and when the browser finishes
 * initialising, so a URL set before the window can show it is picked up by a later call. Until a
 * URL loads, a loading label covers the panel and the browser stays hidden. Page downloads go to
 * DownloadRequested.
 */
using Cyvovo.Core.UI.Forms;
using Cyvovo.Beldalio;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers;
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Drawing;
using System.Windows.Threading;
using System.Windows.Forms;
using System.IO;
using System.Threading.Tasks;
using Cyvovo.Beldalio.Extensions.SketchUp.Properties;
using Control = System.Windows.Forms.Control;
using Cyvovo.Core.Application;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Windows
{
  public partial class MySketchUpWindow : UiWindowBase
  {
    /// <summary>
    /// Static, so each new window overwrites it with the dispatcher of the thread that constructed
    /// it.
    /// </summary>
    static Dispatcher UIDispatcher { get; set; }
    /// <summary>
    /// Receives the URL and suggested file name of each download the page starts. If it is null,
    /// the request is passed nowhere.
    /// </summary>
    public Action<string, string> DownloadRequested;

    private Label InfoTextLabel { get; set; }
    private ProgressBar Progress { get; set; }
    private string BrowserUrl { get; set; }
    public ChromiumWebBrowser Browser { get; private set; }

    /// <summary>
    /// Stays set for the whole UpdateUI run, including its 3.5 second wait. A call made meanwhile
    /// returns at once without loading, so a URL set during that wait stays unloaded until UpdateUI
    /// runs again.
    /// </summary>
    private bool m_InsideUpdateUI;

    public MySketchUpWindow()
    {
      // InitializeComponent must run before InitializeBrowser, which adds its controls to
      // browserPanel.
      InitializeComponent();

      Image = Properties.Resources.SketchUp_Icon_16;

      UIDispatcher = Dispatcher.CurrentDispatcher;
      InitializeBrowser();
    }

    public async Task LoadSketchUpModelInViewerMode(string region, string fileId, string versionId)
    {
      BrowserUrl = $"https://app.sketchup.com/app/connect?region={region}&fileId={fileId}&versionId={versionId}";
      await UpdateUI();
    }

    public async Task LoadSketchUpModelInEditMode(string region, string fileId, string versionId)
    {
      BrowserUrl = $"https://app.sketchup.com/edit/connect?region={region}&fileId={fileId}&versionId={versionId}";
      await UpdateUI();
    }

    public async Task LoadMySketchUp()
    {
      BrowserUrl = "https://app.sketchup.com/app";
      await UpdateUI();
    }

    private void InitializeBrowser()
    {
      // CEF is set up once per process, so the cache path, log file and user agent come from
      // whichever window is built first.
      if (!Cef.IsInitialized)
      {
        var cachePath = Path.Combine(BeldalioConfiguration.TempFolder, "cefcache");
        var logPath = Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Beldalio.CEF.log");
        Cef.Initialize(new CefSharp.WinForms.CefSettings
        {
          CachePath = cachePath,
          LogFile = logPath,
          LogSeverity = LogSeverity.Error,
          UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Beldalio/21.2"
        });
      }

      BrowserUrl = "";

      if (ApplicationBase.Instance.DebugSettings.ShowDeveloperInfo)
      {
        var button = new System.Windows.Forms.Button { Text = "Dev Tools", Width = 40, AutoSize = true, Dock = System.Windows.Forms.DockStyle.Bottom };
        button.Click += devToolsButton_Click;
        Controls.Add(button);
      }

      Browser = new ChromiumWebBrowser("")
      {
        Dock = System.Windows.Forms.DockStyle.Fill,
        Visible = false
      };

      Browser.MenuHandler = new MenuHandler();
      Browser.DownloadHandler = new DownloadHandler(DownloadRequestedFromSketchUp);

      Browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;

      browserPanel.Controls.Add(Browser);

      InfoTextLabel = new Label
      {
        Dock = System.Windows.Forms.DockStyle.Fill,
        ForeColor = Color.DimGray,
        Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
        AutoSize = false,
        Height = 100, //InfoTextLabel actual height is not relevant - just used to position the text in the middle
        Padding = new System.Windows.Forms.Padding(20),
        Text = Properties.Resources.Loading,
        Visible = true,
      };

      browserPanel.Controls.Add(InfoTextLabel);

      Progress = new ProgressBar
      {
        Dock = System.Windows.Forms.DockStyle.Bottom,
        Height = 5,
        Style = ProgressBarStyle.Marquee,
        Visible = false
      };

      browserPanel.Controls.Add(Progress);

    }

    public void SetInfoText(string text)
    {
      InfoTextLabel.Text = text;
      InfoTextLabel.Visible = true;
      Browser.Visible = false;
    }

    public void HideInfoText()
    {
      InfoTextLabel.Visible = false;
      Browser.Visible = true;
    }

    private void DownloadRequestedFromSketchUp(string url, string suggestedFilename)
    {
      DownloadRequested?.Invoke(url, suggestedFilename);
    }

    private async void Browser_IsBrowserInitializedChanged(object sender, IsBrowserInitializedChangedEventArgs e)
    {
      await UpdateUI();
    }
    
    private async Task UpdateUI()
    {
      if (m_InsideUpdateUI)
      {
        return;
      }
      else
      {
        m_InsideUpdateUI = true;
      }

      // Stops when the window is hidden, or when the browser is shown but not yet initialised.
      // While the browser is still hidden, as on first use, an uninitialised browser does not
      // block the load.
      if ((!Browser.IsBrowserInitialized && Browser.Visible) || !Visible)
      {
        m_InsideUpdateUI = false;
        return;
      }

      Progress.Visible = true;
      if (!String.IsNullOrEmpty(BrowserUrl))
      {
        Browser.Load(BrowserUrl);
        InfoTextLabel.Visible = false;
        Browser.Visible = true;
      }

      // The progress bar stays up for a fixed 3.5 seconds after a load rather than tracking the
      // page. With an empty URL it is shown and hidden at once.
      if (!String.IsNullOrEmpty(BrowserUrl))
      {
        await Task.Delay(3500);
      }

      Progress.Visible = false;

      m_InsideUpdateUI = false;
    }

    private async void MySketchUpWindow_Load(object sender, EventArgs e)
    {
      await UpdateUI();
    }
    
    private void devToolsButton_Click(object sender, EventArgs e)
    {
      Browser.ShowDevTools();
    }

  }


}
