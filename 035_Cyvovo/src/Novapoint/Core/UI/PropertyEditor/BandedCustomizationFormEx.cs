/*
 * Replaces parts of a DevExpress banded grid: its customization form, its drag-and-drop handling
 * and its editing of merged cells. BandedGridViewEx creates BandedCustomizationFormEx and
 * BandedGridHandlerEx, and that handler supplies BandedGridDragManagerEx. The form uses reflection
 * to write replacement controls into private fields of its base class, so the base logic works
 * with a band list, a column list filtered by band and an extra feature-type page. The drag
 * manager lets a column whose owner band is hidden be dropped beside a target band; that band is
 * then made visible and moved to the left or right of the target. Merged cells are edited through
 * one editor that spans every merged row, and posting writes the value to each of those rows.
 */
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Layout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Customization;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.Handler;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor
{
    public class BandedCustomizationFormEx : BandedCustomizationForm
    {

        /// <summary>
        /// Private members of the base class, looked up once in the static constructor;
        /// CreateListBox and CreateColumnListWithFilter write their own controls into them so the
        /// base class works with these replacements.
        /// </summary>
        static FieldInfo _columnsInfo;

        static FieldInfo _bandsInfo;

        static FieldInfo tabControlInfo;

        static FieldInfo columnsPageInfo;

        static FieldInfo bandsPageInfo;

        static FieldInfo searchBoxInfo;

        /// <summary>
        /// Non-public BaseView property, read so the new tab control takes the grid view's look and
        /// feel.
        /// </summary>
        static PropertyInfo ElementsLookAndFeelInfo;

        /// <summary>
        /// Lists the view's bands with check boxes; the checked bands decide which columns appear
        /// in the column list.
        /// </summary>
        CheckedComboBoxEdit m_columnFilter;

        /// <summary>
        /// Third tab page, holding m_propertsetFType; OnTabSelectedPageChanged compares the
        /// selected page against it.
        /// </summary>
        XtraTabPage m_propertsetFTypePage;



        ExtendedFeatureControl m_propertsetFType;

        /// <summary>
        /// The base classes must have these exact member names: GetField and GetProperty return
        /// null when a member is missing, and the later SetValue or GetValue calls then throw.
        /// </summary>
        static BandedCustomizationFormEx()
        {
            _columnsInfo = typeof(BandedCustomizationForm).GetField("_columns", BindingFlags.Instance | BindingFlags.NonPublic);
            _bandsInfo = typeof(BandedCustomizationForm).GetField("_bands", BindingFlags.Instance | BindingFlags.NonPublic);
            tabControlInfo = typeof(BandedCustomizationForm).GetField("tabControl", BindingFlags.Instance | BindingFlags.NonPublic);
            columnsPageInfo = typeof(BandedCustomizationForm).GetField("columnsPage", BindingFlags.Instance | BindingFlags.NonPublic);
            bandsPageInfo = typeof(BandedCustomizationForm).GetField("bandsPage", BindingFlags.Instance | BindingFlags.NonPublic);
            searchBoxInfo = typeof(BandedCustomizationForm).GetField("searchBox", BindingFlags.Instance | BindingFlags.NonPublic);
            ElementsLookAndFeelInfo = typeof(BaseView).GetProperty("ElementsLookAndFeel", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public BandedCustomizationFormEx(BandedGridView view) : base(view)
        {
            
        }

        /// <summary>
        /// Forwards to the control on the feature-type page, so it can be used only after
        /// CreateListBox has created that control.
        /// </summary>
        public FeatureEditorControl FeatureControl {
            get { return m_propertsetFType.FeatureControl; }
            set { m_propertsetFType.FeatureControl = value; }
        }

        /// <summary>
        /// Replaces the base layout with a tab control that has three pages in this order: property
        /// sets (bands), properties (columns with band filter) and property set feature type. The
        /// new tab control is stored in the base field before any pages are added through
        /// TabControl.
        /// </summary>
        protected override void CreateListBox()
        {
            XtraTabControl newTabControl = new XtraTabControl();
            tabControlInfo.SetValue(this, newTabControl);
            newTabControl.LookAndFeel.Assign((UserLookAndFeel)ElementsLookAndFeelInfo.GetValue(View));
            newTabControl.Dock = DockStyle.Fill;
            XtraTabPage bandPage = TabControl.TabPages.Add(Resources.PropertySets);
            bandsPageInfo.SetValue(this, bandPage);
            XtraTabPage columnPage = TabControl.TabPages.Add(Resources.Properties);
            columnsPageInfo.SetValue(this, columnPage);
            BandCustomizationListBoxEx bands = new BandCustomizationListBoxEx(this);
            _bandsInfo.SetValue(this, bands);
            // Populate fills the band list right away; the column list is filled the same way
            // inside CreateColumnListWithFilter.
            bands.BorderStyle = BorderStyles.NoBorder;
            ((CustomizationListBoxBase)bands).Populate();

            m_propertsetFTypePage = newTabControl.TabPages.Add(Resources.PropertySetFeatureType);

            m_propertsetFTypePage.ImageOptions.Image = Resources.documentmap_16x16;
            m_propertsetFType = new ExtendedFeatureControl();
            m_propertsetFType.Dock = DockStyle.Fill;
            m_propertsetFTypePage.Controls.Add(m_propertsetFType);
            columnPage.Controls.Add(CreateColumnListWithFilter());
            bandPage.Controls.Add(Bands);
            // The band list starts as the active list; selecting the feature page at the end of
            // this method goes through OnTabSelectedPageChanged, which clears it again.
            SetActiveListBox(Bands);
            // The base page fields are cleared once the lists are in place on their pages.
            bandsPageInfo.SetValue(this, null);
            columnsPageInfo.SetValue(this, null);
            // Tab headers are hidden, so the visible page is set through SelectedTabPage rather
            // than by clicking a header.
            TabControl.ShowTabHeader = DefaultBoolean.False;
            TabControl.Size = new Size(200, 200);
            TabControl.SelectedPageChanged += OnTabSelectedPageChanged;
            Padding = new System.Windows.Forms.Padding(6);
            Controls.Add(TabControl);
            newTabControl.SelectedTabPage = m_propertsetFTypePage;

        }
        /// <summary>
        /// The feature-type page has no customization list box, so no list is made active for it;
        /// the other two pages keep the base behaviour.
        /// </summary>
        protected override void OnTabSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (m_propertsetFTypePage == e.Page)
            {
                SetActiveListBox(null);
            }
            else
            {
                base.OnTabSelectedPageChanged(sender, e);
            }
           
        }

        /// <summary>
        /// Builds a two-row layout: a fixed 25-pixel row at the top holds the band filter, and the
        /// column list fills the rest.
        /// </summary>
        protected Control CreateColumnListWithFilter()
        {
            var panel = new TablePanel()
            {
                Dock = DockStyle.Fill,
            };

            panel.Columns.Add(new TablePanelColumn());
            panel.Rows.AddRange(new TablePanelRow[] {
                new TablePanelRow(TablePanelEntityStyle.Absolute, 25),
                new TablePanelRow(TablePanelEntityStyle.Relative, 1)
            });

            m_columnFilter = new CheckedComboBoxEdit();
            // With EditValueType set to List, EditValue is a List<object> of the checked band
            // objects; both OnFilterColumnByBand and PopulateColumnFilter cast it to that type.
            m_columnFilter.Properties.EditValueType = EditValueTypeCollection.List;
            m_columnFilter.Properties.DropDownRows = 7;
            // The column list is rebuilt when the filter drop-down closes, not on every check
            // change.
            m_columnFilter.Closed += OnFilterColumnByBand;
            PopulateColumnFilter();


            var newListbox = new ColumnCustomizationListBoxEx(this);
            // Stored in the base _columns field; OnFilterColumnByBand casts Columns back to this
            // type.
            _columnsInfo.SetValue(this, newListbox);
            newListbox.BorderStyle = BorderStyles.NoBorder;
            ((CustomizationListBoxBase)newListbox).Populate();

            panel.Controls.AddRange(new Control[] { m_columnFilter, newListbox });
            panel.SetCell(m_columnFilter, 0, 0);
            panel.SetCell(newListbox, 1, 0);
            return panel;
        }

        protected override void SetDefaultFormSize()
        {
            this.ClientSize = new Size(400,300);
            
        }

        /// <summary>
        /// Rebuilds the column list from the bands checked in the filter. For each band in checked
        /// order it adds the columns that can be shown in the customization form; for example, with
        /// bands A (a1, a2) and B (b1) checked and a2 not showable, the list becomes a1, b1.
        /// Closing with Cancel leaves the list as it is.
        /// </summary>
        private void OnFilterColumnByBand(object sender, ClosedEventArgs e)
        {
            if (e.CloseMode != PopupCloseMode.Cancel)
            {
                ColumnCustomizationListBoxEx columnListBox = (ColumnCustomizationListBoxEx)Columns;
                try
                {
                    // BeginUpdate is paired with EndUpdate in finally, so updating of the list
                    // resumes even if a step in between throws.
                    columnListBox.Items.BeginUpdate();
                    columnListBox.Items.Clear();

                    var newItems = new ArrayList();



                    var topIndex = columnListBox.TopIndex;
                    var selectedBands = (List<object>)m_columnFilter.EditValue;
                    // A null EditValue (nothing checked) leaves the list empty after the Clear
                    // above.
                    if (selectedBands != null)
                    {
                        foreach(GridBand band in selectedBands)
                        {
                            foreach (GridColumn column in band.Columns)
                            {
                                if (column.CanShowInCustomizationForm)
                                    newItems.Add(column);
                            }
                        }

                        columnListBox.AddFilteredItems(newItems);
                    }
                    

                    // The saved scroll position is reapplied only when it is not -1.
                    if (topIndex > -1)
                    {
                        columnListBox.TopIndex = topIndex;
                    }
                }
                finally
                {
                    columnListBox.Items.EndUpdate();
                }
            }
        }

        /// <summary>
        /// The first time it runs, every band in View.Bands is added checked. Later runs rebuild
        /// the items and keep a band checked only if that same band object was checked before.
        /// Example: with only A checked and bands now A, B, C, A stays checked and B and C are
        /// unchecked; a band that was removed disappears from the filter.
        /// </summary>
        protected void PopulateColumnFilter()
        {
            try { 
                m_columnFilter.Properties.BeginUpdate();
                var bands = this.View.Bands;
            
                if (m_columnFilter.Properties.Items.Count == 0)
                {
                    foreach (var band in bands)
                    {
                        m_columnFilter.Properties.Items.Add(band, true);
                    }
                }
                else
                {
                    var oldSet = (List<object>)m_columnFilter.EditValue;
                    // A null EditValue counts as an empty set, so every band is added unchecked.
                    var hash = new HashSet<object>(oldSet ?? new List<object>());
                    m_columnFilter.Properties.Items.Clear(); ;
                    foreach(var band in bands)
                    m_columnFilter.Properties.Items.Add(band, hash.Contains(band));
                }
            }
            finally
            {
                m_columnFilter.Properties.EndUpdate();
                
            }
        }

        /// <summary>
        /// Refreshes everything in order: the base lists first, then the filter's look and feel,
        /// the band items, and the column list. The column list is rebuilt with a Normal close mode
        /// so the Cancel check does not skip it. The feature template is reloaded last.
        /// </summary>
        public override void UpdateListBox()
        {
            base.UpdateListBox();
            m_columnFilter.LookAndFeel.Assign(Columns.LookAndFeel);
            PopulateColumnFilter();
            OnFilterColumnByBand(m_columnFilter, new ClosedEventArgs(PopupCloseMode.Normal));
            m_propertsetFType.LoadTemplate();
        }
    }

    /// <summary>
    /// Exposes setters for the protected index and destination collection of a band drop position.
    /// </summary>
    class BandPositionInfoEx : BandPositionInfo
    {
        public void SetIndex(int newIndex)
        {
            base.fIndex = newIndex;
        }

        public void SetDestinationCollectionCore(GridBandCollection newValue)
        {
            fDestinationCollection = newValue;
        }
    }

    /// <summary>
    /// Column drop position with setters for protected fields, plus a flag that says on which side
    /// of the target band a hidden owner band should be placed.
    /// </summary>
    class BandedColumnPositionInfoEx : BandedColumnPositionInfo
    {
        public void SetIndex(int newIndex)
        {
            fIndex = newIndex;
        }
        public void SetBandCore(GridBand newValue)
        {
            fBand = newValue;
        }

        /// <summary>
        /// Also compares the side flag, so moving across the middle of the same band counts as a
        /// new drop position. This cast assumes that pi is also a BandedColumnPositionInfoEx
        /// whenever the base comparison succeeds.
        /// </summary>
        public override bool IsEquals(PositionInfo pi)
        {
            if (base.IsEquals(pi))
                return NewBandOnLeftOfSelectedBand == ((BandedColumnPositionInfoEx)pi).NewBandOnLeftOfSelectedBand;
            return false;
        }

        /// <summary>
        /// Defaults to left, which is the side used when CalcColumnDrag does not set the flag.
        /// </summary>
        public bool NewBandOnLeftOfSelectedBand = true;
    }

    public class BandedGridDragManagerEx : BandedGridDragManager
    {
        /// <summary>
        /// When set, EndDragColumnCore gives this band the dropped column's visibility and
        /// CancelDrag hides it; both then reset it to null.
        /// </summary>
        private GridBand m_temporaryDraggingBand = null;

        /// <summary>
        /// ColumnView methods reached through reflection. EndDragColumnCore uses them to hold back
        /// position-changed notifications while a column or band moves, then raises one
        /// notification for the column.
        /// </summary>
        static MethodInfo m_LockRaiseColumnPositionChangedInfo;

        static MethodInfo m_UnlockRaiseColumnPositionChangedInfo;

        static MethodInfo m_RaiseColumnPositionChangedInfo;

        static BandedGridDragManagerEx()
        {
            var columnViewType = typeof(ColumnView);

            m_LockRaiseColumnPositionChangedInfo = columnViewType.GetMethod("LockRaiseColumnPositionChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            m_UnlockRaiseColumnPositionChangedInfo = columnViewType.GetMethod("UnlockRaiseColumnPositionChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            m_RaiseColumnPositionChangedInfo = columnViewType.GetMethod("RaiseColumnPositionChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        }

        public BandedGridDragManagerEx(BandedGridView view) : base(view)
        {
            
        }

        protected override BandPositionInfo CreateBandPositionInfo()
        {
            return new BandPositionInfoEx();
        }

        protected override ColumnPositionInfo CreateColumnPositionInfo() {
            return new BandedColumnPositionInfoEx();
        }

        /// <summary>
        /// Works out where a dragged column would land and encodes special outcomes in the index:
        /// -101 means a drop on the customization form, -100 means a drop far below the columns or
        /// outside the control, and -1 means ungroup and show. EndDragColumnCore treats every index
        /// at or below -100 as hide. posInfo and invalid are separate objects, so the early returns
        /// give either an unchanged position or the fallback.
        /// </summary>
        protected override PositionInfo CalcColumnDrag(GridHitInfo hit, GridColumn column)
        {
            if (hit.InGroupPanel) {
                return CalcInGroupPanel(hit.HitPoint, column);
            }

            BandedColumnPositionInfoEx posInfo = CreateColumnPositionInfo() as BandedColumnPositionInfoEx;
            BandedColumnPositionInfoEx invalid = CreateColumnPositionInfo() as BandedColumnPositionInfoEx;
            if (!View.GridControl.Visible) return invalid;
            BandedGridColumn bcolumn = column as BandedGridColumn;
            if (bcolumn == null || bcolumn.View != View)
                return posInfo;
            if (hit.HitTest == GridHitTest.CustomizationForm)
            {
                posInfo.SetBandCore(bcolumn.OwnerBand);
                posInfo.SetIndex(-101);
                posInfo.Valid = bcolumn.OptionsColumn.AllowShowHide;
                return posInfo;
            }
            // Example: with the column panel bottom at 40, a pointer at Y 95 is more than 50
            // pixels below it (95 > 90), so the column would be hidden.
            if (hit.HitPoint.Y > ViewInfo.ViewRects.ColumnPanel.Bottom + 50 || IsPointOutsideControl(hit.HitPoint))
            {
                posInfo.SetIndex(-100);
                posInfo.Valid = bcolumn.OptionsColumn.AllowShowHide && View.OptionsCustomization.AllowQuickHideColumns;
                return posInfo;
            }
            
            // A grouped column gets a valid fallback of -1. Every later return of invalid then
            // ungroups the column and shows it instead of rejecting the drop.
            if (column.GroupIndex >= 0)
            {
                invalid.SetIndex(-1);
                invalid.Valid = true;
            }
            
            GridBand band = null;
            BandedGridHitInfo bHitInfo = hit as BandedGridHitInfo;
            GridBandInfoArgs barg = null;
            if (hit.HitPoint.Y < ViewInfo.ViewRects.BandPanel.Top && View.OptionsView.ShowBands) {
                return posInfo;
            }
        
          
            barg = ViewInfo.CalcBandHitInfo(hit.HitPoint);
            if (barg != null)
            {
                band = barg.Band;
            }
            // Only leaf bands accept columns; a band that has children, or no band under the
            // pointer, gives the unchanged posInfo.
            if (band == null || band.HasChildren) return posInfo;
            // Spans the target band's width over the column panel height; an empty band uses it as
            // the drop indicator.
            Rectangle labelRect = new Rectangle(barg.Bounds.Left, ViewInfo.ViewRects.ColumnPanel.Top, barg.Bounds.Width, ViewInfo.ViewRects.ColumnPanel.Height);

            if (barg.HasColumns && barg.Columns.Count > 0)
            {

                // The base helper finds the slot among the band's columns, and
                // UpdateBandedColumnPositionInfo turns that slot into a banded position for the
                // target band.
                GridDragManager.ColumnDropInfo info = CalcColumnInfoCore(barg.Columns, bHitInfo, labelRect);
                if (info.PositionInfo.Valid)
                {
                    posInfo = UpdateBandedColumnPositionInfo(bcolumn, info, barg.Band) as BandedColumnPositionInfoEx;

                    if (!CheckColumnOptions(column, posInfo))
                    {
                        // When the column options reject the drop but the column's own band is
                        // hidden, the drop places that band beside the target instead. Example:
                        // target at X 100 with width 80 and pointer at X 130 gives 30 < 40, which
                        // is left, and the indicator covers the whole band; at X 150 it is right,
                        // shown as a 1-pixel line at X 180.
                        if (!bcolumn.OwnerBand.Visible)
                        {
                            posInfo.NewBandOnLeftOfSelectedBand = hit.HitPoint.X - barg.Bounds.X < barg.Bounds.Width / 2;
                            if (posInfo.NewBandOnLeftOfSelectedBand)
                                posInfo.Bounds = new Rectangle(barg.Bounds.X, ViewInfo.ViewRects.ColumnPanel.Y, barg.Bounds.Width, ViewInfo.ViewRects.ColumnPanel.Height);
                            else
                                posInfo.Bounds = new Rectangle(barg.Bounds.Right, ViewInfo.ViewRects.ColumnPanel.Y, 1, ViewInfo.ViewRects.ColumnPanel.Height);

                            return posInfo;
                        }
                        return invalid;
                    }
                }
                return posInfo;
        
            }
            // An empty leaf band takes the column at index 0, with the whole column area of the
            // band as the indicator.
            posInfo.SetBandCore(band);
            posInfo.SetIndex(0);
            posInfo.Bounds = labelRect;
            posInfo.Valid = true;

            if (!CheckColumnOptions(column, posInfo))
            {
                return invalid;
            }
            return posInfo;
  
        }

        /// <summary>
        /// Carries out the drop worked out by CalcColumnDrag: group-panel drops go to the base
        /// class, hide positions hide the column, and -1 ungroups and shows it. Otherwise the
        /// column moves within its own band, or its hidden owner band is shown and moved next to
        /// the target band.
        /// </summary>
        protected override void EndDragColumnCore(GridColumn col)
        {
            BandedGridColumn bcolumn = col as BandedGridColumn;
            BandedColumnPositionInfo posInfo = LastPosition as BandedColumnPositionInfo;
            if (posInfo != null && col != null && posInfo.Valid)
            {
                if (posInfo.InGroupPanel)
                {
                    base.EndDragColumnCore(col);
                }
                else if (posInfo.Index <= -100)
                {
                    col.UnGroup();
                    col.Visible = false;
                }
                else if (posInfo.Index == -1)
                {
                    col.UnGroup();
                    col.Visible = true;
                }
                else if (bcolumn != null)
                {
                    col.View.BeginUpdate();
                    // Notifications are locked inside BeginUpdate so the moves below do not each
                    // report a position change.
                    m_LockRaiseColumnPositionChangedInfo.Invoke(col.View, null);
                    try
                    {
                        bcolumn.Visible = true;
                        // A column dragged out of the group panel stops grouping when it is placed
                        // among the columns.
                        if (col.GroupIndex > -1 && DragStartHitInfo.InGroupColumn) col.GroupIndex = -1;
                        if (bcolumn.OwnerBand == posInfo.Band)
                        {
                            posInfo.Band.Columns.MoveTo(posInfo.Index, bcolumn);
                        }
                        else
                        {
                            // Example: a target band at VisibleIndex 2 gives index 2 for a drop on
                            // the left and 3 for a drop on the right; the column's whole owner
                            // band moves, not the column alone.
                            var idx = ((BandedColumnPositionInfoEx)posInfo).NewBandOnLeftOfSelectedBand ? posInfo.Band.VisibleIndex : posInfo.Band.VisibleIndex + 1;
                            bcolumn.OwnerBand.Visible = true;
                            View.Bands.MoveTo(idx, bcolumn.OwnerBand);
                        }
                    }
                    finally
                    {
                        col.View.EndUpdate();
                        // The unlock comes before the explicit raise, so a single notification for
                        // col is sent once the lock is released.
                        m_UnlockRaiseColumnPositionChangedInfo.Invoke(col.View, null);
                        m_RaiseColumnPositionChangedInfo.Invoke(col.View, new object[] { col });
                    }
                }
            }
            if (m_temporaryDraggingBand != null)
            {
                m_temporaryDraggingBand.Visible = col.Visible;
                m_temporaryDraggingBand = null;
            }
        }

        public override void CancelDrag()
        {
            if (m_temporaryDraggingBand != null)
            {
                m_temporaryDraggingBand.Visible = false;
                m_temporaryDraggingBand = null;
            }
            base.CancelDrag();
        }

        /// <summary>
        /// After the base class moves or hides the band, every column in it takes the band's
        /// visibility; hiding a band by dragging it also hides its columns.
        /// </summary>
        protected override void EndDragBandCore(GridBand band)
        {
            base.EndDragBandCore(band);
            View.BeginUpdate();
            try
            {
                foreach (GridColumn column in band.Columns)
                    column.Visible = band.Visible;
            }
            finally
            {
                View.EndUpdate();
            }
        }
    }

    public class BandedGridHandlerEx : BandedGridHandler
    {
        public BandedGridHandlerEx(BandedGridView gridView) : base(gridView)
        {
            
        }

        /// <summary>
        /// This is how the extended drag manager gets attached to the view.
        /// </summary>
        protected override GridDragManager CreateDragManager()
        {
            return new BandedGridDragManagerEx(View);
        }
    }

    public class BandedGridViewEx : BandedGridView
    {
        /// <summary>
        /// Cells that are not merged use the base editor; merged cells use a single editor that
        /// covers the whole merged area.
        /// </summary>
        protected override void ActivateEditor(GridCellInfo cell)
        {
            if(cell.MergedCell == null)
            {
                base.ActivateEditor(cell);
                return;
            }

            ActivateMergedCellEditor(cell);

        }

        /// <summary>
        /// Always edits the first cell of the merged group, and that cell becomes fEditingCell,
        /// which PostEditor reads. Appearance is combined from the editor, row and cell appearances
        /// in that order. When a different editor is requested than the cell's own and it has a
        /// default alignment, that alignment overrides the horizontal alignment. The row is
        /// invalidated so it is repainted.
        /// </summary>
        void ActivateMergedCellEditor(GridCellInfo cell)
        {
            if (cell == null) return;
            cell = cell.MergedCell.MergedCells[0];
            this.fEditingCell = cell;
            Rectangle updatedBounds = this.GetMergedEditorBounds(cell);
            // Empty bounds mean the cell is scrolled out or clipped to nothing, so no editor is
            // shown.
            if (updatedBounds.IsEmpty)
                return;
            RepositoryItem ri = this.RequestCellEditor(cell);
            ViewInfo.UpdateCellAppearance(cell);
            ViewInfo.RequestCellEditViewInfo(cell);
            var appearance = new AppearanceObject();
            AppearanceHelper.Combine(appearance, new AppearanceObject[] { GetEditorAppearance(), ViewInfo.PaintAppearance.Row, cell.Appearance });
            if (ri != cell.Editor && ri.DefaultAlignment != HorzAlignment.Default)
            {
                appearance.TextOptions.HAlignment = ri.DefaultAlignment;
            }
            UpdateEditor(ri, new UpdateEditorInfoArgs(GetColumnReadOnly(cell.ColumnInfo.Column), updatedBounds, appearance, cell.CellValue, ElementsLookAndFeel, cell.ViewInfo.ErrorIconText, cell.ViewInfo.ErrorIcon));
            ViewInfo.UpdateCellAppearance(cell);
            if (cell != null)
                InvalidateRow(cell.RowHandle);

        }

        /// <summary>
        /// Clips the first cell's value rectangle to the right and bottom edges of the rows area
        /// and returns Empty if nothing is left. It then adds the height of each further merged
        /// cell. Example: a first cell 20 high followed by two merged cells 20 high gives 60.
        /// </summary>
        private Rectangle GetMergedEditorBounds(GridCellInfo cell)
        {
            Rectangle cellValueRect = cell.CellValueRect;
            Rectangle updatedBounds = ViewInfo.UpdateFixedRange(cellValueRect, cell.ColumnInfo);

            if (updatedBounds.Right > ViewInfo.ViewRects.Rows.Right)
            {
                updatedBounds.Width = ViewInfo.ViewRects.Rows.Right - updatedBounds.Left;
            }

            if (updatedBounds.Bottom > ViewInfo.ViewRects.Rows.Bottom)
            {
                updatedBounds.Height = ViewInfo.ViewRects.Rows.Bottom - updatedBounds.Top;
            }

            if (updatedBounds.Width < 1 || updatedBounds.Height < 1)
                return Rectangle.Empty;

            for (var i = 1; i < cell.MergedCell.MergedCells.Count; ++i)
                updatedBounds.Height += cell.MergedCell.MergedCells[i].Bounds.Height;

            return updatedBounds;
        }

        /// <summary>
        /// For a merged cell, converts the edited value once and writes it to consecutive row
        /// handles starting at the editing row; example: three merged cells at handle 4 write rows
        /// 4, 5 and 6. The base post then runs as usual.
        /// </summary>
        protected override bool PostEditor(bool causeValidation)
        {
            if (IsEditing)
            {
                if(fEditingCell.MergedCell != null)
                {
                    // ExtractEditingValue converts the editor value once for the column, so every
                    // merged row gets the same value.
                    var newValue = ExtractEditingValue(fEditingCell.ColumnInfo.Column, EditingValue);
                    for (int i = 0; i < fEditingCell.MergedCell.MergedCells.Count; ++i)
                        SetRowCellValue(fEditingCell.RowHandle + i, fEditingCell.Column, newValue);
                }
            }
            return base.PostEditor(causeValidation);

        }

        /// <summary>
        /// Gives the view the extended customization form with the band filter and the feature-type
        /// page.
        /// </summary>
        protected override DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm CreateCustomizationForm()
        {
            return new BandedCustomizationFormEx(this);
        }

        /// <summary>
        /// Installs the handler that supplies BandedGridDragManagerEx.
        /// </summary>
        protected override BaseViewHandler CreateHandler()
        {
            return new BandedGridHandlerEx(this);
        }
    }

    public static class DevExUtil
    {
        /// <summary>
        /// Calls visitor with each row object and an int; when visitor returns false the walk
        /// stops.
        /// </summary>
        public static void TraverseRow(this GridView view, Func<object, int, bool> visitor, bool onlySelectedIfHave)
        {
            // With more than one selected row, only the selected rows are visited, and the int is
            // the position within the selection rather than a row handle. One selected row or none
            // falls through to all rows.
            if (onlySelectedIfHave)
            {
                var selectedRows = view.GetSelectedRows();
                if (selectedRows.Length > 1)
                {
                    for (int i = 0; i < selectedRows.Length; ++i)
                    {
                        if (!visitor.Invoke(view.GetRow(selectedRows[i]), i))
                            return;
                    }
                    return;
                }

            }

            // Without grouping, the visited handles run from 0 to RowCount-1, and the int is the
            // row handle.
            if (view.GroupCount == 0)
            {
                for (int handle = 0; handle < view.RowCount; ++handle)
                {
                    if (!visitor.Invoke(view.GetRow(handle), handle))
                        return;
                }
            }
            else
            {
                // Group rows have negative handles counting down from -1; the loop visits the
                // children of -1, -2 and so on until a handle is no longer valid. Example: groups
                // -1 with two children and -2 with one visit three rows and stop at -3.
                int groupRowHandle = -1;
                while (view.IsValidRowHandle(groupRowHandle))
                {
                    int childs = view.GetChildRowCount(groupRowHandle);
                    for (int i = 0; i < childs; i++)
                    {
                        var childHandle = view.GetChildRowHandle(groupRowHandle, i);
                        if (!visitor.Invoke(view.GetRow(childHandle), childHandle))
                            return;
                    }
                    groupRowHandle--;
                }
            }
        }
    }

}
