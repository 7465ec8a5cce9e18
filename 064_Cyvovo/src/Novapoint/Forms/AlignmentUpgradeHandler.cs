/*
 * Builds the rows of an alignment upgrade list and lets the user choose a replacement template for
 * each row. AlignmentMigrationItem wraps one task definition. Its constructor marks the item
 * read-only, with a note, when the task is read-only or when an alignment task with a result lacks
 * a previous-version feature or spatial attributes. Read-only relation presentation tasks added
 * later also force read-only. AlignmentRelationViewer shows each item as a checkable row of name,
 * type and note. Clicking the type cell opens a picker of templates that pass
 * IsTemplateValidForUpgrade, applies the chosen one, and reports the new type name to subscribers
 * by task ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TaskUpgrading;
using Cyvovo.Beldalio.Forms;
using Cyvovo.Beldalio.TaskUpgrading;
using Cyvovo.Beldalio.Core;

namespace Cyvovo.Novapoint.Forms
{
	internal class AlignmentMigrationItem : ITaskMigrationItem
	{
		// Apply to all nonAlignment task to not upgrade by default.
		public const String NotAlignmentTemplate = "Other Line";
		public const String DefaultTemplate = "Other Alignment";
		List<QuadriTaskDefinition> _relationTasks = new List<QuadriTaskDefinition>();
		Boolean _requireUpdate;
		String _note;
		String _templateName;
		QuadriTaskDefinition _taskDefinition;
		UpdateStatus _updateStatus;
		String _updateStatusDetailed = String.Empty;
		List<QuadriTaskDefinition> _relationPresentationTasks;

		/// <summary>
		/// Type starts as NotAlignmentTemplate. Each check returns early, so only the first failing
		/// check sets the note. Passing nonAlignment as true skips the feature checks, so such a
		/// task is never made read-only here unless its definition is read-only.
		/// </summary>
		public AlignmentMigrationItem(QuadriTaskDefinition taskDefinition, Boolean nonAlignment)
		{
			_relationPresentationTasks = new List<QuadriTaskDefinition>();
			_taskDefinition = taskDefinition;
			_templateName = NotAlignmentTemplate;
			TargetFeatureType = null;

			// Read-only tasks return before the previous-version feature lookup runs.
			if (_taskDefinition.ReadOnly)
			{
				_requireUpdate = false;
				_updateStatus = UpdateStatus.ReadOnly;
				_note = ConfigurationResources.UpgradeTaskUI_Note_ReadOnly;
				return;
			}

			if (_taskDefinition.HasResult)
			{
				QuadriFeatureItem alignmentFeature =
					AlignmentTaskMigrationProcessing.FindAlignmentFeatureFromPreviousVersion(taskDefinition);
				// If this is not alignment task then skip next check.
				if (!nonAlignment)
				{
					if (alignmentFeature == null)  // For some rare cases the task DatabaseHasResult flag is true but the resulting alignment does not exist
					{
						_requireUpdate = false;
						_updateStatus = UpdateStatus.ReadOnly;
						_note = ConfigurationResources.UpgradeTaskUI_Note_AlignmentWithNoFeature;
						return;
					}
					// A feature that exists but has null or empty spatial attributes is treated
					// like a missing one, with its own note.
					if (alignmentFeature.SpatialAttributes == null ||
						alignmentFeature.SpatialAttributes.Count == 0)
					{
						_requireUpdate = false;
						_updateStatus = UpdateStatus.ReadOnly;
						_note = ConfigurationResources.UpgradeTaskUI_Note_AlignmentWithNoSpatial;
						return;
					}
				}
			}
		}


		/// <summary>
		/// Derived only from the status, so a later UpdateStatus assignment changes it too.
		/// </summary>
		public Boolean IsReadOnly => _updateStatus == UpdateStatus.ReadOnly;

		public String Name => _taskDefinition.Name;

		public String Note
		{
			get => _note;
			// Raises NoteChanged on every assignment, even an unchanged value. The constructor and
			// the Add methods write _note directly, so they raise no event.
			set
			{
				_note = value;
				NoteChanged?.Invoke(this, value);
			}
		}

		public Boolean RequireUpgrade
		{
			get => _requireUpdate;
			// The event fires only when the value actually changes.
			set
			{
				var newValue = value;
				if (newValue != _requireUpdate)
				{
					_requireUpdate = newValue;
					RequrieUpdateChanged?.Invoke(this, newValue);
				}
			}
		}

		public Int32 TaskID => _taskDefinition.TaskTypeID;

		/// <summary>
		/// Holds the template name shown in the type column. The viewer does not write it when a
		/// template is applied; it only updates the cell text.
		/// </summary>
		public String Type
		{
			get => _templateName;
			set => _templateName = value;
		}

		public QuadriFeatureTypeItem TargetFeatureType { get; set; }

		public UpdateStatus UpdateStatus
		{
			get => _updateStatus;
			set
			{
				var newValue = value;
				if (newValue != _updateStatus)
				{
					_updateStatus = newValue;
					StatusChanged?.Invoke(this, newValue);
				}
			}
		}

		/// <summary>
		/// Unlike the other status setters, this one raises no event.
		/// </summary>
		public String UpdateStatusDetailed
		{
			get => _updateStatusDetailed;
			set
			{
				var newValue = value;
				if (newValue != _updateStatusDetailed)
					_updateStatusDetailed = newValue;
			}
		}

		/// <summary>
		/// Both relation lists throw, so callers must not query them on alignment items.
		/// </summary>
		public List<ITaskMigrationItem> Relations => throw new NotSupportedException();

		public List<ITaskMigrationItem> Dependencies => throw new NotSupportedException();

		public QuadriTaskDefinition TaskDefinition => _taskDefinition;

		public List<QuadriTaskDefinition> RelationPresentationTasks => _relationPresentationTasks;

		public event EventHandler<UpdateStatus> StatusChanged;
		public event EventHandler<String> NoteChanged;
		public event EventHandler<Boolean> RequrieUpdateChanged;

		/// <summary>
		/// Does nothing for a null or empty list. Otherwise it scans the whole accumulated list,
		/// including earlier calls, and joins the names of read-only tasks with ", ". For read-only
		/// tasks "A" and "B" the note becomes the resource text followed by "A, B". Any read-only
		/// task forces the item to read-only and unchecked, without raising events.
		/// </summary>
		public void AddRelationPresentationTasks(List<QuadriTaskDefinition> relationPresentationTasks)
		{
			if (relationPresentationTasks != null && relationPresentationTasks.Count > 0)
			{
				_relationPresentationTasks.AddRange(relationPresentationTasks);
				String allNames = "";
				foreach (QuadriTaskDefinition taskDefinition in _relationPresentationTasks)
				{
					if (taskDefinition.ReadOnly)
					{
						String connector = allNames.Length > 0 ? ", " : "";
						allNames += connector + taskDefinition.Name;
					}
				}

				Boolean hasRelationPresentationTasksReadOnly = allNames.Length > 0;
				if (hasRelationPresentationTasksReadOnly)
				{
					_requireUpdate = false;
					_updateStatus = UpdateStatus.ReadOnly;
					_note = ConfigurationResources.UpgradeTaskUI_Note_RelationPresentationTasks_ReadOnly + allNames;
				}
			}
		}

		/// <summary>
		/// The note is rebuilt from this call's list only, not from the accumulated one, and it
		/// replaces any note set earlier, including a read-only note.
		/// </summary>
		public void AddRelationTasks(List<QuadriTaskDefinition> relationTasks)
		{
			if (relationTasks != null && relationTasks.Count > 0)
			{
				_relationTasks.AddRange(relationTasks);
				_note = PredecessorTaskHelper.BuildPredecessorNames(relationTasks);
			}
		}

		/// <summary>
		/// Empty body, so calling it has no effect on alignment items.
		/// </summary>
		public void SetRequireUpgradeToDependencyAndRelationItems(Boolean requireUpgrade)
		{
		}
	}

	class AlignmentRelationViewer : BaseTaskMigrationItemListViewer
	{
		ColumnHeader columnAlignmentName;
		ColumnHeader columnAlignmentType;
		ColumnHeader columnNote;

		public AlignmentRelationViewer() : base()
		{
			Load += AlignmentRelationViewer_Load;
		}

		void AlignmentRelationViewer_Load(Object sender, EventArgs e)
		{
			// Splits the usable width 30/30/40 after a 10-pixel margin. A client width of 510
			// gives 500, so the columns are 150, 150 and 200. The column fields must already exist
			// from InitializeColumn when Load fires.
			var totalWidth = listView.ClientSize.Width - 10;
			columnAlignmentName.Width = (Int32)Math.Floor(totalWidth * 0.3);
			columnAlignmentType.Width = (Int32)Math.Floor(totalWidth * 0.3);
			columnNote.Width = (Int32)Math.Floor(totalWidth * 0.4);
		}

		/// <summary>
		/// The order of the columns fixes the sub-item indices: 0 is name, 1 is type and 2 is note.
		/// ItemClicked relies on the type column being index 1.
		/// </summary>
		protected override void InitializeColumn(ListView listView)
		{
			columnAlignmentName = new ColumnHeader();
			columnAlignmentType = new ColumnHeader();
			columnNote = new ColumnHeader();
			columnAlignmentName.Text = ConfigurationResources.UpgradeTaskUI_AlignmentName;
			columnAlignmentType.Text = ConfigurationResources.UpgradeTaskUI_AlignmentType;
			columnNote.Text = ConfigurationResources.UpgradeTaskUI_AlignmentNote;


			listView.Columns.Add(columnAlignmentName);
			listView.Columns.Add(columnAlignmentType);
			listView.Columns.Add(columnNote);
		}

		/// <summary>
		/// A null item yields a null row. Sub-items are added in column order after the name.
		/// </summary>
		protected override ListViewItem CreateTaskMigrationViewerItem(ITaskMigrationItem item)
		{
			ListViewItem viewItem = null;
			if (item != null)
			{
				viewItem = new ListViewItem(item.Name);
				viewItem.Checked = item.RequireUpgrade;
				viewItem.SubItems.Add(item.Type);
				viewItem.SubItems.Add(item.Note);
			}
			return viewItem;
		}

		protected override void ItemClicked(ListViewItem item, ListViewItem.ListViewSubItem subItem)
		{
			var subItemIndex = item.SubItems.IndexOf(subItem);
			// Is this Type (stylesheet)?
			if (subItemIndex == 1)
			{
				var migrateItem = item.Tag as AlignmentMigrationItem;

				var tempSerializer = new AlignmentTaskSerializer();
				// The temporary serializer is filled from the task's last execution, so the util
				// applies the template on top of the task's current settings.
				tempSerializer.InitializeTemporary(migrateItem.TaskDefinition.LastExecution);
				var util = new AlignmentTaskUpgradeFromTemplateUtil(tempSerializer, migrateItem.TaskDefinition.Model);
				// Flattens every category into (template, category) pairs and keeps only templates
				// that pass the upgrade check.
				IEnumerable<Tuple<Template, TemplateCategory>> allTemplates =
					util.TemplateManager.TemplateCategories.SelectMany(cat => cat.Templates
						.Where(IsTemplateValidForUpgrade)
						.Select(t => Tuple.Create(t, cat)));
				if (SelectTemplateDialog.SelectTemplate(ConfigurationResources.UpgradeTaskUI_AlignmentUpgrade_Caption, ConfigurationResources.UpgradeTaskUI_AlignmentUpgrade_DoneOnConfirm, allTemplates, out var selTemp))
				{
					// The row changes only if the dialog is confirmed and the template is applied
					// successfully. The shown name is the name of the template's folder.
					if (util.ApplyFromTemplate(selTemp))
					{
						var newInfo = GetTaskTemplateInfo(selTemp);
						var newName = Path.GetFileName(newInfo.FileInfo.DirectoryName);
						// Subscribers are notified only when the displayed name actually changes.
						if (subItem.Text != newName)
						{
							subItem.Text = newName;
							/**
							 * Update item associated using TaskID since Alignment
							 * will only go with one Migration item
							 */
							NotifyToSubscriber(migrateItem.TaskID, newName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the template is null, has no TaskInfoContainer, or when that
		/// container's data is not a TaskTemplateInfo. Only the first container is used.
		/// </summary>
		static TaskTemplateInfo GetTaskTemplateInfo(Template template)
		{
			var dataContainer = template?.DataContainers.OfType<TaskInfoContainer>().FirstOrDefault();
			return dataContainer?.Data as TaskTemplateInfo;
		}

		/// <summary>
		/// A template qualifies only if it has task info and its folder name does not contain
		/// NotAlignmentTemplate. Its task file must also hold a task definition under the root.
		/// Finally, its creation mode must be user input, or QuadriXml with the XML template file
		/// present; every other mode is rejected.
		/// </summary>
		static Boolean IsTemplateValidForUpgrade(Template template)
		{
			var taskTemplateInfo = GetTaskTemplateInfo(template);
			if (taskTemplateInfo == null) return false;

			var templateName = Path.GetFileName(taskTemplateInfo.FileInfo.DirectoryName);
            if (templateName.Contains(AlignmentMigrationItem.NotAlignmentTemplate))
			{
				return false;
			}

			// The tree is disposed when the method returns, including on the early false returns.
			using var tree = QuadriTaskTree.CreateFromFile(taskTemplateInfo.FileName, FileAccess.Read);
			var task = tree.Root.SubTaskTypes.OfType<QuadriTaskDefinition>().FirstOrDefault();

			if (task == null)
				return false;

			var tmpSe = new AlignmentTaskSerializer();
			tmpSe.InitializeWithTemplate(task, taskTemplateInfo.FileInfo.DirectoryName);
			var creationMode = tmpSe.CreationMode;
			return
				(creationMode == AlignmentTaskSerializer.CreationModes.TemplateQuadriXml &&
					File.Exists(tmpSe.QuadriXmlTemplateFile))
				|| (creationMode == AlignmentTaskSerializer.CreationModes.TemplateUserInput);
		}
	}
}
