/*
 * Hosts a categorized property grid for rock-support objects on a tab page and raises the page's
 * PropertyChanged event when an edit in the grid changes a value. The grid is created in
 * OnCreateControl, so selection calls must come after control creation and need a Parent inside a
 * form. Multi-object selection detaches PropertyChanged listeners for as long as the switch takes.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using PriveLia.RockSupport;

namespace PriveLia.RockSupport
{
	internal class SupportTabPage : TabPage
	{
        private TabbedPropertyGrid propertyGrid1;

        public event EventHandler PropertyChanged;
        private void OnPropertyChanged(EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        private void propertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            // A null old value always counts as a change, e.g. the first entry into an empty
            // field; otherwise equal values are ignored.
            if (e.OldValue == null || !e.ChangedItem.Value.Equals(e.OldValue))
            {
                OnPropertyChanged(new EventArgs());
            }
        }


        public override string ButtonGroupName
        {
            get { return "RockSupportButtons"; }
        }

        public SupportTabPage()
		{
		}

        //Select one object
        public void selectObject(Support obj)
		{
			propertyGrid1.SetParent(Parent.FindForm());

			propertyGrid1.SelectedObject = obj; 
		}

		//Select objects
		//set the interact area
		public void selectObjects(Support[] obj)
		{
            // A null array is ignored only when the grid is already empty; otherwise it clears the
            // selection.
            if (obj == null && propertyGrid1.SelectedObjects.Length == 0)
            {
                return;
            }
                        
			propertyGrid1.SetParent(Parent.FindForm());
            // Listeners are detached while SelectedObjects changes and restored afterwards, so
            // switching objects raises no PropertyChanged.
            System.EventHandler _temp = PropertyChanged;
            PropertyChanged = null;
            propertyGrid1.SelectedObjects = obj;
            PropertyChanged = _temp;
		}		

		private void InitializeComponent()
		{
		}

		protected override void OnCreateControl()
		{

			base.OnCreateControl ();

			this.Name = "SupportTabPage1";
			this.Text = Properties.Resource.strTabSupport;

			SuspendLayout();
			
			propertyGrid1  = new TabbedPropertyGrid();
			// propertygrid1 
			propertyGrid1.Name = "propertyGrid1";
			propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			propertyGrid1.ToolbarVisible = false;
			propertyGrid1.HelpVisible = false;
			propertyGrid1.Location = new System.Drawing.Point(0, 0);
			propertyGrid1.Size = new System.Drawing.Size(130, 130);
			propertyGrid1.Dock      = DockStyle.Fill;
            propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
			propertyGrid1.TabIndex = 0;
			Controls.Add(propertyGrid1);
			
			ResumeLayout(false);
		}		
	}
}
