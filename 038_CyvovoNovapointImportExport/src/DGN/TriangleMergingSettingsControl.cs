/*
 * Lists each level of a ReadOptions in a grid, with a Merge checkbox, its name, its description
 * and icons for its on, frozen and locked state, and offers two radio buttons for the
 * triangle-mesh conversion flag. The constructor fills the grid from the options and tags every
 * row with its LevelInfo. That tag lets the button handlers and UpdateToOptions reach each level
 * even after the grid is re-sorted. Edits stay in the grid until UpdateToOptions copies the
 * checkboxes back to each LevelInfo.IsMerge and the radio state into
 * DngImportOptions.Convert2TriangleMesh. OnSortCompare keeps default levels ahead of the others.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.UI;
using Art = Cyvovo.Novapoint.ImportExport.DGN.Properties.Resources;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
	internal partial class TriangleMergingSettingsControl : UserControl
	{
		/// <summary>
		/// Options object that the constructor reads and UpdateToOptions writes back to; the
		/// LevelInfo objects in its list are the same ones stored in the row Tags.
		/// </summary>
		private ReadOptions m_readOpts;

		/// <summary>
		/// These hold the unscaled resource images until the constructor replaces each one with a
		/// copy scaled for this control.
		/// </summary>
		private Image m_on = Properties.Resources.on;
		private Image m_off = Properties.Resources.off;
		private Image m_thaw = Properties.Resources.thaw;
		private Image m_freeze = Properties.Resources.freeze;
		private Image m_locked = Properties.Resources.locked;
		private Image m_unlocked = Properties.Resources.unlocked;

		public TriangleMergingSettingsControl( ReadOptions readOpts )
		{
			InitializeComponent();

			m_on = ScaleHelper.MakeScaledImage( Art.on, this );
			m_off = ScaleHelper.MakeScaledImage( Art.off, this );
			m_thaw = ScaleHelper.MakeScaledImage( Art.thaw, this );
			m_freeze = ScaleHelper.MakeScaledImage( Art.freeze, this );
			m_locked = ScaleHelper.MakeScaledImage( Art.locked, this );
			m_unlocked = ScaleHelper.MakeScaledImage( Art.unlocked, this );

			m_readOpts = readOpts;

			// Only the first view decides the on/off icon, and with no views every level shows as
			// on.
			ViewInfo vi = null;
			if ( m_readOpts.ViewInfos.Count > 0 )
			{
				vi = m_readOpts.ViewInfos[ 0 ];
			}

			foreach ( LevelInfo li in m_readOpts.LevelInfos )
			{
				bool on = li.IsMerge;
				Image onImage = ( ( vi == null ) || vi.Level2On[ li ] ) ? m_on : m_off;
				Image freezeImage = li.IsFreeze ? m_freeze : m_thaw;
				Image lockImage = li.IsLock ? m_locked : m_unlocked;
				object[] row = new object[] { on, li.Name, li.Desc, onImage, freezeImage, lockImage };
				int rowIndex = m_LayersDataGrid.Rows.Add( row );
				DataGridViewRow dataRow = m_LayersDataGrid.Rows[ rowIndex ];
				dataRow.Tag = li;
				// OnUncheckLayerOff later copies this initial Merge value back into the checkbox.
				dataRow.Cells[ LayerOn.Index ].Tag = on;
			}

			// Sorting happens after all rows are added, and each row's Tag moves with it, so the
			// later loops never depend on row order.
			m_LayersDataGrid.Sort( LayerName, ListSortDirection.Ascending );

			m_MergeFacesRadioButtonSurface.Checked = m_readOpts.DngImportOptions.Convert2TriangleMesh;
			m_MergeFacesRadioButtonNone.Checked = !m_readOpts.DngImportOptions.Convert2TriangleMesh;
		}

		public void UpdateToOptions()
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				// The Tag set in the constructor maps the row back to its level whatever the
				// current sort order.
				LevelInfo li = (LevelInfo) dataRow.Tag;
				DataGridViewCheckBoxCell cell = dataRow.Cells[ Merge.Index ] as DataGridViewCheckBoxCell;
				li.IsMerge = (bool) cell.Value;
			}

			m_readOpts.DngImportOptions.Convert2TriangleMesh = m_MergeFacesRadioButtonSurface.Checked;
		}

		private void OnInvertSelect( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				bool isImportable = (bool) dataRow.Cells[ Merge.Index ].Value;
				dataRow.Cells[ Merge.Index ].Value = !isImportable;
			}
		}

		private void OnSelectAll( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				dataRow.Cells[ Merge.Index ].Value = true;
			}
		}

		private void OnSelectNone( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				dataRow.Cells[ Merge.Index ].Value = false;
			}
		}

		private void OnUncheckLayerOff( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				dataRow.Cells[ Merge.Index ].Value = dataRow.Cells[ LayerOn.Index ].Tag;
			}
		}

		private void OnUncheckLayerFrozen( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				LevelInfo li = (LevelInfo) dataRow.Tag;
				dataRow.Cells[ Merge.Index ].Value = li.IsFreeze;
			}
		}

		private void OnUncheckLayerLock( object sender, EventArgs e )
		{
			foreach ( DataGridViewRow dataRow in m_LayersDataGrid.Rows )
			{
				LevelInfo li = (LevelInfo) dataRow.Tag;
				dataRow.Cells[ Merge.Index ].Value = li.IsLock;
			}
		}

		private void OnSortCompare( object sender, DataGridViewSortCompareEventArgs e )
		{
			// If both levels are default, the first one is still reported as the smaller.
			LevelInfo li1 = m_LayersDataGrid.Rows[ e.RowIndex1 ].Tag as LevelInfo;
			LevelInfo li2 = m_LayersDataGrid.Rows[ e.RowIndex2 ].Tag as LevelInfo;

			e.Handled = true;

			if ( li1.IsDefault )
			{
				e.SortResult = -1;
				return;
			}
			if ( li2.IsDefault )
			{
				e.SortResult = 1;
				return;
			}

			// Neither level is default, so the grid falls back to its own comparison of the cell
			// values.
			e.Handled = false;
		}
	}
}
