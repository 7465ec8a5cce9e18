/*
 * Lets the user pick a volume definition file from a grouped, searchable ribbon combo and keeps
 * that choice in VolumeToolOptions. DefinitionFileElement holds one file's path and descriptions,
 * its group name translated from the tool type, an integer tag taken from the file ID, and a
 * selected flag. On activation, and on every options change, the combo items are rebuilt from
 * Options.DefinitionFileList and the selection is then restored. Choosing an item writes the
 * matching file name and group back into the options. Deactivation empties the combo, so it is
 * filled only while the tool is active or after an options change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.Actions;
using System.Drawing;
using Cyvovo.Beldalio.Extensions.Design.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
  public partial class DefinitionFileElement
  {
    private readonly string m_FileName;
    private readonly string m_ShortDescription;
    private readonly string m_LongDescription;
    private readonly VolumeDefinitionFileUtil.VolumeDefinitionFileType m_FileOrigin;
    private readonly string m_GroupName;
    private readonly int m_Tag;
    private bool m_IsSelected;

    public DefinitionFileElement(VolumeDefinitionFileUtil.VolumeDefinitionFileInfo fileInfo, string toolType, bool isSelected)
    {
      m_FileName = fileInfo.FilePath;
      m_ShortDescription = fileInfo.ShortDescription;
      m_LongDescription = fileInfo.LongDescription;
      m_FileOrigin = fileInfo.FileType;
      // The group name is stored already translated, and it is the text later compared against
      // combo group texts.
      m_GroupName = VolumeTool.TranslatedGroupName(toolType);
      // The file ID converted to int; together with the group name it lets a combo item be matched
      // back to its element.
      m_Tag = Convert.ToInt32(fileInfo.FileID);
      m_IsSelected = isSelected;
    }

    public string FileName => m_FileName;
    public string ShortDescription => m_ShortDescription;
    public string LongDescription => m_LongDescription;
    public VolumeDefinitionFileUtil.VolumeDefinitionFileType FileOrigin => m_FileOrigin;
    public int Tag => m_Tag;
    public string GroupName => m_GroupName;

    public bool IsSelected
    {
      get => m_IsSelected;
      set => m_IsSelected = value;
    }

    #region logging
    private static log4net.ILog m_Log;
    private static log4net.ILog Log
    {
      get
      {
        // Created lazily on first access; the reflected declaring type of the getter gives the
        // logger its category.
        return m_Log ?? (m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
      }
    }

    private static IUserLog m_UserLog;
    private static Cyvovo.Core.Log.IUserLog UserLog
    {
      get
      {
        return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
      }
    }
    #endregion

  }

  public class VolumeDefinitionRibbonControl : RibbonToolOptionsControl
  {
    private UiRibbonSearchableCombo m_DFCombo;
    private List<DefinitionFileElement> m_DFElements;
    private bool m_Updating = false;
    private readonly Dictionary<string, UiRibbonGalleryButton> m_PlanTypeToItemMap = new Dictionary<string, UiRibbonGalleryButton>();

    public VolumeDefinitionRibbonControl()
    {
      this.RibbonChunkItem = new UiRibbonChunk("");
      var mainStripLayout = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 2, ItemJustification = UiItemJustification.None };
      this.RibbonChunkItem = mainStripLayout;
      var toolStripLayout = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical, ItemSpacing = 2, ItemJustification = UiItemJustification.None };
      toolStripLayout.RibbonChunkItems.Add(new UiRibbonLabel(RibbonResources.VolumeDefinitionFile + ":") { TextSpace = 40 , SuperToolTip = new SuperToolTip(RibbonResources.VolumeDefinitionFileTooltip, RibbonResources.VolumeDefinitionFileDescription) });
      // Grouping is turned on so the items appear under the ComboItemGroup given to each one in
      // GetVDFs.
      toolStripLayout.RibbonChunkItems.Add(m_DFCombo = new UiRibbonSearchableCombo(System.Guid.NewGuid().ToString()) { DisplaySize = new Size(220, 20), UseGrouping = true, Padding = Padding.Empty });
      mainStripLayout.RibbonChunkItems.Add(toolStripLayout);
      m_DFCombo.SelectedItemChanged += VDFComboOnSelectedItemChanged;
    }

    public override void OnToolActivated()
    {
      PopulateUI();
      UpdateUI();
    }

    public override void OnToolDeactivated()
    {
      // Items and selection are dropped on deactivation; the next activation repopulates them
      // through PopulateUI.
      m_DFCombo.RibbonChunkItems.Clear();
      m_DFCombo.SelectedItem = null;
    }

    private void PopulateUI()
    {
      InitVDFComboBox();
    }

    private void InitVDFComboBox()
    {
      // Creates a new list of definition files for the selected volume type.
      m_DFElements = new List<DefinitionFileElement>();
      GetVDFs();
    }

    private void GetVDFs()
    {
      // must clear items first, otherwise they accumulate in tool box
      m_DFCombo.DropDownItems.Clear();
      // When the options hold no list, the combo is left empty.
      if (Options.DefinitionFileList != null)
      {
        // Find selected file
        Cyvovo.Core.UI.UiRibbonSearchableCombo.DefaultComboItem defaultComboItem = null;
        foreach (var fileElement in Options.DefinitionFileList)
        {
          // A fresh group object with order 0 is made for every item, so items are grouped only by
          // the GroupName text.
          Cyvovo.Core.UI.UiRibbonSearchableCombo.ComboItemGroup group = new Cyvovo.Core.UI.UiRibbonSearchableCombo.ComboItemGroup(fileElement.GroupName, 0);

          var comboItem = new Cyvovo.Core.UI.UiRibbonSearchableCombo.DefaultComboItem(fileElement.DisplayedText, fileElement.Tag, group, null, fileElement.LongDescription);
          m_DFCombo.DropDownItems.Add(comboItem);

          // Both file name and group must match, so the same file listed under two groups selects
          // the right entry. If several entries match, the last one wins.
          if (Options.DefinitionFile == fileElement.FileName && Options.DefinitionGroup == fileElement.GroupName)
            defaultComboItem = comboItem;

        }
        // When nothing matches, no selection is made here.
        if (defaultComboItem != null)
          m_DFCombo.SelectedItem = defaultComboItem;
      }
    }

    private void VDFComboOnSelectedItemChanged(object sender, System.EventArgs eventArgs)
    {
      m_Updating = true;
      try
      {
        if (m_DFCombo.SelectedItem != null)
        {
          // The group text and the tag are used together to find the element that belongs to the
          // chosen item.
          string internalGroupName = m_DFCombo.SelectedItem.Group.GroupText;
          int selectedIndex = (int)m_DFCombo.SelectedItem.Tag;
          foreach (DefinitionFileElement vdf in Options.DefinitionFileList)
          {
            if (vdf.Tag == selectedIndex && vdf.GroupName == internalGroupName)
            {
              // Every matching element assigns these values, so the last match in list order
              // decides what is stored.
              Options.DefinitionFile = vdf.FileName;
              Options.DefinitionGroup = vdf.GroupName;
            }
          }
        }
      }
      finally
      {
        m_Updating = false;
      }
    }

    public override Type ToolOptionsType => typeof(VolumeToolOptions);

    public VolumeToolOptions Options
    {
      get => (VolumeToolOptions)base.Options;
      set => base.Options = value;
    }

    #region Event handling

    // This is the entry point for all external updates
    protected override void OnOptionsSet(ToolOptions options)
    {
      base.OnOptionsSet(options);
      UpdateUI();
    }

    // This is the entry point for all internal updates
    protected override void Options_Changed(object sender, System.EventArgs e)
    {
      base.Options_Changed(sender, e);
      // The item list is rebuilt before the selection is restored, because an options change may
      // alter the available files.
      InitVDFComboBox();
      UpdateUI();
    }

    #endregion

    #region Ribbon controls updating

    private void UpdateUI()
    {
      // Called whenever the tool options are updated.
      string vdfFileName = Options.DefinitionFile;
      // An empty definition file leaves the combo selection unchanged.
      if (String.IsNullOrEmpty(vdfFileName))
        return;
      var definitionFileList = Options.DefinitionFileList;
      DefinitionFileElement selectedVdfFile = null;
      if (definitionFileList != null)
      {
        foreach (var vdf in definitionFileList)
        {
          // If more than one element is flagged as selected, the last flagged one is used.
          if (vdf.IsSelected)
            selectedVdfFile = vdf;
        }
      }

      if (m_DFCombo.DropDownItems != null && selectedVdfFile != null)
      {
        bool matchFound = false;
        foreach (Cyvovo.Core.UI.UiRibbonSearchableCombo.IComboItem definitionFile in m_DFCombo.DropDownItems)
        {
          int tag = (int)definitionFile.Tag;
          // Only the tag is compared here, not the group.
          if (tag == selectedVdfFile.Tag)
          {
            matchFound = true;
            m_DFCombo.SelectedItem = definitionFile;
            break;
          }
        }
        // Clears the selection when no item has the selected element's tag.
        if (!matchFound)
          m_DFCombo.SelectedItem = null;
      }
    }

    #endregion

    #region logging
    private static log4net.ILog m_Log;
    private static log4net.ILog Log
    {
      get
      {
        // Same lazy, per-type logger as in DefinitionFileElement.
        return m_Log ?? (m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
      }
    }

    private static IUserLog m_UserLog;
    private static Cyvovo.Core.Log.IUserLog UserLog
    {
      get
      {
        return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));
      }
    }
    #endregion
  }
}
