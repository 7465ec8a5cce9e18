/*
 * Hosts an embedded Chromium browser pointed at the 3D Warehouse site inside a WinForms window,
 * and hands browser downloads to the supplied download handler. The constructor builds the
 * designer panel, then creates the browser hidden behind a loading label, with a marquee progress
 * bar. The form's Shown event and the browser's initialization-changed event both call UpdateUI,
 * which loads the base URL, swaps the label for the browser and shows the progress bar for a fixed
 * time. A button that opens the developer tools is added only when developer info is enabled.
 */
using CefSharp;
using CefSharp.WinForms;

using Novapoint;

using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers;
using Cyvovo.Beldalio.Extensions.SketchUp.Properties;
using Cyvovo.Beldalio.Extensions.SketchUp.Tools;

namespace Cyvovo.Novapoint.Extensions.SketchUp.Controls;

public class SketchUp3DWarehouseForm : Form
{
    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private bool m_InsideUpdateUI = false;
    private System.ComponentModel.IContainer components = null;
    private Panel browserPanel;

    public SketchUp3DWarehouseForm(SketchUp3DWarehouseToolOptions options, DownloadHandler downloadHandler)
    {
        InitializeComponent();

        UIDispatcher = Dispatcher.CurrentDispatcher;

        this.Options = options;
        this.DownloadHandler = downloadHandler;
        this.InitializeBrowser();

        // Layout is suspended while the user drags a resize and resumed when the drag ends, so the
        // panel and browser lay out once rather than at every intermediate size.
        this.ResizeBegin += (s, e) => { SuspendLayout(); };
        this.ResizeEnd += (s, e) => { ResumeLayout(true); };
    }

    private void InitializeBrowser()
    {
        // The Chromium runtime is set up once per process, so a later form reuses it and the cache
        // path, log file and user agent given here take effect only for the first form.
        if (!Cef.IsInitialized)
        {
            var chromiumCache = Path.Combine(NovapointConfiguration.TempFolder, "cefcache");
            var logFile = Path.Combine(Cyvovo.Core.Application.ApplicationBase.Instance.Configuration.ApplicationLogPath, "Novapoint.CEF.log");
            Cef.Initialize(new CefSettings()
            {
                CachePath = chromiumCache,
                LogFile = logFile,
                UserAgent = "Mozilla/5.0 (Windows NT 6.2; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/69.0.3497.81 Safari/537.36 Novapoint/21.2",
                LogSeverity = LogSeverity.Error
            });
        }

        this.BaseUrl = "https://3dwarehouse.sketchup.com";
        if (Novapoint.ShowDeveloperInfo)
        {
            Button devToolsButton = new Button
            {
                Text = "Dev Tools",
                Width = 40,
                AutoSize = true,
                Dock = DockStyle.Bottom,
            };

            devToolsButton.Click += devToolsButton_Click;
            this.Controls.Add(devToolsButton);
        }

        // The browser starts with an empty address and hidden, so the loading label shows until
        // UpdateUI loads the real URL.
        this.Browser = new ChromiumWebBrowser("")
        {
            Dock = DockStyle.Fill,
            Visible = false,
        };
        this.Browser.MenuHandler = new MenuHandler();
        this.Browser.DownloadHandler = this.DownloadHandler;
        this.Browser.IsBrowserInitializedChanged += this.Browser_IsBrowserInitializedChanged;
        this.browserPanel.Controls.Add(this.Browser);

        this.InfoTextLabel = new Label()
        {
            Dock = DockStyle.Fill,
            ForeColor = System.Drawing.Color.DimGray,
            Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
            AutoSize = false,
            Height = 100,
            Padding = new Padding(20),
            Text = Resources.Loading,
            Visible = true
        };

        this.browserPanel.Controls.Add(this.InfoTextLabel);

        this.Progress = new ProgressBar()
        {
            Dock = DockStyle.Bottom,
            Height = 5,
            Style = ProgressBarStyle.Marquee,
            Visible = false
        };

        this.browserPanel.Controls.Add(this.Progress);
    }

    private async Task UpdateUI()
    {
        // Both callers are async void and UpdateUI awaits a delay, so this flag makes a call that
        // arrives during that delay return at once instead of loading the page again.
        if (m_InsideUpdateUI)
            return;

        m_InsideUpdateUI = true;

        // The method exits if the form is hidden, or if the browser is already shown but not yet
        // initialized. Because the browser starts hidden, the call from Shown gets past this check
        // even before initialization, and any later call that passes it calls Load again.
        if ((!this.Browser.IsBrowserInitialized && this.Browser.Visible) || !this.Visible)
        {
            // The flag must be cleared on this early exit too, or every later call would stop at
            // the guard above.
            m_InsideUpdateUI = false;
            return;
        }

        this.Text = Resources.SketchUp3DWarehouseFormTitle;

        this.Progress.Visible = true;
        this.Browser.Load(this.BaseUrl);

        this.InfoTextLabel.Visible = false;
        this.Browser.Visible = true;

        // The progress bar stays visible for a fixed 1.5 seconds and is not tied to when the page
        // finishes loading.
        await Task.Delay(1500);

        this.Progress.Visible = false;

        m_InsideUpdateUI = false;
    }

    private async void Browser_IsBrowserInitializedChanged(object sender, IsBrowserInitializedChangedEventArgs e)
    {
        await this.UpdateUI();
    }

    private void devToolsButton_Click(object sender, EventArgs e)
    {
        this.Browser.ShowDevTools();
    }

    private static Dispatcher UIDispatcher { get; set; }

    private DownloadHandler DownloadHandler { get; set; }

    private Label InfoTextLabel { get; set; }

    private ProgressBar Progress { get; set; }

    private string BaseUrl { get; set; }

    public ChromiumWebBrowser Browser { get; private set; }

    public SketchUp3DWarehouseToolOptions Options { get; set; }

    private async void SketchUp3DWarehouseForm_Shown(object sender, EventArgs e)
    {
        await this.UpdateUI();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the single fill-docked panel that InitializeBrowser later fills with the browser,
    /// label and progress bar, and hooks Shown so the first UpdateUI runs once the window appears.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SketchUp3DWarehouseForm));
        this.browserPanel = new Panel();
        this.SuspendLayout();

        this.browserPanel.Dock = DockStyle.Fill;
        this.browserPanel.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.browserPanel.Location = new System.Drawing.Point(0, 0);
        this.browserPanel.Margin = new Padding(3, 4, 3, 4);
        this.browserPanel.Name = "browserPanel";
        this.browserPanel.Size = new System.Drawing.Size(1068, 712);
        this.browserPanel.TabIndex = 0;

        this.AutoScaleDimensions = new System.Drawing.SizeF(17F, 41F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1068, 712);
        this.Controls.Add(this.browserPanel);
        this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new Padding(3, 4, 3, 4);
        this.MinimumSize = new System.Drawing.Size(1100, 800);
        this.Name = "SketchUp3DWarehouseForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "3D Warehouse";
        this.Shown += this.SketchUp3DWarehouseForm_Shown;
        this.ResumeLayout(false);
    }
}
