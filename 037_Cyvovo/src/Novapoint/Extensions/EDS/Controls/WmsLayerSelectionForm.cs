/*
 * Shows a dialog where the user enters a WMS server address, fetches that server's capabilities
 * and ticks layers in a tree, then writes the ticked layer names and the address back into the
 * shared options object. Load or the Connect button calls InitCapabilitiesRetriever to build and
 * configure a retriever, then StartCapabilitiesRetriever to put the UI into a busy state and start
 * it. Init must come first, because Start does nothing while no retriever exists. When the
 * retriever raises Done, CapsRetrieveDone restores the idle UI and either fills the title, layer
 * tree and CRS set, retries once with the alternate WMS version, asks for credentials and starts
 * again, or shows an error. Before each new connection and on closing, the current retriever is
 * cancelled and dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;
using Divelements.SandGrid;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Divelements.SandGrid.Specialized;
using Divelements.SandGrid.Rendering;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public partial class WmsLayerSelectionForm : Form
    {
        /// <summary>
        /// Class-wide logger, used for temp-file failures, URI errors and requests that return an
        /// unknown content type.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by StartCapabilitiesRetriever and cleared first thing in CapsRetrieveDone; while it
        /// is true, InitCapabilitiesRetriever returns false and textBoxUrl_TextChanged keeps
        /// Connect disabled.
        /// </summary>
        private bool m_CapRequestStarted = false;
        /// <summary>
        /// Recorded only when a new retriever is created, so it describes the version that
        /// retriever asks for; the IncorrectVersion branch reads it to allow one retry with the
        /// alternate version.
        /// </summary>
        private bool m_AlternateVersionRequested = false;
        /// <summary>
        /// De-duplicated CRS identifiers gathered from the layer tree of the last capabilities
        /// received; it is cleared before each new gathering.
        /// </summary>
        private HashSet<string> m_CrsInCaps = new HashSet<string>();
        /// <summary>
        /// Created lazily by InitCapabilitiesRetriever and set back to null after Cancel whenever a
        /// new connection starts, a retry begins or the form closes.
        /// </summary>
        private CapabilitiesRetriever m_CapabilitiesRetriever;

        /// <summary>
        /// The options are kept by reference, and Load reads Options.WmsUrl without a null check,
        /// so callers must pass a non-null object before the form is shown.
        /// </summary>
        public WmsLayerSelectionForm(WmsToolOptions options)
        {
            InitializeComponent();
            Options = options;
        }

        public WmsToolOptions Options { get; set; }

        /// <summary>
        /// Collects the checked rows at every depth, takes the Name of each row whose Tag is a
        /// WmsLayer, and writes the names and the current URL text inside one BeginUpdate/EndUpdate
        /// pair.
        /// </summary>
        private void WriteValuesToOptions()
        {
            if (Options == null)
                return;

            //Dialog may just have been opened and closed without wms tool actually being used. In that case, there are no inital options - nothing to update.
            if (Options == null) 
                return;


            var strLayerList = new System.Text.StringBuilder();
            var checkedRows = new List<GridRow>();

            // Each top-level row is tested here and its descendants are tested by AddCheckedRow,
            // so the list holds a parent before its children, in tree order.
            foreach (GridRow row in sandGridLayers.Rows)
            {
                if(row.Checked)
                    checkedRows.Add(row);

                AddCheckedRow(row.NestedRows, checkedRows);
            }

            foreach (var gr in checkedRows)
            {
                var layer = gr.Tag as WmsLayer;
                if (layer != null)
                {
                    // Rows for layers without a name cannot be requested by name and draw no
                    // checkbox, so they are left out even when their Checked flag is set.
                    if(!string.IsNullOrEmpty(layer.Name))
                        strLayerList.Append(layer.Name + ",");
                }
            }

            Options.BeginUpdate();
            // The builder ends every name with a comma and TrimEnd removes the last one: checked
            // names Roads and Rivers give "Roads,Rivers", and no checked names give an empty
            // string.
            Options.WmsLayers = strLayerList.ToString().TrimEnd(',');
            Options.WmsUrl = textBoxUrl.Text;
            Options.EndUpdate();
        }

        /// <summary>
        /// Clears the grid so that nothing stale shows, and starts a fetch at once when the options
        /// already hold a URL.
        /// </summary>
        private void WmsLayerSelectionForm_Load(object sender, EventArgs e)
        {
            textBoxUrl.Text = Options.WmsUrl;
            sandGridLayers.Rows.Clear();    //Show that there are no current WMS layers

            //Start fetch of caps upon load, if URL in options exists
            if(!string.IsNullOrEmpty(Options.WmsUrl) && InitCapabilitiesRetriever(Options.WmsUrl, false))
            {
                StartCapabilitiesRetriever();
            }
        }

        private void StartCapabilitiesRetriever()
        {
            if (m_CapabilitiesRetriever != null)
            {
                // Wait cursor, progress text, disabled Connect and the started flag together mark
                // a running request; CapsRetrieveDone undoes all four.
                Cursor.Current = Cursors.WaitCursor;
                labelProgress.Text = Resources.WmsLayerSelectionFormLoading;
                buttonConnect.Enabled = false;
                m_CapRequestStarted = true;

                //Clear old results
                sandGridLayers.Rows.Clear();


                m_CapabilitiesRetriever.Start();
            }
        }

        /// <summary>
        /// Initialize a CapbilitiesRetriever with settings in this class
        /// </summary>
        /// <param name="url"></param>
        /// <param name="alternativeVersion"></param>
        /// <returns>True if CapabilitiesRetriever was successfully initialized, false if not.</returns>
        private bool InitCapabilitiesRetriever(string url, bool alternativeVersion)
        {
            //Return false if URL is null
            if(string.IsNullOrEmpty(url))
                return false;

            //Make sure URL is straight
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                url = url.Insert(0, "http://");
            }

            // A retriever is built only when none exists; the progress interval, the event
            // handlers, the temp destination and the version flag are set only here.
            if (m_CapabilitiesRetriever == null)
            {
                m_CapabilitiesRetriever = new CapabilitiesRetriever(this) { ProgressInterval = TimeSpan.FromMilliseconds(500) };
                m_CapabilitiesRetriever.Done += new RetrieverDoneEventHandler(CapsRetrieveDone);
                m_CapabilitiesRetriever.Progress += new RetrieverProgressEventHandler(ShowCapsProgress);
                try
                {
                    // The downloaded capabilities go to a new temp file. If none can be made, the
                    // error is logged and Destination is left unset.
                    m_CapabilitiesRetriever.Destination = Path.GetTempFileName();
                }
                catch (IOException)
                {
                    m_Log.Fatal(Resources.NoUniqueTemp);
                }
                m_AlternateVersionRequested = alternativeVersion;
            }
            

            // While a request is running, false is returned so that callers do not start a second
            // one on the same retriever.
            if (!m_CapRequestStarted)
            {
                //Create an URI
                Uri capabilitiesUri;

                try
                {
                    capabilitiesUri = new Uri(url);
                    //create a WMS capabilities request
                    m_CapabilitiesRetriever.Request = new CapabilitiesRequestBuilder(capabilitiesUri, alternativeVersion);
                }
                catch (Exception exc)
                {
                    m_Log.Debug(exc.Message);
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Handles Async retrieval of Capabilities XML. Populate UI with content if succesfull.
        /// </summary>
        private void CapsRetrieveDone(object sender, RetrieverDoneArgs ea)
        {
            // Idle state is restored before the switch so that every branch starts from it; the
            // retry branches call StartCapabilitiesRetriever, which sets the busy state again.
            Cursor.Current = Cursors.Default;
            labelProgress.Text = "";
            m_CapRequestStarted = false;
            buttonConnect.Enabled = true;

            switch (ea.Reason)
            {
                case RetrieverDoneArgs.CompletionReason.DownloadOk:
                    // Content types are matched by substring, so a value with extra parameters
                    // such as a charset still matches. Only a DestinationObject that is a Server
                    // fills the UI; otherwise nothing is shown.
                    if (ea.ContentType.Contains("application/vnd.ogc.wms_xml") || ea.ContentType.Contains("text/xml") || ea.ContentType.Contains("application/xml"))
                    {
                        Server resultServer = ea.DestinationObject as Server;
                        if (resultServer != null)
                        {
                            SetFormUI(resultServer.Capabilities);
                            PopulateLayersTree(resultServer.Capabilities);
                            PopulateCrsOptions(resultServer.Capabilities);
                        }
                    }
                    else if (ea.ContentType.Contains("application/vnd.ogc.se_xml") || ea.ContentType.Contains("application/vnd.ogc.se+xml"))  //If returned content type states exception, the server returned some exception related to the GetCapabilities-request
                    {
                        MessageBox.Show(Resources.WmsServerExceptionText + Environment.NewLine, 
                            Resources.WmsServerExceptionTitle, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }
                    else //Some other than wms_xml -type returned
                    {
                        //Show that it is unknown content and log the request url
                        MessageBox.Show(string.Format(Resources.WmsServerInvalidFormatText, ea.ContentType), 
                            Resources.WmsServerInvalidFormatTitle, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);

                        // Logs the request that produced the unexpected content type, to help
                        // diagnose the server.
                        m_Log.Debug(ea.Retriever.Request.ToString());
                    }
                    break;

                //In case of IncorrectVersion, retry the retrieval with the alternative version
                case RetrieverDoneArgs.CompletionReason.IncorrectVersion: 

                    //Cleanup after previous
                    if (m_CapabilitiesRetriever != null)
                    {
                        // The old retriever is discarded so that InitCapabilitiesRetriever builds
                        // a new one and records the alternate flag. A second IncorrectVersion then
                        // finds the flag set and shows the error instead of retrying again.
                        m_CapabilitiesRetriever.Cancel();
                        m_CapabilitiesRetriever = null;
                    }

                    //Start with alternative version of wms, if not tried before
                    if (!m_AlternateVersionRequested)
                    {
                        //Start another captabilitiesRetriever process
                        if (InitCapabilitiesRetriever(textBoxUrl.Text, true))
                        {
                            StartCapabilitiesRetriever();
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.WmsServerExceptionText + Environment.NewLine, 
                            Resources.WmsServerExceptionTitle, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }
                    break;

                case RetrieverDoneArgs.CompletionReason.TimedOut:
                    MessageBox.Show(Resources.WmsServerTimeOutText + Environment.NewLine, 
                        Resources.WmsServerTimeOutTitle, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    break;

                //In case authentication is required, prompt user for username and password.
                case RetrieverDoneArgs.CompletionReason.AuthenticationRequired:
                    // Asks for credentials; if the user cancels, nothing is restarted and the form
                    // stays idle.
                    WmsCredentialsForm credForm = new WmsCredentialsForm();
                    if (credForm.ShowDialog(this) == DialogResult.OK)
                    {
                        //Add the username and password to the url
                        Uri url = new Uri(textBoxUrl.Text);
                        // Only the scheme, host, port and path of the typed URL are carried into
                        // the builder, which then embeds the user name and password.
                        UriBuilder builder = new UriBuilder(
                            url.Scheme,
                            url.Host,
                            url.Port,
                            url.AbsolutePath);
                        builder.UserName = credForm.Username;
                        builder.Password = credForm.Password;
                        // Writing the URL back into the text box makes later Connect clicks and
                        // WriteValuesToOptions use the address that includes the credentials.
                        textBoxUrl.Text = builder.ToString();
                        
                        //Cleanup after previous
                        if (m_CapabilitiesRetriever != null)
                        {
                            m_CapabilitiesRetriever.Cancel();
                            m_CapabilitiesRetriever = null;
                        }

                        //Start capabilT-process
                        if (InitCapabilitiesRetriever(textBoxUrl.Text, false))
                        {
                            StartCapabilitiesRetriever();
                        }
                    }
                    break;


                default:
                    // Any other completion reason shows the retriever's own message inside the
                    // resource text.
                    MessageBox.Show(string.Format(Resources.WmsServerUnexpectedErrorText, ea.Message) + Environment.NewLine,
                        Resources.WmsServerUnexpectedErrorTitle,
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    break;
            }
            
        }

        /// <summary>
        /// Sets the heading to the resource title, a dash, then the service title from the
        /// capabilities; null capabilities leave it as it was.
        /// </summary>
        private void SetFormUI(Capabilities capabilities)
        {
            if(capabilities == null)
                return;

            labelTitle.Text = string.Format("{0} - {1}", Resources.WmsLayerSelectionFormTitle, capabilities.ServiceTitle);
        }

        /// <summary>
        /// Rebuilds m_CrsInCaps from scratch by walking every layer of the capabilities.
        /// </summary>
        private void PopulateCrsOptions(Capabilities capabilities)
        {
            if (capabilities == null)
                return;

            m_CrsInCaps.Clear();
            UpdateCrsFromWmsLayers(capabilities.WmsLayers);
        }

        /// <summary>
        /// Clears m_CrsInCaps, then adds the Srs of each bounding box of each layer and calls
        /// itself for layers that have child layers.
        /// </summary>
        private void UpdateCrsFromLayersBoundingBoxes(IEnumerable<WmsLayer> layers)
        {
            m_CrsInCaps.Clear();

            foreach (var layer in layers)
            {
                foreach (var bbox in layer.BoundingBoxes)
                {
                    m_CrsInCaps.Add(bbox.Srs);
                }

                if (layer.WmsLayers.Any())
                    UpdateCrsFromLayersBoundingBoxes(layer.WmsLayers);
            }

        }

        /// <summary>
        /// Depth-first walk that adds each non-blank CRS of every layer and its descendants.
        /// Because the set drops repeats, two layers that both list EPSG:4326 leave a single entry.
        /// </summary>
        private void UpdateCrsFromWmsLayers(IEnumerable<WmsLayer> wmsLayers)
        {
            foreach (var layer in wmsLayers)
            {
                foreach (var crs in layer.Srs)
                {
                    //Do not add empty values to the CRS set
                    if (!string.IsNullOrWhiteSpace(crs))
                        m_CrsInCaps.Add(crs);
                }

                if (layer.WmsLayers.Any())
                    UpdateCrsFromWmsLayers(layer.WmsLayers);
            }
        }

        /// <summary>
        /// Returns null for a null or empty input, so the callers test for that first and use an
        /// empty array instead.
        /// </summary>
        private string[] SplitString(string s, char c)
        {
            if(string.IsNullOrEmpty(s))
                return null;

            return s.Split(c);
        }

        /// <summary>
        /// Builds one top-level row per root layer, with title and name cells. A row is pre-checked
        /// when its name appears in the saved list, and its checkbox is hidden when the layer has
        /// no name.
        /// </summary>
        private void PopulateLayersTree(Capabilities caps)
        {
            if(caps == null)
                return;

            string[] layerNames = null;
            // The match is exact and case-sensitive: saved "Roads,Rivers" pre-checks a layer named
            // Roads but not one named roads.
            layerNames = string.IsNullOrEmpty(Options.WmsLayers) ? new string[0] : SplitString(Options.WmsLayers, ',');

            foreach (var layer in caps.WmsLayers)
            {
                var row = new DrawCheckBoxGridRow(new[] { new GridCell(layer.Title), new GridCell(layer.Name) })
                {
                    Tag = layer,
                    Checked = layerNames.Contains(layer.Name),
                    ShowCheckBox = !string.IsNullOrEmpty(layer.Name)
                };
                // Every row, whatever its depth, gets the same layers icon in its title cell.
                row.Cells[0].Image = Resources.Layers_16;

                //Top nodes must be added directly to the grid.
                sandGridLayers.Rows.Add(row);

                //If this layer has nested layers, must add them recursively
                if (layer.WmsLayers.Any())
                    AddWmsLayerRow(layer.WmsLayers, row);
            }

            //Finally, expand all rows
            sandGridLayers.PrimaryGrid.ExpandAll();
        }

        /// <summary>
        /// Adds child rows under parentRow with the same check and checkbox rules as the top level,
        /// recursing for any depth; the saved list is split again on each call.
        /// </summary>
        private void AddWmsLayerRow(IEnumerable<WmsLayer> wmsLayers, GridRow parentRow)
        {
            string[] layerNames = null;
            layerNames = string.IsNullOrEmpty(Options.WmsLayers) ? new string[0] : SplitString(Options.WmsLayers, ',');

            //This node has child nodes, add them to the tree
            foreach (var layer in wmsLayers)
            {
                var row = new DrawCheckBoxGridRow(new[] { new GridCell(layer.Title), new GridCell(layer.Name) })
                {
                    Tag = layer,
                    Checked = layerNames.Contains(layer.Name),
                    ShowCheckBox = !string.IsNullOrEmpty(layer.Name)
                };
                row.Cells[0].Image = Resources.Layers_16;
                parentRow.NestedRows.Add(row);

                //If this layer has child layers, then recursively add to the tree
                if (layer.WmsLayers.Any())
                    AddWmsLayerRow(layer.WmsLayers, row);
            }
        }
        
        private void ShowCapsProgress(object sender, RetrieverProgressArgs ea)
        {
            
        }

        /// <summary>
        /// Discards any earlier retriever so that the typed URL gets a fresh one that asks for the
        /// standard version.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            //Cleanup after potentially previously selected URL
            if (m_CapabilitiesRetriever != null)
            {
                m_CapabilitiesRetriever.Cancel();
                m_CapabilitiesRetriever = null;
            }

            //Start another WMS caps-request process
            if (InitCapabilitiesRetriever(textBoxUrl.Text, false))
            {
                StartCapabilitiesRetriever();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Options are written before Close, while the grid still holds the user's ticks;
            // closing then raises FormClosing, which cancels any running retrieval.
            WriteValuesToOptions();
            Close();
        }


        /// <summary>
        /// Appends the checked rows of the collection and of all their nested rows in pre-order; a
        /// null list throws rather than being skipped.
        /// </summary>
        private void AddCheckedRow(GridRowCollection rows, List<GridRow> list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            foreach (GridRow gr in rows)
            {
                if (gr.Checked)
                {
                    list.Add(gr);
                }

                AddCheckedRow(gr.NestedRows, list);
            }
        }


        /// <summary>
        /// Runs however the dialog is closed, so a retrieval still in progress is cancelled and the
        /// retriever dropped.
        /// </summary>
        private void WmsLayerSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Cleanup.
            if (m_CapabilitiesRetriever != null)
            {
                m_CapabilitiesRetriever.Cancel();
                m_CapabilitiesRetriever = null;
            }
        }

        /// <summary>
        /// Connect is enabled only when the text box holds something and no request is running;
        /// every other case disables it.
        /// </summary>
        private void textBoxUrl_TextChanged(object sender, EventArgs e)
        {
            //Connecting is only possible with an URL and no request running
            if (!string.IsNullOrEmpty(textBoxUrl.Text) && !m_CapRequestStarted)
            {
                buttonConnect.Enabled = true;
                return;
            }

            buttonConnect.Enabled = false;
        }

        /// <summary>
        /// Grid row whose checkbox can be hidden row by row; ShowCheckBox starts as true and is set
        /// false for layers without a name.
        /// </summary>
        private class DrawCheckBoxGridRow : GridRow
        {

            public DrawCheckBoxGridRow(GridCell[] cells) : base(cells)
            {
                this.ShowCheckBox = true;
            }

            public bool ShowCheckBox { get; set; }

            /// <summary>
            /// Draws the same parts as a standard row, in this order: cells, hierarchy lines,
            /// expand button, checkbox, then grid lines. The checkbox is drawn only when the grid
            /// has checkboxes turned on and this row allows one.
            /// </summary>
            protected override void DrawRowForeground(RenderingContext context, System.Drawing.Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
            {
                this.DrawCells(context, bounds, columns, textFormats);
                if (this.Grid.ShowTreeLines && this.Grid.ShowTreeButtons && this.Grid.PrimaryColumn.Visible)
                {
                    this.DrawHierarchyLines(context);
                }
                if (this.Grid.ShowTreeButtons && this.Grid.PrimaryColumn.Visible)
                {
                    this.DrawExpandButton(context);
                }
                if (this.Grid.CheckBoxes && ShowCheckBox)
                {
                    this.DrawCheckBox(context);
                }
                if (this.Grid.GridLines == GridLinesDisplayType.None)
                {
                    return;
                }
                this.DrawGridLines(context, columns);
            }
        }
    }
}
