/*
 * Sets up a DevExpress property grid with a fixed font, no border, no context menu and no
 * automatic sorting, then orders its properties and replaces row captions with localized text. The
 * descriptor event puts known properties first. After each data source change, every top row and
 * its direct children are relabeled from the Novapoint resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Rows;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Property grid that shows localized row captions.
	/// </summary>
	[ToolboxItem(true)]
	class PropertiesControl_DevEx : DevExpress.XtraVerticalGrid.PropertyGridControl
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public PropertiesControl_DevEx()
		{
            this.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.BorderStyle = BorderStyles.NoBorder;
			this.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
			this.TreeButtonStyle = DevExpress.XtraVerticalGrid.TreeButtonStyle.Explorer;
            this.OptionsMenu.EnableContextMenu = false;
            this.DataSourceChanged += PropertiesControl_DevEx_DataSourceChanged;
            this.CustomPropertyDescriptors += PropertiesControl_DevEx_CustomPropertyDescriptors;
        }
        #endregion Constructors

        #region Event methods
		private void PropertiesControl_DevEx_CustomPropertyDescriptors(object sender, DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventArgs e)
		{
			// Sort lists these names first, in this order, and the rest after them; the NoSort
			// option set in the constructor keeps that order in the grid.
			e.Properties = e.Properties.Sort(new string[] { "Id", "Name", "SupersessionType", "Origin", "AreaOfUse"});
		}

		private void PropertiesControl_DevEx_DataSourceChanged(object sender, EventArgs e)
		{
            foreach (BaseRow item in this.Rows)
            {
                // The caption is used as the resource key. A row captioned AreaOfUse takes the
                // AreaOfUse resource string if there is one and otherwise keeps its caption.
                // Grandchild rows are not relabeled.
                var _test = Cyvovo.Novapoint.Properties.Resources.ResourceManager.GetString(item.Properties.Caption);
                if (!String.IsNullOrEmpty(_test))
                    item.Properties.Caption = _test;
                foreach (BaseRow child in item.ChildRows)
                {
                    var _test2 = Cyvovo.Novapoint.Properties.Resources.ResourceManager.GetString(child.Properties.Caption);
                    if (!String.IsNullOrEmpty(_test2))
                        child.Properties.Caption = _test2;
                }
            }
        }
		#endregion Event methods
	}
}
