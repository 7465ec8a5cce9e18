using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// This TabPage implements a grid view of properties.
  /// </summary>
  internal class BackgImgTabPage : TabPage
  {
    /// <summary>
    /// Called when property changed
    /// </summary>
    public event EventHandler PropertyChanged;
    /// <summary>
    /// This method should be called in response to a property changing.
    /// </summary>
    private void OnPropertyChanged(EventArgs e)
    {
      // Raising with no subscribers is a no-op.
      if (PropertyChanged != null)
        PropertyChanged(this, e);
    }

    /// <summary>
    /// Called when value in property list has been changed.
    /// </summary>
    private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // Dirty check, in case the property grid generated a ValueChanged event with no change.
      if (!e.ChangedItem.Value.Equals(e.OldValue))
      {
        // Only a real change is forwarded; Equals is called on the new value, so a null new value
        // would throw here.
        OnPropertyChanged(new EventArgs());
      }
    }

    /// <summary>
    /// Returns the name of this tab used for the tooltip '[btn name] - [tab title]'
    /// </summary>
    public override string ButtonGroupName
    {
      get { return "BackgImgButtons"; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public BackgImgTabPage()
    {
    }
    /// <summary>
    /// Select one object
    /// </summary>
	/// <param name="obj">Core object for dialog</param>
    public void selectObject(BackgroundImage obj)
    {
      this.propertyGrid1.SelectedObject = obj;
    }

    /// <summary>
    /// Select objects
    /// </summary>
    /// <param name="obj">Core objects for dialog</param>
    public void selectObjects(BackgroundImage[] obj)
    {
      // Passing null with nothing already selected is a no-op; null with a selection present
      // clears the grid.
      if ((obj == null) && (this.propertyGrid1.SelectedObjects.Length == 0))
        return;
      // Handlers are detached while the selection is swapped so a value-change raised during the
      // swap does not reach listeners; they are restored right after.
      EventHandler bakup = PropertyChanged;
      PropertyChanged = null;
      this.propertyGrid1.SelectedObjects = obj;
      PropertyChanged = bakup;

    }
    private void InitializeComponent()
    {
    }
    /// <summary>
    /// Creates a dialog for backgroundimage tab.
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      this.Name = "BackgImgTabPage1";
      // The grid is built here rather than in the constructor, so selectObject and selectObjects
      // must not run before the control is created or propertyGrid1 is still null.
      this.Text = Properties.Resource.strTabBackgImg;
      this.SuspendLayout();
      //
      // propertyGrid1
      //
      this.propertyGrid1 = new PriveLia.TabbedPropertyGrid();
      this.propertyGrid1.Name = "propertyGrid1";
      this.propertyGrid1.PropertySort = PropertySort.Categorized;
      this.propertyGrid1.ToolbarVisible = false;
      this.propertyGrid1.HelpVisible = false;
      this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
      this.propertyGrid1.Size = new System.Drawing.Size(130, 130);
     
      // Fill docking overrides the fixed location and size above.
      this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
      this.propertyGrid1.TabIndex = 0;

      this.Controls.Add(this.propertyGrid1);
      this.ResumeLayout(false);
    }
    private TabbedPropertyGrid propertyGrid1;
  }
}
