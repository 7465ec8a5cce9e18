/*
 * Shows one feature type's attribute filter as rows of a grid nested under a parent row, keeping
 * those rows in step with the QuadriFeatureFilter tree under FilterRoot. Initialize must follow
 * construction: it builds the two columns, stores the host grid and subscribes to the host's
 * resize and selection events. The Create and Add methods build or reuse filters and comparisons,
 * put logical operator rows between top-level filters, and add filter, header and attribute rows.
 * Row Removed events come back here to drop orphaned rows, prune the root and stray operator rows,
 * or have the parent row clear the filter. Button and menu handlers send each click to the row it
 * came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;
using Divelements.SandGrid;
using System.Windows.Forms;
using System.Drawing;

using log4net;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Grid row that owns a nested grid of filter rows for one feature type. Its ParentRow must be
    /// a QueryGridRowBase for measuring. When the last filter row goes away, it is cleared only if
    /// it is a FeatureTypeGridRow or a FeatureTypeZeroGridRow.
    /// </summary>
    internal class NestedFeatureTypeFilterGridRow : NestedGridRow
    {
        /// <summary>
        /// Indicates if the row is read only.
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// Outer grid, set by Initialize. While it is null, AdjustSizeOfFilterColumn falls back to
        /// the nested grid's bounds and UnregisterEvents does nothing.
        /// </summary>
        private SandGrid m_HostingGrid = null;
        /// <summary>
        /// Re-entrancy guard for HandleGridSelectCallbacks. It is true while that handler changes
        /// selections, so SelectionChanged events raised by those changes return at once.
        /// </summary>
        private bool m_IgnoreSelectEvent = false;

        /// <summary>
        /// Edit and delete buttons shared by every row of the nested grid through ButtonsColumn.
        /// Their static click handlers find the target row from the event arguments.
        /// </summary>
        private GridRowButton m_EditButton;
        private GridRowButton m_DeleteRowButton;

        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Both arguments are required and are checked before any state is set. The comparison
        /// helper is built once from the model and handed to every filter row this row creates.
        /// </summary>
        public NestedFeatureTypeFilterGridRow(QuadriFeatureFilter filterRoot, QuadriModel model)
        {
            if (filterRoot == null)
            {
                throw new ArgumentNullException("filterRoot");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            Model = model;
            FilterRoot = filterRoot;
            FeatureComparisonHelper = new QuadriFeatureComparisonBaseHelper(model);
        }


        /// <summary>
        /// The finalizer detaches from the host grid's events. UnregisterEvents skips this when
        /// Initialize never ran or the host grid is already disposed.
        /// </summary>
        ~NestedFeatureTypeFilterGridRow()
        {
            UnregisterEvents();
        }

        /// <summary>
        /// Root of the tree of feature filters.
        /// </summary>
        public QuadriFeatureFilter FilterRoot { get; }

        /// <summary>
        /// Shared helper built from Model in the constructor and passed into each
        /// FeatureTypeFilterGridRow created here.
        /// </summary>
        public QuadriFeatureComparisonBaseHelper FeatureComparisonHelper { get; }

        /// <summary>
        /// Gets the grid column that contains the controls to compose the filter of the query.
        /// </summary>
        public GridColumn FilterControlColumn { get; private set; }

        /// <summary>
        /// Gets the grid column that contains the buttons.
        /// </summary>
        public GridColumn ButtonsColumn { get; private set; }

        /// <summary>
        /// The QuadriModel associated with the row.
        /// </summary>
        public QuadriModel Model { get; private set; }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="gridControl">Hosting grid control (for layout stuff).</param>
        /// <param name="readOnly">Value indicating whether the filter definition is displayed as read-only.</param>
        public void Initialize(SandGrid gridControl, bool readOnly)
        {
            // Stored first because filter rows created later read ReadOnly. InitializeColumns gets
            // the same value as an argument.
            ReadOnly = readOnly;
            // The nested grid is shown as a flat list with no tree lines, tree buttons, check
            // boxes, column headers or row headers, so only the two columns show.
            NestedGrid.ShowRootLines = false;
            NestedGrid.ShowRowHeaders = false;
            NestedGrid.ShowTreeButtons = false;
            NestedGrid.ShowTreeLines = false;
            NestedGrid.CheckBoxes = false;
            NestedGrid.ShowColumnHeaders = false;
            // RowHeaderSize only enters AdjustSizeOfFilterColumn while row headers are shown, and
            // this method turns them off.
            NestedGrid.RowHeaderSize = 20;
            NestedGrid.ShowRowHeaders = false;

            // The columns must exist before PrimaryColumn is set from FilterControlColumn. Each
            // call adds two more columns to the nested grid.
            InitializeColumns(readOnly);

            NestedGrid.PrimaryColumn = FilterControlColumn;
            // The host must be stored before RegisterEvents, which subscribes to its events.
            m_HostingGrid = gridControl;

            RegisterEvents();
        }


        /// <summary>
        /// Builds the two nested-grid columns. The filter column's width is set by hand in
        /// AdjustSizeOfFilterColumn. The buttons column is a fixed 85 pixels wide and is hidden in
        /// read-only mode.
        /// </summary>
        protected void InitializeColumns(bool readOnly)
        {
            FilterControlColumn = new GridColumn(Resources.GridColumn_FilterControl)
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.FitInAvailableSpace,
                AllowEditing = true,
                AutoSortType = ColumnAutoSortType.None,
                Visible = true,
            };

            m_EditButton = new GridRowButton()
            {
                NormalImage = Resources.EditLocationButtonNormal,
                HotImage = Resources.EditLocationButtonHot,
                PressedImage = Resources.EditLocationButtonPressed,
                Size = Resources.EditLocationButtonNormal.Size,
                ToolTipText = Resources.EditAttributeFilterToolTip
            };
            // The handlers are static and read the clicked row from GridRowButtonClickEventArgs,
            // so one button instance serves every row.
            m_EditButton.Click += EditRowButton_Click;

            m_DeleteRowButton = new GridRowButton()
            {
                NormalImage = Resources.removeButtonNormal,
                HotImage = Resources.removeButtonHot,
                PressedImage = Resources.removeButtonPressed,
                Size = Resources.removeButtonNormal.Size,
                ToolTipText = Resources.RemoveAttributeFilterToolTip
            };
            m_DeleteRowButton.Click += DeleteRowButton_Click;

            // AdjustSizeOfFilterColumn subtracts the width of 85 from the host width whether or
            // not this column is visible. Visible is what hides the edit and delete buttons in
            // read-only mode.
            ButtonsColumn = new QueryButtonsGridColumn(new GridRowButton[] { m_EditButton, m_DeleteRowButton })
            {
                AllowEditing = false,
                AutoSize = ColumnAutoSizeMode.None,
                ResizeBehavior = ElementResizeBehavior.FitInAvailableSpaceBefore,
                Padding = 5,
                AutoSortType = ColumnAutoSortType.None,
                Width = 85,
                HeaderHorizontalAlignment = StringAlignment.Far,
                CellHorizontalAlignment = StringAlignment.Far,
                Clickable = true,
                Visible = !readOnly,
            };

            // Added in this order, so the filter column sits left of the buttons column.
            NestedGrid.Columns.Add(FilterControlColumn);
            NestedGrid.Columns.Add(ButtonsColumn);
        }

        protected void AddFeatureComparisonButtonsColumn(bool readOnly)
        {
        }

        public void AddCommonComparisonButtonsColumn()
        {
        }

        /// <summary>
        /// Registers handlers for events that the grid needs to handle.
        /// </summary>
        private void RegisterEvents()
        {
            // To control the width of the filter column manually 
            // (to make it behave like we want to when the client area of the grid changes),
            // however, we want to have autosizing active otherwise
            // for the row headers may look weird.
            m_HostingGrid.ClientSizeChanged += AdjustSizeOfFilterColumn;

            // To be able to make selections that may span inside and outside nested rows.
            m_HostingGrid.SelectionChanged += HandleGridSelectCallbacks;
        }


        /// <summary>
        /// Unregisters handlers for events that the grid has registered handlers fore.
        /// </summary>
        private void UnregisterEvents()
        {
            // Both checks matter. Before Initialize the field is null, and a host grid that is
            // already disposed is left alone.
            if (m_HostingGrid != null && !m_HostingGrid.IsDisposed)
            {
                m_HostingGrid.ClientSizeChanged -= AdjustSizeOfFilterColumn;
                m_HostingGrid.SelectionChanged -= HandleGridSelectCallbacks;
            }
        }


        /// <summary>
        /// This empty override skips the base background painting, so no row background is drawn.
        /// </summary>
        protected override void DrawRowBackground(Divelements.SandGrid.Rendering.RenderingContext context)
        {
            // Remove any background.
        }


        protected override Size MeasureCore(Graphics graphics, Divelements.SandGrid.Rendering.TextFormattingInformation textFormat, bool rtl)
        {
            // Keeps the base height but takes the width from the outer grid's client width,
            // reached through ParentRow. ParentRow must be a QueryGridRowBase, or the cast throws
            // InvalidCastException.
            Size result = base.MeasureCore(graphics, textFormat, rtl);

            return new Size(((QueryGridRowBase)ParentRow).Setup.GridSetup.Grid.ClientSize.Width, result.Height);
        }

        /// <summary>
        /// Walks Parent links from the given menu item until it reaches an item with no
        /// AttributeType, so the list runs innermost first. Example: item C has type c, its parent
        /// B has type b, and B's parent A has none; the result is [c, b]. An item with no type
        /// gives an empty list.
        /// </summary>
        private List<QuadriAttributeType> GetTypesFromAttributeChain(FeatureTypeFilterContextMenuItem attributeChain)
        {
            List<QuadriAttributeType> types = new List<QuadriAttributeType>();

            if (attributeChain.AttributeType == null)
                return types;

            FeatureTypeFilterContextMenuItem current = attributeChain;

            while (current.AttributeType != null)
            {
                types.Add(current.AttributeType);
                current = current.Parent;
            }

            return types;
        }

        /// <summary>
        /// Create new feature comparison filter (with an attribute name as the property) based on an attribute and then try to start editing.
        /// </summary>
        /// <param name="attType">QuadriAttributeType that will be the property of the newly created comparison.</param>
        internal void CreateAndEditNewComparison(QuadriAttributeType attType, FeatureTypeFilterContextMenuItem attributeChain)
        {
            m_Log.Debug($"CreateAndEditNewComparison [{nameof(attType)}:{attType}, {nameof(attributeChain)}:{attributeChain}]");

            // It counts as a sub-query when the parent item has an attribute type and either that
            // type or the current item's type holds a qCITY_OBJECT value. In that branch the
            // method only builds the "FeatureTypeId.attributeId" text that the closing debug line
            // logs; no row is created.
            bool isSubQuery = attributeChain.Parent?.AttributeType != null &&
                       (attributeChain.Parent.AttributeType.ValueType == QuadriAttributeValueType.qCITY_OBJECT ||
                        attributeChain.AttributeType.ValueType == QuadriAttributeValueType.qCITY_OBJECT);
            string newAttributeTypeString = "";

            if (isSubQuery)
            {
                newAttributeTypeString = $"{attributeChain.FeatureType.FeatureTypeId}.{attType.Id}";
            }
            else
            {
                // Otherwise the menu chain decides the path. A chain with attribute types goes
                // through the composite path, which builds nested struct or list comparisons and
                // returns the attribute row to edit. A chain without types reuses or creates a
                // plain attribute row keyed by the attribute id.
                List<QuadriAttributeType> types           = GetTypesFromAttributeChain(attributeChain);
                if (types != null && types.Any())
                {
                    AttributeComparisonRow row = CreateComparisonsAndMatchingRowsForCompositeComparison(types, attType);
                    // The returned row is selected before editing starts on it.
                    row.Selected = true;
                    row.EditNewAttributeComparison();
                }
                else
                {
                    // The text of the id is the key that CreateOrGetMatchingRowForAttribute
                    // matches on.
                    FeatureTypeFilterGridRow row = CreateOrGetMatchingRowForAttribute(attType.Id.ToString());
                    row.CreateAndEditNewFeatureAttributeComparison(attType, attributeChain);
                }

                // The resize runs after the rows are added, so the filter column fits the current
                // host width. Sender and args are null here and only show up in the log.
                AdjustSizeOfFilterColumn(null, null);
            }

            m_Log.Debug($"/CreateAndEditNewComparison [{nameof(isSubQuery)}:{isSubQuery}, {nameof(newAttributeTypeString)}:{newAttributeTypeString}]");
        }


        /// <summary>
        /// Create new feature comparison filter (with an attribute name as the property) based on an attribute and then try to start editing.
        /// </summary>
        /// <param name="attType">QuadriAttributeType that will be the property of the newly created comparison.</param>
        internal void CreateAndEditNewComparison(QuadriBasisFeatureAttribute attType)
        {
            m_Log.Debug($"CreateAndEditNewComparison [{nameof(attType)}:{attType}]");

            string newName = attType.ToString(); // We can't directly use the value as a FeatureAttributeType!!
            // Basis attributes are keyed by their ToString text instead of an id. Choosing the
            // same attribute again therefore reaches the row that
            // CreateOrGetMatchingRowForAttribute finds for that text.
            FeatureTypeFilterGridRow row = CreateOrGetMatchingRowForAttribute(newName);
            row.CreateAndEditNewFeatureAttributeComparison(attType);

            AdjustSizeOfFilterColumn(null, null);
        }


        /// <summary>
        /// Same flow as the basis-attribute overload, for shape attributes. It keys the row by the
        /// text of shapeAttType, lets that row create and edit the comparison, then resizes the
        /// filter column.
        /// </summary>
        internal void CreateAndEditNewComparison(QuadriShapeAttributeType shapeAttType)
        {
            m_Log.Debug($"CreateAndEditNewComparison [{nameof(shapeAttType)}:{shapeAttType}]");

            string newName = shapeAttType.ToString(); // We can't directly use the value as a FeatureAttributeType!!
            FeatureTypeFilterGridRow row = CreateOrGetMatchingRowForAttribute(newName);
            row.CreateAndEditNewFeatureAttributeComparison(shapeAttType);

            AdjustSizeOfFilterColumn(null, null);
        }


        /// <summary>
        /// Returns the existing row for attributeTypeString or appends a new one. A row matches
        /// only if its first feature comparison uses qEXIST and its AttributeTypeString equals the
        /// key exactly; a row with no first comparison never matches. A new row gets its own filter
        /// from FilterRoot.Create, may have an operator row put in before it, and is hooked to
        /// NestedFilterRow_Removed.
        /// </summary>
        internal FeatureTypeFilterGridRow CreateOrGetMatchingRowForAttribute(string attributeTypeString)
        {
            FeatureTypeFilterGridRow matchingRow = NestedGrid.Rows.OfType<FeatureTypeFilterGridRow>()
                .FirstOrDefault(row => row.LogicalEntity.getFeatureComparison(0)?.Operator == QuadriFeatureComparisonOperators.qEXIST
                                       && String.Equals(row.AttributeTypeString, attributeTypeString));
            m_Log.Debug($"CreateOrGetMatchingRowForAttribute [{nameof(attributeTypeString)}:{attributeTypeString}, {nameof(matchingRow)}:{matchingRow}]");
            
            if (matchingRow != null)
                return matchingRow;
            
            // Create returns the new element, which is cast to QuadriFeatureFilter. The
            // comparisons inside the new filter are joined by OR.
            QuadriFeatureFilter newFilter        = (QuadriFeatureFilter) FilterRoot.Create(FilterElementTypes.Filter);
            newFilter.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            // The element count is read after Create. At exactly 2 the root switches to OR and the
            // operator row gets true as its last argument; at 2 or more an operator row goes in
            // before the new row. For counts 1, 2 and 3: no operator row; an operator row with
            // true and the root set to OR; an operator row with false and the root operator
            // unchanged.
            bool wasInitiallyFilterGroup         = FilterRoot.GetElementCount(FilterElementTypes.Filter) == 2;
            bool wasInitiallyMultipleComparisons = FilterRoot.GetElementCount(FilterElementTypes.Filter) >= 2;
            if (wasInitiallyFilterGroup)
            {
                FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            }
            
            if (wasInitiallyMultipleComparisons)
            {
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, wasInitiallyFilterGroup));
            }

            // The new row shares this row's comparison helper and read-only state, and the
            // initializer sets its key.
            matchingRow = new FeatureTypeFilterGridRow(newFilter, this, FeatureComparisonHelper, ReadOnly)
            {
                AttributeTypeString = attributeTypeString
            };
            // When the row is removed, NestedFilterRow_Removed runs. It clears the parent's filter
            // when no filter rows remain, or else resets the root operator and prunes operator
            // rows.
            matchingRow.Removed +=  NestedFilterRow_Removed;
            
            // Appended at the end of the nested grid, after any operator row just added.
            NestedGrid.Rows.Add(matchingRow);

            return matchingRow;
        }

        /// <summary>
        /// Works like CreateOrGetMatchingRowForAttribute, but matches only on the attribute id
        /// text, with no operator check. It also records up to two enclosing attribute ids on the
        /// new row.
        /// </summary>
        internal FeatureTypeFilterGridRow CreateOrGetMatchingRowForCompositeComparisonAttribute(List<QuadriAttributeType> parentAttributes, 
                                                                                                QuadriAttributeType attributeType)
        {
            FeatureTypeFilterGridRow matchingRow = NestedGrid.Rows.OfType<FeatureTypeFilterGridRow>()
                                                                  .FirstOrDefault(row => String.Equals(row.AttributeTypeString, attributeType.Id.ToString()));
            if (matchingRow != null)
                return matchingRow;
            
            QuadriFeatureFilter newFilter        = (QuadriFeatureFilter) FilterRoot.Create(FilterElementTypes.Filter);
            newFilter.QuadriLogicalOperator      = QuadriLogicalOperators.qOR;
            bool wasInitiallyFilterGroup         = FilterRoot.GetElementCount(FilterElementTypes.Filter) == 2;
            bool wasInitiallyMultipleComparisons = FilterRoot.GetElementCount(FilterElementTypes.Filter) >= 2;
            if (wasInitiallyFilterGroup)
            {
                FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            }
            
            if (wasInitiallyMultipleComparisons)
            {
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, wasInitiallyFilterGroup));
            }

            // attributesCount is one less than the number of parents. With one parent it is 0 and
            // both parent strings stay empty. With two or more it is 1 or higher,
            // ParentAttributeTypeString gets parentAttributes[0] and
            // GrandParentAttributeTypeString gets parentAttributes[1]. An empty list gives -1 and
            // empty strings.
            int attributesCount = parentAttributes.Count - 1; // If the count > 0, this is a composite attribute.
            matchingRow = new FeatureTypeFilterGridRow(newFilter, this, FeatureComparisonHelper, ReadOnly)
            {
                AttributeTypeString      = attributeType.Id.ToString(),
                ParentAttributeTypeString    = attributesCount > 0 ? parentAttributes[0].Id.ToString() : string.Empty, 
                GrandParentAttributeTypeString = attributesCount >= 1 ? parentAttributes[1].Id.ToString() : string.Empty
            };

            matchingRow.Removed += NestedFilterRow_Removed;
            NestedGrid.Rows.Add(matchingRow);

            return matchingRow;
        }


        /// <summary>
        /// Finds or creates the row for a member of a struct held inside a list attribute. Matching
        /// uses attributeTypeString alone. The new row records the struct id as its parent and the
        /// list id as its grandparent.
        /// </summary>
        internal FeatureTypeFilterGridRow CreateOrGetMatchingRowForStructInListAttribute(string listAttributeTypeString, 
                                                                                         string structAttributeTypeString, 
                                                                                         string attributeTypeString)
        {
            FeatureTypeFilterGridRow matchingRow = NestedGrid.Rows.OfType<FeatureTypeFilterGridRow>()
                                                                  .FirstOrDefault(row => String.Equals(row.AttributeTypeString, attributeTypeString));
            if (matchingRow != null)
                return matchingRow;

            QuadriFeatureFilter newFilter = (QuadriFeatureFilter) FilterRoot.Create(FilterElementTypes.Filter);
            newFilter.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            bool wasInitiallyFilterGroup         = FilterRoot.GetElementCount(FilterElementTypes.Filter) == 2;
            bool wasInitiallyMultipleComparisons = FilterRoot.GetElementCount(FilterElementTypes.Filter) >= 2;
            if (wasInitiallyFilterGroup)
            {
                FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            }
            
            if (wasInitiallyMultipleComparisons)
            {
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, wasInitiallyFilterGroup));
            }

            matchingRow = new FeatureTypeFilterGridRow(newFilter, this, FeatureComparisonHelper, ReadOnly)
            {
                AttributeTypeString      = attributeTypeString,
                ParentAttributeTypeString    = structAttributeTypeString, // Struct inside list
                GrandParentAttributeTypeString = listAttributeTypeString
            };

            matchingRow.Removed += NestedFilterRow_Removed;
            NestedGrid.Rows.Add(matchingRow);

            return matchingRow;
        }

        /// <summary>
        /// Finds or creates the row for a direct member of a struct attribute. The new row records
        /// only the struct id as its parent.
        /// </summary>
        internal FeatureTypeFilterGridRow CreateOrGetMatchingRowForStructAttribute(string structAttributeTypeString, string attributeTypeString)
        {
            FeatureTypeFilterGridRow matchingRow = NestedGrid.Rows.OfType<FeatureTypeFilterGridRow>()
                                                                  .FirstOrDefault(row => String.Equals(row.AttributeTypeString, attributeTypeString));
            if (matchingRow != null)
                return matchingRow;
            
            QuadriFeatureFilter newFilter = (QuadriFeatureFilter) FilterRoot.Create(FilterElementTypes.Filter);
            newFilter.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            bool wasInitiallyFilterGroup         = FilterRoot.GetElementCount(FilterElementTypes.Filter) == 2;
            bool wasInitiallyMultipleComparisons = FilterRoot.GetElementCount(FilterElementTypes.Filter) >= 2;
            // Unlike the other Create methods, this one sets the root operator to AND when the
            // count is exactly 2.
            if (wasInitiallyFilterGroup)
            {
                FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qAND;
            }
            
            if (wasInitiallyMultipleComparisons)
            {
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, wasInitiallyFilterGroup));
            }

            matchingRow = new FeatureTypeFilterGridRow(newFilter, this, FeatureComparisonHelper, ReadOnly)
            {
                AttributeTypeString      = attributeTypeString,
                ParentAttributeTypeString    = structAttributeTypeString
            };

            matchingRow.Removed += NestedFilterRow_Removed;
            NestedGrid.Rows.Add(matchingRow);

            return matchingRow;
        }

        /// <summary>
        /// Adds a row for an existing filter without touching FilterRoot. An operator row goes in
        /// first whenever the grid already has rows, with true as its last argument only when
        /// exactly one row is present. An empty grid gets just the row; one row gets an operator
        /// row (true) plus the row; three rows get an operator row (false) plus the row.
        /// </summary>
        internal void AddFeatureFilter(QuadriFeatureFilter logicalEntity, string attributeIdString)
        {
            AddFeatureComparisonButtonsColumn(ReadOnly);
           
            FeatureTypeFilterGridRow matchingRow = new FeatureTypeFilterGridRow(logicalEntity, this, FeatureComparisonHelper, ReadOnly)
            {
                AttributeTypeString = attributeIdString
            };

            matchingRow.Removed += NestedFilterRow_Removed;

            if (NestedGrid.Rows.Count > 0)
            {
                bool oneComparisonExists = NestedGrid.Rows.Count == 1;
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, oneComparisonExists));
            }

            NestedGrid.Rows.Add(matchingRow);
        }

        /// <summary>
        /// Adds a new struct comparison of compositeAttributeType that holds a fresh attribute
        /// comparison for attType, shows rows for both, and starts editing the attribute. The last
        /// entry of compositeParents is the context; an empty list returns without changes.
        /// </summary>
        internal void CreateAndEditNewCompositeWithAttributeComparison(QuadriAttributeType attType, 
                                                                       QuadriAttributeType compositeAttributeType, 
                                                                       QuadriFeatureFilter selectedFilter, 
                                                                       List<QuadriCompositeComparisonBase> compositeParents)
        {
            if (compositeParents.Count == 0)
            {
                return;
            }

            int contextCompositeParentIndex = compositeParents.Count - 1;
            // Position of the context parent in selectedFilter, or -1 when IndexOf does not find
            // it. The write-back further down checks this value.
            int contextCompositeParentInFilterIndex = selectedFilter.IndexOf(compositeParents[contextCompositeParentIndex]);
            // With more than one parent, an operator row goes in only when the context already
            // holds comparisons. Its dropdown is enabled when the context holds exactly one.
            if (compositeParents.Count > 1)
            {
                FeatureTypeFilterLogicalOperatorRow operatorRow;
                if (compositeParents[contextCompositeParentIndex].GetComparisons().Count > 0)
                {
                    bool enableOperatorDropdown = compositeParents[contextCompositeParentIndex].GetComparisons().Count == 1;
                    operatorRow = new FeatureTypeFilterLogicalOperatorRow(selectedFilter, this, enableOperatorDropdown);
                    NestedGrid.Rows.Add(operatorRow);
                }
            }
            
            // The struct comparison wraps the new attribute comparison before any row is built
            // from it.
            QuadriStructAttributeComparison structComparison = ComparisonHelper.CreateStructComparison(compositeAttributeType);
            QuadriAttributeComparison       attributeComparison       = ComparisonHelper.CreateAttributetComparison(attType);
            
            structComparison.AddComparison(attributeComparison);
            
            List<QuadriCompositeComparisonBase> parents = null;
            // The new struct is attached to the context only when the context is not the first
            // parent. With a single parent, parents stays null and the header row gets no parents.
            if (contextCompositeParentIndex >= 1)
            {
                parents      = new List<QuadriCompositeComparisonBase>() {compositeParents[contextCompositeParentIndex]};
            }
            
            FeatureTypeFilterComparisonRow filterRowItem = new FeatureTypeFilterComparisonRow(selectedFilter, parents, structComparison, this, Model, showStructMemberButton: true, false);
            NestedGrid.Rows.Add(filterRowItem);
            filterRowItem.Removed += NestedFilterRow_Removed;
            
            List<QuadriCompositeComparisonBase> newComparisonParents = new List<QuadriCompositeComparisonBase> {structComparison};
            if (parents != null)
            {
                // Attaches the new struct to the context parent. If that parent was found in
                // selectedFilter, it is then set again at the same index.
                parents[0].AddComparison(structComparison);

                if (-1 != contextCompositeParentInFilterIndex)
                {
                    selectedFilter.setCompositeComparison(contextCompositeParentInFilterIndex, parents[0]);
                }
            }
            
            // The attribute row's parent list holds only the new struct. Its Removed event goes to
            // AttributeComparisonRow_Removed.
            AttributeComparisonRow filterRow = new AttributeComparisonRow(selectedFilter, this, newComparisonParents, attributeComparison, ReadOnly);
            NestedGrid.Rows.Add(filterRow);
            filterRow.Removed += AttributeComparisonRow_Removed;
            
            filterRow.EditNewAttributeComparison();
        }

        /// <summary>
        /// Appends an attribute comparison row for attType under the given composite parents and
        /// starts editing it. The row goes at the end of the nested grid.
        /// </summary>
        internal void CreateAndEditAttributeComparison(QuadriAttributeType attType, QuadriFeatureFilter selectedFilter, List<QuadriCompositeComparisonBase> compositeParents)
        {
            QuadriAttributeComparison       comparison                = ComparisonHelper.CreateAttributetComparison(attType);
            AttributeComparisonRow filterComparisonRow = new AttributeComparisonRow(selectedFilter, this, compositeParents, comparison, ReadOnly);

            NestedGrid.Rows.Add(filterComparisonRow);
            filterComparisonRow.Removed += AttributeComparisonRow_Removed;

            filterComparisonRow.EditNewAttributeComparison();
        }
        
        /// <summary>
        /// Builds a new filter whose comparison tree holds attributeType inside up to two enclosing
        /// struct or list comparisons taken from parentAttributes, innermost first. It then adds a
        /// header row and an attribute row and returns the attribute row for editing. Entries after
        /// index 1 are not used.
        /// </summary>
        internal AttributeComparisonRow CreateComparisonsAndMatchingRowsForCompositeComparison(List<QuadriAttributeType> parentAttributes,
                                                                                               QuadriAttributeType attributeType)
        {
            QuadriFeatureFilter newFilter        = (QuadriFeatureFilter) FilterRoot.Create(FilterElementTypes.Filter);
            newFilter.QuadriLogicalOperator      = QuadriLogicalOperators.qOR;
            // The count is read once here, after Create, and drives both the root operator and the
            // operator row, as in CreateOrGetMatchingRowForAttribute.
            int elemCount                        = FilterRoot.GetElementCount(FilterElementTypes.Filter);
            bool wasInitiallyFilterGroup         = elemCount == 2;
            bool wasInitiallyMultipleComparisons = elemCount >= 2;

            if (wasInitiallyFilterGroup)
            {
                FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qOR;
            }
            
            if (wasInitiallyMultipleComparisons)
            {
                NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(FilterRoot, this, wasInitiallyFilterGroup));
            }
            
            QuadriAttributeComparison      attributeComparison = ComparisonHelper.CreateAttributetComparison(attributeType);
            QuadriCompositeComparisonBase grandStructComparison = null;
            QuadriCompositeComparisonBase structComparison = null;
            // With attributesCount 0, only parentAttributes[0] wraps the attribute. With 1 or
            // more, parentAttributes[1] also wraps that wrapper. Only the qSTRUCT and qLIST value
            // types produce a wrapper.
            int attributesCount = parentAttributes.Count - 1; // If the count > 0, this is a composite attribute.
            
            if (attributesCount >= 0)
            {
                if (parentAttributes[0].ValueType == QuadriAttributeValueType.qSTRUCT)
                {
                    // The innermost enclosing attribute becomes a struct or list comparison that
                    // already holds the attribute comparison.
                    grandStructComparison = ComparisonHelper.CreateStructComparison(parentAttributes[0], attributeComparison);
                }
                else if (parentAttributes[0].ValueType == QuadriAttributeValueType.qLIST)
                {
                    grandStructComparison = ComparisonHelper.CreateListComparison(parentAttributes[0], attributeComparison);
                }
            }

            if (attributesCount >= 1)
            {
                if (parentAttributes[1].ValueType == QuadriAttributeValueType.qSTRUCT)
                {
                    // The second enclosing attribute wraps the first wrapper. For types [b
                    // (struct), a (list)], the tree is list a, holding struct b, holding the
                    // attribute.
                    structComparison = ComparisonHelper.CreateStructComparison(parentAttributes[1]);
                    structComparison.AddComparison(grandStructComparison);
                }
                else if (parentAttributes[1].ValueType == QuadriAttributeValueType.qLIST)
                {
                    structComparison = ComparisonHelper.CreateListComparison(parentAttributes[1]);
                    structComparison.AddComparison(grandStructComparison);
                }
            }

            // The outermost wrapper is set on the filter. Its comparison type picks the list or
            // the struct setter, and the as-cast gives the matching type.
            if (structComparison != null)
            {
                if (((QuadriComparisonBase) structComparison).GetQuadriComparisonType() == QuadriComparisonType.T_LIST)
                {
                    newFilter.setListAttributeComparison(structComparison as QuadriListAttributeComparison);
                }
                else
                {
                    newFilter.setStructAttributeComparison(structComparison as QuadriStructAttributeComparison);
                }
            }
            else if (grandStructComparison != null)
            {
                if (((QuadriComparisonBase) grandStructComparison).GetQuadriComparisonType() == QuadriComparisonType.T_LIST)
                {
                    newFilter.setListAttributeComparison(grandStructComparison as QuadriListAttributeComparison);
                }
                else
                {
                    newFilter.setStructAttributeComparison(grandStructComparison as QuadriStructAttributeComparison);
                }
            }

            AddCommonComparisonButtonsColumn();

            FeatureTypeFilterComparisonRow filterRowItem;
            // The header row shows the inner wrapper. Its parent list holds the outer wrapper when
            // there is one and is empty otherwise.
            if (structComparison == null)
            {
                filterRowItem = new FeatureTypeFilterComparisonRow(newFilter,
                                                                   new List<QuadriCompositeComparisonBase>(),
                                                                   grandStructComparison,
                                                                   this, Model, showStructMemberButton: true, false);
            }
            else
            {
                filterRowItem = new FeatureTypeFilterComparisonRow(newFilter,
                                                                   new List<QuadriCompositeComparisonBase>() {structComparison},
                                                                   grandStructComparison,
                                                                   this, Model, showStructMemberButton: true, false);
            }
            
            NestedGrid.Rows.Add(filterRowItem);
            filterRowItem.Removed += NestedFilterRow_Removed;

            // The attribute row's parents run innermost first: the inner wrapper, then the outer
            // one if present. This row is created with readOnly false whatever ReadOnly holds.
            List<QuadriCompositeComparisonBase> parents = new List<QuadriCompositeComparisonBase>() {grandStructComparison};
            if (structComparison != null)
            {
                parents.Add(structComparison);
            }
            AttributeComparisonRow filterRow = new AttributeComparisonRow(newFilter, this, parents, attributeComparison, readOnly: false);
            filterRow.Removed += AttributeComparisonRow_Removed;
            NestedGrid.Rows.Add(filterRow);
            
            return filterRow;
        }

        /// <summary>
        /// Rebuilds rows for an existing list comparison. A struct member gets its own header row
        /// with the list as parent, and its members are added through AddStructComparisonSubRows. A
        /// basic member gets an attribute row with the list as parent. The list's own header row is
        /// added only when the first member is basic, because startPosition turns false after the
        /// first member of either kind.
        /// </summary>
        internal void AddListComparisonSubRows(QuadriFeatureFilter featureFilter, QuadriListAttributeComparison listComparison)
        {
            List<QuadriComparisonBase> comparisons = listComparison.GetComparisons();
            int count = 0;
            bool startPosition = true;
            List<QuadriCompositeComparisonBase> parents = new List<QuadriCompositeComparisonBase> {listComparison};
            foreach (QuadriComparisonBase comparison in comparisons)
            {
                if (comparison.GetQuadriComparisonType() == QuadriComparisonType.T_STRUCT)
                {
                    AddCommonComparisonButtonsColumn();

                    FeatureTypeFilterComparisonRow filterRowItem = new FeatureTypeFilterComparisonRow(featureFilter, 
                                                                                                      parents, 
                                                                                                      comparison as QuadriStructAttributeComparison,
                                                                                                      this, Model, showStructMemberButton: true, false);
                    NestedGrid.Rows.Add(filterRowItem);
                    filterRowItem.Removed += NestedFilterRow_Removed;

                    // The struct's members come after its header. Passing the list as parent stops
                    // AddStructComparisonSubRows from adding a second header for the same struct.
                    AddStructComparisonSubRows(featureFilter, parents, comparison as QuadriStructAttributeComparison);
                }
                else if (comparison.GetQuadriComparisonType() == QuadriComparisonType.T_BASIC)
                {
                    AddCommonComparisonButtonsColumn();

                    if (startPosition)
                    {
                        FeatureTypeFilterComparisonRow filterRowItem = new FeatureTypeFilterComparisonRow(featureFilter, 
                                                                                                          null, 
                                                                                                          listComparison,
                                                                                                          this, Model, showStructMemberButton: false, false);
                        NestedGrid.Rows.Add(filterRowItem);
                        filterRowItem.Removed += NestedFilterRow_Removed;
                    }

                    // The cast expects a T_BASIC member to be a QuadriAttributeComparison; any
                    // other type throws InvalidCastException.
                    AttributeComparisonRow filterRow = new AttributeComparisonRow(featureFilter, 
                                                                                   this, 
                                                                                   parents, 
                                                                                   (QuadriAttributeComparison) comparison,
                                                                                   ReadOnly);
                    NestedGrid.Rows.Add(filterRow);
                    filterRow.Removed += AttributeComparisonRow_Removed;
                }

                startPosition = false;
                count++;
            }
        }

        /// <summary>
        /// Adds rows for a struct comparison's members. Outside a list, a header row for the struct
        /// comes before the first member; inside a list (compositeParents[0] is a list comparison)
        /// the caller has already added it. Each basic member gets an attribute row; other members
        /// get no row, and an empty struct gets no rows at all.
        /// </summary>
        internal void AddStructComparisonSubRows(QuadriFeatureFilter featureFilter, 
                                                 List<QuadriCompositeComparisonBase> compositeParents, 
                                                 QuadriStructAttributeComparison structComparison)
        {
            QuadriListAttributeComparison listAttributeComparison = null;
            if (compositeParents != null && compositeParents.Count >= 1)
            {
                // A list is recognised only in the first parent slot; the as-cast gives null for
                // anything else.
                listAttributeComparison = compositeParents[0] as QuadriListAttributeComparison;
            }

            bool startPosition = true;
            List<QuadriComparisonBase> comparisons = structComparison.GetComparisons();
            int count = 0;

            AddCommonComparisonButtonsColumn();

            foreach (QuadriComparisonBase comparison in comparisons)
            {
                // startPosition makes the header appear once, before the first member.
                if (startPosition && null == listAttributeComparison)
                {
                    AddCommonComparisonButtonsColumn();
                    FeatureTypeFilterComparisonRow filterRowItem = new FeatureTypeFilterComparisonRow(featureFilter, 
                                                                                                      compositeParents,
                                                                                                      structComparison,
                                                                                                      this, Model, showStructMemberButton: true, false);
                    NestedGrid.Rows.Add(filterRowItem);
                    filterRowItem.Removed += NestedFilterRow_Removed;

                    startPosition = false;
                }

                if (comparison.GetQuadriComparisonType() == QuadriComparisonType.T_BASIC)
                {
                    AddCommonComparisonButtonsColumn();

                    List<QuadriCompositeComparisonBase> newComposite;

                    // The parent order is innermost first: the struct, then its enclosing list.
                    if (listAttributeComparison != null)
                    {
                        newComposite = new List<QuadriCompositeComparisonBase> {structComparison, listAttributeComparison};
                    }
                    else
                    {
                        newComposite = new List<QuadriCompositeComparisonBase> {structComparison};
                    }

                    AttributeComparisonRow filterRow = new AttributeComparisonRow(featureFilter, 
                                                                                  this, 
                                                                                  newComposite,
                                                                                  (QuadriAttributeComparison) comparison,
                                                                                  ReadOnly);
                    NestedGrid.Rows.Add(filterRow);
                    filterRow.Removed += AttributeComparisonRow_Removed;
                    ++count;
                }
            }
        }

        /// <summary>
        /// Triggers a row redraw in the nested grid.
        /// </summary>
        public void TriggerRedraw()
        {
            RedrawNeeded();
        }

        /// <summary>
        /// Checks to see if the top-level filter operator rows should be show;
        /// this is the case to hide the filter operator rows when there is only a single filter condition.
        /// </summary>
        private void UpdateOperatorRows()
        {
            // Delete any filter operator that is first, last, or follows another filter operator or a composite comparison row.
            bool previousWasFilterOperator = false;
            // The flags describe the last row kept before the current index; removed rows do not
            // change them.
            bool previousWasCompositeComparison = false;
            // Holds the first operator row that survives the scan.
            FeatureTypeFilterLogicalOperatorRow lastFilterWithOperator = null;

            int index = 0;
            // Rows.Count is read again on each pass because rows are removed during the loop.
            while (index < NestedGrid.Rows.Count)
            {
                GridRow row = NestedGrid.Rows[index];

                if (row is FeatureTypeFilterLogicalOperatorRow)
                {
                    bool isFirst = (index == 0);
                    // isLast is measured against the current count, so it takes account of
                    // removals made earlier in the scan.
                    bool isLast = (index + 1 == NestedGrid.Rows.Count);

                    if (isFirst || previousWasFilterOperator || previousWasCompositeComparison || isLast)
                    {
                        // After a removal the index stays put, so the row that moved into this
                        // slot is checked next. Example, with F1 and F2 as filter rows that are
                        // not header rows: in [Op, F1, Op, Op, F2, Op], the first Op goes (first),
                        // the second stays, the third goes (follows an operator) and the last goes
                        // (last). That leaves [F1, Op, F2].
                        NestedGrid.Rows.Remove(row);
                        continue;
                    }
                    else
                    {
                        // First time.
                        if (lastFilterWithOperator == null)
                        {
                            lastFilterWithOperator = row as FeatureTypeFilterLogicalOperatorRow;
                        }
                    }

                    previousWasFilterOperator = true;
                    previousWasCompositeComparison = false;
                }
                else
                {
                    previousWasFilterOperator = false;
                    // A FeatureTypeFilterComparisonRow directly before an operator row causes that
                    // operator row to be removed.
                    previousWasCompositeComparison = row is FeatureTypeFilterComparisonRow;
                }

                ++index;
            }

            // Only the first surviving operator row is switched to show its dropdown; the others
            // are left as they are.
            if (lastFilterWithOperator != null)
            {
                // Only display the filter operator of the first element that has one...
                lastFilterWithOperator.ShowOperatorDropDown = true;
            }
        }


        /// <summary>
        /// Sets the width of the column.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event-specific arguments.</param>
        public void AdjustSizeOfFilterColumn(object sender, EventArgs e)
        {
            int rowHeaderWidth = NestedGrid.ShowRowHeaders ? NestedGrid.RowHeaderSize : 0;
            
            // Falls back to the nested grid's own bounds when Initialize has not set a host grid.
            int hostWidth = m_HostingGrid?.ClientSize.Width ?? NestedGrid.Bounds.Width;
            int oldWidth = FilterControlColumn.Width;

            // The host width is split between the two columns: the filter column gets what is left
            // after the buttons column (85), the row header (0 while row headers are hidden), the
            // indentation and 3 more pixels. For a host 600 wide with indentation 16, that is 600
            // - 85 - 0 - 16 - 3 = 496. System.Math.Max keeps the width at zero when the grid is narrower
            // than the fixed parts.
            int newWidth = System.Math.Max(0, hostWidth - ButtonsColumn.Width - rowHeaderWidth - NestedGrid.IndentationSize - 3); // The rest weird, but empirical subtraction to avoid horizontal scrolling.
            FilterControlColumn.Width = newWidth;

            // Captured only so the debug line can log the name of the calling method from frame 1.
            var codeRight = new System.Diagnostics.StackTrace();

            m_Log.Debug($"AdjustSizeOfFilterColumn(sender:{sender}, e:{e}) " +
                        $"[rowHeaderWidth:{rowHeaderWidth}, oldWidth:{oldWidth}, newWidth:{newWidth}, " +
                        $"hostWidth:{hostWidth}, actual new width:{FilterControlColumn.Width}, " +
                        $"caller:{codeRight.GetFrame(1)?.GetMethod()?.Name}]");
        }

        /// <summary>
        /// Keeps selections in the nested grid and the host grid in step. Selecting inside this
        /// row's nested grid selects the parent row in the host instead, except that selected
        /// operator rows are simply deselected. Selecting something else in the host clears the
        /// nested selection.
        /// </summary>
        private void HandleGridSelectCallbacks(object sender, SelectionChangedEventArgs e)
        {
            // Changing Selected or clearing selections below can raise SelectionChanged again. The
            // flag makes those nested calls return at once, and the finally block resets it even
            // on the early returns.
            if (m_IgnoreSelectEvent)
                return;
            try
            {
                m_IgnoreSelectEvent = true;
                // Events from nested grids arrive here too; only this row's own nested grid is
                // handled.
                if (e.Grid.IsNested)
                {
                    if (e.Grid != NestedGrid) // Not my grid.
                        return;

                    if (NestedGrid.SelectedElements.Count > 0)
                    {
                        var filterComparisonOperators = new List<FeatureTypeFilterLogicalOperatorRow>();
                        filterComparisonOperators.AddRange(NestedGrid.SelectedElements.OfType<FeatureTypeFilterLogicalOperatorRow>());

                        // If any operator rows are in the selection, they are deselected and
                        // nothing else changes.
                        if (filterComparisonOperators.Any())
                        {
                            foreach (FeatureTypeFilterLogicalOperatorRow el in filterComparisonOperators)
                            {
                                el.Selected = false;
                            }
                        }
                        else
                        {
                            // Otherwise the host's selection is replaced by this row's parent row,
                            // while the nested selection stays as it is.
                            m_HostingGrid.SelectedElements.Clear();
                            this.ParentRow.Selected = true;
                        }
                    }
                }
                else
                {
                    // For host-level events, a plain deselection, or a selection that includes
                    // this row, leaves the nested selection alone. Any other host selection clears
                    // it.
                    if (m_HostingGrid.SelectedElements.Count == 0) // Deselection!
                        return;
                    if (m_HostingGrid.SelectedElements.Contains(this))
                        return;

                    NestedGrid.SelectedElements.Clear();
                }
            }
            finally
            {
                m_IgnoreSelectEvent = false;
            }
        }


        /// <summary>
        /// Handles the removal of any nested filter or header row. For a header row, it first
        /// removes every attribute row whose first composite parent is that row's comparison. The
        /// matches are copied with ToList before removal, so the row collection is not changed
        /// while it is being enumerated.
        /// </summary>
        private void NestedFilterRow_Removed(object sender, EventArgs e)
        {
            FeatureTypeFilterComparisonRow comparisonRow = sender as FeatureTypeFilterComparisonRow;
            if (comparisonRow != null)
            {
                foreach (AttributeComparisonRow childRow in NestedGrid.Rows.OfType<AttributeComparisonRow>().Where(row =>
                {
                    if (row.CompositeParents == null) return false;
                    // Only the first entry of CompositeParents is compared; rows whose list is
                    // null are skipped.
                    return row.CompositeParents[0].Equals(comparisonRow?.CompositeComparison);
                }).ToList())
                {
                    NestedGrid.Rows.Remove(childRow);
                }
            }
            
            // Check if we should hide the lonely filter number...
            if (!NestedGrid.Rows.OfType<FeatureTypeFilterGridRow>().Any() && !NestedGrid.Rows.OfType<FeatureTypeFilterComparisonRow>().Any())
            {
                FeatureTypeGridRow featureParentRow = ParentRow as FeatureTypeGridRow;
                if (featureParentRow != null)
                {
                    featureParentRow.ClearFeatureFilter();
                    return;
                }

                FeatureTypeZeroGridRow zeroParentRow = ParentRow as FeatureTypeZeroGridRow;
                if (zeroParentRow != null)
                {
                    zeroParentRow.ClearFeatureFilter();
                }
            }
            else
            {
                if (comparisonRow != null)
                {
                    // Only a header row's filter is taken out of the root's entries here.
                    FilterRoot.LogicalEntries.Remove(comparisonRow.FeatureFilter);
                }

                if (FilterRoot.GetElementCount(FilterElementTypes.Filter) == 1) // Last one...
                {
                    FilterRoot.QuadriLogicalOperator = QuadriLogicalOperators.qOR; // By default, reset to OR for "Property EXISTS".
                }
                // Operator rows may now be first, last or doubled, so they are pruned before the
                // redraw.
                UpdateOperatorRows();
                RedrawNeeded();
            }
        }

        private void CompositeComparisonRow_Removed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After an attribute row goes, every header row whose comparison has no members left is
        /// removed too, working back from the end of the list. Operator rows are then pruned and
        /// the grid redrawn.
        /// </summary>
        private void AttributeComparisonRow_Removed(object sender, EventArgs e)
        {
            List<FeatureTypeFilterComparisonRow> emptyRows = NestedGrid.Rows.OfType<FeatureTypeFilterComparisonRow>()
                                                                                .Where(
                                                                                    row => row.CompositeComparison.GetComparisons().Count == 0)
                                                                                .ToList();
            for (int idx = emptyRows.Count - 1; idx >= 0; idx--)
            {
                // Also removes its children, if any.
                FeatureTypeFilterComparisonRow rowItem = emptyRows[idx];
                rowItem.Remove();
            }

            UpdateOperatorRows();
            RedrawNeeded();
        }

        /// <summary>
        /// Removes the clicked row if it is one of the three row types; any other row type is
        /// ignored.
        /// </summary>
        private static void DeleteRowButton_Click(object sender, GridRowButtonClickEventArgs e)
        {
            FeatureTypeFilterGridRow gridRow = e.GridRow as FeatureTypeFilterGridRow;
            gridRow?.Remove();
            
            FeatureTypeFilterComparisonRow compRow = e.GridRow as FeatureTypeFilterComparisonRow;
            compRow?.Remove();
            
            AttributeComparisonRow attributeComparisonRow = e.GridRow as AttributeComparisonRow;
            attributeComparisonRow?.Remove();
        }

        /// <summary>
        /// Filter rows and attribute comparison rows are selected and put into edit mode. Header
        /// rows have nothing to edit, and other row types are ignored.
        /// </summary>
        private static void EditRowButton_Click(object sender, GridRowButtonClickEventArgs e)
        {
            FeatureTypeFilterGridRow gridRow = e.GridRow as FeatureTypeFilterGridRow;
            if (gridRow != null)
            {
                gridRow.Selected = true;
                gridRow.BeginEdit();
            }
            else
            {
                FeatureTypeFilterComparisonRow compRow = e.GridRow as FeatureTypeFilterComparisonRow;
                if (compRow != null)
                {
                    // Nothing to edit.
                }
                else
                {
                    AttributeComparisonRow attributeComparisonRow = e.GridRow as AttributeComparisonRow;
                    if (attributeComparisonRow != null)
                    {
                        attributeComparisonRow.Selected = true;
                        attributeComparisonRow.BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a menu of sub-attributes for the clicked row and shows it at the cursor. For a
        /// header row the parent list is its own comparison followed by its parents. For an
        /// attribute row it is the row's parents. Other rows get no menu.
        /// </summary>
        private void AddFilterButton_Click(object sender, GridRowButtonClickEventArgs e)
        {
            ContextMenuStrip menu;
            
            FeatureTypeFilterComparisonRow compRow = e.GridRow as FeatureTypeFilterComparisonRow;
            if (compRow != null)
            {
                List<QuadriCompositeComparisonBase> structRefs = new List<QuadriCompositeComparisonBase>() { compRow.CompositeComparison };

                if (compRow.CompositeParents != null && compRow.CompositeParents.Any())
                {
                    structRefs.AddRange(compRow.CompositeParents);
                }

                menu = GetAttributeTypesContextMenu(compRow.FeatureFilter, structRefs, Model);
            }
            else
            {
                AttributeComparisonRow attributeComparisonRow = e.GridRow as AttributeComparisonRow;
                if (attributeComparisonRow != null)
                {
                    menu = GetAttributeTypesContextMenu(attributeComparisonRow.FeatureFilter, attributeComparisonRow.CompositeParents, Model);
                }
                else
                {
                    return;
                }
            }

            // The cursor's screen position is shifted by the screen point computed from the grid's
            // Location, and the menu is shown at that point relative to the grid.
            var location = Cursor.Position;
            var gridScreenLocation = m_HostingGrid.PointToScreen(m_HostingGrid.Location);
            location.Offset(-gridScreenLocation.X, -gridScreenLocation.Y);
            menu.ShowCheckMargin = false;
            menu.ShowImageMargin = false;
            menu.Show(m_HostingGrid, location);
        }

        /// <summary>
        /// Lists the sub-attributes of the attribute type behind compositeParents[0], looked up in
        /// the model's metamodel. A null or empty parent list throws ArgumentNullException; an
        /// unknown type, or one without sub-attributes, gives an empty menu. Names starting with
        /// "-" are left out. Each item adds an attribute comparison under the same filter and
        /// parents.
        /// </summary>
        private ContextMenuStrip GetAttributeTypesContextMenu(QuadriFeatureFilter selectedFilter, 
                                                              List<QuadriCompositeComparisonBase> compositeParents,
                                                              QuadriModel model)
        {
            if (compositeParents == null || !compositeParents.Any())
            {
                throw new ArgumentNullException("compositeParents");
            }

            ContextMenuStrip menu = new ContextMenuStrip();

            QuadriAttributeType cleApi = ComparisonTextHelper.GetAttributeTypeFromMetaModel(compositeParents[0].AttributeTypeId, model);
            if (null == cleApi) return menu;

            QuadriAttributeTypeSet messageAttributesSet = cleApi.SubAttributeTypes;
            if (null == messageAttributesSet) return menu;

            for (int subAttributeIndex = 0; subAttributeIndex < messageAttributesSet.Count; ++subAttributeIndex)
            {
                QuadriAttributeType attType = messageAttributesSet[subAttributeIndex];
                if (!attType.Name.StartsWith("-") && menu != null)
                {
                    // attType is declared inside the loop, so each item's handler captures its own
                    // attribute type, not the last one.
                    menu.Items.Add(attType.Name, null, (e, args) => CreateAndEditAttributeComparison(attType, selectedFilter, compositeParents));
                }
            }

            return menu;
        }
        /// <summary>
        /// Builds the same menu as GetAttributeTypesContextMenu. Here, picking an item wraps the
        /// chosen sub-attribute in a new struct comparison of compositeParents[0]'s type, through
        /// CreateAndEditNewCompositeWithAttributeComparison.
        /// </summary>
        private ContextMenuStrip GetAttributeTypesCompositeContextMenu(QuadriFeatureFilter selectedFilter, 
                                                              List<QuadriCompositeComparisonBase> compositeParents,
                                                              QuadriModel model)
        {
            if (compositeParents == null || !compositeParents.Any())
            {
                throw new ArgumentNullException("compositeParents");
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            
            QuadriAttributeType attributeType = ComparisonTextHelper.GetAttributeTypeFromMetaModel(compositeParents[0].AttributeTypeId, model);
            if (null == attributeType) return menu;

            QuadriAttributeTypeSet subAttributesSet = attributeType.SubAttributeTypes;
            if (null == subAttributesSet) return menu;

            for (int subAttributeIndex = 0; subAttributeIndex < subAttributesSet.Count; ++subAttributeIndex)
            {
                QuadriAttributeType attType = subAttributesSet[subAttributeIndex];
                if (!attType.Name.StartsWith("-") && menu != null)
                {
                    menu.Items.Add(attType.Name, null, (e, args) => CreateAndEditNewCompositeWithAttributeComparison(attType, attributeType, selectedFilter, compositeParents));
                }
            }

            return menu;
        }
    }
}
