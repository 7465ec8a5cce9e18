/*
 * Shows the result of a doublet comparison as a DevExpress tree of features, attributes, geometry
 * and points, with import and existing values side by side, and keeps the user's selection in the
 * model objects. Root feature rows are created from the register, but their attribute and geometry
 * rows are built only when a root row is first expanded. Associated features under an attribute
 * are filled at once. Each row stores its display state as text in six hidden columns: back
 * colour, check type and fonts. Cell style and editor events read that state back. Check changes
 * go through CheckRow, CheckSubGridRow and CheckAllParents, which set Selected on the tagged model
 * object and copy the choice down to child rows and up to parent rows.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Beldalio.DoubletChecker;
using Cyvovo.Beldalio.Core;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.DoubletChecker
{
	/// <summary>
	/// Rows alternate between data rows and header rows. A data row's Tag is a DoubletFeature,
	/// DoubletAttribute, DoubletSpatialAttribute or spatial point. A header row's Tag is a
	/// HeaderNode, and it groups that row's children. Because of this, the selection helpers step
	/// two levels at a time: a child's grandchildren are the next data rows.
	/// </summary>
	public class DevExDoubletControl : TreeList
	{
		/// <summary>
		/// Text marker shown in the check column of rows whose check type is TEXT. Those rows
		/// display the selection but cannot be edited. CheckRow also treats this text, and
		/// CHECK_BOX_FALSE, as proof that a row holds a selection.
		/// </summary>
		private const string CHECK_BOX_TRUE = "x";
		private const string CHECK_BOX_FALSE = "□";
		/// <summary>
		/// Absolute indices of the four visible columns. InitFeatureColumns must assign these same
		/// indices, because every node indexer and GetDisplayText call uses them.
		/// </summary>
		private const int COL_INDEX_NAME = 0;
		public const int COL_INDEX_CHECK_BOX = 1;
		private const int COL_INDEX_IMPORT = 2;
		private const int COL_INDEX_EXISTING = 3;
		private const int WIDTH_VALUE = 295;
		private const int WIDTH_CHECK_BOX = 20;
		/// <summary>
		/// Absolute indices of the hidden state columns. The code often writes them as arithmetic
		/// instead: COL_INDEX_NAME + 4 = 4, COL_INDEX_CHECK_BOX + 4 = 5, COL_INDEX_IMPORT + 4 = 6
		/// and COL_INDEX_EXISTING + 6 = 9. Any change to these values must keep that arithmetic in
		/// step.
		/// </summary>
		private const int HCI_NAME_COLOR = 4;
		private const int HCI_CHECK_TYPE = 5;
		private const int HCI_IMP_COLOR = 6;
		private const int HCI_IMP_FONT = 7;
		private const int HCI_EX_COLOR = 8;
		private const int HCI_EX_FONT = 9;
		private static readonly log4net.ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Controls whether root feature rows whose status is ExistingEqual are visible. It is read
		/// when root rows are created and when ShowAllUnChanged runs.
		/// </summary>
		private bool m_ShowUnChangedFeatures = default;
		/// <summary>
		/// Started by Resize and AfterExpand. Its Tick handler only stops it again.
		/// </summary>
		private readonly Timer m_Timer = new Timer();
		private DoubletRegister m_DoubletRegister = default;
		private CompareRules m_CompareRules = default;

		/// <summary>
		/// Stored as text in the hidden check type column. EMPTY gets no editor and no marker. TEXT
		/// shows the read-only marker "x" or "□". CHECK gets the check box editor and a bool value.
		/// </summary>
		private enum CHECKTYPE
		{
			EMPTY,
			TEXT,
			CHECK
		}
		/// <summary>
		/// Stored in the hidden colour columns and parsed back by name in NodeCellStyle.
		/// GetColorFromEnum has no case for BACK, so BACK falls to Transparent.
		/// </summary>
		private enum COLOR
		{
			NONE,
			BLUE,
			GREEN,
			RED,
			BACK,
		}
		/// <summary>
		/// Stored in the hidden font columns. GetFontFromEnum turns it into a FontStyle delta for
		/// the import and existing cells.
		/// </summary>
		private enum FONT
		{
			REGULAR,
			STRIKEOUT,
			UNDERLINE,
			STRIKEUNDERLINE
		}


		/// <summary>
		/// Win32 call that StartBlobAttribute uses to bring the window of a newly opened blob file
		/// to the front.
		/// </summary>
		[DllImport("User32.dll")]
		private static extern int SetForegroundWindow(IntPtr point);


		/// <summary>
		/// Must be called before use. It sets editors and event handlers, rebuilds the columns,
		/// stores the register and rules, and creates the root rows. The columns must exist before
		/// PopulateFeatureTypes runs, because rows are filled by column index.
		/// </summary>
		public void InitDoubleControl(DoubletRegister doubletRegister, CompareRules rules)
		{
			InitializeComponent();

			Columns.Clear();
			InitFeatureColumns(Columns);

			m_DoubletRegister = doubletRegister;
			m_CompareRules = rules;

			// The register is assigned above, so root rows can be built here. With a null register
			// this adds nothing.
			PopulateFeatureTypes();

			// A 100 ms interval. Timer_Tick is attached here on every call to this method.
			m_Timer.Stop();
			m_Timer.Interval = 100;
			m_Timer.Tick += Timer_Tick;
		}

		/// <summary>
		/// Removes the columns only. Rows and the stored register stay in place.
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
		/// Adds root rows for three feature type ids from the register, in this fixed order. Any
		/// type that is missing from DoubletsByType is skipped. Everything is wrapped in an unbound
		/// load, so the tree is not redrawn for each row.
		/// </summary>
		private void PopulateFeatureTypes()
		{
			if (m_DoubletRegister == null)
			{
				return;
			}

			BeginUnboundLoad();

			DoubletFeatures doubletFeatures;
			if (m_DoubletRegister.DoubletsByType.TryGetValue(1500026, out doubletFeatures))
			{
				PopulateFeatures(Nodes, doubletFeatures);
			}

			if (m_DoubletRegister.DoubletsByType.TryGetValue(1500059, out doubletFeatures))
			{
				PopulateFeatures(Nodes, doubletFeatures);
			}

			if (m_DoubletRegister.DoubletsByType.TryGetValue(1500025, out doubletFeatures))
			{
				PopulateFeatures(Nodes, doubletFeatures);
			}

			// Root rows have no children yet at this point. This pass therefore only walks the
			// root list and calls CheckAllParents for changed roots.
			CheckSelectedStatus(Nodes);

			EndUnboundLoad();
		}

		/// <summary>
		/// Adds one root row per feature, sorted by import name and then by existing name with
		/// StringNumberComparer. The progress callback reports "i of total" in its message text.
		/// </summary>
		private void PopulateFeatures(TreeListNodes nodes, DoubletFeatures doubletFeatures)
		{
			var sortedFeatures = doubletFeatures.OrderBy(f => f.ImportFeatureName, new StringNumberComparer())
												.ThenBy(f => f.ExistingFeatureName, new StringNumberComparer());
			// sortedFeatures is a deferred LINQ query. Count() runs the sort once, and the foreach
			// below runs it again.
			var totalCount = sortedFeatures.Count();
			int i = 0;
			Cyvovo.Core.Application.ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.NoCancel | ProgressFlags.ShowCallback | ProgressFlags.CanPause, progressItem =>
			{
				progressItem.StartSubprocess(100);
				progressItem.StartProcess(totalCount);

				foreach (var feature in sortedFeatures)
				{
					// The counter is pre-incremented, so the first message reads 1 of totalCount
					// rather than 0.
					progressItem.SetMessage(string.Format(ConfigurationResources.DoubletControl_PopulateFeatures_Populate_Doublet_Dialog_x_y, ++i, totalCount));
					progressItem.PerformStep();

					PopulateFeature(nodes, feature);
				}

				progressItem.EndSubprocess();
				return true;
			});
		}

		/// <summary>
		/// Builds one root feature row. Children are not added here: HasChildren = true only shows
		/// the expand button, and BeforeExpand fills the row later.
		/// </summary>
		private void PopulateFeature(TreeListNodes nodes, DoubletFeature doubletFeature)
		{
			ChangeStatusEnum changeStatus = doubletFeature.ChangeStatus;
			// Despite its name, true here means the row gets an editable check box (CHECK). Only
			// ExistingEqual features get EMPTY and no selection cell.
			bool disableCheckbox = changeStatus != ChangeStatusEnum.ExistingEqual;
			TreeListNode node = AppendNode(new object[] { }, null);
			node.HasChildren = true;
			node.Tag = doubletFeature;
			node.StateImageIndex = 0;
			node[COL_INDEX_NAME] = doubletFeature.FeatureType.Name;
			// Index 4 is the hidden name colour column, filled from the feature's change status.
			node[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(changeStatus);
			// For a CHECK row the cell receives Selected as the text "True" or "False".
			node[COL_INDEX_CHECK_BOX] = disableCheckbox ? doubletFeature.Selected.ToString() : string.Empty;
			node[COL_INDEX_CHECK_BOX + 4] = disableCheckbox ? CHECKTYPE.CHECK : CHECKTYPE.EMPTY;
			node[COL_INDEX_IMPORT] = doubletFeature.ImportFeatureName;
			node[COL_INDEX_IMPORT + 4] = DoubletActionBackColorEnum(doubletFeature.ImportAction);
			node[HCI_IMP_FONT] = FONT.REGULAR;
			node[COL_INDEX_EXISTING] = doubletFeature.ExistingFeatureName;
			node[HCI_EX_COLOR] = DoubletActionBackColorEnum(doubletFeature.ExistingAction);
			// Index 9 is the hidden existing font column.
			node[COL_INDEX_EXISTING + 6] = FONT.REGULAR;
			// Runs CheckRow so the model, the cell and the fonts agree with the feature's initial
			// Selected value.
			CheckRow(node, doubletFeature.Selected);

			// An unchanged root feature stays hidden unless ShowUnChangedFeatures is on.
			node.Visible = ShowUnChangedFeatures || doubletFeature.ChangeStatus != ChangeStatusEnum.ExistingEqual;
		}

		/// <summary>
		/// Adds a titled header row under the given row and fills the attribute rows below it.
		/// Nothing is added when the feature is null or has no attributes.
		/// </summary>
		private void PopulateAttributeGrid(DoubletFeature doubletFeature, TreeListNode doubletFeatureNode)
		{
			if (doubletFeature == null) { return; }
			if (doubletFeature.DoubletAttributes == null) { return; }
			if (doubletFeature.DoubletAttributes.Count <= 0) { return; }

			// The HeaderNode tag marks the row as a header. Header rows with a title are drawn
			// bold and cannot be focused or collapsed.
			HeaderNode node = new HeaderNode();
			var attributeParentNode = AppendNode(new object[] { ConfigurationResources.DoubletControl_PopulateAttributeGrid_Attributes }, doubletFeatureNode);
			attributeParentNode.Tag = node;
			PopulateAttributeRows(doubletFeature, doubletFeature.DoubletAttributes, attributeParentNode);
		}

		/// <summary>
		/// Same as PopulateAttributeGrid, but for geometry. The show flag decides whether unchanged
		/// spatial rows are visible.
		/// </summary>
		private void PopulateSpatialAttributeGrid(DoubletFeature doubletFeature, TreeListNode doubletFeatureRow, bool show)
		{
			if (doubletFeature == null) { return; }
			if (doubletFeature.DoubletSpatialAttributes == null) { return; }
			if (doubletFeature.DoubletSpatialAttributes.Count <= 0) { return; }

			HeaderNode node = new HeaderNode();
			var attributeParentNode = AppendNode(new object[] { ConfigurationResources.DoubletControl_PopulateSpatialAttributeGrid_Geometry }, doubletFeatureRow);
			attributeParentNode.Tag = node;
			PopulateSpatialRows(doubletFeature, doubletFeature.DoubletSpatialAttributes, attributeParentNode, show);
		}

		/// <summary>
		/// Adds one row per attribute, sorted by type name. A row's check cell, check type and
		/// fonts depend on the change status, the feature's replace status and blob-ness. Each row
		/// then receives its child attributes and associated features.
		/// </summary>
		private void PopulateAttributeRows(DoubletFeature doubletFeature, List<DoubletAttribute> doubletAttributes, TreeListNode parentNode)
		{
			if (doubletAttributes == null) { return; }
			if (!doubletAttributes.Any()) { return; }
			if (parentNode == null) { return; }

			foreach (var doubletAttribute in doubletAttributes.OrderBy(a => a.AttributeTypeName()))
			{
				var attributeTypeId = doubletAttribute.AttributeTypePid();
				// Attributes of these five type ids get no row at all.
				if (attributeTypeId == 1500028
					|| attributeTypeId == 1500015
					|| attributeTypeId == 150363
					|| attributeTypeId == 1500351
					|| attributeTypeId == 1500339)
				{
					continue;
				}

				ChangeStatusEnum changeStatus = doubletAttribute.ChangeStatus;
				bool isParent = false;
				bool disableCheckbox = changeStatus != ChangeStatusEnum.ExistingEqual;

				// A list attribute whose first item is an association loses its check box when
				// none of its child attributes is ExistingDifferent or New.
				if (doubletAttribute.ExistingAttribute is QuadriListAttribute)
				{
					QuadriListAttribute listExistningAttribute = (QuadriListAttribute)doubletAttribute.ExistingAttribute;
					if (listExistningAttribute.List.Count > 0 && listExistningAttribute.List.GetAttributeAt(0) is QuadriAssociationAttribute)
					{
						bool hasChanges = doubletAttribute.ChildAttributes.Any(child => child.ChangeStatus == ChangeStatusEnum.ExistingDifferent ||
																						child.ChangeStatus == ChangeStatusEnum.New);

						if (!hasChanges)
						{
							disableCheckbox = false;
						}
					}
				}

				var attributeType = doubletAttribute.AttributeType();
				if (attributeType != null)
				{
					// Blob attributes are marked so their values are underlined and can be opened
					// by double-click.
					isParent = attributeType.ValueType == QuadriAttributeValueType.Blob;
				}

				var node = AppendNode(new object[] { }, parentNode);
				node.Tag = doubletAttribute;
				node[COL_INDEX_NAME] = doubletAttribute.AttributeTypeName();
				node[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(changeStatus);
				// When the feature has replace status, every attribute row shows a read-only "x"
				// or "□" instead of a check box.
				if (doubletFeature.HasReplaceStatus)
				{
					node[COL_INDEX_CHECK_BOX] = doubletAttribute.Selected == true
											? CHECK_BOX_TRUE
											: CHECK_BOX_FALSE;
					node[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.TEXT;
				}
				else
				{
					node[COL_INDEX_CHECK_BOX] = disableCheckbox
												? doubletAttribute.Selected.ToString()
												: string.Empty;
					node[COL_INDEX_CHECK_BOX + 4] = disableCheckbox ? CHECKTYPE.CHECK : CHECKTYPE.EMPTY;
				}

				// For a changed value the fonts mirror the choice. For example, Selected = true
				// gives REGULAR import text and STRIKEOUT existing text; Selected = false gives
				// the reverse.
				if (doubletAttribute.ChangeStatus == ChangeStatusEnum.ExistingDifferent)
				{
					node[COL_INDEX_IMPORT] = doubletAttribute.ImportValue();
					node[COL_INDEX_IMPORT + 4] = COLOR.NONE;
					node[HCI_IMP_FONT] = doubletAttribute.Selected ? FONT.REGULAR : FONT.STRIKEOUT;
					node[COL_INDEX_EXISTING] = doubletAttribute.ExistingValue();
					node[HCI_EX_COLOR] = COLOR.NONE;
					node[COL_INDEX_EXISTING + 6] = doubletAttribute.Selected ? FONT.STRIKEOUT : FONT.REGULAR;
				}
				else
				{
					node[COL_INDEX_IMPORT] = doubletAttribute.ImportValue();
					node[COL_INDEX_IMPORT + 4] = COLOR.NONE;
					node[HCI_IMP_FONT] = isParent ? FONT.UNDERLINE : FONT.REGULAR;
					node[COL_INDEX_EXISTING] = doubletAttribute.ExistingValue();
					node[HCI_EX_COLOR] = COLOR.NONE;
					node[COL_INDEX_EXISTING + 6] = isParent ? FONT.UNDERLINE : FONT.REGULAR;
				}

				// Unchanged attribute rows are shown only while ShowUnChangedAttributes is on.
				node.Visible = ShowUnChangedAttributes || doubletAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual;

				// When true, everything below this attribute is drawn with read-only text markers
				// instead of check boxes. That happens in two cases. One is a specific attribute
				// type on feature type 1500025 when the feature is not IsDeleteReImport. The other
				// is a replace-status feature whose type is listed in ReplaceWhenEqualType and
				// whose import value is a list or struct.
				bool stopProcessing = (doubletFeature.FeatureTypeId == 1500025 && doubletAttribute.AttributeTypePid() == 1500373 && !doubletFeature.IsDeleteReImport) ||
					(doubletFeature.HasReplaceStatus && m_CompareRules.ReplaceWhenEqualType.Contains(doubletFeature.FeatureTypeId) &&
														doubletAttribute.ImportAttribute != null &&
														(doubletAttribute.ImportAttribute is QuadriListAttribute || doubletAttribute.ImportAttribute is QuadriStructAttribute));


				// stopProcessing is passed on as the disableCheckbox argument of both child
				// builders.
				PopulateSubAttributeRows(doubletFeature, doubletAttribute.ChildAttributes, node, stopProcessing);
				PopulateAssociatedFeaturesGrid(doubletFeature, doubletAttribute.AssociatedFeatures, node, stopProcessing);
			}
		}

		/// <summary>
		/// Adds one row per spatial attribute in list order, each followed by its point rows. Check
		/// cells follow the same replace-status and change-status rules as attribute rows.
		/// </summary>
		private void PopulateSpatialRows(DoubletFeature doubletFeature, List<DoubletSpatialAttribute> doubletSpatialAttributes, TreeListNode parentNode, bool show)
		{
			if (doubletSpatialAttributes == null) { return; }
			if (!doubletSpatialAttributes.Any()) { return; }
			if (parentNode == null) { return; }

			foreach (var doubletSpatialAttribute in doubletSpatialAttributes)
			{
				ChangeStatusEnum changeStatus = doubletSpatialAttribute.ChangeStatus;
				bool disableCheckbox = changeStatus != ChangeStatusEnum.ExistingEqual;
				var node = AppendNode(new object[] { }, parentNode);
				node.Tag = doubletSpatialAttribute;
				node[COL_INDEX_NAME] = doubletSpatialAttribute.SpatialTypeName();
				node[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(doubletSpatialAttribute.ChangeStatus);
				var isHeaderNode = false;
				// With replace status, the row shows a read-only marker, and isHeaderNode is set
				// to true before it is passed on to PopulateSpatialPoints.
				if (doubletFeature.HasReplaceStatus)
				{
					node[COL_INDEX_CHECK_BOX] = doubletSpatialAttribute.Selected == true
										? CHECK_BOX_TRUE
										: CHECK_BOX_FALSE;
					node[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.TEXT;
					node[COL_INDEX_IMPORT] = doubletSpatialAttribute.ImportAttributeValue();
					node[COL_INDEX_IMPORT + 4] = COLOR.NONE;
					node[HCI_IMP_FONT] = FONT.REGULAR;
					node[COL_INDEX_EXISTING] = doubletSpatialAttribute.ExistingAttributeValue();
					node[HCI_EX_COLOR] = COLOR.NONE;
					node[COL_INDEX_EXISTING + 6] = FONT.REGULAR;
					isHeaderNode = true;
				}
				else
				{
					node[COL_INDEX_CHECK_BOX] = disableCheckbox
												? doubletSpatialAttribute.Selected.ToString()
												: string.Empty;
					node[COL_INDEX_CHECK_BOX + 4] = disableCheckbox ? CHECKTYPE.CHECK : CHECKTYPE.EMPTY;
					node[COL_INDEX_IMPORT] = doubletSpatialAttribute.ImportAttributeValue();
					node[COL_INDEX_IMPORT + 4] = COLOR.NONE;
					node[HCI_IMP_FONT] = FONT.REGULAR;
					node[COL_INDEX_EXISTING] = doubletSpatialAttribute.ExistingAttributeValue();
					node[HCI_EX_COLOR] = COLOR.NONE;
					node[COL_INDEX_EXISTING + 6] = FONT.REGULAR;
				}

				// Uses the show argument rather than the property, so the caller decides whether
				// unchanged geometry rows are visible.
				node.Visible = show || doubletSpatialAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual;

				PopulateSpatialPoints(node, doubletSpatialAttribute, isHeaderNode);
			}
		}

		/// <summary>
		/// Adds an untitled header row followed by rows labelled "Point 1", "Point 2" and so on.
		/// Point rows never have a check cell.
		/// </summary>
		private void PopulateSpatialPoints(TreeListNode parentNode, DoubletSpatialAttribute doubletSpatialAttribute, bool disableCheckbox)
		{
			HeaderNode node = new HeaderNode();
			// An empty-title header gets zero height and is hidden by CalcNodeHeight,
			// ShowAllUnChanged and AfterExpand.
			var pointParentNode = AppendNode(new object[] { string.Empty }, parentNode);
			pointParentNode.Tag = node;

			int counter = 1;
			foreach (var doubletSpatialPoint in doubletSpatialAttribute.DoubletSpatialPoints)
			{
				// Point rows are appended directly under the spatial attribute row, next to the
				// empty header rather than beneath it.
				var pointNode = AppendNode(new object[] { }, parentNode);
				pointNode.Tag = doubletSpatialPoint;
				pointNode[COL_INDEX_NAME] = $"Point {counter}";
				pointNode[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(doubletSpatialPoint.ChangeStatus);
				pointNode[COL_INDEX_CHECK_BOX] = string.Empty;
				pointNode[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.EMPTY;
				pointNode[COL_INDEX_IMPORT] = doubletSpatialPoint.ImportPoint3DValue();
				pointNode[COL_INDEX_IMPORT + 4] = COLOR.NONE;
				pointNode[HCI_IMP_FONT] = FONT.REGULAR;
				pointNode[COL_INDEX_EXISTING] = doubletSpatialPoint.ExistingPoint3DValue();
				pointNode[HCI_EX_COLOR] = COLOR.NONE;
				pointNode[COL_INDEX_EXISTING + 6] = FONT.REGULAR;

				PopulateSpatialPointItems(pointNode, doubletSpatialPoint);
				counter++;
			}
		}

		/// <summary>
		/// Adds an empty header and one row per point item under the point row. Each item row
		/// colours its name, import and existing cells by the item's change status.
		/// </summary>
		private void PopulateSpatialPointItems(TreeListNode parentNode, DoubletSpatialPoint doubletSpatialPoint)
		{
			HeaderNode node = new HeaderNode();
			var pointItemParentNode = AppendNode(new object[] { string.Empty }, parentNode);
			pointItemParentNode.Tag = node;
			foreach (var doubletSpatialPointItem in doubletSpatialPoint.DoubletSpatialPointItems)
			{
				var node2 = AppendNode(new object[] { }, parentNode);
				// The Tag is the point object, not the item. isExistingEqual and CheckRow match
				// none of their type tests for it.
				node2.Tag = doubletSpatialPoint;
				node2[COL_INDEX_NAME] = doubletSpatialPointItem.Name;
				node2[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(doubletSpatialPointItem.ChangeStatus);
				node2[COL_INDEX_CHECK_BOX] = string.Empty;
				node2[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.EMPTY;
				node2[COL_INDEX_IMPORT] = doubletSpatialPointItem.ImportValueToString();
				node2[COL_INDEX_IMPORT + 4] = ChangeStatusBackColorEnum(doubletSpatialPointItem.ChangeStatus);
				node2[HCI_IMP_FONT] = FONT.REGULAR;
				node2[COL_INDEX_EXISTING] = doubletSpatialPointItem.ExistingValueToString();
				node2[HCI_EX_COLOR] = ChangeStatusBackColorEnum(doubletSpatialPointItem.ChangeStatus);
				node2[COL_INDEX_EXISTING + 6] = FONT.REGULAR;
			}
		}

		/// <summary>
		/// Fills nested attribute rows under a new empty header, sorted by type name, then by
		/// import value, then by existing value. disableCheckbox forces read-only markers on
		/// changed rows. The method recurses through child attributes and associated features with
		/// the same flag, so a read-only parent keeps its whole subtree read-only.
		/// </summary>
		private void PopulateSubAttributeRows(DoubletFeature doubletFeature, List<DoubletAttribute> doubletAttributes, TreeListNode parentNode, bool disableCheckbox)
		{
			if (doubletAttributes == null) { return; }
			if (!doubletAttributes.Any()) { return; }
			if (parentNode == null) { return; }
			HeaderNode node = new HeaderNode();
			var subAttributeParentNode = AppendNode(new object[] { string.Empty }, parentNode);
			subAttributeParentNode.Tag = node;
			foreach (var doubletAttribute in doubletAttributes.OrderBy(a => a.AttributeTypeName())
															  .ThenBy(a => a.ImportValue(), new StringNumberComparer())
															  .ThenBy(a => a.ExistingValue(), new StringNumberComparer()))
			{
				ChangeStatusEnum changeStatus = doubletAttribute.ChangeStatus;
				bool compareEnabled = changeStatus != ChangeStatusEnum.ExistingEqual;
				// A deleted association gets no check cell at all.
				if (changeStatus == ChangeStatusEnum.Deleted && doubletAttribute.ExistingAttribute != null && doubletAttribute.ExistingAttribute is QuadriAssociationAttribute)
				{
					compareEnabled = false;
				}

				var node2 = AppendNode(new object[] { }, subAttributeParentNode);
				node2.Tag = doubletAttribute;

				node2[COL_INDEX_NAME] = doubletAttribute.AttributeTypeName();
				node2[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(changeStatus);
				if (doubletFeature.HasReplaceStatus)
				{
					node2[COL_INDEX_CHECK_BOX] = doubletAttribute.Selected == true
										? CHECK_BOX_TRUE
										: CHECK_BOX_FALSE;
					node2[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.TEXT;
				}
				else if (compareEnabled)
				{
					// A changed row with disableCheckbox set shows "x" or "□" as TEXT. Without it,
					// the row shows Selected as text under a CHECK editor.
					node2[COL_INDEX_CHECK_BOX] = disableCheckbox ? doubletAttribute.Selected == true
										? CHECK_BOX_TRUE
										: CHECK_BOX_FALSE
										: doubletAttribute.Selected.ToString();
					node2[COL_INDEX_CHECK_BOX + 4] = disableCheckbox ? CHECKTYPE.TEXT : CHECKTYPE.CHECK;
				}
				else
				{
					node2[COL_INDEX_CHECK_BOX] = string.Empty;
					node2[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.EMPTY;
				}

				node2[COL_INDEX_IMPORT] = doubletAttribute.ImportValue();
				node2[COL_INDEX_IMPORT + 4] = DoubletActionBackColorEnum(doubletAttribute.ImportAction);
				// Import text is struck out only when the value differs and is not selected.
				// Existing text is struck out when it differs or was deleted and is selected. For
				// example, ExistingDifferent with Selected = true gives REGULAR import and
				// STRIKEOUT existing.
				node2[HCI_IMP_FONT] = (doubletAttribute.ChangeStatus == ChangeStatusEnum.ExistingDifferent & !doubletAttribute.Selected) ? FONT.STRIKEOUT : FONT.REGULAR;
				node2[COL_INDEX_EXISTING] = doubletAttribute.ExistingValue();
				node2[HCI_EX_COLOR] = DoubletActionBackColorEnum(doubletAttribute.ExistingAction);
				node2[COL_INDEX_EXISTING + 6] = ((doubletAttribute.ChangeStatus == ChangeStatusEnum.ExistingDifferent | doubletAttribute.ChangeStatus == ChangeStatusEnum.Deleted) & doubletAttribute.Selected) ? FONT.STRIKEOUT : FONT.REGULAR;

				node2.Visible = ShowUnChangedAttributes || doubletAttribute.ChangeStatus != ChangeStatusEnum.ExistingEqual;
				PopulateSubAttributeRows(doubletFeature, doubletAttribute.ChildAttributes, node2, disableCheckbox);
				PopulateAssociatedFeaturesGrid(doubletFeature, doubletAttribute.AssociatedFeatures, node2, disableCheckbox);
			}
		}

		/// <summary>
		/// Adds a titled "features" header and one row per associated feature, sorted like the root
		/// rows. Each row is filled with its own attributes and geometry right away, so these rows
		/// are never filled lazily.
		/// </summary>
		private void PopulateAssociatedFeaturesGrid(DoubletFeature parentFeature, List<DoubletFeature> associatedFeatures, TreeListNode parentNode, bool disableCheckbox)
		{
			if (associatedFeatures == null) { return; }
			if (!associatedFeatures.Any()) { return; }
			HeaderNode node = new HeaderNode();
			var featuresParentNode = AppendNode(new object[] { ConfigurationResources.DoubletControl_PopulateAssociatedFeaturesGrid_Features }, parentNode);
			featuresParentNode.Tag = node;
			foreach (var doubletFeature in associatedFeatures.OrderBy(f => f.ImportFeatureName, new StringNumberComparer()).ThenBy(f => f.ExistingFeatureName, new StringNumberComparer()))
			{
				ChangeStatusEnum changeStatus = doubletFeature.ChangeStatus;
				bool compareEnabled = changeStatus != ChangeStatusEnum.ExistingEqual;
				var node2 = AppendNode(new object[] { }, featuresParentNode);
				node2.Tag = doubletFeature;
				node2[COL_INDEX_NAME] = doubletFeature.FeatureType.Name;
				node2[COL_INDEX_NAME + 4] = ChangeStatusBackColorEnum(changeStatus);
				node2.StateImageIndex = 0;
				// Under a replace-status parent, the marker shows the parent feature's Selected,
				// not the associated feature's own value.
				if (parentFeature.HasReplaceStatus)
				{
					node2[COL_INDEX_CHECK_BOX] = parentFeature.Selected == true
										? CHECK_BOX_TRUE
										: CHECK_BOX_FALSE;
					node2[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.TEXT;
				}
				else if (compareEnabled)
				{
					node2[COL_INDEX_CHECK_BOX] = disableCheckbox ? doubletFeature.Selected == true
									? CHECK_BOX_TRUE
									: CHECK_BOX_FALSE
									: doubletFeature.Selected.ToString();
					node2[COL_INDEX_CHECK_BOX + 4] = disableCheckbox ? CHECKTYPE.TEXT : CHECKTYPE.CHECK;
				}
				else
				{
					node2[COL_INDEX_CHECK_BOX] = string.Empty;
					node2[COL_INDEX_CHECK_BOX + 4] = CHECKTYPE.EMPTY;
				}

				node2[COL_INDEX_IMPORT] = doubletFeature.ImportFeatureName;
				node2[COL_INDEX_IMPORT + 4] = DoubletActionBackColorEnum(doubletFeature.ImportAction);
				// Import text is struck out only for a changed, unselected feature.
				node2[HCI_IMP_FONT] = (doubletFeature.Selected || doubletFeature.ChangeStatus == ChangeStatusEnum.ExistingEqual) ? FONT.REGULAR : FONT.STRIKEOUT;
				node2[COL_INDEX_EXISTING] = doubletFeature.ExistingFeatureName;
				node2[HCI_EX_COLOR] = DoubletActionBackColorEnum(doubletFeature.ExistingAction);
				node2[COL_INDEX_EXISTING + 6] = ((doubletFeature.ChangeStatus == ChangeStatusEnum.ExistingDifferent | doubletFeature.ChangeStatus == ChangeStatusEnum.Deleted) & doubletFeature.Selected) ? FONT.STRIKEOUT : FONT.REGULAR;

				node2.Visible = ShowUnChangedAttributes || doubletFeature.ChangeStatus != ChangeStatusEnum.ExistingEqual;
				// Geometry visibility here follows ShowUnChangedAttributes at build time.
				PopulateAttributeGrid(doubletFeature, node2);
				PopulateSpatialAttributeGrid(doubletFeature, node2, ShowUnChangedAttributes);
			}
		}

		/// <summary>
		/// Creates ten columns. Four are visible: name, check, import and existing. Six are hidden
		/// and hold the per-row colour, check type and font text that the style and editor handlers
		/// read.
		/// </summary>
		private static void InitFeatureColumns(TreeListColumnCollection columns)
		{
			var nameColumn = columns.Add();
			nameColumn.Width = WIDTH_VALUE;
			nameColumn.OptionsColumn.ReadOnly = true;
			nameColumn.OptionsColumn.AllowEdit = false;
			nameColumn.OptionsColumn.AllowMove = false;
			nameColumn.OptionsColumn.AllowSort = false;
			nameColumn.OptionsColumn.AllowFocus = false;
			nameColumn.OptionsFilter.AllowFilter = false;
			nameColumn.FieldName = "Name";
			// AbsoluteIndex must match the COL_INDEX constants, because rows are read and written
			// by these indices.
			nameColumn.AbsoluteIndex = nameColumn.VisibleIndex = COL_INDEX_NAME;
			nameColumn.Caption = " ";

			var checkColumn = columns.Add();
			checkColumn.OptionsColumn.FixedWidth = true;
			checkColumn.MinWidth = WIDTH_CHECK_BOX;
			checkColumn.Width = WIDTH_CHECK_BOX;
			checkColumn.OptionsColumn.AllowMove = false;
			checkColumn.OptionsColumn.AllowSort = false;
			checkColumn.OptionsFilter.AllowFilter = false;
			checkColumn.FieldName = "Check";
			checkColumn.AbsoluteIndex = checkColumn.VisibleIndex = COL_INDEX_CHECK_BOX;
			checkColumn.Caption = " ";
			checkColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;

			var importColumn = columns.Add();
			importColumn.Width = WIDTH_VALUE;
			importColumn.OptionsColumn.ReadOnly = true;
			importColumn.OptionsColumn.AllowEdit = false;
			importColumn.OptionsColumn.AllowMove = false;
			importColumn.OptionsColumn.AllowSort = false;
			importColumn.OptionsColumn.AllowFocus = false;
			importColumn.OptionsFilter.AllowFilter = false;
			importColumn.FieldName = "Import";
			importColumn.AbsoluteIndex = importColumn.VisibleIndex = COL_INDEX_IMPORT;
			importColumn.Caption = ConfigurationResources.DoubletControl_InitFeatureColumns_Import_Values;

			var existingColumn = columns.Add();
			existingColumn.Width = WIDTH_VALUE;
			existingColumn.OptionsColumn.ReadOnly = true;
			existingColumn.OptionsColumn.AllowEdit = false;
			existingColumn.OptionsColumn.AllowMove = false;
			existingColumn.OptionsColumn.AllowSort = false;
			existingColumn.OptionsColumn.AllowFocus = false;
			existingColumn.OptionsFilter.AllowFilter = false;
			existingColumn.FieldName = "Existing";
			existingColumn.AbsoluteIndex = existingColumn.VisibleIndex = COL_INDEX_EXISTING;
			existingColumn.Caption = ConfigurationResources.DoubletControl_InitFeatureColumns_Existing_Values;

			// Hidden state columns 4 to 9. Their indices match the HCI constants.
			var nameColor = columns.Add();
			nameColor.FieldName = "NameColor";
			nameColor.AbsoluteIndex = 4;
			nameColor.Visible = false;

			var checkType = columns.Add();
			checkType.FieldName = "CheckType";
			checkType.AbsoluteIndex = 5;
			checkType.Visible = false;

			var importColor = columns.Add();
			importColor.FieldName = "ImpColor";
			importColor.AbsoluteIndex = 6;
			importColor.Visible = false;

			var importFont = columns.Add();
			importFont.FieldName = "ImpFont";
			importFont.AbsoluteIndex = 7;
			importFont.Visible = false;

			var existingColor = columns.Add();
			existingColor.FieldName = "ExpColor";
			existingColor.AbsoluteIndex = 8;
			existingColor.Visible = false;

			var existingFont = columns.Add();
			existingFont.FieldName = "ExpFont";
			existingFont.AbsoluteIndex = 9;
			existingFont.Visible = false;
		}

		/// <summary>
		/// Sets the 16x16 feature state image, view options, and the two named repository items,
		/// "Check" and "Text", that CustomNodeCellEdit picks by name. It then attaches every tree
		/// event handler. Suspending layout keeps the control from redrawing while this is set up.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();

			var imageCollection1 = new ImageCollection();
			imageCollection1.AddImage(FeatureImage(), "FeatureImage");
			imageCollection1.Images.SetKeyName(0, "FeatureImage");
			StateImageList = imageCollection1;


			OptionsView.RowImagesShowMode = RowImagesShowMode.InCell;
			OptionsBehavior.AutoNodeHeight = false;
			OptionsView.ShowHorzLines = false;
			OptionsView.ShowVertLines = false;
			OptionsView.ShowIndicator = false;

			var checkTreeListItem = new RepositoryItemCheckEdit();
			checkTreeListItem.Name = "Check";
			checkTreeListItem.NullStyle = default(DevExpress.XtraEditors.Controls.StyleIndeterminate);
			checkTreeListItem.AllowGrayed = false;
			checkTreeListItem.EditValueChanged += CItem_EditValueChanged;

			var textTreeListItem = new RepositoryItemTextEdit();
			textTreeListItem.Name = "Text";

			RepositoryItems.AddRange(new RepositoryItem[] { checkTreeListItem, textTreeListItem });

			CustomNodeCellEdit += DevExDoubletControl_CustomNodeCellEdit;
			BeforeExpand += DevExDoubletControl_BeforeExpand;
			AfterExpand += DevExDoubletControl_AfterExpand;
			Resize += DevExDoubletControl_Resize;
			CellValueChanged += DevExDoubletControl_CellValueChanged;
			NodeCellStyle += DevExDoubletControl_NodeCellStyle;
			CustomDrawNodeButton += DevExDoubletControl_CustomDrawNodeButton;
			BeforeFocusNode += DevExDoubletControl_BeforeFocusNode;
			ShowingEditor += DevExDoubletControl_ShowingEditor;
			CalcNodeHeight += DevExDoubletControl_CalcNodeHeight;
			DoubleClick += DevExDoubletControl_DoubleClick;
			BeforeCollapse += DevExDoubletControl_BeforeCollapse;
			ResumeLayout(false);
		}

		/// <summary>
		/// On double-click of an attribute row, writes each blob side to a temp file and opens it.
		/// When both import and existing values are blobs, both files are opened, import first.
		/// </summary>
		private void DevExDoubletControl_DoubleClick(object sender, EventArgs e)
		{
			TreeListHitInfo info = CalcHitInfo(PointToClient(MousePosition));
			var node = info.Node;
			if (node == null)
			{
				return;
			}

			if (IsHeaderNode(node))
			{
				return;
			}

			var doubletAttribute = node.Tag as DoubletAttribute;
			if (doubletAttribute == null)
			{
				return;
			}

			// If the import value is typed as a blob but is not a QuadriBlobAttribute, the method
			// returns before the existing side is checked.
			if (doubletAttribute.ImportAttribute != null && doubletAttribute.ImportAttribute.AttributeType.ValueType == QuadriAttributeValueType.Blob)
			{
				var attribute = doubletAttribute.ImportAttribute as QuadriBlobAttribute;
				if (attribute == null)
				{
					return;
				}

				StartBlobAttribute(attribute, true);
			}

			if (doubletAttribute.ExistingAttribute != null && doubletAttribute.ExistingAttribute.AttributeType.ValueType == QuadriAttributeValueType.Blob)
			{
				var attribute = doubletAttribute.ExistingAttribute as QuadriBlobAttribute;
				if (attribute == null)
				{
					return;
				}

				StartBlobAttribute(attribute, false);
			}
		}

		/// <summary>
		/// Header rows with an empty title get zero height, so they take no space in the view.
		/// </summary>
		private void DevExDoubletControl_CalcNodeHeight(object sender, CalcNodeHeightEventArgs e)
		{
			if (IsHeaderNode(e.Node, true))
			{
				e.NodeHeight = 0;
			}
		}

		/// <summary>
		/// Blocks editing of the check column unless the row's check type is CHECK. TEXT and EMPTY
		/// rows therefore cannot be toggled.
		/// </summary>
		private void DevExDoubletControl_ShowingEditor(object sender, CancelEventArgs e)
		{
			var tree = sender as TreeList;

			if (tree.FocusedColumn.AbsoluteIndex != COL_INDEX_CHECK_BOX)
			{
				return;
			}

			e.Cancel = CHECKTYPE.CHECK != ParseValueToCheckTypeEnum(tree.FocusedNode.GetDisplayText(COL_INDEX_CHECK_BOX + 4));
		}

		/// <summary>
		/// Header rows cannot be collapsed, so a group stays open once its data row is expanded.
		/// </summary>
		private void DevExDoubletControl_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
		{
			e.CanCollapse = !IsHeaderNode(e.Node);
		}

		private void DevExDoubletControl_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
		{
			e.CanFocus = !IsHeaderNode(e.Node);
		}

		/// <summary>
		/// Suppresses the expand button on header rows.
		/// </summary>
		private void DevExDoubletControl_CustomDrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
		{
			if (IsHeaderNode(e.Node))
			{
				e.Handled = true;
			}

			return;
		}

		/// <summary>
		/// Styles the name, import and existing cells from the hidden state columns. Titled header
		/// rows get a bold name instead of a colour.
		/// </summary>
		private void DevExDoubletControl_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}

			if (e.Column.AbsoluteIndex != COL_INDEX_NAME &&
				e.Column.AbsoluteIndex != COL_INDEX_IMPORT &&
				e.Column.AbsoluteIndex != COL_INDEX_EXISTING)
			{
				return;
			}

			switch (e.Column.AbsoluteIndex)
			{
				case COL_INDEX_NAME:
					{
						if (IsHeaderNode(e.Node))
						{
							e.Appearance.FontStyleDelta = FontStyle.Bold;
						}
						else
						{
							// For example, the text "GREEN" in column 4 parses to COLOR.GREEN and
							// becomes a LightGreen back colour.
							e.Appearance.BackColor = GetColorFromEnum(ParseValueToColorEnum(e.Node.GetDisplayText(COL_INDEX_NAME + 4)));
						}
						break;
					}
				case COL_INDEX_IMPORT:
					{
						e.Appearance.BackColor = GetColorFromEnum(ParseValueToColorEnum(e.Node.GetDisplayText(COL_INDEX_IMPORT + 4)));
						e.Appearance.FontStyleDelta = GetFontFromEnum(ParseValueToFontEnum(e.Node.GetDisplayText(HCI_IMP_FONT)));
						break;
					}
				case COL_INDEX_EXISTING:
					{
						e.Appearance.BackColor = GetColorFromEnum(ParseValueToColorEnum(e.Node.GetDisplayText(HCI_EX_COLOR)));
						e.Appearance.FontStyleDelta = GetFontFromEnum(ParseValueToFontEnum(e.Node.GetDisplayText(COL_INDEX_EXISTING + 6)));
						break;
					}
			}
		}

		/// <summary>
		/// Reacts only to user edits of the check column. The new value is written to the row and
		/// its model, copied down to every descendant row, and then used to update the ancestors.
		/// </summary>
		private void DevExDoubletControl_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}

			if (e.Column.AbsoluteIndex != COL_INDEX_CHECK_BOX)
			{
				return;
			}

			// Programmatic writes made by CheckRow also raise this event. The guard keeps them
			// from starting the propagation again.
			if (!e.ChangedByUser)
			{
				return;
			}

			var node = e.Node;
			BeginUnboundLoad();
			// The value is cast to bool. Only CHECK rows get an editor, and their editor posts a
			// bool.
			CheckRow(node, (bool)e.Node[COL_INDEX_CHECK_BOX]);
			CheckSubGridRow(node, (bool)e.Node[COL_INDEX_CHECK_BOX]);
			CheckAllParents(node, (bool)e.Node[COL_INDEX_CHECK_BOX]);
			EndUnboundLoad();
		}

		/// <summary>
		/// Posts the check box value at once, so CellValueChanged fires on the click rather than
		/// when focus leaves the cell.
		/// </summary>
		private void CItem_EditValueChanged(object sender, EventArgs e)
		{
			PostEditor();
			EndCurrentEdit();
		}

		/// <summary>
		/// Only starts the timer.
		/// </summary>
		private void DevExDoubletControl_Resize(object sender, EventArgs e)
		{
			m_Timer.Start();
		}

		/// <summary>
		/// Builds the attribute and geometry rows the first time a root feature is expanded. The
		/// wait cursor is shown during the build and the previous cursor is restored afterwards.
		/// </summary>
		private void DevExDoubletControl_BeforeExpand(object sender, BeforeExpandEventArgs e)
		{
			TreeListNode node = e.Node;
			if (node == null)
			{
				return;
			}

			// Only populate the grid if it has not
			// already been populated.
			if (node.Nodes.Count != 0)
			{
				return;
			}

			BeginUnboundLoad();

			var currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			PopulateDoubletFeatureGrid(node);

			// The new child rows start from their own Selected values. A selected feature pushes
			// its selection down to them and up to its ancestors.
			if (node.Tag is DoubletFeature && ((DoubletFeature)node.Tag).Selected)
			{
				CheckRow(node, true);
				CheckSubGridRow(node, true);
				CheckAllParents(node, true);
			}
			Cursor.Current = currentCursor;

			EndUnboundLoad();
		}

		/// <summary>
		/// Gives the check cell the "Check" or "Text" editor according to the hidden check type.
		/// EMPTY rows keep the default editor, and ShowingEditor blocks it anyway.
		/// </summary>
		private void DevExDoubletControl_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}

			if (e.Column.AbsoluteIndex != COL_INDEX_CHECK_BOX)
			{
				return;
			}

			var node = e.Node;
			var type = ParseValueToCheckTypeEnum(node.GetDisplayText(COL_INDEX_CHECK_BOX + 4));
			switch (type)
			{
				case CHECKTYPE.TEXT:
					{
						e.RepositoryItem = RepositoryItems["Text"];
						break;
					}
				case CHECKTYPE.CHECK:
					{
						e.RepositoryItem = RepositoryItems["Check"];
						break;
					}
				default:
					break;
			}
		}

		/// <summary>
		/// Writes the blob to a file and opens it with the system handler. The file lives in
		/// Tempfiles under the application log path and its name is an import or existing prefix
		/// plus the blob file name. If the old copy cannot be deleted, a message is shown and
		/// nothing is opened.
		/// </summary>
		private static void StartBlobAttribute(QuadriBlobAttribute blobAttribute, bool import)
		{
			var blobFileName = Path.GetFileName(blobAttribute.GetBlobFilename() ?? string.Empty);
			// A null blob file name becomes an empty name, so the file is named by its prefix
			// alone.
			var fileName = Path.Combine(Cyvovo.Core.Application.ApplicationBase.Instance.Configuration.ApplicationLogPath, @"Tempfiles", (import ? ConfigurationResources.DoubletControl_StartBlobAttribute_Import : ConfigurationResources.DoubletControl_StartBlobAttribute_Existing) + blobFileName);
			try
			{
				// Deleting first, and catching a failure, covers the case where a viewer still
				// holds the previous copy open.
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}
			}
			catch (UnauthorizedAccessException)
			{
				MessageBox.Show(ConfigurationResources.DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows, ConfigurationResources.DoubletControl_StartBlobAttribute_Startup, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			catch (IOException)
			{
				MessageBox.Show(ConfigurationResources.DoubletControl_StartBlobAttribute_File_in_use__Please_close_old_windows, ConfigurationResources.DoubletControl_StartBlobAttribute_Startup, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Any failure while saving is not caught here.
			blobAttribute.SaveToFile(fileName);
			try
			{

				var info = new ProcessStartInfo();
				info.WindowStyle = ProcessWindowStyle.Normal;
				info.FileName = fileName;
				var process = Process.Start(info);

				if (process == null)
				{
					return;
				}

				// Waits until the started program is ready before bringing its main window to the
				// front. A null process means no new process was reported, so nothing is focused.
				process.WaitForInputIdle();
				SetForegroundWindow(process.MainWindowHandle);
			}
			catch (Exception)
			{
				MessageBox.Show(string.Format(ConfigurationResources.DoubletControl_StartBlobAttribute_Error_in_startup_application_for, fileName), ConfigurationResources.DoubletControl_StartBlobAttribute_Startup, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Controls whether ExistingEqual attribute, geometry and associated feature rows are
		/// visible.
		/// </summary>
		private bool m_ShowUnChangedAttributes = default;

		/// <summary>
		/// Setting a new value re-runs ShowAllUnChanged over the whole tree. Setting the same value
		/// does nothing.
		/// </summary>
		public bool ShowUnChangedAttributes
		{
			get
			{
				return m_ShowUnChangedAttributes;
			}
			set
			{
				if (m_ShowUnChangedAttributes == value)
				{
					return;
				}
				m_ShowUnChangedAttributes = value;
				BeginUnboundLoad();
				ShowAllUnChanged(Nodes, ShowUnChangedFeatures, ShowUnChangedAttributes);
				EndUnboundLoad();
			}
		}

		/// <summary>
		/// Setting a new value re-runs ShowAllUnChanged over the whole tree inside an unbound load.
		/// Setting the same value does nothing.
		/// </summary>
		public bool ShowUnChangedFeatures
		{
			get
			{
				return m_ShowUnChangedFeatures;
			}
			set
			{
				if (m_ShowUnChangedFeatures == value)
				{
					return;
				}
				m_ShowUnChangedFeatures = value;
				BeginUnboundLoad();
				ShowAllUnChanged(Nodes, ShowUnChangedFeatures, ShowUnChangedAttributes);
				EndUnboundLoad();
			}
		}

		/// <summary>
		/// Recomputes visibility for every row that has a Tag, and recurses into its children. Rows
		/// without a Tag, and everything under them, are left as they are. hideUnChangedRootFeature
		/// is passed down so that all descendants of a hidden root feature stay hidden.
		/// </summary>
		private static void ShowAllUnChanged(TreeListNodes nodes, bool showUnChangedFeatures, bool showUnChangedAttributes, bool hideUnChangedRootFeature = false)
		{
			foreach (var node in nodes)
			{
				bool hideUnChangedRootFeatureParent = hideUnChangedRootFeature;
				var showNodeAttributes = showUnChangedAttributes;
				if (node.Tag != null)
				{
					ChangeStatusEnum changeStatus = ChangeStatusEnum.ExistingEqual;
					if (node.Tag is DoubletFeature)
					{
						var feature = node.Tag as DoubletFeature;
						changeStatus = feature.ChangeStatus;
						// Root feature rows use the feature flag. Every deeper row uses the
						// attribute flag.
						if (node.Level == 0)
						{
							showNodeAttributes = showUnChangedFeatures;
						}
					}
					else if (node.Tag is DoubletAttribute)
					{
						var attribute = node.Tag as DoubletAttribute;
						changeStatus = attribute.ChangeStatus;
					}
					else if (node.Tag is DoubletSpatialAttribute)
					{
						var sattribute = node.Tag as DoubletSpatialAttribute;
						changeStatus = sattribute.ChangeStatus;
					}

					// Empty-title headers are always hidden. Titled headers fall through to the
					// rule below with status ExistingEqual, so they are hidden whenever unchanged
					// rows are not shown.
					if (IsHeaderNode(node, true))
					{
						node.Visible = false;
					}
					else
					{
						// For example, a changed attribute row shows even with both flags off. An
						// unchanged one shows only while its flag is on, and any row under a
						// hidden root is hidden.
						node.Visible = (showNodeAttributes || changeStatus != ChangeStatusEnum.ExistingEqual) && !hideUnChangedRootFeature;

						// If unchanged features are hidden but unchanged attributes are shown, the
						// descendants of a hidden root are also hidden, so its attribute rows
						// cannot appear without it.
						if (node.Level == 0 && !node.Visible && node.Tag is DoubletFeature && !showUnChangedFeatures && showUnChangedAttributes)
						{
							hideUnChangedRootFeatureParent = true;
						}
					}

					if (node.Nodes.Count > 0)
					{
						ShowAllUnChanged(node.Nodes, showUnChangedFeatures, showUnChangedAttributes, hideUnChangedRootFeatureParent);
					}
				}
			}
		}

		/// <summary>
		/// Sets or clears every row whose status matches the given one, then updates their
		/// ancestors. Only Deleted, New and ExistingDifferent are accepted; any other status is
		/// ignored.
		/// </summary>
		public void CheckAll(ChangeStatusEnum changeStatus, bool check)
		{
			if (changeStatus != ChangeStatusEnum.Deleted && changeStatus != ChangeStatusEnum.New && changeStatus != ChangeStatusEnum.ExistingDifferent)
			{
				return;
			}
			BeginUnboundLoad();
			SuspendLayout();
			CheckAllRows(Nodes, changeStatus, check);
			ResumeLayout();
			EndUnboundLoad();
		}

		/// <summary>
		/// A matching row is set together with its whole subtree and is not searched further. Other
		/// rows are searched through their grandchildren, which skips the header level.
		/// </summary>
		private static void CheckAllRows(TreeListNodes nodes, ChangeStatusEnum changeStatus, bool check)
		{
			TreeListNode lastNode = null;
			foreach (var node in nodes)
			{
				var found = false;
				if (node.Tag is DoubletFeature)
				{
					var feature = node.Tag as DoubletFeature;
					if (feature.ChangeStatus == changeStatus)
					{
						found = true;
					}
				}
				else if (node.Tag is DoubletAttribute)
				{
					var attribute = node.Tag as DoubletAttribute;
					if (attribute.ChangeStatus == changeStatus)
					{
						found = true;
					}
				}
				else if (node.Tag is DoubletSpatialAttribute)
				{
					var sattribute = node.Tag as DoubletSpatialAttribute;
					if (sattribute.ChangeStatus == changeStatus)
					{
						found = true;
					}
				}

				if (found)
				{
					CheckRow(node, check);
					CheckSubGridRow(node, check);
					lastNode = node;
				}
				else if (node.HasChildren)
				{
					if (node.Tag is DoubletFeature)
					{
						var feature = node.Tag as DoubletFeature;
						// A non-matching replace-status feature is not searched, so its rows below
						// keep their state.
						if (feature.HasReplaceStatus)
						{
							continue;
						}
					}
					foreach (TreeListNode node2 in node.Nodes)
					{
						CheckAllRows(node2.Nodes, changeStatus, check);
					}
				}
			}

			// Only the last matched row in this list updates its ancestors. Earlier matches share
			// its parents.
			if (lastNode != null)
			{
				CheckAllParents(lastNode, check);
			}
		}

		/// <summary>
		/// Returns true when any row in the list has a status other than ExistingEqual. For each
		/// such row whose grandchildren report no changes, the row's Selected value is passed up to
		/// its ancestors.
		/// </summary>
		private static bool CheckSelectedStatus(TreeListNodes nodes)
		{
			var foundSelected = false;
			foreach (var node in nodes)
			{
				if (node.Tag != null)
				{
					ChangeStatusEnum changeStatus = ChangeStatusEnum.ExistingEqual;
					bool selected = false;
					if (node.Tag is DoubletFeature)
					{
						var feature = node.Tag as DoubletFeature;
						changeStatus = feature.ChangeStatus;
						selected = feature.Selected;
					}
					else if (node.Tag is DoubletAttribute)
					{
						var attribute = node.Tag as DoubletAttribute;
						changeStatus = attribute.ChangeStatus;
						selected = attribute.Selected;
					}
					else if (node.Tag is DoubletSpatialAttribute)
					{
						var sattribute = node.Tag as DoubletSpatialAttribute;
						changeStatus = sattribute.ChangeStatus;
						selected = sattribute.Selected;
					}
					// Rows with status ExistingEqual, and header rows, whose status defaults to
					// ExistingEqual, are skipped.
					if (changeStatus != ChangeStatusEnum.ExistingEqual)
					{
						foundSelected = true;

						bool isSelected = false;
						foreach (TreeListNode node2 in node.Nodes)
						{
							if (CheckSelectedStatus(node2.Nodes))
							{
								isSelected = true;
							}
						}
						// A changed row with changed descendants leaves the upward pass to those
						// descendants.
						if (!isSelected)
						{
							CheckAllParents(node, selected);
						}
					}
				}
			}
			return foundSelected;
		}

		/// <summary>
		/// Stops the timer after one tick.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Stop();
		}

		/// <summary>
		/// Public colour lookup for change status. Its mapping matches ChangeStatusBackColorEnum
		/// followed by GetColorFromEnum.
		/// </summary>
		public static Color ChangeStatusBackColor(ChangeStatusEnum changeStatus)
		{
			switch (changeStatus)
			{
				case ChangeStatusEnum.New:
					{
						return Color.LightGreen;
					}
				case ChangeStatusEnum.ExistingDifferent:
					{
						return Color.CornflowerBlue;
					}
				case ChangeStatusEnum.Deleted:
					{
						return Color.IndianRed;
					}
				default:
					{
						return Color.Transparent;
					}
			}
		}

		/// <summary>
		/// Public colour lookup for a doublet action: ADD is green, DELETE is red, and any other
		/// action is transparent.
		/// </summary>
		public static Color DoubletActionBackColor(DoubletAction action)
		{
			switch (action)
			{
				case DoubletAction.ADD:
					{
						return Color.LightGreen;
					}
				case DoubletAction.DELETE:
					{
						return Color.IndianRed;
					}
				default:
					{
						return Color.Transparent;
					}
			}
		}

		/// <summary>
		/// Change status as a colour enum, stored in the hidden columns. New is GREEN,
		/// ExistingDifferent is BLUE, Deleted is RED, and anything else is NONE.
		/// </summary>
		private static COLOR ChangeStatusBackColorEnum(ChangeStatusEnum changeStatus)
		{
			switch (changeStatus)
			{
				case ChangeStatusEnum.New:
					{
						return COLOR.GREEN;
					}
				case ChangeStatusEnum.ExistingDifferent:
					{
						return COLOR.BLUE;
					}
				case ChangeStatusEnum.Deleted:
					{
						return COLOR.RED;
					}
				default:
					{
						return COLOR.NONE;
					}
			}
		}

		/// <summary>
		/// Doublet action as a colour enum: ADD is GREEN, DELETE is RED, and anything else is NONE.
		/// </summary>
		private static COLOR DoubletActionBackColorEnum(DoubletAction action)
		{
			switch (action)
			{
				case DoubletAction.ADD:
					{
						return COLOR.GREEN;
					}
				case DoubletAction.DELETE:
					{
						return COLOR.RED;
					}
				default:
					{
						return COLOR.NONE;
					}
			}
		}

		/// <summary>
		/// Turns a stored colour enum back into a colour for NodeCellStyle. NONE and BACK both give
		/// Transparent.
		/// </summary>
		private static Color GetColorFromEnum(COLOR colorEnum)
		{
			switch (colorEnum)
			{
				case COLOR.RED:
					{
						return Color.IndianRed;
					}
				case COLOR.GREEN:
					{
						return Color.LightGreen;
					}
				case COLOR.BLUE:
					{
						return Color.CornflowerBlue;
					}
				default:
					{
						return Color.Transparent;
					}
			}
		}

		/// <summary>
		/// STRIKEUNDERLINE combines both flags. REGULAR, and any unlisted value, gives
		/// FontStyle.Regular.
		/// </summary>
		private static FontStyle GetFontFromEnum(FONT fontEnum)
		{
			switch (fontEnum)
			{
				case FONT.UNDERLINE:
					{
						return FontStyle.Underline;
					}
				case FONT.STRIKEOUT:
					{
						return FontStyle.Strikeout;
					}
				case FONT.STRIKEUNDERLINE:
					{
						return FontStyle.Underline | FontStyle.Strikeout;
					}
				default:
					{
						return FontStyle.Regular;
					}
			}
		}

		/// <summary>
		/// Case-insensitive parse of a hidden cell's text. Empty or unknown text gives NONE.
		/// </summary>
		private static COLOR ParseValueToColorEnum(string parseValue)
		{
			COLOR val;
			if (!Enum.TryParse(parseValue, true, out val))
			{
				val = COLOR.NONE;
			}
			return val;
		}

		/// <summary>
		/// Empty or unknown text gives REGULAR.
		/// </summary>
		private static FONT ParseValueToFontEnum(string parseValue)
		{
			FONT val;
			if (!Enum.TryParse(parseValue, true, out val))
			{
				val = FONT.REGULAR;
			}
			return val;
		}

		/// <summary>
		/// Empty or unknown text gives EMPTY, so the row gets no editor.
		/// </summary>
		private static CHECKTYPE ParseValueToCheckTypeEnum(string parseValue)
		{
			CHECKTYPE val;
			if (!Enum.TryParse(parseValue, true, out val))
			{
				val = CHECKTYPE.EMPTY;
			}
			return val;
		}

		/// <summary>
		/// Builds the 16x16 state image shown on feature rows (StateImageIndex 0) from an SVG
		/// resource.
		/// </summary>
		private static Image FeatureImage()
		{
			var svgHelper = BaseSvgImageHelper.Create();
			return svgHelper.ConvertSvgToBitmap_FromResource("ExplorerFeatureInstance_svg", Cyvovo.Novapoint.Core.ConfigurationResources.ExplorerFeatureInstance_svg, 16, 16);
		}

		/// <summary>
		/// Writes a selection to a row's model object and its check cell, restyles the import and
		/// existing fonts, and keeps composition pairs in step. The paired row is found by
		/// GetCompositionAttribute for a feature and by GetCompositionFeature for an attribute. A
		/// CHECK row receives a bool. A TEXT row receives "x" or "□".
		/// </summary>
		internal static void CheckRow(TreeListNode node, bool check)
		{
			TreeListNode compositionNode = null;
			CHECKTYPE type;
			if (!Enum.TryParse(node.GetDisplayText(COL_INDEX_CHECK_BOX + 4), true, out type))
			{
				type = CHECKTYPE.EMPTY;
			}
			bool isParent = false;

			// A row with neither a CHECK type nor a marker holds no selection, for example an
			// EMPTY point row, and is left unchanged.
			if (type != CHECKTYPE.CHECK && node.GetDisplayText(COL_INDEX_CHECK_BOX) != CHECK_BOX_TRUE && node.GetDisplayText(COL_INDEX_CHECK_BOX) != CHECK_BOX_FALSE)
			{
				return;
			}

			// Feature rows stop early when no composition attribute row is found. In that case
			// their fonts are not changed here.
			if (node.Tag is DoubletFeature)
			{
				var doubletFeature = node.Tag as DoubletFeature;
				doubletFeature.Selected = check;
				if (type == CHECKTYPE.CHECK)
				{
					node[COL_INDEX_CHECK_BOX] = check;
				}
				else
				{
					node[COL_INDEX_CHECK_BOX] = check ? CHECK_BOX_TRUE : CHECK_BOX_FALSE;
				}

				// Looks for the attribute row that names this feature among the attribute's
				// sibling rows two levels up.
				compositionNode = GetCompositionAttribute(node);

				//Handle the "composition property"
				if (compositionNode == null)
				{
					return;
				}

				var doubletAttribute = compositionNode.Tag as DoubletAttribute;
				if (doubletAttribute == null)
				{
					return;
				}

				// The Selected comparison ends the mutual recursion: once both sides hold the same
				// value, neither calls the other again.
				if (doubletAttribute.Selected != check)
				{
					CheckRow(compositionNode, check);
				}
				// An unchanged feature keeps regular import text and its existing font is left
				// alone.
				if (isExistingEqual(node))
				{
					node[HCI_IMP_FONT] = FONT.REGULAR;
					return;
				}
				node[HCI_IMP_FONT] = check ? FONT.REGULAR : FONT.STRIKEOUT;
				node[COL_INDEX_EXISTING + 6] = check ? FONT.STRIKEOUT : FONT.REGULAR;
			}
			else if (node.Tag is DoubletAttribute)
			{
				var doubletAttribute = node.Tag as DoubletAttribute;
				doubletAttribute.Selected = check;
				// A blob attribute flips between UNDERLINE and STRIKEUNDERLINE, so its
				// double-click hint stays visible while the unselected side is struck out.
				var existingAttributeType = doubletAttribute.AttributeType();
				if (existingAttributeType != null)
				{
					isParent = existingAttributeType.ValueType == QuadriAttributeValueType.Blob;
				}
				compositionNode = GetCompositionFeature(node);
				if (type == CHECKTYPE.CHECK)
				{
					node[COL_INDEX_CHECK_BOX] = check;
				}
				else
				{
					node[COL_INDEX_CHECK_BOX] = check ? CHECK_BOX_TRUE : CHECK_BOX_FALSE;
				}

				if (isParent)
				{
					node[HCI_IMP_FONT] = check ? FONT.UNDERLINE : FONT.STRIKEUNDERLINE;
					node[COL_INDEX_EXISTING + 6] = check ? FONT.STRIKEUNDERLINE : FONT.UNDERLINE;
				}
				else
				{
					if (isExistingEqual(node))
					{
						node[HCI_IMP_FONT] = FONT.REGULAR;
					}
					else
					{
						node[HCI_IMP_FONT] = check ? FONT.REGULAR : FONT.STRIKEOUT;
						node[COL_INDEX_EXISTING + 6] = check ? FONT.STRIKEOUT : FONT.REGULAR;
					}
				}

				//Handle the "composition property"
				if (compositionNode == null)
				{
					return;
				}

				var doubletFeature = compositionNode.Tag as DoubletFeature;
				if (doubletFeature == null)
				{
					return;
				}

				// The paired composition feature is set together with its whole subtree, and only
				// when it differs.
				if (doubletFeature.Selected != check)
				{
					CheckRow(compositionNode, check);
					CheckSubGridRow(compositionNode, check);
				}

				return;
			}
			else if (node.Tag is DoubletSpatialAttribute)
			{
				// Spatial rows, and rows with any other Tag, continue to the shared cell and font
				// update below. For them compositionNode stays null.
				var doubletSpatialAttribute = node.Tag as DoubletSpatialAttribute;
				doubletSpatialAttribute.Selected = check;
			}

			// isParent is still false on this path, so only the non-blob font rule applies.
			if (type == CHECKTYPE.CHECK)
			{
				node[COL_INDEX_CHECK_BOX] = check;
			}
			else
			{
				node[COL_INDEX_CHECK_BOX] = check ? CHECK_BOX_TRUE : CHECK_BOX_FALSE;
			}

			if (isParent)
			{
				node[HCI_IMP_FONT] = check ? FONT.UNDERLINE : FONT.STRIKEUNDERLINE;
				node[COL_INDEX_EXISTING + 6] = check ? FONT.STRIKEUNDERLINE : FONT.UNDERLINE;
			}
			else
			{
				if (isExistingEqual(node))
				{
					node[HCI_IMP_FONT] = FONT.REGULAR;
				}
				else
				{
					node[HCI_IMP_FONT] = check ? FONT.REGULAR : FONT.STRIKEOUT;
					node[COL_INDEX_EXISTING + 6] = check ? FONT.STRIKEOUT : FONT.REGULAR;
				}
			}

			//Handle the "composition property"
			if (compositionNode == null)
			{
				return;
			}

			var compDoubletFeature = compositionNode.Tag as DoubletFeature;
			if (compDoubletFeature == null)
			{
				return;
			}

			if (compDoubletFeature.Selected != check)
			{
				CheckRow(compositionNode, check);
				CheckSubGridRow(compositionNode, check);
			}
		}

		/// <summary>
		/// True only when the row's Tag is a feature, attribute or spatial attribute with status
		/// ExistingEqual. Headers and points give false.
		/// </summary>
		private static bool isExistingEqual(TreeListNode node)
		{
			var feature = node.Tag as DoubletFeature;
			if (feature != null)
			{
				return feature.ChangeStatus == ChangeStatusEnum.ExistingEqual;
			}

			var attribute = node.Tag as DoubletAttribute;
			if (attribute != null)
			{
				return attribute.ChangeStatus == ChangeStatusEnum.ExistingEqual;
			}

			var sattribute = node.Tag as DoubletSpatialAttribute;
			if (sattribute != null)
			{
				return sattribute.ChangeStatus == ChangeStatusEnum.ExistingEqual;
			}

			return false;
		}

		/// <summary>
		/// Finds the attribute row linked to a feature by composition. It goes from the feature row
		/// up two levels, past its header, to the owning row, then searches that row's
		/// grandchildren for an attribute whose import value equals the import feature's name,
		/// ignoring case. Returns null when the feature has no import feature, no composition
		/// parents list or too few ancestors.
		/// </summary>
		private static TreeListNode GetCompositionAttribute(TreeListNode node)
		{
			var doubletFeature = node.Tag as DoubletFeature;

			if (doubletFeature == null)
			{
				return null;
			}

			if (doubletFeature.ImportFeature == null)
			{
				return null;
			}

			var importFeature = doubletFeature.ImportFeature;
			var parentFeatures = importFeature.GetAssociationParents(QuadriAffiliationType.Composition);
			if (parentFeatures == null)
			{
				return null;
			}

			TreeListNode selectedNode = node.ParentNode;
			if (selectedNode == null)
			{
				return null;
			}
			TreeListNode featureNode = selectedNode.ParentNode;
			if (featureNode == null)
			{
				return null;
			}

			if (featureNode.Nodes.Count <= 0)
			{
				return null;
			}
			foreach (TreeListNode childNodeList in featureNode.Nodes)
			{
				foreach (TreeListNode node2 in childNodeList.Nodes)
				{
					var doubletAttribute = node2.Tag as DoubletAttribute;
					// Only the import side is compared, so the match depends on import names
					// alone.
					if ((doubletAttribute != null) && (string.Compare(doubletAttribute.ImportValue(), importFeature.Name, StringComparison.OrdinalIgnoreCase) == 0))
					{
						return node2;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reverse of GetCompositionAttribute. It starts from an attribute whose import value is a
		/// composition association, goes up two levels and returns the first grandchild feature
		/// whose import name equals the attribute's import value.
		/// </summary>
		private static TreeListNode GetCompositionFeature(TreeListNode node)
		{
			var doubletAttribute = node.Tag as DoubletAttribute;

			if (doubletAttribute == null)
			{
				return null;
			}

			var existingAttribute = doubletAttribute.ImportAttribute as QuadriAssociationAttribute;
			if (existingAttribute == null)
			{
				return null;
			}

			if (existingAttribute.AffiliationTypeForAssociatedFeature != QuadriAffiliationType.Composition)
			{
				return null;
			}

			TreeListNode featureNode = node.ParentNode;
			if (featureNode == null)
			{
				return null;
			}
			TreeListNode selectedNode = featureNode.ParentNode;
			if (selectedNode == null)
			{
				return null;
			}

			if (selectedNode.Nodes.Count <= 0)
			{
				return null;
			}
			foreach (TreeListNode childNodeList in selectedNode.Nodes)
			{
				foreach (TreeListNode node2 in childNodeList.Nodes)
				{
					var feature = node2.Tag as DoubletFeature;
					if ((feature != null) && (string.Compare(feature.ImportFeatureName, doubletAttribute.ImportValue(), StringComparison.OrdinalIgnoreCase) == 0))
					{
						return node2;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Walks up the tree two levels at a time, past each header, and updates each ancestor data
		/// row. An ancestor takes the value when every checkable grandchild already has it.
		/// Otherwise, checking selects any non-Deleted ancestor, and unchecking clears only Deleted
		/// ancestors.
		/// </summary>
		public static void CheckAllParents(TreeListNode gridNode, bool check)
		{
			if (gridNode == null)
			{
				return;
			}

			TreeListNode parentFeatureNode;

			if (gridNode.Tag is DoubletFeature)
			{
				DoubletFeature feature = (DoubletFeature)gridNode.Tag;
				// A deleted feature never changes its ancestors.
				if (feature.ChangeStatus == ChangeStatusEnum.Deleted)
				{
					return;
				}
			}

			parentFeatureNode = gridNode.ParentNode;
			if (parentFeatureNode == null) { return; }
			// Skips the header level: the header's parent is the owning data row.
			gridNode = parentFeatureNode.ParentNode;

			while (gridNode != null)
			{
				// AllChildrenChecked gives false for a row with no children, so such rows use the
				// status rule below.
				if (AllChildrenChecked(gridNode, check))
				{
					CheckRow(gridNode, check);
				}
				else
				{
					ChangeStatusEnum changeStatus;
					var feature = gridNode.Tag as DoubletFeature;
					if (feature != null)
					{
						changeStatus = feature.ChangeStatus;
					}
					else
					{
						var attribute = gridNode.Tag as DoubletAttribute;
						if (attribute != null)
						{
							changeStatus = attribute.ChangeStatus;
						}
						else
						{
							// An ancestor that is neither a feature nor an attribute ends the
							// walk, because its status cannot be read.
							return;
						}
					}

					// For example, unchecking an attribute under a changed feature leaves the
					// feature checked while other attributes still are. Unchecking under a deleted
					// feature clears it.
					if (changeStatus == ChangeStatusEnum.Deleted && !check)
					{
						CheckRow(gridNode, false);
					}
					else if (changeStatus != ChangeStatusEnum.Deleted && check)
					{
						CheckRow(gridNode, true);
					}
				}

				if (gridNode.ParentNode == null)
				{
					return;
				}

				parentFeatureNode = gridNode.ParentNode;
				if (parentFeatureNode == null) { return; }
				gridNode = parentFeatureNode.ParentNode;
			}
		}

		/// <summary>
		/// True when every CHECK row among the grandchildren holds the given value. TEXT and EMPTY
		/// rows are ignored. A row with no children gives false.
		/// </summary>
		private static bool AllChildrenChecked(TreeListNode gridNode, bool check)
		{
			bool result = true;

			if (gridNode == null) { return false; }

			if (gridNode.Nodes == null) { return false; }
			if (gridNode.Nodes.Count <= 0) { return false; }

			foreach (TreeListNode childNodeList in gridNode.Nodes)
			{
				foreach (TreeListNode node2 in childNodeList.Nodes)
				{
					CHECKTYPE isCheckable;
					if (!Enum.TryParse(node2.GetDisplayText(COL_INDEX_CHECK_BOX + 4), true, out isCheckable))
					{
						isCheckable = CHECKTYPE.EMPTY;
					}
					if (isCheckable == CHECKTYPE.CHECK)
					{
						bool nodeCheck = (bool)node2.GetValue(COL_INDEX_CHECK_BOX);
						if (nodeCheck != check)
						{
							result = false;
							// This ends only the inner loop. result is already false, so the final
							// answer is not affected.
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Applies CheckRow to every grandchild, skipping header levels, and recurses. CheckRow
		/// leaves rows with no check cell alone, so only selectable rows change.
		/// </summary>
		public static void CheckSubGridRow(TreeListNode gridNode, bool check)
		{
			if (gridNode.Nodes == null)
			{
				return;
			}
			if (gridNode.Nodes.Count <= 0)
			{
				return;
			}
			foreach (TreeListNode childNodeList in gridNode.Nodes)
			{
				foreach (TreeListNode node2 in childNodeList.Nodes)
				{
					CheckRow(node2, check);
					CheckSubGridRow(node2, check);
				}
			}
		}

		/// <summary>
		/// Builds a feature row's attribute and geometry groups. Rows whose Tag is not a
		/// DoubletFeature are skipped, which leaves header rows and attribute rows untouched when
		/// ExpandRows reaches them.
		/// </summary>
		private void PopulateDoubletFeatureGrid(TreeListNode node)
		{
			var doubletFeature = node.Tag as DoubletFeature;
			if (doubletFeature == null)
			{
				return;
			}

			PopulateAttributeGrid(doubletFeature, node);
			PopulateSpatialAttributeGrid(doubletFeature, node, ShowUnChangedAttributes);
		}

		/// <summary>
		/// Starts the timer, like DevExDoubletControl_Resize.
		/// </summary>
		private void DoubletControl_Resize(object sender, EventArgs e)
		{
			m_Timer.Start();
		}

		private bool m_Expanded = default;

		/// <summary>
		/// Setting true fills every unfilled root feature and expands all rows. Setting false
		/// collapses all rows. Setting the same value does nothing.
		/// </summary>
		public bool Expanded
		{
			get
			{
				return m_Expanded;
			}
			set
			{
				if (m_Expanded == value)
				{
					return;
				}
				m_Expanded = value;

				BeginUnboundLoad();
				SuspendLayout();
				// AfterExpand is detached while ExpandAll runs, so it does not fire once for every
				// row, and is attached again afterwards.
				AfterExpand -= DevExDoubletControl_AfterExpand;
				ExpandRows(Nodes, m_Expanded);
				AfterExpand += DevExDoubletControl_AfterExpand;
				ResumeLayout();
				EndUnboundLoad();
			}
		}

		/// <summary>
		/// Opens the header rows under an expanded row, so their data rows show at once, and hides
		/// the empty-title headers.
		/// </summary>
		private void DevExDoubletControl_AfterExpand(object sender, NodeEventArgs e)
		{
			m_Timer.Start();

			if (e.Node.Nodes.Count == 0)
			{
				return;
			}

			foreach (TreeListNode node in e.Node.Nodes)
			{
				if (IsHeaderNode(node))
				{
					node.Expand();
				}

				if (IsHeaderNode(node, true))
				{
					node.Visible = false;
				}
			}
		}

		/// <summary>
		/// Walks only the given list. ExpandAll then opens each row's descendants, so one pass over
		/// the root rows is enough.
		/// </summary>
		private void ExpandRows(System.Collections.IEnumerable nodes, bool expand)
		{
			foreach (TreeListNode node in nodes)
			{
				if (!expand)
				{
					node.CollapseAll();
				}
				else
				{
					if (node.Nodes.Count == 0)
					{
						// A selected feature pushes its selection into the newly built rows, the
						// same as in BeforeExpand.
						PopulateDoubletFeatureGrid(node);

						if (node.Tag is DoubletFeature && ((DoubletFeature)node.Tag).Selected)
						{
							CheckRow(node, true);
							CheckSubGridRow(node, true);
							CheckAllParents(node, true);
						}
					}
					node.ExpandAll();
				}
			}
		}

		/// <summary>
		/// With isEmptyString false, any HeaderNode row counts. With true, only header rows whose
		/// name cell is empty count. CalcNodeHeight and the visibility code use the second form to
		/// hide untitled headers while keeping titled ones.
		/// </summary>
		private static bool IsHeaderNode(TreeListNode node, bool isEmptyString = false)
		{
			if (node == null)
			{
				return false;
			}
			if (node.Tag is HeaderNode && !isEmptyString)
			{
				return true;
			}
			if (node.Tag is HeaderNode && string.IsNullOrEmpty(node.GetDisplayText(COL_INDEX_NAME)))
			{
				return true;
			}
			return false;
		}
	}
}
