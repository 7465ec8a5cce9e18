using System.Collections.Generic;
using System.ComponentModel;
using QuadriMetaModel = Cyvovo.Beldalio.Core.QuadriMetaModel;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class AttributeFormatControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.GridControl m_itemGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn m_attributeCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_prefixCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_postfixCol;
        protected CustomLayerTableByFeature m_layerTable;
        protected QuadriMetaModel m_fc;
        protected Cyvovo.Novapoint.Core.Tools.SearchableDropDownControl m_seachingAttrCtrl;

        protected BindingList<AttributeFormatItem> m_items = new BindingList<AttributeFormatItem>();
        protected SearchableDropDownForm m_searchableForm;
        private DevExpress.XtraBars.BarManager m_barMgr;
        private DevExpress.XtraBars.Bar m_toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem m_btnAdd;
        private DevExpress.XtraBars.PopupMenu m_addItemPopup;
        private DevExpress.XtraBars.BarButtonItem m_btnAddFeatureTypeName;
        private DevExpress.XtraBars.BarButtonItem m_btnAddAttribute;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit m_attributeSearchingPopup;
        private DevExpress.XtraBars.BarButtonItem m_btnDelete;
        private DevExpress.XtraBars.BarButtonItem m_btnIns;
        private DevExpress.XtraBars.BarButtonItem m_btnMoveUp;
        private DevExpress.XtraBars.BarButtonItem m_btnMoveDown;
        private DevExpress.XtraBars.BarButtonItem m_btnInsFTypeName;
        private DevExpress.XtraBars.BarButtonItem m_btnInsAttribute;
        private DevExpress.XtraBars.PopupMenu m_insItemPopup;
        private DevExpress.XtraBars.BarButtonItem m_btnAddFeatureName;
        private DevExpress.XtraBars.BarButtonItem m_btnInsFeatureName;

        public AttributeFormatControl(CustomLayerTableByFeature customLayerTable, QuadriModel model)
        {
            this.m_layerTable = customLayerTable;
            var fc = ((Cyvovo.Novapoint.Core.QuadriProjectBase)model.Project).FeatureCatalogue;
            m_fc = Cyvovo.Novapoint.Core.Tools.FeatureCatalogueHelper.GetMetaModelForFeatureCatalogue(fc);
            InitializeComponent();

            // setup our own values
            if (!this.m_layerTable.IsEmpty)
            {
                foreach (var item in m_layerTable.Items)
                {
                    this.m_items.Add(new AttributeFormatItem(item, m_fc));
                }
            }
            this.m_itemGrid.DataSource = this.m_items;

            var fcList = new List<FeatureCatalogueInfo>(1);
            fcList.Add(fc);
            m_seachingAttrCtrl = ((RepositoryItemSearchablePopupEdit)this.m_attributeSearchingPopup).InitSearchableControl(fcList, Cyvovo.Novapoint.Core.Tools.QuadriSelectionType.SingleItemRequired, null, "", null); 
            m_attributeSearchingPopup.Closed += M_attributeSearchingPopup_Closed;
        }

        /// <summary>
        /// Save the content to ImExTask, and return true if content is not empty.
        /// </summary>
        public bool SaveToTask()
        {
            if (this.gridView1.RowCount == 0)
            {
                return false;
            }
            var items = m_layerTable.Items;
            if (items == null)
            {
                items = new List<CustomLayerTableByFeature.LayerItem>(gridView1.RowCount);
                m_layerTable.Items = items;
            }
            else
            {
                items.Clear();
            }
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                var item = (AttributeFormatItem)gridView1.GetRow(i);
                items.Add(item.Item);
            }
            return true;
        }


        private AttributeFormatItem CreateNewAttributeItem(int insertPos)
        {
            var item = new AttributeFormatItem(new CustomLayerTableByFeature.FeatureAttributeItem(null, null, null), this.m_fc);
            if (insertPos < 0 || insertPos >= this.m_items.Count)
            {
                insertPos = this.m_items.Count;
                this.m_items.Add(item);
            }
            else
            {
                this.m_items.Insert(insertPos, item);
            }
            int rowHandle = gridView1.GetRowHandle(insertPos);
            gridView1.FocusedColumn = m_attributeCol;
            gridView1.FocusedRowHandle = rowHandle;
            gridView1.ShowEditor();
            var editor = gridView1.ActiveEditor as DevExpress.XtraEditors.PopupBaseEdit;
            if (editor != null)
            {
                editor.ShowPopup();
            }
            return item;
        }

        private AttributeFormatItem CreateNewAttributeItem()
        {
            try
            {
                var fcList = new List<FeatureCatalogueInfo>(1);
                fcList.Add(this.m_fc.FeatureCatalogue);
                if (this.m_searchableForm == null)
                {
                    this.m_searchableForm = new SearchableDropDownForm(fcList, Cyvovo.Novapoint.Core.Tools.QuadriSelectionType.SingleItemRequired, null, null);
                }
                var res = this.m_searchableForm.ShowDialog(this);
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    var attributes = m_searchableForm.AttributeTypeList;
                    if (attributes == null || attributes.Count == 0) return null;
                    var newItem = new AttributeFormatItem(new CustomLayerTableByFeature.FeatureAttributeItem(null, null, null), this.m_fc);
                    newItem.SetAttributes(attributes);
                    return newItem;
                }
            }
            finally
            {
                this.m_searchableForm = null;
            }
            return null;
        }

        private void OnAddAttributeItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CreateNewAttributeItem(-1);
        }

        private void OnAddFeatureTypeNameItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.m_items.Add(new AttributeFormatItem(new CustomLayerTableByFeature.FeatureTypeNameItem(null, null), this.m_fc));
        }

        private void OnQueryAttributeSeachingPopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AttributeFormatItem item = (AttributeFormatItem)gridView1.GetFocusedRow();
            if (item.AttributeTypeList != null)
            {
                this.m_seachingAttrCtrl.AttributeTypeList = new List<Cyvovo.Novapoint.Core.QuadriAttributeType>(item.AttributeTypeList);
            }
            else
            {
                this.m_seachingAttrCtrl.AttributeTypeList = null;
            }
        }
        private void OnQueryAttributSearchingResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            if (this.m_seachingAttrCtrl.AttributeTypeList != null && this.m_seachingAttrCtrl.AttributeTypeList.Count > 0)
            {
                var item = (AttributeFormatItem)gridView1.GetFocusedRow();
                item.SetAttributes(this.m_seachingAttrCtrl.AttributeTypeList);
            }
        }

        private void M_attributeSearchingPopup_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            AttributeFormatItem item = (AttributeFormatItem)gridView1.GetRow(gridView1.FocusedRowHandle);
            if (item.IsInvalid)
            {
                int index = gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle);
                this.m_items.RemoveAt(index);
            }
        }

        private void OnCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == this.m_attributeCol)
            {
                AttributeFormatItem item = (AttributeFormatItem)gridView1.GetRow(e.RowHandle);
                if (item.ItemType == CustomLayerTableByFeature.LayerItemType.FeatureAttribute)
                {
                    e.RepositoryItem = this.m_attributeSearchingPopup;
                }
            }
        }

        private void OnShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AttributeFormatItem item = (AttributeFormatItem)gridView1.GetFocusedRow();
            if (item != null)
            {
                e.Cancel = (item.ItemType != CustomLayerTableByFeature.LayerItemType.FeatureAttribute) && (gridView1.FocusedColumn == this.m_attributeCol);
            }
        }

        private void OnDelete(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var rows = gridView1.GetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                m_itemGrid.BeginUpdate();
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    int index = gridView1.GetDataSourceRowIndex(rows[i]);
                    this.m_items.RemoveAt(index);
                }
                m_itemGrid.EndUpdate();
            }
        }

        private void OnMoveUp(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var rows = gridView1.GetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                List<int> list = new List<int>(rows.Length);
                gridView1.BeginDataUpdate();
                gridView1.ClearSorting();
                gridView1.ClearSelection();
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    int index = gridView1.GetDataSourceRowIndex(rows[i]);
                    if (index <= 0)
                    {
                        list.Add(index);
                    }
                    else
                    {
                        var toBeMove = this.m_items[index];
                        this.m_items.RemoveAt(index);
                        index--;
                        this.m_items.Insert(index, toBeMove);
                        list.Add(index);
                    }
                }
                gridView1.EndDataUpdate();

                foreach (var pos in list)
                {
                    var rowHandle = gridView1.GetRowHandle(pos);
                    gridView1.SelectRow(rowHandle);
                }
            }
        }

        private void OnMoveDown(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var rows = gridView1.GetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                List<int> list = new List<int>(rows.Length);
                gridView1.BeginDataUpdate();
                gridView1.ClearSorting();
                gridView1.ClearSelection();
                for (int i = rows.Length - 1; i >= 0; i--)
                {
                    int index = gridView1.GetDataSourceRowIndex(rows[i]);
                    if (index >= this.m_items.Count - 1)
                    {
                        list.Add(index);
                    }
                    else
                    {
                        var toBeMove = this.m_items[index];
                        this.m_items.RemoveAt(index);
                        index++;
                        this.m_items.Insert(index, toBeMove);
                        list.Add(index);
                    }
                }
                gridView1.EndDataUpdate();

                foreach (var pos in list)
                {
                    var rowHandle = gridView1.GetRowHandle(pos);
                    gridView1.SelectRow(rowHandle);
                }
            }
        }

        private void OnInsAttribute(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int currRowHandle = gridView1.FocusedRowHandle;
            if (currRowHandle == int.MinValue)
            {
                return;
            }
            // 使用currRowHandle可能返回负值的，需要换算
            var insertPos = gridView1.GetDataSourceRowIndex(currRowHandle);
            CreateNewAttributeItem(insertPos);
        }


        private void OnInsFTypeName(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int currRowHandle = gridView1.FocusedRowHandle;
            if (currRowHandle == int.MinValue)
            {
                return;
            }
            // 使用currRowHandle可能返回负值的，需要换算
            var insertPos = gridView1.GetDataSourceRowIndex(currRowHandle);

            var item = new AttributeFormatItem(new CustomLayerTableByFeature.FeatureTypeNameItem(null, null), this.m_fc);
            this.m_items.Insert(insertPos, item);
        }

        private void OnAddFeatureName(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.m_items.Add(new AttributeFormatItem(new CustomLayerTableByFeature.FeatureNameItem(null, null), this.m_fc));
        }

        private void OnInsFeatureName(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int currRowHandle = gridView1.FocusedRowHandle;
            if (currRowHandle == int.MinValue)
            {
                return;
            }
            // 使用currRowHandle可能返回负值的，需要换算
            var insertPos = gridView1.GetDataSourceRowIndex(currRowHandle);

            var item = new AttributeFormatItem(new CustomLayerTableByFeature.FeatureNameItem(null, null), this.m_fc);
            this.m_items.Insert(insertPos, item);
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeFormatControl));
            this.m_itemGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_attributeCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_prefixCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_postfixCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_attributeSearchingPopup = new Cyvovo.Novapoint.Core.PresentAs.RepositoryItemSearchablePopupEdit();
            this.m_barMgr = new DevExpress.XtraBars.BarManager(this.components);
            this.m_toolBar = new DevExpress.XtraBars.Bar();
            this.m_btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.m_addItemPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_btnAddAttribute = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnAddFeatureTypeName = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnAddFeatureName = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnIns = new DevExpress.XtraBars.BarButtonItem();
            this.m_insItemPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_btnInsAttribute = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnInsFTypeName = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnInsFeatureName = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.m_btnMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attributeSearchingPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addItemPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_insItemPopup)).BeginInit();
            this.SuspendLayout();
            // 
            // m_itemGrid
            // 
            resources.ApplyResources(this.m_itemGrid, "m_itemGrid");
            this.m_itemGrid.MainView = this.gridView1;
            this.m_itemGrid.Name = "m_itemGrid";
            this.m_itemGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_attributeSearchingPopup});
            this.m_itemGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.ActiveFilterEnabled = false;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_attributeCol,
            this.m_prefixCol,
            this.m_postfixCol});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridView1.GridControl = this.m_itemGrid;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.OnCustomRowCellEdit);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.OnShowingEditor);
            // 
            // m_attributeCol
            // 
            resources.ApplyResources(this.m_attributeCol, "m_attributeCol");
            this.m_attributeCol.FieldName = "Attribute";
            this.m_attributeCol.Name = "m_attributeCol";
            this.m_attributeCol.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // m_prefixCol
            // 
            resources.ApplyResources(this.m_prefixCol, "m_prefixCol");
            this.m_prefixCol.FieldName = "Prefix";
            this.m_prefixCol.Name = "m_prefixCol";
            // 
            // m_postfixCol
            // 
            resources.ApplyResources(this.m_postfixCol, "m_postfixCol");
            this.m_postfixCol.FieldName = "Postfix";
            this.m_postfixCol.Name = "m_postfixCol";
            // 
            // m_attributeSearchingPopup
            // 
            resources.ApplyResources(this.m_attributeSearchingPopup, "m_attributeSearchingPopup");
            this.m_attributeSearchingPopup.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_attributeSearchingPopup.Buttons"))))});
            this.m_attributeSearchingPopup.Name = "m_attributeSearchingPopup";
            this.m_attributeSearchingPopup.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.OnQueryAttributSearchingResultValue);
            this.m_attributeSearchingPopup.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.OnQueryAttributeSeachingPopup);
            // 
            // m_barMgr
            // 
            this.m_barMgr.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolBar});
            this.m_barMgr.DockControls.Add(this.barDockControlTop);
            this.m_barMgr.DockControls.Add(this.barDockControlBottom);
            this.m_barMgr.DockControls.Add(this.barDockControlLeft);
            this.m_barMgr.DockControls.Add(this.barDockControlRight);
            this.m_barMgr.Form = this;
            this.m_barMgr.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_btnAdd,
            this.m_btnAddFeatureTypeName,
            this.m_btnAddAttribute,
            this.m_btnDelete,
            this.m_btnIns,
            this.m_btnMoveUp,
            this.m_btnMoveDown,
            this.m_btnInsFTypeName,
            this.m_btnInsAttribute,
            this.m_btnAddFeatureName,
            this.m_btnInsFeatureName});
            this.m_barMgr.MaxItemId = 12;
            // 
            // m_toolBar
            // 
            this.m_toolBar.BarName = "Tools";
            this.m_toolBar.DockCol = 0;
            this.m_toolBar.DockRow = 0;
            this.m_toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnIns),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnMoveDown)});
            this.m_toolBar.OptionsBar.AllowCollapse = true;
            this.m_toolBar.OptionsBar.AllowQuickCustomization = false;
            this.m_toolBar.OptionsBar.DisableClose = true;
            this.m_toolBar.OptionsBar.DisableCustomization = true;
            this.m_toolBar.OptionsBar.DrawSizeGrip = true;
            this.m_toolBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_toolBar, "m_toolBar");
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.ActAsDropDown = true;
            this.m_btnAdd.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.m_btnAdd, "m_btnAdd");
            this.m_btnAdd.DropDownControl = this.m_addItemPopup;
            this.m_btnAdd.Id = 0;
            this.m_btnAdd.Name = "m_btnAdd";
            // 
            // m_addItemPopup
            // 
            this.m_addItemPopup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnAddAttribute),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnAddFeatureTypeName),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnAddFeatureName)});
            this.m_addItemPopup.Manager = this.m_barMgr;
            this.m_addItemPopup.Name = "m_addItemPopup";
            // 
            // m_btnAddAttribute
            // 
            resources.ApplyResources(this.m_btnAddAttribute, "m_btnAddAttribute");
            this.m_btnAddAttribute.Id = 3;
            this.m_btnAddAttribute.Name = "m_btnAddAttribute";
            this.m_btnAddAttribute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddAttributeItem);
            // 
            // m_btnAddFeatureTypeName
            // 
            resources.ApplyResources(this.m_btnAddFeatureTypeName, "m_btnAddFeatureTypeName");
            this.m_btnAddFeatureTypeName.Id = 2;
            this.m_btnAddFeatureTypeName.Name = "m_btnAddFeatureTypeName";
            this.m_btnAddFeatureTypeName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddFeatureTypeNameItem);
            // 
            // m_btnAddFeatureName
            // 
            resources.ApplyResources(this.m_btnAddFeatureName, "m_btnAddFeatureName");
            this.m_btnAddFeatureName.Id = 10;
            this.m_btnAddFeatureName.Name = "m_btnAddFeatureName";
            this.m_btnAddFeatureName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddFeatureName);
            // 
            // m_btnIns
            // 
            this.m_btnIns.ActAsDropDown = true;
            this.m_btnIns.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.m_btnIns, "m_btnIns");
            this.m_btnIns.DropDownControl = this.m_insItemPopup;
            this.m_btnIns.Id = 5;
            this.m_btnIns.Name = "m_btnIns";
            // 
            // m_insItemPopup
            // 
            this.m_insItemPopup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnInsAttribute),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnInsFTypeName),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_btnInsFeatureName)});
            this.m_insItemPopup.Manager = this.m_barMgr;
            this.m_insItemPopup.Name = "m_insItemPopup";
            // 
            // m_btnInsAttribute
            // 
            resources.ApplyResources(this.m_btnInsAttribute, "m_btnInsAttribute");
            this.m_btnInsAttribute.Id = 9;
            this.m_btnInsAttribute.Name = "m_btnInsAttribute";
            this.m_btnInsAttribute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnInsAttribute);
            // 
            // m_btnInsFTypeName
            // 
            resources.ApplyResources(this.m_btnInsFTypeName, "m_btnInsFTypeName");
            this.m_btnInsFTypeName.Id = 8;
            this.m_btnInsFTypeName.Name = "m_btnInsFTypeName";
            this.m_btnInsFTypeName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnInsFTypeName);
            // 
            // m_btnInsFeatureName
            // 
            resources.ApplyResources(this.m_btnInsFeatureName, "m_btnInsFeatureName");
            this.m_btnInsFeatureName.Id = 11;
            this.m_btnInsFeatureName.Name = "m_btnInsFeatureName";
            this.m_btnInsFeatureName.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnInsFeatureName);
            // 
            // m_btnDelete
            // 
            resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
            this.m_btnDelete.Id = 4;
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDelete);
            // 
            // m_btnMoveUp
            // 
            resources.ApplyResources(this.m_btnMoveUp, "m_btnMoveUp");
            this.m_btnMoveUp.Id = 6;
            this.m_btnMoveUp.Name = "m_btnMoveUp";
            this.m_btnMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMoveUp);
            // 
            // m_btnMoveDown
            // 
            resources.ApplyResources(this.m_btnMoveDown, "m_btnMoveDown");
            this.m_btnMoveDown.Id = 7;
            this.m_btnMoveDown.Name = "m_btnMoveDown";
            this.m_btnMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnMoveDown);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.m_barMgr;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.m_barMgr;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.m_barMgr;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.m_barMgr;
            // 
            // AttributeFormatControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_itemGrid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AttributeFormatControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_itemGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attributeSearchingPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addItemPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_insItemPopup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
