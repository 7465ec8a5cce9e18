/*
 * Shows log4net logging events in a DevExpress grid. AddItem wraps each event in a
 * DevExLoggingEvent and appends it to a BindingList that is the inner grid's data source, so the
 * view updates as the list changes, and the row-count handler then scrolls to the newest row. The
 * constructor runs InitializeComponent and InitiateIcons before binding and configuring columns,
 * because the column setup hands out the image combo editors those steps fill. ApplyFilterAllItems
 * rebuilds the view's level filter and raises ItemsChanged, and GetSelectedGridRows maps selected
 * rows back to items through the filtered or full list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using log4net.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Properties;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Devexpress GundControl based display window
    /// Better to be place on a child form to support child form bindings to their main form.
    /// e.g. E1 -> E1.ErrorLogViewer
    /// </summary>
    public class DevExGridControl : GridControl
    {
        //Constructor
        public DevExGridControl()
        {
            InitializeComponent();
            InitiateIcons();

            // PopulateColumns creates a column for each public property of DevExLoggingEvent.
            // InitiateGridControl then looks columns up by the field names "Level", "TimeStamp",
            // "Message" and "MarkerType", so those properties must exist when this runs.
            gridControl1.DataSource = m_LoggingEventsAll;
            gridView1.PopulateColumns(m_LoggingEventsAll);
            InitiateGridControl();

            gridView1.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            gridView1.OptionsView.ShowIndicator = false;
            gridView1.OptionsBehavior.Editable = false;

            // The handler runs after every add, removal, Clear or filter change that alters the
            // number of visible rows.
            gridView1.RowCountChanged += GridView1_RowCountChanged;

            // This is the same string ApplyFilterAllItems builds when all four flags are true, so
            // the grid starts with every level shown.
            gridView1.ActiveFilterString = "[Level] In ('Info', 'Warn', 'Error', 'Fatal')";
            gridView1.OptionsSelection.MultiSelect = true;

            tableLayoutPanel1.Location = new Point(0, 0); //No point to have a separate toolbar.  We just put one on the form.

            // Starts in the light scheme. Owners switch schemes later with SetDarkMode(true).
            SetDarkMode(false);
        }

        public void SetDarkMode(bool isDarkMode)
        {
            if (isDarkMode)
            {
                SetGridColours(BrimetoColourDefinitions.BrimetoBlack,
                               BrimetoColourDefinitions.BrimetoBlack,
                               BrimetoColourDefinitions.BrimetoGreyMidLight,
                               Color.White);
            }
            else
            {
                SetGridColours(Color.White,
                               Color.White,
                               BrimetoColourDefinitions.BrimetoBluePale,
                               BrimetoColourDefinitions.BrimetoBlack);
            }
        }

        /// <summary>
        /// FocusedRow must be set before the two Assign calls, because Assign copies the appearance
        /// values as they are at that moment; that keeps the selected row, focused row and focused
        /// cell looking alike.
        /// </summary>
        private void SetGridColours( Color gridBackgroundColour,
                                     Color rowBackgroundColour,
                                     Color selectedRowBackgroundColour,
                                     Color rowForeColour)
        {
            gridView1.Appearance.Empty.BackColor = gridBackgroundColour;
            gridView1.Appearance.Row.BackColor = rowBackgroundColour;

            gridView1.Appearance.FocusedRow.BackColor = selectedRowBackgroundColour;
            gridView1.Appearance.FocusedRow.ForeColor = rowForeColour;
            gridView1.Appearance.SelectedRow.Assign(gridView1.Appearance.FocusedRow);
            gridView1.Appearance.FocusedCell.Assign(gridView1.Appearance.FocusedRow);

            // HideSelectionRow is the appearance used for selected rows while the grid doesn't
            // have focus, so selection keeps the same colour when focus moves away.
            gridView1.Appearance.HideSelectionRow.BackColor = selectedRowBackgroundColour;
            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
        }

        /// <summary>
        /// Scrolls the grid to the latest item always. Our users will want to know what is happening now and dont care about older messages.
        /// </summary>
        private void GridView1_RowCountChanged(object sender, EventArgs e)
        {
            // Because this focuses the last row, a user's focus on an older row is moved each time
            // the row count changes, including after a filter change.
            gridView1.MoveLast();
        }

        private void GridView1_DoubleClick(object sender, EventArgs e)
        {
        }

        private void InitiateIcons()
        {
            // Add the icons to use when formatting the Level list item
            imageCollection1.Images.Add(Resources.Info_16);
            // The third argument of each ImageComboBoxItem below is an index into
            // imageCollection1, the editor's SmallImages, so these Add calls and those indexes
            // have to stay in the same order.
            imageCollection1.Images.Add(Resources.Warning_16);
            imageCollection1.Images.Add(Resources.Error_16);
            imageCollection1.Images.Add(Resources.Fatal_16);

            repositoryItemImageComboBox1.Items.AddRange(new ImageComboBoxItem[] 
            {
                new ImageComboBoxItem("Info", new Level(Level.Info.Value, "INFO"), 0),
                new ImageComboBoxItem("Warn", new Level(Level.Warn.Value, "WARN"), 1),
                new ImageComboBoxItem("Error", new Level(Level.Error.Value, "ERROR"), 2),
                new ImageComboBoxItem("Fatal", new Level(Level.Fatal.Value, "FATAL"), 3),
            });

            // Add the icons to use when formatting the map markers list item
            imageCollection2.Images.Add(Properties.Resources.circle);
            imageCollection2.Images.Add(Properties.Resources.triangle);
            imageCollection2.Images.Add(Properties.Resources.pentagon);
            imageCollection2.Images.Add(Properties.Resources.square);
            imageCollection2.Images.Add(Properties.Resources.diamond);
            imageCollection2.Images.Add(Properties.Resources.hexagon);

            // Each MarkerType value maps to the imageCollection2 index of its shape, in the same
            // order the images were added above.
            repositoryItemImageComboBox2.Items.AddRange(new ImageComboBoxItem[]
            {
                new ImageComboBoxItem("Circle", MarkerType.Circle, 0),
                new ImageComboBoxItem("Triangle", MarkerType.Triangle, 1),
                new ImageComboBoxItem("Pentagon", MarkerType.Pentagon, 2),
				new ImageComboBoxItem("Square", MarkerType.Square, 3),
				new ImageComboBoxItem("Diamond", MarkerType.Diamond, 4),
                new ImageComboBoxItem("Hexagon", MarkerType.Hexagon, 5)
            });
        }

        private void InitiateGridControl()
        {
            // MainView is gridView1, as set in InitializeComponent. The loop hides every populated
            // column and the designer column; setting VisibleIndex below shows only the four
            // chosen ones, in that order.
            GridView mainView = gridControl1.MainView as GridView;

            // Configure Auto Filter As a User Types
            mainView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            // With auto width off, widths come from BestFit within each Min and Max width, and
            // AutoFillColumn later lets Message take the remaining space.
            mainView.OptionsView.ColumnAutoWidth = false;

            // Disable (hide) unneccesary columns
            foreach (GridColumn column in mainView.Columns)
            {
                column.Visible = false;
            }

            // Configure Priority column to show level icon & name
            GridColumn levelColumn = mainView.Columns["Level"];
            // This column, like the three configured after it, comes from a lookup by field name,
            // so renaming the matching DevExLoggingEvent property breaks this setup.
            levelColumn.Caption = Properties.Resources.ColumnLevel;
            levelColumn.ColumnEdit = repositoryItemImageComboBox1;
            levelColumn.VisibleIndex = 0;
            levelColumn.MinWidth = 30;
            levelColumn.MaxWidth = 50;
            levelColumn.BestFit();

            // Configure TimeStamp column
            GridColumn dateColumn = mainView.Columns["TimeStamp"];
            dateColumn.Caption = Properties.Resources.ColumnTime;
            dateColumn.DisplayFormat.FormatType = FormatType.DateTime;
            // Shows the time of day only, in 24-hour form, for example 14:05:09; entries from
            // different days show no date.
            dateColumn.DisplayFormat.FormatString = "HH:mm:ss";
            dateColumn.VisibleIndex = 1;
            dateColumn.MinWidth = 100;
            dateColumn.BestFit();

            // Configure Message column
            GridColumn itemColumn = mainView.Columns["Message"];
            itemColumn.Caption = Properties.Resources.ColumnMessage;
            itemColumn.VisibleIndex = 2;
            mainView.AutoFillColumn = itemColumn;

            GridColumn iconColumn = mainView.Columns["MarkerType"];
            // A single space keeps the header blank; an empty caption would let the grid fall back
            // to showing the field name.
            iconColumn.Caption = " ";
            iconColumn.ColumnEdit = repositoryItemImageComboBox2;
            iconColumn.VisibleIndex = 3;
            iconColumn.MinWidth = 20;
            iconColumn.MaxWidth = 30;
            iconColumn.BestFit();
        }

        public void AddItem(LoggingEvent loggingEvent)
        {
            // Once the list holds m_LoggingEventsMaxCount items, the oldest one at index 0 is
            // dropped before each add, so the count never goes past the cap.
            if (m_LoggingEventsAll.Count >= m_LoggingEventsMaxCount)
            {
                m_LoggingEventsAll.RemoveAt(0);
            }

            // Events without a UserLogItem property get null, and DevExLoggingEvent then leaves
            // Point3D and MarkerType null; a value of another type makes this cast throw.
            IUserLogItem userLogItem = loggingEvent.Properties.Contains("UserLogItem") ?
                (IUserLogItem)loggingEvent.Properties["UserLogItem"] : null;

            DevExLoggingEvent log4NetEvent = new DevExLoggingEvent(loggingEvent.GetLoggingEventData(), userLogItem);
            // The grid's Message column binds to this separate property, not to the base
            // MessageObject, so without this line that column would stay empty.
            log4NetEvent.Message = loggingEvent.MessageObject;

            m_LoggingEventsAll.Add(log4NetEvent);
        }

        public void Clear()
        {
            // The BindingList raises a reset, so the grid empties and RowCountChanged fires.
            m_LoggingEventsAll.Clear();
        }

        public void ApplyFilterAllItems(string filterText,
                                        bool showInfo,
                                        bool showWarn,
                                        bool showError,
                                        bool showFatal)
        {
            // Times the whole method, so the warning below also covers the filter string
            // assignment and the ItemsChanged handlers.
            System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();
            m_Log.DebugFormat("ApplyFilterAllItems [{0}, {1}, {2}, {3}, t:{4}]", new object[]
            {
                showInfo,
                showWarn,
                showError,
                showFatal,
                filterText
            });

            // Build log level filter
            System.Collections.Generic.List<string> levels = new System.Collections.Generic.List<string>();
            if (showInfo)
            {
                levels.Add("'Info'");
            }
            if (showWarn)
            {
                levels.Add("'Warn'");
            }
            if (showError)
            {
                levels.Add("'Error'");
            }
            if (showFatal)
            {
                levels.Add("'Fatal'");
            }

            string levelFilter;
            if (levels.Count == 0)
            {
                levelFilter = "[Level] In ()"; //Do not show anything when all levels are hidden
            }
            else
            {
                // Example: with only showWarn and showError set, the loop gives "[Level] In
                // ('Warn', 'Error', ", the Substring drops the final ", " and the closing bracket
                // gives "[Level] In ('Warn', 'Error')".
                levelFilter = "[Level] In (";
                foreach (string level in levels)
                {
                    levelFilter = levelFilter + level + ", ";
                }
                //Remove comma and whitespace and close parentheses
                levelFilter = levelFilter.Substring(0, levelFilter.Length - 2);
                levelFilter += ")";
            }

            // Assigning ActiveFilterString replaces the whole filter of the view, including any
            // other condition that was set on it.
            gridView1.ActiveFilterString = levelFilter;

            // Subscribers to ItemsChanged are told so they can refresh, for example an item count
            // shown elsewhere.
            OnItemsChanged(new EventArgs());
            OnItemsChanged(new EventArgs());

            if (stopWatch.ElapsedMilliseconds > 50)
            {
                m_Log.WarnFormat("ApplyFilterAllItems used {0}ms! Check the filter code for possible enhancements", stopWatch.ElapsedMilliseconds);
            }
        }

        /// <summary>
        /// Counts the whole stored list, not the filtered rows: with 10 items stored and 3 shown,
        /// the text is still "10 items".
        /// </summary>
        public string GetItemCountText()
        {
            return string.Format("{0} items", m_LoggingEventsAll.Count);
        }

        // Returns all rows
        public System.Collections.Generic.IList<DevExLoggingEvent> GridRows
        {
            // ToList builds a new list, so the caller gets a snapshot in storage order, and
            // changing it doesn't touch the grid.
            get { return m_LoggingEventsAll.ToList<DevExLoggingEvent>(); }
        }

        //Get the currently selected rows (CTRL-Click) and return a list of those as an IList<DevExLoggingEvent>
        public System.Collections.Generic.List<DevExLoggingEvent> GetSelectedGridRows()
        {
            // Uses the filtered list so that a selected row number indexes the same item the user
            // sees; numbers outside the list, such as negative ones, are skipped below.
            IList list = GetFilteredList(gridView1);

            // Get selected rows as the return list
            System.Collections.Generic.List<DevExLoggingEvent> logItems = new System.Collections.Generic.List<DevExLoggingEvent>();
            if (list != null)
            {
                foreach (int rowIndex in gridView1.GetSelectedRows())
                {
                    if (rowIndex > -1 && rowIndex < list.Count)
                    {
                        logItems.Add(list[rowIndex] as DevExLoggingEvent);
                    }
                }
            }
            
            return logItems;
        }

        /// <summary>
        /// Returns null for a null view. With a non-empty, enabled filter and a non-empty source,
        /// it copies the visible data rows 0 to DataRowCount-1 into a new list; otherwise it
        /// returns the data source list itself.
        /// </summary>
        private static IList GetFilteredList(ColumnView view)
        {
            if (view == null)
            {
                return null;
            }

            IList list = view.DataSource as IList;
            if (view.ActiveFilter != null &&
                view.ActiveFilterEnabled &&
                !"".Equals(view.ActiveFilter.Expression) &&
                list.Count > 0)
            {
                // use FilteredItemsCount rows:
                System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    items.Add(view.GetRow(i));
                }
                return items;
            }
            else
            {
                // use complete dataset
                return list;
            }
        }

        public event EventHandler<GridRowButtonClickEventArgs> MarkerTypeButtonClicked;
        /// <summary>
        /// Raised by ApplyFilterAllItems after the level filter is replaced.
        /// </summary>
        public event EventHandler ItemsChanged;


        //Raise the ItemsChanged event
        protected virtual void OnItemsChanged(EventArgs args)
        {
            // The null-conditional call skips raising the event when nothing is subscribed.
            ItemsChanged?.Invoke(this, args);
        }

        #region Template code

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The only store of events. It is bound as the grid's data source in the constructor, and
        /// being readonly it never needs to be bound again.
        /// </summary>
        private readonly BindingList<DevExLoggingEvent> m_LoggingEventsAll = new BindingList<DevExLoggingEvent>();
        /// <summary>
        /// The cap AddItem enforces by dropping the oldest event.
        /// </summary>
        private int m_LoggingEventsMaxCount = 1000000;

        #region InitializeComponent

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the image collections, SVG collections and behavior
            // manager created with it, so disposing it releases them as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevExGridControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.svgImageCollection2 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.49094F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.50905F));
            this.tableLayoutPanel1.Controls.Add(this.gridControl1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 41);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1990, 682);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(6);
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(0);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(1990, 682);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gridView1.DetailHeight = 646;
            this.gridView1.FixedLineWidth = 4;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridColumn1
            // 
            this.gridColumn1.MinWidth = 46;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 172;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imageCollection1;
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.SmallImages = this.imageCollection2;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // imageCollection2
            // 
            this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));
            // 
            // DevExGridControl
            // 
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DevExGridControl";
            this.Padding = new System.Windows.Forms.Padding(0, 41, 0, 0);
            this.Size = new System.Drawing.Size(1990, 723);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GridControl gridControl1;
        /// <summary>
        /// Public, so owning forms can change view options directly.
        /// </summary>
        public GridView gridView1;
        public GridColumn gridColumn1;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;
        private DevExpress.Utils.SvgImageCollection svgImageCollection2;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.Utils.ImageCollection imageCollection2;
        #endregion
        #endregion
    }
}
