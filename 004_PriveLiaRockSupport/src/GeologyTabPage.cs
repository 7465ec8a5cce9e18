/*
 * Hosts a categorized property grid for geology data on a tab page and turns real edits in that
 * grid into the page's PropertyChanged event. The grid is built only in OnCreateControl, so the
 * selectObject and selectObjects calls must come after the page's control has been created and
 * placed in a form. The multi-object selection calls detach PropertyChanged listeners while the
 * grid switches objects, then reattach them.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using PriveLia.RockSupport;

namespace PriveLia.RockSupport
{
	internal class GeologyTabPage : TabPage
	{
        // Fields
        private TabbedPropertyGrid propertyGrid1;// Member for Geoligy PropertyGrid On Geloigy Page.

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
            // Raises PropertyChanged only when the new value differs from the old one, so entering
            // the same value again, e.g. 5 over 5, notifies nobody.
            if (!e.ChangedItem.Value.Equals(e.OldValue))
            {
                OnPropertyChanged(new EventArgs());
            }
        }



        public override string ButtonGroupName
        {
            get { return "GeoButtons"; }
        }        

        public GeologyTabPage()
		{
		}


        // Select the obj in PropertyyGrid of Geology Page.
        public void selectObject(GeologyRegistration obj)
        {
            // The grid is given the owning form before a registration is shown, so Parent must
            // already be set at this point.
            propertyGrid1.SetParent(Parent.FindForm());
            propertyGrid1.SelectedObject = obj;
		}

		//Select the Object
		public void selectObject(QInterval obj)
		{
			propertyGrid1.SelectedObject = obj;
		}

		//Select the Objects
		public void selectObjects(GeologyRegistration[] obj)
		{
            // There is nothing to do when clearing a grid that is already empty; a null array
            // while objects are shown still goes on and clears them.
            if (obj == null && propertyGrid1.SelectedObjects.Length == 0)
            {
                return;
            }
                            
			propertyGrid1.SetParent(Parent.FindForm());

            // Listeners are detached while SelectedObjects changes and restored afterwards, so any
            // PropertyChanged raised during the switch reaches no one.
            System.EventHandler _Temp = PropertyChanged;
            PropertyChanged = null;
            propertyGrid1.SelectedObjects = obj;
            PropertyChanged = _Temp;
		}
        //Select the Objects
        public void selectObjects(QInterval[] obj)
        {
            if (obj == null && propertyGrid1.SelectedObjects.Length == 0)
            {
                return;
            }
            System.EventHandler _Temp = PropertyChanged;
            PropertyChanged = null;
            propertyGrid1.SelectedObjects = obj;
            PropertyChanged = _Temp;
		}
		

		private void InitializeComponent()
		{
		}

		protected override void OnCreateControl()
		{

			base.OnCreateControl ();

			this.Name = "GeologyTabPage1";
			this.Text = Properties.Resource.strTabGeology;

			// Layout is suspended while the grid is configured; ResumeLayout(false) resumes
			// without forcing an immediate layout pass.
			SuspendLayout();

			propertyGrid1  = new TabbedPropertyGrid();
			// propertygrid1 
			propertyGrid1.Name = "propertyGrid1";
			propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			propertyGrid1.ToolbarVisible = false;
			propertyGrid1.HelpVisible = false;
			propertyGrid1.Location = new System.Drawing.Point(0, 0);
			propertyGrid1.Size = new System.Drawing.Size(130, 130);
			// Docking fills the page, so the Location and Size set above only apply until docking
			// takes over.
			propertyGrid1.Dock      = DockStyle.Fill;
            propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);

            propertyGrid1.TabIndex = 0;
            Controls.Add(propertyGrid1);
			
			ResumeLayout(false);
		}
		
	}
}
