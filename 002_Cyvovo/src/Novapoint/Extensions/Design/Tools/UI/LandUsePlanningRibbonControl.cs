/*
 * Shows land-use planning tool options in a ribbon: a read-only label for the standard, a combo
 * for picking the plan type, and a button that opens a settings dialog. Options reach the controls
 * through UpdateUI, which runs whenever options are set or changed. Choices flow back when the
 * user picks a combo item, which writes that item's text into Options.PlanType. The shared
 * m_Updating flag keeps these two directions from feeding each other, because while one side is
 * writing, the other returns at once. The combo's items are rebuilt only when the options supply a
 * different list object of possible plan types.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
  public class LandUsePlanningRibbonControl : RibbonToolOptionsControl
  {
    // Planning standard mode
    private readonly UiRibbonLabel m_StandardLabel = new UiRibbonLabel();

    // Plan type and variant
    private readonly UiRibbonComboBox m_PlanTypeCombo = new UiRibbonComboBox(System.Guid.NewGuid().ToString())
    {
      Editable = false,
      DisplaySize = new System.Drawing.Size(120, 20),
      DropDownSize = new System.Drawing.Size(120, 80)
    };

    // Settings
    UiRibbonButton m_SettingsButton;

    // State
    private bool m_Updating = false;
    /// <summary>
    /// The list the combo was last built from, compared by reference only. A list that is changed
    /// in place without being replaced does not trigger a rebuild. If the first list seen is also
    /// null, setup is skipped and the combo keeps its initial, empty state.
    /// </summary>
    private List<string> m_CurrentPossiblePlanTypes = null;
    /// <summary>
    /// Maps plan type text to its gallery button so UpdateUI can select the item that matches
    /// Options.PlanType.
    /// </summary>
    private readonly Dictionary<string, UiRibbonGalleryButton> m_PlanTypeToItemMap = new Dictionary<string, UiRibbonGalleryButton>();

    public LandUsePlanningRibbonControl()
    {
      // Builds the control tree first; the selection handler is attached afterwards.
      InitializeRibbonControlsLayout();
      InitializeEventHandlers();
    }

    public override void OnToolActivated()
    {
    }

    public override void OnToolDeactivated()
    {
    }

    private void PlanTypeComboOnSelectedItemChanged(object sender, System.EventArgs eventArgs)
    {
      // UpdateUI sets the flag while it assigns SelectedItem, so a programmatic selection is not
      // written back into the options.
      if (m_Updating)
        return;
      // Raising the flag here makes any UpdateUI caused by the PlanType assignment return early,
      // which leaves the user's selection untouched.
      m_Updating = true;
      try
      {
        // Clearing the selection writes null as the plan type.
        Options.PlanType = m_PlanTypeCombo.SelectedItem?.Text;
      }
      finally
      {
        m_Updating = false;
      }
    }

    public override System.Type ToolOptionsType => typeof(LandUsePlanningToolOptions);

    public LandUsePlanningToolOptions Options
    {
      get => (LandUsePlanningToolOptions)base.Options;
      set => base.Options = value;
    }

    #region Event handling

    protected override void OnOptionsSet(ToolOptions options)
    {
      base.OnOptionsSet(options);
      UpdateUI();
    }

    protected override void Options_Changed(object sender, System.EventArgs e)
    {
      base.Options_Changed(sender, e);
      UpdateUI();
    }

    #endregion

    #region Ribbon controls updating

    private void UpdateUI()
    {
      // Returns when the change comes from the combo handler, so the UI is not rewritten in the
      // middle of a user selection.
      if (m_Updating)
        return;
      var options = this.Options;
      if (options != null)
      {
        m_Updating = true;
        try
        {
          m_StandardLabel.Text = options.Standard;
          if (!IsPlanTypeComboUpToDate(options.PossiblePlanTypes))
            SetupPlanTypeCombo(options.PossiblePlanTypes);
          // A null, blank or unknown plan type clears the selection. For example, PlanType "X"
          // with possible types ["A","B"] leaves nothing selected.
          if (!string.IsNullOrWhiteSpace(options.PlanType) &&
              m_PlanTypeToItemMap.TryGetValue(options.PlanType, out var galleryButton))
          {
            m_PlanTypeCombo.SelectedItem = galleryButton;
          }
          else
          {
            // First item might not be selected automatically
            m_PlanTypeCombo.SelectedItem = null;
          }
        }
        finally
        {
          m_Updating = false;
        }
      }
    }

    /// <summary>
    /// Identity check only: an equal but newly created list still counts as changed and causes a
    /// rebuild.
    /// </summary>
    private bool IsPlanTypeComboUpToDate(List<string> possiblePlanTypes) => ReferenceEquals(possiblePlanTypes, m_CurrentPossiblePlanTypes);

    private void SetupPlanTypeCombo(List<string> possiblePlanTypes)
    {
      m_PlanTypeCombo.BeginUpdate();
      try
      {
        // Both the lookup map and the visible items are cleared together so they stay in step.
        m_PlanTypeToItemMap.Clear();
        m_PlanTypeCombo.RibbonChunkItems.Clear();
        if (possiblePlanTypes != null)
        {
          foreach (var possiblePlanType in possiblePlanTypes)
          {
            // The first occurrence wins. For example, ["A","B","A"] produces two items, A and B.
            if (m_PlanTypeToItemMap.ContainsKey(possiblePlanType))
              // Duplicate possible plan type
              continue;
            var galleryButton = new UiRibbonGalleryButton(possiblePlanType, "PT:" + possiblePlanType)
            {
              Padding = new Padding(1),
              Margin = new Padding(1),
              Stretch = true
            };
            m_PlanTypeCombo.RibbonChunkItems.Add(galleryButton);
            m_PlanTypeToItemMap.Add(possiblePlanType, galleryButton);
          }
        }
        // Enabled only when there is a real choice. A single type is shown but disabled, and an
        // empty or null list also disables the combo.
        m_PlanTypeCombo.Enabled = possiblePlanTypes != null && possiblePlanTypes.Count > 1;
      }
      finally
      {
        m_PlanTypeCombo.EndUpdate();
      }
      // Recorded after EndUpdate, and only when the rebuild completes without throwing.
      m_CurrentPossiblePlanTypes = possiblePlanTypes;
    }

    #endregion

    #region Ribbon control initialisation

    private void InitializeRibbonControlsLayout()
    {
      var ribbonChunkItem = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal };
      base.RibbonChunkItem = ribbonChunkItem;
      var toolArea = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        ItemJustification = UiItemJustification.None,
        Margin = new Padding(4, 8, 0, 0)
      };
      ribbonChunkItem.RibbonChunkItems.Add(toolArea);
      var stdChunk = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal };
      stdChunk.RibbonChunkItems.Add(new UiRibbonLabel(RibbonResources.LandUsePlanningRibbonControl_StandardCaption) { TextSpace = 40, SuperToolTip = new SuperToolTip(RibbonResources.LandUsePlanningRibbonControl_StandardTooltip, RibbonResources.LandUsePlanningRibbonControl_StandardDescription) });
      stdChunk.RibbonChunkItems.Add(m_StandardLabel);
      m_StandardLabel.SuperToolTip = new SuperToolTip(RibbonResources.LandUsePlanningRibbonControl_StandardTooltip, RibbonResources.LandUsePlanningRibbonControl_StandardDescription);
      toolArea.RibbonChunkItems.Add(stdChunk);
      var planTypeChunk = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal };
      planTypeChunk.RibbonChunkItems.Add(new UiRibbonLabel(RibbonResources.LandUsePlanningRibbonControl_PlanTypeCaption) { TextSpace = 40, SuperToolTip = new SuperToolTip(RibbonResources.LandUsePlanningRibbonControl_PlanTypeTooltip, RibbonResources.LandUsePlanningRibbonControl_PlanTypeDescription) });
      planTypeChunk.RibbonChunkItems.Add(m_PlanTypeCombo);
      toolArea.RibbonChunkItems.Add(planTypeChunk);
      m_SettingsButton = new UiRibbonButton(RibbonResources.LandUsePlanningRibbonControl_SettingsCaption)
      {
          SvgImage = ConfigurationResources.Settings_svg,
          TextContentRelation = UiTextContentRelation.TextToRightOfImage,
          SuperToolTip = new SuperToolTip(RibbonResources.LandUsePlanningRibbonControl_SettingsCaption, RibbonResources.LandUsePlanningRibbonControl_SettingsCaptionDescription)
      };
      m_SettingsButton.Clicked += m_SettingsButton_Click;
      m_SettingsButton.Enabled = true;
      ribbonChunkItem.RibbonChunkItems.Add(m_SettingsButton);
    }

    private void InitializeEventHandlers()
    {
      m_PlanTypeCombo.SelectedItemChanged += PlanTypeComboOnSelectedItemChanged;
    }

    #endregion

    private void m_SettingsButton_Click(object sender, System.EventArgs e)
    {
      var options = this.Options;
      // Sub-options are prepared before the dialog edits them, and UpdateFromSubOptions copies
      // them back only when the dialog returns OK.
      options.UpdateToSubOptions();
      var formProjectDataEditor = new LandUsePlanSettingsEditor(options);
      var formDialogResult = formProjectDataEditor.ShowDialog();
      if (formDialogResult == DialogResult.OK)
      {
        options.UpdateFromSubOptions();
      }
    }
  }
}
