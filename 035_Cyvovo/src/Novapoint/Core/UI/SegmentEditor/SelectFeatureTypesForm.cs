/*
 * Shows the given feature types as checkable rows and, when OK is pressed with at least one
 * checked, collects them into ListFeatureTypesSelected and closes with DialogResult.OK. The
 * constructor stores the list, LoadForm turns each non-null entry into a row whose Tag is the
 * feature type, and OnOkClicked reads those Tags back. Cancel closes without filling the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SelectFeatureTypesForm : Form, IContextHelp
    {

        #region "Properties"

        /// <summary>
        /// Candidate feature types; the constructor ensures it is non-null before LoadForm reads
        /// it.
        /// </summary>
        List<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem> m_listFeatureTypeNotSelect = null;
        /// <summary>
        /// Filled only by OnOkClicked, in the order the rows appear in the list view.
        /// </summary>
        List<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem> m_listSelected = new List<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem>();

		/// <summary>
		/// List of selected feature type
		/// </summary>
		public List<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem> ListFeatureTypesSelected
        {
            get { return m_listSelected; }
        }
		#endregion

		#region IContextHelp Members

		public string ContextHelpID
		{
			get
			{
				// The form's full type name serves as its help topic id.
				return typeof(SelectFeatureTypesForm).FullName;
			}
		}

		#endregion

		/// <summary>
		///  Select feature type  form
		/// </summary>
		/// <param name="listFeatureTypeNotSelect">Feature types the user can choose from</param>
		public SelectFeatureTypesForm(List<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem> listFeatureTypeNotSelect)
        {
            InitializeComponent();
            if (listFeatureTypeNotSelect == null)
                throw new ArgumentNullException("listFeatureTypeNotSelect");
            m_listFeatureTypeNotSelect = listFeatureTypeNotSelect;
            // Turns on the check boxes whose state OnOkClicked reads.
            listViewFeatureTypes.SetShowCheckBox(true);
        }


        /// <summary>
        /// Adds a single auto-sized column and one row per non-null feature type; null entries are
        /// skipped, so they can never be selected.
        /// </summary>
        private void LoadForm(object sender, EventArgs e)
        {

            listViewFeatureTypes.Columns.Add(Properties.Resources.FeatureTypeAvailable, -2, HorizontalAlignment.Left);
            for (int i = 0; i < m_listFeatureTypeNotSelect.Count; i++)
            {
                Cyvovo.Novapoint.Core.QuadriFeatureTypeItem ftItem = m_listFeatureTypeNotSelect[i];
                if (ftItem == null)
                    continue;
                ListViewItem itemTmp = new ListViewItem(ftItem.Name, 0);
                itemTmp.ImageIndex = 0;
                itemTmp.Tag = ftItem;
                listViewFeatureTypes.Items.Add(itemTmp);
            }
        }





        /// <summary>
        /// OK on click: collect the checked feature types. Warn if none has been checked,
        ///otherwise close the form with OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOkClicked(object sender, System.EventArgs e)
        {
            int nbItem = 0;
            // Walks every row in Items, since this form has no filter and Items holds all
            // candidates.
            for (int i = 0; i < listViewFeatureTypes.Items.Count; i++)
            {
                if (listViewFeatureTypes.Items[i].Checked)
                {
                    nbItem++;
                    Cyvovo.Novapoint.Core.QuadriFeatureTypeItem itemftTmp = listViewFeatureTypes.Items[i].Tag as Cyvovo.Novapoint.Core.QuadriFeatureTypeItem;
                    m_listSelected.Add(itemftTmp);
                }
            }

            // The result list only grows on a pass that has a checked row, and that pass closes
            // the form, so a retry after the warning starts from an empty list.
            if (nbItem == 0)
            {
                MessageBox.Show(Properties.Resources.SelectFeatureTypeError, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
		/// <summary>
		///cancel formular
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnCancelCkicked(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

    }
}
