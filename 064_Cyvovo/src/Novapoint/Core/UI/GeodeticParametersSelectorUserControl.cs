/*
 * Lets the user split the geodetic parameters of one type (projected, vertical or compound)
 * between a shown list and a hidden list, and stores the hidden ids. The constructor and UpdateUI
 * both call GeodeticParametersContainer.CreateDelayed, but only UpdateUI passes
 * paramsContainer_ClassInitialized as the callback. That callback fills both list boxes by
 * checking each parameter's id against the static hide lists on GeodeticParameterManager. Moving
 * items edits those manager lists and flags the hosting OptionsPanel as updated. SaveOptions later
 * writes the hide list box back to settings as semicolon-separated ids.
 */
using log4net;
using Quadri.GeodeticParameters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.GeodeticParameters;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
  internal partial class GeodeticParametersSelectorUserControl : UserControl
  {
    private enum MoveDirections
    {
      Show,   //Move from the HideList to the ShowList
      Hide    //Move from the ShowList to the HideList
    }
    /// <summary>
    /// SortOrder never returns None. None is only the starting value of m_PresentedSortOrder, so a
    /// radio change before the first UpdateUI always counts as a change.
    /// </summary>
    private enum SortOrders
    {
      None,
      Id,
      Name
    }

    /// <summary>
    /// Selects which settings key, which manager hide list and which container collection every
    /// method below works on.
    /// </summary>
    private GeodeticParameterTypes m_GeodeticParameterType = GeodeticParameterTypes.Projected;
    /// <summary>
    /// Holds a form only while the properties window is open. buttonProperties_Click and the Leave
    /// handler set it back to null when they close it.
    /// </summary>
    private GeodeticParameterPropertiesForm m_PropertiesForm;
    /// <summary>
    /// Remembered so that a properties form opened later starts out showing the current selection.
    /// </summary>
    private GeodeticParameter_BaseClass m_LastSelectedObject;
    private SortOrders m_PresentedSortOrder = SortOrders.None;

    /// <summary>
    /// One flag per type, so settings are read into the manager only the first time a type is
    /// displayed. Later refreshes use the manager's lists, which already contain moves that have
    /// not been saved.
    /// </summary>
    private bool m_ProjectedInitialized;
    private bool m_VerticalInitialized;
    private bool m_CompoundInitialized;

    internal GeodeticParametersSelectorUserControl()
    {
      InitializeComponent();
      if (InDesignMode)
        return;

      // The table stays hidden and the wait label fills the control until
      // paramsContainer_ClassInitialized fills the lists.
      tableLayoutPanel1.Visible = false;
      labelWaitInfo.AutoSize = false;
      labelWaitInfo.Dock = DockStyle.Fill;
      labelWaitInfo.Visible = true;

      // Subscribes to a static event, so a factory reset from the dialog opened by
      // buttonReset_Click refreshes this control.
      ResetFactoryDefaults.ValuesAreReset += ResetFactoryDefaults_ValuesAreReset;

      // A null callback: this call only starts creating the container, and the lists are filled
      // only through UpdateUI's callback.
      GeodeticParametersContainer.CreateDelayed(GeodeticParametersContainer.CreateOptions.ProjectedAndVerticalAndCompound, null);
    }

    [Browsable(true),
    DefaultValue(GeodeticParameterTypes.Projected),
    Description("Specifies which Compound Parameters the user can select among"),
    Category("UserControl specialization"),
    Localizable(false),
    ParenthesizePropertyName(false)]
    public GeodeticParameterTypes GeodeticParameterType
    {
      get { return m_GeodeticParameterType; }
      set 
      {
        // Refreshes only on a real change and only once the window handle exists; before that,
        // setting the type just stores it.
        if (m_GeodeticParameterType != value)
        {
          m_GeodeticParameterType = value;
          if (IsHandleCreated)
          {
            UpdateUI();
          }
        }
      }
    }

    /// <summary>
    /// Parses the stored hide string for the current type into ids. For example "3006;;x;3021"
    /// gives [3006, 3021], because a failed TryParse leaves id at 0 and the id &gt; 0 test drops
    /// it. The parsed list replaces the manager's list only when the setting is non-null; otherwise
    /// the manager is left alone and an empty list is returned.
    /// </summary>
    private List<int> ReadFromOptions()
    {
      // Ladda in vad som finns i settings
      string hideValues = null;
      if (GeodeticParameterType == GeodeticParameterTypes.Projected)
      {
        hideValues = Settings.Default.ProjectedGeodeticParameterValuesToHide;
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Vertical)
      {
        hideValues = Settings.Default.VerticalGeodeticParameterValuesToHide;
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Compound)
      {
        hideValues = Settings.Default.CompoundGeodeticParameterValuesToHide;
      }

      List<int> result = new List<int>();
      if (hideValues != null)
      {
        string[] hideValuesSplit = hideValues.Split(new char[] { ';' });
        foreach (string value in hideValuesSplit)
        {
          int id;
          int.TryParse(value, out id);
          // Drops empty, non-numeric, zero and negative entries.
          if (id > 0)
          {
            result.Add(id);
          }
        }

        // Write value to GeodeticParameterManager
        if (GeodeticParameterType == GeodeticParameterTypes.Projected)
        {
          GeodeticParameterManager.ProjectedGeodeticParametersToHide = result;
        }
        else if (GeodeticParameterType == GeodeticParameterTypes.Vertical)
        {
          GeodeticParameterManager.VerticalGeodeticParametersToHide = result;
        }
        else if (GeodeticParameterType == GeodeticParameterTypes.Compound)
        {
          GeodeticParameterManager.CompoundGeodeticParametersToHide = result;
        }

        m_Log.Info("Updating from settings - Hidden CRS values for " + GeodeticParameterType.ToString() + " parameters");
      }
      return result;
    }

    /// <summary>
    /// Builds the stored string from the hide list box text, taking everything before the first ':'
    /// of each item as its id. Items "3006: …" and "3021: …" become "3006;3021;", and the trailing
    /// ';' is then removed. This depends on the item text beginning with the id followed by ':'.
    /// </summary>
    private void WriteToOptions()
    {
      // Write selected value to settings
      int index = 0;
      string values = "";
      while (index < listBoxCodesToHide.Items.Count)
      {
        string item = listBoxCodesToHide.Items[index].ToString();
        int pos = item.IndexOf(':');
        string id = item.Substring(0, pos);
        values += id + ";";
        index++;
      }

      if (values.Length > 1)
      {
        values = values.Substring(0, values.Length - 1); // Remove last ;

        if (GeodeticParameterType == GeodeticParameterTypes.Projected)
        {
          Cyvovo.Novapoint.Properties.Settings.Default.ProjectedGeodeticParameterValuesToHide = values;
        }
        else if (GeodeticParameterType == GeodeticParameterTypes.Vertical)
        {
          Cyvovo.Novapoint.Properties.Settings.Default.VerticalGeodeticParameterValuesToHide = values;
        }
        else if (GeodeticParameterType == GeodeticParameterTypes.Compound)
        {
          Cyvovo.Novapoint.Properties.Settings.Default.CompoundGeodeticParameterValuesToHide = values;
        }
      }

      // Settings are saved on every call, whichever branch above ran.
      Cyvovo.Novapoint.Properties.Settings.Default.Save();

      m_Log.Info("Saving to settings - Hidden CRS values for " + GeodeticParameterType.ToString() + " parameters");
    }

    /// <summary>
    /// Reloads the lists after a factory reset and marks the options as changed so the host panel
    /// knows there is something to save.
    /// </summary>
    private void ResetFactoryDefaults_ValuesAreReset()
    {
      UpdateUI();
      ParentPanel.OptionsUpdated = true;
    }

    private static readonly ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Subscribes on Load so that choosing a different registry file reloads the lists.
    /// </summary>
    private void GeodeticParametersSelectorOptionPanelUserControl_Load(object sender, EventArgs e)
    {
      GeodeticParameterRegistriesOptionPanel.FileSelectionChanged += new EventHandler(GeodeticParameterRegistriesOptionPanel_FileSelectionChanged);

      toolTip1.SetToolTip(buttonReset, Cyvovo.Novapoint.Properties.Resources.GeodeticParametersSelectorUserControl_buttonReset_Tooltip);
    }

    private void GeodeticParameterRegistriesOptionPanel_FileSelectionChanged(object sender, EventArgs e)
    {
      UpdateUI();
    }

    private SortOrders SortOrder
    {
      get { return radioButtonSortByName.Checked ? SortOrders.Name : SortOrders.Id;}
    }

    /// <summary>
    /// Replaces the "$$$" placeholder in the heading with the lower-case type name, for example
    /// "projected". It then disables the table and records the current sort order before asking for
    /// the container with the callback that fills the lists.
    /// </summary>
    internal void UpdateUI()
    {
      // Update heading with geodetic parameter type
      labelHeadingText.Text = labelHeadingText.Text.Replace("$$$", GeodeticParameterType.ToString().ToLower());
      if (InDesignMode)
        return;

      tableLayoutPanel1.Enabled = false;
      // radioButton_CheckedChanged compares against this value to decide whether a refill is
      // needed.
      m_PresentedSortOrder = SortOrder;
      GeodeticParametersContainer.CreateDelayed(GeodeticParametersContainer.CreateOptions.ProjectedAndVerticalAndCompound, paramsContainer_ClassInitialized);
      Cursor = Cursors.WaitCursor;
    }

    /// <summary>
    /// Runs once the container is available. On the first call for a type it loads the hidden ids
    /// from settings into the manager. It then puts each parameter of that type in the hide list if
    /// its id is in the manager's hide list and in the show list otherwise, sorts both lists, and
    /// replaces the list box contents.
    /// </summary>
    private void paramsContainer_ClassInitialized(GeodeticParametersContainer paramsContainer)
    {
      if (GeodeticParameterType == GeodeticParameterTypes.Projected && m_ProjectedInitialized == false)
      {
        ReadFromOptions();
        m_ProjectedInitialized = true;
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Vertical && m_VerticalInitialized == false)
      {
        ReadFromOptions();
        m_VerticalInitialized = true;
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Compound && m_CompoundInitialized == false)
      {
        ReadFromOptions();
        m_CompoundInitialized = true;
      }

      List<GeodeticParameter_GenericControlItem> codesToShow = new List<GeodeticParameter_GenericControlItem>();
      List<GeodeticParameter_GenericControlItem> codesToHide = new List<GeodeticParameter_GenericControlItem>();
      codesToShow.Clear();
      codesToHide.Clear();
      
      if (GeodeticParameterType == GeodeticParameterTypes.Projected)
      {
        // Copies the manager's list, so the Contains checks below work on a snapshot rather than
        // on the shared list.
        List<int> hideCodes = new List<int>(GeodeticParameterManager.ProjectedGeodeticParametersToHide);
        foreach (GeodeticParameter_Projected geodeticParameter in paramsContainer.ProjectedGeodeticParameters)
        {
          if (hideCodes.Contains(geodeticParameter.Id))
          {
            codesToHide.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
          else
          {
            codesToShow.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
        }
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Vertical)
      {
        List<int> hideCodes = new List<int>(GeodeticParameterManager.VerticalGeodeticParametersToHide);
        foreach (GeodeticParameter_Vertical geodeticParameter in paramsContainer.VerticalGeodeticParameters)
        {
          if (hideCodes.Contains(geodeticParameter.Id))
          {
            codesToHide.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
          else
          {
            codesToShow.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
        }
      }
      else if (GeodeticParameterType == GeodeticParameterTypes.Compound)
      {
        List<int> hideCodes = new List<int>(GeodeticParameterManager.CompoundGeodeticParametersToHide);
        foreach (GeodeticParameter_Compound geodeticParameter in paramsContainer.CompoundGeodeticParameters)
        {
          if (hideCodes.Contains(geodeticParameter.Id))
          {
            codesToHide.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
          else
          {
            codesToShow.Add(new GeodeticParameter_GenericControlItem(geodeticParameter));
          }
        }
      }

      // Sort content according to settings
      if (SortOrder == SortOrders.Id)
      {
        codesToShow.Sort(GeodeticParameter_GenericControlItem.IdComparison);
        codesToHide.Sort(GeodeticParameter_GenericControlItem.IdComparison);
      }
      else
      {
        codesToShow.Sort(GeodeticParameter_GenericControlItem.NameComparison);
        codesToHide.Sort(GeodeticParameter_GenericControlItem.NameComparison);
      }

      listBoxCodesToShow.Items.Clear();
      listBoxCodesToHide.Items.Clear();
      listBoxCodesToShow.Items.AddRange(codesToShow.ToArray());
      listBoxCodesToHide.Items.AddRange(codesToHide.ToArray());

      // Shows the table and hides the wait label, which the constructor had swapped in.
      labelWaitInfo.Visible = false;
      tableLayoutPanel1.Enabled = true;
      tableLayoutPanel1.Visible = true;

      EnableButtons();
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Hide and Show are enabled only when their source list has a selection. Reset is enabled when
    /// at least one factory default definition exists.
    /// </summary>
    private void EnableButtons() // Extended with buttonReset
    {
      buttonHide.Enabled = listBoxCodesToShow.SelectedItem != null;
      buttonShow.Enabled = listBoxCodesToHide.SelectedItem != null;
      buttonReset.Enabled = GeodeticParameterManager.FactoryDefaultsDefinitions.Any();
    }

    private void buttonHide_Click(object sender, EventArgs e)
    {
      MoveSelectedItemsFromOneListToTheOther(MoveDirections.Hide);
    }

    private void buttonShow_Click(object sender, EventArgs e)
    {
      MoveSelectedItemsFromOneListToTheOther(MoveDirections.Show);
    }

    /// <summary>
    /// Moves every selected item of the source list to the other list. It always takes the first
    /// selected index, because RemoveAt shifts the remaining indices. Each type's manager list is
    /// copied only when an item of that type is first met, and the copy is written back after the
    /// loop. Only the destination list is re-sorted, since removing items leaves the source in
    /// order.
    /// </summary>
    private void MoveSelectedItemsFromOneListToTheOther(MoveDirections moveDirection)
    {
      Cursor = Cursors.WaitCursor;
      ListBox sourceList, destinationList; //The list where selected items are currently located, and the one where they are to be moved
      if (moveDirection == MoveDirections.Hide)
      {
        sourceList = listBoxCodesToShow;
        destinationList = listBoxCodesToHide;
      }
      else
      {
        sourceList = listBoxCodesToHide;
        destinationList = listBoxCodesToShow;
      }

      sourceList.BeginUpdate();
      destinationList.BeginUpdate();

      List<int> projectedHideList = null;
      List<int> verticalHideList = null;
      List<int> compoundHideList = null;
      List<int> hideList = null;

      bool optionsWereUpdated = false;

      while (sourceList.SelectedIndices.Count > 0)
      {
        int index = sourceList.SelectedIndices[0];
        var gc = sourceList.Items[index] as GeodeticParameter_GenericControlItem;

        if (gc.GeodeticParameter is GeodeticParameter_Projected)
        {
          if (projectedHideList == null)
          {
            projectedHideList = new List<int>(GeodeticParameterManager.ProjectedGeodeticParametersToHide);
          }
          hideList = projectedHideList;
        }
        else if (gc.GeodeticParameter is GeodeticParameter_Vertical)
        {
          if (verticalHideList == null)
          {
            verticalHideList = new List<int>(GeodeticParameterManager.VerticalGeodeticParametersToHide);
          }
          hideList = verticalHideList;
        }
        else if (gc.GeodeticParameter is GeodeticParameter_Compound)
        {
          if (compoundHideList == null)
          {
            compoundHideList = new List<int>(GeodeticParameterManager.CompoundGeodeticParametersToHide);
          }
          hideList = compoundHideList;
        }
        else
        {
          continue;
        }

        // Remove this item from hide list
        if (hideList.Contains(gc.GeodeticParameter.Id))
        {
          // Removing the id first means hiding never adds it twice and showing takes it out.
          hideList.Remove(gc.GeodeticParameter.Id);
        }

        // Add this item to hide list in the right position if this is a move to the Hide-list
        if (moveDirection == MoveDirections.Hide)
        {
          // For example, hiding 3021 when the list is [3006] gives [3021, 3006].
          hideList.Insert(0, gc.GeodeticParameter.Id);
        }

        // Move item between lists
        destinationList.Items.Add(new GeodeticParameter_GenericControlItem(gc.GeodeticParameter));
        // The item is added as a new wrapper around the same parameter before the old one is
        // removed at its index.
        sourceList.Items.RemoveAt(index);

        optionsWereUpdated = true;
      }

      // Save changed hide data in the parameters manager
      if (projectedHideList != null)
      {
        GeodeticParameterManager.ProjectedGeodeticParametersToHide = projectedHideList;
      }
      if (verticalHideList != null)
      {
        GeodeticParameterManager.VerticalGeodeticParametersToHide = verticalHideList;
      }
      if (compoundHideList != null)
      {
        GeodeticParameterManager.CompoundGeodeticParametersToHide = compoundHideList;
      }

      // Re-sort the Selected list
      List<GeodeticParameter_GenericControlItem> sortedTargetList;
      // Copies the destination items, sorts the copy with the current sort order and refills the
      // list box from it.
      sortedTargetList = new List<GeodeticParameter_GenericControlItem>(
        from GeodeticParameter_GenericControlItem gc in destinationList.Items select gc);
      if (SortOrder == SortOrders.Id)
      {
        sortedTargetList.Sort(GeodeticParameter_GenericControlItem.IdComparison);
      }
      else
      {
        sortedTargetList.Sort(GeodeticParameter_GenericControlItem.NameComparison);
      }
      destinationList.Items.Clear();
      destinationList.Items.AddRange(sortedTargetList.ToArray());

      sourceList.EndUpdate();
      destinationList.EndUpdate();

      // Notifies the host only when at least one item actually moved.
      if (optionsWereUpdated)
      {
        ParentPanel.OptionsUpdated = true;
      }
      Cursor = Cursors.Default;
    }

    /// <summary>
    /// Walks up the parent chain, starting with the control itself, and returns the nearest
    /// OptionsPanel, or null if none is found.
    /// </summary>
    private OptionsPanel ParentPanel
    {
      get
      {
        Control parent = this;
        while (parent != null)
        {
          OptionsPanel optionsPanel = parent as OptionsPanel;
          if (optionsPanel != null)
          {
            return optionsPanel;
          }
          parent = parent.Parent;
        }
        return null;
      }
    }

    /// <summary>
    /// True when the running executable's path contains "devenv.exe", compared case-insensitively.
    /// </summary>
    private bool InDesignMode
    {
      get
      {
        return Application.ExecutablePath.ToLower().Contains("devenv.exe");
      }
    }

    /// <summary>
    /// Toggles the properties window. The first click opens it on the last selected parameter; the
    /// next click hides it and drops the reference, so the following click creates a new form.
    /// </summary>
    private void buttonProperties_Click(object sender, EventArgs e)
    {
      if (m_PropertiesForm == null)
      {
        m_PropertiesForm = new GeodeticParameterPropertiesForm();
        m_PropertiesForm.Show(this.Parent);
        m_PropertiesForm.SelectedObject = m_LastSelectedObject;
      }
      else
      {
        m_PropertiesForm.Hide();
        m_PropertiesForm = null;
      }
    }

    /// <summary>
    /// A null item (no selection) clears the remembered parameter and the form's selection.
    /// </summary>
    private void SetProperty(object item)
    {
      GeodeticParameter_GenericControlItem gc = (GeodeticParameter_GenericControlItem)item;
      m_LastSelectedObject = gc == null ? null : gc.GeodeticParameter;
      if (m_PropertiesForm != null)
      {
        m_PropertiesForm.SelectedObject = m_LastSelectedObject;
      }
    }

    private void listBoxCodesToShow_SelectedIndexChanged(object sender, EventArgs e)
    {
      EnableButtons();
      SetProperty(listBoxCodesToShow.SelectedItem);
    }

    private void listBoxCodesToHide_SelectedIndexChanged(object sender, EventArgs e)
    {
      EnableButtons();
      SetProperty(listBoxCodesToHide.SelectedItem);
    }

    /// <summary>
    /// Only radioButtonSortByNumber is wired to this handler, but it still fires on both switches,
    /// because checking the name option unchecks it.
    /// </summary>
    private void radioButton_CheckedChanged(object sender, EventArgs e)
    {
      // Change the presented list if needed
      if (m_PresentedSortOrder != SortOrder)
      {
        UpdateUI();
      }
    }

    /// <summary>
    /// Closes the properties window when focus leaves the control.
    /// </summary>
    private void GeodeticParametersSelectorUserControl_Leave(object sender, EventArgs e)
    {
      if (m_PropertiesForm != null)
      {
        m_PropertiesForm.Hide();
        m_PropertiesForm = null;
      }
    }

    /// <summary>
    /// Writes only the hide list of the type currently shown.
    /// </summary>
    internal void SaveOptions()
    {
      WriteToOptions();
    }

    /// <summary>
    /// Double-clicking a list acts like pressing the button that moves its selection to the other
    /// list.
    /// </summary>
    private void listBoxCodesToShow_DoubleClick(object sender, EventArgs e)
    {
      buttonHide.PerformClick();
    }

    private void listBoxCodesToHide_DoubleClick(object sender, EventArgs e)
    {
      buttonShow.PerformClick();
    }

    /// <summary>
    /// After a reset, the static ValuesAreReset event refreshes this control through
    /// ResetFactoryDefaults_ValuesAreReset.
    /// </summary>
    private void buttonReset_Click(object sender, EventArgs e)
    {
      var resetFactoryDefaults = new ResetFactoryDefaults();
      resetFactoryDefaults.ShowDialog(this);
    }
  }
}
