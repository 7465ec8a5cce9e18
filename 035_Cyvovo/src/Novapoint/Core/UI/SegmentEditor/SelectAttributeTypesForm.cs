/*
 * Lets the user check entries in a TriCheckStateListView and returns them, in one of two modes
 * chosen by the constructor and held in AddLinkData. In attribute mode the list holds the given
 * attribute types, and OK collects the checked ones into ListAttributeTypesSelected. In link mode
 * it holds the fixed link fields the EditorSettings does not yet include, plus the caller's
 * key/value pairs, and OK splits the checked ones between ListFixedLinkValue and ListLinkSelected.
 * LoadForm fills the list when the form loads, and typing in the filter box passes the text to the
 * list view. The result lists are filled only when OK closes the form with at least one entry
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Configuration;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
	public partial class SelectAttributeTypesForm : Form, IContextHelp
	{
		#region "Properties"

		/// <summary>
		/// Attribute types offered for checking; non-null in attribute mode and null in link mode,
		/// where LoadForm never reads it.
		/// </summary>
		List<Cyvovo.Novapoint.Core.QuadriAttributeType> m_listAttributeTypeNotSelect = null;
		List<Cyvovo.Novapoint.Core.QuadriAttributeType> m_listSelected = new List<Cyvovo.Novapoint.Core.QuadriAttributeType>();
		List<string> m_listFixedLinkValue = new List<string>();
		/// <summary>
		/// When true, attribute rows show both name and id: a type named Road with id 5 shows as
		/// "Road - 5", otherwise just "Road".
		/// </summary>
		bool m_bShowAttId = false;
		/// <summary>
		/// Add link data into list
		/// </summary>
		public bool AddLinkData = false;
		/// <summary>
		/// Set only in link mode; its IncludeLink flags decide which fixed link fields are offered.
		/// </summary>
		EditorSettings m_curSetting = null;
		List<KeyValuePair<int, string>> m_listDataForLinkSelected = new List<KeyValuePair<int, string>>();
		/// <summary>
		/// Caller-supplied link entries offered in link mode; the list is kept as given and may be
		/// null, which LoadForm skips.
		/// </summary>
		List<KeyValuePair<int, string>> m_listDataForLinkNotSelected = new List<KeyValuePair<int, string>>();

		public List<Cyvovo.Novapoint.Core.QuadriAttributeType> ListAttributeTypesSelected
		{
			get { return m_listSelected; }
		}

		/// <summary>
		/// Holds the Tag strings of the checked fixed link rows, which can differ from the shown
		/// text, e.g. "DateOfMeasurement" for the row "Date Of Measurement".
		/// </summary>
		public List<string> ListFixedLinkValue
		{
			get
			{
				return m_listFixedLinkValue;
			}
		}

		/// <summary>
		/// Checked caller-supplied link entries, rebuilt on each OK in link mode, each pairing the
		/// row's int key with its shown text.
		/// </summary>
		public List<KeyValuePair<int, string>> ListLinkSelected
		{
			get { return m_listDataForLinkSelected; }
		}
		public List<KeyValuePair<int, string>> ListLinkNotSelected
		{
			get { return m_listDataForLinkNotSelected; }
		}

		#endregion

		#region IContextHelp Members

		public string ContextHelpID
		{
			get
			{
				// The form's full type name serves as its help topic id.
				return typeof(SelectAttributeTypesForm).FullName;
			}
		}

		#endregion

		/// <summary>
		/// Attribute mode; throws if the list of types is null.
		/// </summary>
		public SelectAttributeTypesForm(List<Cyvovo.Novapoint.Core.QuadriAttributeType> listFeatureTypeNotSelect, bool bShowAttId)
		{
			InitializeComponent();
			if (listFeatureTypeNotSelect == null)
				throw new ArgumentNullException("listFeatureTypeNotSelect");
			m_listAttributeTypeNotSelect = listFeatureTypeNotSelect;
			listViewAttributes.SetShowCheckBox(true);
			m_bShowAttId = bShowAttId;
		}
		/// <summary>
		/// Link mode: sets AddLinkData and keeps the settings and extra entries for LoadForm; only
		/// a null settings object throws.
		/// </summary>
		public SelectAttributeTypesForm(EditorSettings curSetting, List<KeyValuePair<int, string>> listDataForLinkNotSelected)
		{
			InitializeComponent();
			if (curSetting == null)
				throw new ArgumentNullException("curSetting");
			m_listAttributeTypeNotSelect = null;
			listViewAttributes.SetShowCheckBox(true);
			m_bShowAttId = false;
			AddLinkData = true;
			m_curSetting = curSetting;
			m_listDataForLinkNotSelected = listDataForLinkNotSelected;
		}
		#region "Events"

		private void LoadForm(object sender, EventArgs e)
		{
			lbFilter.Text = Properties.Resources.SearchingAttribute;
			listViewAttributes.Columns.Add(Properties.Resources.AttributeTypeAvailable, -2, HorizontalAlignment.Left);
			// Each row records its source in Tag: a QuadriAttributeType in attribute mode, a
			// string for a fixed link field and an int key for a caller entry. OnOkClicked depends
			// on these Tag types to sort the checked rows.
			if (!AddLinkData)
			{
				for (int i = 0; i < m_listAttributeTypeNotSelect.Count; i++)
				{
					Cyvovo.Novapoint.Core.QuadriAttributeType ftItem = m_listAttributeTypeNotSelect[i];
					// Null entries get no row, so they can never be selected.
					if (ftItem == null)
						continue;
					string strTmp = ftItem.Name + " - " + ftItem.Id.ToString();
					if (!m_bShowAttId)
						strTmp = ftItem.Name;
					ListViewItem itemTmp = new ListViewItem(strTmp, 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = ftItem;
					listViewAttributes.Items.Add(itemTmp);
				}
			}
			else
			{
				// Each fixed field is offered only when the settings do not already include it.
				if (!m_curSetting.IncludeLinkFrom)
				{
					ListViewItem itemTmp = new ListViewItem("From", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "From";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkTo)
				{
					ListViewItem itemTmp = new ListViewItem("To", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "To";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkLength)
				{
					ListViewItem itemTmp = new ListViewItem("Length", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "Length";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkLane)
				{
					ListViewItem itemTmp = new ListViewItem("Lane", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "Lane";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkMea)
				{
					ListViewItem itemTmp = new ListViewItem("Measure Method", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "Measure Method";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkMeaDate)
				{
					ListViewItem itemTmp = new ListViewItem("Date Of Measurement", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "DateOfMeasurement";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkStartDate)
				{
					ListViewItem itemTmp = new ListViewItem("Start Date", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "StartDate";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (!m_curSetting.IncludeLinkEndDate)
				{
					ListViewItem itemTmp = new ListViewItem("End Date", 0);
					itemTmp.ImageIndex = 0;
					itemTmp.Tag = "EndDate";
					listViewAttributes.Items.Add(itemTmp);
				}
				if (null != m_listDataForLinkNotSelected)
				{
					foreach (KeyValuePair<int, string> item in m_listDataForLinkNotSelected)
					{
						ListViewItem itemTmp = new ListViewItem(item.Value, 0);
						itemTmp.ImageIndex = 0;
						itemTmp.Tag = item.Key;
						listViewAttributes.Items.Add(itemTmp);
					}
				}
			}
			// Runs after every row has been added, so the list view receives the complete item
			// set.
			listViewAttributes.SetAllItemForShow(listViewAttributes.Items);
		}

		private void OnOkClicked(object sender, System.EventArgs e)
		{

			// Brings the list view's item status up to date before the checked rows are read from
			// getListAllItem.
			listViewAttributes.UpdateCurrentItemStatus();
			int nbItem = 0;
			// Only the link-entry list is cleared here; the other result lists gain entries only
			// on a pass that has a checked row, and that pass closes the form.
			if (AddLinkData)
				m_listDataForLinkSelected.Clear();
			List<ListViewItem> listViewItemAll = listViewAttributes.getListAllItem();
			for (int i = 0; i < listViewItemAll.Count; i++)
			{
				if (listViewItemAll[i].Checked)
				{
					nbItem++;
					if (!AddLinkData)
					{
						Cyvovo.Novapoint.Core.QuadriAttributeType itemftTmp = listViewItemAll[i].Tag as Cyvovo.Novapoint.Core.QuadriAttributeType;
						m_listSelected.Add(itemftTmp);
					}
					else
					{
						ListViewItem itemLv = listViewItemAll[i];
						// A string tag marks a fixed link field; any other tag is taken as the int
						// key of a caller entry and paired with the row text.
						if (listViewItemAll[i].Tag.GetType() == typeof(string))
						{
							m_listFixedLinkValue.Add(itemLv.Tag.ToString());
						}
						else
						{
							if (null != itemLv.Tag)
							{
								KeyValuePair<int, string> item = new KeyValuePair<int, string>((int)itemLv.Tag, itemLv.Text);
								m_listDataForLinkSelected.Add(item);
							}
						}
					}
				}
			}
			// With nothing checked the form stays open after the warning, so the user can pick
			// again.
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


		private void OnCancelCkicked(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void OnChangeFilterString(object sender, EventArgs e)
		{
			// Every text change hands the whole box text to the list view as its filter.
			listViewAttributes.SetFilter(textFilterStr.Text);

		}

		#endregion

	}
}
