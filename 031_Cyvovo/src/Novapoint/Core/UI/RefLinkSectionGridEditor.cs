using log4net;
using System;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Divelements.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Cell editor for editing the from and to positions of a reference-link section.
	/// </summary>
	public sealed class RefLinkSectionGridEditor : UserControl, IGridCellEditor
	{
		#region Instance Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="RefLinkSectionGridEditor"/> class.
		/// </summary>
		public RefLinkSectionGridEditor ()
		{
			Dock = DockStyle.Fill;
			AutoSize = false;
		}

		#endregion Instance Methods
		#region IGridCellEditor Implementation

		/// <summary>
		/// Initializes the editor.
		/// </summary>
		/// <param name="grid">The grid in use.</param>
		/// <param name="row">The row in use.</param>
		/// <param name="column">The column in use.</param>
		void IGridCellEditor.InitializeContext (SandGridBase grid, GridRow row, GridColumn column)
		{
			m_Log.Debug ($"IGridCellEditor.InitializeContext [grid:{grid}, row:{row}, column:{column}]");
			if (grid == null) {
				throw new ArgumentNullException ("grid");
			}
			if (row == null) {
				throw new ArgumentNullException ("row");
			}
			m_Row = row as RefLinkSectionRow;
			if (m_Row == null) {
				throw new ArgumentException ("Row has to be of type RefLinkSectionRow", nameof(row));
			}

			m_Grid = grid;
			m_Log.Debug ($"/IGridCellEditor.InitializeContext [row:{m_Row}]");
		}

		/// <summary>
		/// Starts editing.
		/// </summary>
		/// <param name="selectAll">
		/// <para>
		/// True to select all the editor text when beginning edit,
		/// false to leave text unselected.
		/// </para>
		/// <para>
		/// This parameter is <b>not used</b> by this IGridCellEditor implementation.
		/// </para>
		/// </param>
		void IGridCellEditor.StartEdit (bool selectAll)
		{
			m_Log.Debug (
				$"StartEdit [selectAll:{selectAll}, Parent:{Parent}, Parent.Size:{Parent?.Size}]");

			SuspendLayout ();

			Font = m_Grid.Font;

			FlowLayoutPanel flow = new FlowLayoutPanel
			{
				Dock = DockStyle.Fill,
				AutoSize = false,
				FlowDirection = FlowDirection.LeftToRight,
				WrapContents = false
			};

			Label label =
				new Label
				{
					Text = m_Value?.ReferenceText,
					AutoSize = true,
					MinimumSize = new Size(0, m_Row.Height),
					TextAlign = ContentAlignment.MiddleLeft,
					Margin = new Padding(2, 1, 0, 0)
				};

			// Without a value both bounds fall back to 0, so the spinners can only hold 0 until a
			// value is set.
			double minPos = m_Value?.MinimumPosition ?? 0;
			double maxPos = m_Value?.MaximumPosition ?? 0;

			// Minimum and Maximum are set before Value in the initializer, so a position inside
			// the range is not clamped against the default 0 to 100 range; a position outside it
			// makes the Value setter throw.
			m_NumericFromPosition =
				new NumericUpDown
				{
					Minimum = (decimal)minPos,
					Maximum = (decimal)maxPos,
					DecimalPlaces = 3,
					BorderStyle = BorderStyle.None,
					Size = new Size(70, m_Row.Height),
					Margin = new Padding(3, 3, 3, 0),
					Value = (decimal?)m_Value?.FromPosition ?? 0
				};
			// Controls[0] is the up-down button part; this handler draws a line along its top edge
			// so the borderless spinner still shows a top border.
			m_NumericFromPosition.Controls[0].Paint += UpDownButtonsPaint;
			m_NumericFromPosition.ValueChanged += NumericChanged;
			// TextChanged is handled as well because ValueChanged does not fire while the user is
			// still typing, and the grid has to be marked dirty on the first keystroke.
			m_NumericFromPosition.TextChanged += NumericChanged;
			// When focus comes in, all the text is selected so that typing replaces the whole
			// number.
			m_NumericFromPosition.Enter += (sender, args) =>
			                               {
				                               m_NumericFromPosition.Select(
					                               0,
					                               m_NumericFromPosition.Text.Length);
				                               return;
			                               };
			// This height is a fixed 21, while the from spinner uses the row height; the two only
			// match while the row keeps the height of 21 set in its constructor.
			m_NumericToPosition =
				new NumericUpDown
				{
					Minimum = (decimal)minPos,
					Maximum = (decimal)maxPos,
					DecimalPlaces = 3,
					BorderStyle = BorderStyle.None,
					Size = new Size(70, 21),
					Margin = new Padding(3, 3, 3, 0),
					Value = (decimal?)m_Value?.ToPosition ?? 0
				};
			m_NumericToPosition.Controls[0].Paint += UpDownButtonsPaint;
			m_NumericToPosition.ValueChanged += NumericChanged;
			m_NumericToPosition.TextChanged += NumericChanged;
			m_NumericToPosition.Enter += (sender, args) =>
			                             {
				                             m_NumericToPosition.Select(
					                             0,
					                             m_NumericToPosition.Text.Length);
				                             return;
			                             };

			flow.Controls.AddRange(
				new Control[]
				{
					label,
					m_NumericFromPosition,
					m_NumericToPosition
				});

			Controls.Add(flow);

			ResumeLayout (true);

			// Focus and selection are set after ResumeLayout, once the controls are laid out and
			// parented.
			m_NumericFromPosition.Focus ();
			m_NumericFromPosition.Select (0, m_NumericFromPosition.Text.Length);
			// Setting the initial values above raised change events, so the flag is cleared here;
			// otherwise an unchanged edit would still write back.
			m_NumericDirty = false;
		}

		private void NumericChanged (object sender, EventArgs eventArgs)
		{
			// EditorDirty tells the grid there is a pending value to collect through EditorValue.
			m_Grid.EditorDirty = true;
			m_NumericDirty = true;
		}

		private static void UpDownButtonsPaint (object sender, PaintEventArgs e)
		{
			var g = e.Graphics;
			var clientRect = ((Control)sender).ClientRectangle;
			using (var pen = new Pen (SystemColors.ActiveBorder))
			{
				g.DrawLine (
					pen, clientRect.Left + 1, clientRect.Top + 1, clientRect.Right - 2,
					clientRect.Top + 1);
			}
		}

		/// <summary>
		/// Gets or sets the object providing a value for this editor.
		/// </summary>
		/// <value>
		/// Currently required to be a <see cref="RefLinkSectionRow.RefLinkSectionValue"/> object.
		/// </value>
		/// <inheritdoc cref="IGridCellEditor.EditorValue" />
		/// <exception cref="ArgumentException">Value set is not a
		/// <see cref="RefLinkSectionRow.RefLinkSectionValue"/> object.</exception>
		object IGridCellEditor.EditorValue
		{
			get
			{
				// The spinner values are copied into the shared value object only after a change,
				// and only once per change, so reading the value without editing leaves the object
				// as it was.
				if (m_NumericDirty)
				{
					m_Value.FromPosition = (double)m_NumericFromPosition.Value;
					m_Value.ToPosition = (double)m_NumericToPosition.Value;
					m_NumericDirty = false;
				}

				return m_Value;
			}
			set
			{
				// Any other type, null included, throws, so StartEdit and this getter can rely on
				// m_Value being a RefLinkSectionValue once it is set.
				if (value is RefLinkSectionRow.RefLinkSectionValue item)
				{
					m_Value = item;
				}
				else
				{
					throw new ArgumentException ("Is not a RefLinkSectionValue", "value");
				}
			}
		}

		/// <summary>
		/// Border style to use when editing a cell.
		/// </summary>
		/// <value>
		/// BorderStyle.None.
		/// </value>
		BorderStyle IGridCellEditor.HostBorderStyle => BorderStyle.None;

		/// <summary>
		/// Helper to indicate the type suitable for use with this cell editor.
		/// </summary>
		/// <value>
		/// <see cref="RefLinkSectionRow.RefLinkSectionValue"/> class object.
		/// </value>
		Type IGridCellEditor.DesiredType => typeof (RefLinkSectionRow.RefLinkSectionValue);

		/// <summary>
		/// The height of the edit and preview controls, independent of column height.
		/// </summary>
		/// <value>
		/// 0 if variable height. Otherwise, must be at least 1 pixel.
		/// </value>
		int IGridCellEditor.FixedHeight => 0;

		#endregion IGridCellEditor Implementation
		private readonly static ILog m_Log =
			LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

		#region Instance Fields
		private SandGridBase m_Grid;
		private RefLinkSectionRow m_Row;

		private NumericUpDown m_NumericFromPosition;
		private NumericUpDown m_NumericToPosition;
		private RefLinkSectionRow.RefLinkSectionValue m_Value;
		private bool m_NumericDirty;

		#endregion Instance Fields
	}
}
