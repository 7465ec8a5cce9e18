/*
 * Shows one feature filter as a grid row: a one-line summary when idle, and an inline
 * FeatureTypeFilterEditControl while it is being edited. Each CreateAndEditNew… method stores the
 * attribute types to add in fields, and the tile-list path also creates a subquery. It then calls
 * CreateAndEditNewComparison, which selects the row and starts editing. BeforeEdit sets up the
 * editor, grows the row to the editor's height and passes the stored types to the matching Add…
 * method. AfterEdit restores the height and removes the row when editing is rejected or leaves no
 * comparisons. GetCellValue builds the summary text by walking the filter recursively.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;
namespace Cyvovo.Novapoint.Core.UI
{
    using System;
    using System.Reflection;
    using System.Text;
    using Divelements.SandGrid;
    using Divelements.SandGrid.Rendering;
    using log4net;
    using Cyvovo.Core.UI.SandGrid;

    internal sealed class FeatureTypeFilterGridRow : GridRowBase, ICustomEditGridRow
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Row height saved in BeforeEdit before the editor's FixedHeight replaces it; AfterEdit
        /// restores it.
        /// </summary>
        private int m_NormalHeight;
        /// <summary>
        /// Set only from BeforeEdit on a selected row until AfterEdit; while it is set,
        /// DrawRowBackground paints nothing.
        /// </summary>
        private FeatureTypeFilterEditControl m_Editor;
        /// <summary>
        /// Static, so every row shares it and each constructor overwrites it; the static
        /// GetFilterAsString and BeforeEdit both read it.
        /// </summary>
        private static QuadriFeatureComparisonBaseHelper m_FcHelper;
        /// <summary>
        /// Attribute type waiting to be added when the next edit starts; BeforeEdit clears it after
        /// use, but leaves the struct and list fields below as they are.
        /// </summary>
        private object m_NewAttributeType;
        private object m_StructAttributeType;
        private object m_ListAttributeType;
        /// <summary>
        /// Set by the tile-list path of CreateAndEditNewFeatureAttributeComparison; while set, the
        /// editor receives the subquery's filter instead of LogicalEntity.
        /// </summary>
        private QuadriSubQuery m_SubQuery;
        /// <summary>
        /// Raised by Remove after the filter element and the grid row are both gone.
        /// </summary>
        public event EventHandler Removed;

        internal FeatureTypeFilterGridRow(
            QuadriFeatureFilter logicalEntity,
            NestedFeatureTypeFilterGridRow parent,
            QuadriFeatureComparisonBaseHelper fcHelper,
            bool readOnly)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            if (logicalEntity == null)
            {
                throw new ArgumentNullException(nameof(logicalEntity));
            }

            if (fcHelper == null)
            {
                throw new ArgumentNullException(nameof(fcHelper));
            }

            ParentRow = parent;
            LogicalEntity = logicalEntity;
            AllowEditing = !readOnly;
            // Replaces the helper for all existing rows, not just this one.
            m_FcHelper = fcHelper;
        }

        /// <summary>Gets the element displayed in this row.</summary>
        public QuadriFeatureFilter LogicalEntity { get; }

        /// <summary>Gets the parent row.</summary>
        public NestedFeatureTypeFilterGridRow ParentRow { get; }

        public string AttributeTypeString { get; set; }

        public QuadriCompositeComparisonBase CompositeParent { get; set; }

        public string ParentAttributeTypeString { get; set; }
        public string GrandParentAttributeTypeString { get; set; }

        /// <summary>
        /// Removes the filter element from the model first, then the grid row, then notifies
        /// listeners.
        /// </summary>
        public void Remove()
        {
            LogicalEntity.Remove();
            base.Remove();
            Removed?.Invoke(this, new EventArgs());
        }

        protected override void DrawRowBackground(RenderingContext context)
        {
            if (m_Editor != null)
            {
                return;
            }

            base.DrawRowBackground(context);
        }

        protected override void DrawHeader(RenderingContext context, TextFormattingInformation textFormat)
        {
            // do not draw the selected row indicator
        }

        /// <summary>
        /// Every edit of this row uses the filter edit control, whatever column was clicked.
        /// </summary>
        void ICustomEditGridRow.ChooseEditor(Cyvovo.Core.UI.SandGrid.GridBase grid, GridChooseEditorEventArgs e)
        {
            e.EditorType = typeof(FeatureTypeFilterEditControl);
        }

        void ICustomEditGridRow.BeforeEdit(Cyvovo.Core.UI.SandGrid.GridBase grid, GridBeforeEditEventArgs e)
        {
            m_Log.Debug($"BeforeEdit(grid:{grid}, e.Row:{e.Row}) " +
                        $"[ParentRow:{ParentRow}, m_SubQuery:{m_SubQuery}, LogicalEntity:{LogicalEntity}]");
            var editor = e.Editor as FeatureTypeFilterEditControl;
            // Setup runs only when the grid supplied the expected control and this row is
            // selected; otherwise the editor is left unconfigured.
            if (editor != null && Selected)
            {
                editor.Model = m_FcHelper.Model;

                // The parent's buttons column stays hidden during editing; AfterEdit makes it
                // visible again on every path.
                ParentRow.ButtonsColumn.Visible = false;

                editor.ParentRow = this;
                editor.FeatureFilter = m_SubQuery != null ? m_SubQuery.GetFeatureFilter() : LogicalEntity;
                editor.FeatureComparisonHelper = m_FcHelper;

                // Height must be saved before the assignment below overwrites it.
                m_NormalHeight = Height;
                editor.Width = ParentRow.Bounds.Width;
                // Keeps the row exactly as tall as the editor whenever the editor resizes.
                editor.SizeChanged += (r, i) =>
                {
                    Height = editor.FixedHeight;
                    RedrawNeeded();
                };
                Height = editor.FixedHeight;
                m_Editor = editor;

                // The most specific combination wins. For example, after
                // CreateAndEditNewStructAttributeComparison, list is null while struct and new are
                // set, so AddStructComparison runs. With no stored types, nothing is added and an
                // existing filter is simply edited.
                if (m_ListAttributeType != null && m_StructAttributeType != null)
                {
                    editor.AddListOfStructComparison(m_ListAttributeType, m_StructAttributeType, m_NewAttributeType);
                }
                else if (m_ListAttributeType != null && m_NewAttributeType != null)
                {
                    editor.AddListComparison(m_ListAttributeType, m_NewAttributeType);
                }
                else if (m_StructAttributeType != null && m_NewAttributeType != null)
                {
                    editor.AddStructComparison(m_StructAttributeType, m_NewAttributeType);
                }
                else if (m_NewAttributeType != null)
                {
                    editor.AddComparison(m_NewAttributeType);
                }

                // Cleared so that a later edit started by the grid does not add the same
                // comparison again.
                m_NewAttributeType = null;
            }
        }

        void ICustomEditGridRow.AfterEdit(Cyvovo.Core.UI.SandGrid.GridBase grid, GridAfterEditEventArgs e)
        {
            // Cleared first so that normal background drawing resumes.
            m_Editor = null;

            if (Selected)
            {
                Height = m_NormalHeight;

                // The editor's value is a bool: false discards the row and its filter element, and
                // true keeps it and repaints the new summary.
                if (!(bool) e.Value)
                {
                    Remove();
                }
                else
                {
                    RedrawNeeded();
                }

                // post process the done editing
                e.Cancel = true;
            }
            else if (!HasComparisons())
            {
                Remove();
            }

            ParentRow.ButtonsColumn.Visible = true;
        }

        GridColumn ICustomEditGridRow.GetDefaultEditColumn()
        {
            // No column is preferred as the starting point for editing.
            return null;
        }

        public override object GetCellValue(GridColumn column)
        {
            // Text appears only in the parent's filter column. Only plain and shape-attribute
            // comparisons count, so a filter holding only version comparisons or subqueries shows
            // an empty cell.
            if (!HasComparisons() || column != ParentRow.FilterControlColumn)
            {
                return "";
            }

            // The summary starts with the resource prefix and four spaces, followed by the
            // rendered filter.
            var filterString = new StringBuilder(Properties.Resources.IncludeIf + "    ");
            GetFilterAsString(LogicalEntity, filterString);
            return filterString.ToString();
        }

        private bool HasComparisons()
        {
            return LogicalEntity.GetElementCount(FilterElementTypes.SHPATTR_COMPARISON) > 0 ||
                   LogicalEntity.GetElementCount(FilterElementTypes.COMPARISON) > 0;
        }

        /// <summary>
        /// Walks the elements by index and collapses consecutive plain comparisons that share
        /// attribute type and operator. For example, A EQUAL 1, A EQUAL 2, B LESS 3 renders as the
        /// full line for the first, then ", &lt;2&gt;", then "; " and the full line for the third.
        /// The tracked id and operator change only on plain comparisons.
        /// </summary>
        private static void GetFilterAsString(QuadriFeatureFilter filter, StringBuilder filterString)
        {
            int attributeTypeId = -1;
            QuadriFeatureComparisonOperators comparisonOperator = QuadriFeatureComparisonOperators.EQUAL;
            for (var i = 0; i < filter.GetElementCount(); ++i)
            {
                FilterElementTypes filterType = filter.getFilterElementType(i);
                // Each AND_OR element renders the whole LogicalEntries collection recursively, not
                // just an entry at index i.
                if (filterType == FilterElementTypes.AND_OR)
                {
                    foreach (QuadriFeatureFilter logicalEntry in filter.LogicalEntries)
                    {
                        GetFilterAsString(logicalEntry, filterString);
                    }
                }
                else if (filterType == FilterElementTypes.COMPARISON)
                {
                    var comparison = (QuadriFeatureComparison) filter.getFeatureComparison(i);
                    if (i == 0 || attributeTypeId != comparison.AttributeTypeId || comparisonOperator != comparison.Operator)
                    {
                        // A separator is added for any index after 0, even when the previous
                        // element was not a plain comparison.
                        if (i > 0)
                        {
                            filterString.Append("; ");
                        }

                        filterString.AppendLine(m_FcHelper.ToString(comparison));
                        attributeTypeId = comparison.AttributeTypeId;
                        comparisonOperator = comparison.Operator;
                    }
                    else
                    {
                        // Repeats of the same attribute and operator add only the value part, in
                        // angle brackets.
                        filterString.AppendLine(", <" + m_FcHelper.ToString(
                                                    comparison,
                                                    QuadriFeatureComparisonBase.ComparisonPart.VALUE) + ">");
                    }
                }
                else if (filterType == FilterElementTypes.VERSION_COMPARISON)
                {
                    var comparison = (QuadriFeatureVersionComparison) filter.getFeatureComparison(i);
                    filterString.AppendLine(m_FcHelper.ToString(comparison));
                }
                else if (filterType == FilterElementTypes.SHPATTR_COMPARISON)
                {
                    var comparison = (QuadriShapeAttributeComparison) filter.getFeatureComparison(i);
                    filterString.AppendLine(m_FcHelper.ToString(comparison));
                }
                else if (filterType == FilterElementTypes.SUBQUERY)
                {
                    // Each subquery is shown as its feature type name in angle brackets and a dot,
                    // followed by its own filter rendered recursively.
                    foreach (QuadriSubQuery subQuery in filter.SubQueries)
                    {
                        filterString.Append("<" + m_FcHelper.GetFeatureTypeFromMetaModel(subQuery.GetFeatureTypeId()).Name + ">.");
                        GetFilterAsString(subQuery.GetFeatureFilter(), filterString);
                    }
                }
            }
        }

        /// <summary>
        /// Create a new comparison within the subquery of this row, and start editing.
        /// </summary>
        /// <param name="attributeChain">The attribute chain, containing parents to the attribute</param>
        internal void CreateAndEditNewFeatureAttributeComparison(QuadriAttributeType attributeType,
                                                                 FeatureTypeFilterContextMenuItem attributeChain)
        {
            m_Log.Debug($"CreateAndEditNewFeatureAttributeComparison(attributeType:{attributeType}, attributeChain:{attributeChain})");
            m_NewAttributeType = attributeType;

            // && binds tighter than ||. A subquery is therefore created when the parent attribute
            // is a tile list, or when the chain's own attribute is one.
            if (attributeChain.Parent?.AttributeType != null &&
                attributeChain.Parent.AttributeType.ValueType == QuadriAttributeValueType.TILE_LIST ||
                attributeChain.AttributeType?.ValueType == QuadriAttributeValueType.TILE_LIST)
            {
                // Add subquery before adding the comparison.
                var subQuery = (QuadriSubQuery) LogicalEntity.Create(FilterElementTypes.SUBQUERY);
                // The subquery is scoped to the feature type that the attribute chain belongs to.
                subQuery.SetFeatureTypeId(attributeChain.FeatureType.FeatureTypeId);
                // The index is needed to attach the linking comparison to the new subquery
                // element; a negative index means Create did not insert it into this filter.
                var subQueryIndex = LogicalEntity.IndexOf(subQuery);
                if (subQueryIndex < 0)
                {
                    throw new InvalidOperationException("Subquery not found in parent filter!");
                }

                var comparison = new QuadriFeatureComparison();

                // When the parent is a composite tile or composite tile list, the linking
                // comparison uses the parent's attribute id instead of the chain's own.
                bool tqcToTacFromFeature = attributeChain.Parent != null && (attributeChain.Parent.AttributeType.ValueType == QuadriAttributeValueType.COMPOSITE_TILE_LIST ||
                    attributeChain.Parent.AttributeType.ValueType == QuadriAttributeValueType.COMPOSITE_TILE);

                comparison.AttributeTypeId = tqcToTacFromFeature ? attributeChain.Parent.AttributeType.Id : attributeChain.AttributeType.Id;
                
                // The link tests containment and does not extend to child features.
                comparison.Operator = QuadriFeatureComparisonOperators.CONTAINS;
                comparison.FilterChildren = false;
                LogicalEntity.setFeatureComparison(subQueryIndex, comparison);
                // Stored so that BeforeEdit opens the subquery's filter in the editor instead of
                // the row's own filter.
                m_SubQuery = subQuery;
            }

            CreateAndEditNewComparison();
        }

        internal void CreateAndEditNewListAttributeComparison(
            QuadriAttributeType attributeType,
            QuadriAttributeType structAttributeType,
            QuadriAttributeType listAttributeType)
        {
            m_Log.Debug($"CreateAndEditNewListAttributeComparison(attributeType:{attributeType}, structAttributeType:{structAttributeType})");
            // Only the new and list types are stored; a struct type left from an earlier call
            // would still make BeforeEdit choose the list-of-struct branch.
            m_NewAttributeType = attributeType;
            m_ListAttributeType = listAttributeType;
            CreateAndEditNewComparison();
        }

        internal void CreateAndEditNewListAndStructAttributeComparison(
            QuadriAttributeType attributeType,
            QuadriAttributeType structAttributeType,
            QuadriAttributeType listAttributeType)
        {
            m_Log.Debug($"CreateAndEditNewListAndStructAttributeComparison(attributeType:{attributeType}, structAttributeType:{structAttributeType})");
            // All three types are stored, so BeforeEdit takes the list-of-struct branch.
            m_NewAttributeType = attributeType;
            m_StructAttributeType = structAttributeType;
            m_ListAttributeType = listAttributeType;
            CreateAndEditNewComparison();
        }

        internal void CreateAndEditNewStructAttributeComparison(QuadriAttributeType attributeType, QuadriAttributeType structAttributeType)
        {
            m_Log.Debug($"CreateAndEditNewStructAttributeComparison(attributeType:{attributeType}, structAttributeType:{structAttributeType})");
            m_NewAttributeType = attributeType;
            m_StructAttributeType = structAttributeType;
            CreateAndEditNewComparison();
        }

        internal void CreateAndEditNewFeatureAttributeComparison(QuadriBasisFeatureAttribute attributeType)
        {
            m_Log.Debug($"CreateAndEditNewFeatureAttributeComparison(attributeType:{attributeType})");
            // Only the new type is stored; unless struct or list types remain from earlier calls,
            // BeforeEdit uses the plain AddComparison.
            m_NewAttributeType = attributeType;
            CreateAndEditNewComparison();
        }

        internal void CreateAndEditNewFeatureAttributeComparison(QuadriShapeAttributeType shapeAttributeType)
        {
            m_Log.Debug($"CreateAndEditNewFeatureAttributeComparison(shapeAttributeType:{shapeAttributeType})");
            m_NewAttributeType = shapeAttributeType;
            CreateAndEditNewComparison();
        }

        private void CreateAndEditNewComparison()
        {
            // The scroll offset is captured before selecting and editing so that the view can be
            // put back afterwards; with no grid it stays 0 and is not restored.
            SandGridBase sandGrid = Grid?.SandGrid;
            int scrollPos = sandGrid?.VScrollOffset ?? 0;

            // Selection must come before BeginEdit, because BeforeEdit configures the editor only
            // for a selected row.
            Selected = true;
            m_Log.Debug($"CreateAndEditNewComparison() [Index:{Index}, Parent:{ParentRow}/{base.ParentRow}, sandGrid:{sandGrid}, scrollPos:{scrollPos}, " +
                        $"m_NewAttributeType:{m_NewAttributeType}, m_StructAttributeType:{m_StructAttributeType}, m_ListAttribute:{m_ListAttributeType}]");
            BeginEdit();

            if (sandGrid != null)
            {
                // Puts back the vertical scroll position captured before the edit began.
                sandGrid.VScrollOffset = scrollPos;
            }
        }
    }
}
