/*
 * Extends the grid base with bulk checking of the selected rows, keyboard jumps between checked
 * rows, and saving and restoring selection, focus and scroll position around a re-query. Every
 * bulk check change is bracketed by BeginCheckedChanged and EndCheckedChanged, which also open and
 * close an update on the active setup's query controller, so the controller sees one batch rather
 * than one change per row. Key events go to the active setup first. The grid's own handling runs
 * only when the setup has not suppressed or handled the key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Divelements.SandGrid;

using log4net;

using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>Specialization of GridBase for the feature query.</summary>
	internal class QueryGrid : GridBase
	{
		private QueryGridSetupBase m_ActiveSetup = null;
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Basic structure.

		public QueryGrid() : base()
		{
			ParentRowDoubleClick = ParentRowDoubleClickBehavior.PassToContent;
		}

		static QueryGrid()
		{
			// Static, so it runs once per type and sets the shared SandGrid labels for every grid;
			// the order of the resource strings must match the order SandGridLanguage expects.
			SandGridLanguage.FriendlyDates = new string[] { DialogResources.FriendlyDateFuture, DialogResources.FriendlyDateToday, DialogResources.FriendlyDateYesterday, DialogResources.FriendlyDateLastWeek, DialogResources.FriendlyDateTwoWeeksAgo, DialogResources.FriendlyDatePrevious, DialogResources.FriendlyDateTomorrow };
		}

		#endregion

		#region Public features.

		/// <summary>True to show the rows' check boxes grayed, for a query part that is not in use.</summary>
		public bool CheckboxesGray { get; set; }

		public QueryGridSetupBase ActiveSetup
		{
			get { return m_ActiveSetup; }
			set { m_ActiveSetup = value; }
		}

		/// <summary>
		/// Does nothing on a read-only grid, and rows that are filtered out or have a disabled
		/// check box keep their value.
		/// </summary>
		public void SetSelectedRowsChecked(bool checkedValue)
		{
			if (ReadOnly)
				return;

			BeginCheckedChanged();
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// NOTE: SPECIAL NOTE: These loops use OfType<QueryGridRowBase>, and include checks for IsFiltered because I encountered crashes and/or inconsistent values.
				foreach (QueryGridRowBase gridRow in SelectedElements.OfType<QueryGridRowBase>().Where(gr => !gr.GetFilteredOut() && !gr.CheckBoxDisabled))
					gridRow.SetChecked(checkedValue);
			}
			finally
			{
				// Kept in finally so the controller's update is closed even if setting a row
				// throws.
				EndCheckedChanged();
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// With a null start it tests the first row itself, then walks NextVisibleRow; with a start
		/// row, that row is never returned. For example, rows A unchecked and B checked with a null
		/// start gives B, and starting from B gives null.
		/// </summary>
		public GridRow GetNextCheckedRow(GridRow startRow)
		{
			GridRow rowIter = startRow;

			if (startRow == null)
			{
				if (Rows.Count <= 0)
					return null;

				rowIter = Rows[0];
				if (rowIter.GetFilteredOut() || !rowIter.Checked)
				{
					while (rowIter != null)
					{
						rowIter = rowIter.NextVisibleRow;
						if ((rowIter != null) && rowIter.Checked)
							return rowIter;
					}

					return null;
				}

				return rowIter;
			}

			// Fallthru, startRow != null.
			while (rowIter != null)
			{
				rowIter = rowIter.NextVisibleRow;
				if ((rowIter != null) && rowIter.Checked)
					return rowIter;
			}

			return null;
		}

		/// <summary>
		/// Mirrors GetNextCheckedRow, starting from the last entry of Rows and walking
		/// PreviousVisibleRow.
		/// </summary>
		public GridRow GetPreviousCheckedRow(GridRow startRow)
		{
			GridRow rowIter = startRow;

			if (startRow == null)
			{
				if (Rows.Count <= 0)
					return null;

				rowIter = Rows[Rows.Count - 1];
				if (rowIter.GetFilteredOut() || !rowIter.Checked)
				{
					while (rowIter != null)
					{
						rowIter = rowIter.PreviousVisibleRow;
						if ((rowIter != null) && rowIter.Checked)
							return rowIter;
					}

					return null;
				}

				return rowIter;
			}

			// Fallthru, startRow != null.
			while (rowIter != null)
			{
				rowIter = rowIter.PreviousVisibleRow;
				if ((rowIter != null) && rowIter.Checked)
					return rowIter;
			}

			return null;
		}

		#endregion

		#region Storing settings before and after re-querying.

		/// <summary>
		/// Keeps references to the row objects, so restoring only helps if the same rows survive
		/// the re-query; selected elements that are not GridRow are skipped.
		/// </summary>
		public StoredSettings GetCurrentSettings()
		{
			StoredSettings settings = new StoredSettings(FocusedRow, VScrollOffset);

			foreach (Object obj in SelectedElements)
			{
				GridRow gridRow = obj as GridRow;
				if (gridRow != null)
					settings.SelectedRows.Add(gridRow);
			}

			return settings;
		}

		/// <summary>
		/// A null argument clears the selection and scrolls to the top. Otherwise stored rows are
		/// added to the current selection without clearing it first.
		/// </summary>
		public void ApplySettings(StoredSettings settings)
		{
			if (settings == null)
			{
				SelectedElements.Clear();
				VScrollOffset = 0;
				return;
			}

			foreach (GridRow gridRow in settings.SelectedRows)
				gridRow.Selected = true;

			// A focused row that no longer belongs to a grid is dropped, so focus is cleared
			// rather than set to a detached row.
			FocusedElement = settings.FocusedRow?.Grid != null ? settings.FocusedRow : null;
			VScrollOffset = settings.VScrollOffset;
		}

        #endregion

        #region Events.

        public event HandledEventHandler NavigateBack;

        #endregion

        #region Base overrides.

        /// <summary>
        /// The controller update is opened before the base and closed after it, so it encloses the
        /// grid's own update.
        /// </summary>
        protected override void BeginCheckedChanged()
		{
			m_ActiveSetup?.QueryController.BeginUpdate();
			base.BeginCheckedChanged();
		}

		protected override void EndCheckedChanged()
		{
			base.EndCheckedChanged();
			m_ActiveSetup?.QueryController.EndUpdate();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Modifiers == (Keys.Control | Keys.Alt)) // Specialcases
			{
				if (e.KeyCode == Keys.Up)
				{
					GridRow gridRow = GetPreviousCheckedRow(FocusedRow);
					if (gridRow != null)
						GotoRow(gridRow);
					else
						System.Console.Beep();

					// Suppressing stops the base from also moving focus by one row; a beep signals
					// that no checked row lies in that direction.
					e.SuppressKeyPress = true;
					return;
				}
				else if (e.KeyCode == Keys.Down)
				{
					GridRow gridRow = GetNextCheckedRow(FocusedRow);
					if (gridRow != null)
						GotoRow(gridRow);
					else
						System.Console.Beep();

					e.SuppressKeyPress = true;
					return;
				}

				// Fallthru
			}

			// A setup that sets SuppressKeyPress stops all further handling, including
			// NavigateBack and the base.
			if (m_ActiveSetup != null)
			{
				m_ActiveSetup.GridKeyDown(e);
				if (e.SuppressKeyPress)
					return;
			}

			if (e.KeyCode == Keys.Left)
			{
				// Left with no modifier or Alt alone raises NavigateBack; if no handler marks it
				// handled, the base processes the key as usual.
				if ((e.Modifiers == Keys.None) || (e.Modifiers == Keys.Alt)) // 'Modifiers' could potentially still be Alt.
				{
					HandledEventArgs hea = new HandledEventArgs();
					OnNavigateBack(hea);
					if (hea.Handled)
						return;
				}
				// Fallthru
			}

			base.OnKeyDown(e);
		}

		protected virtual void OnNavigateBack(HandledEventArgs e)
		{
			NavigateBack?.Invoke(this, e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (m_ActiveSetup != null)
			{
				m_ActiveSetup.GridKeyUp(e);
				if (e.SuppressKeyPress)
					return;
			}

			base.OnKeyUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_ActiveSetup != null)
			{
				m_ActiveSetup.GridKeyPress(e);
				if (e.Handled)
					return;
			}

			base.OnKeyPress(e);
			if (!e.Handled)
			{
				if ((e.KeyChar == ' ') && !ReadOnly)
				{
					GridRow gridRow = this.FocusedRow;
					if (gridRow != null)
					{
						// The focused row's Checked value is read after base handling and then
						// copied to every eligible selected row.
						bool newCheckedValue = gridRow.Checked;
						SetSelectedRowsChecked(newCheckedValue);
					}
				}
			}
		}

		#endregion

		#region Misc helpers.

		/// <summary>
		/// Focus is set before selecting, so the row ends up both focused and selected.
		/// </summary>
		protected void GotoRow(GridRow row)
		{
			FocusedElement = row;
			SelectElement(row);
		}

		#endregion
		#region Public StoredSettings helper class.

		public class StoredSettings
		{
			public List<GridRow> SelectedRows { get; } = new List<GridRow>();

			public StoredSettings()
			{
			}

			public StoredSettings(GridRow focusedRow, int vScrollOffset)
			{
				FocusedRow = focusedRow;
				VScrollOffset = vScrollOffset;
			}

			public GridRow FocusedRow
			{
				get;
				set;
			}

			public int VScrollOffset
			{
				get;
				set;
			}
		}

		#endregion
	}
}
