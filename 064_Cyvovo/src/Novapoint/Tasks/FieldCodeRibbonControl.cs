/*
 * Ribbon chunk with two editable combos for a field code and its description, bound both ways to
 * FieldCodeToolOptions. Typing writes Code or CodeDescription straight into the options, and
 * Options_Changed copies both values back into the combos. The control has no lists and no guard
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Tasks {
	public class FieldCodeRibbonControl : RibbonToolOptionsControl {
		readonly UiRibbonComboBox m_NameCombobox;
		readonly UiRibbonComboBox m_FieldCodeDescriptionCbx;

		public FieldCodeRibbonControl() {
			this.RibbonChunkItem = new UiRibbonChunk(ConfigurationResources.FieldCodeRibbonControl_Code_Chunk_Text) {
				LayoutDirection = UiLayoutDirection.Horizontal,
				ItemJustification = UiItemJustification.Start,
				ItemSpacing = 4,
				Visible = true,
			};

			var layoutLabels = new UiStripLayout() {
				ItemSpacing = 8,
				LayoutDirection = UiLayoutDirection.Vertical,
				ItemJustification = UiItemJustification.Start,
                Padding = new Padding(8,8,0,0),
			};

            var codeLbl = new UiRibbonLabel(ConfigurationResources.FieldCodeRibbonControl_CodeLabel) {
				Padding = new Padding(0,2,0,0),
			};

			var codeDescriptionLbl = new UiRibbonLabel(ConfigurationResources.FieldCodeRibbonControl_CodeDescriptionLabel) {
				Padding = new Padding(0,2,0,0),
			};

            layoutLabels.RibbonChunkItems.Add(codeLbl);
            layoutLabels.RibbonChunkItems.Add(codeDescriptionLbl);

            this.RibbonChunkItem.RibbonChunkItems.Add(layoutLabels);

			var layoutCombo = new UiStripLayout() {
				ItemSpacing = 6,
				LayoutDirection = UiLayoutDirection.Vertical,
				ItemJustification = UiItemJustification.Start,
				Padding = new Padding(8,8,0,0),
			};

			var cbName = new UiRibbonComboBox(Guid.NewGuid().ToString()) {
				Editable = true,
				Enabled = true,
				DisplaySize = new Size(180,18),
				DropDownSize = new Size(180, 18),
			};
			m_NameCombobox = cbName;
			m_NameCombobox.TextChanged += NameComboTextChanged;

			var cbCodeDescription = new UiRibbonComboBox(Guid.NewGuid().ToString()) {
				Editable = true,
				Enabled = true,
				DisplaySize = new Size(180, 18),
				DropDownSize = new Size(180, 18),
			};
			m_FieldCodeDescriptionCbx = cbCodeDescription;
			m_FieldCodeDescriptionCbx.TextChanged += FieldCodeDescriptionCbxTextChanged;

			layoutCombo.RibbonChunkItems.Add(m_NameCombobox);
			layoutCombo.RibbonChunkItems.Add(m_FieldCodeDescriptionCbx);
            this.RibbonChunkItem.RibbonChunkItems.Add(layoutCombo);

		}

		/// <summary>
		/// Both overrides are empty and do not call the base class, so any base activation or
		/// deactivation behavior is skipped for this control.
		/// </summary>
		public override void OnToolActivated() {
		}

		public override void OnToolDeactivated() {
		}

		/// <summary>
		/// The Options property casts base.Options to this same type, so the two must stay in step
		/// or the cast throws InvalidCastException.
		/// </summary>
		public override Type ToolOptionsType {
			get {
				return typeof(FieldCodeToolOptions);
			}
		}

		#region Options

		public new FieldCodeToolOptions Options { 
			get {
				return (FieldCodeToolOptions)base.Options; 
			} 
		}

		/// <summary>
		/// The base handler runs first, and then both option values are copied into the combo
		/// texts.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e) {
			base.Options_Changed(sender, e);
			this.m_NameCombobox.Text = Options.Code;
			this.m_FieldCodeDescriptionCbx.Text = Options.CodeDescription;
		}

		/// <summary>
		/// Each text change writes straight to Options.Code, with no check for where the change
		/// came from.
		/// </summary>
		private void NameComboTextChanged(object sender, EventArgs e) {
			Options.Code = m_NameCombobox.Text;
		}

		/// <summary>
		/// Each text change writes straight to Options.CodeDescription in the same way.
		/// </summary>
		private void FieldCodeDescriptionCbxTextChanged(object sender, EventArgs e) {
			Options.CodeDescription = m_FieldCodeDescriptionCbx.Text;
		}

		#endregion
	}
}
