/*
 * Ribbon chunk with a label and one combo showing the classification standard from
 * FieldCodeSetToolOptions. Text typed into the combo goes to Options.Standard, and Options_Changed
 * writes Standard back into the combo. Both the label and the combo carry the same tooltip.
 */
using System;
using System.Windows.Forms;
using log4net;

using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;


namespace Cyvovo.Novapoint.Tasks {

	public class FieldCodeStandardRibbonControl : RibbonToolOptionsControl {

		private readonly UiRibbonComboBox  m_StandardCombobox;
		
		private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Options casts base.Options to the type reported here, so changing one without the other
		/// makes the cast throw InvalidCastException.
		/// </summary>
		public override Type ToolOptionsType {
			get {
				return typeof(FieldCodeSetToolOptions);
			}
		}

		public new FieldCodeSetToolOptions Options {
			get {
				return (FieldCodeSetToolOptions)base.Options;
			}
		}

		public FieldCodeStandardRibbonControl() {
			this.RibbonChunkItem = new UiRibbonChunk(ConfigurationResources.FieldCodeStandardRibbonControl_ChunkText) {
				LayoutDirection = UiLayoutDirection.Horizontal,
				ItemSpacing = 4,
				Visible = true,
			};

			var lblButton = new UiRibbonLabel(ConfigurationResources.FieldCodeStandardRibbonControl_ButtonText) {
				Padding = new System.Windows.Forms.Padding(1, 0, 1, 3),
				SuperToolTip = new SuperToolTip(ConfigurationResources.ClassificationStandard_TooltipTitle, ConfigurationResources.ClassificationStandard_TooltipDesc)
			};

			// The combo is created disabled and nothing in this class enables it, so here it only
			// shows the standard held in the options.
			var cbStandard = new UiRibbonComboBox(System.Guid.NewGuid().ToString()) {
				Editable = true,
				Enabled = false,
				DisplaySize = new System.Drawing.Size(180, 18),
				DropDownSize = new System.Drawing.Size(180, 18),
				SuperToolTip = new SuperToolTip(ConfigurationResources.ClassificationStandard_TooltipTitle, ConfigurationResources.ClassificationStandard_TooltipDesc  ),
			};
			m_StandardCombobox = cbStandard;
			m_StandardCombobox.TextChanged += StandardComboTextChanged;


			this.RibbonChunkItem.RibbonChunkItems.Add(lblButton);
			this.RibbonChunkItem.RibbonChunkItems.Add(m_StandardCombobox);

		}

		/// <summary>
		/// On every text change, the combo's current text is copied into Options.Standard.
		/// </summary>
		private void StandardComboTextChanged(object sender, EventArgs e) {
			this.Options.Standard = m_StandardCombobox.Text;
		}

		/// <summary>
		/// The base handler runs before Standard is mirrored into the combo text.
		/// </summary>
		protected override void Options_Changed(object sender, EventArgs e) {
			base.Options_Changed(sender, e);
			m_StandardCombobox.Text = this.Options.Standard;
		}


	}
}
