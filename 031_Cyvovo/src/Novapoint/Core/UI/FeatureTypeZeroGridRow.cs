/*
 * Shows one grid row for the global filter on feature type 0, which stands for all features, and
 * lets the user build attribute comparisons for it in a nested filter grid. The constructor reads
 * any existing type 0 filter from the query selection and rebuilds the nested rows from it. Later,
 * the context menu handlers create that nested row on demand through
 * CreateOrGetNestedFeatureFilterRow, which also switches type 0 into attribute selection mode. A
 * handler on the selection's Changed event keeps a cached instance count that the name cell and
 * the painted counter text read.
 */
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// FeatureType for all features. TypeId is 0.
    /// </summary>
    internal sealed class FeatureTypeZeroGridRow : QueryGridRowBase
    {
        /// <summary>
        /// Number of objects in the current global selection whose feature type id matches this
        /// row's feature type; recomputed on every selection change and shown in the name cell.
        /// </summary>
        private int m_attributeFilteredInstanceCount;
        private QuadriFeatureTypeItem m_FeatureType;
        /// <summary>
        /// Id of the feature type that stands for all features; every lookup in
        /// SelectedFeatureTypes in this class uses it as the key.
        /// </summary>
        private readonly int FEATURE_TYPE_ZERO = 0;
        private readonly int EXTRA_DIVIDER_THICKNESS = 1;

        #region Constructor

        /// <summary>
        /// Throws ArgumentNullException for a null feature type before any state is touched, so no
        /// event handler is attached in that case.
        /// </summary>
        public FeatureTypeZeroGridRow(ModelQuerySetup setup, QuadriFeatureTypeItem featureType) : base(setup)
        {
            if (featureType == null)
            {
                throw new ArgumentNullException("featureType");
            }

            m_FeatureType = featureType;

            // Populate row with any pre-existing filters
            QuadriFeatureFilter rootFilter = GetFeatureFilter(setup.Selection, featureType);

            // Rebuilds the nested grid only when type 0 is already selected with attributes and
            // its filter holds at least one logical entry; only the first entry is used.
            if (rootFilter != null && rootFilter.GetElementCount(FilterElementTypes.LogicalEntityOrCounterSettings) > 0)
            {
                QuadriFeatureFilter logicalEntity = rootFilter.LogicalEntries[0];
                // Clears first so exactly one nested filter row exists; the later lookups read
                // NestedRows[0] and expect this type.
                this.NestedRows.Clear();
                var nestedFeatureTypeRow = new NestedFeatureTypeFilterGridRow(logicalEntity, Setup.Model);
                this.NestedRows.Add(nestedFeatureTypeRow);
                // Initialize runs before any sub rows are added, because the helpers below add
                // rows to the nested grid it sets up.
                nestedFeatureTypeRow.Initialize(this.Setup.GridSetup.Grid, this.Setup.GridSetup.QueryController.ReadOnly);
                CreateInnerGridRowsForExistingFeatureFilter(setup, featureType, logicalEntity);
                this.Expanded = true;
                // Composite comparisons are added after plain ones and after the row is expanded,
                // so they are appended below the attribute comparison rows.
                CreateInnerGridRowsForCompositeComparisons(nestedFeatureTypeRow, setup, featureType, logicalEntity);
            }

            // Keeps the count in the name cell current when the selection changes; the direct call
            // fills it once for the first paint.
            this.Setup.Selection.Changed += UpdateAttributeFilteredInstanceCount;
            UpdateAttributeFilteredInstanceCount();

            // The row has no check state of its own, so check boxes are switched off on the shared
            // grid.
            Setup.GridSetup.Grid.CheckBoxes = false;
        }

        /// <summary>
        /// Groups the filter's comparisons by key with FeatureTypeFilterHelper and adds one filter
        /// row per key to the first nested row; with an empty dictionary nothing is added.
        /// </summary>
        private void CreateInnerGridRowsForExistingFeatureFilter(ModelQuerySetup setup, QuadriFeatureTypeItem featureType, QuadriFeatureFilter featureFilter)
        {
            // Add all AttributeComparisons as FeatureFilterGridRow        
            var nestedGrid = NestedRows.Cast<NestedFeatureTypeFilterGridRow>().First();

            Dictionary<string, QuadriFeatureFilter> dict = new Dictionary<string, QuadriFeatureFilter>();
            FeatureTypeFilterHelper.StructureComparisonsIntoLogicalEntities(featureFilter, dict);

            foreach (string key in dict.Keys)
            {
                nestedGrid.AddFeatureFilter(dict[key], key);
            }

        }

        /// <summary>
        /// Walks each logical set of the entry and adds sub rows only for list and struct
        /// comparisons; other element types in a set add no rows here.
        /// </summary>
        private void CreateInnerGridRowsForCompositeComparisons(NestedFeatureTypeFilterGridRow nestedGridRow, ModelQuerySetup setup, QuadriFeatureTypeItem featureType, QuadriFeatureFilter logicalEntity)
        {
            // Add ListAttributeComparison/StructAttributeComparison/LogicalOperator  as a FeatureFilterGridRow
            var logicalSetCounter = 0;
            foreach (QuadriFeatureFilter logicalSet in logicalEntity.LogicalEntries)
            {
                // The counter is increased once per element examined, not once per set, so the
                // negation flag and the operator row depend on how many elements earlier sets
                // held; for example a first set with two elements leaves the counter at 2, so the
                // second set gets an operator row with shouldNegate false.
                var shouldNegate = logicalSetCounter == 1;
                if (logicalSetCounter >= 1)
                {
                    // The operator row is inserted before the sub rows of the set it joins to the
                    // previous ones.
                    nestedGridRow.NestedGrid.Rows.Add(new FeatureTypeFilterLogicalOperatorRow(logicalEntity, nestedGridRow, shouldNegate));
                }


                for (int j = 0; j < logicalSet.GetElementCount(); j++)
                {
                    if (logicalSet.getFilterElementType(j) == FilterElementTypes.ListAttributeComparison)
                    {
                        QuadriListAttributeComparison comparison = logicalSet.getListAttributeComparison(j);
                        nestedGridRow.AddListComparisonSubRows(logicalSet, comparison);
                    }
                    else if (logicalSet.getFilterElementType(j) == FilterElementTypes.StructAttributeComparison)
                    {
                        QuadriStructAttributeComparison comparison = logicalSet.getStructAttributeComparison(j);
                        // A struct comparison at the top of a set has no parent comparison, so
                        // null is passed for it.
                        nestedGridRow.AddStructComparisonSubRows(logicalSet, null, comparison);
                    }

                    logicalSetCounter++;
                }
            }
        }

        #endregion

        #region Overridden Members

        /// <summary>
        /// Empty body: filter text, group column and the empty-row setting do not change this row.
        /// </summary>
        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
        }

        /// <summary>
        /// Empty body, so nothing is drawn for the header.
        /// </summary>
        protected override void DrawHeader(RenderingContext context, TextFormattingInformation textFormat)
        {
        }

        /// <summary>
        /// In the name column the row shows the global filter label followed by the cached count;
        /// with a count of 3 the text is the label, a colon and "(3)". Other columns fall back to
        /// the base value.
        /// </summary>
        public override object GetCellValue(GridColumn column)
        {
            if (column == GridSetup.ColumnName)
            {
                return string.Format("{0}: ({1})", Resources.GlobalFilter, m_attributeFilteredInstanceCount);
            }

            return base.GetCellValue(column);
        }

        /// <summary>
        /// Asks for a redraw before the base update so the painted counter reflects the new state.
        /// </summary>
        public override void UpdateCheckState()
        {
            this.RedrawNeeded();
            base.UpdateCheckState();
        }

        #endregion
        #region Properties

        /// <summary>
        /// Casts the shared grid setup; it throws InvalidCastException if the setup is of another
        /// type.
        /// </summary>
        public GlobalFeatureTypeFilterGridSetup GridSetup => (GlobalFeatureTypeFilterGridSetup)Setup.GridSetup;

        protected override Image GetCellImage(GridColumn column)
        {
            // Only the name column carries the filter icon; every other column uses the base
            // image.
            if (column != GridSetup.ColumnName)
            {
                // No image since this column cannot be checked.
                return base.GetCellImage(column);
            }

            return Resources.FilterImage;
        }

        public QuadriFeatureTypeItem FeatureType => m_FeatureType;
        #endregion
        #region Painting

        /// <summary>
        /// Extends the light background down over the first nested row so the nested filter grid
        /// shares one background with this row; a row 20 high with a nested row 80 high gets a 100
        /// high rectangle.
        /// </summary>
        protected override void DrawRowBackground(RenderingContext context)
        {
            base.DrawRowBackground(context);

            Rectangle bounds = this.Bounds;
            bounds.Height += NestedRows.Count > 0 ? NestedRows[0].Bounds.Height : 0;

            context.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlLightLight), bounds);
        }

        /// <summary>
        /// After the base draws the name, a grey counter is painted to its right when the grid
        /// supports instances.
        /// </summary>
        protected override void DrawVirtualCell(RenderingContext context, GridColumn column, object value, Font font, Image image,
        Rectangle bounds, bool selected, TextFormattingInformation textFormat, Color foreColor)
        {
            base.DrawVirtualCell(context, column, value, font, image, bounds, selected, textFormat, foreColor);

            // Draw a row description after the check box
            if (column == GridSetup.ColumnName && GridSetup.HasInstanceSupport)
            {
                // Three spaces are appended before measuring to leave a gap between the name and
                // the counter; the icon width is added because the icon sits in front of the text.
                Size textWidth = IndependentText.MeasureText(context.Graphics, value + "   ", font, textFormat);
                if (image != null)
                {
                    textWidth.Width += image.Width;
                }

                Rectangle counterBounds = new Rectangle(bounds.X + textWidth.Width, bounds.Y, bounds.Width, bounds.Height);
                // Clips the counter area to the cell so it never paints outside the column.
                counterBounds.Intersect(bounds);
                string counterText = this.Setup.Model.Project.GetFeatureCount().ToString();
                // Chooses the counter text: in instance mode it is the number of picked instance
                // ids "of" the project feature count, with an attribute filter it is the cached
                // count "of" that total, otherwise only the total. With 5 ids and 120 features the
                // resource pattern gets 5 and "120", and the result is put in parentheses.
                if (this.Setup.Selection.FeatureQuery.SelectedFeatureTypes.GetSelectionMode(0) == FeatureTypeSelectionMode.FeatureTypeSelectionModeInstances)
                {
                    counterText = string.Format(Resources.CounterText_a_of_b, this.Setup.Selection.FeatureQuery.SelectedFeatureTypes[0].FeatureInstanceIDs.Count, counterText);
                }
                else if (HasFeatureAttributeFilter())
                {
                    counterText = string.Format(Resources.CounterText_a_of_b, m_attributeFilteredInstanceCount, counterText);
                }

                counterText = string.Format("({0})", counterText);
                Size counterTextSize = IndependentText.MeasureText(context.Graphics, counterText, font, textFormat);
                // The counter is drawn only if it fits entirely; a narrow column shows no counter
                // at all instead of clipped text.
                if (counterTextSize.Width <= counterBounds.Width)
                {
                    IndependentText.DrawText(context.Graphics, counterText, font, counterBounds, textFormat, SystemColors.GrayText);
                }
            }
        }

        #endregion

        #region lower/Extra

        /// <summary>
        /// After base handling, a double click toggles expand and collapse on the control held in
        /// the grid's Tag; nothing more happens when Tag is null or of another type.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            (GridSetup.Grid.Tag as GlobalFeatureTypeFilterControl)?.ToggleExpandAndCollapse();
        }

        /// <summary>
        /// Returns the stored filter only when the selection and query exist, type 0 is selected
        /// and it is in attribute selection mode; every other case gives null, so the constructor
        /// builds no nested rows.
        /// </summary>
        private QuadriFeatureFilter GetFeatureFilter(QuadriSelection selection, QuadriFeatureTypeItem fType)
        {
            if (selection == null)
            {
                return null;
            }

            Cyvovo.Novapoint.Core.QuadriFeatureQuery query = selection.FeatureQuery;
            if (query == null)
            {
                return null;
            }

            if (!query.SelectedFeatureTypes.Contains(FEATURE_TYPE_ZERO))
            {
                return null;
            }

            SelectedFeatureType sfType = query.SelectedFeatureTypes[(int)FEATURE_TYPE_ZERO];
            if (sfType.SelectionMode != FeatureTypeSelectionMode.FeatureTypeSelectionModeWithAttributes)
            {
                return null;
            }

            return sfType.FeatureFilter;
        }

        /// <summary>
        /// Returns the single nested filter row, creating it on first use; creating it also puts
        /// type 0 into attribute selection mode, adds type 0 to the selection if missing and reuses
        /// or creates the filter's first logical entry.
        /// </summary>
        private NestedFeatureTypeFilterGridRow CreateOrGetNestedFeatureFilterRow()
        {
            NestedFeatureTypeFilterGridRow nestedRow;
            if (NestedRows.Count == 0)
            {
                QuadriSelection selection = Setup.Selection;
                if (selection == null)
                {
                    // With no selection, query or filter the method returns null without creating
                    // a row.
                    return null;
                }

                Cyvovo.Novapoint.Core.QuadriFeatureQuery query = selection.FeatureQuery;
                if (query == null)
                {
                    return null;
                }

                // The selection mode is set before the Contains check, so it is set whether or not
                // type 0 is already in the set.
                query.SelectedFeatureTypes.SetSelectionMode(FEATURE_TYPE_ZERO, FeatureTypeSelectionMode.FeatureTypeSelectionModeWithAttributes);

                if (!(query.SelectedFeatureTypes.Contains(FEATURE_TYPE_ZERO)))
                {
                    query.SelectedFeatureTypes.Add(FEATURE_TYPE_ZERO);
                }

                QuadriFeatureFilter featureFilter = query.SelectedFeatureTypes[FEATURE_TYPE_ZERO].FeatureFilter;

                if (featureFilter == null)
                {
                    return null;
                }

                QuadriFeatureFilter logicalEntity = null;
                if (featureFilter.GetElementCount(FilterElementTypes.LogicalEntityOrCounterSettings) == 0)
                {
                    // A filter without logical entries gets a new one, so the nested row always
                    // edits a logical entry and never the root filter.
                    logicalEntity = featureFilter.Create(FilterElementTypes.LogicalEntityOrCounterSettings) as QuadriFeatureFilter;
                }
                else
                {
                    logicalEntity = featureFilter.LogicalEntries[0];
                }                

                if (logicalEntity == null)
                {
                    // Fails loudly when no logical entry could be obtained instead of building a
                    // row with nothing to edit.
                    throw new Exception(string.Format("Failed to obtain feature filter for {0}", FeatureType.ToString()));
                }

                nestedRow = new NestedFeatureTypeFilterGridRow(logicalEntity, Setup.Model);
                NestedRows.Add(nestedRow);
                nestedRow.Initialize(this.Setup.GridSetup.Grid, this.Setup.GridSetup.QueryController.ReadOnly);
                this.Expanded = true;
            }

            // This branch also serves the existing case; a first nested row of another type raises
            // an exception rather than a silent null.
            nestedRow = NestedRows[0] as NestedFeatureTypeFilterGridRow;
            if (nestedRow == null)
            {
                throw new Exception(string.Format("Unexpected row type:{0}", NestedRows[0].GetType().ToString()));
            }
            return nestedRow;
        }

        /// <summary>
        /// Removes the nested filter grid and puts type 0 back into all-features mode; when no
        /// nested row exists it returns at once and leaves the selection as it is.
        /// </summary>
        public void ClearFeatureFilter()
        {
            if (NestedRows == null || NestedRows.Count == 0)
            {
                return;
            }

            NestedRows.Clear();

            QuadriSelection selection = Setup.Selection;
            if (selection == null)
            {
                return;
            }

            Cyvovo.Novapoint.Core.QuadriFeatureQuery query = selection.FeatureQuery;
            if (query == null)
            {
                return;
            }

            query.SelectedFeatureTypes.SetSelectionMode((int)FEATURE_TYPE_ZERO, FeatureTypeSelectionMode.FeatureTypeSelectionModeAll);
        }

        /// <summary>
        /// True only when the selection and query exist, type 0 is selected and the first nested
        /// row is a filter row; whether that row holds any comparison is not checked.
        /// </summary>
        public bool HasFeatureAttributeFilter()
        {
            QuadriSelection selection = Setup.Selection;
            if (selection == null)
            {
                return false;
            }

            Cyvovo.Novapoint.Core.QuadriFeatureQuery query = selection.FeatureQuery;
            if (query == null)
            {
                return false;
            }

            if (!query.SelectedFeatureTypes.Contains(0))
            {
                return false;
            }

            if (NestedRows == null || NestedRows.Count == 0)
            {
                return false;
            }

            NestedFeatureTypeFilterGridRow nestedGridRow = NestedRows[0] as NestedFeatureTypeFilterGridRow;
            if (nestedGridRow == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the add-filter menu in three sections, each led by a disabled item tagged
        /// "header" that MyToolStripRenderer paints as a grey band: feature version attributes,
        /// shape attributes, then model attributes.
        /// </summary>
        internal ContextMenuStrip GetAttributeTypesContextMenu()
        {
            ContextMenuStrip retMenu = new ContextMenuStrip();
            retMenu.Renderer = new MyToolStripRenderer();

            retMenu.Items.Add(
                new ToolStripMenuItem(Resources.MenuLabel_VersionAttributeTypes)
                {
                    Enabled = false,
                    Tag = "header"
                });
            CreateDropDownWithFeatureVersionAttributes(retMenu);

            retMenu.Items.Add(
                new ToolStripMenuItem(Resources.MenuLabel_ShapeAttributes)
                {
                    Enabled = false,
                    Tag = "header"
                });
            CreateDropDownWithShapeAttributes(retMenu);

            retMenu.Items.Add(
                new ToolStripMenuItem(Resources.MenuLabel_AttributeTypes)
                {
                    Enabled = false,
                    Tag = "header"
                });
            // Start of the attribute chain: no parent, the row's feature type, no attribute yet;
            // sub menus extend it one link per level.
            var itemChain = new FeatureTypeFilterContextMenuItem(null);
            itemChain.FeatureType = FeatureType;
                
            // Opens a dialog to pick any attribute type; the comparison is created only if the
            // dialog ends with OK.
            retMenu.Items.Add(Resources.MenuLabel_ByAttributeValue, null, delegate
                {
                    OpenAttributeTypeDialog(itemChain);
                });

            // Looks up one fixed attribute type id in the meta model; when it is absent the menu
            // ends after the dialog entry.
            QuadriAttributeType attType = ComparisonTextHelper.GetAttributeTypeFromMetaModel(1900005, Setup.Model);
            if (attType == null)
            {
                return retMenu;
            }

            CreateDropDownWithAttribute(attType, retMenu, 0, itemChain);

            return retMenu;
        }

        /// <summary>
        /// An attribute with sub attributes becomes a sub menu, added only if it gained at least
        /// one entry; a leaf becomes one item if comparisons support its type, otherwise nothing is
        /// added.
        /// </summary>
        private void CreateDropDownWithAttribute(QuadriAttributeType attributeType, ContextMenuStrip contextMenu, int recursionDepth, FeatureTypeFilterContextMenuItem itemChain)
        {
            if (attributeType.SubAttributeTypes != null)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(attributeType.Name);
                var item = new FeatureTypeFilterContextMenuItem(itemChain);
                item.AttributeType = attributeType;
                item.FeatureType = itemChain.FeatureType;

                if (CreateDropdownWithSubAttribute(attributeType.SubAttributeTypes, menuItem.DropDown, recursionDepth, item))
                {
                    contextMenu.Items.Add(menuItem);
                }
            }
            else if (QuadriFeatureComparison.IsSupportedAttributeType(attributeType))
            {
                contextMenu.Items.Add(attributeType.Name, null, delegate
                {
                    AddFeatureFilter(attributeType, itemChain);

                });
            }
        }

        private void CreateDropDownWithShapeAttributes(ContextMenuStrip contextMenu)
        {
            // One item per supported shape attribute type, its text read from resources keyed by
            // the type's ToString value.
            QuadriShapeAttributeTypeSet shapeSet = FeatureType.Model.Project.GetShapeAttributeTypes();
            for (int i = 0; i < shapeSet.Count; i++)
            {
                QuadriShapeAttributeType shapeAttType = shapeSet.GetShapeTypeByIndex(i);

                if (QuadriShapeAttributeComparison.IsSupportedAttributeType(shapeAttType))
                {
                    contextMenu.Items.Add(Cyvovo.Novapoint.Core.UI.Properties.Resources.ResourceManager.GetString(shapeAttType.ToString()), null, delegate
                    {
                        AddFeatureFilter(shapeAttType);
                    });
                }
            }
        }

        private void CreateDropDownWithFeatureVersionAttributes(ContextMenuStrip contextMenu)
        {
            // One item per value of the basis attribute enum that version comparisons support, its
            // text read from resources keyed by the enum name.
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
        /// Fills a drop down from a set of attribute types and reports whether anything was added,
        /// so callers drop empty sub menus. Nested sub attributes keep the same depth, while
        /// associations to other feature types raise it by one.
        /// </summary>
        private bool CreateDropdownWithSubAttribute(QuadriAttributeTypeSet attTypes, ToolStripDropDown dropDown, int recursionDepth, FeatureTypeFilterContextMenuItem itemChain)
        {
            // Depth above 1 adds nothing; together with the association skip below, associations
            // are followed one level only.
            if (recursionDepth > 1)
            {
                return false;
            }

            bool ret = false;
            for (int i = 0; i < attTypes.Count; i++)
            {
                QuadriAttributeType attType = attTypes[i];

                // Names starting with "-" are left out of the menu.
                if (attType.Name.StartsWith("-"))
                {
                    continue;
                }

                if (attType.SubAttributeTypes != null)
                {

                    ToolStripMenuItem menuItem = new ToolStripMenuItem(attType.Name);
                    var item = new FeatureTypeFilterContextMenuItem(itemChain);
                    item.AttributeType = attType;
                    item.FeatureType = itemChain.FeatureType;

                    if (CreateDropdownWithSubAttribute(attType.SubAttributeTypes, menuItem.DropDown, recursionDepth, item))
                    {
                        dropDown.Items.Add(menuItem);
                        ret = true;
                    }
                }
                else if (attType.AssociatedFeatureType != null)
                {
                    // At depth 1 associations are skipped, so from the root a chain reaches at
                    // most one associated type: its attributes are listed, but not its own
                    // associations.
                    if (recursionDepth == 1)
                    {
                        continue;
                    }

                    ToolStripMenuItem menuItem = new ToolStripMenuItem(attType.Name);
                    QuadriFeatureTypeItem assFType = attType.AssociatedFeatureType;
                    var item = new FeatureTypeFilterContextMenuItem(itemChain);
                    item.AttributeType = attType;
                    // The chain link switches to the associated type, so comparisons made below it
                    // refer to that type's attributes.
                    item.FeatureType = assFType;

                    if (CreateDropdownWithSubAttribute(assFType.AttributeTypes, menuItem.DropDown, recursionDepth + 1, item))
                    {
                        dropDown.Items.Add(menuItem);
                        ret = true;
                    }
                }
                else if (QuadriFeatureComparison.IsSupportedAttributeType(attType))
                {
                    dropDown.Items.Add(attType.Name, null, delegate
                    {
                        AddFeatureFilter(attType, itemChain);
                    });

                    // A leaf that is added marks the drop down as non-empty.
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// The dialog is modal; its result is read after ShowDialog returns, and a cancelled dialog
        /// changes nothing.
        /// </summary>
        public void OpenAttributeTypeDialog(FeatureTypeFilterContextMenuItem attributeChain)
        {
            SelectAttributeDialog dialog = new SelectAttributeDialog();
            dialog.Initialize(Setup.Model);
            dialog.ShowDialog();
            if (dialog.DialogResult == DialogResult.OK)
            {
                QuadriAttributeType attribToFind = dialog.SelectedAttributeType;

                this.CreateOrGetNestedFeatureFilterRow().CreateAndEditNewComparison(attribToFind, attributeChain);
            }
        }

        /// <summary>
        /// Each overload makes sure the nested filter row exists, then starts editing a new
        /// comparison of the matching kind in it.
        /// </summary>
        public void AddFeatureFilter(QuadriAttributeType attributeType, FeatureTypeFilterContextMenuItem attributeChain)
        {
            this.CreateOrGetNestedFeatureFilterRow().CreateAndEditNewComparison(attributeType, attributeChain);
        }

        public void AddFeatureFilter(QuadriShapeAttributeType shapeAttributeType)
        {
            this.CreateOrGetNestedFeatureFilterRow().CreateAndEditNewComparison(shapeAttributeType);

        }
        public void AddFeatureFilter(QuadriBasisFeatureAttribute attributeType)
        {
            this.CreateOrGetNestedFeatureFilterRow().CreateAndEditNewComparison(attributeType);
        }

        #endregion

        /// <summary>
        /// Optional parameters let the method serve both as the Changed handler and as a plain
        /// call. It counts the objects in the global current selection whose feature type id equals
        /// this row's; other object kinds are skipped, and an empty selection gives 0.
        /// </summary>
        private void UpdateAttributeFilteredInstanceCount(object sender = null, EventArgs e = null)
        {
            m_attributeFilteredInstanceCount = 0;
            foreach (IObjectBase ibase in SelectManager.Instance.CurrentSelection.AllObjectItems)
            {
                QuadriFeatureItem featureItem = ibase as QuadriFeatureItem;
                if (featureItem == null)
                {
                    continue;
                }

                if (featureItem.FeatureTypeId != FeatureType.FeatureTypeId)
                {
                    continue;
                }

                m_attributeFilteredInstanceCount++;
            }
        }

        /// <summary>
        /// Paints items tagged "header" with a flat ControlLight background and leaves all other
        /// items to the professional renderer.
        /// </summary>
        private class MyToolStripRenderer : ToolStripProfessionalRenderer
        {
            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if ((e.Item.Tag != null) && (e.Item.Tag.ToString() == "header"))
                {
                    // The rectangle starts at the origin because the item's graphics are already
                    // placed at the item's own position.
                    Rectangle rectangle = new Rectangle(Point.Empty, e.Item.Size);
                    e.Graphics.FillRectangle(SystemBrushes.ControlLight, rectangle);
                    return;
                }
                base.OnRenderMenuItemBackground(e);
            }
        }
    }
}
