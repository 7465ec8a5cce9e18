/*
 * Builds a ribbon panel with a label, an editable combo box and an "Enable" checkbox, and keeps
 * the combo box text in step with RoadToolOptions.ToolTutorial. When the user edits the text,
 * ToolTutorialTextChanged writes it into the options. When the options change, Options_Changed
 * calls UpdateUI, which writes the option back into the combo box. The shared m_Updating flag
 * stops each direction from re-triggering the other. Activation sets the checkbox on and enables
 * the combo box; deactivation always empties the list and clears the selection.
 */
using System;
using System.Drawing;

using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Actions;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
  public class ToolTutorialToolOptionsRibbonControl : RibbonToolOptionsControl
  {
    #region constructors

    public ToolTutorialToolOptionsRibbonControl()
    {
      RibbonChunkItem = new UiRibbonChunk("");
      var rootLayout = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        ItemSpacing = 2,
        ItemJustification = UiItemJustification.Near
      };
      // The vertical root layout replaces the empty chunk as the control's ribbon item; the inner
      // layout added to it holds the label, combo box and checkbox in that order.
      RibbonChunkItem = rootLayout;

      var layout = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        ItemSpacing = 6,
        ItemJustification = UiItemJustification.Near
      };
      var label = new UiRibbonLabel("Tool Tutorial:")
      {
        TextSpace = 40,
        SuperToolTip = new SuperToolTip("Tool Tutorial", "Tool Tutorial Description")
      };

      m_ToolTutorialComboBox = new UiRibbonComboBox(Guid.NewGuid().ToString())
      {
        Editable = true,
        DisplaySize = new Size(100, 17),
        DropDownSize = new Size(200, 17),
        LayoutDirection = UiLayoutDirection.Vertical
      };

      m_EnableCheckBox = new UiRibbonCheckbox("Enable");
      m_EnableCheckBox.Changed += EnableCheckBox_Changed;

      layout.RibbonChunkItems.Add(label);
      layout.RibbonChunkItems.Add(m_ToolTutorialComboBox);
      layout.RibbonChunkItems.Add(m_EnableCheckBox);
      rootLayout.RibbonChunkItems.Add(layout);

      m_ToolTutorialComboBox.TextChanged += ToolTutorialTextChanged;
    }
    #endregion

    #region events

    /// <summary>
    /// PopulateUI runs first, so any clearing of the list happens before the checkbox is set and
    /// the combo box's enabled state is copied from it.
    /// </summary>
    public override void OnToolActivated()
    {
      PopulateUI();

      m_EnableCheckBox.Checked = true;
      m_ToolTutorialComboBox.Enabled = m_EnableCheckBox.Checked;
    }

    public override void OnToolDeactivated()
    {
      // Unlike PopulateUI, this clears the entries and selection whatever
      // RoadDesignStandardsReadFromFile says.
      m_ToolTutorialComboBox.RibbonChunkItems.Clear();
      m_ToolTutorialComboBox.SelectedItem = null;
    }

    #region size methods

    private void PopulateUI()
    {
      // The list is emptied only when RoadDesignStandardsReadFromFile is false; otherwise the
      // existing entries are kept.
      if (!Options.RoadDesignStandardsReadFromFile)
      {
        m_ToolTutorialComboBox.RibbonChunkItems.Clear();
        m_ToolTutorialComboBox.SelectedItem = null;
      }
    }
    #endregion

    #region Control methods

    #region tool tutorial

    private void ToolTutorialTextChanged(object sender, EventArgs eventArgs)
    {
      // Set while UpdateUI is pushing option text into the combo box, so the TextChanged that
      // causes is ignored and nothing is written back to the options.
      if (m_Updating)
        return;

      m_Updating = true;
      try
      {
        Options.ToolTutorial = m_ToolTutorialComboBox.Text;
      }
      finally
      {
        // Resetting in finally means a throwing setter cannot leave the flag stuck, which would
        // block every later edit and refresh.
        m_Updating = false;
      }
    }

    private void EnableCheckBox_Changed(object sender, EventArgs eventArgs)
    {
      // Not guarded by m_Updating: the combo box follows the checkbox, and the checkbox state is
      // always stored in ToolTutorialCheck.
      m_ToolTutorialComboBox.Enabled = m_EnableCheckBox.Checked;
      Options.ToolTutorialCheck = m_EnableCheckBox.Checked;
    }

    #endregion

    #endregion
    #endregion

    #region properties
    public override Type ToolOptionsType
    {
      get
      {
        return typeof(RoadToolOptions);
      }
    }

    public RoadToolOptions Options
    {
      // A reference cast, so a base Options of another type throws InvalidCastException, while
      // null passes through as null.
      get { return (RoadToolOptions)base.Options; }
      set { base.Options = value; }
    }

    protected override void OnOptionsSet(ToolOptions options)
    {
      base.OnOptionsSet(options);
    }

    protected override void Options_Changed(object sender, EventArgs e)
    {
      base.Options_Changed(sender, e);
      UpdateUI();
    }

    private void UpdateUI()
    {
      if (m_Updating)
        return;

      // With no options attached the combo box keeps its current text.
      if (Options != null)
      {
        m_Updating = true;
        try
        {
          m_ToolTutorialComboBox.Text = Options.ToolTutorial;
        }
        finally
        {
          m_Updating = false;
        }
      }
    }

    #region log4net

    private static log4net.ILog Log
    {
      // Created on first use and cached in the static field; GetCurrentMethod inside the getter
      // yields this class as the declaring type.
      get { return m_Log ?? (m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType)); }
    }

    #endregion

    #region user log

    private static IUserLog UserLog
    {
      get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType)); }
    }

    #endregion
    #endregion

    #region fields
    private UiRibbonComboBox m_ToolTutorialComboBox;
    private UiRibbonCheckbox m_EnableCheckBox;
    /// <summary>
    /// True only while one direction of the text/option sync is running.
    /// </summary>
    private bool m_Updating = false;
    private static log4net.ILog m_Log;
    private static IUserLog m_UserLog;

    #endregion
  }
}
