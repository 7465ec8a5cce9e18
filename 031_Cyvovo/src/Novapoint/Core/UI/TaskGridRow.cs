using System;
using System.Diagnostics;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using Cyvovo.Core.Model;
using Cyvovo.Core.Utils;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Novapoint.Core.UI.Utils;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// <see cref="QueryGridRowBase">Query row</see> representing a specific <see cref="QuadriTaskDefinition">task definition</see>
	/// </summary>
	internal sealed class TaskGridRow : QueryGridRowBase
	{
		#region Constants

		/// <summary>
		/// The index of the name column
		/// </summary>
		public const int ColumnIndexName = 0;

		/// <summary>
		/// The index of the date column
		/// </summary>
		public const int ColumnIndexDate = 1;

		/// <summary>
		/// The index of the type column
		/// </summary>
		public const int ColumnIndexType = 2;

		/// <summary>
		/// The index of the path column
		/// </summary>
		public const int ColumnIndexPath = 3;

		/// <summary>
		/// The index of the model column
		/// </summary>
		public const int ColumnIndexModel = 4;

		private static System.Drawing.Image m_DefaultIcon;

		#endregion

		#region Construction

		/// <summary>
		/// Creates a new <see cref="TaskGridRow"/> for the specified task definition
		/// </summary>
		/// <param name="setup">The setup used for rendering etc.</param>
		/// <param name="taskDef">The task definition managed by this row</param>
		public TaskGridRow(ModelQuerySetup setup, QuadriTaskDefinition taskDef)
			: base(setup)
		{
			if (taskDef == null) throw new ArgumentNullException(nameof(taskDef));
			TaskDefinition = taskDef;
			TaskDefinition.Changed += TaskDef_Changed;
			BuildTaskPath();
			CheckState = GridSetup.QueryController.GetTaskCheckState(TaskDefinition);
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Applies the specified filter string to the row
		/// </summary>
		/// <param name="filterText">The filter text</param>
		/// <param name="groupColumn">The current group column used for organizing</param>
		/// <param name="showEmptyRows">Indicates whether empty rows should be shown</param>
		public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
		{
			// A task with no executions is hidden unless empty rows are shown; the text filter is
			// then skipped.
			var filterOut = !showEmptyRows && TaskDefinition.Executions.Count == 0;
			// if there is filtertext, filter more out
			if (!filterOut && !string.IsNullOrEmpty(filterText))
			{
				// The filter text matches case-insensitively as a substring of the name,
				// description, type tag, type id or folder path; the row is hidden only if none of
				// these contain it.
				if (TaskDefinition.Name.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
				{
					// searched text was not found in name
					if (TaskDefinition.Description.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
					{
						// searched text was not found in description
						if (TaskDefinition.TaskTypeTag.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
						{
							// searched text was not found in task type
							if (TaskDefinition.TaskTypeID.ToString().IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
							{
								// searched text was not found in type id
								if (m_TaskPath.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) == -1)
								{
									// searched text was not found in path
									filterOut = true;
								}
							}
						}
					}
				}
			}
			SetFilteredOut(filterOut);
		}

		/// <summary>
		/// Gets the raw (not converted) value for the specified column
		/// </summary>
		/// <param name="column">The column</param>
		/// <returns>The value of the specified column</returns>
		public override object GetCellValue(GridColumn column)
		{
			if (column == GridSetup.ColumnName)
			{
				// NaturalComparedString makes sorting by name or path put numbers in natural
				// order; null becomes an empty string so sorting does not meet null.
				return new NaturalComparedString(TaskDefinition.Name ?? string.Empty);
			}
			if (column == GridSetup.ColumnDateModified)
			{
				var date = TaskDefinition.LastModified;
				// DateTime.MinValue marks "no date", so it gives a null cell, which
				// DrawVirtualCell leaves blank.
				if (DateTime.MinValue == date)
				{
					return null;
				}
				return TaskDefinition.LastModified;
			}
			if (column == GridSetup.ColumnType)
			{
				return TypeText;
			}
			if (column == GridSetup.ColumnPath)
			{
				return new NaturalComparedString(m_TaskPath ?? string.Empty);
			}
			if (column == GridSetup.ColumnModel)
			{
				return TaskDefinition.Model.Name;
			}
			return base.GetCellValue(column);
		}

		/// <summary>
		/// notifies the row that the checkstate should be updated from the <see cref="QuadriFeatureQueryController"/> to the grid
		/// </summary>
		public override void UpdateCheckState()
		{
			base.CheckState = GridSetup.QueryController.GetTaskCheckState(TaskDefinition);
			base.UpdateCheckState();
		}

		/// <summary>
		/// Gets the path of the task in the <see cref="QuadriTaskTree"/>
		/// </summary>
		public string TaskPath
		{
			get => m_TaskPath;
			private set
			{
				// Column change notification is raised only when the path text actually differs.
				if (value != m_TaskPath)
				{
					m_TaskPath = value;
					NotifyColumnValueChanged(GridSetup.ColumnPath);
				}
			}
		}

		#endregion

		#region Private Members

		// the path of the task
		private string m_TaskPath;

		// the number of features in the result of the task
		private int m_ResultCount = -1;

		public TaskGridSetup GridSetup => (TaskGridSetup)Setup.GridSetup;

		#endregion

		#region Overridden

		/// <inheritdoc />
		protected override System.Drawing.Image GetCellImage(GridColumn column)
		{
			if (column != GridSetup.ColumnName)
			{
				return base.GetCellImage(column);
			}
			return Icon;
		}

		/// <inheritdoc />
		protected override void DrawRowForeground(RenderingContext context, System.Drawing.Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
		{
			base.DrawRowForeground(context, bounds, columns, textFormats);
		}

		/// <inheritdoc />
		protected override void DrawVirtualCell(RenderingContext context, GridColumn column, object value, System.Drawing.Font font, System.Drawing.Image image, System.Drawing.Rectangle bounds, bool selected, TextFormattingInformation textFormat, System.Drawing.Color foreColor)
		{
			// A missing date draws nothing, not even the default cell background text.
			if (column == GridSetup.ColumnDateModified && value == null) return;
			base.DrawVirtualCell(context, column, value, font, image, bounds, selected, textFormat, foreColor);
			if (column == GridSetup.ColumnName)
			{
				// draw result count
				var size = IndependentText.MeasureText(context.Graphics, (value?.ToString()) + "   ", font, textFormat);
				if (image != null)
				{
					// The icon sits before the text, so its width plus a two-pixel gap moves the
					// count further right.
					size.Width += image.Width + 2;
				}
				var countBounds = new System.Drawing.Rectangle(bounds.X + size.Width, bounds.Y, bounds.Width, bounds.Height);
				// Clipping to the cell keeps the count inside it; if the name already fills the
				// cell the width is zero and the count is not drawn.
				countBounds.Intersect(bounds);
				var countText = string.Format("({0})", ResultCount);
				size = IndependentText.MeasureText(context.Graphics, countText, font, textFormat);
				// The count is drawn whole or not at all.
				if (size.Width <= countBounds.Width)
				{
					IndependentText.DrawText(context.Graphics, countText, font, countBounds, textFormat, System.Drawing.SystemColors.GrayText);
				}

				// draw date
				if (GridSetup.ViewMode == QueryGridViewModes.Compact)
				{
					string dateString;
					var lastMod = TaskDefinition.LastModified;
					if (lastMod == DateTime.MinValue)
					{
						return;
					}
					else
					{
						var now = DateTime.Now;
						// Today shows only the time, yesterday a fixed word, and anything else the
						// short date; all use local time.
						if (lastMod.Date == now.Date)
						{
							// is today
							dateString = lastMod.ToShortTimeString();
						}
						else if (lastMod.Date == now.AddDays(-1).Date)
						{
							// is yesterday
							dateString = Resources.DateDescriptionYesterday;
						}
						else
						{
							// dont know
							dateString = lastMod.ToShortDateString();
						}
					}

					var textFormatDate = TextFormattingInformation.CreateFormattingInformation(false, false,
						System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center, false);

					var cellBounds = new System.Drawing.Rectangle(bounds.Location, new System.Drawing.Size(bounds.Width - 4, bounds.Height));

					var dateSize = IndependentText.MeasureText(context.Graphics, "  " + dateString, context.Font, textFormatDate);
					// The date is right-aligned 4 pixels from the cell edge and skipped when it
					// would overlap the count text.
					if (!countBounds.IsEmpty && countBounds.X + size.Width < cellBounds.Right - dateSize.Width)
					{
						IndependentText.DrawText(context.Graphics, dateString, context.Font, cellBounds, textFormatDate, System.Drawing.SystemColors.GrayText);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override string GetTooltipText(System.Drawing.Point position)
		{
			var text = base.GetTooltipText(position);
			if (text == null)
			{
				// A tooltip from the base row takes priority; this one is built only when the base
				// returns null.
				text = string.Format("{0}: {1}\n" + "{2}: {3}\n" + "{4}: {5}\n" + "{6}: {7}\n" + "{8}: {9}\n" + "{10}: {11}\n" + "{12}: {13}",
									 Resources.GridColumn_Name, TaskDefinition.Name, 
									 Resources.GridColumn_Description, TaskDefinition.Description,
									 Resources.GridColumn_DateModified, DateTime.MinValue == TaskDefinition.LastModified ? "" : TaskDefinition.LastModified.ToString("G"),
									 Resources.GridColumn_TaskType, this.TypeText,
									 Resources.TaskGridRow_GetTooltipText_Number_of_features_in_result, ResultCount,
									 Resources.GridColumn_Folder, m_TaskPath,
		                             Resources.GridColumn_Model, TaskDefinition.Model.Name);
			}
			return text;
		}

		/// <inheritdoc />
		protected override void OnCheckedChanged()
		{
			base.OnCheckedChanged();
			// Grid updates are suspended while the controller changes, and resumed in finally so
			// an exception cannot leave the grid suspended.
			GridSetup.SuspendUpdates();
			try
			{
				GridSetup.QueryController.SetTaskChecked(TaskDefinition, Checked);
			}
			finally
			{
				GridSetup.ResumeUpdates();
			}
		}

		/// <inheritdoc />
		protected override void ReleaseManagedResources()
		{
			if (TaskDefinition != null)
			{
				TaskDefinition.Changed -= TaskDef_Changed;
				TaskDefinition = null;
			}
			base.ReleaseManagedResources();
		}

		/// <inheritdoc />
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				var exec = TaskDefinition.LastExecution;
				// Only a right click within the first 50 pixels of the row triggers this timed
				// query, which is only logged.
				if (exec != null && exec.ResultQuery != null && e.X < 50)
				{
					var stopWatch = new Stopwatch();
					var resultQuery = exec.ResultQuery;
					stopWatch.Start();
					var resultSet = TaskDefinition.Model.RunQuery(resultQuery);
					stopWatch.Stop();
					log4net.LogManager.GetLogger(GetType()).InfoFormat("Result Query contains {0} features. Query spent {1} ms", resultSet.Count, stopWatch.ElapsedMilliseconds);
				}
			}
		}

		#endregion

		#region Private Members

		private void TaskDef_Changed(object sender, EventArgs e)
		{
			RedrawNeeded();
		}

		// builds the task path
		private void BuildTaskPath()
		{
			var path = string.Empty;
			var parentFolder = TaskDefinition.ParentFolder;
			if (parentFolder != null)
			{
				// The loop stops before the root folder, so the root name never appears; a task at
				// the root gets "/".
				while (parentFolder.ParentFolder != null)
				{
					// Prepending builds the path from the top down, e.g. folders A then B give
					// "/A/B".
					path = "/" + parentFolder.Name + path;
					parentFolder = parentFolder.ParentFolder;
				}
			}
			TaskPath = (string.Empty != path) ? path : "/";
		}

		#endregion

		/// <summary>
		/// Gets the underlying <see cref="QuadriTaskDefinition"/> this row represents
		/// </summary>
		public QuadriTaskDefinition TaskDefinition { get; private set; }

		/// <summary>
		/// Gets the textual description of this tasks type
		/// </summary>
		public string TypeText => GridSetup.GetTaskTypeDefinitionName(TaskDefinition.TaskTypeTag);

		/// <summary>
		/// Gets the tasks icon
		/// </summary>
		public System.Drawing.Image Icon => TaskIconUtils.GetIcon(TaskDefinition);

		/// <summary>
		/// Gets the number of features in the tasks result
		/// </summary>
		public int ResultCount
		{
			get
			{
				// -1 means "not counted yet"; the count is computed on first read and then kept,
				// since nothing here resets it.
				if (-1 == m_ResultCount)
				{
					// recount
					m_ResultCount = 0;
					var model = TaskDefinition.Model;
					using (var query = new QuadriSelection(model.ModelId) { FeatureQuery = { SelectAll = true } })
					{
						query.ChoosenTaskDefinitionIds.Add(TaskDefinition.TaskTypeID);
						var resultSet = TaskDefinition.Model.RunQueryInMemory(query);
						m_ResultCount = resultSet.Count;
						(resultSet as IDisposable)?.Dispose();
					}
				}
				return m_ResultCount;
			}
		}

		private System.Drawing.Image GetDefaultIcon()
		{
			return m_DefaultIcon ?? (m_DefaultIcon = ConfigurationResources.task_default_16);
		}
	}
}
