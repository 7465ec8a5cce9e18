using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
    partial class FeatureEditorControl
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeatureEditorControl));
            this.m_featureTable = new DevExpress.XtraGrid.GridControl();
            this.m_featureView = new BandedGridViewEx();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_toolbar = new DevExpress.XtraBars.Bar();
            this.m_btnLock = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnSelFeatures = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnColumns = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnToggleMergeCell = new BarCheckItem();
            this.m_btnToogleGroupEqualFeature = new BarCheckItem();
            this.m_btnTemplates = new DevExpress.XtraBars.BarButtonItem();
            this.m_templateMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_btnSave2CurrentTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnManageTemplates = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnFilter = new DevExpress.XtraBars.BarButtonItem();
            this.m_filterMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCorrectVersion = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_btnNewPropertySet = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnSelPropertySet = new BarCheckItem();
            this.m_btnDeletePropertySet = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnAutoNumber = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnFillColumn = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnGotoLocation = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnSplitPropertySet = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnPaste = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnCopy = new DevExpress.XtraBars.BarButtonItem();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.m_gridContextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_featureTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_featureView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_templateMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridContextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // m_featureTable
            // 
            resources.ApplyResources(this.m_featureTable, "m_featureTable");
            this.m_featureTable.MainView = this.m_featureView;
            this.m_featureTable.MenuManager = this.m_barManager;
            this.m_featureTable.Name = "m_featureTable";
            this.m_featureTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_featureView});
            // 
            // m_featureView
            // 
            this.m_featureView.GridControl = this.m_featureTable;
            this.m_featureView.Name = "m_featureView";
            this.m_featureView.OptionsCustomization.CustomizationFormSearchBoxVisible = true;
            this.m_featureView.OptionsSelection.MultiSelect = true;
            this.m_featureView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.m_featureView.CellMerge += OnCellMerge;
            this.m_featureView.RowCellStyle += OnRowCellStyle;
            this.m_featureView.PopupMenuShowing += OnContextMenuShowing;
            this.m_featureView.ShowCustomizationForm += OnShowCustomizationForm;
            this.m_featureView.CustomColumnGroup += OnCustomColumnGroup;
            this.m_featureView.SelectionChanged += this.OnSelectionChanged;
            this.m_featureView.ShowingEditor += this.OnShowingEditor;
            this.m_featureView.ShownEditor += this.OnShownEditor;
            this.m_featureView.FocusedRowObjectChanged += this.OnFocusedRowObjectChanged;
            this.m_featureView.FocusedColumnChanged += this.OnFocusedColumnChanged;
            this.m_featureView.CustomRowFilter += this.OnRowFilter;
            this.m_featureView.SubstituteFilter += this.OnSubstituteFilter;
            ((DevExpress.XtraGrid.Views.Base.BaseView)(this.m_featureView)).ValidatingEditor += this.OnValidatingEditor;
            ((DevExpress.XtraGrid.Views.Base.ColumnView)(this.m_featureView)).InvalidValueException += this.OnInvalidValueException;
            // 
            // m_barManager
            // 
            this.m_barManager.AllowCustomization = false;
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolbar});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new BarItem[] {
            this.m_btnColumns,
            this.m_btnLock,
            this.m_btnSelFeatures,
            this.m_btnFilter,
            this.barButtonItem1,
            this.m_btnTemplates,
            this.m_btnSave2CurrentTemplate,
            this.m_btnManageTemplates,
            this.m_btnNewPropertySet,
            this.m_btnSelPropertySet,
            this.m_btnDeletePropertySet,
            this.m_btnAutoNumber,
            this.m_btnFillColumn,
            this.m_btnCorrectVersion,
            this.m_btnToogleGroupEqualFeature,
            this.m_btnToggleMergeCell,
            this.m_btnGotoLocation,
            this.m_btnSplitPropertySet,
            this.m_btnPaste,
            this.m_btnCopy});
            this.m_barManager.MaxItemId = 26;
            // 
            // m_toolbar
            // 
            this.m_toolbar.BarName = "Tools";
            this.m_toolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.m_toolbar.DockCol = 0;
            this.m_toolbar.DockRow = 0;
            this.m_toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnLock),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_btnSelFeatures, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnColumns),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnToggleMergeCell),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnToogleGroupEqualFeature),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_btnTemplates, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_btnFilter, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCorrectVersion, true)});
            this.m_toolbar.OptionsBar.AllowQuickCustomization = false;
            this.m_toolbar.OptionsBar.DrawDragBorder = false;
            this.m_toolbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_toolbar, "m_toolbar");
            // 
            // m_btnLock
            // 
            resources.ApplyResources(this.m_btnLock, "m_btnLock");
            this.m_btnLock.Id = 1;
            this.m_btnLock.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.unlocked;
            this.m_btnLock.Name = "m_btnLock";
            this.m_btnLock.ItemClick += this.OnLockSelection;
            // 
            // m_btnSelFeatures
            // 
            this.m_btnSelFeatures.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.m_btnSelFeatures, "m_btnSelFeatures");
            this.m_btnSelFeatures.Id = 2;
            this.m_btnSelFeatures.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSelFeatures.ImageOptions.Image")));
            this.m_btnSelFeatures.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("m_btnSelFeatures.ImageOptions.LargeImage")));
            this.m_btnSelFeatures.Name = "m_btnSelFeatures";
            this.m_btnSelFeatures.ItemClick += this.OnSelectFeature;
            // 
            // m_btnColumns
            // 
            resources.ApplyResources(this.m_btnColumns, "m_btnColumns");
            this.m_btnColumns.Id = 0;
            this.m_btnColumns.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("m_btnColumns.ImageOptions.Image")));
            this.m_btnColumns.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("m_btnColumns.ImageOptions.LargeImage")));
            this.m_btnColumns.Name = "m_btnColumns";
            this.m_btnColumns.ItemClick += this.OnColumnChooser;
            // 
            // m_btnToggleMergeCell
            // 
            resources.ApplyResources(this.m_btnToggleMergeCell, "m_btnToggleMergeCell");
            this.m_btnToggleMergeCell.Id = 21;
            this.m_btnToggleMergeCell.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.mergecenter_16x16;
            this.m_btnToggleMergeCell.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.mergecenter_32x32;
            this.m_btnToggleMergeCell.Name = "m_btnToggleMergeCell";
            this.m_btnToggleMergeCell.ItemClick += this.OnToggleMergeCell;
            // 
            // m_btnToogleGroupEqualFeature
            // 
            resources.ApplyResources(this.m_btnToogleGroupEqualFeature, "m_btnToogleGroupEqualFeature");
            this.m_btnToogleGroupEqualFeature.Id = 18;
            this.m_btnToogleGroupEqualFeature.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GroupFeatures;
            this.m_btnToogleGroupEqualFeature.Name = "m_btnToogleGroupEqualFeature";
            this.m_btnToogleGroupEqualFeature.ItemClick += this.OnToggleGroupEqualFeatures;
            // 
            // m_btnTemplates
            // 
            this.m_btnTemplates.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.m_btnTemplates, "m_btnTemplates");
            this.m_btnTemplates.DropDownControl = this.m_templateMenu;
            this.m_btnTemplates.Id = 6;
            this.m_btnTemplates.ImageOptions.SvgImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.inserttreeview;
            this.m_btnTemplates.Name = "m_btnTemplates";
            this.m_btnTemplates.ItemClick += this.OnSaveToTemplate;
            // 
            // m_templateMenu
            // 
            this.m_templateMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnSave2CurrentTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnManageTemplates)});
            this.m_templateMenu.Manager = this.m_barManager;
            this.m_templateMenu.Name = "m_templateMenu";
            this.m_templateMenu.BeforePopup += OnShowTemplateMenu;
            // 
            // m_btnSave2CurrentTemplate
            // 
            resources.ApplyResources(this.m_btnSave2CurrentTemplate, "m_btnSave2CurrentTemplate");
            this.m_btnSave2CurrentTemplate.Id = 9;
            this.m_btnSave2CurrentTemplate.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.savepagesetup_16x16;
            this.m_btnSave2CurrentTemplate.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.savepagesetup_32x32;
            this.m_btnSave2CurrentTemplate.Name = "m_btnSave2CurrentTemplate";
            this.m_btnSave2CurrentTemplate.ItemClick += this.OnSaveToCurrentTemplate;
            // 
            // m_btnManageTemplates
            // 
            resources.ApplyResources(this.m_btnManageTemplates, "m_btnManageTemplates");
            this.m_btnManageTemplates.Id = 11;
            this.m_btnManageTemplates.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.namemanager_16x16;
            this.m_btnManageTemplates.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.namemanager_32x32;
            this.m_btnManageTemplates.Name = "m_btnManageTemplates";
            this.m_btnManageTemplates.ItemClick += this.OnManageTemplates;
            // 
            // m_btnFilter
            // 
            this.m_btnFilter.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.m_btnFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.m_btnFilter, "m_btnFilter");
            this.m_btnFilter.DropDownControl = this.m_filterMenu;
            this.m_btnFilter.Id = 3;
            this.m_btnFilter.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.filter_16x16;
            this.m_btnFilter.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.filter_32x32;
            this.m_btnFilter.Name = "m_btnFilter";
            this.m_btnFilter.ItemClick += this.OnFilter;
            // 
            // m_filterMenu
            // 
            this.m_filterMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1) });
            this.m_filterMenu.Manager = this.m_barManager;
            this.m_filterMenu.Name = "m_filterMenu";
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 4;
            this.barButtonItem1.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.clearfilter_16x16;
            this.barButtonItem1.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.clearfilter_32x32;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += this.OnClearFilter;
            // 
            // m_btnCorrectVersion
            // 
            resources.ApplyResources(this.m_btnCorrectVersion, "m_btnCorrectVersion");
            this.m_btnCorrectVersion.Id = 17;
            this.m_btnCorrectVersion.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.VersionEdit_16;
            this.m_btnCorrectVersion.Name = "m_btnCorrectVersion";
            this.m_btnCorrectVersion.ItemClick += this.OnCorrectVersion;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.m_barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.m_barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.m_barManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.m_barManager;
            // 
            // m_btnNewPropertySet
            // 
            resources.ApplyResources(this.m_btnNewPropertySet, "m_btnNewPropertySet");
            this.m_btnNewPropertySet.Id = 12;
            this.m_btnNewPropertySet.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.insertrows_16x16;
            this.m_btnNewPropertySet.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.insertrows_32x32;
            this.m_btnNewPropertySet.Name = "m_btnNewPropertySet";
            this.m_btnNewPropertySet.ItemClick += this.OnNewPropertySet;
            // 
            // m_btnSelPropertySet
            // 
            resources.ApplyResources(this.m_btnSelPropertySet, "m_btnSelPropertySet");
            this.m_btnSelPropertySet.Id = 13;
            this.m_btnSelPropertySet.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.selectall2_16x16;
            this.m_btnSelPropertySet.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.selectall2_32x32;
            this.m_btnSelPropertySet.Name = "m_btnSelPropertySet";
            this.m_btnSelPropertySet.ItemClick += this.OnSelectPropertySet;
            // 
            // m_btnDeletePropertySet
            // 
            resources.ApplyResources(this.m_btnDeletePropertySet, "m_btnDeletePropertySet");
            this.m_btnDeletePropertySet.Id = 14;
            this.m_btnDeletePropertySet.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.deletetablerows_16x16;
            this.m_btnDeletePropertySet.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.deletetablerows_32x32;
            this.m_btnDeletePropertySet.Name = "m_btnDeletePropertySet";
            this.m_btnDeletePropertySet.ItemClick += this.OnDeletePropertySet;
            // 
            // m_btnAutoNumber
            // 
            resources.ApplyResources(this.m_btnAutoNumber, "m_btnAutoNumber");
            this.m_btnAutoNumber.Id = 15;
            this.m_btnAutoNumber.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AutoNumber_16;
            this.m_btnAutoNumber.Name = "m_btnAutoNumber";
            this.m_btnAutoNumber.ItemClick += this.OnAutoNumber;
            // 
            // m_btnFillColumn
            // 
            resources.ApplyResources(this.m_btnFillColumn, "m_btnFillColumn");
            this.m_btnFillColumn.Id = 16;
            this.m_btnFillColumn.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.pictureshapefillcolor_16x16;
            this.m_btnFillColumn.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.pictureshapefillcolor_32x32;
            this.m_btnFillColumn.Name = "m_btnFillColumn";
            this.m_btnFillColumn.ItemClick += this.OnFillColumn;
            // 
            // m_btnGotoLocation
            // 
            resources.ApplyResources(this.m_btnGotoLocation, "m_btnGotoLocation");
            this.m_btnGotoLocation.Id = 22;
            this.m_btnGotoLocation.Name = "m_btnGotoLocation";
            this.m_btnGotoLocation.ItemClick += this.OnGotoLocations;
            // 
            // m_btnSplitPropertySet
            // 
            resources.ApplyResources(this.m_btnSplitPropertySet, "m_btnSplitPropertySet");
            this.m_btnSplitPropertySet.Id = 23;
            this.m_btnSplitPropertySet.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.splitappointment_16x16;
            this.m_btnSplitPropertySet.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.splitappointment_32x32;
            this.m_btnSplitPropertySet.Name = "m_btnSplitPropertySet";
            this.m_btnSplitPropertySet.ItemClick += this.OnSplitPropertySet;
            // 
            // m_btnPaste
            // 
            resources.ApplyResources(this.m_btnPaste, "m_btnPaste");
            this.m_btnPaste.Id = 24;
            this.m_btnPaste.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.pastespecial_16x16;
            this.m_btnPaste.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.pastespecial_32x32;
            this.m_btnPaste.Name = "m_btnPaste";
            this.m_btnPaste.ItemClick += this.OnPatse;
            // 
            // m_btnCopy
            // 
            resources.ApplyResources(this.m_btnCopy, "m_btnCopy");
            this.m_btnCopy.Id = 25;
            this.m_btnCopy.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.copy_16x16;
            this.m_btnCopy.ImageOptions.LargeImage = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.copy_32x32;
            this.m_btnCopy.Name = "m_btnCopy";
            this.m_btnCopy.ItemClick += this.OnCopy;
            // 
            // m_gridContextMenu
            // 
            this.m_gridContextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnGotoLocation),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnNewPropertySet),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnSelPropertySet),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnSplitPropertySet),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnDeletePropertySet),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnFillColumn),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnCopy)});
            this.m_gridContextMenu.Manager = this.m_barManager;
            this.m_gridContextMenu.Name = "m_gridContextMenu";

            // 
            // FeatureEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_featureTable);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FeatureEditorControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_featureTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_featureView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_templateMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_filterMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridContextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraGrid.GridControl m_featureTable;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView m_featureView;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar m_toolbar;
        private DevExpress.XtraBars.BarButtonItem m_btnLock;
        private DevExpress.XtraBars.BarButtonItem m_btnColumns;
        private DevExpress.XtraBars.BarButtonItem m_btnSelFeatures;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem m_btnFilter;
        private DevExpress.XtraBars.PopupMenu m_filterMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        private DevExpress.XtraBars.BarButtonItem m_btnTemplates;
        private DevExpress.XtraBars.PopupMenu m_templateMenu;
        private DevExpress.XtraBars.BarButtonItem m_btnSave2CurrentTemplate;
        private DevExpress.XtraBars.BarButtonItem m_btnManageTemplates;
        private DevExpress.XtraBars.PopupMenu m_gridContextMenu;
        private BarButtonItem m_btnNewPropertySet;
        private BarCheckItem m_btnSelPropertySet;
        private BarButtonItem m_btnDeletePropertySet;
        private BarButtonItem m_btnAutoNumber;
        private BarButtonItem m_btnFillColumn;
        private BarButtonItem m_btnCorrectVersion;
        private BarCheckItem m_btnToggleMergeCell;
        private BarButtonItem m_btnGotoLocation;
        private BarButtonItem m_btnSplitPropertySet;
        private BarButtonItem m_btnPaste;
        private BarButtonItem m_btnCopy;
    }
}
