using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
  /// <summary>
  /// This TabPage implements a grid view of properties.
  /// </summary>
  internal class DocumentTabPage : TabPage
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
        // would throw.
        OnPropertyChanged(new EventArgs());
      }
    }

    /// <summary>
    /// Returns the name of this tab used for the tooltip '[btn name] - [tab title]'
    /// </summary>
    public override string ButtonGroupName
    {
      get { return "DocButtons"; }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DocumentTabPage()
    {
    }
    /// <summary>
    /// Select one object
    /// </summary>
	/// <param name="obj">Core object for dialog</param>
    public void selectObject(DocumentRegistration obj)
    {
      // Parent must already be set, or this throws; the grid is tied to the owning form before it
      // shows the registration.
      this.propertyGrid1.SetParent(this.Parent.FindForm());
      this.propertyGrid1.SelectedObject = obj;
      this.propertyGrid1.ExpandAllGridItems();
    }

    /// <summary>
    /// Select objects
    /// </summary>
    /// <param name="obj">Core objects for dialog</param>
    public void selectObjects(DocumentRegistration[] obj)
    {
      // Passing null with nothing already selected is a no-op; null with a selection present
      // clears the grid.
      if ((obj == null) && (this.propertyGrid1.SelectedObjects.Length == 0))
        return;
      this.propertyGrid1.SetParent(this.Parent.FindForm());
      // Listeners are suspended during the swap so selecting new objects is not reported as an
      // edit, then restored.
      EventHandler bakup = PropertyChanged;
      PropertyChanged = null;
      this.propertyGrid1.SelectedObjects = obj;
      PropertyChanged = bakup;
      // Expansion comes after the objects are set, since the grid items only exist once a
      // selection is made.
      this.propertyGrid1.ExpandAllGridItems();

    }
    private void InitializeComponent()
    {
    }
    /// <summary>
    /// Creates a dialog for the document list
    /// </summary>
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      this.Name = "DocumentTabPage1";
      // The grid is created here, not in the constructor, so the select methods need the control
      // created first.
      this.Text = Properties.Resource.strTabDocument;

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

      // Fill docking overrides the fixed location and size set above.
      this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
      this.propertyGrid1.TabIndex = 0;

      this.Controls.Add(this.propertyGrid1);
	  this.ResumeLayout(false);
    }
    private TabbedPropertyGrid propertyGrid1;
  }
}
