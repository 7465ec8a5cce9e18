/*
 * A grid row that shows one comparison of a feature filter inside a nested filter grid. The
 * constructor checks and stores the filter, the parent row, the model and the comparison context.
 * GetCellValue then builds the row's "search in" caption from attribute names looked up in the
 * model. Remove detaches the filter and the row, then raises Removed.
 */
using System;
using System.Collections.Generic;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    using QuadriFilterElementType = global::FilterElementTypes;

    internal sealed class FeatureTypeFilterComparisonRow : GridRowBase
    {
        private Divelements.SandGrid.SandGrid m_HostingGrid;
        private bool m_IgnoreSelectEvent;

        /// <summary>
        /// parent, featureFilter and model are checked for null here, but compositeParents and
        /// compositeComparison are not. CompositeComparison must be set before GetCellValue runs
        /// for the filter column, because that method reads it there.
        /// </summary>
        internal FeatureTypeFilterComparisonRow(QuadriFeatureFilter featureFilter, List<QuadriCompositeComparisonBase> compositeParents, QuadriCompositeComparisonBase compositeComparison,
            NestedFeatureTypeFilterGridRow parent, QuadriModel model, bool showStructMemberButton, bool readOnly)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (featureFilter == null)
            {
                throw new ArgumentNullException("featureFilter");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            ParentRow = parent;

            FeatureFilter = featureFilter;
            // The readOnly flag is inverted into the grid's editing switch, so a read-only row
            // cannot be edited.
            AllowEditing = !readOnly;
            Model = model;
            CompositeParents = compositeParents;
            CompositeComparison = compositeComparison;
        }

        public GridColumn FilterControlColumn { get; private set; }

        public GridColumn ButtonsColumn { get; private set; }

        public QuadriFeatureFilter FeatureFilter { get; private set; }

        public event EventHandler Removed;

        public NestedFeatureTypeFilterGridRow ParentRow { get; private set; }

        public string AttributeTypeString { get; set; }

        public QuadriModel Model { get; private set; }

        public QuadriCompositeComparisonBase CompositeComparison { get; set; }

        public List<QuadriCompositeComparisonBase> CompositeParents { get; }

        private static void DeleteRowButton_Click(object sender, GridRowButtonClickEventArgs e)
        {
        }

        private static void AddFilterButton_Click(object sender, GridRowButtonClickEventArgs e)
        {
        }

        public void Remove()
        {
            // The filter is removed first, then the grid row, and the Removed event is raised
            // last. Listeners therefore see both already gone.
            FeatureFilter.Remove();
            base.Remove();
            Removed?.Invoke(this, new EventArgs());
        }

        public override object GetCellValue(GridColumn column)
        {
            // Text appears only in the parent row's filter control column; every other column gets
            // an empty string.
            if (column != ParentRow.FilterControlColumn)
            {
                return "";
            }
            // A null list counts the same as an empty one: the row has no composite parent.
            var hasCompositeParent = CompositeParents != null && CompositeParents.Any();
            // Only direct children of the composite comparison are checked. A plain or unique
            // comparison among them makes this true.
            var hasComparison = CompositeComparison.GetComparisons().Any(child => child.GetQuadriComparisonType() == QuadriComparisonType.Comparison ||
                                                 child.GetQuadriComparisonType() == QuadriComparisonType.UniqueComparison);

            // With no parents and a direct comparison, the text is SearchIn followed by " <name>
            // ", where name is the attribute type name of CompositeComparison. With parents, the
            // next branch is taken whether or not hasComparison is true.
            if (!hasCompositeParent && hasComparison)
            {
                return Resources.SearchIn + " <" + ComparisonTextHelper.GetAttributeTypeFromMetaModel(CompositeComparison.AttributeTypeId, Model).Name + "> ";
            }
            else if (hasCompositeParent)
            {
                // Only the first composite parent is named. The caption reads SearchIn <own
                // attribute> In <first parent's attribute> And.
                return Resources.SearchIn +
                        "  <" + ComparisonTextHelper.GetAttributeTypeFromMetaModel(CompositeComparison.AttributeTypeId, Model).Name + "> " +
                        Resources.In + " <" + ComparisonTextHelper.GetAttributeTypeFromMetaModel(CompositeParents.First().AttributeTypeId, Model).Name + "> " + Resources.And;
            }
            else
            {
                return string.Empty;
            }
        }


        private bool HasListComparisons()
        {
            return FeatureFilter.GetElementCount((global::FilterElementTypes)QuadriFilterElementType.List) > 0;
        }

        private bool HasStructComparisons()
        {
            return FeatureFilter.GetElementCount((global::FilterElementTypes)QuadriFilterElementType.Struct) > 0;
        }
    }
}
