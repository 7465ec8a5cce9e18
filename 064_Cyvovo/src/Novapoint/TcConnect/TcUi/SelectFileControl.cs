using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.VisualTree;

namespace Cyvovo.Novapoint.TcConnect.TcUi
{
	public class SelectFileControl : SelectFileControlBase
	{
		/// <summary>
		/// This is static, so changing it affects every instance.
		/// </summary>
		public static int autosizeLimit = 12;
		private const string LandXmlFilter = "LandXML (*.xml)|*.xml";
		private const string XmlExtension = ".XML";
		private IContainer components;

		private ComboBox m_AdapterFilterComboBox;

		private Label m_AdapterFilterLabel;

		private Button m_CancelButton;

		private Button m_OpenButton;

		private Panel m_Panel2ContentPanel;

		private Panel m_TableContentPanel;

		public SelectFileControl(ProjectRoot projectRoot, SelectFileViewModel viewModel)
		{
			// The main form's DPI scales the fixed pixel sizes in InitializeComponent.
			int deviceDpi = ApplicationBase.Instance.MainForm.DeviceDpi;
			this.InitializeComponent(deviceDpi);
			this.m_NameLabel.MouseClick += new MouseEventHandler(this.m_NameLabel_MouseClick);
			this.m_SizeLabel.MouseClick += new MouseEventHandler(this.m_SizeLabel_MouseClick);
			this.m_LastUpdatedByLabel.MouseClick += new MouseEventHandler(this.m_LastUpdatedByLabel_MouseClick);
			this.m_lastUpdatedLabel.MouseClick += new MouseEventHandler(this.m_lastUpdatedLabel_MouseClick);
			this.m_ProjectRoot = projectRoot;
			this.m_ViewModel = viewModel;
			this.m_IsFilesPreSelected = false;
			this.m_OpenWithoutSelection = false;
			this.m_IsReImport = false;
			this.m_SortOrder = SelectFileControlBase.LastSortOrder.NameOrdered;
		}

