/*
 * Shows task migration items as checkable rows in a six-column list view. InitializeColumn creates
 * the columns, and CreateTaskMigrationViewerItem builds one row per item with its sub-items in the
 * same order as the columns. That shared order is what lets UpdateStatus and UpdateNote address
 * the status and note cells by fixed index. Column widths are recomputed from the control width on
 * load and again after each row is created.
 */
using System;
using System.Windows.Forms;
using Beldalio.Core;
using Cyvovo.Beldalio.Properties;
using Cyvovo.Novapoint.Forms;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Forms
{
    internal class TaskMigrationViewer : BaseTaskMigrationItemListViewer
    {
        /// <summary>
        /// Held as fields so UpdateViewerColumnSize can resize them later; they stay null until
        /// InitializeColumn has run.
        /// </summary>
        ColumnHeader columnCorridorName;
        ColumnHeader columnCorridorFolder;
        ColumnHeader columnAlignmentName;
        ColumnHeader columnAlignmentType;
        ColumnHeader columnNote;
        ColumnHeader columnStatus;

        public TaskMigrationViewer()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            UpdateViewerColumnSize();
        }

        /// <summary>
        /// Splits the control width minus 10 pixels into five columns of 15% and a note column of
        /// 25%, so the shares add up to the whole remainder, and floors each width. For a width of
        /// 410 the base is 400, which gives 60 per column and 100 for the note.
        /// </summary>
        private void UpdateViewerColumnSize()
        {
            // Adjust the column header size automatically to fits the listviewer size
            double totalWidth = this.Width - 10;

            columnCorridorName.Width = (int)Math.Floor(totalWidth * 0.15);
            columnCorridorFolder.Width = (int)Math.Floor(totalWidth * 0.15);
            columnAlignmentName.Width = (int)Math.Floor(totalWidth * 0.15);
            columnAlignmentType.Width = (int)Math.Floor(totalWidth * 0.15);
            columnStatus.Width = (int)Math.Floor(totalWidth * 0.15);
            columnNote.Width = (int)Math.Floor(totalWidth * 0.25);
        }

        /// <summary>
        /// The order of the Add calls fixes the column positions that the sub-items built in
        /// CreateTaskMigrationViewerItem and the indexes used in UpdateStatus and UpdateNote depend
        /// on.
        /// </summary>
        protected override void InitializeColumn(ListView listView)
        {
            // Create column headers
            this.columnCorridorName = new ColumnHeader();
            this.columnCorridorFolder = new ColumnHeader();
            this.columnAlignmentName = new ColumnHeader();
            this.columnAlignmentType = new ColumnHeader();
            this.columnStatus = new ColumnHeader();
            this.columnNote = new ColumnHeader();

            // Assign Title to the column headers
            this.columnCorridorName.Text = ConfigurationResources.UpgradeTaskUI_CorridorName;
            this.columnCorridorFolder.Text = ConfigurationResources.UpgradeTaskUI_CorridorFolder;
            this.columnAlignmentName.Text = ConfigurationResources.UpgradeTaskUI_AlignmentName;
            this.columnAlignmentType.Text = ConfigurationResources.UpgradeTaskUI_AlignmentType;
            this.columnStatus.Text = ConfigurationResources.UpgradeTaskUI_Status;
            this.columnNote.Text = ConfigurationResources.UpgradeTaskUI_AlignmentNote;

            // Add columns in the listview in display order
            listView.Columns.Add(this.columnCorridorName);
            listView.Columns.Add(this.columnCorridorFolder);
            listView.Columns.Add(this.columnAlignmentName);
            listView.Columns.Add(this.columnAlignmentType);
            listView.Columns.Add(this.columnStatus);
            listView.Columns.Add(this.columnNote);
        }

        protected override ListViewItem CreateTaskMigrationViewerItem(ITaskMigrationItem item)
        {
            // Stays null, and is returned as null, when the item is not a TaskMigrationItem.
            ListViewItem listItem = null;
            TaskMigrationItem migrationItem = item as TaskMigrationItem;

            if (migrationItem != null)
            {
                // Create the first item with the corridor name
                listItem = new ListViewItem(migrationItem.Name);
                // The row's check box reflects whether the item needs an upgrade.
                listItem.Checked = migrationItem.RequireUpgrade;

                // Add Location
                listItem.SubItems.Add(migrationItem.Location);

                // Add alignment name
                if (migrationItem.HasAlignmentData)
                {
                    listItem.SubItems.Add(migrationItem.AlignmentData.Name);
                }
                else
                {
                    // An empty cell keeps the later sub-items at their column positions, so status
                    // stays at index 4 and the note at index 5.
                    listItem.SubItems.Add("");
                }

                // Add alignment type
                listItem.SubItems.Add(migrationItem.Type);

                // Add status
                listItem.SubItems.Add(this.GetStatusMessage(migrationItem.UpdateStatus));

                // Add alignment note
                listItem.SubItems.Add(item.Note);

            }
            // Update column size
            UpdateViewerColumnSize();

            return listItem;
        }

        protected override void UpdateStatus(ListViewItem item, UpdateStatus status)
        {
            // Index 4 is the status cell: sub-item 0 is the name text, followed by location,
            // alignment name and type.
            item.SubItems[4].Text = this.GetStatusMessage(status);
        }

        protected override void UpdateNote(ListViewItem item, string note)
        {
            // A null or empty note leaves the current note text in place rather than clearing it.
            if (!string.IsNullOrEmpty(note))
            {
                // Not reset edition note
                item.SubItems[5].Text = note;
            }
        }
    }
}
