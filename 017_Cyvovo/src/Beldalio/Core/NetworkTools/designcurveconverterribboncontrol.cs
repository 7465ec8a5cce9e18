/*
 * Builds a ribbon panel for a design curve converter tool, with a settings button that opens a
 * dialog over the tool options and a drop-down of conversion distances in meters. Activation fills
 * the drop-down from a sorted distance-to-GUID map and deactivation empties it, so each activation
 * starts with a fresh set of buttons. Selecting a button writes ConversionMethod and
 * ConversionDistance to the options. UpdateUI works the other way, selecting the button whose
 * distance equals the options' ConversionDistance. The m_Updating flag makes change handlers
 * return early while one of them is already writing options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;

using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;

using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
  public class DesignCurveConverterRibbonControl : RibbonToolOptionsControl 
  {
    /// <summary>
    /// Set while a change handler writes to Options, so handler events raised meanwhile return at
    /// once instead of writing again.
    /// </summary>
    private bool m_Updating;
    /// <summary>
    /// Key in the distance map that stands for automatic conversion; keys are compared against it
    /// with a tolerance of 1e-12 rather than exact equality.
    /// </summary>
    const double ConversionDistanceAutomatic = 0d;

    private UiRibbonComboBox m_ConversionDistanceComboBox;
    private UiRibbonCheckbox m_IncludeElevationCheckBox;


    private UiRibbonLabel m_PointDistanceLabel;

    /// <summary>
    /// Maps each offered distance in meters to the GUID used as its gallery button ID; because it
    /// is sorted, buttons are added in ascending order with automatic (0) first. It is rebuilt with
    /// new GUIDs on each activation.
    /// </summary>
    private SortedDictionary<double, string> m_ConversionDistances;

    #region Constructor/Destructor

    public DesignCurveConverterRibbonControl()
    {
      // add settings
      RibbonChunkItem = new UiRibbonChunk("");

      UiStripLayout hSettingsStrip = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Horizontal,
        ItemSpacing = 10,
        ItemJustification = UiItemJustification.Center
      };
      // Replaces the empty chunk set just above, so the horizontal strip becomes the panel's root,
      // holding the settings button and the vertical label-over-combo strip.
      RibbonChunkItem = hSettingsStrip;

      var settingsButton = new UiRibbonButton(RibbonResources.NetworkMethod_SettingsButton)
      {
        Image = ConfigurationResources.Settings_32,
        TextContentRelation = UiTextContentRelation.TextBelowImage,
        Enabled = true,
        SuperToolTip = new SuperToolTip(RibbonResources.NetworkMethod_SettingsButtonTooltip, RibbonResources.CreateNetwork_SettingsButtonTooltip),
      };
      settingsButton.Clicked += OnSettingsClicked;
      
      var vFormatStrip = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        ItemSpacing = 2,
        ItemJustification = UiItemJustification.Center
      };

      var vSettingsStrip = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Horizontal,
        ItemSpacing = 10,
        ItemJustification = UiItemJustification.Center
      };

      m_PointDistanceLabel = new UiRibbonLabel(RibbonResources.DesignCurveConverter_ConversionMethodLabel)
      {
        SuperToolTip = new SuperToolTip(RibbonResources.DesignCurveConverter_ConversionMethodTooltip, RibbonResources.DesignCurveConverter_ConversionMethodTooltipDescription)
      };
      vSettingsStrip.RibbonChunkItems.Add(m_PointDistanceLabel);

      var vComboBoxStrip = new UiStripLayout
      {
        LayoutDirection = UiLayoutDirection.Horizontal,
        ItemSpacing = 10,
        ItemJustification = UiItemJustification.Center
      };

      // The combo's ID is a fresh GUID; its items are added later by
      // InitializePointDistanceComboBox, not here.
      m_ConversionDistanceComboBox = new UiRibbonComboBox(Guid.NewGuid().ToString())
      {
        LayoutDirection = UiLayoutDirection.Vertical,
        DisplaySize = new Size(120, 17),
        DropDownSize = new Size(120, 200),        
        Editable = false,
        SuperToolTip = new SuperToolTip(RibbonResources.DesignCurveConverter_ConversionMethodTooltip, RibbonResources.DesignCurveConverter_ConversionMethodTooltipDescription),
      };
      vComboBoxStrip.RibbonChunkItems.Add(m_ConversionDistanceComboBox);
      
      // include vertical
      var vIncludeVerticalStrip = new UiStripLayout()
      {
        LayoutDirection = UiLayoutDirection.Horizontal,
        ItemSpacing = 10,
        ItemJustification = UiItemJustification.Center
      };

      m_IncludeElevationCheckBox = new UiRibbonCheckbox(RibbonResources.DesignCurveConverter_IncludeVerticalLabel)
      {
        SuperToolTip = new SuperToolTip(RibbonResources.DesignCurveConverter_IncludeVerticalTooltip, RibbonResources.DesignCurveConverter_IncludeVerticalTooltipDescription),
        Enabled = true
      };

      vIncludeVerticalStrip.RibbonChunkItems.Add(m_IncludeElevationCheckBox);

      m_IncludeElevationCheckBox.Changed += m_IncludeVerticalCheckBox_Changed;
      m_ConversionDistanceComboBox.SelectedItemChanged += m_ConversionDistanceComboBox_SelectedItemChanged;

      vFormatStrip.RibbonChunkItems.Add(vSettingsStrip);
      vFormatStrip.RibbonChunkItems.Add(vComboBoxStrip);

      hSettingsStrip.RibbonChunkItems.Add(settingsButton);
      hSettingsStrip.RibbonChunkItems.Add(vFormatStrip);
    }

    /// <summary>
    /// Initializes the tool options specific to this format.
    /// </summary>
    public override void OnToolActivated()
    {
      // Population must come before UpdateUI, which looks up button IDs in m_ConversionDistances.
      PopulateUI();

      //Remove previously selected values from the combobox.
      m_ConversionDistanceComboBox.SelectedItem = null;

      UpdateUI();
    }

    public override void OnToolDeactivated()
    {
      // Removing the buttons here keeps the next activation, which adds a new set, from
      // duplicating them.
      m_ConversionDistanceComboBox.RibbonChunkItems.Clear();
    }

    private void PopulateUI()
    {
      InitializePointDistanceComboBox();
    }
    
    private void InitializePointDistanceComboBox()
    {
      // create guids for all conversion distances in meters (0 means automatic)
      m_ConversionDistances = new SortedDictionary<double, string>
      {
        {ConversionDistanceAutomatic, Guid.NewGuid().ToString()},
        {1, Guid.NewGuid().ToString()},
        {2, Guid.NewGuid().ToString()},
        {2.5, Guid.NewGuid().ToString()},
        {5, Guid.NewGuid().ToString()},
        {10, Guid.NewGuid().ToString()},
        {20, Guid.NewGuid().ToString()},
        {25, Guid.NewGuid().ToString()},
        {50, Guid.NewGuid().ToString()},
        {100, Guid.NewGuid().ToString()}
      };

      foreach (var kvp in m_ConversionDistances)
      {
        // Label example: key 2.5 gives the distance text followed by " - 2.5m", while key 0 gives
        // the automatic text instead.
        var selectGalleryButton = new UiRibbonGalleryButton((System.Math.Abs(kvp.Key - ConversionDistanceAutomatic) > 1e-12 ? RibbonResources.ConversionMethodDistance + " - " + kvp.Key + "m" : RibbonResources.ConversionMethodAutomatic), kvp.Value);
        m_ConversionDistanceComboBox.RibbonChunkItems.Add(selectGalleryButton);
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the options type for this Ribbon control.
    /// </summary>
    /// <value>The options type.</value>
    public override Type ToolOptionsType { get { return typeof(DesignCurveConverterToolOptions); } }

    /// <summary>
    /// Gets the options for this ribbon control.
    /// </summary>
    /// <value>The options.</value>
    public new DesignCurveConverterToolOptions Options
    {
      get { return (DesignCurveConverterToolOptions)base.Options; }
      set
      {
        base.Options = value;
      }
    }

    #endregion
    protected override void OnOptionsSet(ToolOptions options)
    {
      base.OnOptionsSet(options);
      UpdateUI();
    }
    #region Private Implementation

    private void OnSettingsClicked(object sender, EventArgs e)
    {
      // newOptions is the same object as Options, not a copy, so edits made in the dialog act on
      // the live options.
      DesignCurveConverterToolOptions newOptions = Options;
      newOptions.UpdateToSubOptions();

      var settingsEditor = new DesignCurveConverterSettingsEditor(newOptions);
      var settingsDialogResult = DialogResult.Retry;
      settingsDialogResult = settingsEditor.ShowDialog();
      // Any result other than OK or Cancel is treated as rejected input: an error is written to
      // the user log and the dialog is shown again until the user accepts or cancels.
      while (settingsDialogResult != DialogResult.OK && settingsDialogResult != DialogResult.Cancel)
      {
        UserLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error("One or more setting values are out of limits and were not accepted.");
        settingsDialogResult = settingsEditor.ShowDialog();
      }
      if (settingsDialogResult == DialogResult.OK)
      {
        // Only on OK are the sub-option values copied back and the options reassigned through the
        // setter.
        newOptions.UpdateFromSubOptions();
        Options = newOptions;
      }
    }

    private void m_IncludeVerticalCheckBox_Changed(object sender, EventArgs e)
    {
      if (m_Updating)
      {
        return;
      }
      m_Updating = true;
      try
      {
        Options.IncludeElevation = m_IncludeElevationCheckBox.Checked;
      }
      finally
      {
        m_Updating = false;
      }
    }

    private void m_ConversionDistanceComboBox_SelectedItemChanged(object sender, EventArgs e)
    {
      if (m_Updating) return;

      // A null selection, such as the one set on activation, leaves the options unchanged.
      if (m_ConversionDistanceComboBox.SelectedItem == null) return;
      
      m_Updating = true;

      try
      {
        if (m_ConversionDistanceComboBox.SelectedItem == null) return;
        
        // Trace: choosing the "5m" button finds key 5, so the method becomes DistanceSpecified
        // with ConversionDistance 5. The automatic button (key 0) sets FromTriangleVertices and
        // leaves the distance as it was. An ID not in the map falls through to FromFeature.
        if (m_ConversionDistances.ContainsValue(m_ConversionDistanceComboBox.SelectedItem.ID))
        {
          var kvp = m_ConversionDistances.FirstOrDefault(guid => guid.Value == m_ConversionDistanceComboBox.SelectedItem.ID);
          if (System.Math.Abs(ConversionDistanceAutomatic - kvp.Key) > 1e-12)
          {
            Options.ConversionMethod = DesignCurveConversionMethods.DistanceSpecified;
            Options.ConversionDistance = kvp.Key;
          }
          else
          {
            Options.ConversionMethod = DesignCurveConversionMethods.FromTriangleVertices;
          }
          return;
        }
        Options.ConversionMethod = DesignCurveConversionMethods.FromFeature;
      }
      finally
      {
        m_Updating = false;
      }
    }
    /// <summary>
    /// Reflects option changes made elsewhere back into the controls.
    /// </summary>
    protected override void Options_Changed(object sender, EventArgs e)
    {
      base.Options_Changed(sender, e);
      UpdateUI();
    }
    private void UpdateUI()
    {
      m_IncludeElevationCheckBox.Checked = Options.IncludeElevation;
      // The button is chosen from ConversionDistance alone, not from ConversionMethod, and the
      // loop stops at the first match. The lookup needs the map built by PopulateUI and a
      // ConversionDistance that is one of its keys.
      foreach (var rcg in m_ConversionDistanceComboBox.RibbonChunkItems)
        if (rcg.ID == m_ConversionDistances[Options.ConversionDistance])
        {
          m_ConversionDistanceComboBox.SelectedItem = rcg;
          return;
        }
    }
    #endregion

    #region Log

    private static ILog m_Log;

    /// <summary>
    /// Created on first access and cached in the static field; DeclaringType here is this class.
    /// </summary>
    private static ILog Log
    {
      get { return m_Log ?? (m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)); }
    }

    private static IUserLog m_UserLog;

    /// <summary>
    /// Same lazy caching as Log, using the application's user logger.
    /// </summary>
    private static IUserLog UserLog
    {
      get
      {
        return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
      }
    }

    #endregion
  }

}
