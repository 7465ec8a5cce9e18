using log4net;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// A model feature item with custom edit behavior.
	/// </summary>
	internal sealed class RefLinkSectionRow : LocationGridRowBase, ICustomEditGridRow
	{

		private readonly static ILog m_Log =
			LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

		private readonly QuadriAlignment m_Alignment;
		private Image m_RefLinkSectionImage;

		/// <summary>
		/// Creates a new instance of the <see cref="RefLinkSectionRow"/> class.
		/// </summary>
		/// <param name="setup">Query setup.</param>
		/// <param name="refLinkSection">The reference-link section.</param>
		public RefLinkSectionRow (
			ModelQuerySetup setup,
			QuadriLocationRefLinkSection refLinkSection) : base (setup, refLinkSection)
		{
			// The editor sizes its label and spinner from this height, and MakeImage uses it for
			// the bitmap height.
			Height = 21;
			// This runs a server query once per row; a null result means the section does not map
			// to exactly one reference link, and the row then falls back to net element positions.
			m_Alignment = GetAlignmentFromRefLinkSection (setup.Model, refLinkSection);
			AllowEditing = !setup.GridSetup.QueryController.ReadOnly;
		}

		public QuadriLocationRefLinkSection RefLinkSection
		{
			get { return (QuadriLocationRefLinkSection)Shape; }
		}

		/// <summary>
		/// Applies the filter to the row.
		/// </summary>
		/// <param name="filterText">A text string used to filter the shown content in the grid.</param>
		/// <param name="groupColumn">Grouping column.</param>
		/// <param name="showEmptyRows">Flag indicating if empty rows should be shown.</param>
		/// <remarks>
		/// <para>
		/// This is supposed to filter the reference-link section rows, and not the model
		/// network elements. Doing that breaks the model network element selection of
		/// the entire selected model, as it will not return any results.
		/// </para>
		/// </remarks>
		public override void ApplyFilter (string filterText, GridColumn groupColumn, bool showEmptyRows)
		{
			// Rows are never filtered out, whatever the filter text; the remarks above give the
			// reason.
			SetFilteredOut (false);
		}

		/// <summary>
		/// Gets the value for the <c>ColumnDescription</c> column.
		/// </summary>
		/// <value>
		/// A <see cref="RefLinkSectionValue"/> object.
		/// </value>
		public override object Description
		{
			get { return GetValue (); }
		}

		/// <summary>
		/// Gets the text for the <c>ColumnType</c> column.
		/// </summary>
		/// <value>
		/// Model item type text description.
		/// </value>
		public override string TypeText
		{
			get { return Properties.Resources.RefLinkSectionRow_TypeText; }
		}

		/// <summary>
		/// Invalidates shape content.
		/// </summary>
		public override void InvalidateShapeVisualization ()
		{
			// The cached thumbnail is dropped so the next GetCellImage call draws it again from
			// the current positions.
			m_RefLinkSectionImage = null;
			base.InvalidateShapeVisualization ();
		}

		/// <summary>
		/// Creates an image to be rendered for the given column.
		/// </summary>
		/// <param name="column">The column requesting its cell image.</param>
		/// <returns>A cell image.</returns>
		/// <remarks>
		/// <para>
		/// This is necessary to draw something useful for the <see
		/// cref="GridSetup.ColumnShape"/> column.
		/// </para>
		/// </remarks>
		protected override Image GetCellImage (GridColumn column)
		{
			return ReferenceEquals (column, GridSetup.ColumnShape)
				       ? m_RefLinkSectionImage ?? (m_RefLinkSectionImage = MakeImage ())
				       : base.GetCellImage (column);
		}

		private RefLinkSectionValue GetValue ()
		{
			QuadriLocationRefLinkSection refLinkSection = RefLinkSection;

			RefLinkSectionValue value;
			QuadriFeatureItem feature = m_Alignment?.ReferenceFeature;
			if (feature != null)
			{
				// With an alignment, positions are stations along the reference feature and are
				// bounded by the alignment's start and end stations.
				QuadriAlignment.StationInterval refLinkSectionInterval =
					m_Alignment.ConvertReflinkSectionToStationInterval (refLinkSection);
				value =
					new RefLinkSectionValue
					(
					 feature.ToString (),
					 m_Alignment.StartStation,
					 m_Alignment.EndStation,
					 refLinkSectionInterval.fromStation,
					 refLinkSectionInterval.toStation);
			}
			else
			{
				// Without an alignment, relative positions from 0 to 1 are scaled to metres along
				// the net element; for example, start 0.25 on a 200 m element gives 50.
				value = new RefLinkSectionValue
				        (
				         $"[{refLinkSection.NetElementId}]",
				         minPos: 0,
				         maxPos: refLinkSection.NetElementLength,
				         fromPos: refLinkSection.StartPosition * refLinkSection.NetElementLength,
				         toPos: refLinkSection.EndPosition * refLinkSection.NetElementLength);
			}

			return value;
		}

		/// <summary>
		/// Creates a thumbnail-size image representing this reference-link section
		/// instance.
		/// </summary>
		/// <returns>
		/// A thumbnail-size rendering image bitmap.
		/// </returns>
		private Image MakeImage ()
		{
			// The width of 64 matches the scale factor below, so relative positions from 0 to 1
			// map to pixels 0 to 64.
			var bitmap = new Bitmap (64, Height, PixelFormat.Format32bppArgb);

			QuadriLocationRefLinkSection refLinkSection = RefLinkSection;

			using (Graphics g = Graphics.FromImage (bitmap))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;

				using (var pen = new Pen (Color.DarkGray, 2))
				{
					// The grey line stands for the whole net element; the red overlay on the same
					// row, y = 6, marks the covered part.
					g.DrawLine (pen, 0, 6, 64, 6);
				}

				using (var pen = new Pen (Color.FromArgb (128, Color.Red), 4))
				{
					g.DrawLine
					(
					 pen,
					 (float)refLinkSection.StartPosition * 64,
					 6,
					 (float)refLinkSection.EndPosition * 64,
					 6);
				}

				using (var pen = new Pen (Color.FromArgb (180, Color.Black), 1))
				{
					// The arrow line underneath shows direction; any direction other than forward
					// or backward is drawn with arrows at both ends.
					switch (refLinkSection.Direction)
					{
						case QuadriDirection.Forward:
						{
							pen.EndCap = LineCap.ArrowAnchor;
							pen.StartCap = LineCap.Flat;
							break;
						}
						case QuadriDirection.Backward:
						{
							pen.StartCap = LineCap.ArrowAnchor;
							pen.EndCap = LineCap.Flat;
							break;
						}
						default:
						{
							pen.StartCap = LineCap.ArrowAnchor;
							pen.EndCap = LineCap.ArrowAnchor;
							break;
						}
					}
					g.DrawLine (pen, 4, 14, 56, 14);
				}
			}

			return bitmap;
		}

		private QuadriAlignment GetAlignmentFromRefLinkSection
			(QuadriModel model,
			 QuadriLocationRefLinkSection refLinkSection)
		{
			if (model == null)
			{
				throw new ArgumentNullException ("model");
			}
			if (refLinkSection == null)
			{
				throw new ArgumentNullException ("refLinkSection");
			}

			var netElementQuery = new QuadriNetElementQuery (model.ModelId) {SelectAll = false};
			// A clone is added, so the query does not share the row's shape object.
			netElementQuery.LocationShapes.Add (refLinkSection.Clone ());
			QuadriNetElementSet netElements = model.Project.GetNetElements (netElementQuery, true);
			return netElements.Count == 1
				       ? QuadriAlignment.Create ((QuadriRefLink)netElements.GetItem (0))
				       : null;
		}

		#region ICustomEditGridRow Implementation

		void ICustomEditGridRow.ChooseEditor (GridBase grid, global::Divelements.SandGrid.GridChooseEditorEventArgs e)
		{
			/* When in EditMode.F2KeyClickOrTyping, pressing F2 will enter edit mode and
			* bring up the default number editor. Here we'll instead specify a custom
			* editor.
			*/
			e.EditorType = typeof (RefLinkSectionGridEditor);
			m_Log.Debug ($"ChooseEditor for row {this} {TypeText} => {e.EditorType}");
		}

		void ICustomEditGridRow.BeforeEdit (GridBase grid, global::Divelements.SandGrid.GridBeforeEditEventArgs e)
		{
			m_Log.Debug ($"BeforeEdit of row {this} [Column:{e.Column}; Editor:{e.Editor}]");
		}

		void ICustomEditGridRow.AfterEdit (GridBase grid, global::Divelements.SandGrid.GridAfterEditEventArgs e)
		{
			m_Log.Debug (
				$"AfterEdit of row {this} [Column:{e.Column}, Value:{e.Value}/{e.Value?.GetType ()}]");

			// The grid's own write-back is always cancelled; the change goes through the query
			// controller instead, and the row is redrawn from there.
			e.Cancel = true;

			if (!(e.Value is RefLinkSectionValue value))
			{
				return;
			}

			double newStartPos;
			double newEndPos;
			QuadriDirection newDirection;

			if (m_Alignment?.ReferenceFeature != null)
			{
				QuadriLocationRefLinkSection interval = m_Alignment.ConvertStationIntervalToReflinkSection(
					new QuadriAlignment.StationInterval
					{
						fromStation = value.FromPosition,
						toStation = value.ToPosition
					});
				newStartPos = interval.StartPosition;
				newEndPos = interval.EndPosition;
				newDirection = interval.Direction;
			}
			else
			{
				double netElementLength = RefLinkSection.NetElementLength;
				// A near-zero element length would make the division blow up, so both positions
				// collapse to 0.
				if (System.Math.Abs (netElementLength) < 0.000001)
				{
					newStartPos = newEndPos = 0;
				}
				else
				{
					// Min and Max keep start at or below end; the order the user entered is kept
					// in the direction instead. For example, on a 200 m element, from 150 and to
					// 50 give start 0.25, end 0.75 and Backward.
					newStartPos = System.Math.Min (value.FromPosition, value.ToPosition) / netElementLength;
					newEndPos = System.Math.Max (value.FromPosition, value.ToPosition) / netElementLength;
				}
				newDirection = value.FromPosition <= value.ToPosition
					               ? QuadriDirection.Forward
					               : QuadriDirection.Backward;
			}

			m_Log.Debug
			(
			 $"AfterEdit [newStartPos:{newStartPos}, newEndPos:{newEndPos}, newDirection:{newDirection}, " +
			 $"QuadriAlignment?{!(m_Alignment is null)}, NetElementLength:{RefLinkSection.NetElementLength}]");

			Setup.GridSetup.QueryController.EditLocationRefLinkSection(RefLinkSection, newStartPos, newEndPos, newDirection);
			// The thumbnail is redrawn after the edit so it reflects the new positions.
			InvalidateShapeVisualization ();
		}

		GridColumn ICustomEditGridRow.GetDefaultEditColumn ()
		{
			return GridSetup?.ColumnDescription;
		}

		#endregion
		#region Nested Classes / Structs

		/// <summary>
		/// This class represents the 'value' with which this cell editor works with.
		/// </summary>
		public class RefLinkSectionValue
		{

			/// <summary>
			/// Create a new instance of the <see cref="RefLinkSectionValue"/> class.
			/// </summary>
			public RefLinkSectionValue (string referenceText, double minPos, double maxPos, double fromPos, double toPos)
			{
				if (referenceText == null)
				{
					throw new ArgumentNullException ("referenceText");
				}

				ReferenceText = referenceText;
				MinimumPosition = minPos;
				MaximumPosition = maxPos;
				FromPosition = fromPos;
				ToPosition = toPos;
			}

			public string ReferenceText { get; }

			public double FromPosition { get; set; }

			public double ToPosition { get; set; }

			public double MinimumPosition { get; }

			public double MaximumPosition { get; }

			public override string ToString ()
			{
				return $"{ReferenceText} [{FromPosition:N3}m - {ToPosition:N3}m]";
			}
		}
		#endregion Nested Classes / Structs
	}
}
