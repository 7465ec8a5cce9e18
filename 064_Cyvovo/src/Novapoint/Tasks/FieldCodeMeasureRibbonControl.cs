/*
 * Ribbon chunk with two combos that edit a field code's measure and measure unit in
 * FieldCodeToolOptions. The measure list comes from MeasureUnitConfig, and each item carries its
 * Measure in Tag. Choosing a measure stores it, reloads the units offered for it and enables the
 * unit combo only for a sloping measure. All handlers share m_inHanlingEvent, so changes the
 * control makes itself are not echoed back through the other handlers. OnToolActivated fills both
 * combos, and Options_Changed resyncs them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Tasks {
	public class FieldCodeMeasureRibbonControl : RibbonToolOptionsControl {
		readonly UiRibbonComboBox m_cbMeasure;
		readonly UiRibbonComboBox m_cbMeasureUnit;

		/// <summary>
		/// True while this control is writing to the combos or the options, so the change handlers
		/// return at once instead of feeding the same update back in.
		/// </summary>
		bool    m_inHanlingEvent;
		
		public FieldCodeMeasureRibbonControl() {
			this.RibbonChunkItem = new UiRibbonChunk(ConfigurationResources.FieldCodeMeasureRibbonControl_Chunk_Text) {
				LayoutDirection = UiLayoutDirection.Horizontal,
				ItemJustification = UiItemJustification.Start,
				ItemSpacing = 4,
				Visible = true,
			};

			var layoutMeasure = new UiStripLayout() {
				ItemSpacing = 8,
				LayoutDirection = UiLayoutDirection.Vertical,
				ItemJustification = UiItemJustification.Start,
                Padding = new Padding(8,8,0,0),
			};

            var measureLbl = new UiRibbonLabel(ConfigurationResources.FieldCodeMeasureRibbonControl_MeasureLabel) {
				Padding = new Padding(0,2,0,0),
			};

			var unitLbl = new UiRibbonLabel(ConfigurationResources.FieldCodeMeasureRibbonControl_MeasureUnitLabel) {
				Padding = new Padding(0,2,0,0),
			};
            layoutMeasure.RibbonChunkItems.Add(measureLbl);
            layoutMeasure.RibbonChunkItems.Add(unitLbl);
            this.RibbonChunkItem.RibbonChunkItems.Add(layoutMeasure);

			var layoutCombo = new UiStripLayout() {
				ItemSpacing = 6,
				LayoutDirection = UiLayoutDirection.Vertical,
				ItemJustification = UiItemJustification.Start,
				Padding = new Padding(8,8,0,0),
			};

			var cbMeasure = new UiRibbonComboBox(Guid.NewGuid().ToString()) {
				Editable = true,
				Enabled = true,
				DropDownSize = new Size(180, 200),
			};
			m_cbMeasure = cbMeasure;
			m_cbMeasure.SelectedItemChanged += MeasureComboItemChanged;

			var cbUnits = new UiRibbonComboBox(Guid.NewGuid().ToString()) {
				Editable = true,
				Enabled = true,
				DropDownSize = new Size(180, 100),
			};
			m_cbMeasureUnit = cbUnits;
			m_cbMeasureUnit.TextChanged += MeasureUnitCbxTextChanged;

			layoutCombo.RibbonChunkItems.Add(m_cbMeasure);
			layoutCombo.RibbonChunkItems.Add(m_cbMeasureUnit);

			// When the config lacks unit support, both combos start disabled; later calls to
			// UpdateUnitCbx recompute the unit combo's Enabled state, but nothing here re-enables
			// the measure combo.
			var doesCurrentConfigSupportUnit = MeasureUnitConfig.Instance.DoesCurrentConfigSupportUnit;
			m_cbMeasure.Enabled = doesCurrentConfigSupportUnit;
			m_cbMeasureUnit.Enabled = doesCurrentConfigSupportUnit;

            this.RibbonChunkItem.RibbonChunkItems.Add(layoutCombo);
		}

		/// <summary>
		/// The Measure kept in each button's Tag lets SelectMeasure and MeasureComboItemChanged map
		/// an item back to its measure.
		/// </summary>
		private void LoadMeasure() {
			m_cbMeasure.RibbonChunkItems.Clear();

			foreach (MeasureUnitConfig.Measure measure in MeasureUnitConfig.Instance.AvailableMeasures) {
				UiRibbonGalleryButton lvi = new UiRibbonGalleryButton(measure.Name, string.Empty) { Tag = measure, Stretch = true };
				m_cbMeasure.RibbonChunkItems.Add(lvi);
			}
		}

		/// <summary>
		/// With no unit list, the combo is emptied and deselected and Options.MeasureUnit is kept.
		/// Otherwise the option's unit is chosen if it is listed, else the first unit, and that
		/// choice is written back to the options.
		/// </summary>
		private void LoadUnit() {
			m_cbMeasureUnit.RibbonChunkItems.Clear();
			var availUnits = MeasureUnitConfig.Instance.GetAvailableUnits(this.Options.Measure);
			if (availUnits == null) {
				m_cbMeasureUnit.SelectedItem = null;
				return;
			}

			String selectedUnit = Options.MeasureUnit;
			UiRibbonGalleryButton selectedButton = null;

			foreach (var unit in availUnits) {
				UiRibbonGalleryButton lvi = new UiRibbonGalleryButton(unit, string.Empty) { Stretch = true };
				m_cbMeasureUnit.RibbonChunkItems.Add(lvi);

				// The null test makes the first unit the fallback. Example: with units "m", "mm"
				// and option "mm", the first pass picks "m" and the second replaces it with "mm";
				// with option "km", "m" stays.
				if(selectedUnit == unit || selectedButton == null) {
					selectedButton = lvi;
				}
			}

			m_cbMeasureUnit.SelectedItem = selectedButton;
			Options.MeasureUnit = selectedButton != null ? selectedButton.Text : null;
			if(selectedButton == null) {
				m_cbMeasureUnit.Text = string.Empty;
			} else { 
				m_cbMeasureUnit.Text = selectedButton.Text;
			}
		}

		/// <summary>
		/// Copies typed unit text into Options.MeasureUnit unless the control is already handling a
		/// change.
		/// </summary>
		private void MeasureUnitCbxTextChanged(object sender, EventArgs e) {
			if(m_inHanlingEvent)
				 return;

			try {
				this.m_inHanlingEvent	= true;
				Options.MeasureUnit		= m_cbMeasureUnit.Text;
			} finally {
				m_inHanlingEvent = false;
			}
		}

		/// <summary>
		/// A null selection, or a Tag that is not a Measure, stores a null measure and disables the
		/// unit combo. After the flag is cleared, the text handler is called directly so the unit
		/// text left by LoadUnit is written to the options.
		/// </summary>
		private void MeasureComboItemChanged(object sender, EventArgs e) {
			if(m_inHanlingEvent)
				 return;

			try {
				this.m_inHanlingEvent	= true;

				UiRibbonChunkItem unitItem	= m_cbMeasure.SelectedItem;
				MeasureUnitConfig.Measure measure = unitItem != null ? unitItem.Tag as MeasureUnitConfig.Measure : null;
				this.Options.Measure       	= measure;
				LoadUnit();
				this.UpdateUnitCbx();
			} finally {
				m_inHanlingEvent = false;
				MeasureUnitCbxTextChanged(null,null);
			}
		}

		/// <summary>
		/// This overrides the Enabled value set in the constructor: the unit combo is enabled only
		/// for a measure whose Type is Sloping, whatever the config reports.
		/// </summary>
		private void UpdateUnitCbx() {
			m_cbMeasureUnit.Enabled = Options.Measure != null && Options.Measure.Type == QuadriMeasure.Sloping;
		}

		#region Options

		public new FieldCodeToolOptions Options { 
			get {
				return (FieldCodeToolOptions)base.Options; 
			} 
		}

		/// <summary>
		/// Matches by comparing each item's Tag with Options.Measure, and clears the selection when
		/// no measure is set or none matches.
		/// </summary>
		private void SelectMeasure() {
			if (Options.Measure != null) {
				foreach (var chunkItem in m_cbMeasure.RibbonChunkItems) {
					if (chunkItem.Tag as MeasureUnitConfig.Measure == Options.Measure) {
						m_cbMeasure.SelectedItem = chunkItem;
						return;
					}
				}
			}
			m_cbMeasure.SelectedItem = null;
		}

		/// <summary>
		/// The flag stays set while the combos are filled, so selecting the measure does not run
		/// MeasureComboItemChanged and overwrite the options.
		/// </summary>
		public override void OnToolActivated() {
			m_inHanlingEvent = true;
			LoadMeasure();
			SelectMeasure();
			LoadUnit();
			UpdateUnitCbx();
			m_inHanlingEvent = false;
			base.OnToolActivated();
		}

		/// <summary>
		/// Pushes the options back into the combos, but only when the change did not come from this
		/// control's own handlers.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e) {
			if(m_inHanlingEvent) {
				return;
			}
			m_inHanlingEvent 		= true;
			SelectMeasure();
			LoadUnit();
			UpdateUnitCbx();
			m_inHanlingEvent 		= false;
			base.Options_Changed(sender, e);
		}

		#endregion
	}
}
