/*
 * Builds one row of a feature-type query grid: it shows a feature type's name, group, all groups,
 * model and instance count, and keeps its check state in step with the query controller. When the
 * selection holds this feature type in Filtered mode, the row creates a single nested filter row
 * and fills it with the filter's comparisons and composite comparisons. The context menu, built
 * from the type's version, attribute and shape attributes, lets the user add comparisons, and
 * creates that nested row when it does not exist yet. Adding a comparison sets a flag that stops
 * UpdateCheckState from rebuilding the nested rows while the edit is under way. The row subscribes
 * to the selection's Changed event in the constructor and unsubscribes on release. Checking or
 * unchecking the row clears its filter and copies the new state to the other rows that show the
 * same feature type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using GridRow = Divelements.SandGrid.GridRow;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// The same feature type can appear in more than one row (OnCheckedChanged looks for such
    /// rows), and each row is tied to one group index of that type.
    /// </summary>
    internal sealed class FeatureTypeGridRow : QueryGridRowBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// -1 means the count has not been read yet. FeatureCount fills it from InstanceCount on
        /// first use and caches it after that, so later changes to InstanceCount do not reach this
        /// row.
        /// </summary>
        private int m_FeatureCount = -1;
        /// <summary>
        /// Number of objects in the selection manager's current selection whose feature type id
        /// matches this row. It is recomputed on every selection change and is the outermost term
        /// of the counter text drawn by DrawVirtualCell.
        /// </summary>
        private int m_attributeFilteredInstanceCount;
        private QuadriFeatureTypeItem m_FeatureType;

        /// <summary>
        /// Position in featureType.Groups, or -1 when the type has no groups. GroupName shows the
        /// None text for -1.
        /// </summary>
        private readonly int m_GroupIndex;
        /// <summary>
        /// True while an AddFeatureFilter overload runs. UpdateCheckState then does not call
        /// RefreshFilterRows, which would clear the nested row being edited.
        /// </summary>
        private bool m_FilterUpdating;

        public FeatureTypeGridRow(ModelQuerySetup setup, QuadriFeatureTypeItem featureType, int groupIndex)
            : base(setup)
        {
            if (featureType == null) 
                throw new ArgumentNullException("featureType");

            // Example: with 3 groups, 0..2 are accepted, and both -1 and 3 throw. With 0 groups,
            // only -1 is accepted, because 0 >= Count throws.
            if (groupIndex >= featureType.Groups.Count || groupIndex < -1 || (groupIndex == -1 && featureType.Groups.Count > 0)) 
                throw new ArgumentOutOfRangeException("groupIndex", groupIndex, "Must be in the range [0-featureType.Groups.Count> or -1 if Count is 0");

            m_FeatureType = featureType;
            m_GroupIndex = groupIndex;

            // The starting state comes from the query controller, so a new row shows the feature
            // type's current state in the query.
            CheckState = GridSetup.QueryController.GetFeatureTypeCheckState(m_FeatureType);
            RefreshInitialCheckState();

            RefreshFilterRows();

            // The handler ignores its arguments, so the direct call that follows with nulls fills
            // the count at once instead of waiting for the first selection change.
            Setup.Selection.Changed += UpdateAttributeFilteredInstanceCount;
            UpdateAttributeFilteredInstanceCount(null, null);
        }

        /// <summary>
        /// Drops all nested rows, then reads the filter stored in the selection. If the filter root
        /// exists and reports at least one NOT_DEFINED element, a nested filter row is built around
        /// the root's first logical entry, filled and expanded. Otherwise the row collapses, but
        /// only while the grid setup is active.
        /// </summary>
        private void RefreshFilterRows()
        {
            NestedRows.Clear();

            QuadriFeatureFilter filterLogicalRoot = GetFeatureFilter(Setup.Selection, m_FeatureType);
            if (filterLogicalRoot != null && filterLogicalRoot.GetElementCount(FilterElementTypes.NOT_DEFINED) > 0)
            {
                // Only the first logical entry is shown, and both fill steps below work on that
                // entry alone.
                QuadriFeatureFilter filter = filterLogicalRoot.LogicalEntries[0];
                NestedFeatureTypeFilterGridRow featureTypeFilterRow = new NestedFeatureTypeFilterGridRow(filter, Setup.Model);
                NestedRows.Add(featureTypeFilterRow);
                // The controller's read-only flag is passed in, so the nested row follows the
                // query's read-only setting.
                featureTypeFilterRow.Initialize(Setup.GridSetup.Grid, Setup.GridSetup.QueryController.ReadOnly);

                m_Log.DebugFormat("RefreshFilterRows [filterLogicalRoot:{0} LogicalOperator:{1}]", filter, filter?.QuadriLogicalOperator);

                // Plain comparisons are added first and composite ones after, so composite
                // sub-rows always come after them in the nested grid.
                CreateInnerGridRowsForExistingFeatureFilter(featureTypeFilterRow, Setup, m_FeatureType, filter);
                if (HasCompositeComparisons(filter))
                {
                    CreateInnerGridRowsForCompositeComparisons(featureTypeFilterRow, Setup, m_FeatureType, filter);
                }
                Expanded = true;
                // Called like an event handler with null arguments, after all inner rows have been
                // added, so the resize takes them into account.
                featureTypeFilterRow.AdjustSizeOfFilterColumn(null, null);
            }
            else if (Setup.GridSetup.Active)
            {
                Expanded = false;
            }
        }

        private bool HasCompositeComparisons(QuadriFeatureFilter filterLogicalRoot)
        {
            // Adds up both kinds of composite comparison over every logical entry. An entry list
            // with no items gives 0, so the result is false.
            int count = filterLogicalRoot.LogicalEntries.Sum(filterItem =>
                filterItem.GetElementCount(FilterElementTypes.LIST_COMPOSITE_ATTRIBUTE_COMPARISON)
                 + filterItem.GetElementCount(FilterElementTypes.STRUCT_COMPOSITE_ATTRIBUTE_COMPARISON));
            return count > 0;
        }

        private void CreateInnerGridRowsForCompositeComparisons(NestedFeatureTypeFilterGridRow nestedGridRow,
            ModelQuerySetup setup, QuadriFeatureTypeItem featureType, QuadriFeatureFilter logicalEntity)
        {
            // rowcount counts every element visited, composite or not. An operator row is inserted
            // before each composite element except the very first element overall.
            int rowcount = 0;
            //Add the logical entries to the innergrid...
            foreach (QuadriFeatureFilter filterItem in logicalEntity.LogicalEntries)
            {
                //Add the compisite comparison elements to the grid...
                for (int i = 0; i < filterItem.GetElementCount(); i++)
                {
                    // Only the element at overall position 1 gets an operator row that shows its
                    // label and operator. Example: for elements [plain, list, struct], the list
                    // comparison (rowcount 1) gets a labelled operator row, and the struct
                    // comparison (rowcount 2) gets one without the label.
                    bool showOperatorLabelAndOperator = rowcount == 1;
                    if (filterItem.getFilterElementType(i) == FilterElementTypes.LIST_COMPOSITE_ATTRIBUTE_COMPARISON)
                    {
                        //Not for the first element...
                        if (rowcount >= 1)
                        {
                            // Insert a row with the operator...
                            nestedGridRow.NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(logicalEntity, nestedGridRow, showOperatorLabelAndOperator));
                        }

                        QuadriListAttributeComparison quadriListAttributeComparison = filterItem.getListAttributeComparison(i);

                        nestedGridRow.AddListComparisonSubRows(filterItem, quadriListAttributeComparison);
                    }
                    else if (filterItem.getFilterElementType(i) == FilterElementTypes.STRUCT_COMPOSITE_ATTRIBUTE_COMPARISON)
                    {
                        if (rowcount >= 1)
                        {
                            // Insert a row with the operator...
                            nestedGridRow.NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(logicalEntity, nestedGridRow, showOperatorLabelAndOperator));
                        }

                        var structAttributeComparison = filterItem.getStructAttributeComparison(i);
                        nestedGridRow.AddStructComparisonSubRows(filterItem, null, structAttributeComparison);
                    }
                    rowcount = rowcount + 1;
                }
            }
        }

        private void CreateInnerGridRowsForExistingFeatureFilter(NestedFeatureTypeFilterGridRow nestedGridRow, ModelQuerySetup setup, QuadriFeatureTypeItem featureType,
            QuadriFeatureFilter featureFilter)
        {
            // Keyed by attribute id. Each key becomes one nested filter added to the nested row.
            Dictionary<string, QuadriFeatureFilter> logicalEntities = new Dictionary<string, QuadriFeatureFilter>();

            // The helper sorts the filter's comparisons into groups, one group per attribute id.
            FeatureTypeFilterHelper.StructureComparisonsIntoLogicalEntities(featureFilter, logicalEntities);

            foreach (string logicalEntityAttrId in logicalEntities.Keys)
            {
                nestedGridRow.AddFeatureFilter(logicalEntities[logicalEntityAttrId], logicalEntityAttrId);
            }

            m_Log.DebugFormat(
                "CreateInnerGridRowsForExistingFeatureFilter [FT:{0}, nestedGridRow.RowCount:{1}, AttrIds:{2}]",
                featureType, nestedGridRow.NestedGrid.Rows.Count, string.Join("|", logicalEntities.Keys));
        }

        /// <summary>
        /// Sets the "filtered" state of the row.
        /// </summary>
        /// <param name="filterText">The filter to use. Can be an empty string or <em>null</em> in which case this row will be set to "not filtered".</param>
        /// <param name="groupColumn">The column used to provide the Group filter column value in calculations. If not equal to <seealso cref="FeatureTypeGridSetup.ColumnGroup"/> we'll use the first group in the row.</param>
        /// <param name="showEmptyRows">If <em>true</em> always show this row even if it has to be empty.</param>
        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
            // When filtering by any column other than the group column, rows with a group index
            // above 0 are hidden. Example: rows with index 0 and 1 for the same type; filtering by
            // name keeps only index 0.
            bool forceFilteredOut = groupColumn != GridSetup.ColumnGroup && m_GroupIndex > 0;
            // A null or empty filter text never hides the row here. Otherwise the text is matched
            // case-insensitively against the name, short name, description, id, joined group names
            // and model name. The row is hidden only when none of them contains the text.
            if (!forceFilteredOut && !String.IsNullOrEmpty(filterText) &&
                m_FeatureType.Name.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                m_FeatureType.ShortName.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                m_FeatureType.Description.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                m_FeatureType.FeatureTypeId.ToString(CultureInfo.CurrentCulture).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                GroupNames.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1 &&
                m_FeatureType.Model.Name.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
            {
                forceFilteredOut = true;
            }

            if (!forceFilteredOut)
            {
                // A row that passes the text test can still be hidden by the count or interest
                // rules in IsToBeShown.
                forceFilteredOut = !IsToBeShown(showEmptyRows);
            }

            SetFilteredOut(forceFilteredOut);
        }

        public override object GetCellValue(GridColumn column)
        {
            object value;
            // ColumnGroup shows only this row's own group, while ColumnGroups shows every group of
            // the type joined together. Unknown columns go to the base.
            if (column == GridSetup.ColumnName)
                value = m_FeatureType.Name;
            else if (column == GridSetup.ColumnGroup)
                value = GroupName;
            else if (column == GridSetup.ColumnGroups)
                value = GroupNames;
            else if (column == GridSetup.ColumnModel)
                value = m_FeatureType.Model.Name;
            else if (column == GridSetup.ColumnObjectCount)
                value = FeatureCount;
            else
                value = base.GetCellValue(column);

            return value;
        }

        /// <summary>
        /// Reads the check state again from the controller and redraws only when it changed. When
        /// the old or the new state is Indeterminate, the nested filter rows may be rebuilt. Other
        /// changes are only logged. The base call always runs last.
        /// </summary>
        public override void UpdateCheckState()
        {
            var prevState = CheckState;
            var infoState = GridSetup.QueryController.GetFeatureTypeCheckState(m_FeatureType);
            CheckState = infoState;

            if (prevState != CheckState)
            {
                RedrawNeeded();
            }

            if (prevState == CheckState.Indeterminate || infoState == CheckState.Indeterminate)
            {
                m_Log.DebugFormat("UpdateCheckState-RefreshFilterRows [FT:{0}, Index:{1}, FilterUpdating:{2}, Selected:{3}, {4}->{5}]",
                    m_FeatureType, Index, m_FilterUpdating, Selected, prevState, infoState);

                // Rebuilding clears NestedRows, so it is skipped while an add is under way or
                // while the row is selected.
                if (!m_FilterUpdating && !Selected)
                {
                    RefreshFilterRows();
                }
            }
            else if (prevState != CheckState)
            {
                m_Log.DebugFormat("UpdateCheckState [FT:{0}, {1}->{2}]", m_FeatureType, prevState, infoState);
            }

            base.UpdateCheckState();
        }

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        protected override string GetTooltipText(Point position)
        {
            // A non-null tooltip from the base takes precedence over the feature type summary.
            var tooltipText = base.GetTooltipText(position);
            if (tooltipText != null)
                return tooltipText;


            // The string starts with a line break, so when it is null the object-count line runs
            // straight into the model line with no empty line.
            var filteredCountString = (IsOtherFilterPresent()) ? String.Format("{0}{1}: {2}", Environment.NewLine,
                                                                               Cyvovo.Novapoint.Core.UI.Properties.Resources.FeatureTypeGridRow_GetTooltipText_Features_matching_filter,
                                                                               FilteredFeatureCount)
                : null;

            // {0} is the line break. The lines are name, feature type id, groups, object count
            // followed by the optional filtered-count line, then model.
            tooltipText = String.Format("{1}: {2}{0}{3}: {4}{0}{5}: {6}{7}{0}{8}: {9}{0}{10}: {11}",
                             Environment.NewLine,
                             GridSetup.ColumnName.HeaderText, m_FeatureType.Name,
                             Cyvovo.Novapoint.Core.UI.Properties.Resources.FeatureTypeGridRow_Feature_Type_ID, m_FeatureType.FeatureTypeId,
                             GridSetup.ColumnGroups.HeaderText, GroupNames,
                             GridSetup.ColumnObjectCount.HeaderText, FeatureCount, filteredCountString,
                             GridSetup.ColumnModel.HeaderText, m_FeatureType.Model.Name);
            return tooltipText;
        }

        protected override Image GetCellImage(GridColumn column)
        {
            if (column == GridSetup.ColumnName)
            {
                // Every row uses the same shared icon in the name column.
                return FeatureTypeImage;
            }

            return base.GetCellImage(column);
        }

        /// <summary>
        /// Loaded on first use and then shared by all rows of this class.
        /// </summary>
        private static Image m_FeatureTypeImage;
        private static Image FeatureTypeImage
        {
            get
            { 
                return m_FeatureTypeImage ?? (m_FeatureTypeImage = ConfigurationResources.feature_group_16);
            }
        }

        public FeatureTypeGridSetup GridSetup
        {
            // The cast throws InvalidCastException if the setup's grid setup is not a
            // FeatureTypeGridSetup.
            get { return (FeatureTypeGridSetup)Setup.GridSetup; }
        }

        /// <summary>
        /// Implementors should override this method by first doing whatever they find necessary, then calling the base implementation.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            // After release, FeatureType returns null.
            m_FeatureType = null;
            base.ReleaseManagedResources();
            // Detaching here stops the selection from calling this row's handler after the row is
            // released.
            Setup.Selection.Changed -= UpdateAttributeFilteredInstanceCount;
        }

        public QuadriFeatureTypeItem FeatureType { get { return m_FeatureType; } }

        protected override void DrawVirtualCell(RenderingContext context, GridColumn column, object value, Font font, Image image,
                                       Rectangle bounds, bool selected, TextFormattingInformation textFormat, Color foreColor)
        {
            // The counter is drawn after the base has drawn the cell, on top of it in the same
            // bounds.
            base.DrawVirtualCell(context, column, value, font, image, bounds, selected, textFormat, foreColor);
            if (column == GridSetup.ColumnName && GridSetup.HasInstanceSupport)
            {
                // The counter starts after the measured name plus three spaces, plus the icon
                // width when there is an icon. The rectangle is then clipped to the cell.
                var measureText = IndependentText.MeasureText(context.Graphics, value + "   ", font, textFormat);
                if (image != null)
                    measureText.Width += image.Width;
                var secondColumnRectangle = new Rectangle(bounds.X + measureText.Width, bounds.Y, bounds.Width, bounds.Height);
                secondColumnRectangle.Intersect(bounds);
                // The text is built from the inside out. First the total count, with a "filtered/"
                // prefix when a task or location selection is in use. In ObjectSet mode it is
                // wrapped with the number of chosen instances, then wrapped again with the
                // attribute-filtered count, then put in parentheses. Example: filtered 30 of 120
                // gives "30/120" before the wrapping steps.
                string text = ((IsOtherFilterPresent()) ? string.Format("{0}/", FilteredFeatureCount) : string.Empty) + FeatureCount;
                if (Setup.Selection.FeatureQuery.SelectedFeatureTypes.GetSelectionMode(m_FeatureType.FeatureTypeId) == FeatureTypeSelectionMode.ObjectSet)
                    text = string.Format(Cyvovo.Novapoint.Core.UI.Properties.Resources.CounterText_a_of_b, Setup.Selection.FeatureQuery.SelectedFeatureTypes[m_FeatureType.FeatureTypeId].FeatureInstanceIDs.Count, text);
                text = string.Format(Cyvovo.Novapoint.Core.UI.Properties.Resources.CounterText_a_of_b, this.m_attributeFilteredInstanceCount, text);
                text = string.Format("({0})", text);
                Size size2 = IndependentText.MeasureText(context.Graphics, text, font, textFormat);
                // The counter is drawn only if it fits completely; otherwise nothing is drawn, and
                // it is never cut short.
                if (size2.Width <= secondColumnRectangle.Width)
                {
                    IndependentText.DrawText(context.Graphics, text, font,
                                             secondColumnRectangle, textFormat, SystemColors.GrayText);
                }
            }
        }

        /// <summary>
        /// Returns the stored filter only when the feature query contains this type in Filtered
        /// mode. It returns null for a null selection, a null query, a type that is not selected,
        /// or any other mode.
        /// </summary>
        private static QuadriFeatureFilter GetFeatureFilter(QuadriSelection selection, QuadriFeatureTypeItem fType)
        {
            var featureQuery = selection?.FeatureQuery;
            if (featureQuery == null)
                return null;

            if (!featureQuery.SelectedFeatureTypes.Contains(fType.FeatureTypeId))
                return null;

            var selectedFeatureType = featureQuery.SelectedFeatureTypes[fType.FeatureTypeId];
            if (selectedFeatureType.SelectionMode == FeatureTypeSelectionMode.Filtered)
                return selectedFeatureType.FeatureFilter;

            return null;
        }

        public void AddFeatureFilter(QuadriAttributeType attributeType, FeatureTypeFilterContextMenuItem attributeChain)
        {
            m_Log.DebugFormat("AddFeatureFilter [attributeType:{0}, attributeChain:{1}]", attributeType, attributeChain);
            // The flag is reset in finally, so a failing creation cannot leave UpdateCheckState
            // blocked.
            m_FilterUpdating = true;
            try
            {
                var filterRow = CreateOrGetNestedFeatureFilterRow();
                filterRow.CreateAndEditNewComparison(attributeType, attributeChain);
            }
            finally
            {
                m_FilterUpdating = false;
            }
        }

        public void AddFeatureFilter(QuadriBasisFeatureAttribute attributeType)
        {
            m_Log.DebugFormat("AddFeatureFilter [attributeType:{0}]", attributeType);
            m_FilterUpdating = true;
            try
            {
                var filterRow = CreateOrGetNestedFeatureFilterRow();
                filterRow.CreateAndEditNewComparison(attributeType);
            }
            finally
            {
                m_FilterUpdating = false;
            }
            m_Log.DebugFormat("/AddFeatureFilter [attributeType:{0}]", attributeType);
        }

        public void AddFeatureFilter(QuadriShapeAttributeType shapeAttributeType)
        {
            m_Log.DebugFormat("AddFeatureFilter [shapeAttributeType:{0}]", shapeAttributeType);
            m_FilterUpdating = true;
            try
            {
                var filterRow = CreateOrGetNestedFeatureFilterRow();
                filterRow.CreateAndEditNewComparison(shapeAttributeType);
            }
            finally
            {
                m_FilterUpdating = false;
            }
            m_Log.DebugFormat("/AddFeatureFilter [shapeAttributeType:{0}]", shapeAttributeType);
        }

        /// <summary>
        /// Reuses the first nested row when there is one. Otherwise it asks the helper for the
        /// logical filter root and wraps the root itself, not its first entry as RefreshFilterRows
        /// does. It throws when no root can be obtained or when the first nested row has another
        /// type.
        /// </summary>
        private NestedFeatureTypeFilterGridRow CreateOrGetNestedFeatureFilterRow()
        {
            m_Log.DebugFormat("CreateOrGetNestedFeatureFilterRow [NestedRows.Count:{0}]", NestedRows.Count);

            if (NestedRows.Count == 0)
            {
                var filterLogicalRoot = FeatureTypeFilterHelper.CreateOrGetLogicalFilterRoot(Setup, this.FeatureType);

                if (filterLogicalRoot == null)
                    throw new Exception(string.Format("Failed to obtain feature filter for {0}", FeatureType));

                NestedFeatureTypeFilterGridRow featureTypeFilterRow = new NestedFeatureTypeFilterGridRow(filterLogicalRoot, Setup.Model);
                NestedRows.Add(featureTypeFilterRow);
                featureTypeFilterRow.Initialize(Setup.GridSetup.Grid, Setup.GridSetup.QueryController.ReadOnly);

                Expanded = true;
            }

            var nestedRow = NestedRows[0] as NestedFeatureTypeFilterGridRow;
            if (nestedRow == null)
                throw new Exception(string.Format("Unexpected row type:{0}", NestedRows[0].GetType()));
            return nestedRow;
        }

        /// <summary>
        /// Unlike the AddFeatureFilter overloads, this does not set m_FilterUpdating, so
        /// UpdateCheckState calls made during it are not held back.
        /// </summary>
        public void AddFeatureFilterForComposite(QuadriAttributeType attributeType, FeatureTypeFilterContextMenuItem attributeChain)
        {
            var filterRow = CreateOrGetNestedFeatureFilterRowForComposite();

            filterRow.CreateAndEditNewComparison(attributeType, attributeChain);
        }

        /// <summary>
        /// Follows the same create-or-reuse path as CreateOrGetNestedFeatureFilterRow, without the
        /// logging.
        /// </summary>
        private NestedFeatureTypeFilterGridRow CreateOrGetNestedFeatureFilterRowForComposite()
        {
            if (NestedRows.Count == 0)
            {
                QuadriFeatureFilter filterLogicalRoot = FeatureTypeFilterHelper.CreateOrGetLogicalFilterRoot(Setup, FeatureType);

                if (filterLogicalRoot == null)
                    throw new Exception(string.Format("Failed to obtain feature filter for {0}", FeatureType));

                NestedFeatureTypeFilterGridRow featureTypeFilterRow = new NestedFeatureTypeFilterGridRow(filterLogicalRoot, Setup.Model);
                NestedRows.Add(featureTypeFilterRow);
                featureTypeFilterRow.Initialize(Setup.GridSetup.Grid, Setup.GridSetup.QueryController.ReadOnly);

                Expanded = true;
            }

            var nestedRow = NestedRows[0] as NestedFeatureTypeFilterGridRow;
            if (nestedRow == null)
                throw new Exception(string.Format("Unexpected row type:{0}", NestedRows[0].GetType()));
            return nestedRow;
        }

        public void ClearFeatureFilter()
        {
            // Does nothing when there are no nested rows. In that case the selection mode is left
            // unchanged.
            if (NestedRows == null || NestedRows.Count <= 0) return;

            NestedRows.Clear();

            var selection =  this.Setup.Selection;
            if (selection == null) return;

            var featureQuery = selection.FeatureQuery;
            if (featureQuery == null) return;

            // Model mode replaces Filtered, so GetFeatureFilter returns null for this type
            // afterwards.
            featureQuery.SelectedFeatureTypes.SetSelectionMode(FeatureType.FeatureTypeId, FeatureTypeSelectionMode.Model);
        }

        public bool HasFeatureAttributeFilter()
        {
            var selection = this.Setup.Selection;
            if (selection == null)
                return false;

            var featureQuery = selection.FeatureQuery;
            if (featureQuery == null)
                return false;

            // Depends only on the selection mode, not on whether nested rows exist.
            var mode = featureQuery.SelectedFeatureTypes.GetSelectionMode(FeatureType.FeatureTypeId);

            if (mode != FeatureTypeSelectionMode.Filtered)
                return false;

            return true;
        }

        #region Context menu

        /// <summary>
        /// Items tagged "header" get a flat ControlLight background; every other item is drawn the
        /// default way.
        /// </summary>
        private class MyToolStripRenderer : ToolStripProfessionalRenderer 
{
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if (e.Item.Tag != null && e.Item.Tag.ToString() == "header")
                {
                    Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
                    e.Graphics.FillRectangle(SystemBrushes.ControlLight, bounds);
                }
                else
                    base.OnRenderMenuItemBackground(e);
            }

        }
        internal ContextMenuStrip GetAttributeTypesContextMenu()
        {
            // A new menu is built on every call, so it reflects the type's attributes at that
            // time.
            var contextMenu = new ContextMenuStrip();

            contextMenu.Renderer = new MyToolStripRenderer();

            // Header items are disabled, so clicking them adds nothing.
            contextMenu.Items.Add(new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.Properties.Resources.MenuLabel_VersionAttributeTypes) { Enabled = false, Tag = "header" });
            CreateDropDownWithFeatureVersionAttributes(contextMenu);

            contextMenu.Items.Add(new ToolStripMenuItem(Cyvovo.Novapoint.Core.UI.Properties.Resources.MenuLabel_AttributeTypes) { Enabled = false, Tag = "header" });
            // The root chain item has no parent and carries this row's feature type; nested chain
            // items link back to it.
            CreateDropdownWithSubAttribute(FeatureType.AttributeTypes, contextMenu, 0, new FeatureTypeFilterContextMenuItem(null) { FeatureType = FeatureType });

            // Shape entries are added with no header, and only when the type has spatial attribute
            // types.
            if (FeatureType.SpatialAttributeTypes.Count > 0)
            {
                CreateDropDownWithShapeAttributes(contextMenu);
            }

            return contextMenu;
        }

        private void CreateDropDownWithShapeAttributes(ContextMenuStrip contextMenu)
        {
            // The shape attribute types come from the whole project, not from this feature type.
            QuadriShapeAttributeTypeSet model = FeatureType.Model.Project.GetShapeAttributeTypes();

            for (int j = 0; j < model.Count; ++j)
            {
                QuadriShapeAttributeType shapeAttributeType = model.GetShapeTypeByIndex(j);
                if (QuadriShapeAttributeComparison.IsSupportedAttributeType(shapeAttributeType))
                {
                    // Labels are looked up in resources by enum name. The loop-local variable
                    // captured by the delegate means each item adds its own type.
                    contextMenu.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.ResourceManager.GetString(shapeAttributeType.ToString()), null, delegate
                    {
                        AddFeatureFilter(shapeAttributeType);
                    });
                }
                else if (QuadriShapeAttributeComparison.IsStructAttributeType(shapeAttributeType))
                {
                    // A struct shape type is not added itself. Its supported members are added at
                    // the same menu level.
                    foreach (QuadriShapeAttributeType structMember in QuadriShapeAttributeComparison.GetShapeAttributeStructMembers(shapeAttributeType))
                    {
                        if (QuadriShapeAttributeComparison.IsSupportedAttributeType(structMember))
                        {
                            contextMenu.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.ResourceManager.GetString(structMember.ToString()), null, delegate
                            {
                                AddFeatureFilter(structMember);
                            });
                        }
                    }
                }
            }
        }

        private void CreateDropDownWithFeatureVersionAttributes(ContextMenuStrip contextMenu)
        {
            // Every value of the enum is checked, and each supported one becomes an item labelled
            // by its resource string.
            foreach (QuadriBasisFeatureAttribute attType in Enum.GetValues(typeof(QuadriBasisFeatureAttribute)).Cast<QuadriBasisFeatureAttribute>())
            {
                if (QuadriFeatureVersionComparison.IsSupportedAttributeType(attType))
                {
                    contextMenu.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.ResourceManager.GetString(attType.ToString()), null, delegate
                    {
                        AddFeatureFilter(attType);
                    });
                }
            }
        }

        /// <summary>
        /// Fills a dropdown and returns true when at least one item was added, so empty submenus
        /// are never attached. Sub-attribute groups recurse at the same depth; associated feature
        /// types recurse at depth + 1, and only from depth 0. Calls above depth 1 return false at
        /// once.
        /// </summary>
        private bool CreateDropdownWithSubAttribute(QuadriAttributeTypeSet attTypes, ToolStripDropDown dropDown, int recursionDepth, FeatureTypeFilterContextMenuItem itemChain)
        {
            m_Log.DebugFormat("CreateDropdownWithSubAttribute [ft:{0}, recursionDepth:{1}]", m_FeatureType, recursionDepth);
            if (recursionDepth > 1)
            {
                // Stop recursion..
                return false;
            }

            bool isAttributeSupported = false;
            for (int i = 0; i < attTypes.Count; i++)
            {
                QuadriAttributeType attType = attTypes[i];
                // An attribute whose name starts with "-" is skipped together with everything
                // under it.
                if (!attType.Name.StartsWith("-")) //skip attributes starting with "-"
                {
                    if (attType.SubAttributeTypes != null)
                    {

                        ToolStripMenuItem subDropDown = new ToolStripMenuItem(attType.Name);
                        // Each submenu gets a chain item linked to its parent chain, carrying the
                        // attribute and the feature type reached through it.
                        FeatureTypeFilterContextMenuItem chain = new FeatureTypeFilterContextMenuItem(itemChain);
                        chain.AttributeType = attType;
                        chain.FeatureType = itemChain.FeatureType;
                        if (CreateDropdownWithSubAttribute(attType.SubAttributeTypes, subDropDown.DropDown, recursionDepth, chain))
                        {
                            dropDown.Items.Add(subDropDown);
                            isAttributeSupported = true;
                        }
                    }
                    else if (attType.AssociatedFeatureType != null)
                    {
                        // At depth 1, associations are not followed, so the menu crosses at most
                        // one association.
                        if (recursionDepth != 1)
                        {
                            // Avoid descending into the same child featuretype as we descend from.
                            ToolStripMenuItem subDropDown = new ToolStripMenuItem(attType.Name);
                            QuadriFeatureTypeItem childFeatureType = attType.AssociatedFeatureType;
                            FeatureTypeFilterContextMenuItem chain = new FeatureTypeFilterContextMenuItem(itemChain);
                            chain.AttributeType = attType; // FACCESS uses the attribute to traverse to child-featuretype..
                            chain.FeatureType = childFeatureType;

                            if (CreateDropdownWithSubAttribute(childFeatureType.AttributeTypes, subDropDown.DropDown, recursionDepth + 1, chain))
                            {
                                dropDown.Items.Add(subDropDown);
                                isAttributeSupported = true;
                            }
                        }
                    }
                    else if (QuadriFeatureComparison.IsSupportedAttributeType(attType))
                    {
                        // Leaf items pass the chain of the dropdown they sit in, so the new
                        // comparison knows the path of attributes and feature types leading to it.
                        dropDown.Items.Add(attType.Name, null, delegate
                        {
                            AddFeatureFilter(attType, itemChain);
                        });
                        isAttributeSupported = true;
                    }
                }
            }

            return isAttributeSupported;
        }

        #endregion

        protected override void OnCheckedChanged()
        {
            m_Log.DebugFormat("OnCheckedChanged [FT:{0}, Idx:{1}, Checked:{2}, CheckState:{3}]", m_FeatureType, Index, Checked, CheckState);
            base.OnCheckedChanged();

            // Updates stay suspended while the filter is cleared and the controller is told about
            // the change. ResumeUpdates runs even if either step throws.
            GridSetup.SuspendUpdates();
            try
            {
                ClearFeatureFilter();
                GridSetup.QueryController.SetFeatureTypeChecked(m_FeatureType, Checked);
            }
            finally
            {
                GridSetup.ResumeUpdates();
            }
            // Update all redundant rows for this feature type so they are in sync..
            foreach (var row in Setup.GridSetup.Rows.OfType<FeatureTypeGridRow>())
            {
                if (row != this && Equals(row.FeatureType, m_FeatureType))
                {
                    row.Checked = Checked;
                    if (row.HasRows)
                    {
                        row.NestedRows.Clear();
                    }
                }
            }
        }

        private string GroupNames
        {
            get
            {
                // Returns the None text when the type has no groups; otherwise the group names
                // joined with ", ".
                if (m_FeatureType.Groups.Count == 0) return Cyvovo.Novapoint.Core.UI.Properties.Resources.CellValue_None;
                return string.Join(", ", m_FeatureType.Groups.Select(grooup => grooup.Name));
            }
        }

        private string GroupName
        {
            get
            {
                if (m_GroupIndex < 0)
                {
                    return Cyvovo.Novapoint.Core.UI.Properties.Resources.CellValue_None;
                }
                return m_FeatureType.Groups[m_GroupIndex].Name;
            }
        }

        private int FeatureCount
        {
            get
            {
                if (m_FeatureCount == -1)
                {
                    // InstanceCount is cast to int before it is cached.
                    m_FeatureCount = (int)m_FeatureType.InstanceCount;
                }
                return m_FeatureCount;
            }
        }

        private int FilteredFeatureCount
        {
            get
            {
                var count = FeatureCount;
                // The controller is asked only when the total is above 0. A total of 0 is returned
                // as is, with no query.
                if (count > 0) count = GridSetup.QueryController.GetFilteredFeatureCount(m_FeatureType);
                return count;
            }
        }


        private bool IsOtherFilterPresent()
        {
            QueryControllerBase controller = GridSetup.QueryController;
            // True when a task selection or the location selection is in use. This decides whether
            // the filtered count is shown in the tooltip and counter.
            return controller.TaskSelectionInUse || controller.LocationSelectionUnUse;
        }

        private bool IsToBeShown(bool showEmpty)
        {
            // showEmpty overrides every other rule. With instance support, a row stays only if its
            // filtered count is above 0. Without it, a null or empty interest set shows every
            // type.
            if (showEmpty)
                return true;

            if (GridSetup.HasInstanceSupport)
                return FilteredFeatureCount > 0;

            var ftOfInterest = GridSetup.FeatureTypeIdsOfInterest;
            return (ftOfInterest == null || ftOfInterest.Count == 0 || ftOfInterest.Contains(m_FeatureType.FeatureTypeId));
        }

        private void UpdateAttributeFilteredInstanceCount(object sender, EventArgs e)
        {
            // Reset to 0 before counting, so each call replaces the count. The count uses the
            // selection manager's current selection, not Setup.Selection.
            m_attributeFilteredInstanceCount = 0;

            foreach (IObjectBase current in (IEnumerable<IObjectBase>)SelectManager.Instance.CurrentSelection.AllObjectItems)
            {
                QuadriFeatureItem quadriFeatureItem = current as QuadriFeatureItem;

                if (quadriFeatureItem != null && quadriFeatureItem.FeatureTypeId == FeatureType.FeatureTypeId)
                {
                    ++this.m_attributeFilteredInstanceCount;
                }
            }
        }
    }
}
