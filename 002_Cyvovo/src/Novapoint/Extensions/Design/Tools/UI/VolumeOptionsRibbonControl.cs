/*
 * Shows checkboxes bound to the DoCreateVolumeFeature and DoCreateVolumeGeometry flags of
 * QuantityTakeoffBaseOptions. Each checkbox handler writes its flag into the options. When options
 * are assigned or changed, UpdateUI copies both flags back into the checkboxes. The geometry
 * checkbox is enabled only while DoCreateVolumeFeature is true. This rule is applied when the tool
 * is activated and again whenever the feature checkbox changes.
 */
using System;

using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Extensions.Design.Properties;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
  public class VolumeOptionsRibbonControl : RibbonToolOptionsControl
  {
    #region constructors

    public VolumeOptionsRibbonControl()
    {
      RibbonChunkItem = new UiRibbonChunk("");

      UiStripLayout layout = new UiStripLayout()
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        ItemSpacing = 5,
        ItemJustification = UiItemJustification.Near,
      };

      // The vertical strip layout replaces the empty chunk as the control's ribbon item, so only
      // items added to it are shown.
      RibbonChunkItem = layout;

      m_createFeatureCheckBox = new UiRibbonCheckbox(RibbonResources.VolumeOptionCreateFeature)
      {
        Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
        SuperToolTip = new SuperToolTip(
          RibbonResources.VolumeOptionCreateFeatureTooltip,
          RibbonResources.VolumeOptionCreateFeatureDescription)
      };
      m_createFeatureCheckBox.Changed += CreateFeatureCheckBox_Changed;

      m_createGeometryCheckBox = new UiRibbonCheckbox(RibbonResources.VolumeOptionCreateGeometry)
      {
        Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
        SuperToolTip = new SuperToolTip(
          RibbonResources.VolumeOptionCreateGeometryTooltip,
          RibbonResources.VolumeOptionCreateGeometryDescription)
      };
      m_createGeometryCheckBox.Changed += CreateGeometryCheckBox_Changed;

      layout.RibbonChunkItems.Add(m_createGeometryCheckBox);
    }

    #endregion

    #region events

    private void CreateFeatureCheckBox_Changed(object sender, ActionChangedEventArgs e)
    {
      // UpdateUI does not set m_Updating, so this guard only stops re-entry while a handler is
      // running. An example is setting the option, which raises Options_Changed, whose UpdateUI
      // then sets Checked again.
      if (m_Updating)
      {
        return;
      }

      m_Updating = true;
      try
      {
        Options.DoCreateVolumeFeature = m_createFeatureCheckBox.Checked;
        // Unchecking the feature sets DoCreateVolumeFeature to false and disables the geometry
        // checkbox; DoCreateVolumeGeometry itself keeps its previous value.
        m_createGeometryCheckBox.Enabled = Options.DoCreateVolumeFeature;
      }
      finally
      {
        m_Updating = false;
      }
    }

    private void CreateGeometryCheckBox_Changed(object sender, ActionChangedEventArgs e)
    {
      if (m_Updating)
      {
        return;
      }

      m_Updating = true;
      try
      {
        // Only the geometry flag is stored; the enabled states of both checkboxes are left as they
        // are.
        Options.DoCreateVolumeGeometry = m_createGeometryCheckBox.Checked;
      }
      finally
      {
        m_Updating = false;
      }
    }

    #endregion

    #region methods
    public override void OnToolActivated()
    {
      // The enabled states are set first from the current options, then UpdateUI copies both flags
      // into the Checked states.
      PopulateUI();
      UpdateUI();
    }

    public override void OnToolDeactivated()
    {

    }

    #region size methods

    private void PopulateUI()
    {
      EnableControls(true);
    }
    #endregion

    #region Control methods

    private void EnableControls(bool enableControls)
    {
      m_createFeatureCheckBox.Enabled = enableControls;
      // For example, with enableControls true and DoCreateVolumeFeature false, the feature
      // checkbox is enabled and the geometry checkbox is disabled.
      m_createGeometryCheckBox.Enabled = enableControls && Options.DoCreateVolumeFeature;
    }

    #endregion
    #endregion

    #region properties

    public override Type ToolOptionsType
    {
      get
      {
        return typeof(QuantityTakeoffBaseOptions);
      }
    }

    public QuantityTakeoffBaseOptions Options
    {
      get { return (QuantityTakeoffBaseOptions)base.Options; }
      set { base.Options = value; }
    }

    protected override void OnOptionsSet(ToolOptions options)
    {
      base.OnOptionsSet(options);
      // The checkboxes are refreshed as soon as an options object is attached; UpdateUI reads
      // Options without a null check, so this path expects options to be present.
      UpdateUI();
    }

    protected override void Options_Changed(object sender, EventArgs e)
    {
      base.Options_Changed(sender, e);
      UpdateUI();
    }

    private void UpdateUI()
    {
      // Only the Checked states are copied; the enabled states are recalculated in EnableControls
      // and the feature handler, not here.
      m_createFeatureCheckBox.Checked = this.Options.DoCreateVolumeFeature;
      m_createGeometryCheckBox.Checked = this.Options.DoCreateVolumeGeometry;
    }

    #region log4net

    private static log4net.ILog Log
    {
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

    private UiRibbonCheckbox m_createFeatureCheckBox;
    private UiRibbonCheckbox m_createGeometryCheckBox;
    /// <summary>
    /// True while a checkbox handler is writing into the options, so nested Changed events are
    /// ignored.
    /// </summary>
    private bool m_Updating = false;

    private static log4net.ILog m_Log;
    private static IUserLog m_UserLog;

    #endregion
  }
}
