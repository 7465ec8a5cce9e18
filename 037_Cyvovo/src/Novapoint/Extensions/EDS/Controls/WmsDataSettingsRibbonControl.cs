/*
 * Lets the user pick the coordinate system for map requests from the set carried in the tool's
 * WmsToolOptions, shows the model's own projected CRS beside it, and offers a button that
 * refreshes cached map data. When options are set or changed, ReadValuesFromOptions detects the
 * model CRS, fills the combo box in pages of CRS_MAXELEMENTS, preselects an entry and writes that
 * choice back to the options. A user's pick goes to the options through WriteValuesToOptions,
 * while picking the load-more entry fetches the next page instead. The m_Updating and
 * m_WritingToOptions flags stop reads and writes from triggering each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quadri.GeodeticParameters;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.EDS.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Core.UI.ExternalModels;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    /// <summary>
    /// The control for the Wms tool's ribbon control.
    /// </summary>
    public class WmsDataSettingsRibbonControl : RibbonToolOptionsControl
    {
        #region Fields and Properties
        /// <summary>
        /// Page size for the combo box; the first page includes the placeholder, so it holds the
        /// placeholder plus 99 codes.
        /// </summary>
        private static int CRS_MAXELEMENTS = 100;

        /// <summary>
        /// Tag of the load-more entry; the selection handler and WriteValuesToOptions test for it
        /// so it is never stored as a CRS.
        /// </summary>
        private static string CRS_LOADMORETAG = "LoadMore";

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reset at the start of every PopulateCrsCombobox call; set only when the preselection
        /// loop finds a match, otherwise the first entry is selected.
        /// </summary>
        private bool m_CouldSetCrsAutomatically;

        private readonly UiRibbonComboBox m_CrsCombobox;

        private readonly UiRibbonLabel m_CrsQuadriValueLabel;

        /// <summary>
        /// Model's projected CRS id; stays 0 until a current model is found and otherwise keeps its
        /// last detected value.
        /// </summary>
        private int m_QuadrimodelCRS;

        private UiRibbonButton m_RefreshDataButton;

        /// <summary>
        /// True while the combo box is being refilled, so the selection changes this causes are not
        /// written to the options.
        /// </summary>
        private bool m_Updating;

        /// <summary>
        /// True while this control writes its own selection, so the resulting change notification
        /// does not refill the combo box and write again.
        /// </summary>
        private bool m_WritingToOptions;

        // Quadri project CRS to WMS CRS mapping that has been tested and works.
        public static Dictionary<int, string[]> HackedCRSMappings { get; } = new Dictionary<int, string[]>()
        {
            // Finland
            { 3040, new [] { "25828" } }, // ETRS89 / UTM zone 28N
            { 3041, new [] { "25829" } },
            { 3042, new [] { "25830" } },
            { 3043, new [] { "25831" } },
            { 3044, new [] { "25832" } },
            { 3045, new [] { "25833" } },
            { 3046, new [] { "25834" } },
            { 3047, new [] { "25835" } },
            { 3048, new [] { "25836" } },
            { 3049, new [] { "25837" } },

            // Sweden
            { 6173, new [] { "25833" } },
        };
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the panel: the coordinate system the map is asked in (of those the service offers), the model's own
        /// beside it, and the button that fetches the map again.
        /// </summary>
        public WmsDataSettingsRibbonControl()
        {
            // Order of adding below sets the vertical order: combo box, model CRS label, refresh
            // button.
            RibbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 4 };
            m_CrsCombobox = new UiRibbonComboBox("WmsCrs") { Caption = Resources.WmsTaskCrsPropertyCaption, DisplaySize = new System.Drawing.Size(260, 22) };
            m_CrsCombobox.SelectedItemChanged += m_CrsCombobox_SelectedItemChanged;
            m_CrsQuadriValueLabel = new UiRibbonLabel(" ");
            m_RefreshDataButton = new UiRibbonButton(Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Title);
            m_RefreshDataButton.Clicked += m_RefreshDataButton_Clicked;
            RibbonChunkItem.RibbonChunkItems.Add(m_CrsCombobox);
            RibbonChunkItem.RibbonChunkItems.Add(m_CrsQuadriValueLabel);
            RibbonChunkItem.RibbonChunkItems.Add(m_RefreshDataButton);
        }

        /// <summary>
        /// Every handler casts Options to this type and does nothing when the cast fails.
        /// </summary>
        public override Type ToolOptionsType
        {
            get { return typeof(WmsToolOptions); }
        }
        #endregion

        #region RibbonToolOptionsControl
        /// <summary>
        /// Is used to initialize the ribbon control when the tool is activated
        /// </summary>
        public override void OnToolActivated()
        {
            base.OnToolActivated();

            DetectQuadriModelCrs();

            // A model CRS of 0 means none was detected, and a single space keeps the label in
            // place; a code the geodetic lookup does not know gives an empty label.
            m_CrsQuadriValueLabel.Text = m_QuadrimodelCRS == 0 ? " " : string.Format(GetEpgsText(m_QuadrimodelCRS));
        }

        /// <summary>
        /// This will be called every time the active tool has changed to this tool and the tool options
        /// have been propagated / updated.
        /// </summary>
        /// <param name="options"></param>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);

            // Read rather than written here, because the options are the source of the CRS list
            // and of any earlier choice.
            ReadValuesFromOptions();
        }

        /// <summary>
        /// Intercepting change in tool options, to update tool ribbon dynamically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);

            // Skipped during this control's own write, otherwise the write would repopulate the
            // combo box and write again.
            if (m_WritingToOptions == false)
                ReadValuesFromOptions();
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Gets the CRS code of the current model CRS
        /// </summary>
        private void DetectQuadriModelCrs()
        {
            if (Options == null)
                return;

            var wmsOptions = Options as WmsToolOptions;

            if (wmsOptions == null)
                return;

            // Without a current model the previous value stays, so the label can still show an
            // earlier model's CRS.
            if (wmsOptions.CurrentModel != null)
                m_QuadrimodelCRS = wmsOptions.CurrentModel.Project.CRS.ProjectedCrsId;
        }

        private static string GetEpgsText(int epsgCode)
        {
            // Searches projected, then vertical, then compound parameters; the first hit wins and
            // an unknown code gives an empty string.
            var params_container = GeodeticParametersContainer.Create(GeodeticParametersContainer.CreateOptions.AllParameters);
            var parameter = params_container.FindProjectedGeodeticParameter(epsgCode, true);

            if (parameter == null)
                parameter = params_container.FindVerticalGeodeticParameter(epsgCode, true);
            if (parameter == null)
                parameter = params_container.FindCompoundGeodeticParameter(epsgCode, true);

            if (parameter == null)
                return string.Empty;

            // Avoids doubling the prefix: a parameter whose text already mentions EPSG in any case
            // is returned as is, otherwise "EPSG:" is put in front.
            if (parameter.ToString().ToUpper().Contains("EPSG"))
                return parameter.ToString();

            return string.Format("EPSG:{0}", parameter);
        }

        private static string GetEpsgTextFromString(string epsgCodeString)
        {
            var originalString = epsgCodeString;

            // WMS service requests can contain something like "urn:ogc:def:crs:EPSG::3067"
            if (epsgCodeString.Contains(":"))
            {
                // Keeps only the text after the last colon: "urn:ogc:def:crs:EPSG::3067" gives
                // "3067". A trailing colon leaves an empty string that fails to parse, so the
                // original string comes back.
                var lastSpacePos = epsgCodeString.LastIndexOf(':');
                if (lastSpacePos < epsgCodeString.Length)
                    epsgCodeString = epsgCodeString.Substring(lastSpacePos + 1);
            }

            int epsgCode;
            if (int.TryParse(epsgCodeString, out epsgCode))
            {
                var result = GetEpgsText(epsgCode);

                // Falls back to the raw service string when the code is unknown, so the entry
                // still shows something meaningful.
                if (result == string.Empty)
                    return originalString;

                return result;
            }

            return originalString;
        }

        private void PopulateCrsCombobox(IEnumerable<string> crsSet, string chosenCrs, int rangeMin, int numElements)
        {
            m_Log.Debug(string.Format("PopulateCrsCombobox [chosenCrs:{0}, rangeMin:{1}, numElements:{2}]", chosenCrs, rangeMin, numElements));

            // Each call starts unmatched; only the preselection loop below sets this.
            m_CouldSetCrsAutomatically = false;

            // The sorted set drops duplicates that differ only in letter case and sorts by the
            // current culture; the placeholder is then put at index 0, so list positions are
            // offset by one from the service codes.
            var crsList = new SortedSet<string>(crsSet, StringComparer.CurrentCultureIgnoreCase).ToList();
            crsList.Insert(0, Resources.WmsDataSettingsSelectCrsComboPlaceHolderText);

            //  Adds missing items
            var maxElementsToLookAt = Math.Min(rangeMin + numElements, crsList.Count);
            // Slots that already exist are overwritten in place and new ones are appended. Example
            // with 250 codes (251 list items): the first call fills slots 0–99; a load-more call
            // with rangeMin 99 rewrites slot 99, reuses the old load-more slot 100 for a real
            // code, and appends up to slot 198.
            for (int i = rangeMin; i < maxElementsToLookAt; i++)
            {
                var currentCrs = crsList[i];
                ExtendedUiRibbonGalleryButton uiRibbonGalleryButton = null;
                if (i < m_CrsCombobox.RibbonChunkItems.Count)
                {
                    // In this case, we aren't overwriting past values in the combobox
                    uiRibbonGalleryButton = (m_CrsCombobox.RibbonChunkItems[i]) as ExtendedUiRibbonGalleryButton;
                    uiRibbonGalleryButton.Text = GetEpsgTextFromString(currentCrs);
                    uiRibbonGalleryButton.Tag = currentCrs;
                    uiRibbonGalleryButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(uiRibbonGalleryButton.Text, string.Empty);
                }
                else
                {
                    // Need to add new item
                    uiRibbonGalleryButton = new ExtendedUiRibbonGalleryButton(GetEpsgTextFromString(currentCrs), Guid.NewGuid().ToString())
                    {
                        Padding = new Padding(1),
                        Margin = new Padding(1),
                        Stretch = true,
                        SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(currentCrs, string.Empty),
                        Tag = currentCrs,
                        Index = i
                    };
                    uiRibbonGalleryButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(uiRibbonGalleryButton.Text, string.Empty);
                    m_CrsCombobox.RibbonChunkItems.Add(uiRibbonGalleryButton);
                }
            }
            // When items remain past this page, a load-more entry is appended; its Index is the
            // last filled position, which the next call uses as rangeMin, so that position is
            // rewritten with the same value.
            if (maxElementsToLookAt < crsList.Count)
            {
                var uiRibbonGalleryButton = new ExtendedUiRibbonGalleryButton(Resources.WmsDataSettingsSelectCrsComboPlaceHolderLoadMoreText, Guid.NewGuid().ToString())
                {
                    Padding = new Padding(1),
                    Margin = new Padding(1),
                    Stretch = true,
                    SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(Resources.WmsDataSettingsSelectCrsComboPlaceHolderLoadMoreText, string.Empty),
                    Tag = CRS_LOADMORETAG,
                    Index = maxElementsToLookAt - 1
                };
                uiRibbonGalleryButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(uiRibbonGalleryButton.Text, string.Empty);
                
                // The load-more entry occupies position maxElementsToLookAt, which is never beyond
                // crsList.Count, so the trimming below leaves it in place.
                m_CrsCombobox.RibbonChunkItems.Add(uiRibbonGalleryButton); ;
            }

            //  Removes excess items from the combobox
            while (m_CrsCombobox.RibbonChunkItems.Count > crsList.Count)
            {
                // Trims buttons left over from a longer earlier list so positions keep matching
                // crsList.
                m_CrsCombobox.RibbonChunkItems.RemoveAt(m_CrsCombobox.RibbonChunkItems.Count - 1);
            }

            // Try setting value sended by WmsTool
            if ((m_CouldSetCrsAutomatically == false) &&
                !string.IsNullOrEmpty(chosenCrs) && crsSet.Contains(chosenCrs) && (m_CrsCombobox.RibbonChunkItems.Count > 0))
            {
                // Runs only for a chosen CRS that the service offers. The test is a substring
                // match on the tag, so in sorted order the first tag containing the chosen text is
                // selected.
                var isCrsFound = false;
                foreach (var item in m_CrsCombobox.RibbonChunkItems)
                {
                    if (((string) item.Tag).Contains(chosenCrs))
                    {
                        m_CrsCombobox.SelectedItem = item;

                        m_Log.Debug("PopulateCrsCombobox - CRS set to " + item.Text);
                        isCrsFound = true;
                        break;
                    }
                }

                // Not found in data server list, add it manually
                if (!isCrsFound && !string.IsNullOrEmpty(chosenCrs) && chosenCrs != CRS_LOADMORETAG)
                {
                    // The chosen CRS is offered but falls outside the pages loaded so far, so it
                    // is appended as a single entry to keep it selectable.
                    var uiRibbonGalleryButton = new ExtendedUiRibbonGalleryButton(GetEpsgTextFromString(chosenCrs), Guid.NewGuid().ToString())
                    {
                        Padding = new Padding(1),
                        Margin = new Padding(1),
                        Stretch = true,
                        SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(chosenCrs, string.Empty),
                        Tag = chosenCrs,
                        Index = maxElementsToLookAt
                    };
                    uiRibbonGalleryButton.SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(uiRibbonGalleryButton.Text, string.Empty);

                    m_CrsCombobox.RibbonChunkItems.Add(uiRibbonGalleryButton);
                }
            }

            // Try using crs from quadri model
            foreach (var item in m_CrsCombobox.RibbonChunkItems)
            {
                // Per item, the checks run in this order: the model code when nothing is chosen,
                // then the chosen CRS, then the mapping table when nothing is chosen. Sorting
                // therefore decides ties: for model 3047 with tags "EPSG:25835" and "EPSG:3047",
                // the mapped 25835 comes first and is selected.
                var itemString = item.Tag.ToString();
                // Quadri crs is an int variable
                if (string.IsNullOrEmpty(chosenCrs) &&
                    itemString.Contains(string.Format("{0}", m_QuadrimodelCRS)))
                {
                    m_CrsCombobox.SelectedItem = item;
                    m_CouldSetCrsAutomatically = true;

                    m_Log.Info("Preselected CRS as the one in the quadri model: " + m_QuadrimodelCRS.ToString());
                    return;
                }
                if (!string.IsNullOrEmpty(chosenCrs) && chosenCrs != CRS_LOADMORETAG &&
                    itemString.Contains(chosenCrs))
                {
                    m_CrsCombobox.SelectedItem = item;
                    m_CouldSetCrsAutomatically = true;

                    m_Log.Info("Preselected CRS as the one chosen: " + chosenCrs);
                    return;
                }
                // The table is consulted only when no CRS is chosen, and each mapped code is
                // tested as a substring of the item's tag.
                if (string.IsNullOrEmpty(chosenCrs) &&
                    HackedCRSMappings.ContainsKey(m_QuadrimodelCRS))
                {
                    foreach (var hackedCrs in HackedCRSMappings[m_QuadrimodelCRS])
                        if (itemString.Contains(hackedCrs))
                        {
                            m_CrsCombobox.SelectedItem = item;
                            m_CouldSetCrsAutomatically = true;
                            m_Log.InfoFormat("Preselecting using hacked mapping table {0}", hackedCrs);
                            return;
                        }
                }
            }

            // This happens only when no rule above matched; a selection made by the first search
            // is matched again by the second rule, which returns early.
            if (!m_CouldSetCrsAutomatically)
            {
                m_Log.Info("No suitable CRS found");
                // Picking first item as default, which should be the Placeholder but more importantly not the LoadMoreButton
                m_CrsCombobox.SelectedItem = m_CrsCombobox.RibbonChunkItems[0];
            }
        }

        /// <summary>
        /// Reads the options set for the tool and updates the CRS controls accordingly
        /// </summary>
        private void ReadValuesFromOptions()
        {
            if (Options == null)
                return;

            var wmsOptions = Options as WmsToolOptions;

            if (wmsOptions == null)
                return;

            // The flag is reset in finally so a failure while populating cannot leave writes
            // blocked for good.
            m_Updating = true;
            try
            {
                DetectQuadriModelCrs();

                m_CrsQuadriValueLabel.Text = m_QuadrimodelCRS == 0 ? " " : String.Format(GetEpgsText(m_QuadrimodelCRS));

                PopulateCrsCombobox(wmsOptions.CrsSet, wmsOptions.Crs, 0, CRS_MAXELEMENTS);
            }
            finally
            {
                m_Updating = false;
            }

            // Runs after the flag is cleared so the preselected entry, which may come from the
            // model CRS, reaches the options.
            WriteValuesToOptions();
        }

        /// <summary>
        /// Writes the selected CRS to the tool's options.
        /// </summary>
        private void WriteValuesToOptions()
        {
            if (Options == null)
                return;

            var wmsOptions = Options as WmsToolOptions;

            if (wmsOptions == null)
                return;

            // Selections made during repopulation end here; ReadValuesFromOptions writes once
            // after it finishes.
            if (m_Updating)
                return;

            m_WritingToOptions = true;
            // The option changes are wrapped in BeginUpdate and EndUpdate, and m_WritingToOptions
            // is set around them so Options_Changed ignores this control's own write.
            wmsOptions.BeginUpdate();

            // The placeholder is recognised by its text and clears the CRS; the load-more entry
            // leaves the stored CRS unchanged.
            if (m_CrsCombobox.SelectedItem.Text == Resources.WmsDataSettingsSelectCrsComboPlaceHolderText)
            {
                wmsOptions.Crs = string.Empty;
            } else if(!m_CrsCombobox.SelectedItem.Tag.Equals(CRS_LOADMORETAG))
            {
                wmsOptions.Crs = m_CrsCombobox.SelectedItem.Tag as string;
            }

            wmsOptions.EndUpdate();
            m_WritingToOptions = false;
        }

        /// <summary>
        /// Handling pressing 'LoadMoreButton'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_CrsCombobox_SelectedItemChanged(object sender, EventArgs e)
        {
            // When clicking load more button...
            if ((m_CrsCombobox.SelectedItem != null) && (m_CrsCombobox.SelectedItem.Tag.Equals(CRS_LOADMORETAG)))
            {
                // Loading more never writes to the options; repopulating reselects from the stored
                // CRS or the model CRS, moving the selection off the load-more entry.
                if (Options == null)
                    return;

                var wmsOptions = Options as WmsToolOptions;

                if (wmsOptions == null)
                    return;

                m_Updating = true;
                // The button's Index is the last position filled so far and becomes the next
                // page's starting point.
                var loadMoreButton = (m_CrsCombobox.SelectedItem) as ExtendedUiRibbonGalleryButton;
                if (loadMoreButton != null)
                    PopulateCrsCombobox(wmsOptions.CrsSet, wmsOptions.Crs, loadMoreButton.Index, CRS_MAXELEMENTS);
                m_Updating = false;
            }
            else
            {
                // Any other pick, including the placeholder, is written to the options.
                WriteValuesToOptions();
            }
        }

        #endregion

        #region Handling the data refresh button
        private void m_RefreshDataButton_Clicked(object sender, EventArgs e)
        {
            if (Options == null)
                return;

            var wmsOptions = Options as WmsToolOptions;

            if (wmsOptions == null)
                return;

            // A refresh needs both a data model and a chosen CRS, and the user must answer Yes
            // before the cached disk data is refreshed.
            if (wmsOptions.WmsModel == null)
                return;

            if (String.IsNullOrEmpty(wmsOptions.Crs))
                return;

            if (MessageBox.Show(Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Message, Resources.WmsDataSettingsRibbonControl_RefreshDataButton_Title, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                wmsOptions.WmsModel.RefreshCacheDiskData();
            }
        }
        #endregion
    }
}
