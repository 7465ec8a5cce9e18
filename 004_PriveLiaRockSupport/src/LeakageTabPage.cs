/*
 * Shows one or more Leakage objects in a categorized property grid that fills the tab page, and
 * raises PropertyChanged when an edit in the grid actually alters a value. The grid is built in
 * OnCreateControl, not in the constructor, so selectObject and selectObjects may only be called
 * once the page has been created and placed in a parent on a form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    class LeakageTabPage : TabPage
    {
        public event EventHandler PropertyChanged;
        TabbedPropertyGrid propertyGrid1;

        public LeakageTabPage()
        {
            InitializeComponent();
        }

        void OnPropertyChanged(EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The event is raised only when the new value differs by Equals from the old one, so
            // re-entering 5 over 5 fires nothing.
            if (!e.ChangedItem.Value.Equals(e.OldValue))
            {
                OnPropertyChanged(new EventArgs());
            }
        }


        public void selectObject(Leakage obj)
        {
            propertyGrid1.SetParent(this.Parent.FindForm());
            propertyGrid1.SelectedObject = obj;

        }

        public void selectObjects(Leakage[] obj)
        {
            // There is nothing to do when clearing a grid that already shows nothing.
            if (obj == null && propertyGrid1.SelectedObjects.Length == 0)
                return;

            propertyGrid1.SetParent(this.Parent.FindForm());
            // Subscribers are detached while the selection is swapped, so nothing raised during
            // the assignment reaches them; they are put back afterwards.
            EventHandler tmp = PropertyChanged;
            PropertyChanged = null;
            propertyGrid1.SelectedObjects = obj;
            PropertyChanged = tmp;

        }

        public LeakageTabPage(IContainer container)
        {
            InitializeComponent();
        }

        public override string ButtonGroupName
        {
            get { return "LeakageButtons"; }
        }

        #region designer
        private void InitializeComponent()
        {

        }
        #endregion
        #region manual
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The grid exists only from here on. The Size set below is superseded by Dock Fill.
            propertyGrid1 = new TabbedPropertyGrid();
            this.SuspendLayout();
            this.Name = "LeakageTabPage1";
            this.Text = PriveLia.RockSupport.Properties.Resource.strTabLekage;
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.PropertySort = PropertySort.Categorized;
            this.propertyGrid1.Size = new System.Drawing.Size(200, 100);
            propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            this.Controls.Add(this.propertyGrid1);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
