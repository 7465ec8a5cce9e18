/*
 * Ribbon control that lets the user open or retarget the two conversion files held by the active
 * tool's options: one for getting input and one for making the result. Each side has a toggle
 * button that opens the conversion editor, with a nested edit button and a "use current feature
 * catalogue" button. Options arrive through OnOptionsSet, and the Options setter moves the Changed
 * subscription so that every later change reruns UpdateUI, which sets enabled states and tooltips
 * from the file names. Clicks then ask the options for an editable file name. They either open the
 * editor or write the active model's feature catalogue into that file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using log4net;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
	public class ConversionFileRibbonControl : RibbonToolOptionsControl
	{
		#region Data Members

		#region Constants

		/// <summary>
		/// Developer log, for detailed diagnostic messages.
		/// </summary>
		private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// User-facing log; its messages come from localized resources.
		/// </summary>
		private static readonly ILog m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion Constants

		private ConversionFileToolOptions m_Options;
		private readonly UiRibbonButton m_ShowEditorButtonForMakingResult;
		private readonly UiRibbonButton m_ShowEditorButtonForGettingInput;

		private readonly UiRibbonButton m_EditButtonForMakingResult;
		private readonly UiRibbonButton m_EditButtonForGettingInputResult;

		private readonly UiRibbonButton m_UseCurrentFcForSourceButton;
		private readonly UiRibbonButton m_UseCurrentFcForDestButton;

		#endregion Data Members

		#region Constructors

		public ConversionFileRibbonControl()
		{
			m_ShowEditorButtonForMakingResult = new UiRibbonButton
			{
				ID = "ShowEditorButtonForMakingResult",
				Text = RibbonResources.ShowEditorMakeResultButtonText,
				Padding = new System.Windows.Forms.Padding(4, 6, 4, 6),
				Style = UiRibbonButton.ButtonStyle.ToggleButton
			};
			m_ShowEditorButtonForGettingInput = new UiRibbonButton
			{
				ID = "ShowEditorButtonForGettingInput",
				Text = RibbonResources.ShowEditorGetInputButtonText,
				Margin = new System.Windows.Forms.Padding(0, 1, 0, 0),
				Padding = new System.Windows.Forms.Padding(4, 6, 4, 6),
				Style = UiRibbonButton.ButtonStyle.ToggleButton
			};

			m_EditButtonForMakingResult = new UiRibbonButton()
			{
				ID = "EditRulesForMakingResultButton",
				Text = RibbonResources.EditConversionRulesButtonText,
				Tooltip = RibbonResources.ShowEditorMakeResultTooltipDescEnabled
			};
		   
			m_EditButtonForGettingInputResult = new UiRibbonButton()
			{
				ID = "EditRulesForGettingInputButton",
				Text = RibbonResources.EditConversionRulesButtonText,
				Tooltip = RibbonResources.ShowEditorGetInputTooltipDescEnabled
			};

			m_UseCurrentFcForSourceButton = new UiRibbonButton
			{
				ID = "UseCurrentFcForSrcButton",
				Text = RibbonResources.UseCurrentFcInConversionFileButtonText,
				SuperToolTip = new SuperToolTip(RibbonResources.UseCurrentFcInConversionFileButtonText,
					RibbonResources.UseCurrentFcInConversionFileToGetInputButtonTooltip)
			};
			m_UseCurrentFcForDestButton = new UiRibbonButton
			{
				ID = "UseCurrentFcForDestButton",
				Text = RibbonResources.UseCurrentFcInConversionFileButtonText,
				SuperToolTip = new SuperToolTip(RibbonResources.UseCurrentFcInConversionFileButtonText,
					RibbonResources.UseCurrentFcInConversionFileToMakeResultButtonTooltip)
			};

			// Each toggle button carries its own nested pair of buttons, so the source and
			// destination actions appear under the matching side.
			m_ShowEditorButtonForGettingInput.RibbonChunkItems.Add(m_UseCurrentFcForSourceButton);
			m_ShowEditorButtonForGettingInput.RibbonChunkItems.Add(m_EditButtonForGettingInputResult);
			m_ShowEditorButtonForMakingResult.RibbonChunkItems.Add(m_UseCurrentFcForDestButton);
			m_ShowEditorButtonForMakingResult.RibbonChunkItems.Add(m_EditButtonForMakingResult);

			// All four editor-related buttons share one handler, which tells the make-result side
			// from the input side by comparing the sender.
			m_ShowEditorButtonForMakingResult.Clicked += ShowEditorButtonClicked;
			m_ShowEditorButtonForGettingInput.Clicked += ShowEditorButtonClicked;
			m_EditButtonForMakingResult.Clicked += ShowEditorButtonClicked;
			m_EditButtonForGettingInputResult.Clicked += ShowEditorButtonClicked;
			
			m_UseCurrentFcForDestButton.Clicked += UseCurrentFcButtonClicked;
			m_UseCurrentFcForSourceButton.Clicked += UseCurrentFcButtonClicked;

			var layout = new UiStripLayout
			{
				Padding = new System.Windows.Forms.Padding(0),
				Margin = new System.Windows.Forms.Padding(0, 3, 0, 0),
				ItemJustification = UiItemJustification.Center,
				LayoutDirection = UiLayoutDirection.Vertical
			};
			layout.RibbonChunkItems.Add(m_ShowEditorButtonForMakingResult);
			layout.RibbonChunkItems.Add(m_ShowEditorButtonForGettingInput);
			RibbonChunkItem = layout;
		}

		#endregion Constructors

		/// <summary>
		/// Writes the active model's feature catalogue into the conversion file as its destination
		/// (make-result button) or its source (get-input button), then saves the file and logs to
		/// both logs. It stops quietly if there are no options, if no editable file name is
		/// returned, or if the active model is not a QuadriModel.
		/// </summary>
		private void UseCurrentFcButtonClicked(object sender, EventArgs e)
		{
			if (Options == null) return;
			// Any sender other than the destination button is treated as the source side.
			bool restricted = sender == m_UseCurrentFcForDestButton;

			string filename = restricted ? Options.GetEditableConversionFileToMakeResult() : Options.GetEditableConversionFileToGetInput();
			if (filename == null) return;

			if (!(ApplicationBase.DataManager.ActiveModel is QuadriModel activeModel)) return;

			FeatureCatalogueInfo featureCatalogueInfo = activeModel.Project.FeatureCatalogue;
			ConversionFileInfo conversionFileInfo = new ConversionFileInfo(filename);

			string catalogFormat = featureCatalogueInfo.Standard;
			// Temp hack for D-Studio cat format: FeatureCatalogue_pid_0001bdecc4576e429b920811144329b913b4_version_20170329_202438_61.xml
			if (string.Equals(catalogFormat, "QuadriDCM", StringComparison.OrdinalIgnoreCase)) catalogFormat = "QuadriModel";

			// Both branches set the same six fields for their side; the version string is the
			// catalogue's persistent ID, and compatibility is marked as following the active
			// feature catalogue.
			if (restricted)
			{
				conversionFileInfo.SetDynamicDestinationFeatureCatalogue(featureCatalogueInfo.Owner, featureCatalogueInfo.Producer);
				conversionFileInfo.DestinationFeatureCatalogPid = featureCatalogueInfo.PersistentId;
				conversionFileInfo.DestinationFormat = catalogFormat;
				conversionFileInfo.DestinationModelVersion = featureCatalogueInfo.Version;
				conversionFileInfo.DestinationVersion = featureCatalogueInfo.PersistentId.ToString();
				conversionFileInfo.DestinationCompatibility = ConversionFileInfo.CompatibilityEnum.ActiveFeatureCatalog;
			}
			else
			{
				conversionFileInfo.SetDynamicSourceFeatureCatalogue(featureCatalogueInfo.Owner, featureCatalogueInfo.Producer);
				conversionFileInfo.SourceFeatureCatalogPid = featureCatalogueInfo.PersistentId;
				conversionFileInfo.SourceFormat = catalogFormat;
				conversionFileInfo.SourceModelVersion = featureCatalogueInfo.Version;
				conversionFileInfo.SourceVersion = featureCatalogueInfo.PersistentId.ToString();
				conversionFileInfo.SourceCompatibility = ConversionFileInfo.CompatibilityEnum.ActiveFeatureCatalog;
			}
			// Save runs before logging, so both log entries describe a file already written.
			conversionFileInfo.SaveConversionFileInfo();

			m_Log.Info($"Conversion file '{conversionFileInfo.FullFilename}' modified with {(restricted ? "destination" : "source")} " +
			           $"feature catalog [owner/producer:{featureCatalogueInfo.Owner}/{featureCatalogueInfo.Producer}, PID:{featureCatalogueInfo.PersistentId} format:{catalogFormat}, version:{featureCatalogueInfo.Version}]");
			m_UserLog.Info(string.Format(Properties.Resources.ConversionFileRibbonControl_UseCurrentFc_ConversionRuleModifiedMessage,
				conversionFileInfo.Filename, restricted ? Properties.Resources.ConversionFileRibbonControl_Destination : Properties.Resources.ConversionFileRibbonControl_Source,
				featureCatalogueInfo.Name));
		}

		#region Properties

		/// <summary>
		/// Declares the options type this control expects from the tool.
		/// </summary>
		public override Type ToolOptionsType => typeof(ConversionFileToolOptions);

		public ConversionFileToolOptions Options
		{
			get => m_Options;
			private set
			{
				// Unsubscribing from the old options before subscribing to the new ones keeps one
				// Changed handler live at a time, so UpdateUI does not run twice and removed
				// options do not keep calling back.
				if (value == m_Options) return;
				if (m_Options != null) m_Options.Changed -= Options_Changed;
				if (value != null) value.Changed += Options_Changed;
				m_Options = value;
			}
		}

		#endregion Properties

		#region Methods

		public override void OnToolActivated()
		{
		}

		public override void OnToolDeactivated()
		{
		}

		protected override void OnOptionsSet(ToolOptions options)
		{
			// Tool options that do not implement IConversionFileContainer leave Options null,
			// which disables every button in UpdateUI.
			Options = (options as IConversionFileContainer)?.ConversionFileToolOptions;
			UpdateUI();
		}

		protected override void OnOptionsRemoved(ToolOptions options)
		{
			Options = null;
			UpdateUI();
		}
		
		protected override void Options_Changed(object sender, EventArgs e)
		{
			UpdateUI();
		}

		/// <summary>
		/// Runs the same steps for the input side and then the result side. A show-editor button is
		/// enabled when its file name is non-empty. Its nested edit button copies that state and
		/// tooltip. The "use current catalogue" button also needs the file to exist and not be
		/// read-only, because that action writes to it.
		/// </summary>
		private void UpdateUI()
		{
			var filename = Options?.ConversionFileToGetInput;
			m_ShowEditorButtonForGettingInput.Enabled = !string.IsNullOrEmpty(filename);

			var tooltipDesc = m_ShowEditorButtonForGettingInput.Enabled
				? RibbonResources.ShowEditorGetInputTooltipDescEnabled + Environment.NewLine +
				  string.Format(RibbonResources.ShowEditorConversionFile, Path.GetFileName(filename))
				: RibbonResources.ShowEditorGetInputTooltipDescDisabled;
			// A new SuperToolTip is built only when the description text changes, so repeated
			// updates with the same file keep the existing instance.
			if (m_ShowEditorButtonForGettingInput.SuperToolTip == null ||
			    m_ShowEditorButtonForGettingInput.SuperToolTip.Description != tooltipDesc)
			{
				m_ShowEditorButtonForGettingInput.SuperToolTip =
					new SuperToolTip(m_ShowEditorButtonForGettingInput.Text, tooltipDesc);
			}
			
			m_EditButtonForGettingInputResult.Enabled = m_ShowEditorButtonForGettingInput.Enabled;
			// The edit button shares the same tooltip object as its parent button, not a copy.
			m_EditButtonForGettingInputResult.SuperToolTip = m_ShowEditorButtonForGettingInput.SuperToolTip;

			m_UseCurrentFcForSourceButton.Enabled = filename != null && File.Exists(filename) && !File.GetAttributes(filename).HasFlag(FileAttributes.ReadOnly);
			

			// The filename variable is reused for the result side from here on.
			filename = Options?.ConversionFileToMakeResult;
			m_ShowEditorButtonForMakingResult.Enabled = !string.IsNullOrEmpty(filename);

			tooltipDesc = m_ShowEditorButtonForMakingResult.Enabled
				? RibbonResources.ShowEditorMakeResultTooltipDescEnabled + Environment.NewLine +
				  string.Format(RibbonResources.ShowEditorConversionFile, Path.GetFileName(filename))
				: RibbonResources.ShowEditorMakeResultTooltipDescDisabled;
			if (m_ShowEditorButtonForMakingResult.SuperToolTip == null ||
			    m_ShowEditorButtonForMakingResult.SuperToolTip.Description != tooltipDesc)
			{
				m_ShowEditorButtonForMakingResult.SuperToolTip = new SuperToolTip(m_ShowEditorButtonForMakingResult.Text, tooltipDesc);
			}

			m_EditButtonForMakingResult.Enabled = m_ShowEditorButtonForMakingResult.Enabled;
			m_EditButtonForMakingResult.SuperToolTip = m_ShowEditorButtonForMakingResult.SuperToolTip;

			m_UseCurrentFcForDestButton.Enabled = filename != null && File.Exists(filename) && !File.GetAttributes(filename).HasFlag(FileAttributes.ReadOnly);
		}

		/// <summary>
		/// Opens the conversion editor for the file of the side clicked. For the input side with a
		/// QuadriModel active, the editor also gets a feature set. That set comes from the active
		/// tool's calculation-basis query if the tool exposes one, or else from the project's
		/// complete feature set. In every other case the editor opens with only the file name.
		/// </summary>
		private void ShowEditorButtonClicked(object sender, EventArgs eventArgs)
		{
			if (Options == null) return;
			string filename = (sender == m_ShowEditorButtonForMakingResult || sender == m_EditButtonForMakingResult)
				? Options.GetEditableConversionFileToMakeResult()
				: Options.GetEditableConversionFileToGetInput();
			if (filename == null) return;
			ConversionFileEdit conversionFileEdit = new ConversionFileEdit();
			if (ApplicationBase.DataManager.ActiveModel is QuadriModel activeModel &&
			    (sender == m_EditButtonForGettingInputResult ||
			     sender == m_ShowEditorButtonForGettingInput))
			{
				QuadriFeatureSet completeFeatureSet;
				
				// we only have these options on tool magic wand, since they expose their CalcBasis
				if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool is CalcBasisAndProjectFileToolBase tool)
				{
					completeFeatureSet = tool.CalculationBasisHandler.CalcBasisQueryTool.Options.RunCurrentQuery(true);
				}
				else
				{
					completeFeatureSet = activeModel.Project.GetCompleteFeatureSet();
				}

				conversionFileEdit.ShowEditorDialog(filename, activeModel, completeFeatureSet);
			}
			else
			{
				conversionFileEdit.ShowEditorDialog(filename);
			}
		}

		#endregion Methods
	}
}
