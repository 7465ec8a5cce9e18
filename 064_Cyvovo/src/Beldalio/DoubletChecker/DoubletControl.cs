/*
 * Shows the comparison between imported features and existing ones as a tree grid: one top row per
 * doublet feature of three feature types, with nested grids under it for attributes, geometry,
 * points, point items, sub-attributes and associated features. InitDoubleControl must run first.
 * It builds the four columns, stores the register and the compare rules, and fills the top rows; a
 * feature's nested grids are built only when the row is first expanded or when Expanded is set.
 * Each row's Tag holds the model object it shows. CheckRow writes a check state back to that
 * object's Selected flag, after which CheckSubGridRow spreads it down the tree, CheckAllParents
 * spreads it up, and the composition lookups pair a feature row with its matching association
 * attribute row. The control also filters out unchanged rows, resizes nested columns after a
 * resize or expand, and opens blob attributes in an external program on double-click.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using Divelements.SandGrid.Specialized;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.DoubletChecker
{
    /// <summary>
    /// Every grid level uses the same four-column layout: name, check box, import value and
    /// existing value. The COL_INDEX constants depend on that order.
    /// </summary>
    public class DoubletControl : SandGrid
    {
        /// <summary>
        /// Text markers shown instead of a live check box when a row's choice is visible but cannot
        /// be toggled. CheckRow only updates a non-check-box cell whose text is one of these two,
        /// so a blank cell makes it return without touching the row or its model object.
        /// </summary>
        private const string CHECK_BOX_TRUE = "x";
        private const string CHECK_BOX_FALSE = "□";
        /// <summary>
        /// The same indexes apply in every grid, because InitFeatureColumns and
        /// InitAttributeColumns both add their columns in the same order.
        /// </summary>
        public const int COL_INDEX_CHECK_BOX = 1;
        private const int COL_INDEX_IMPORT = 2;
        private const int COL_INDEX_EXISTING = 3;
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Pixel widths: 295 for the name and value columns and 20 for the check-box column. All of
        /// them use ScaleSize resize behaviour.
        /// </summary>
        private const int WIDTH_VALUE = 295;
        private const int WIDTH_CHECK_BOX = 20;
        /// <summary>
        /// Backing field for ShowUnChangedFeatures. While it is false, feature rows whose
        /// ChangeStatus is ExistingEqual are filtered out.
        /// </summary>
        private bool m_ShowUnChangedFeatures;
        private DoubletRegister m_DoubletRegister;
        private CompareRules m_CompareRules;
        /// <summary>
        /// One-shot 100 ms timer. Timer_Tick stops it before calling SizeGridColumns, so each Start
        /// after a resize or an expand gives one delayed sizing pass in addition to the immediate
        /// one.
        /// </summary>
        private readonly Timer m_Timer = new Timer();
        private bool m_ShowUnChangedAttributes;

        /// <summary>
        /// Used by StartBlobAttribute to bring the launched viewer's main window to the front once
        /// it is idle.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SetForegroundWindow(IntPtr point);

        /// <summary>
        /// The order matters. Columns must exist before PopulateFeatureTypes adds rows with four
        /// cells, and the primary column is set to DataFill so it takes the width left over. The
        /// Tick handler is attached here, and the renderer is set after the rows are built.
        /// </summary>
        public void InitDoubleControl(DoubletRegister doubletRegister, CompareRules rules)
        {
            InitializeComponent();
            // Cleared first so that calling this method again does not append a second set of four
            // columns.
            Columns.Clear();
            InitFeatureColumns(Columns);
            PrimaryColumn.AutoSize = ColumnAutoSizeMode.DataFill;
            m_DoubletRegister = doubletRegister;
            m_CompareRules = rules;
            PopulateFeatureTypes();
            // Stopped before the interval is set, so the timer is idle until a resize or an expand
            // starts it.
            m_Timer.Stop();
            m_Timer.Interval = 100;
            m_Timer.Tick += Timer_Tick;
            SizeGridColumns();
            Renderer = new DcmRender();
        }

        /// <summary>
        /// Only the columns are removed. Rows, the register and the compare rules stay until
        /// InitDoubleControl builds the grid again.
        /// </summary>
        public void Reset()
        {
            Columns.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            m_Log.DebugFormat("Dispose({0})", disposing);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Populate the doublet grid 
        /// </summary>
        private void PopulateFeatureTypes()
        {
            // Rows are cleared before the null check, so a null register leaves an empty grid.
            // Features are added in a fixed type order: 1500026, then 1500059, then 1500025. A
            // type missing from DoubletsByType is skipped, and no other type in the register gets
            // a row.
            Rows.Clear();
            if (m_DoubletRegister == null) return;
            DoubletFeatures doubletFeatures;
            if (m_DoubletRegister.DoubletsByType.TryGetValue(1500026, out doubletFeatures))
            {
                PopulateFeatures(Rows, doubletFeatures);
            }
            if (m_DoubletRegister.DoubletsByType.TryGetValue(1500059, out doubletFeatures))
            {
                PopulateFeatures(Rows, doubletFeatures);
            }
            if (m_DoubletRegister.DoubletsByType.TryGetValue(1500025, out doubletFeatures))
            {
                PopulateFeatures(Rows, doubletFeatures);
            }
            // Runs once, after every top row exists, to make parent check states agree with the
            // Selected flags. Nested feature grids are not built yet at this point because each
            // top row is still marked ContentsUnknown.
            CheckSelectedStatus(Rows);
        }

        private void PopulateFeatures(GridRowCollection rows, DoubletFeatures doubletFeatures)
        {
            // Sorted by import name and then by existing name, using StringNumberComparer. The
            // query is deferred, so Count() and the foreach below each run the sort.
            var importFeatures = doubletFeatures
                .OrderBy(f => f.ImportFeatureName, new StringNumberComparer())
                .ThenBy(f => f.ExistingFeatureName, new StringNumberComparer());

            var max = importFeatures.Count();

            int i = 0;
            // Each feature is one progress step. The counter i is incremented before it is
            // formatted, so the message for the first feature shows 1 of max and the last shows
            // max of max; for 10 features that is "1…10 of 10".
            ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ProgressItem | ProgressFlags.ResponsiveCancel,
                progressItem =>
                {
                    // A subprocess is opened before the step count is set and is closed by
                    // EndSubprocess after the loop.
                    progressItem.StartSubprocess(100);
                    progressItem.StartProcess(max);

                    foreach (var doubletFeature in importFeatures)
                    {
                        progressItem.SetMessage(
                            string.Format(ConfigurationResources.DoubletControl_PopulateFeatures_Populate_Doublet_Dialog_x_y,
                                ++i, max));

                        progressItem.PerformStep();
                        PopulateFeature(rows, doubletFeature);
                    }

                    progressItem.EndSubprocess();
                    return true;

                });

        }

        private void PopulateFeature(GridRowCollection rows, DoubletFeature doubletFeature)
        {
            // Builds one top row with four cells: the feature type name with icon and status
            // colour, then the check cell, the import name and the existing name. Each name cell
            // is coloured by its DoubletAction.
            ChangeStatusEnum changeStatus = doubletFeature.ChangeStatus;
            GridRow featureRow = new GridRow { Tag = doubletFeature };
            // Marks the row so its attribute and geometry grids are built by
            // DoubletControl_BeforeExpand or ExpandRows on first use, not during loading.
            featureRow.ContentsUnknown = true;

            Color featureColor = ChangeStatusBackColor(changeStatus);
            bool enabled = changeStatus != ChangeStatusEnum.ExistingEqual;
            featureRow.Cells.Add(new GridCell
            {
                Text = doubletFeature.FeatureType.Name,
                Image = FeatureImage(),
                BackColor = featureColor
            });
            // An ExistingEqual feature gets a blank cell, not a check box. CheckRow ignores blank
            // cells, so such a feature's Selected flag is never changed from the grid.
            featureRow.Cells.Add(enabled ? (GridCell) new DcmGridCheckBoxCell { Checked = doubletFeature.Selected } : new GridCell { Text = string.Empty });
            featureRow.Cells.Add(new GridCell
            {
                Text = doubletFeature.ImportFeatureName,
                BackColor = DoubletActionBackColor(doubletFeature.ImportAction)
            });
            featureRow.Cells.Add(new GridCell
            {
                Text = doubletFeature.ExistingFeatureName,
                BackColor = DoubletActionBackColor(doubletFeature.ExistingAction)
            });

            // The row must be in the collection before CheckRow runs, because CheckRow can follow
            // row.Grid to reach a parent row.
            rows.Add(featureRow);

            // Makes the fonts match the Selected flag. For a changed feature, selected means the
            // existing name is struck out and unselected means the import name is.
            CheckRow(featureRow, doubletFeature.Selected);

            // Hidden when the feature is unchanged and ShowUnChangedFeatures is off.
            featureRow.SetFilteredOut(!ShowUnChangedFeatures && doubletFeature.ChangeStatus == ChangeStatusEnum.ExistingEqual);
        }

        /// <summary>
        /// Adds one nested row, headed with the attributes resource text, whose inner grid uses the
        /// attribute column layout. Nothing is added when the feature is null or has no attributes,
        /// so such a feature never gets an empty attributes section.
        /// </summary>
        private void PopulateAttributeGrid(DoubletFeature doubletFeature, GridRow doubletFeatureRow)
        {
            if (doubletFeature == null) return;
            if (doubletFeature.DoubletAttributes == null) return;
            if (doubletFeature.DoubletAttributes.Count <= 0) return;

            NestedGridRow nestedRow = new NestedGridRow();

            doubletFeatureRow.NestedRows.Add(nestedRow);

            nestedRow.Heading = ConfigurationResources.DoubletControl_PopulateAttributeGrid_Attributes;

            InnerGrid grid = nestedRow.NestedGrid;
            InitNestedGrid(grid);
            InitAttributeColumns(grid.Columns);
            PopulateAttributeRows(doubletFeature, doubletFeature.DoubletAttributes, grid);
        }

        /// <summary>
        /// Geometry counterpart of PopulateAttributeGrid. The method is static, so the
        /// show-unchanged flag comes in as the show parameter and is not read from the property.
        /// </summary>
        private static void PopulateSpatialAttributeGrid(DoubletFeature doubletFeature, GridRow doubletFeatureRow, bool show)
        {
            if (doubletFeature == null) return;
            if (doubletFeature.DoubletSpatialAttributes == null) return;
            if (doubletFeature.DoubletSpatialAttributes.Count <= 0) return;

            NestedGridRow nestedRow = new NestedGridRow();

            doubletFeatureRow.NestedRows.Add(nestedRow);

            nestedRow.Heading = ConfigurationResources.DoubletControl_PopulateSpatialAttributeGrid_Geometry;

            InnerGrid grid = nestedRow.NestedGrid;
            InitNestedGrid(grid);
            InitAttributeColumns(grid.Columns);
            PopulateSpatialRows(doubletFeature, doubletFeature.DoubletSpatialAttributes, grid, show);
        }

        /// <summary>
        /// Adds one row per attribute, sorted by attribute type name. Each row's check cell, fonts
        /// and filter state are chosen from its ChangeStatus and Selected flag. The method then
        /// recurses into sub-attributes and associated features, handing down a disableCheckbox
        /// flag worked out here.
        /// </summary>
        private void PopulateAttributeRows(DoubletFeature doubletFeature, List<DoubletAttribute> doubletAttributes, InnerGrid grid)
        {
            if (doubletAttributes == null) return;
            if (!doubletAttributes.Any()) return;
            if (grid == null) return;

            foreach (var a in (from a in doubletAttributes orderby a.AttributeTypeName() select a))
            {
                int attributeTypePid = a.AttributeTypePid();
                // Attributes with these five type pids get no row at all. Their child attributes
                // and associated features are skipped with them.
                if (attributeTypePid == 1500028 
                    || attributeTypePid == 1500015 
                    || attributeTypePid == 150363
                    || attributeTypePid == 1500351
                    || attributeTypePid == 1500339) continue;

                var changeStatus = a.ChangeStatus;

                GridRow attributeRow = new GridRow();
                Color attributeColor = ChangeStatusBackColor(changeStatus);
                bool hasMapping = false;
                bool enabled = changeStatus != ChangeStatusEnum.ExistingEqual;

                // A list attribute whose first element is an association gets a blank check cell
                // unless one of its child attributes is ExistingDifferent or New. For example, a
                // list whose children are all ExistingEqual or Deleted cannot be toggled at this
                // level.
                if (a.ExistingAttribute is QuadriListAttribute)
                {
                    var listAttribute = (QuadriListAttribute) a.ExistingAttribute;
                    if (listAttribute.List.Count > 0 && listAttribute.List.GetAttributeAt(0) is QuadriAssociationAttribute)
                    {
                        if (!a.ChildAttributes.Any(child => child.ChangeStatus == ChangeStatusEnum.ExistingDifferent || child.ChangeStatus == ChangeStatusEnum.New))
                        {
                            enabled = false;
                        }
                    }
                }

                // Blob-valued attributes count as mapped. Their values are underlined, and
                // double-clicking the row opens the blob.
                var type = a.AttributeType();
                if (type != null)
                {
                    hasMapping = type.ValueType == QuadriAttributeValueType.Blob;
                }

                attributeRow.Tag = a;
                attributeRow.Cells.Add(new GridCell { Text = a.AttributeTypeName(), BackColor = attributeColor });
                // Under a replace-status feature, every attribute shows a read-only marker of its
                // Selected flag, whatever its change status.
                if (doubletFeature.HasReplaceStatus)
                {
                    attributeRow.Cells.Add(new GridCell { Text = a.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE });
                }
                else
                {
                    attributeRow.Cells.Add(enabled
                        ? (GridCell) new DcmGridCheckBoxCell {Checked = a.Selected}
                        : new GridCell {Text = string.Empty});
                }

                // For a changed value exactly one side is struck out: the existing value when the
                // attribute is selected, the import value when it is not. Other statuses only
                // underline blob values.
                if (a.ChangeStatus == ChangeStatusEnum.ExistingDifferent)
                {
                    attributeRow.Cells.Add(new GridCell {Text = a.ImportValue(), Font = new Font(attributeRow.Font, a.Selected ? FontStyle.Regular : FontStyle.Strikeout)});
                    attributeRow.Cells.Add(new GridCell { Text = a.ExistingValue(), Font = new Font(attributeRow.Font, a.Selected ? FontStyle.Strikeout : FontStyle.Regular) });
                }
                else
                {
                    attributeRow.Cells.Add(new GridCell {Text = a.ImportValue(), Font = new Font(attributeRow.Font, hasMapping ? FontStyle.Underline : FontStyle.Regular)});
                    attributeRow.Cells.Add(new GridCell {Text = a.ExistingValue(), Font = new Font(attributeRow.Font, hasMapping ? FontStyle.Underline : FontStyle.Regular)});
                }
                grid.Rows.Add(attributeRow);

                // Hidden when the attribute is unchanged and ShowUnChangedAttributes is off.
                attributeRow.SetFilteredOut(!ShowUnChangedAttributes && a.ChangeStatus == ChangeStatusEnum.ExistingEqual);

                // Because && binds tighter than ||, this is true when either group holds. The
                // first group is feature type 1500025 with attribute pid 1500373 and no
                // delete-reimport. The second is a replace-status feature whose type is in
                // ReplaceWhenEqualType and whose import attribute is a list or a struct. The flag
                // is handed down unchanged, so every nested sub-attribute and associated-feature
                // row below shows a text marker instead of a check box.
                var disableCheckbox = doubletFeature.FeatureTypeId == 1500025
                                      && a.AttributeTypePid() == 1500373 && !doubletFeature.IsDeleteReImport
                                      || doubletFeature.HasReplaceStatus && m_CompareRules.ReplaceWhenEqualType.Contains(doubletFeature.FeatureTypeId)
                                      && a.ImportAttribute != null && (a.ImportAttribute is QuadriListAttribute || a.ImportAttribute is QuadriStructAttribute);

                // The sub-attribute grid is added to the row before the associated-features grid.
                // GetCompositionFeature and GetCompositionAttribute pair rows across these two
                // sibling grids.
                PopulateSubAttributeRows(doubletFeature, a.ChildAttributes, attributeRow, disableCheckbox);
                PopulateAssociatedFeaturesGrid(doubletFeature, a.AssociatedFeatures, attributeRow, disableCheckbox);
            }
        }

        /// <summary>
        /// Spatial attributes keep their list order, with no sorting. Each one gets a row and then
        /// a nested grid of its points.
        /// </summary>
        private static void PopulateSpatialRows(DoubletFeature doubletFeature, List<DoubletSpatialAttribute> doubletSpatialAttributes, InnerGrid grid, bool show)
        {
            if (doubletSpatialAttributes == null) return;
            if (!doubletSpatialAttributes.Any()) return;
            if (grid == null) return;

            foreach (var doubletSpatialAttribute in doubletSpatialAttributes)
            {
                Color spatialAttributeColor = ChangeStatusBackColor(doubletSpatialAttribute.ChangeStatus);
                var enabled = doubletSpatialAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual;
                var attributeRow = new GridRow();
                attributeRow.Tag = doubletSpatialAttribute;
                attributeRow.Cells.Add(new GridCell
                {
                    Text = doubletSpatialAttribute.SpatialTypeName(),
                    BackColor = spatialAttributeColor
                });

                // Set only on the replace-status branch and passed to PopulateSpatialPoints.
                var doublePrecision = false;

                if (doubletFeature.HasReplaceStatus)
                {
                    attributeRow.Cells.Add(new GridCell { Text = doubletSpatialAttribute.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE });
                    attributeRow.Cells.Add(new GridCell(doubletSpatialAttribute.ImportAttributeValue()));
                    attributeRow.Cells.Add(new GridCell(doubletSpatialAttribute.ExistingAttributeValue()));
                    grid.Rows.Add(attributeRow);
                    doublePrecision = true;
                }
                else
                {
                    attributeRow.Cells.Add(enabled ? (GridCell) new DcmGridCheckBoxCell {Checked = doubletSpatialAttribute.Selected} : new GridCell(string.Empty));
                    attributeRow.Cells.Add(new GridCell(doubletSpatialAttribute.ImportAttributeValue()));
                    attributeRow.Cells.Add(new GridCell(doubletSpatialAttribute.ExistingAttributeValue()));
                    grid.Rows.Add(attributeRow);
                }

                // The show argument decides whether unchanged geometry rows stay visible.
                attributeRow.SetFilteredOut(!show && doubletSpatialAttribute.ChangeStatus == ChangeStatusEnum.ExistingEqual);

                // Called for every spatial attribute row, so each one gets a nested points grid
                // even when there are no points.
                PopulateSpatialPoints(attributeRow, doubletSpatialAttribute, doublePrecision);
            }
        }

        /// <summary>
        /// Builds a nested grid with no heading and one row per point. The check column is left
        /// blank, so CheckRow and CheckAllParents leave these rows unchanged.
        /// </summary>
        private static void PopulateSpatialPoints(GridRow row, DoubletSpatialAttribute doubletSpatialAttribute, bool disableCheckbox)
        {
            NestedGridRow nestedRow = new NestedGridRow();
            row.NestedRows.Add(nestedRow);

            nestedRow.Heading = string.Empty;

            InnerGrid grid = nestedRow.NestedGrid;
            InitNestedGrid(grid);
            InitAttributeColumns(grid.Columns);


            int num = 1;
            foreach (var doubletSpatialPoint in doubletSpatialAttribute.DoubletSpatialPoints)
            {
                var spatialPointItemColor = ChangeStatusBackColor(doubletSpatialPoint.ChangeStatus);
                var attributeRow = new GridRow();
                attributeRow.Tag = doubletSpatialPoint;
                // Points are numbered from 1 in list order, so the third point is labelled "Point
                // 3".
                attributeRow.Cells.Add(new GridCell { Text = $"Point {num}", BackColor = spatialPointItemColor });
                attributeRow.Cells.Add(new GridCell(string.Empty));
                attributeRow.Cells.Add(new GridCell(doubletSpatialPoint.ImportPoint3DValue()));
                attributeRow.Cells.Add(new GridCell(doubletSpatialPoint.ExistingPoint3DValue()));
                grid.Rows.Add(attributeRow);

                PopulateSpatialPointItems(attributeRow, doubletSpatialPoint);
                num++;
            }

        }

        /// <summary>
        /// Builds a grid of the point's items. Unlike points, these rows carry no Tag, so the
        /// filtering and selection walks skip them. The status colour goes on the two value cells,
        /// not on the name.
        /// </summary>
        private static void PopulateSpatialPointItems(GridRow row, DoubletSpatialPoint doubletSpatialPoint)
        {
            NestedGridRow nestedRow = new NestedGridRow();
            row.NestedRows.Add(nestedRow);

            nestedRow.Heading = string.Empty;

            InnerGrid grid = nestedRow.NestedGrid;
            InitNestedGrid(grid);
            InitAttributeColumns(grid.Columns);

            foreach (var doubletSpatialPointItem in doubletSpatialPoint.DoubletSpatialPointItems)
            {
                var spatialPointItemColor = ChangeStatusBackColor(doubletSpatialPointItem.ChangeStatus);
                var attributeRow = new GridRow();
                attributeRow.Cells.Add(new GridCell(doubletSpatialPointItem.Name));
                attributeRow.Cells.Add(new GridCell(string.Empty));
                attributeRow.Cells.Add(new GridCell
                {
                    Text = doubletSpatialPointItem.ImportValueToString(),
                    BackColor = spatialPointItemColor
                });
                attributeRow.Cells.Add(new GridCell
                {
                    Text = doubletSpatialPointItem.ExistingValueToString(),
                    BackColor = spatialPointItemColor
                });

                grid.Rows.Add(attributeRow);
            }
        }

        /// <summary>
        /// Recursive builder for child attributes, each level in its own nested grid with no
        /// heading. Rows are sorted by type name, then import value, then existing value, with
        /// numeric-aware comparison on the values.
        /// </summary>
        private void PopulateSubAttributeRows(DoubletFeature doubletFeature, List<DoubletAttribute> doubletAttributes, GridRow parentRow, bool disableCheckbox)
        {
            if (doubletAttributes == null) return;
            if (!doubletAttributes.Any()) return;
            if (parentRow == null) return;

            NestedGridRow nestedRow = new NestedGridRow();
            parentRow.NestedRows.Add(nestedRow);

            nestedRow.Heading = string.Empty;

            InnerGrid grid = nestedRow.NestedGrid;
            InitNestedGrid(grid);
            InitAttributeColumns(grid.Columns);

            foreach (var a in doubletAttributes
                .OrderBy(a => a.AttributeTypeName())
                .ThenBy(a => a.ImportValue(), new StringNumberComparer())
                .ThenBy(a => a.ExistingValue(), new StringNumberComparer()))
            {
                var changeStatus = a.ChangeStatus;

                var attributeRow = new GridRow();
                Color attributeColor = ChangeStatusBackColor(changeStatus);
                bool enabled = changeStatus != ChangeStatusEnum.ExistingEqual;
                // A deleted association attribute cannot be toggled, even though its status is a
                // change.
                if (changeStatus == ChangeStatusEnum.Deleted && a.ExistingAttribute is QuadriAssociationAttribute) enabled = false;
                attributeRow.Tag = a;
                attributeRow.Cells.Add(new GridCell { Text = a.AttributeTypeName(), BackColor = attributeColor });
                // The check cell is chosen in this order: a replace-status feature gets a marker;
                // an enabled row with disableCheckbox set gets a marker; any other enabled row
                // gets a check box; a disabled row gets a blank cell.
                if (doubletFeature.HasReplaceStatus)
                {
                    attributeRow.Cells.Add(new GridCell {Text = a.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE});
                }
                else if (enabled)
                {
                    attributeRow.Cells.Add(disableCheckbox
                        ? new GridCell { Text = a.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE }
                        :(GridCell)new DcmGridCheckBoxCell { Checked = a.Selected });
                }
                else
                {
                    attributeRow.Cells.Add(new GridCell {Text = string.Empty});
                }
                // The import value is struck out only when the value differs and the row is not
                // selected. The existing value is struck out when the row is selected and its
                // status is ExistingDifferent or Deleted. For example, a selected Deleted
                // sub-attribute shows its existing value struck out and its import value plain.
                attributeRow.Cells.Add(new GridCell { Text = a.ImportValue(), BackColor = DoubletActionBackColor(a.ImportAction), Font = new Font(attributeRow.Font, (a.ChangeStatus == ChangeStatusEnum.ExistingDifferent && !a.Selected) ? FontStyle.Strikeout : FontStyle.Regular) });
                attributeRow.Cells.Add(new GridCell { Text = a.ExistingValue(), BackColor = DoubletActionBackColor(a.ExistingAction),Font = new Font(attributeRow.Font, (a.ChangeStatus == ChangeStatusEnum.ExistingDifferent || a.ChangeStatus == ChangeStatusEnum.Deleted) && a.Selected ? FontStyle.Strikeout : FontStyle.Regular) });
                grid.Rows.Add(attributeRow);

                attributeRow.SetFilteredOut(!ShowUnChangedAttributes && a.ChangeStatus == ChangeStatusEnum.ExistingEqual);

                // Recursion uses the same doubletFeature and disableCheckbox, so the owning top
                // feature's replace status and the flag from the top attribute apply to the whole
                // subtree.
                PopulateSubAttributeRows(doubletFeature, a.ChildAttributes, attributeRow, disableCheckbox);
                PopulateAssociatedFeaturesGrid(doubletFeature, a.AssociatedFeatures, attributeRow, disableCheckbox);
            }
        }

        /// <summary>
        /// Adds a nested grid, headed with the features resource text, that lists features
        /// associated through an attribute. It uses the feature column layout so the feature-row
        /// logic in CheckRow applies to these rows too.
        /// </summary>
        private void PopulateAssociatedFeaturesGrid(DoubletFeature parentFeature, List<DoubletFeature> associatedFeatures, GridRow parentRow, bool disableCheckbox)
        {
            if (associatedFeatures == null) return;
            if (!associatedFeatures.Any()) return;

            var nestedRow = new NestedGridRow();
            parentRow.NestedRows.Add(nestedRow);

            nestedRow.Heading = ConfigurationResources.DoubletControl_PopulateAssociatedFeaturesGrid_Features;
            InnerGrid nestedGrid = nestedRow.NestedGrid;
            InitNestedGrid(nestedGrid);
            InitFeatureColumns(nestedGrid.Columns);

            // The primary column starts 40 pixels narrower than the 295 set in InitFeatureColumns.
            // SizeNestedRows later sets this width again from the outer column.
            nestedGrid.PrimaryColumn.Width -= 40;

            foreach (var f in associatedFeatures
                .OrderBy(f => f.ImportFeatureName, new StringNumberComparer())
                .ThenBy(f => f.ExistingFeatureName, new StringNumberComparer()))
            {
                var changeStatus = f.ChangeStatus;
                Color attributeColor = ChangeStatusBackColor(changeStatus);
                GridRow featureRow = new GridRow { Tag = f };
                bool enabled = changeStatus != ChangeStatusEnum.ExistingEqual;
                featureRow.Cells.Add(new GridCell
                {
                    Text = f.FeatureType.Name,
                    Image = FeatureImage(),
                    BackColor = attributeColor
                });

                // Under a replace-status parent, each associated row shows a marker of the
                // parent's Selected flag, not its own.
                if (parentFeature.HasReplaceStatus)
                {
                    featureRow.Cells.Add(new GridCell { Text = parentFeature.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE });
                }
                else if (enabled)
                {
                    featureRow.Cells.Add(disableCheckbox
                        ? new GridCell { Text = f.Selected ? CHECK_BOX_TRUE : CHECK_BOX_FALSE }
                        : (GridCell)new DcmGridCheckBoxCell
                        {
                            Checked = f.Selected
                        });
                }
                else
                {
                    featureRow.Cells.Add(new GridCell {Text = string.Empty});
                }

                // The import name is struck out when the feature is unselected and changed. The
                // existing name is struck out when it is selected and ExistingDifferent or
                // Deleted.
                featureRow.Cells.Add(new GridCell {Text = f.ImportFeatureName, BackColor = DoubletActionBackColor(f.ImportAction), Font = new Font(featureRow.Font, (!f.Selected && f.ChangeStatus != ChangeStatusEnum.ExistingEqual) ? FontStyle.Strikeout : FontStyle.Regular)});
                featureRow.Cells.Add(new GridCell {Text = f.ExistingFeatureName, BackColor = DoubletActionBackColor(f.ExistingAction), Font = new Font(featureRow.Font, (f.ChangeStatus == ChangeStatusEnum.ExistingDifferent || f.ChangeStatus == ChangeStatusEnum.Deleted) && f.Selected ? FontStyle.Strikeout : FontStyle.Regular)});
                nestedGrid.Rows.Add(featureRow);

                // At build time this filter uses ShowUnChangedAttributes, not the feature flag.
                featureRow.SetFilteredOut(!ShowUnChangedAttributes && f.ChangeStatus == ChangeStatusEnum.ExistingEqual);
                // Associated features are not marked ContentsUnknown, so their attribute and
                // geometry grids are built right away, inside the parent's expansion.
                PopulateAttributeGrid(f, featureRow);
                PopulateSpatialAttributeGrid(f, featureRow, ShowUnChangedAttributes);
            }

        }

        /// <summary>
        /// Name column, a 20-pixel check-box column, and the import and existing columns with their
        /// header texts. The name column does not auto-size here; InitDoubleControl switches the
        /// top grid's primary column to DataFill afterwards.
        /// </summary>
        private static void InitFeatureColumns(GridColumnCollection columns)
        {
            GridColumn column = new GridColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_VALUE,
                AutoSize = ColumnAutoSizeMode.None
            };
            columns.Add(column);
            var createColumn = new GridCheckBoxColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_CHECK_BOX
            };
            columns.Add(createColumn);
            column = new GridColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_VALUE,
                HeaderText = ConfigurationResources.DoubletControl_InitFeatureColumns_Import_Values
        };
            columns.Add(column);

            column = new GridColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_VALUE,
                HeaderText = ConfigurationResources.DoubletControl_InitFeatureColumns_Existing_Values
            };
            columns.Add(column);
        }

        /// <summary>
        /// Same widths and order as the feature columns but with no header text, because nested
        /// grids hide their column headers.
        /// </summary>
        private static void InitAttributeColumns(GridColumnCollection columns)
        {
            GridColumn column = new GridColumn
            {
                Width = WIDTH_VALUE,
                ResizeBehavior = ElementResizeBehavior.ScaleSize
            };
            columns.Add(column);

            GridCheckBoxColumn createColumn = new GridCheckBoxColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_CHECK_BOX
            };

            columns.Add(createColumn);

            column = new GridColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_VALUE
            };
            columns.Add(column);

            column = new GridColumn
            {
                ResizeBehavior = ElementResizeBehavior.ScaleSize,
                Width = WIDTH_VALUE
            };
            columns.Add(column);
        }

        /// <summary>
        /// Gives nested grids the same tree look as the outer grid: tree buttons and root lines but
        /// no tree lines, no column or row headers, no column click action, and selection hidden
        /// when the grid is not focused.
        /// </summary>
        private static void InitNestedGrid(InnerGrid grid)
        {
            grid.AutoGenerateBoundColumns = false;
            grid.ColumnClickBehavior = ColumnClickBehavior.None;
            grid.ShowRowHeaders = false;
            grid.ShowRootLines = true;
            grid.ShowColumnHeaders = false;
            grid.ShowTreeButtons = true;
            grid.ShowTreeLines = false;
            grid.RowHighlightType = RowHighlightType.RowHighlight;
            grid.HideSelection = true;
        }

        /// <summary>
        /// Sets the outer grid's look, with a minimum size of 1000×100 and 10-pixel indentation,
        /// and attaches the Resize, AfterExpand and BeforeExpand handlers that drive sizing and
        /// lazy loading.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            ShowColumnHeaders = true;
            AutoGenerateBoundColumns = false;

            BorderStyle = BorderStyle.FixedSingle;
            ColumnClickBehavior = ColumnClickBehavior.None;
            Font = new Font("Segoe UI", 8.25F);
            Renderer = new DcmRender();
            ShowRootLines = true;
            ShowTreeButtons = true;
            ShowTreeLines = false;
            HideSelection = true;
            IndentationSize = 10;
            RowHighlightType = RowHighlightType.RowHighlight;
            MinimumSize = new Size(1000, 100);
            Resize += DoubletControl_Resize;
            AfterExpand += DoubletControl_AfterExpand;
            BeforeExpand += DoubletControl_BeforeExpand;
            ResumeLayout(false);
        }

        /// <summary>
        /// Only rows tagged with a DoubletAttribute react. If both sides are blob-typed, the import
        /// blob is opened and then the existing one. If the import side is blob-typed but not a
        /// QuadriBlobAttribute, the method returns before looking at the existing side.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            Point location = PointToGrid(e.Location);
            GridElement gridElement = GetElementAt(location);
            if (gridElement == null) return;
            if (!(gridElement is GridRow)) return;
            var doubletAttribute = (gridElement as GridRow).Tag as DoubletAttribute;
            if (doubletAttribute == null) return;

            if (doubletAttribute.ImportAttribute != null
                && doubletAttribute.ImportAttribute.AttributeType.ValueType == QuadriAttributeValueType.Blob)
            {
                var blobAttribute = doubletAttribute.ImportAttribute as QuadriBlobAttribute;
                if (blobAttribute == null) return;
                StartBlobAttribute(blobAttribute, true);
            }
            if (doubletAttribute.ExistingAttribute != null 
                && doubletAttribute.ExistingAttribute.AttributeType.ValueType == QuadriAttributeValueType.Blob)
            {
                var blobAttribute = doubletAttribute.ExistingAttribute as QuadriBlobAttribute;
                if (blobAttribute == null) return;
                StartBlobAttribute(blobAttribute, false);
            }
        }

        /// <summary>
        /// Writes the blob into a Tempfiles folder under the application log path and opens it with
        /// the program registered for its extension. The file name gets an import or an existing
        /// resource prefix, so both sides of one attribute can be open at once. GetFileName drops
        /// any directory part; a null blob file name leaves only the prefix.
        /// </summary>
        private static void StartBlobAttribute(QuadriBlobAttribute blobAttribute, bool import)
        {
            string fileName = System.IO.Path.GetFileName(blobAttribute.GetBlobFilename() ?? string.Empty);
            string path = System.IO.Path.Combine(ApplicationBase.Instance.Configuration.ApplicationLogPath, "Tempfiles", (import ? ConfigurationResources.DoubletControl_StartBlobAttribute_Import : ConfigurationResources.DoubletControl_StartBlobAttribute_Existing) + fileName);

            // A locked earlier copy, typically one still open in a viewer, makes the delete throw.
            // The user is then told to close old windows and nothing is written.
            try
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(ConfigurationResources.DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows,ConfigurationResources.DoubletControl_StartBlobAttribute_Startup,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show(ConfigurationResources.DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows, ConfigurationResources.DoubletControl_StartBlobAttribute_Startup, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // SaveToFile sits outside both try blocks, so its exceptions are not caught here.
            blobAttribute.SaveToFile(path);
            try
            {
                // Process.Start can return null when no new process is started, for example when
                // an already running viewer takes the file. In that case the foreground call is
                // skipped.
                Process process = Process.Start(new ProcessStartInfo { WindowStyle = ProcessWindowStyle.Normal, FileName = path });
                if (process == null)
                    return;
                // Waits until the new process can take input, so its main window handle is
                // available for SetForegroundWindow.
                process.WaitForInputIdle();
                SetForegroundWindow(process.MainWindowHandle);
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(ConfigurationResources.DoubletControl_StartBlobAttribute_Error_in_startup_application_for, path), ConfigurationResources.DoubletControl_StartBlobAttribute_Startup, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Show all attributes
        /// </summary>
        public bool ShowUnChangedAttributes
        {
            get { return m_ShowUnChangedAttributes; }
            set
            {
                // Setting the same value does nothing. A change refilters the whole tree using
                // both flags.
                if (m_ShowUnChangedAttributes == value) return;
                m_ShowUnChangedAttributes = value;
                ShowAllUnChanged(Rows, ShowUnChangedFeatures, ShowUnChangedAttributes);
            }
        }

        /// <summary>
        /// Show all features
        /// </summary>
        public bool ShowUnChangedFeatures
        {
            get { return m_ShowUnChangedFeatures; }
            set
            {
                // Same pattern as ShowUnChangedAttributes: only a real change triggers the
                // refiltering walk over all rows.
                if (m_ShowUnChangedFeatures == value) return;
                m_ShowUnChangedFeatures = value;
                ShowAllUnChanged(Rows, ShowUnChangedFeatures, ShowUnChangedAttributes);
            }
        }

        /// <summary>
        /// Walks every row that has already been built. A row tagged with a DoubletFeature follows
        /// the feature flag; any other tagged row follows the attribute flag. A row with a null Tag
        /// is skipped along with its nested grids. A tag of another type, such as a spatial point,
        /// counts as ExistingEqual, so that row is hidden whenever its flag is off. Grids that are
        /// not built yet pick up the current flags when they are populated.
        /// </summary>
        private static void ShowAllUnChanged(GridRowCollection rows, bool showUnChangedFeatures, bool showUnChangedAttributes)
        {
            foreach (GridRow row in rows)
            {
                var show = showUnChangedAttributes;
                if (row.Tag != null)
                {
                    ChangeStatusEnum changeStatus = ChangeStatusEnum.ExistingEqual;
                    if (row.Tag is DoubletFeature)
                    {
                        changeStatus = (row.Tag as DoubletFeature).ChangeStatus;
                        show = showUnChangedFeatures;
                    }
                    else if (row.Tag is DoubletAttribute)
                    {
                        changeStatus = (row.Tag as DoubletAttribute).ChangeStatus;
                    }
                    else if (row.Tag is DoubletSpatialAttribute)
                    {
                        changeStatus = (row.Tag as DoubletSpatialAttribute).ChangeStatus;
                    }
                    row.SetFilteredOut(!show && changeStatus == ChangeStatusEnum.ExistingEqual);
                    foreach (NestedGridRow nestedRow in row.NestedRows)
                    {
                        ShowAllUnChanged(nestedRow.NestedGrid.Rows, showUnChangedFeatures, showUnChangedAttributes);
                    }
                }
            }
        }

        /// <summary>
        /// Check all
        /// </summary>
        /// <param name="changeStatus"></param>
        /// <param name="check"></param>
        public void CheckAll(ChangeStatusEnum changeStatus, bool check)
        {
            // Only Deleted, New and ExistingDifferent act; any other status is ignored. Layout is
            // suspended so the many cell updates trigger a single layout pass.
            if (changeStatus == ChangeStatusEnum.Deleted || changeStatus == ChangeStatusEnum.New ||
                changeStatus == ChangeStatusEnum.ExistingDifferent)
            {
                SuspendLayout();
                CheckAllRows(Rows, changeStatus, check);
                ResumeLayout();
            }
        }

        /// <summary>
        /// A row whose status matches is set, and so is every row below it, whatever their
        /// statuses. A row that does not match is searched deeper, except the subtree of a
        /// replace-status feature. CheckAllParents runs once per grid, from the last matched row,
        /// because all rows in one grid share the same ancestors. For example, three matches in one
        /// attribute grid update the feature row above once.
        /// </summary>
        private static void CheckAllRows(GridRowCollection rows, ChangeStatusEnum changeStatus, bool check)
        {
            GridRow lastRow = null;
            foreach (GridRow row in rows)
            {
                bool found = false;
                if (row.Tag is DoubletFeature)
                {
                    if ((row.Tag as DoubletFeature).ChangeStatus == changeStatus)
                    {
                        found = true;
                    }
                }
                else
                if (row.Tag is DoubletAttribute)
                {
                    if ((row.Tag as DoubletAttribute).ChangeStatus == changeStatus)
                    {
                        found = true;
                    }
                }
                else if (row.Tag is DoubletSpatialAttribute)
                {
                    if ((row.Tag as DoubletSpatialAttribute).ChangeStatus == changeStatus)
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    CheckRow(row, check);
                    CheckSubGridRow(row, check);
                    lastRow = row;
                }
                else if (row.HasRows)
                {
                    if (!(row.Tag is DoubletFeature) || !(row.Tag as DoubletFeature).HasReplaceStatus)
                    {
                        foreach (NestedGridRow nestedRow in row.NestedRows)
                        {
                            CheckAllRows(nestedRow.NestedGrid.Rows, changeStatus, check);
                        }
                    }
                }
            }
            if (lastRow != null)
            {
                CheckAllParents(lastRow, check);
            }
        }

        /// <summary>
        /// Returns true if row has non-default status
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private static bool CheckSelectedStatus(GridRowCollection rows)
        {
            // Returns true when any tagged row at this level is not ExistingEqual. Each changed
            // row whose nested grids hold no changed row pushes its own Selected flag upwards
            // through CheckAllParents. The loop does not stop at the first hit, so every level is
            // visited.
            bool result = false;
            foreach (GridRow row in rows)
            {
                if (row.Tag != null)
                {
                    ChangeStatusEnum changeStatus = ChangeStatusEnum.ExistingEqual;
                    bool selected = false;
                    if (row.Tag is DoubletFeature)
                    {
                        var tag = (row.Tag as DoubletFeature);
                        changeStatus = tag.ChangeStatus;
                        selected = tag.Selected;
                    }
                    else if (row.Tag is DoubletAttribute)
                    {
                        var tag = row.Tag as DoubletAttribute;
                        changeStatus = tag.ChangeStatus;
                        selected = tag.Selected;
                    }
                    else if (row.Tag is DoubletSpatialAttribute)
                    {
                        var tag = (row.Tag as DoubletSpatialAttribute);
                        changeStatus = tag.ChangeStatus;
                        selected = tag.Selected;
                    }

                    if (changeStatus != ChangeStatusEnum.ExistingEqual)
                    {
                        result = true;
                        bool childChecked = false;
                        foreach (NestedGridRow nestedRow in row.NestedRows)
                        {
                            if (CheckSelectedStatus(nestedRow.NestedGrid.Rows))
                            {
                                childChecked = true;
                            }
                        }

                        if (!childChecked)
                        {
                            CheckAllParents(row, selected);
                        }
                    }
                }
            }
            return result;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the sizing pass runs once for each Start.
            m_Timer.Stop();
            SizeGridColumns();
        }

        /// <summary>
        /// Colour of a row's name cell for its change status: green for New, blue for
        /// ExistingDifferent, red for Deleted, and transparent for ExistingEqual or any other
        /// value.
        /// </summary>
        public static Color ChangeStatusBackColor(ChangeStatusEnum changeStatus)
        {
            switch (changeStatus)
            {
                case ChangeStatusEnum.New:
                    return Color.LightGreen;
                case ChangeStatusEnum.ExistingDifferent:
                    return Color.CornflowerBlue;
                case ChangeStatusEnum.Deleted:
                    return Color.IndianRed;
                default:
                    return Color.Transparent;
            }
        }

        /// <summary>
        /// Colour of a value cell for its action: green for ADD, red for DELETE, and transparent
        /// otherwise.
        /// </summary>
        public static Color DoubletActionBackColor(DoubletAction action)
        {
            switch (action)
            {
                case DoubletAction.ADD:
                    return Color.LightGreen;
                case DoubletAction.DELETE:
                    return Color.IndianRed;
                default:
                    return Color.Transparent;
            }
        }

        private static Image FeatureImage()
        {
            return ConfigurationResources.feature_instance_16;
        }

        /// <summary>
        /// Uses the outer grid's primary column width as the target for every nested level.
        /// </summary>
        private void SizeGridColumns()
        {
            var width = PrimaryColumn.Bounds.Width;
            SizeNestedRows(Rows, width);
        }

        /// <summary>
        /// Sets each nested grid's primary column to the outer width minus the grid's left offset,
        /// so all name columns end at the same x position. For example, with an outer width of 600
        /// and a nested grid starting at 30, the width becomes 570. Only nested rows already built
        /// are visited.
        /// </summary>
        private static void SizeNestedRows(GridRowCollection rows, int width)
        {
            foreach (GridRow row in rows)
            {
                if (row.NestedRows.Count > 0)
                {
                    foreach (NestedGridRow nestedRow in row.NestedRows)
                    {
                        var nestedGrid = nestedRow.NestedGrid;
                        nestedGrid.PrimaryColumn.Width = width - nestedGrid.Bounds.Left;
                        SizeNestedRows(nestedGrid.Rows, width);
                    }
                }
            }
        }

        /// <summary>
        /// Mark a Row as checked or not
        /// Update the semantics of that row
        /// 
        /// </summary>
        /// <param name="row"></param>
        /// <param name="check"></param>
        internal static void CheckRow(GridRow row, bool check)
        {
            // Sets the row's model object and its check cell, restyles the fonts, then keeps the
            // composition partner in step. The partner's Selected flag is compared before
            // recursing, so the mutual calls end. For example, checking a feature row checks its
            // matching composition attribute row; that call finds the feature already selected and
            // stops. A feature row's fonts change only when such an attribute row is found,
            // because the method returns earlier otherwise.
            GridRow compositionRow = null;
            bool hasMapping = false;
            var cellCheck = row.Cells[COL_INDEX_CHECK_BOX];

            // A non-check-box cell is only updated when it holds one of the two markers; a blank
            // cell ends the call with nothing changed.
            if (!(cellCheck is DcmGridCheckBoxCell))
            {
                cellCheck = row.Cells[COL_INDEX_CHECK_BOX];
                if (cellCheck.Text != CHECK_BOX_TRUE && cellCheck.Text != CHECK_BOX_FALSE) return;

            }

            if (row.Tag is DoubletFeature)
            {
                (row.Tag as DoubletFeature).Selected = check;
                if (cellCheck is DcmGridCheckBoxCell)
                {
                    (cellCheck as GridCheckBoxCell).Checked = check;
                }
                else
                {
                    cellCheck.Text = check ? CHECK_BOX_TRUE : CHECK_BOX_FALSE;
                }
                // Looks for the association attribute row that names this feature in the grids
                // next to the feature's own grid.
                compositionRow = GetCompositionAttribute(row);
                if (compositionRow == null) return;
                var attribute = compositionRow.Tag as DoubletAttribute;
                if (attribute == null) return;
                if (attribute.Selected != check)
                {
                    CheckRow(compositionRow, check);
                }
                    
                if (isExistingEqual(row))
                {
                    row.Cells[COL_INDEX_IMPORT].Font = new Font(row.Font, FontStyle.Regular);
                }
                else
                {
                    row.Cells[COL_INDEX_IMPORT].Font = new Font(row.Font, check ? FontStyle.Regular : FontStyle.Strikeout);
                    row.Cells[COL_INDEX_EXISTING].Font = new Font(row.Font, check ? FontStyle.Strikeout : FontStyle.Regular);
                }
                return;
            }
            else if (row.Tag is DoubletAttribute)
            {
                // Attribute rows record whether they hold a blob, which decides the font styles
                // below, and look for the composition feature they point to.
                var attribute = row.Tag as DoubletAttribute;
                attribute.Selected = check;
                var type = attribute.AttributeType();
                if (type != null)
                {
                    hasMapping = type.ValueType == QuadriAttributeValueType.Blob;
                }
                compositionRow = GetCompositionFeature(row);

            }
            else if (row.Tag is DoubletSpatialAttribute)
            {
                (row.Tag as DoubletSpatialAttribute).Selected = check;
            }

            // The remaining steps also run for spatial attribute rows and for rows with other
            // tags, which only get their cell and fonts updated.
            if (cellCheck is DcmGridCheckBoxCell)
            {
                (cellCheck as GridCheckBoxCell).Checked = check;
            }
            else
            {
                cellCheck.Text = check ? CHECK_BOX_TRUE : CHECK_BOX_FALSE;
            }

            if (hasMapping)
            {
                // Blob rows stay underlined on both sides; the strike-out moves to the existing
                // side when checked and to the import side when unchecked.
                row.Cells[COL_INDEX_IMPORT].Font = new Font(row.Font, check ? FontStyle.Underline : (FontStyle.Underline | FontStyle.Strikeout));
                row.Cells[COL_INDEX_EXISTING].Font = new Font(row.Font, check ? (FontStyle.Underline | FontStyle.Strikeout) : FontStyle.Underline);
            }
            else
            {
                if (isExistingEqual(row))
                {
                    row.Cells[COL_INDEX_IMPORT].Font = new Font(row.Font, FontStyle.Regular);
                }
                else
                {
                    row.Cells[COL_INDEX_IMPORT].Font = new Font(row.Font, check ? FontStyle.Regular : FontStyle.Strikeout);
                    row.Cells[COL_INDEX_EXISTING].Font = new Font(row.Font, check ? FontStyle.Strikeout : FontStyle.Regular);
                }
            }
            // Only an attribute row can reach this point with a partner. The partner is checked
            // along with its whole subtree.
            if (compositionRow == null) return;
            var feature = compositionRow.Tag as DoubletFeature;
            if(feature == null) return;
            if (feature.Selected != check)
            {
                CheckRow(compositionRow, check);
                CheckSubGridRow(compositionRow, check);
            }
        }

        /// <summary>
        /// Returns false for untagged rows and for tag types other than the three model types, so
        /// the font logic treats such rows as changed.
        /// </summary>
        private static bool isExistingEqual(GridRow row)
        {
            var df = row.Tag as DoubletFeature;
            if (df != null)
            {
                return df.ChangeStatus == ChangeStatusEnum.ExistingEqual;
            }
            var da = row.Tag as DoubletAttribute;
            if (da != null)
            {
                return da.ChangeStatus == ChangeStatusEnum.ExistingEqual;
            }
            var db = row.Tag as DoubletSpatialAttribute;
            if (db != null)
            {
                return db.ChangeStatus == ChangeStatusEnum.ExistingEqual;
            }

            return false;
        }

        /// <summary>
        /// Only a feature row inside a nested grid with a non-null composition parent list is
        /// considered; a top row returns null. The method scans all nested grids of the row that
        /// owns the feature's grid and returns the first attribute row whose import value equals
        /// the import feature's name, ignoring case.
        /// </summary>
        private static GridRow GetCompositionAttribute(GridRow row)
        {
            var feature = row.Tag as DoubletFeature;
            if (feature == null) return null;
            if (feature.ImportFeature == null) return null;
            var family = feature.ImportFeature;
            if (family.GetAssociationParents(QuadriAffiliationType.Composition) == null) return null;
            var nested = row.Grid.ParentElement as NestedGridRow;
            if (nested == null) return null;
            var gridRow = nested.ParentElement as GridRow;
            if (gridRow == null) return null;

            if (gridRow.NestedRows.Count <= 0) return null;
            foreach (NestedGridRow nestedRow in gridRow.NestedRows)
            {
                foreach (GridRow r in nestedRow.NestedGrid.Rows)
                {
                    var doubletAttribute = r.Tag as DoubletAttribute;
                    if (doubletAttribute != null && string.Compare(doubletAttribute.ImportValue(), family.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of GetCompositionAttribute. For an attribute whose import side is a composition
        /// association, it scans the nested grids of the row above for a feature row whose import
        /// name equals the attribute's import value, ignoring case. Sub-attributes and associated
        /// features hang under the same row, so this pairs them.
        /// </summary>
        private static GridRow GetCompositionFeature(GridRow row)
        {
            var attribute = row.Tag as DoubletAttribute;
            if (attribute == null) return null;
            var associationAttribute = attribute.ImportAttribute as QuadriAssociationAttribute;
            if (associationAttribute == null) return null;
            if (associationAttribute.AffiliationTypeForAssociatedFeature != QuadriAffiliationType.Composition) return null;
            var nested = row.Grid.ParentElement as NestedGridRow;
            if (nested == null) return null;
            var gridRow = nested.ParentElement as GridRow;
            if (gridRow == null) return null;

            if (gridRow.NestedRows.Count <= 0) return null;
            foreach (NestedGridRow nestedRow in gridRow.NestedRows)
            {
                foreach (GridRow r in nestedRow.NestedGrid.Rows)
                {
                    var doubletFeature = r.Tag as DoubletFeature;
                    if (doubletFeature != null && string.Compare(doubletFeature.ImportFeatureName, attribute.ImportValue(), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks from the row's parent upwards. An ancestor takes the check state when all of its
        /// child check boxes agree with it. Otherwise a Deleted ancestor can only be unchecked and
        /// any other ancestor can only be checked. For example, checking one attribute under a New
        /// feature checks the feature even if its siblings are unchecked; unchecking it leaves the
        /// feature checked.
        /// </summary>
        public static void CheckAllParents(GridRow gridRow, bool check)
        {
            if(gridRow == null) return;
            // Changes to a deleted feature row do not affect its ancestors.
            if (gridRow.Tag is DoubletFeature && ((DoubletFeature)gridRow.Tag).ChangeStatus == ChangeStatusEnum.Deleted) return;
            var nested = gridRow.Grid.ParentElement as NestedGridRow;
            if (nested == null) return;
            gridRow = nested.ParentElement as GridRow;
            while (true)
            {
                if (gridRow == null) return;

                if (AllChildrenChecked(gridRow, check))
                {
                    CheckRow(gridRow, check);
                }
                else
                {
                    ChangeStatusEnum changeStatus;
                    var feature = gridRow.Tag as DoubletFeature;
                    if (feature != null)
                    {
                        changeStatus = feature.ChangeStatus;
                    }
                    else
                    {
                        var attribute = gridRow.Tag as DoubletAttribute;
                        if (attribute != null)
                        {
                            changeStatus = attribute.ChangeStatus;
                        }
                        else
                        {
                            // An ancestor tagged with neither a feature nor an attribute ends the
                            // walk.
                            return;
                        }
                    }

                    if (changeStatus == ChangeStatusEnum.Deleted && !check)
                    {
                        CheckRow(gridRow, false);
                    }
                    else if (changeStatus != ChangeStatusEnum.Deleted && check)
                    {
                        CheckRow(gridRow, true);
                    }
                }

                // The walk stops at the top grid, whose parent element is not a nested row.
                if (gridRow.Grid == null) return;

                if (gridRow.Grid.ParentElement == null)
                    return;
                nested = gridRow.Grid.ParentElement as NestedGridRow;
                if (nested == null) return;
                gridRow = nested.ParentElement as GridRow;
            }
        }

        /// <summary>
        /// Returns false when the row has no nested rows. Only cells of type GridCheckBoxCell are
        /// compared, so markers and blank cells are ignored; a row whose children all have markers
        /// counts as all checked. The break leaves only the inner loop, but a false result is never
        /// reset.
        /// </summary>
        private static bool AllChildrenChecked(GridRow gridRow, bool check)
        {
            bool result = true;
            if (gridRow == null) return false;
            if (gridRow.NestedRows == null) return false;
            if (gridRow.NestedRows.Count <= 0) return false;
            foreach (NestedGridRow nestedRow in gridRow.NestedRows)
            {
                foreach (GridRow row in nestedRow.NestedGrid.Rows)
                {
                    var cell = row.Cells[COL_INDEX_CHECK_BOX] as GridCheckBoxCell;
                    if (cell != null && cell.Checked != check)
                    {
                        result = false;
                        break;
                    }
                }
                
            }
            return result;
        }

        /// <summary>
        /// Depth-first over every descendant row. CheckRow still skips rows with blank cells, and
        /// each call may also update a composition partner.
        /// </summary>
        public static void CheckSubGridRow(GridRow gridRow, bool check)
        {
            if (gridRow.NestedRows == null) return;
            if (gridRow.NestedRows.Count <= 0) return;
            
            foreach (NestedGridRow nestedRow in gridRow.NestedRows)
            {
                foreach (GridRow row in nestedRow.NestedGrid.Rows)
                {
                    CheckRow(row, check);
                    CheckSubGridRow(row, check);
                }
            }
        }

        /// <summary>
        /// Populates the row only once; the flag is cleared after population so a later expand does
        /// not add the nested grids a second time.
        /// </summary>
        private void DoubletControl_BeforeExpand(object sender, GridRowExpandCollapseEventArgs e)
        {
            var row = e.Row;
            if (row == null) return;
            if (!row.ContentsUnknown) return;
            PopulateDoubletFeatureGrid(row);
            row.ContentsUnknown = false;
        }

        /// <summary>
        /// The attributes grid is added before the geometry grid, which sets their order under the
        /// feature.
        /// </summary>
        private void PopulateDoubletFeatureGrid(GridRow row)
        {
            var doubletFeature = row.Tag as DoubletFeature;
            
            if (doubletFeature == null) return;
            PopulateAttributeGrid(doubletFeature, row);
            PopulateSpatialAttributeGrid(doubletFeature, row, ShowUnChangedAttributes);
        }

        private void DoubletControl_AfterExpand(object sender, GridRowExpandCollapseEventArgs e)
        {
            // Sizes the columns at once and again after the timer's 100 ms delay.
            SizeGridColumns();
            m_Timer.Start();
        }

        private void DoubletControl_Resize(object sender, EventArgs e)
        {
            SizeGridColumns();
            m_Timer.Start();
        }

        /// <summary>
        /// Backing field for Expanded, which applies one expand state to every row.
        /// </summary>
        private bool m_Expanded;

        public bool Expanded
        {
            get { return m_Expanded; }
            set
            {
                // The AfterExpand handler is detached while all rows change, so sizing does not
                // run once per row.
                if (m_Expanded == value) return;
                m_Expanded = value;

                SuspendLayout();
               
                AfterExpand -= DoubletControl_AfterExpand;
                ExpandRows(Rows, m_Expanded);
                AfterExpand += DoubletControl_AfterExpand;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Unpopulated rows are built first so that HasRows reflects their nested grids before
        /// Expanded is set. This also happens when collapsing, so setting Expanded to false after
        /// loading still builds every feature's grids.
        /// </summary>
        private void ExpandRows(IEnumerable rows, bool expand)
        {
            foreach (GridRow row in rows)
            {
                if (row.ContentsUnknown)
                {
                    PopulateDoubletFeatureGrid(row);
                    row.ContentsUnknown = false;
                }
                if (row.HasRows)
                {
                    row.Expanded = expand;
                    foreach (NestedGridRow nestedRow in row.NestedRows)
                    {
                        ExpandRows(nestedRow.NestedGrid.Rows, expand);
                    }
                }
            }
        }
    }
}