		public SelectFileControl(ProjectRoot projectRoot, SelectFileViewModel viewModel, bool isFilesPreSelected, bool openWithoutSelection = false)
		{
			int deviceDpi = ApplicationBase.Instance.MainForm.DeviceDpi;
			this.InitializeComponent(deviceDpi);
			this.m_NameLabel.MouseClick += new MouseEventHandler(this.m_NameLabel_MouseClick);
			this.m_SizeLabel.MouseClick += new MouseEventHandler(this.m_SizeLabel_MouseClick);
			this.m_LastUpdatedByLabel.MouseClick += new MouseEventHandler(this.m_LastUpdatedByLabel_MouseClick);
			this.m_lastUpdatedLabel.MouseClick += new MouseEventHandler(this.m_lastUpdatedLabel_MouseClick);
			this.m_ProjectRoot = projectRoot;
			this.m_ViewModel = viewModel;
			this.m_IsFilesPreSelected = isFilesPreSelected;
			this.m_OpenWithoutSelection = openWithoutSelection;
			this.m_IsReImport = isFilesPreSelected;
			this.m_FilesTableLayoutPanel.Visible = true;
			int num = 0;
			foreach (string current in this.m_ViewModel.AdapterFilterList)
			{
				this.m_AdapterFilterComboBox.Items.Add(current);
				// The view model's current filter starts out selected in the combo box.
				if (current == this.m_ViewModel.SelectedFilter)
				{
					this.m_AdapterFilterComboBox.SelectedItem = this.m_AdapterFilterComboBox.Items[num];
				}
				num++;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.m_OpenButton.Enabled = false;
			this.m_CancelButton.Enabled = true;
			this.m_ProjectFolderTreeView.LoadTree(this.m_ProjectRoot);
			this.m_ProjectFolderTreeView.SelectedChildObjectChanged += new SelectedObjectEventHandler(this.SelectedChildObject_PropertyChanged);
			this.m_ProjectFolderTreeView.SelectedRootObjectChanged += new SelectedObjectEventHandler(this.SelectedRootObject_PropertyChanged);
			// Preselection is used only for the first load. Both flags are cleared afterwards, so
			// later folder changes rebuild the list and clear the selection normally. m_IsReImport
			// keeps the preselected state.
			if (this.m_IsFilesPreSelected || this.m_OpenWithoutSelection)
			{
				this.HandleFileListPropertyChanged();
				if (this.m_ProjectRoot.ObjectPathList != null && this.m_ProjectRoot.ObjectPathList.Any<ConnectedObject>())
				{
					this.m_ProjectFolderTreeView.SetSelectedObject();
				}
				this.m_ProjectRoot.DoNotifyChanges = true;
				this.m_ViewModel.DoNotifyChanges = true;
				this.m_OpenWithoutSelection = false;
				this.m_IsFilesPreSelected = false;
			}
			else if (this.m_ProjectRoot.SelectedRootObject != null)
			{
				this.m_ProjectFolderTreeView.SetSelectedObject();
			}
			// These handlers are attached only after the initial population, so building the list
			// and adapter items on load does not enable Open or react to view-model changes.
			this.m_AdapterFilterComboBox.SelectedIndexChanged += new EventHandler(this.SelectedFilter_PropertyChanged);
			this.m_ViewModel.PropertyChanged += new PropertyChangedEventHandler(this.ViewModel_PropertyChanged);
			this.m_NameLabel.Text = Resources.Name;
			this.m_SizeLabel.Text = Resources.Size;
			this.m_SequenceLabel.Text = Resources.Version;
			this.m_LastUpdatedByLabel.Text = Resources.LastUpdatedBy;
			this.m_lastUpdatedLabel.Text = Resources.LastUpdated;
			this.m_CancelButton.Text = Resources.Cancel;
			this.m_OpenButton.Text = Resources.DialogTitleOpen;
			this.m_ViewModel.AnyFilesChecked += new FileCheckedEventHandler(this.AnyFilesChecked_PropertyChanged);
		}

		private void PrepareViewWithPreSelection()
		{
			this.HandleFileListPropertyChanged();
		}

		protected override void SelectedRootObject_PropertyChanged(object sender, SelectedObjectEventArgs e)
		{
			this.m_ProjectRoot.SelectedRootObject = e.SelectedObject;
			if (this.m_ProjectRoot.SelectedRootObject == null)
			{
				this.m_ViewModel.FileList = new Collection<ConnectedFile>();
				return;
			}
			// Removing the handler before adding it keeps one subscription when the same object is
			// selected again.
			this.m_ProjectRoot.SelectedRootObject.PropertyChanged -= new PropertyChangedEventHandler(this.RootFileList_PropertyChanged);
			this.m_ProjectRoot.SelectedRootObject.PropertyChanged += new PropertyChangedEventHandler(this.RootFileList_PropertyChanged);
			this.m_ViewModel.FileList = this.m_ProjectRoot.SelectedRootObject.FileList;
		}

		protected override void SelectedChildObject_PropertyChanged(object sender, SelectedObjectEventArgs e)
		{
			this.m_ProjectRoot.SelectedChildObject = e.SelectedObject;
			if (this.m_ProjectRoot.SelectedChildObject == null)
			{
				// When no child is selected, the list falls back to the root's files, or to an
				// empty list if there is no root either.
				this.m_ViewModel.FileList = this.m_ProjectRoot.SelectedRootObject?.FileList ?? new Collection<ConnectedFile>();
				return;
			}
			this.m_ProjectRoot.SelectedChildObject.PropertyChanged -= new PropertyChangedEventHandler(this.ChildFileList_PropertyChanged);
			this.m_ProjectRoot.SelectedChildObject.PropertyChanged += new PropertyChangedEventHandler(this.ChildFileList_PropertyChanged);
			this.m_ViewModel.FileList = this.m_ProjectRoot.SelectedChildObject.FileList;
		}

		protected override void ChildFileList_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only this property name triggers a refresh. Other changes on the object are ignored.
			if (e.PropertyName == "ChildFileList")
			{
				this.m_ViewModel.FileList = this.m_ProjectRoot.SelectedChildObject.FileList;
				this.HandleFileListPropertyChanged();
			}
		}

