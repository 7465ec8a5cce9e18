/*
 * Edits a Quadri feature filter inside a SandGrid cell. It draws the filter, or one attribute
 * comparison, as rows of tool-strip items and writes each user change back into the filter.
 * StartEdit picks one of two CreateLayout overloads. Each overload clears m_tableLayout and adds a
 * ToolStrip laid out as a four-column table: attribute name, operator, value and delete. It then
 * sets Height and FixedHeight to the summed preferred heights. Click, leave, key and value-changed
 * handlers change a comparison, store it back through IndexOf plus a set or Create call on the
 * filter, and usually rebuild the layout. FeatureFilter, Model, FeatureComparisonHelper and
 * CompositeParents are shared by all handlers, and InitializeContext must run before StartEdit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Divelements.SandGrid;
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	/// <summary>
	/// Hosted by SandGrid through IGridCellEditor. The grid calls InitializeContext to pass itself
	/// in and StartEdit to build the rows. The row height the grid should use is read back from
	/// FixedHeight.
	/// </summary>
	public class FeatureTypeFilterEditControl : UserControl, IGridCellEditor
	{
		#region Instance fields

        /// <summary>
        /// Pixel height of one comparison row and width of the delete column. It is also the
        /// starting FixedHeight, the same 23 used for the first row style in InitializeComponent.
        /// </summary>
        const int ROWHEIGHT = 23;

        /// <summary>
        /// One logger per declaring type, used for the debug traces in the grid callbacks and for
        /// the error logged when Create fails in ConfirmTextbox.
        /// </summary>
        static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set only by InitializeContext. StartEdit reads EditorActive from it without a null
		/// check, so InitializeContext must be called first.
		/// </summary>
		SandGridBase				m_parentGrid;

        /// <summary>
        /// Extra strip for a comparison still being entered. When it is non-null, both CreateLayout
        /// overloads place it in row 1 and add its height. The handlers find its children by the
        /// names "operatorButton" and "valueButton". Every confirm or apply path resets it to null,
        /// so the next layout drops it.
        /// </summary>
        private ToolStrip m_newComparisonToolStrip = null;
		#endregion

		#region Dependency properties
		/// <summary>
		/// Filter that every handler reads and writes in place. When it is null, StartEdit does
		/// nothing, and the EditorValue getter dereferences it.
		/// </summary>
		public QuadriFeatureFilter	FeatureFilter { get; set; }

		/// <summary>
		/// Meta model used to turn attribute type ids into names, enum texts and valid enum values
		/// for attribute comparisons.
		/// </summary>
		public QuadriModel			Model { get; set; }

        /// <summary>
        /// Grid row that hosts this editor. RemoveFilterIfEmpty removes it once the filter has no
        /// elements left.
        /// </summary>
        internal FeatureTypeFilterGridRow ParentRow { get; set; }

        /// <summary>
        /// Receives the possibly replaced comparison after ConfirmTextbox stores a typed value.
        /// That path dereferences it without a null check.
        /// </summary>
        internal AttributeComparisonRow ParentAttributeRow { get; set; }

        /// <summary>
        /// Chain of composite comparisons around the edited attribute, innermost first. The Add*
        /// methods build it as {struct}, {list} or {struct, list}. The last element is the "master"
        /// that is looked up in FeatureFilter with IndexOf.
        /// </summary>
        internal List<QuadriCompositeComparisonBase> CompositeParents { get; set; }

        /// <summary>
        /// When set, StartEdit shows only this comparison, through
        /// CreateLayout(QuadriAttributeComparison), instead of the whole filter.
        /// </summary>
        internal QuadriAttributeComparison AttributeComparison { get; set; }

		#endregion

        /// <summary>
        /// True while a CreateLayout overload is rebuilding the controls. Both ConfirmTextbox
        /// overloads return at once while it is set.
        /// </summary>
        private bool m_UiIsUpdating;
        private IContainer components = null;
        /// <summary>
        /// Single-column host panel. Row 0 gets the strip for the filter or comparison, and row 1
        /// gets m_newComparisonToolStrip when present.
        /// </summary>
        private TableLayoutPanel m_tableLayout;

		#region Constructor
		/// <summary>
		/// InitializeComponent must come first because it creates m_tableLayout, which every layout
		/// method uses. FixedHeight starts at one row so the grid has a height before StartEdit
		/// runs.
		/// </summary>
		public FeatureTypeFilterEditControl()
		{
			InitializeComponent();


            BackColor = Color.Transparent;
            FixedHeight = ROWHEIGHT;
		}
		#endregion

        #region Implementation of IGridCellEditor

        /// <summary>
        /// Cell value type reported to the grid.
        /// </summary>
        public Type DesiredType
		{
			get { return typeof(String); }
		}

        /// <summary>
        /// The setter ignores any value. The getter reports true when the filter has at least one
        /// element, so the cell value reflects only whether any comparison exists.
        /// </summary>
        public object EditorValue { set { } get { return FeatureFilter.GetElementCount() > 0; } }

        /// <summary>
        /// Turns feature comparisons into name, operator and value text and supplies defaults and
        /// valid enum values. It must be set before feature comparison rows are built or
        /// AddComparison is called.
        /// </summary>
        public QuadriFeatureComparisonBaseHelper FeatureComparisonHelper { get; internal set; }

		/// <summary>
		/// Height the grid should give this cell. Each CreateLayout overload overwrites it with the
		/// summed preferred heights of the strips it added.
		/// </summary>
		public int FixedHeight { get; set; }

		public BorderStyle HostBorderStyle
		{
			get { return BorderStyle.None; }
		}

		/// <summary>
		/// Only the grid is kept; row and column are just logged.
		/// </summary>
		public void InitializeContext(SandGridBase grid, GridRow row, GridColumn column)
		{
            m_Log.Debug($"InitializeContext(grid:{grid}, row:{row}, column:{column})");

            m_parentGrid = grid;
		}

		/// <summary>
		/// Rebuilds the whole editor each time editing starts. The IsDisposed check matters because
		/// RemoveFilterIfEmpty disposes this control once its filter becomes empty.
		/// </summary>
		public void StartEdit(bool selectAll)
		{
            m_Log.Debug($"StartEdit(selectAll:{selectAll})");

            if (FeatureFilter == null)
                return;

            if (IsDisposed)
                return;

            // A set AttributeComparison narrows the editor to that one comparison; otherwise every
            // element of FeatureFilter is shown.
            if (AttributeComparison != null)
                CreateLayout(AttributeComparison);
            else
                CreateLayout();

            // Marks the active editor dirty so the grid treats the rebuilt content as a change.
            if (m_parentGrid.EditorActive)
                m_parentGrid.EditorDirty = true;
        }

		/// <summary>
		/// Builds rows for the whole filter. Each logical entry gets its own strip, or the filter
		/// itself gets one when there are no logical entries. Each strip is requested at cell (0,0)
		/// and the returned heights are summed. For example, two logical entries with preferred
		/// heights 46 and 23 plus a pending new-comparison strip of 23 give FixedHeight = Height =
		/// 92.
		/// </summary>
		private void CreateLayout()
		{
            // Raised before Controls.Clear so that focus or leave events fired while the old
            // controls go away do not reach ConfirmTextbox.
            m_UiIsUpdating = true;

		    m_tableLayout.Controls.Clear();

		    int rowHeight = 0;

		    // Sub-filters of the filter. When the list is empty, the filter's own elements are
		    // drawn directly.
		    var logicalEntities = FeatureFilter.LogicalEntries;

		    if (logicalEntities.Count > 0)
		    {
		        foreach (var logicalEntity in logicalEntities)
		            rowHeight += AddFilterToolStripToLayout(logicalEntity);
		    }
		    else
		    {
		        rowHeight += AddFilterToolStripToLayout(FeatureFilter);
		    }

		    // The pending new-comparison strip goes under the filter rows in row 1, and its height
		    // is added so the cell grows to show it.
		    if (m_newComparisonToolStrip != null)
		    {
		        m_tableLayout.Controls.Add(m_newComparisonToolStrip, 0, 1);
		        rowHeight += m_newComparisonToolStrip.PreferredSize.Height;
		    }

            // FixedHeight is what the grid reads; Height resizes the control now, so both are kept
            // equal.
            FixedHeight = rowHeight;
		    Height = rowHeight;

            m_UiIsUpdating = false;
		}

        /// <summary>
        /// Same steps as CreateLayout(), but for one attribute comparison. No "Or" merging takes
        /// place and no delete button is built for it.
        /// </summary>
        private void CreateLayout(QuadriAttributeComparison attributeComparison)
		{
            m_UiIsUpdating = true;

            m_tableLayout.Controls.Clear();

            int rowHeight = 0;
		    
            rowHeight += AddAttributeComparisonToolStripToLayout(attributeComparison);

		    if (m_newComparisonToolStrip != null)
		    {
		        m_tableLayout.Controls.Add(m_newComparisonToolStrip, 0, 1);
		        rowHeight += m_newComparisonToolStrip.PreferredSize.Height;
		    }

            FixedHeight = rowHeight;
		    Height = rowHeight;

            m_UiIsUpdating = false;
		}

        /// <summary>
        /// Builds one strip for the given filter, puts it in row 0 and sizes row 0 to the strip's
        /// preferred height. It returns that height so the caller can sum it.
        /// </summary>
        private int AddFilterToolStripToLayout(QuadriFeatureFilter logicalEntity)
	    {
	        var filterControl = CreateToolStripFromFilter(logicalEntity);

	        m_tableLayout.Controls.Add(filterControl, 0, 0);

	        // InitializeComponent adds one row style, so the first branch runs only when the panel
	        // has no row styles; otherwise row 0 is resized in place.
	        if (m_tableLayout.RowStyles.Count == 0)
                m_tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, filterControl.PreferredSize.Height));
	        else
	            m_tableLayout.RowStyles[0].Height = filterControl.PreferredSize.Height;

            return filterControl.PreferredSize.Height;
	    }

        /// <summary>
        /// Clears the panel itself before adding, so only this comparison's strip stays in row 0.
        /// The height is returned for the caller's total.
        /// </summary>
        private int AddAttributeComparisonToolStripToLayout(QuadriAttributeComparison attributeComparison)
        {
            var filterControl = CreateToolStripFromAttributeComparison(attributeComparison);

            m_tableLayout.Controls.Clear();
            m_tableLayout.Controls.Add(filterControl, 0, 0);

            if (m_tableLayout.RowStyles.Count == 0)
                m_tableLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, filterControl.PreferredSize.Height));
            else
                m_tableLayout.RowStyles[0].Height = filterControl.PreferredSize.Height;

            return filterControl.PreferredSize.Height;
        }

        /// <summary>
        /// Makes a ToolStrip whose items sit in a grid through TableLayoutSettings and emits one or
        /// more rows per filter element. The last attribute id and operator are passed by ref
        /// across elements so a row repeating the previous row's attribute and operator shows "Or"
        /// instead of the name.
        /// </summary>
        private ToolStrip CreateToolStripFromFilter(QuadriFeatureFilter filter)
        {
            var filterControlsTable = new ToolStrip
                {
                    BackColor = Color.White,
                    Dock = DockStyle.Fill,
                    GripMargin = new Padding(0),
                    Margin = new Padding(0),
                    Padding = new Padding(0),
                    LayoutStyle = ToolStripLayoutStyle.Table,
                };

		    // The cast succeeds because LayoutStyle was set to Table above, which makes
		    // LayoutSettings a TableLayoutSettings.
		    var tableLayoutSettings = filterControlsTable.LayoutSettings as TableLayoutSettings;

            SetupTableLayout(tableLayoutSettings);

            // Row index of the next row. A list or struct element can advance it by several rows,
            // one per child comparison.
            var rowCounter = 0;
            // Feature comparisons track their operator in lastOperator and composite children in
            // lastBinaryOperator, but both share this attribute id.
            var lastAttributeTypeId = string.Empty;
            var lastOperator = default(QuadriFeatureComparisonOperators);
            var lastBinaryOperator = default(QuadriBinaryOperator);

            for (int i = 0; i < filter.GetElementCount(); i++)
            {
                // Feature, feature version and shape comparisons are rendered the same way. List
                // and struct elements are expanded into child rows, and any other element type
                // adds no row.
                if ((filter.getFilterElementType(i) == FilterElementTypes.FilterElement_FeatureComparison) ||
                    (filter.getFilterElementType(i) == FilterElementTypes.FilterElement_FeatureVersionComparison) ||
                    (filter.getFilterElementType(i) == FilterElementTypes.FilterElement_ShapeComparison))
                    CreateToolStripRowFromFeatureComparison(filter,
                                                            filterControlsTable,
                                                            tableLayoutSettings,
                                                            ref rowCounter,
                                                            ref lastAttributeTypeId,
                                                            ref lastOperator,
                                                            i);
                else if (filter.getFilterElementType(i) == FilterElementTypes.FilterElement_ListComparison)
                    CreateToolStripRowsFromListComparison(filter,
                                                          filterControlsTable,
                                                          tableLayoutSettings,
                                                          ref rowCounter,
                                                          ref lastAttributeTypeId,
                                                          ref lastBinaryOperator,
                                                          i);
                else if (filter.getFilterElementType(i) == FilterElementTypes.FilterElement_StructComparison)
                    CreateToolStripRowsFromStructComparison(filter,
                                                            filterControlsTable,
                                                            tableLayoutSettings,
                                                            ref rowCounter,
                                                            ref lastAttributeTypeId,
                                                            ref lastBinaryOperator,
                                                            i);
            }

            // RowCount equals the number of rows actually emitted, which is 0 for an empty filter.
            tableLayoutSettings.RowCount = rowCounter;
            
            return filterControlsTable;
        }

        /// <summary>
        /// Strip with exactly one row at index 0 for a single attribute comparison. RowCount is
        /// left as set up, so the AddRows grow style takes care of placement.
        /// </summary>
        private ToolStrip CreateToolStripFromAttributeComparison(QuadriAttributeComparison attributeComparison)
        {
            var filterControlsTable = new ToolStrip
            {
                BackColor = Color.White,
                Dock = DockStyle.Fill,
                GripMargin = new Padding(0),
                Margin = new Padding(0),
                Padding = new Padding(0),
                LayoutStyle = ToolStripLayoutStyle.Table,
            };

            var tableLayoutSettings = filterControlsTable.LayoutSettings as TableLayoutSettings;

            SetupTableLayout(tableLayoutSettings);

            var rowCounter = 0;

            CreateToolStripRowFromAttributeComparison(attributeComparison,
                                                      filterControlsTable,
                                                      tableLayoutSettings,
                                                      ref rowCounter,
                                                      0);

            return filterControlsTable;
        }

		/// <summary>
		/// One row for a top-level comparison: name in column 0, operator in column 1, value in
		/// column 2 and delete in column 3. For example, if rows "A equals x" and "A equals y"
		/// follow each other, the second shows no name and its operator button reads "Or".
		/// </summary>
		private void CreateToolStripRowFromFeatureComparison(QuadriFeatureFilter filter,
												ToolStrip filterControlsTable,
												TableLayoutSettings tableLayoutSettings,
												ref int rowCounter,
                                                ref string lastAttributeTypeId,
                                                ref QuadriFeatureComparisonOperators lastOperator,
                                                int i)
		{
		    var fc = filter.getFeatureComparison(i);

            var operatorButton = CreateAndAddOperatorButton(filter, filterControlsTable, tableLayoutSettings, rowCounter, fc);

		    // The name button is drawn only when the attribute or operator differs from the
		    // previous row, and the trackers are updated only then.
		    if (lastAttributeTypeId != fc.GetAttributeTypeIdAsString() || lastOperator != fc.Operator)
		    {
                CreateAndAddAttributeTypeButton(filterControlsTable, tableLayoutSettings, rowCounter, fc);

		        lastAttributeTypeId = fc.GetAttributeTypeIdAsString();
		        lastOperator = fc.Operator;
		    }
		    else
		    {
		        // The operator button stays a working dropdown; only its caption is replaced.
		        operatorButton.Text = Cyvovo.Novapoint.Core.UI.Properties.Resources.Or;
		    }

            CreateAndAddValueUiComponent(filter, filterControlsTable, tableLayoutSettings, rowCounter, fc);

            // With a single element there is no delete button, so the last comparison cannot be
            // removed from this row.
            if (filter.GetElementCount() > 1)
		        CreateDeleteButton(filter, filterControlsTable, tableLayoutSettings, rowCounter, fc);

		    // Each row adds its own absolute style on top of the one from SetupTableLayout, so
		    // RowStyles ends with one more entry than there are rows.
		    tableLayoutSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, ROWHEIGHT));

		    rowCounter++;
		}

        /// <summary>
        /// Row for the single-comparison view. The name is always shown and no delete button is
        /// created.
        /// </summary>
        private void CreateToolStripRowFromAttributeComparison(QuadriAttributeComparison attributeComparison,
                                                ToolStrip filterControlsTable,
                                                TableLayoutSettings tableLayoutSettings,
                                                ref int rowCounter,
                                                int i)
        {
            CreateAndAddOperatorButton(filterControlsTable, tableLayoutSettings, rowCounter, attributeComparison);

            CreateAndAddAttributeTypeButton(filterControlsTable, tableLayoutSettings, rowCounter, attributeComparison);

            CreateAndAddValueUiComponent(filterControlsTable, tableLayoutSettings, rowCounter, attributeComparison);

            tableLayoutSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, ROWHEIGHT));

            rowCounter++;
        }

        /// <summary>
        /// Expands a list element. Plain attribute children become rows whose parent is the list.
        /// Struct children are expanded further with the list as grandparent. Other child kinds
        /// produce no row.
        /// </summary>
        private void CreateToolStripRowsFromListComparison(QuadriFeatureFilter filter,
                                                ToolStrip filterControlsTable,
                                                TableLayoutSettings tableLayoutSettings,
                                                ref int rowCounter,
                                                ref string lastAttributeTypeId,
                                                ref QuadriBinaryOperator lastOperator,
                                                int i)
		{
			var lc = filter.getListAttributeComparison(i);

		    foreach (var comparison in lc.GetComparisons())
		    {
                if (comparison.GetQuadriComparisonType() == QuadriComparisonType.QuadriAttributeComparison)
                {
                    // No grandparent here, so the list itself is the composite stored in the
                    // filter.
                    CreateToolStripRowForAttributeComparison(filter,
                                                             (QuadriAttributeComparison) comparison,
                                                             lc,
                                                             null,
                                                             filterControlsTable,
                                                             tableLayoutSettings,
                                                             ref rowCounter,
                                                             ref lastAttributeTypeId,
                                                             ref lastOperator);
                }
                else if (comparison.GetQuadriComparisonType() == QuadriComparisonType.QuadriStructAttributeComparison)
                {
                    // The list is passed as the grandparent so deletes and writes can reach the
                    // outer comparison the filter holds.
                    CreateToolStripRowsFromStructComparison(filter,
                                                            (QuadriStructAttributeComparison) comparison,
                                                            lc,
                                                            filterControlsTable,
                                                            tableLayoutSettings,
                                                            ref rowCounter,
                                                            ref lastAttributeTypeId,
                                                            ref lastOperator);
                }
                //else ignore listcomparison since  it cannot be contained in an other list
		    }
		}

        /// <summary>
        /// Expands a top-level struct element into one row per plain attribute child, with the
        /// struct as the only parent.
        /// </summary>
        private void CreateToolStripRowsFromStructComparison(QuadriFeatureFilter filter,
                                                        ToolStrip filterControlsTable,
                                                        TableLayoutSettings tableLayoutSettings,
                                                        ref int rowCounter,
                                                        ref string lastAttributeTypeId,
                                                        ref QuadriBinaryOperator lastOperator,
                                                        int i)
        {
            var sc = filter.getStructAttributeComparison(i);
            
            foreach (var comparison in sc.GetComparisons())
            {
                if (comparison.GetQuadriComparisonType() == QuadriComparisonType.QuadriAttributeComparison)
                {
                    CreateToolStripRowForAttributeComparison(filter,
                                                             (QuadriAttributeComparison) comparison,
                                                             sc,
                                                             null,
                                                             filterControlsTable,
                                                             tableLayoutSettings,
                                                             ref rowCounter,
                                                             ref lastAttributeTypeId,
                                                             ref lastOperator);
                }
                //else ignore listcomparison and struct comparisons since they cannot be contained in an other struct
            }
        }

        /// <summary>
        /// Expands a struct nested in a list. The struct becomes the parent and the list the
        /// grandparent of each attribute row.
        /// </summary>
        private void CreateToolStripRowsFromStructComparison(QuadriFeatureFilter filter,
                                                                QuadriStructAttributeComparison structComparison,
                                                                QuadriCompositeComparisonBase compositeComparison,
                                                                ToolStrip filterControlsTable,
                                                                TableLayoutSettings tableLayoutSettings,
                                                                ref int rowCounter,
                                                                ref string lastAttributeTypeId,
                                                                ref QuadriBinaryOperator lastOperator)
        {
            foreach (var comparison in structComparison.GetComparisons())
            {
                if (comparison.GetQuadriComparisonType() == QuadriComparisonType.QuadriAttributeComparison)
                {
                    CreateToolStripRowForAttributeComparison(filter,
                                                             (QuadriAttributeComparison)comparison,
                                                             structComparison,
                                                             compositeComparison,
                                                             filterControlsTable,
                                                             tableLayoutSettings,
                                                             ref rowCounter,
                                                             ref lastAttributeTypeId,
                                                             ref lastOperator);
                }
                //else ignore listcomparison and struct comparisons since they cannot be contained in an other struct
            }
        }

        /// <summary>
        /// One row for an attribute comparison inside a list or struct. It follows the same column
        /// and "Or" rules as feature comparison rows, but compares binary operators.
        /// </summary>
        private void CreateToolStripRowForAttributeComparison(QuadriFeatureFilter filter,
                                                                QuadriAttributeComparison ac,
                                                                QuadriCompositeComparisonBase compositeParent,
                                                                QuadriCompositeComparisonBase compositeGrandParent,
                                                                ToolStrip filterControlsTable, 
                                                                TableLayoutSettings tableLayoutSettings,
                                                                ref int rowCounter,
                                                                ref string lastAttributeTypeId,
                                                                ref QuadriBinaryOperator lastOperator)
        {
            // The outermost composite is the one stored directly in the filter, so it is passed on
            // for IndexOf lookups.
            var cc = compositeGrandParent ?? compositeParent;

            var binaryOperatorButton = CreateAndAddOperatorButton(filter, filterControlsTable, tableLayoutSettings, rowCounter, ac, cc);

            // The same merging rule as for feature comparisons, applied to the attribute type id
            // text and the binary operator.
            if (lastAttributeTypeId != ac.AttributeTypeId.ToString() || lastOperator != (QuadriBinaryOperator)ac.BinaryOperator)
            {
                CreateAndAddAttributeTypeButton(filterControlsTable, tableLayoutSettings, rowCounter, ac);

                lastAttributeTypeId = ac.AttributeTypeId.ToString();
                lastOperator = (QuadriBinaryOperator)ac.BinaryOperator;
            }
            else
            {
                binaryOperatorButton.Text = Cyvovo.Novapoint.Core.UI.Properties.Resources.Or;
            }

            CreateAndAddValueUiComponent(filter, filterControlsTable, tableLayoutSettings, rowCounter, cc, ac);

            if (filter.GetElementCount() > 1)
                CreateDeleteButton(filter, filterControlsTable, tableLayoutSettings, rowCounter, compositeGrandParent, compositeParent, ac);

            tableLayoutSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, ROWHEIGHT));

            rowCounter++;
        }

		/// <summary>
		/// Delete button for a top-level comparison in column 3. The lambda captures the filter and
		/// comparison of this row.
		/// </summary>
		private void CreateDeleteButton(QuadriFeatureFilter filter,
										ToolStrip filterControlsTable,
										TableLayoutSettings tableLayoutSettings,
										int rowCounter,
										QuadriFeatureComparisonBase fc)
		{
			ToolStripButton deleteButton = new ToolStripButton(Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonNormal);
            deleteButton.Click += (e, i) => DeleteButtonClicked(filter, fc);
            deleteButton.ToolTipText = Cyvovo.Novapoint.Core.UI.Properties.Resources.DeleteFeatureFilterButtonTooltip;

			filterControlsTable.Items.Add(deleteButton);

			tableLayoutSettings.SetCellPosition(deleteButton, new TableLayoutPanelCellPosition(3, rowCounter));
		}

        /// <summary>
        /// Delete button for an attribute inside a composite. It captures the grandparent (which
        /// may be null), the parent and the attribute.
        /// </summary>
        private void CreateDeleteButton(QuadriFeatureFilter filter,
										ToolStrip filterControlsTable,
										TableLayoutSettings tableLayoutSettings,
										int rowCounter,
                                        QuadriCompositeComparisonBase ccc,
                                        QuadriCompositeComparisonBase cc,
                                        QuadriAttributeComparison ac)
		{
			ToolStripButton deleteButton = new ToolStripButton(Cyvovo.Novapoint.Core.UI.Properties.Resources.removeButtonNormal);
            deleteButton.Click += (e, i) => DeleteButtonClicked(filter, ccc, cc, ac);
            deleteButton.ToolTipText = Cyvovo.Novapoint.Core.UI.Properties.Resources.DeleteFeatureFilterButtonTooltip;

			filterControlsTable.Items.Add(deleteButton);

			tableLayoutSettings.SetCellPosition(deleteButton, new TableLayoutPanelCellPosition(3, rowCounter));
		}

		/// <summary>
		/// Adds the value editor in column 2. When the operator is IsEmpty or IsNotEmpty the editor
		/// is created but hidden. When the value type has no editor, nothing is added and the cell
		/// stays empty.
		/// </summary>
		private void CreateAndAddValueUiComponent(QuadriFeatureFilter filter,
												ToolStrip filterControlsTable,
												TableLayoutSettings tableLayoutSettings,
												int rowCounter,
                                                QuadriFeatureComparisonBase fc)
		{
			var valueItem = CreateValueUIComponent(filter, fc, false);

		    var comparisonOperator = fc.Operator;

            // Computed before the null check but used only when an editor exists.
            var showValueItem = comparisonOperator != QuadriFeatureComparisonOperators.IsNotEmpty &&
                                comparisonOperator != QuadriFeatureComparisonOperators.IsEmpty;

		    if (valueItem == null)
		        return;

			valueItem.Visible = showValueItem;
			
			filterControlsTable.Items.Add(valueItem);

			tableLayoutSettings.SetCellPosition(valueItem, new TableLayoutPanelCellPosition(2, rowCounter));
		}

        /// <summary>
        /// Same as the feature overload, except that IsNull and IsNotNull hide the value editor.
        /// </summary>
        private void CreateAndAddValueUiComponent(QuadriFeatureFilter filter,
												ToolStrip filterControlsTable,
												TableLayoutSettings tableLayoutSettings,
												int rowCounter,
                                                QuadriCompositeComparisonBase compositeComparison,
                                                QuadriAttributeComparison attributeComparison)
		{
			var valueItem = CreateUiValueForAttributeComparison(attributeComparison, false);

		    var comparisonOperator = (QuadriBinaryOperator)attributeComparison.BinaryOperator;

            var showValueItem = comparisonOperator != QuadriBinaryOperator.IsNull &&
                                comparisonOperator != QuadriBinaryOperator.IsNotNull;

		    if (valueItem == null)
		        return;

			valueItem.Visible = showValueItem;
			
			filterControlsTable.Items.Add(valueItem);

			tableLayoutSettings.SetCellPosition(valueItem, new TableLayoutPanelCellPosition(2, rowCounter));
		}

        /// <summary>
        /// Value cell for the single-comparison view, using the same hiding rule for IsNull and
        /// IsNotNull.
        /// </summary>
        private void CreateAndAddValueUiComponent(
            ToolStrip filterControlsTable,
            TableLayoutSettings tableLayoutSettings,
            int rowCounter,
            QuadriAttributeComparison attributeComparison)
        {
            var valueItem = CreateUiValueForAttributeComparison(attributeComparison, false);

            var comparisonOperator = (QuadriBinaryOperator)attributeComparison.BinaryOperator;

            var showValueItem = comparisonOperator != QuadriBinaryOperator.IsNull &&
                                comparisonOperator != QuadriBinaryOperator.IsNotNull;
            
            if (valueItem == null)
                return;

            valueItem.Visible = showValueItem;

            filterControlsTable.Items.Add(valueItem);

            tableLayoutSettings.SetCellPosition(valueItem, new TableLayoutPanelCellPosition(2, rowCounter));
        }

        /// <summary>
        /// Plain button showing the attribute name. It has no click handler, so it only labels the
        /// row.
        /// </summary>
        private void CreateAndAddAttributeTypeButton(ToolStrip filterControlsTable,
                                                     TableLayoutSettings tableLayoutSettings,
                                                     int rowCounter,
                                                     QuadriFeatureComparisonBase fc)
        {
            var typeStringButton = new ToolStripButton { Text = FeatureComparisonHelper.ToString(fc, QuadriFeatureComparisonBase.ComparisonPart.Name) };

            filterControlsTable.Items.Add(typeStringButton);

            tableLayoutSettings.SetCellPosition(typeStringButton, new TableLayoutPanelCellPosition(0, rowCounter));
        }

        /// <summary>
        /// The name is read from the meta model type that ComparisonTextHelper resolves for the
        /// attribute type id.
        /// </summary>
        private void CreateAndAddAttributeTypeButton(ToolStrip filterControlsTable,
                                                     TableLayoutSettings tableLayoutSettings,
                                                     int rowCounter,
                                                     QuadriAttributeComparison attributeComparison)
        {
            var typeStringButton = new ToolStripButton { Text = ComparisonTextHelper.GetAttributeTypeFromMetaModel(attributeComparison.AttributeTypeId, Model).Name };

            filterControlsTable.Items.Add(typeStringButton);

            tableLayoutSettings.SetCellPosition(typeStringButton, new TableLayoutPanelCellPosition(0, rowCounter));
        }

		/// <summary>
		/// Operator dropdown in column 1. It is returned so the caller can replace its caption with
		/// "Or".
		/// </summary>
		private ToolStripDropDownButton CreateAndAddOperatorButton(QuadriFeatureFilter filter,
												   ToolStrip filterControlsTable,
												   TableLayoutSettings tableLayoutSettings,
                                                   int rowCounter,
                                                   QuadriFeatureComparisonBase fc)
		{
            var operatorButton = new ToolStripDropDownButton(FeatureComparisonHelper.ToString(fc, QuadriFeatureComparisonBase.ComparisonPart.Operator));

            operatorButton.DropDown = CreateDropdownWithValidOperators(filter, fc, false);

		    filterControlsTable.Items.Add(operatorButton);

			tableLayoutSettings.SetCellPosition(operatorButton, new TableLayoutPanelCellPosition(1, rowCounter));

		    return operatorButton;
		}

        /// <summary>
        /// Operator dropdown for a composite child. The outermost composite is passed through so a
        /// choice can be written back at its index.
        /// </summary>
        private ToolStripDropDownButton CreateAndAddOperatorButton(QuadriFeatureFilter filter,
												   ToolStrip filterControlsTable,
												   TableLayoutSettings tableLayoutSettings,
                                                   int rowCounter,
                                                   QuadriAttributeComparison ac,
                                                   QuadriCompositeComparisonBase cc)
        {
            var operatorButton = new ToolStripDropDownButton(ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator((QuadriBinaryOperator)ac.BinaryOperator));

            operatorButton.DropDown = CreateDropdownWithValidOperators(filter, ac, cc, false);

            filterControlsTable.Items.Add(operatorButton);

            tableLayoutSettings.SetCellPosition(operatorButton, new TableLayoutPanelCellPosition(1, rowCounter));

            return operatorButton;
        }

        /// <summary>
        /// Operator dropdown for the single-comparison view. A choice goes through
        /// CompositeParents, not a passed composite.
        /// </summary>
        private ToolStripDropDownButton CreateAndAddOperatorButton(ToolStrip filterControlsTable,
												   TableLayoutSettings tableLayoutSettings,
                                                   int rowCounter,
                                                   QuadriAttributeComparison ac)
        {
            var operatorButton = new ToolStripDropDownButton(ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator((QuadriBinaryOperator)ac.BinaryOperator));

            operatorButton.DropDown = CreateDropdownWithValidOperators(ac, false);

            filterControlsTable.Items.Add(operatorButton);

            tableLayoutSettings.SetCellPosition(operatorButton, new TableLayoutPanelCellPosition(1, rowCounter));

            return operatorButton;
        }

		/// <summary>
		/// Four columns: name, operator and value size to their content, and the delete column is
		/// fixed at ROWHEIGHT pixels. Extra rows are appended as items are placed.
		/// </summary>
		private static void SetupTableLayout(TableLayoutSettings tableLayoutSettings)
		{
			tableLayoutSettings.ColumnCount = 4;

			tableLayoutSettings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutSettings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutSettings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableLayoutSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ROWHEIGHT));

			tableLayoutSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, ROWHEIGHT));

			tableLayoutSettings.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
		}

        /// <summary>
        /// Picks the value editor for an attribute comparison by value type and returns null for
        /// any other type. isNewComparison preselects the first enum entry and leaves out the Leave
        /// handler on text boxes.
        /// </summary>
        private ToolStripItem CreateUiValueForAttributeComparison(QuadriAttributeComparison attributeComparison, bool isNewComparison)
        {
            var valueType = (QuadriValueTypes)attributeComparison.QuadriValueType;

            switch (valueType)
            {
                case QuadriValueTypes.QuadriValueTypeEnum:
                    var enumButton = new ToolStripDropDownButton(ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model));

                    enumButton.DropDown = CreateEnumDropdownWithValidValues(attributeComparison);

                    // For a new comparison the caption shows the first valid enum entry; the
                    // stored value is not changed here.
                    if (isNewComparison && enumButton.DropDownItems.Count > 0)
                        enumButton.Text = enumButton.DropDownItems[0].Text;

                    return enumButton;
                // Boolean values use a True/False dropdown built from the current value.
                case QuadriValueTypes.QuadriValueTypeBoolean:
                    var boolButton = new ToolStripDropDownButton(ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model));
                    boolButton.DropDown = CreateBoolDropdownWithValidValues(attributeComparison);
                    return boolButton;

                // Integer, string, external reference and double values are typed as text.
                // MyToolStripTextBox converts them back according to the value type.
                case QuadriValueTypes.QuadriValueTypeInteger:
                case QuadriValueTypes.QuadriValueTypeString:
                case QuadriValueTypes.QuadriValueTypeExternalReference:
                case QuadriValueTypes.QuadriValueTypeDouble:
                    var stringBox = new MyToolStripTextBox((QuadriValueTypes)attributeComparison.QuadriValueType)
                    {
                        Text = ComparisonTextHelper.GetTextForAttributeComparisonValueItem(attributeComparison, Model)
                    };

                    // Leaving an existing comparison's box stores the text. For new comparisons
                    // only Enter or mouse leave stores it.
                    if (!isNewComparison)
                        stringBox.Leave += (e, i) => ConfirmTextbox(attributeComparison, stringBox.GetContentAsQuadriAttributeValueType());

                    stringBox.EnterKeyPressed += (e, i) => ConfirmTextbox(attributeComparison, stringBox.GetContentAsQuadriAttributeValueType());

                    stringBox.MouseLeave += (e, i) => ConfirmTextbox(attributeComparison, stringBox.GetContentAsQuadriAttributeValueType());

                    return stringBox;

                // Time-only values use an up-down picker. It is hosted through
                // ToolStripControlHost because DateTimePicker is a Control, not a ToolStripItem.
                case QuadriValueTypes.QuadriValueTypeTime:
                    var timePicker = new DateTimePicker
                    {
                        ShowUpDown = true,
                        Format = DateTimePickerFormat.Time,
                        Width = 70,
                        Margin = new Padding(0),
                        Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
                    };

                    CustomizeDateTimePicker(attributeComparison, timePicker, isNewComparison);

                    timePicker.ValueChanged += (e, i) => TimePickerValueChanged(timePicker, attributeComparison);

                    return new ToolStripControlHost(timePicker);

                // Date-time values use a date picker and a time picker side by side. Each one
                // replaces only its own part of the stored value.
                case QuadriValueTypes.QuadriValueTypeDateTime:
                    var datePicker = new DateTimePicker
                    {
                        Margin = new Padding(0),
                        Width = 140,
                        Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
                    };

                    CustomizeDateTimePicker(attributeComparison, datePicker, isNewComparison);

                    var timePicker2 = new DateTimePicker
                    {
                        Margin = new Padding(0),
                        ShowUpDown = true,
                        Format = DateTimePickerFormat.Time,
                        Width = 70,
                        Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
                    };

                    CustomizeDateTimePicker(attributeComparison, timePicker2, isNewComparison);

                    // A FlowLayoutPanel holds both pickers because a ToolStripControlHost hosts
                    // only one control.
                    var flowLayoutPanel = new FlowLayoutPanel {FlowDirection = FlowDirection.LeftToRight};
                    flowLayoutPanel.Controls.Add(datePicker);
                    flowLayoutPanel.Controls.Add(timePicker2);

                    timePicker2.ValueChanged += (e, i) => TimePickerValueChanged(timePicker2, attributeComparison);
                    datePicker.ValueChanged += (e, i) => DatePickerValueChanged(datePicker, attributeComparison);

                    return new ToolStripControlHost(flowLayoutPanel);

                // Both flexible date types get a date picker only.
                case QuadriValueTypes.QuadriValueTypeRel10DateFlexible:
                case QuadriValueTypes.QuadriValueTypeRel13DateFlexible:
                    var datePicker2 = new DateTimePicker
                    {
                        Margin = new Padding(0),
                        Width = 140,
                        Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
                    };

                    CustomizeDateTimePicker(attributeComparison, datePicker2, isNewComparison);

                    datePicker2.ValueChanged += (e, i) => DatePickerValueChanged(datePicker2, attributeComparison);

                    return new ToolStripControlHost(datePicker2);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Picks the value editor for a top-level feature comparison by value type, or returns null
        /// for unsupported types. It works like the attribute overload, but text boxes have no
        /// MouseLeave handler.
        /// </summary>
        private ToolStripItem CreateValueUIComponent(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc, bool isNewComparison)
		{
            var valueType = fc.QuadriValueType;

            switch (valueType)
			{
				case QuadriValueTypes.QuadriValueTypeEnum:
                    var enumButton = new ToolStripDropDownButton(GetTextForValueItem(fc));
                    enumButton.DropDown = CreateEnumDropdownWithValidValues(filter, fc);
                        
                    if (isNewComparison && enumButton.DropDownItems.Count > 0)
                        enumButton.Text = enumButton.DropDownItems[0].Text;

					return enumButton;
				// Symbology primitive values belong to shape comparisons. The category, change
				// type and content type shape attributes use an enum dropdown, and all other shape
				// attributes use a text box.
				case QuadriValueTypes.QuadriValueTypeSymbologyPrimitives:
				    var shapeComparison = fc as QuadriShapeAttributeComparison;
				    if (shapeComparison.ShapeAttributeType == QuadriShapeAttributeType.QUADRI_SHAPE_FEATURE_CATEGORY ||
				        shapeComparison.ShapeAttributeType == QuadriShapeAttributeType.QUADRI_SHAPE_FEATURE_CHANGE_TYPE ||
				        shapeComparison.ShapeAttributeType == QuadriShapeAttributeType.QUADRI_SHAPE_FEATURE_CONTENT_TYPE)
				    {
				        var enumBtn = new ToolStripDropDownButton(GetTextForValueItem(fc));
				        enumBtn.DropDown = CreateEnumDropdownWithValidValues(filter, fc);

				        if (isNewComparison && enumBtn.DropDownItems.Count > 0)
				            enumBtn.Text = enumBtn.DropDownItems[0].Text;

                        return enumBtn;
				    }
				    var stringBox = new MyToolStripTextBox(fc.QuadriValueType)
				    {
				        Text = GetTextForValueItem(fc)
				    };

				    if (!isNewComparison)
				        stringBox.Leave += (e, i) => ConfirmTextbox(fc, stringBox.GetContentAsQuadriAttributeValueType());

				    stringBox.EnterKeyPressed += (e, i) => ConfirmTextbox(fc, stringBox.GetContentAsQuadriAttributeValueType());

				    return stringBox;
				case QuadriValueTypes.QuadriValueTypeBoolean:
                    // True/False dropdown built from the comparison's current value.
                    return new ToolStripDropDownButton(GetTextForValueItem(fc)) { DropDown = CreateBoolDropdownWithValidValues(filter, fc) };
				case QuadriValueTypes.QuadriValueTypeInteger:
				case QuadriValueTypes.QuadriValueTypeString:
				case QuadriValueTypes.QuadriValueTypeExternalReference:
				case QuadriValueTypes.QuadriValueTypeDouble:
					// Leave stores the text only for comparisons that already exist; Enter always
					// stores it.
					var s = new MyToolStripTextBox(fc.QuadriValueType)
					            	{
					            		Text = GetTextForValueItem(fc)
					            	};

                    if (!isNewComparison)
                        s.Leave += (e, i) => ConfirmTextbox(fc, s.GetContentAsQuadriAttributeValueType());

                    s.EnterKeyPressed += (e, i) => ConfirmTextbox(fc, s.GetContentAsQuadriAttributeValueType());

					return s;
				case QuadriValueTypes.QuadriValueTypeTime:
					var timepicker = new DateTimePicker
					                 	{
					                 		ShowUpDown = true,
					                 		Format = DateTimePickerFormat.Time,
					                 		Width = 70,
					                 		Margin = new Padding(0),
					                 		Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
					                 	};

                    // Sets the picker's start value and may also give the comparison a
                    // current-time value.
                    CustomizeDateTimePicker(fc, timepicker, isNewComparison);
					
					// The filter is captured so the changed comparison can be written back at its
					// index.
					timepicker.ValueChanged += (e, i) => TimePickerValueChanged(timepicker, fc, filter);

					return new ToolStripControlHost(timepicker);
				// Date and time pickers share one stored value: the date picker replaces the day
				// and the time picker replaces the time of day.
				case QuadriValueTypes.QuadriValueTypeDateTime:
					var datepicker2 = new DateTimePicker
					                 	{
					                 		Margin = new Padding(0),
					                 		Width = 140,
					                 		Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
					                 	};

                    CustomizeDateTimePicker(fc, datepicker2, isNewComparison);

					var timepicker2 = new DateTimePicker
					                 	{
					                 		Margin = new Padding(0),
					                 		ShowUpDown = true,
					                 		Format = DateTimePickerFormat.Time,
					                 		Width = 70,
					                 		Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
					                 	};

                    CustomizeDateTimePicker(fc, timepicker2, isNewComparison);

                    var flowLayoutPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight };
                    flowLayoutPanel.Controls.Add(datepicker2);
                    flowLayoutPanel.Controls.Add(timepicker2);

                    timepicker2.ValueChanged += (e, i) => TimePickerValueChanged(timepicker2, fc, filter);
                    datepicker2.ValueChanged += (e, i) => DatePickerValueChanged(datepicker2, fc, filter);
                    

					return new ToolStripControlHost(flowLayoutPanel);

				// Flexible date types get a date picker only.
				case QuadriValueTypes.QuadriValueTypeRel10DateFlexible:
				case QuadriValueTypes.QuadriValueTypeRel13DateFlexible:
					var datepicker3 = new DateTimePicker
					                 	{
					                 		Margin = new Padding(0),
					                 		Width = 140,
					                 		Font = new Font(Font.FontFamily, Font.Size - 1, FontStyle.Regular)
					                 	};

                    CustomizeDateTimePicker(fc, datepicker3, isNewComparison);
					
					datepicker3.ValueChanged += (e, i) => DatePickerValueChanged(datepicker3, fc, filter);

					return new ToolStripControlHost(datepicker3);

				default:
					return null;
			}
		}

	    /// <summary>
	    /// Sets up a picker for a feature comparison. Pressing Return on a new comparison adds it
	    /// to the filter, with a null value item so the Create path is taken. If the comparison has
	    /// no value text, both the picker and the comparison are set to the current time; otherwise
	    /// the stored QuadriDateTime is shown.
	    /// </summary>
	    private void CustomizeDateTimePicker(QuadriFeatureComparisonBase fc, DateTimePicker dateTimePicker, bool isNewComparison)
	    {
            dateTimePicker.PreviewKeyDown += (sender, e) =>
                {
                    if (e.KeyData == Keys.Return && isNewComparison)
                        ApplyValueToFeatureComparison(fc, null);
                };

            // The text form of the value decides emptiness. The value is then cast to
            // QuadriDateTime, so a non-empty value must be of that type.
            var value = FeatureComparisonHelper.ToString(fc, QuadriFeatureComparisonBase.ComparisonPart.Value);
	        var currentIndex = FeatureFilter.IndexOf(fc);

	        if (string.IsNullOrEmpty(value))
	        {
	            dateTimePicker.Value = DateTime.Now;
	            // This writes to the comparison while the row is being built, so showing a
	            // comparison with no value gives it one.
	            fc.Value = new QuadriDateTime(DateTime.Now);
	        }
	        else
	        {
	            var temp = (QuadriDateTime)fc.Value;
	            var dateTime = temp.DateTime;

	            dateTimePicker.Value = dateTime;
	        }
	    }

        /// <summary>
        /// The attribute comparison version of the setup above. Return on a new comparison goes
        /// through ApplyValueToAttributeComparison, and emptiness is judged by
        /// ComparisonTextHelper's text.
        /// </summary>
        private void CustomizeDateTimePicker(QuadriAttributeComparison attributeComparison, DateTimePicker dateTimePicker, bool isNewComparison)
        {
            dateTimePicker.PreviewKeyDown += (sender, e) =>
            {
                if (e.KeyData == Keys.Return && isNewComparison)
                    ApplyValueToAttributeComparison(attributeComparison, null);
            };

            var value = ComparisonTextHelper.GetTextForAttributeComparisonValueItem(attributeComparison, Model);

            if (string.IsNullOrEmpty(value))
            {
                dateTimePicker.Value = DateTime.Now;
                attributeComparison.Value = new QuadriDateTime(DateTime.Now);
            }
            else
            {
                var temp = (QuadriDateTime)attributeComparison.Value;
                var dateTime = temp.DateTime;

                dateTimePicker.Value = dateTime;
            }
        }

        /// <summary>
        /// Value caption for buttons and text boxes. An empty value shows the CellValue_None
        /// resource text.
        /// </summary>
        private string GetTextForValueItem(QuadriFeatureComparisonBase fc)
        {
            var text = FeatureComparisonHelper.ToString(fc, QuadriFeatureComparisonBase.ComparisonPart.Value);

            if (string.IsNullOrEmpty(text))
                text = Cyvovo.Novapoint.Core.UI.Properties.Resources.CellValue_None;

            return text;
        }

        /// <summary>
        /// One menu item per operator allowed for the comparison's value type, with a check image
        /// on the current one. Each click handler captures its own operator value.
        /// </summary>
        private ToolStripDropDownMenu CreateDropdownWithValidOperators(QuadriFeatureFilter filter,
                                                                       QuadriFeatureComparisonBase featureComparison,
                                                                       bool isNewComparison)
        {
            var dropdown = new ToolStripDropDownMenu();

            foreach (var op in QuadriFeatureComparisonBase.GetValidOperatorsForValueType(featureComparison.QuadriValueType))
            {
                var img = op == featureComparison.Operator ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
                dropdown.Items.Add(QuadriFeatureComparisonOperatorHelper.ToString(op), img,
                    (e, i) => OperatorDropDownItemClicked(filter, featureComparison, op, isNewComparison));
            }

            return dropdown;
        }

        /// <summary>
        /// Attribute operators allowed for the value type. A click also carries the outermost
        /// composite so the change can be stored at its filter index.
        /// </summary>
        private ToolStripDropDownMenu CreateDropdownWithValidOperators(QuadriFeatureFilter filter,
                                                                       QuadriAttributeComparison attributeComparison,
                                                                       QuadriCompositeComparisonBase compositeComparison,
                                                                       bool isNewComparison)
        {
            var dropdown = new ToolStripDropDownMenu();

            foreach (var op in QuadriAttributeComparison.GetValidOperatorsForValueType((QuadriValueTypes)attributeComparison.QuadriValueType))
            {
                var img = op == (QuadriBinaryOperator)attributeComparison.BinaryOperator ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
                dropdown.Items.Add(ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator(op), img,
                    (e, i) => OperatorDropDownItemClicked(filter, attributeComparison, compositeComparison, op, isNewComparison));
            }

            return dropdown;
        }

        /// <summary>
        /// Same operator list for the single-comparison view, with no filter or composite captured.
        /// </summary>
        private ToolStripDropDownMenu CreateDropdownWithValidOperators(QuadriAttributeComparison attributeComparison,
                                                                       bool isNewComparison)
        {
            var dropdown = new ToolStripDropDownMenu();

            foreach (var op in QuadriAttributeComparison.GetValidOperatorsForValueType((QuadriValueTypes)attributeComparison.QuadriValueType))
            {
                var img = op == (QuadriBinaryOperator)attributeComparison.BinaryOperator ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
                dropdown.Items.Add(ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator(op), img,
                    (e, i) => OperatorDropDownItemClicked(attributeComparison, op, isNewComparison));
            }

            return dropdown;
        }

		/// <summary>
		/// Enum menu for a top-level comparison. The valid values come from the attribute type id,
		/// the basis feature attribute or the shape attribute type, depending on the comparison's
		/// kind.
		/// </summary>
		private ToolStripDropDownMenu CreateEnumDropdownWithValidValues(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc)
		{
			var dropdown = new ToolStripDropDownMenu();

		    ReadOnlyCollection<QuadriEnumValue> validValues;

		    if (fc is QuadriFeatureComparison)
		    {
		        var fCom = fc as QuadriFeatureComparison;
		        validValues = FeatureComparisonHelper.GetValidEnumValues(fCom.AttributeTypeId);
		    }
		    else if (fc is QuadriFeatureVersionComparison)
		    {
                var fvc = fc as QuadriFeatureVersionComparison;
                validValues = FeatureComparisonHelper.GetValidEnumValues(fvc.BasisFeatureAttribute);
		    }
		    else
		    {
                var fvc = fc as QuadriShapeAttributeComparison;
                validValues = FeatureComparisonHelper.GetValidEnumValues(fvc.ShapeAttributeType);
		    }

		    // The current value is unboxed to int, so it must hold an int and not be null.
		    var value = (int)fc.Value;

			foreach (QuadriEnumValue validValue in validValues)
			{
			    // Shape comparisons match on the enum's underlying value, and other comparisons
			    // match on its Id. EnumValueDropDownItemClicked stores the same field, so the
			    // checked item matches what is written.
			    var selected = fc is QuadriShapeAttributeComparison
			        ? (int)validValue.GetValue() == (int)fc.Value
			        : validValue.Id == value;

                var img = selected ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
				dropdown.Items.Add(validValue.ToString(false), img, (e, i) => EnumValueDropDownItemClicked(filter, fc, validValue));
			}

			return dropdown;
		}

        /// <summary>
        /// Enum menu for a composite child. The valid values come from the meta model, and the
        /// current value must be an int matching an Id.
        /// </summary>
        private ToolStripDropDownMenu CreateEnumDropdownWithValidValues(QuadriFeatureFilter filter,
                                                                        QuadriAttributeComparison attributeComparison,
                                                                        QuadriCompositeComparisonBase compositeComparison)
        {
            var dropdown = new ToolStripDropDownMenu();

		    var validValues = ComparisonTextHelper.GetValidEnumValues(attributeComparison.AttributeTypeId, Model);

		    var value = (int)attributeComparison.Value;

            foreach (var validValue in validValues)
            {
                var img = validValue.Id == value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
                dropdown.Items.Add(validValue.ToString(false), img, (e, i) => EnumValueDropDownItemClicked(filter, attributeComparison, compositeComparison, validValue));
            }

            return dropdown;
        }

        /// <summary>
        /// Enum menu for the single-comparison view, built from the meta model in the same way.
        /// </summary>
        private ToolStripDropDownMenu CreateEnumDropdownWithValidValues(QuadriAttributeComparison attributeComparison)
        {
            var dropdown = new ToolStripDropDownMenu();

            var validValues = ComparisonTextHelper.GetValidEnumValues(attributeComparison.AttributeTypeId, Model);

            var value = (int)attributeComparison.Value;

            foreach (var validValue in validValues)
            {
                var img = validValue.Id == value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage;
                dropdown.Items.Add(validValue.ToString(false), img, (e, i) => EnumValueDropDownItemClicked(attributeComparison, validValue));
            }

            return dropdown;
        }

		/// <summary>
		/// Two-item menu. A null value counts as true, so True is checked when nothing is set yet.
		/// </summary>
		private ToolStripDropDownMenu CreateBoolDropdownWithValidValues(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc)
		{
			//Default is true when no value is set
            var value = fc.Value == null || (Boolean)(fc.Value);

            var dropdown = new ToolStripDropDownMenu();
            
		    dropdown.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.True, value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage,
                    (e, i) => BoolValueDropDownItemClicked(filter, fc, true));

            dropdown.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.False, !value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage,
                    (e, i) => BoolValueDropDownItemClicked(filter, fc, false));

		    return dropdown;
		}

        /// <summary>
        /// Attribute comparison version of the True/False menu, with the same rule that null counts
        /// as true.
        /// </summary>
        private ToolStripDropDownMenu CreateBoolDropdownWithValidValues(QuadriAttributeComparison attributeComparison)
        {
            //Default is true when no value is set
            var value = attributeComparison.Value == null || (Boolean)(attributeComparison.Value);

            var dropdown = new ToolStripDropDownMenu();

            dropdown.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.True, value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage,
                    (e, i) => BoolValueDropDownItemClicked(attributeComparison, true));

            dropdown.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.False, !value ? Cyvovo.Novapoint.Core.UI.Properties.Resources.CheckAllImage : Cyvovo.Novapoint.Core.UI.Properties.Resources.UncheckAllImage,
                    (e, i) => BoolValueDropDownItemClicked(attributeComparison, false));

            return dropdown;
        }

		/// <summary>
		/// Removes the comparison, drops the whole editor row if the filter is now empty, and
		/// rebuilds.
		/// </summary>
		private void DeleteButtonClicked(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc)
		{
		    filter.RemoveFeatureComparison(fc);
            RemoveFilterIfEmpty(filter);

			CreateLayout();
		}

        /// <summary>
        /// Removes an attribute and then prunes composites left empty. For example, a list L
        /// holding a struct S with one attribute A: deleting A empties S, so S is taken out of L. L
        /// is then empty as well, so L is removed from the filter.
        /// </summary>
        private void DeleteButtonClicked(QuadriFeatureFilter filter, QuadriCompositeComparisonBase ccc, QuadriCompositeComparisonBase cc, QuadriAttributeComparison ac)
        {
            cc.RemoveComparison(ac);

            // Without a grandparent the parent is the element stored in the filter, so only it can
            // be removed.
            if (ccc == null)
            {
                if (!cc.GetComparisons().Any())
                    filter.RemoveCompositeComparison(cc);
            }
            else
            {
                if (!cc.GetComparisons().Any())
                {
                    ccc.RemoveComparison(cc);
                    if(!ccc.GetComparisons().Any())
                        filter.RemoveCompositeComparison(ccc);
                }
            }

            RemoveFilterIfEmpty(filter);

            CreateLayout();
        }

        /// <summary>
        /// Disposes this control and removes its grid row once the filter has no elements.
        /// StartEdit later skips disposed controls.
        /// </summary>
        private void RemoveFilterIfEmpty(QuadriFeatureFilter filter)
        {
            if (filter.GetElementCount() == 0)
            {
                Dispose(true);

                if (ParentRow != null)
                    ParentRow.Remove();
            }
        }

        /// <summary>
        /// Date change for a top-level comparison. With no stored value, the picker's full value is
        /// stored and nothing is written back. Otherwise the picked day is combined with the stored
        /// time; for example, day 5 picked over a stored 14:30:00 gives day 5 at 14:30:00. The
        /// result is written back when the comparison is in the filter.
        /// </summary>
        private void DatePickerValueChanged(DateTimePicker dateTimePicker, QuadriFeatureComparisonBase fc, QuadriFeatureFilter filter)
        {
            if (fc.Value == null)
            {
                fc.Value = new QuadriDateTime(dateTimePicker.Value);
                return;
            }

            // Taken before Value is replaced so the lookup uses the same object already held by
            // the filter.
            var currentIndex = filter.IndexOf(fc);
            var temp = (QuadriDateTime)fc.Value;

            var dateTime = new DateTime(dateTimePicker.Value.Year,
                                        dateTimePicker.Value.Month,
                                        dateTimePicker.Value.Day,
                                        temp.DateTime.Hour,
                                        temp.DateTime.Minute,
                                        temp.DateTime.Second);

            fc.Value = new QuadriDateTime(dateTime);

            if (currentIndex != -1)
                filter.setFeatureComparison(currentIndex, fc);
        }

        /// <summary>
        /// Same date merge for a composite child. Storing goes through ComparisonHelper using the
        /// control's FeatureFilter and CompositeParents, not a row-specific filter.
        /// </summary>
        private void DatePickerValueChanged(DateTimePicker dateTimePicker, QuadriAttributeComparison attributeComparison)
        {
            if (attributeComparison.Value == null)
            {
                attributeComparison.Value = new QuadriDateTime(dateTimePicker.Value);
                return;
            }

            var temp = (QuadriDateTime)attributeComparison.Value;

            var dateTime = new DateTime(dateTimePicker.Value.Year,
                                        dateTimePicker.Value.Month,
                                        dateTimePicker.Value.Day,
                                        temp.DateTime.Hour,
                                        temp.DateTime.Minute,
                                        temp.DateTime.Second);

            ComparisonHelper.SetValueAndUpdateFilterAndParentComparisons(FeatureFilter, CompositeParents, ref attributeComparison, new QuadriDateTime(dateTime));
        }

        /// <summary>
        /// Time change for a top-level comparison. It keeps the stored year, month and day, takes
        /// hour, minute and second from the picker, and writes back when the comparison is in the
        /// filter.
        /// </summary>
        private void TimePickerValueChanged(DateTimePicker dateTimePicker, QuadriFeatureComparisonBase fc, QuadriFeatureFilter filter)
        {
            if (fc.Value == null)
            {
                fc.Value = new QuadriDateTime(dateTimePicker.Value);
                return;
            }

            var currentIndex = filter.IndexOf(fc);
            var temp = (QuadriDateTime)fc.Value;

            var dateTime = new DateTime(temp.DateTime.Year,
                                        temp.DateTime.Month,
                                        temp.DateTime.Day,
                                        dateTimePicker.Value.Hour,
                                        dateTimePicker.Value.Minute,
                                        dateTimePicker.Value.Second);

            fc.Value = new QuadriDateTime(dateTime);

            if (currentIndex != -1)
                filter.setFeatureComparison(currentIndex, fc);
        }

        /// <summary>
        /// Time merge for a child comparison that stores the changed composite back at its index in
        /// the filter.
        /// </summary>
        private void TimePickerValueChanged(DateTimePicker dateTimePicker, QuadriCompositeComparisonBase compositeComparison, QuadriAttributeComparison attributeComparison, QuadriFeatureFilter filter)
        {
            if (attributeComparison.Value == null)
            {
                attributeComparison.Value = new QuadriDateTime(dateTimePicker.Value);
                return;
            }

            var currentIndex = filter.IndexOf(compositeComparison);
            var temp = (QuadriDateTime)attributeComparison.Value;

            var dateTime = new DateTime(temp.DateTime.Year,
                                        temp.DateTime.Month,
                                        temp.DateTime.Day,
                                        dateTimePicker.Value.Hour,
                                        dateTimePicker.Value.Minute,
                                        dateTimePicker.Value.Second);

            attributeComparison.Value = new QuadriDateTime(dateTime);

            if (currentIndex != -1)
                filter.setCompositeComparison(currentIndex, compositeComparison);
        }

        /// <summary>
        /// Time merge for the single-comparison view, stored through ComparisonHelper with the
        /// control's CompositeParents.
        /// </summary>
        private void TimePickerValueChanged(DateTimePicker dateTimePicker, QuadriAttributeComparison attributeComparison)
        {
            if (attributeComparison.Value == null)
            {
                attributeComparison.Value = new QuadriDateTime(dateTimePicker.Value);
                return;
            }

            var temp = (QuadriDateTime)attributeComparison.Value;

            var dateTime = new DateTime(temp.DateTime.Year,
                                        temp.DateTime.Month,
                                        temp.DateTime.Day,
                                        dateTimePicker.Value.Hour,
                                        dateTimePicker.Value.Minute,
                                        dateTimePicker.Value.Second);

            var qdt = new QuadriDateTime(dateTime);
            ComparisonHelper.SetValueAndUpdateFilterAndParentComparisons(FeatureFilter, CompositeParents,
                ref attributeComparison, qdt);
        }

        /// <summary>
        /// Stores typed text into a top-level comparison. Not yet in the filter means it is
        /// created; otherwise it is replaced at its index. The layout is rebuilt either way and the
        /// pending strip is dropped. Create failures are logged and rethrown.
        /// </summary>
        private void ConfirmTextbox(QuadriFeatureComparisonBase fc, object value)
        {
            // Handlers can fire while CreateLayout is tearing controls down; ignoring them then
            // avoids storing values from half-built rows and starting a nested rebuild.
            if (m_UiIsUpdating)
                return;

            m_newComparisonToolStrip = null;
            var currentIndex = FeatureFilter.IndexOf(fc);

            fc.Value = value;

            if (currentIndex < 0)
            {
                try
                {
                    FeatureFilter.Create(fc);
                }
                catch (Exception exc)
                {
                    m_Log.Error(exc.GetType().Name + " in ConfirmTextbox-FeatureFilter.Create", exc);
                    throw;
                }
            }
            else
            {
                FeatureFilter.setFeatureComparison(currentIndex, fc);
            }

            CreateLayout();
        }

        /// <summary>
        /// Stores typed text into a composite child. With no CompositeParents nothing is stored.
        /// The ref argument lets ComparisonHelper hand back a different instance, which is passed
        /// to ParentAttributeRow and used for the rebuilt single-comparison layout.
        /// </summary>
        private void ConfirmTextbox(QuadriAttributeComparison attributeComparison, object value)
        {
            if (m_UiIsUpdating)
                return;
            
            m_newComparisonToolStrip = null;

            if (!CompositeParents.Any())
                return;

            ComparisonHelper.SetValueAndUpdateFilterAndParentComparisons(FeatureFilter, CompositeParents, ref attributeComparison, value);

            ParentAttributeRow.AttributeComparison = attributeComparison;

            CreateLayout(attributeComparison);
        }

        /// <summary>
        /// For a comparison still being entered, only the pending strip's operator caption and
        /// value visibility are updated; nothing is written to the filter. An existing comparison
        /// must be in the filter, or ArgumentException is thrown, and is then stored and redrawn.
        /// </summary>
        private void OperatorDropDownItemClicked(QuadriFeatureFilter filter,
                                                 QuadriFeatureComparisonBase featureComparison,
                                                 QuadriFeatureComparisonOperators op,
                                                 bool isNew)
        {
            if (isNew)
            {
                featureComparison.Operator = op;

                if (m_newComparisonToolStrip != null)
                {
                    m_newComparisonToolStrip.Items["operatorButton"].Text = FeatureComparisonHelper.ToString(featureComparison, QuadriFeatureComparisonBase.ComparisonPart.Operator);

                    // Empty tests need no value, so the pending value item is hidden for them and
                    // shown for every other operator.
                    if (op == QuadriFeatureComparisonOperators.IsEmpty ||op == QuadriFeatureComparisonOperators.IsNotEmpty)
                        m_newComparisonToolStrip.Items["valueButton"].Visible = false;
                    else
                        m_newComparisonToolStrip.Items["valueButton"].Visible = true;
                }
            }
            else
            {
                var currentIndex = filter.IndexOf(featureComparison);

                if (-1 == currentIndex)
                    throw new ArgumentException("FeatureComparison not present in FeatureFilter");

                featureComparison.Operator = op;
                filter.setFeatureComparison(currentIndex, featureComparison);
                CreateLayout();
            }
        }

        /// <summary>
        /// Composite version of the operator change. Existing comparisons are stored by writing
        /// back the outermost composite at its filter index.
        /// </summary>
        private void OperatorDropDownItemClicked(QuadriFeatureFilter filter,
                                                 QuadriAttributeComparison attributeComparison,
                                                 QuadriCompositeComparisonBase compositeComparison,
                                                 QuadriBinaryOperator op,
                                                 bool isNew)
        {
            if (isNew)
            {
                attributeComparison.BinaryOperator = op;

                if (m_newComparisonToolStrip != null)
                {
                    m_newComparisonToolStrip.Items["operatorButton"].Text = ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator(op);

                    if (op == QuadriBinaryOperator.IsNull || op == QuadriBinaryOperator.IsNotNull)
                        m_newComparisonToolStrip.Items["valueButton"].Visible = false;
                    else
                        m_newComparisonToolStrip.Items["valueButton"].Visible = true;
                }
            }
            else
            {
                var currentIndex = filter.IndexOf(compositeComparison);

                if (-1 == currentIndex)
                    throw new ArgumentException("CompositeComparison not present in FeatureFilter");

                attributeComparison.BinaryOperator = op;
                filter.setCompositeComparison(currentIndex, compositeComparison);
                CreateLayout();
            }
        }

        /// <summary>
        /// Single-comparison version of the operator change. The last element of CompositeParents
        /// is the composite held by the filter and is written back at its index.
        /// </summary>
        private void OperatorDropDownItemClicked(QuadriAttributeComparison attributeComparison,
                                                 QuadriBinaryOperator op,
                                                 bool isNew)
        {
            if (isNew)
            {
                attributeComparison.BinaryOperator = op;

                if (m_newComparisonToolStrip != null)
                {
                    m_newComparisonToolStrip.Items["operatorButton"].Text = ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator(op);

                    if (op == QuadriBinaryOperator.IsNull || op == QuadriBinaryOperator.IsNotNull)
                        m_newComparisonToolStrip.Items["valueButton"].Visible = false;
                    else
                        m_newComparisonToolStrip.Items["valueButton"].Visible = true;
                }
            }
            else
            {
                var masterIndex = CompositeParents.Count() - 1;
                var currentIndex = FeatureFilter.IndexOf(CompositeParents[masterIndex]);

                if (-1 == currentIndex)
                    throw new ArgumentException("CompositeComparison not present in FeatureFilter");

                attributeComparison.BinaryOperator = op;
                FeatureFilter.setCompositeComparison(currentIndex, CompositeParents[masterIndex]);

                CreateLayout(attributeComparison);
            }
        }

        /// <summary>
        /// Shape comparisons store the enum's underlying value and others store its Id. A
        /// comparison not in the filter only updates the pending strip's caption. An existing one
        /// is stored and the layout rebuilt.
        /// </summary>
        private void EnumValueDropDownItemClicked(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc, QuadriEnumValue value)
        {
            var currentIndex = filter.IndexOf(fc);

            if(fc is QuadriShapeAttributeComparison)
                fc.Value = (int)value.GetValue();
            else
                fc.Value = value.Id;

            if (-1 == currentIndex)
            {
                if (m_newComparisonToolStrip != null)
                    m_newComparisonToolStrip.Items["valueButton"].Text = GetTextForValueItem(fc);
            }
            else
            {
                filter.setFeatureComparison(currentIndex, fc);
                CreateLayout();
            }
        }

        /// <summary>
        /// Stores the enum Id in a composite child. If the outer composite is in the filter it is
        /// written back and redrawn; otherwise only the pending caption is updated.
        /// </summary>
        private void EnumValueDropDownItemClicked(QuadriFeatureFilter filter,
                                                 QuadriAttributeComparison attributeComparison,
                                                 QuadriCompositeComparisonBase compositeComparison,
                                                 QuadriEnumValue value)
        {
            var currentIndex = -1;

            currentIndex = filter.IndexOf(compositeComparison);

            attributeComparison.Value = value.Id;

            if (-1 != currentIndex)
            {
                filter.setCompositeComparison(currentIndex, compositeComparison);
                CreateLayout();
                return;
            }

            if (m_newComparisonToolStrip != null)
                m_newComparisonToolStrip.Items["valueButton"].Text = ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model);
        }

        /// <summary>
        /// The value is written only when the Id differs from the current one, and the layout is
        /// rebuilt in both cases. The current value is unboxed to int, so it must not be null.
        /// </summary>
        private void EnumValueDropDownItemClicked(QuadriAttributeComparison attributeComparison, QuadriEnumValue value)
        {
            if (!CompositeParents.Any())
                return;

            var masterIndex = CompositeParents.Count() - 1;
            var currentIndex = FeatureFilter.IndexOf(CompositeParents[masterIndex]);

            if ((int)attributeComparison.Value != value.Id)
            {
                attributeComparison.Value = value.Id;

                if (-1 != currentIndex)
                    FeatureFilter.setCompositeComparison(currentIndex, CompositeParents[masterIndex]);
            }

            if (m_newComparisonToolStrip != null)
                m_newComparisonToolStrip.Items["valueButton"].Text = ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model);

            CreateLayout(attributeComparison);
        }

        /// <summary>
        /// The top-level Boolean choice follows the same rules as EnumValueDropDownItemClicked for
        /// existing and pending comparisons.
        /// </summary>
        private void BoolValueDropDownItemClicked(QuadriFeatureFilter filter, QuadriFeatureComparisonBase fc, bool value)
        {
            var currentIndex = filter.IndexOf(fc);

            fc.Value = value;

            if (-1 == currentIndex)
            {
                if (m_newComparisonToolStrip != null)
                    m_newComparisonToolStrip.Items["valueButton"].Text = GetTextForValueItem(fc);
            }
            else
            {
                filter.setFeatureComparison(currentIndex, fc);
                CreateLayout();
            }
        }

        /// <summary>
        /// Composite Boolean choice, stored by writing back the outer composite when it is in the
        /// filter.
        /// </summary>
        private void BoolValueDropDownItemClicked(QuadriFeatureFilter filter,
                                                 QuadriCompositeComparisonBase compositeComparison,
                                                 QuadriAttributeComparison attributeComparison,
                                                 bool value)
        {
            var currentIndex = filter.IndexOf(compositeComparison);

            attributeComparison.Value = value;

            if (-1 != currentIndex)
            {
                filter.setCompositeComparison(currentIndex, compositeComparison);
                CreateLayout();
                return;
            }

            if (m_newComparisonToolStrip != null)
                m_newComparisonToolStrip.Items["valueButton"].Text = ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model);
        }

        /// <summary>
        /// Single-comparison Boolean choice. If the outer composite is not found by IndexOf, it is
        /// stored through setListAttributeComparison or setStructAttributeComparison, depending on
        /// its type.
        /// </summary>
        private void BoolValueDropDownItemClicked(QuadriAttributeComparison attributeComparison, bool value)
        {
            if (!CompositeParents.Any())
                return;

            var masterIndex = CompositeParents.Count() - 1;
            var currentIndex = FeatureFilter.IndexOf(CompositeParents[masterIndex]);

            attributeComparison.Value = value;

            if (-1 != currentIndex)
            {
                FeatureFilter.setCompositeComparison(currentIndex, CompositeParents[masterIndex]);
            }
            else
            {
                var lc = CompositeParents[masterIndex] as QuadriListAttributeComparison;

                if (lc != null)
                {
                    FeatureFilter.setListAttributeComparison(lc);
                }
                else
                {
                    var sc = CompositeParents[masterIndex] as QuadriStructAttributeComparison;
                    if (sc != null)
                        FeatureFilter.setStructAttributeComparison(sc);
                }
            }

            if (m_newComparisonToolStrip != null)
                m_newComparisonToolStrip.Items["valueButton"].Text = ComparisonTextHelper.GetTextForEnumValueItem(attributeComparison, Model);

            CreateLayout(attributeComparison);
        }

        /// <summary>
        /// Builds a top-level comparison from the picked attribute kind, gives it a default value
        /// and adds it to the filter. The value item is built as new, but only to read a text box's
        /// content; it is never placed in a strip.
        /// </summary>
        internal void AddComparison(object attType)
        {
            QuadriFeatureComparisonBase fc = null;

            if (attType is QuadriBasisFeatureAttribute)
                fc = new QuadriFeatureVersionComparison((QuadriBasisFeatureAttribute)attType);
            else if (attType is QuadriAttributeType)
                fc = new QuadriFeatureComparison(attType as QuadriAttributeType);
            else if (attType is QuadriShapeAttributeType)
                fc = new QuadriShapeAttributeComparison((QuadriShapeAttributeType)attType);

            FeatureComparisonHelper.SetDefaultValue(fc);

            var valueItem = CreateValueUIComponent(FeatureFilter, fc, true);

            ApplyValueToFeatureComparison(fc, valueItem);
        }

        /// <summary>
        /// Builds attribute, struct and list comparisons nested in that order. CompositeParents is
        /// set to {struct, list}, so the list is the master element stored in the filter.
        /// </summary>
        internal void AddListOfStructComparison(object listAttribute, object structAttribute, object attribute)
        {
            var att = ComparisonHelper.CreateAttributetComparison(attribute);

            var sc = ComparisonHelper.CreateStructComparison(structAttribute, att);

            var lc = ComparisonHelper.CreateListOfStructComparison(listAttribute, sc);

            CompositeParents = new List<QuadriCompositeComparisonBase> { sc, lc };

            ComparisonHelper.SetDefaultValueUpdateFilter(FeatureFilter, CompositeParents, att, Model);

            var valueItem = CreateUiValueForAttributeComparison(att, true);

            ApplyValueToCompositeComparison(att, valueItem);
        }

        /// <summary>
        /// Attribute inside a list. The list is both the innermost and the master parent.
        /// </summary>
        internal void AddListComparison(object listAttribute, object attribute)
        {
            var att = ComparisonHelper.CreateAttributetComparison(attribute);

            var lc = ComparisonHelper.CreateListComparison(listAttribute, att);

            CompositeParents = new List<QuadriCompositeComparisonBase> { lc };

            ComparisonHelper.SetDefaultValueUpdateFilter(FeatureFilter, CompositeParents, att, Model);

            var valueItem = CreateUiValueForAttributeComparison(att, true);

            ApplyValueToCompositeComparison(att, valueItem);
        }

        /// <summary>
        /// Attribute inside a struct. The struct is both the innermost and the master parent.
        /// </summary>
        internal void AddStructComparison(object structAttribute, object attribute)
        {
            var att = ComparisonHelper.CreateAttributetComparison(attribute);

            var sc = ComparisonHelper.CreateStructComparison(structAttribute, att);

            CompositeParents = new List<QuadriCompositeComparisonBase> { sc };

            ComparisonHelper.SetDefaultValueUpdateFilter(FeatureFilter, CompositeParents, att, Model);

            var valueItem = CreateUiValueForAttributeComparison(att, true);

            ApplyValueToCompositeComparison(att, valueItem);
        }

        /// <summary>
        /// The default is applied only when the AttributeComparison property has no value, and then
        /// the given comparison is stored through ApplyValueToAttributeComparison.
        /// </summary>
        internal void AddAttributeComparison(QuadriAttributeComparison attributeComparison)
        {
            if (AttributeComparison.Value == null)
                ComparisonHelper.SetDefaultValueUpdateFilter(FeatureFilter, CompositeParents, attributeComparison, Model);

            var valueItem = CreateUiValueForAttributeComparison(attributeComparison, true);

            ApplyValueToAttributeComparison(attributeComparison, valueItem);
        }

        /// <summary>
        /// A text box sends the comparison through ConfirmTextbox, which creates or replaces it.
        /// Any other item, including null from a date picker's Return key, creates it directly and
        /// rebuilds.
        /// </summary>
        private void ApplyValueToFeatureComparison(QuadriFeatureComparisonBase newFc, ToolStripItem valueItem)
        {
            var textBoxItem = valueItem as MyToolStripTextBox;

            if (textBoxItem != null)
            {
                ConfirmTextbox(newFc, textBoxItem.GetContentAsQuadriAttributeValueType());
            }
            else
            {
                m_newComparisonToolStrip = null;
                FeatureFilter.Create(newFc);

                CreateLayout();
            }
        }

        /// <summary>
        /// A text box goes through ConfirmTextbox. Otherwise the innermost parent,
        /// CompositeParents[0], is created in the filter as a list or as a struct, depending on its
        /// type.
        /// </summary>
        private void ApplyValueToCompositeComparison(QuadriAttributeComparison attributeComparison, ToolStripItem valueItem)
        {
            {
                var textBoxItem = valueItem as MyToolStripTextBox;

                if (textBoxItem != null)
                {
                    ConfirmTextbox(attributeComparison, textBoxItem.GetContentAsQuadriAttributeValueType());
                }
                else
                {
                    m_newComparisonToolStrip = null;

                    var lc = CompositeParents[0] as QuadriListAttributeComparison;
                    
                    if(lc != null)
                        FeatureFilter.Create(lc);
                    else
                    {
                        var sc = CompositeParents[0] as QuadriStructAttributeComparison;

                        if (sc != null)
                            FeatureFilter.Create(sc);
                    }


                    CreateLayout();
                }
            }
        }

        /// <summary>
        /// Stores a single-comparison edit through the master (last) parent. It replaces the parent
        /// at its index when the filter holds it, and otherwise creates it as a list or struct.
        /// Nothing is stored without CompositeParents.
        /// </summary>
        private void ApplyValueToAttributeComparison(QuadriAttributeComparison attributeComparison, ToolStripItem valueItem)
        {
            if (!CompositeParents.Any())
                return;

            var textBoxItem = valueItem as MyToolStripTextBox;

            if (textBoxItem != null)
            {
                ConfirmTextbox(attributeComparison, textBoxItem?.GetContentAsQuadriAttributeValueType());
                return;
            }

            m_newComparisonToolStrip = null;
            int masterIndex = CompositeParents.Count() - 1;
            int currentIndex = FeatureFilter.IndexOf(CompositeParents[masterIndex]);

            if (-1 != currentIndex)
            {
                FeatureFilter.setCompositeComparison(currentIndex, CompositeParents[masterIndex]);
            }
            else
            {
                var lc = CompositeParents[masterIndex] as QuadriListAttributeComparison;

                if (lc != null)
                {
                    FeatureFilter.Create(lc);
                }
                else
                {
                    var sc = CompositeParents[masterIndex] as QuadriStructAttributeComparison;

                    if (sc != null)
                        FeatureFilter.Create(sc);
                }
            }

            CreateLayout();
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// Text box that remembers which Quadri value type it edits so its text can be turned back
        /// into a typed value, and that raises EnterKeyPressed on Return.
        /// </summary>
        internal class MyToolStripTextBox : ToolStripTextBox
        {
            public MyToolStripTextBox(QuadriValueTypes valueType)
            {
                ValueType = valueType;
            }

            public event EventHandler EnterKeyPressed;

            public QuadriValueTypes ValueType { get; private set; }

            /// <summary>
            /// Converts the text by value type. Strings and external references are returned as
            /// typed. Integer-like types give 0 when the text is not a number. Double gives the
            /// parsed number, or 0 when parsing fails. Other types give null.
            /// </summary>
            public object GetContentAsQuadriAttributeValueType()
            {
                switch (ValueType)
                {
                    case QuadriValueTypes.QuadriValueTypeString:
                    case QuadriValueTypes.QuadriValueTypeExternalReference:
                        return Text;
                    case QuadriValueTypes.QuadriValueTypeInteger:
                    case QuadriValueTypes.QuadriValueTypeSymbologyPrimitives:
                    case QuadriValueTypes.QuadriValueTypeFlags:
                        var value = 0;
                        try
                        {
                            value = Convert.ToInt32(Text);
                        }
                        catch (FormatException) { }
                        return value;
                    case QuadriValueTypes.QuadriValueTypeDouble:
                        var value2 = double.NaN;

                        // Decimal separator fixed to '.', matching the comma-to-dot replacement
                        // below, so parsing does not depend on the culture's separator.
                        var inf = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };

                        // The first match starts at the first character. For example, "12,5 m"
                        // matches "12,5", becomes "12.5" and parses to 12.5. For "abc" the match
                        // is empty, TryParse fails and the result is 0, not the NaN set above.
                        var sb = new StringBuilder(Regex.Match(Text, @"-?(\d*(,|\.?)\d*)").Value);
                        sb.Replace(',', '.');

                        double.TryParse(sb.ToString(), System.Globalization.NumberStyles.Number, inf, out value2);
                        return value2;
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Return is consumed here and raised as EnterKeyPressed. Every text box built in this
            /// control subscribes to that event, so it has a handler.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message m, Keys keyData)
            {
                if (keyData == Keys.Return)
                {
                    EnterKeyPressed(this, new EventArgs());
                    return true;
                }

                return base.ProcessCmdKey(ref m, keyData);
            }

            /// <summary>
            /// Clicking selects the whole text so a new value replaces the old one.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                this.SelectAll();
            }
        }

        #endregion

        #region Form code

        /// <summary>
        /// Also reached through RemoveFilterIfEmpty when the last comparison is removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one full-width column with a single 23-pixel row. The layout methods
        /// later fill and resize that row.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            // 
            // m_tableLayout
            // 
            this.m_tableLayout.ColumnCount = 1;
            this.m_tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayout.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayout.Name = "m_tableLayout";
            this.m_tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayout.Size = new System.Drawing.Size(1527, 583);
            this.m_tableLayout.TabIndex = 0;
            this.m_tableLayout.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.None;
            // 
            // FeatureTypeFilterEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayout);
            this.Name = "FeatureTypeFilterEditControl";
            this.Size = new System.Drawing.Size(1527, 583);
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
