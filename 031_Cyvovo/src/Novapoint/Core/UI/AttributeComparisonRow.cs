/*
 * Shows one attribute comparison as a child row under a nested feature-type filter row. Normally
 * it displays a one-line text summary, and while edited it hosts a FeatureTypeFilterEditControl.
 * The grid calls ChooseEditor, then BeforeEdit, which hands the editor this row's model, filter,
 * composite parents and comparison and hides the parent's buttons column. AfterEdit restores the
 * row height and the buttons, and removes the row when the editor's value is false. A non-null
 * m_Editor marks the editing period, during which the row background is not drawn.
 */
using System;
using System.Collections.Generic;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
    internal sealed class AttributeComparisonRow : GridRowBase, ICustomEditGridRow
    {
        #region Events

        public event EventHandler Removed;
        public event EventHandler UpdateFinished;
        #endregion

        #region Constructors

        /// <summary>
        /// The readOnly flag is inverted into AllowEditing, and attributeComparison is the only
        /// argument not checked for null.
        /// </summary>
        internal AttributeComparisonRow(QuadriFeatureFilter featureFilter, NestedFeatureTypeFilterGridRow parentRow,
            List<QuadriCompositeComparisonBase> compositeParents, QuadriAttributeComparison attributeComparison, bool readOnly)
        {
            if (parentRow == null)
                throw new ArgumentNullException("parentRow");

            if (featureFilter == null)
                throw new ArgumentNullException("featureFilter");

            if (compositeParents == null)
                throw new ArgumentNullException("compositeParents");

            this.ParentRow = parentRow;
            this.FeatureFilter = featureFilter;
            this.AllowEditing = !readOnly;
            this.AttributeComparison = attributeComparison;
            // Model is read from the parent row once here and is not refreshed from it later.
            this.Model = this.ParentRow.Model;
            this.CompositeParents = compositeParents;
        }

        #endregion

        #region Properties

        public QuadriFeatureFilter FeatureFilter { get; }

        public NestedFeatureTypeFilterGridRow ParentRow { get; }

        public QuadriAttributeComparison AttributeComparison { get; set; }

        /// <summary>
        /// Remove treats entry 0 as the composite that holds AttributeComparison and entry 1, when
        /// present, as the composite re-set in the feature filter.
        /// </summary>
        public List<QuadriCompositeComparisonBase> CompositeParents { get; set; }

        public QuadriCompositeComparisonBase GrandParentComparison { get; set; }

        public QuadriModel Model { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// The vertical scroll offset is captured before selecting and entering edit mode and
        /// written back afterwards, so any scrolling those calls cause is undone; without a grid
        /// nothing is restored.
        /// </summary>
        public void EditNewAttributeComparison()
        {
            SandGridBase grid = Grid?.SandGrid;
            var scrollOffset = grid?.VScrollOffset ?? 0;
            Selected = true;
            BeginEdit();

            if (grid != null)
            {
                grid.VScrollOffset = scrollOffset;
            }
        }

        public void Remove()
        {
            // With two or more parents the second is re-set, otherwise the first; an empty list
            // throws ArgumentOutOfRangeException here. The index is looked up before the
            // comparison and row are removed.
            var compToSet = CompositeParents.Count > 1 ? CompositeParents[1] : CompositeParents[0];
            var index = FeatureFilter.IndexOf(compToSet);

            CompositeParents[0].RemoveComparison(AttributeComparison);
            base.Remove();

            // IndexOf returning -1 means compToSet is not in the filter, so nothing is re-set.
            if (-1 != index)
            {
                FeatureFilter.setCompositeComparison(index, compToSet);
            }

            Removed?.Invoke(this, new EventArgs());
        }

        protected override void DrawRowBackground(RenderingContext context)
        {
            // Skipping the background while an editor is attached lets the editor alone paint the
            // row area.
            if (m_Editor != null)
                return;

            base.DrawRowBackground(context);
        }

        /// <summary>
        /// Left empty so these rows draw no header.
        /// </summary>
        protected override void DrawHeader(RenderingContext context, TextFormattingInformation textFormat)
        {
        }
        
        #endregion

        #region ICustomEditGridRow Members

        /// <summary>
        /// Acts only when the editor is a FeatureTypeFilterEditControl and this row is selected.
        /// The current height is saved before the editor's FixedHeight replaces it, and the
        /// SizeChanged handler keeps the row height in step with the editor. AddAttributeComparison
        /// runs last, after every editor property is assigned.
        /// </summary>
        void ICustomEditGridRow.BeforeEdit(GridBase grid, GridBeforeEditEventArgs e)
        {
            var editor = e.Editor as FeatureTypeFilterEditControl;
            if (editor != null && Selected)
            {
                editor.Model = Model;
                ParentRow.ButtonsColumn.Visible = false;
                editor.FeatureFilter = FeatureFilter;
                editor.ParentAttributeRow = this;
                editor.CompositeParents = CompositeParents;
                editor.AttributeComparison = AttributeComparison;
                m_NormalHeight = Height;
                editor.Width = ParentRow.Bounds.Width;
                editor.SizeChanged += (r,i) =>
                                          {
                                              Height = editor.FixedHeight;
                                              RedrawNeeded();
                                          };
                Height = editor.FixedHeight;
                m_Editor = editor;

                editor.AddAttributeComparison(AttributeComparison);
            }
        }

        void ICustomEditGridRow.AfterEdit(GridBase grid, GridAfterEditEventArgs e)
        {
            // Clearing m_Editor first lets background drawing resume.
            m_Editor = null;

            if (Selected)
            {
                Height = m_NormalHeight;
                // e.Value is unboxed as a bool. False removes the row; true only redraws it. In
                // both cases e.Cancel is set, and the buttons column is shown again even for an
                // unselected row.
                if (!(bool)e.Value)
                    Remove();
                else
                    RedrawNeeded();
                e.Cancel = true;
            }
            ParentRow.ButtonsColumn.Visible = true;
        }

        void ICustomEditGridRow.ChooseEditor(GridBase grid, GridChooseEditorEventArgs e)
        {
            e.EditorType = typeof(FeatureTypeFilterEditControl);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "This is a GridDataProvider method and will never be called when grid is null.")]
        GridColumn ICustomEditGridRow.GetDefaultEditColumn()
        {
            return ParentRow.FilterControlColumn;
        }

        public override object GetCellValue(GridColumn column)
        {
            // Other columns get an empty string. The filter column gets four spaces, the IncludeIf
            // resource, the attribute type name in angle brackets, the operator text, and the
            // value text in angle brackets.
            return column != ParentRow.FilterControlColumn ? "" : ($"    {Resources.IncludeIf} <{ComparisonTextHelper.GetAttributeTypeFromMetaModel(AttributeComparison.AttributeTypeId, Model).Name}> {ComparisonTextHelper.GetTextForAttributeComparisonBinaryOperator((QuadriBinaryOperator)AttributeComparison.BinaryOperator)} <{ComparisonTextHelper.GetTextForAttributeComparisonValueItem(AttributeComparison, Model)}> ");
        }

        #endregion

        /// <summary>
        /// Row height saved in BeforeEdit and put back in AfterEdit.
        /// </summary>
        private int m_NormalHeight;
        private FeatureTypeFilterEditControl m_Editor;
    }
}