		protected override void RootFileList_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "RootFileList")
			{
				this.m_ViewModel.FileList = this.m_ProjectRoot.SelectedRootObject.FileList;
				this.HandleFileListPropertyChanged();
			}
		}

		protected override void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedFile")
			{
				this.HandleSelectedFilePropertyChanged();
			}
			if (e.PropertyName == "FileList")
			{
				this.HandleFileListPropertyChanged();
			}
		}

		private void SelectedFilter_PropertyChanged(object sender, EventArgs e)
		{
			// With a single adapter there is nothing to choose, so only a real choice among
			// several enables Open here.
			if (this.m_AdapterFilterComboBox.Items.Count > 1)
			{
				this.m_OpenButton.Enabled = true;
			}
		}

		private void AnyFilesChecked_PropertyChanged(object sender, FileCheckedEventArgs e)
		{
		}

		private void HandleFileListPropertyChanged()
		{
			this.m_FilesTableLayoutPanel.Visible = false;
			this.splitContainer1.Panel2.Visible = false;
			// The adapter list is rebuilt from scratch below, one UpdateFilterList call per
			// displayed file, so that it only offers adapters for files in the current folder.
			this.m_AdapterFilterComboBox.Items.Clear();
			this.m_FilesTableLayoutPanel.Controls.Clear();
			// With a preselection, DisplayFileList and SelectedFiles are kept as given so the
			// preselected files stay checked.
			if (!this.m_IsFilesPreSelected && this.m_ViewModel != null)
			{
				this.m_ViewModel.DisplayFileList = this.UpdateDisplayFileList();
				this.m_ViewModel?.SelectedFiles?.Clear();
			}
			// An empty folder leaves the table and Panel2 hidden, since both were hidden above.
			if (this.m_ViewModel?.DisplayFileList == null || !this.m_ViewModel.DisplayFileList.Any<ConnectedFile>())
			{
				return;
			}
			this.m_NameLabel.UseWaitCursor = false;
			this.m_NameLabel.Cursor = Cursors.Arrow;
			this.m_FilesTableLayoutPanel.Controls.Add(this.m_NameLabel, 1, 0);
			this.m_SequenceLabel.UseWaitCursor = false;
			this.m_SequenceLabel.Cursor = Cursors.Arrow;
			this.m_FilesTableLayoutPanel.Controls.Add(this.m_SequenceLabel, 2, 0);
			this.m_SizeLabel.UseWaitCursor = false;
			this.m_SizeLabel.Cursor = Cursors.Arrow;
			this.m_FilesTableLayoutPanel.Controls.Add(this.m_SizeLabel, 3, 0);
			this.m_LastUpdatedByLabel.UseWaitCursor = false;
			this.m_LastUpdatedByLabel.Cursor = Cursors.Arrow;
			// The data rows put the date in column 4 and the editor in column 5. These header
			// placements match that layout, whatever InitializeComponent set earlier.
			this.m_FilesTableLayoutPanel.Controls.Add(this.m_LastUpdatedByLabel, 5, 0);
			this.m_lastUpdatedLabel.UseWaitCursor = false;
			this.m_lastUpdatedLabel.Cursor = Cursors.Arrow;
			this.m_FilesTableLayoutPanel.Controls.Add(this.m_lastUpdatedLabel, 4, 0);
			this.m_FilesTableLayoutPanel.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
			int num = 1;
			Font font = new Font("Segoe UI", 8.125f, FontStyle.Regular, GraphicsUnit.Point, 0);
			bool disableEvents = true;
			foreach (ConnectedFile current in this.m_ViewModel.DisplayFileList)
			{
				bool isChecked = this.IsSelected(current);
				// ListIndex is the row's position in DisplayFileList (the row number minus the
				// header row). UpdateCheckBoxes reads DisplayFileList[ListIndex], so this index
				// must stay in step with what the row shows.
				this.m_FilesTableLayoutPanel.Controls.Add(new SingleFileControl(this.m_ViewModel, num - 1, isChecked, disableEvents)
				{
					Dock = DockStyle.Fill
				}, 0, num);
				this.m_FilesTableLayoutPanel.Controls.Add(new Label
				{
					Dock = DockStyle.Fill,
					Margin = new Padding(3),
					Padding = new Padding(3),
					Text = current.Name,
					TextAlign = ContentAlignment.MiddleLeft,
					Font = font
				}, 1, num);
				this.m_FilesTableLayoutPanel.Controls.Add(new Label
				{
					Dock = DockStyle.Fill,
					Margin = new Padding(3),
					Padding = new Padding(3),
					Text = current.Sequence.ToString(),
					TextAlign = ContentAlignment.MiddleCenter,
					Font = font
				}, 2, num);
				this.m_FilesTableLayoutPanel.Controls.Add(new Label
				{
					Dock = DockStyle.Fill,
					Margin = new Padding(3),
					Padding = new Padding(3),
					Text = current.Size.ToString(),
					TextAlign = ContentAlignment.MiddleLeft,
					Font = font
				}, 3, num);
				this.m_FilesTableLayoutPanel.Controls.Add(new Label
				{
					Dock = DockStyle.Fill,
					Margin = new Padding(3),
					Padding = new Padding(3),
					Text = current.Modified.ToShortDateString() + " " + current.Modified.ToShortTimeString(),
					TextAlign = ContentAlignment.MiddleLeft,
					Font = font
				}, 4, num);
				this.m_FilesTableLayoutPanel.Controls.Add(new Label
				{
					Dock = DockStyle.Fill,
					Margin = new Padding(3),
					Padding = new Padding(3),
					Text = current.ModifiedBy,
					TextAlign = ContentAlignment.MiddleLeft,
					Font = font
				}, 5, num);
				num++;
				this.UpdateFilterList(current.Name);
			}
			this.m_FilesTableLayoutPanel.Size = this.m_TableContentPanel.Size;
			// Above autosizeLimit rows the table stops growing and keeps the content panel's size,
			// so AutoScroll shows a scrollbar. For example, 13 files give a fixed-size table and
			// 12 files an autosized one.
			if (this.m_ViewModel.DisplayFileList.Count > SelectFileControl.autosizeLimit)
			{
				this.m_FilesTableLayoutPanel.AutoSize = false;
			}
			else
			{
				this.m_FilesTableLayoutPanel.AutoSize = true;
			}
			if (this.m_IsFilesPreSelected)
			{
				this.UpdateCheckBoxes();
				this.m_OpenButton.Enabled = true;
			}
			if (this.m_ViewModel.DisplayFileList.Any<ConnectedFile>())
			{
				this.splitContainer1.Panel2.Visible = true;
				this.m_FilesTableLayoutPanel.Visible = true;
			}
		}

		/// <summary>
		/// Sorting does not rebuild the table. It rewrites the existing controls by grid position,
		/// row 1 onward, so row n shows DisplayFileList[n-1] again. This only holds if the table
		/// was built from a list with the same number of entries.
		/// </summary>
		private void UpdateAndReOrderFilesTablelayoutpanel()
		{
			int num = 1;
			foreach (ConnectedFile current in this.m_ViewModel.DisplayFileList)
			{
				int column = 0;
				// Column 0 of each data row holds the SingleFileControl, and columns 1–5 hold the
				// name, version, size, date and editor labels, in the same layout
				// HandleFileListPropertyChanged builds.
				SingleFileControl singleFileControl = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as SingleFileControl;
				if (this.IsSelected(current))
				{
					singleFileControl.CheckCheckBox();
				}
				else
				{
					singleFileControl.UncheckCheckBox();
				}
				column++;
				Label label = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as Label;
				label.Text = current.Name;
				column++;
				Label label2 = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as Label;
				label2.Text = current.Sequence.ToString();
				column++;
				Label label3 = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as Label;
				label3.Text = current.Size.ToString();
				column++;
				Label label4 = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as Label;
				label4.Text = current.Modified.ToShortDateString() + " " + current.Modified.ToShortTimeString();
				column++;
				Label label5 = this.m_FilesTableLayoutPanel.GetControlFromPosition(column, num) as Label;
				label5.Text = current.ModifiedBy;
				num++;
			}
		}

		private Collection<ConnectedFile> UpdateDisplayFileList()
		{
			Collection<ConnectedFile> collection = new Collection<ConnectedFile>();
			if (this.m_ViewModel.FileList == null || !this.m_ViewModel.FileList.Any<ConnectedFile>())
			{
				return collection;
			}
			foreach (ConnectedFile current in this.m_ViewModel.FileList)
			{
				if (this.HasLegalExtension(current.Name))
				{
					collection.Add(current);
				}
			}
			return collection;
		}

		private void HandleSelectedFilePropertyChanged()
		{
			this.UpdateAdapterFilter();
			// An empty SelectedFile means nothing is chosen, so the adapter picker is hidden and
			// Open is disabled.
			if (this.m_ViewModel.SelectedFile == string.Empty)
			{
				this.m_OpenButton.Enabled = false;
				this.m_AdapterFilterComboBox.Visible = false;
				this.m_AdapterFilterLabel.Visible = false;
				this.m_OpenButton.Enabled = false;
			}
			else if (this.m_AdapterFilterComboBox.Items.Count == 1)
			{
				this.m_AdapterFilterLabel.Visible = false;
				this.m_AdapterFilterComboBox.Visible = false;
				// With one adapter it is picked silently and the picker stays hidden.
				this.m_AdapterFilterComboBox.SelectedItem = this.m_AdapterFilterComboBox.Items[0];
				this.m_OpenButton.Enabled = true;
			}
			else if (this.m_AdapterFilterComboBox.Items.Count > 1)
			{
				this.m_AdapterFilterComboBox.Visible = true;
				this.m_AdapterFilterLabel.Visible = true;
				this.m_AdapterFilterComboBox.SelectedItem = this.m_AdapterFilterComboBox.Items[0];
				this.m_OpenButton.Enabled = true;
			}
			// Checkbox enabling is recalculated after every selection change.
			this.UpdateCheckBoxes();
		}

		private void UpdateCheckBoxes()
		{
			for (int i = 0; i < this.m_FilesTableLayoutPanel.Controls.Count; i++)
			{
				SingleFileControl singleFileControl = this.m_FilesTableLayoutPanel.Controls[i] as SingleFileControl;
				if (singleFileControl != null)
				{
					// Checkbox rules are applied in this order. With nothing selected, and outside
					// a re-import, every box is enabled. In single-select mode only the selected
					// file stays enabled. Otherwise, once one file is chosen, only files with the
					// same extension as SelectedFile stay enabled. For example, with "a.xml"
					// selected, "b.dwg" is disabled and "c.xml" is enabled.
					if (this.m_ViewModel.SelectedFiles.Count == 0 && !this.m_IsReImport)
					{
						singleFileControl.EnableCheckBox();
					}
					else if (!this.m_ViewModel.AllowMultiselect && this.OtherThanSelected(this.m_ViewModel.DisplayFileList[singleFileControl.ListIndex].Name))
					{
						singleFileControl.DisableCheckBox();
					}
					else if (this.m_ViewModel.SelectedFiles.Count >= 1 && this.ExtensionOtherThanSelected(this.m_ViewModel.DisplayFileList[singleFileControl.ListIndex].Name))
					{
						singleFileControl.DisableCheckBox();
					}
					else
					{
						singleFileControl.EnableCheckBox();
					}
				}
			}
		}

		private void UpdateAdapterFilter()
		{
			// When no file is selected, or there is no selection list, the adapter list is left
			// unchanged.
			if (this.m_ViewModel?.SelectedFile == string.Empty || this.m_ViewModel?.SelectedFiles == null)
			{
				return;
			}
			if (this.m_ViewModel.SelectedFiles.Count == 0)
			{
				this.m_AdapterFilterComboBox.Items.Clear();
				foreach (ConnectedFile current in this.m_ViewModel?.DisplayFileList)
				{
					this.UpdateFilterList(current.Name);
				}
			}
			// When exactly one file is selected, the adapter list is narrowed to that file's
			// adapters only.
			if (this.m_ViewModel?.SelectedFiles?.Count == 1)
			{
				this.m_AdapterFilterComboBox.Items.Clear();
				this.UpdateFilterList(this.m_ViewModel.SelectedFile);
			}
		}

		private bool ExtensionOtherThanSelected(string file)
		{
			// The comparison goes by Path.GetExtension, which is case-sensitive, so ".XML" and
			// ".xml" count as different here.
			return !(this.m_ViewModel.SelectedFile == string.Empty) && Path.GetExtension(this.m_ViewModel.SelectedFile) != Path.GetExtension(file);
		}

		private bool OtherThanSelected(string file)
		{
			return this.m_ViewModel.SelectedFile != file;
		}

		private string GenerateSelectedFilesText()
		{
			string text = string.Empty;
			foreach (ConnectedFile current in this.m_ViewModel.SelectedFiles)
			{
				string text2 = text;
				// Each name is quoted and followed by a space. For example, a.xml and b.dwg give
				// "\"a.xml\" \"b.dwg\" ".
				text = text2 + "\"" + current.Name + "\" ";
			}
			return text;
		}

		private List<string> FindAdapterFilter(string fileName)
		{
			string fileExtension = this.GetFileExtension(fileName);
			// The match is a case-insensitive substring test on the extension including its dot.
			// For example, "road.XML" gives ".xml", which matches "LandXML (*.xml)|*.xml".
			List<string> result = this.m_ViewModel.AdapterFilterList.Where((string filter) => filter.ToLower().Contains(fileExtension.ToLower())).ToList<string>();
			return result;
		}

		private string GetFileExtension(string fileName)
		{
			// The text from the last dot onward is the extension. For example, "a.b.dwg" gives
			// ".dwg". With no dot the result is string.Empty.
			int num = fileName.LastIndexOf('.');
			string result = string.Empty;
			if (num >= 0)
			{
				result = fileName.Substring(num);
			}
			return result;
		}

		private void UpdateFilterList(string file)
		{
			List<string> list = this.FindAdapterFilter(file);
			if (!list.Any<string>())
			{
				return;
			}
			foreach (string current in list)
			{
				// One entry per filter is kept even though this runs once per file.
				if (!this.m_AdapterFilterComboBox.Items.Contains(current))
				{
					this.m_AdapterFilterComboBox.Items.Add(current);
				}
			}
			// LandXML is moved to index 0 because HandleSelectedFilePropertyChanged preselects
			// Items[0], making it the default for XML files.
			if (Path.GetExtension(file).ToUpper() == ".XML")
			{
				int num = this.m_AdapterFilterComboBox.Items.IndexOf("LandXML (*.xml)|*.xml");
				if (num < 0)
				{
					return;
				}
				string text = this.m_AdapterFilterComboBox.Items[num].ToString();
				this.m_AdapterFilterComboBox.Items.RemoveAt(num);
				this.m_AdapterFilterComboBox.Items.Insert(0, text);
			}
		}

		private int FindAdapterFilterIndex(string file)
		{
			// The match here is case-sensitive, unlike FindAdapterFilter. When nothing matches,
			// the result equals the item count, which is one past the last valid index.
			int num = 0;
			string fileExtension = this.GetFileExtension(file);
			foreach (string text in this.m_AdapterFilterComboBox.Items)
			{
				if (text.Contains(fileExtension))
				{
					break;
				}
				num++;
			}
			return num;
		}

		private bool HasLegalExtension(string file)
		{
			List<string> list = this.FindAdapterFilter(file);
			return list.Any<string>();
		}

		private bool IsSelected(ConnectedFile file)
		{
			// A null selection list counts as not selected.
			return this.m_ViewModel.SelectedFiles != null && this.m_ViewModel.SelectedFiles.Contains(file);
		}

		private void m_OpenButton_Click(object sender, EventArgs e)
		{
			// With no adapter chosen, the view model's AdapterFilter keeps its earlier value.
			if (this.m_AdapterFilterComboBox.SelectedItem != null)
			{
				this.m_ViewModel.AdapterFilter = this.m_AdapterFilterComboBox.SelectedItem.ToString();
			}
			// The rows are cleared before the flag is raised, so the host reacting to
			// FileControlOpen finds an empty table.
			this.m_FilesTableLayoutPanel.Controls.Clear();
			this.m_ViewModel.FileControlOpen = true;
		}

		private void m_CancelButton_Click(object sender, EventArgs e)
		{
			this.m_FilesTableLayoutPanel.Controls.Clear();
			this.m_ViewModel.FileControlCancel = true;
		}

		private void listBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			Graphics graphics = e.Graphics;
			// Selected items get a light-blue background, and other items keep the item's own back
			// colour.
			Brush brush = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Brushes.LightBlue : new SolidBrush(e.BackColor);
			graphics.FillRectangle(brush, e.Bounds);
			e.Graphics.DrawString(this.m_AdapterFilterComboBox.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds, StringFormat.GenericDefault);
			e.DrawFocusRectangle();
		}

		private void m_NameLabel_MouseClick(object sender, MouseEventArgs e)
		{
			// Clicking a header toggles direction, starting ascending unless the last sort was on
			// this column. Files with the same name show the highest version first.
			if (this.m_SortOrder != SelectFileControlBase.LastSortOrder.NameOrdered)
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderBy((ConnectedFile x) => x?.Name).ThenByDescending((ConnectedFile x) => x?.Sequence).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.NameOrdered;
			}
			else
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderByDescending((ConnectedFile x) => x?.Name).ThenByDescending((ConnectedFile x) => x?.Sequence).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.NameOrderByDescending;
			}
			// Rows are rewritten first, then checkbox enabling is reapplied, because the rule
			// depends on which file each row now shows.
			this.UpdateAndReOrderFilesTablelayoutpanel();
			this.UpdateCheckBoxes();
		}

		private void m_SizeLabel_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.m_SortOrder != SelectFileControlBase.LastSortOrder.SizeOrdered)
			{
				// Sorting by size has no tie-break, so equal sizes keep their relative order
				// because OrderBy is stable.
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderBy((ConnectedFile x) => x?.Size).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.SizeOrdered;
			}
			else
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderByDescending((ConnectedFile x) => x?.Size).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.SizeOrderByDescending;
			}
			this.UpdateAndReOrderFilesTablelayoutpanel();
			this.UpdateCheckBoxes();
		}

		private void m_lastUpdatedLabel_MouseClick(object sender, MouseEventArgs e)
		{
			// Date starts newest-first, the opposite of the other columns.
			if (this.m_SortOrder != SelectFileControlBase.LastSortOrder.LastUpdatedOrderByDescending)
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderByDescending((ConnectedFile x) => x?.Modified).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.LastUpdatedOrderByDescending;
			}
			else
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderBy((ConnectedFile x) => x?.Modified).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.LastUpdatedOrdered;
			}
			this.UpdateAndReOrderFilesTablelayoutpanel();
			this.UpdateCheckBoxes();
		}

		private void m_LastUpdatedByLabel_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.m_SortOrder != SelectFileControlBase.LastSortOrder.LastUpdatedByOrdered)
			{
				// Files by the same editor are ordered oldest-first in both directions.
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderBy((ConnectedFile x) => x?.ModifiedBy).ThenBy((ConnectedFile x) => x?.Modified).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.LastUpdatedByOrdered;
			}
			else
			{
				this.m_ViewModel.DisplayFileList = new Collection<ConnectedFile>(this.m_ViewModel.DisplayFileList.OrderByDescending((ConnectedFile x) => x?.ModifiedBy).ThenBy((ConnectedFile x) => x?.Modified).ToList<ConnectedFile>());
				this.m_SortOrder = SelectFileControlBase.LastSortOrder.LastOpdatedByOrderedByDescending;
			}
			this.UpdateAndReOrderFilesTablelayoutpanel();
			this.UpdateCheckBoxes();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent(int dpi)
		{
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProjectFolderTreeView = new Cyvovo.Novapoint.TcConnect.TcUi.FolderExplorerDevEx.VisualTree.ConnectExplorerTreeList();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OpenButton = new System.Windows.Forms.Button();
            this.m_AdapterFilterComboBox = new System.Windows.Forms.ComboBox();
            this.m_AdapterFilterLabel = new System.Windows.Forms.Label();
            this.m_TablePanel = new System.Windows.Forms.Panel();
            this.m_FilesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_NameLabel = new System.Windows.Forms.Label();
            this.m_SizeLabel = new System.Windows.Forms.Label();
            this.m_LastUpdatedByLabel = new System.Windows.Forms.Label();
            this.m_SequenceLabel = new System.Windows.Forms.Label();
            this.m_lastUpdatedLabel = new System.Windows.Forms.Label();
            this.m_Panel2ContentPanel = new System.Windows.Forms.Panel();
            this.m_TableContentPanel = new System.Windows.Forms.Panel();
           ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
           this.splitContainer1.Panel1.SuspendLayout();
           this.splitContainer1.Panel2.SuspendLayout();
           this.splitContainer1.SuspendLayout();
           this.m_FilesTableLayoutPanel.SuspendLayout();
           this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.SplitterWidth = 10;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1MinSize = 250;
            this.splitContainer1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.splitContainer1.Panel1.Controls.Add(this.m_ProjectFolderTreeView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainer1.Panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.splitContainer1.Panel2.Controls.Add(this.m_Panel2ContentPanel);
            this.splitContainer1.Size = new System.Drawing.Size(874, 600);
           this.splitContainer1.SplitterDistance = 200;
           this.splitContainer1.TabIndex = 0;
           this.splitContainer1.Panel2.Visible = false;
            // 
            // m_Panel2ContentPanel
            // 
            this.m_Panel2ContentPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_Panel2ContentPanel.Controls.Add(this.m_CancelButton);
            this.m_Panel2ContentPanel.Controls.Add(this.m_OpenButton);
            this.m_Panel2ContentPanel.Controls.Add(this.m_AdapterFilterLabel);
            this.m_Panel2ContentPanel.Controls.Add(this.m_AdapterFilterComboBox);
            this.m_Panel2ContentPanel.Size = new System.Drawing.Size(674, 600);
            this.m_Panel2ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Panel2ContentPanel.Controls.Add(this.m_TableContentPanel);
            // 
            // m_TableContentPanel
            //
            this.m_TableContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TableContentPanel.Size = new System.Drawing.Size(this.m_Panel2ContentPanel.Size.Width - 10, this.m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(160, dpi));
            this.m_TableContentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_TableContentPanel.Location = new Point(5, 5);
            this.m_TableContentPanel.Controls.Add(this.m_TablePanel);
            // 
            // m_FoldersTreeView
            // 
            ((Control)this.m_ProjectFolderTreeView).Dock = System.Windows.Forms.DockStyle.Fill;
            ((Control)this.m_ProjectFolderTreeView).Location = new System.Drawing.Point(0, 0);
            ((Control)this.m_ProjectFolderTreeView).Name = "m_FoldersTreeView";
            ((Control)this.m_ProjectFolderTreeView).Size = new System.Drawing.Size(200, 350);
            ((Control)this.m_ProjectFolderTreeView).TabIndex = 0;
            // 
            // m_CancelButton
            //
            this.m_CancelButton.Location = new System.Drawing.Point(this.m_Panel2ContentPanel.Size.Width - ScaleHelper.ScaleValue(120, dpi), this.m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(60, dpi));
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(ScaleHelper.ScaleValue(100, dpi), ScaleHelper.ScaleValue(40, dpi));
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            this.m_CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // 
            // m_OpenButton
            // 
            this.m_OpenButton.Location = new System.Drawing.Point(this.m_Panel2ContentPanel.Size.Width - ScaleHelper.ScaleValue(240, dpi), this.m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(60, dpi));
            this.m_OpenButton.Name = "m_OpenButton";
            this.m_OpenButton.Size = new System.Drawing.Size(ScaleHelper.ScaleValue(100, dpi), ScaleHelper.ScaleValue(40, dpi));
            this.m_OpenButton.TabIndex = 5;
            this.m_OpenButton.UseVisualStyleBackColor = true;
            this.m_OpenButton.Click += new System.EventHandler(this.m_OpenButton_Click);
            this.m_OpenButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // 
            // m_AdapterFilterComboBox
            // 
            this.m_AdapterFilterComboBox.FormattingEnabled = true;
            this.m_AdapterFilterComboBox.Location = new System.Drawing.Point(this.m_Panel2ContentPanel.Size.Width -  ScaleHelper.ScaleValue(240, dpi), this.m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(100, dpi));
            this.m_AdapterFilterComboBox.Name = "m_AdapterFilterComboBox";
            this.m_AdapterFilterComboBox.Size = new System.Drawing.Size(ScaleHelper.ScaleValue(220, dpi), ScaleHelper.ScaleValue(35, dpi));
            this.m_AdapterFilterComboBox.TabIndex = 3;
            this.m_AdapterFilterComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_AdapterFilterComboBox.DrawItem += new DrawItemEventHandler(this.listBox_DrawItem);
            this.m_AdapterFilterComboBox.Visible = false;
            this.m_AdapterFilterComboBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // 
            // m_AdapterFilterLabel
            // 
            this.m_AdapterFilterLabel.AutoSize = true;
            this.m_AdapterFilterLabel.Font = new System.Drawing.Font("Segoe UI", 10.125f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AdapterFilterLabel.Text = "Please select which adapter to use:";
            this.m_AdapterFilterLabel.Location = new System.Drawing.Point(this.m_Panel2ContentPanel.Size.Width -  ScaleHelper.ScaleValue(240, dpi), this.m_Panel2ContentPanel.Size.Height - ScaleHelper.ScaleValue(130, dpi));
            this.m_AdapterFilterLabel.Name = "m_AdapterFilterLabel";
            this.m_AdapterFilterLabel.Visible = false;
            this.m_AdapterFilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            // 
            // m_TablePanel
            //
            this.m_TablePanel.AutoSize = true;
            this.m_TablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TablePanel.Location = new System.Drawing.Point(2, 3);
            this.m_TablePanel.Name = "m_TablePanel";
            this.m_TablePanel.Controls.Add(this.m_FilesTableLayoutPanel);
            // 
            // m_FilesTableLayoutPanel
            // 
            this.m_FilesTableLayoutPanel.AutoScroll = true;
            this.m_FilesTableLayoutPanel.AutoSize = true;
            this.m_FilesTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_FilesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_FilesTableLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
            this.m_FilesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3);
            this.m_FilesTableLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FilesTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.None;
            this.m_FilesTableLayoutPanel.ColumnCount = 6;
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(20, dpi)));
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(60, dpi)));
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(70, dpi)));
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(150, dpi)));
            this.m_FilesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(150, dpi)));
            this.m_FilesTableLayoutPanel.Controls.Add(this.m_NameLabel, 1, 0);
            this.m_FilesTableLayoutPanel.Controls.Add(this.m_SequenceLabel, 2, 0);
            this.m_FilesTableLayoutPanel.Controls.Add(this.m_SizeLabel, 3, 0);
            this.m_FilesTableLayoutPanel.Controls.Add(this.m_LastUpdatedByLabel, 4, 0);
            this.m_FilesTableLayoutPanel.Controls.Add(this.m_lastUpdatedLabel, 5, 0);
            this.m_FilesTableLayoutPanel.Location = new System.Drawing.Point(2, 3);
            this.m_FilesTableLayoutPanel.Name = "m_FilesTableLayoutPanel";
            this.m_FilesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, ScaleHelper.ScaleValue(29, dpi)));
            this.m_FilesTableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddRows;
            this.m_FilesTableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_FilesTableLayoutPanel.TabIndex = 0;
            this.m_FilesTableLayoutPanel.Visible = false;
            // 
            // m_NameLabel
            // 
            this.m_NameLabel.AutoSize = true;
            this.m_NameLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_NameLabel.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_NameLabel.Margin = new System.Windows.Forms.Padding(3);
            this.m_NameLabel.Padding = new System.Windows.Forms.Padding(3);
            this.m_NameLabel.Location = new System.Drawing.Point(52, 0);
            this.m_NameLabel.Name = "m_NameLabel";
            this.m_NameLabel.Size = new System.Drawing.Size(293, 329);
            this.m_NameLabel.TabIndex = 0;
            this.m_NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_SequenceLabel
            // 
            this.m_SequenceLabel.AutoSize = true;
            this.m_SequenceLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_SequenceLabel.Margin = new System.Windows.Forms.Padding(3);
            this.m_SequenceLabel.Padding = new System.Windows.Forms.Padding(3);
            this.m_SequenceLabel.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SequenceLabel.Location = new System.Drawing.Point(310, 0);
            this.m_SequenceLabel.Name = "m_SequenceLabel";
            this.m_SequenceLabel.Size = new System.Drawing.Size(100, 329);
            this.m_SequenceLabel.TabIndex = 1;
            this.m_SequenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_SizeLabel
            // 
            this.m_SizeLabel.AutoSize = true;
            this.m_SizeLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_SizeLabel.Margin = new System.Windows.Forms.Padding(3);
            this.m_SizeLabel.Padding = new System.Windows.Forms.Padding(3);
            this.m_SizeLabel.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SizeLabel.Location = new System.Drawing.Point(310, 0);
            this.m_SizeLabel.Name = "m_SizeLabel";
            this.m_SizeLabel.Size = new System.Drawing.Size(100, 329);
            this.m_SizeLabel.TabIndex = 1;
            this.m_SizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_LastUpdatedByLabel
            //
            this.m_LastUpdatedByLabel.AutoSize = true;
            this.m_LastUpdatedByLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_LastUpdatedByLabel.Margin = new System.Windows.Forms.Padding(3);
            this.m_LastUpdatedByLabel.Padding = new System.Windows.Forms.Padding(3);
            this.m_LastUpdatedByLabel.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LastUpdatedByLabel.Location = new System.Drawing.Point(416, 0);
            this.m_LastUpdatedByLabel.Name = "m_LastUpdatedByLabel";
            this.m_LastUpdatedByLabel.Size = new System.Drawing.Size(145, 329);
            this.m_LastUpdatedByLabel.TabIndex = 2;
            this.m_LastUpdatedByLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lastUpdatedLabel
            //
			this.m_lastUpdatedLabel.AutoSize = true;
			this.m_lastUpdatedLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_lastUpdatedLabel.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lastUpdatedLabel.Margin = new System.Windows.Forms.Padding(3);
			this.m_lastUpdatedLabel.Padding = new System.Windows.Forms.Padding(3);
			this.m_lastUpdatedLabel.Location = new System.Drawing.Point(572, 0);
			this.m_lastUpdatedLabel.Name = "m_lastUpdatedLabel";
			this.m_lastUpdatedLabel.Size = new System.Drawing.Size(145, 329);
			this.m_lastUpdatedLabel.TabIndex = 3;
			this.m_lastUpdatedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			            
            // 
            // SelectFileControl
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "SelectFileControl";
            this.Size = new System.Drawing.Size(874, 600);
           this.splitContainer1.Panel1.ResumeLayout(false);
           this.splitContainer1.Panel2.ResumeLayout(false);
           this.splitContainer1.Panel2.PerformLayout();
           ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
           this.splitContainer1.ResumeLayout(false);
           this.m_FilesTableLayoutPanel.ResumeLayout(false);
           this.m_FilesTableLayoutPanel.PerformLayout();
           this.ResumeLayout(false);
		}
	}
}
