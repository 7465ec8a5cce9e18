/*
 * Hosts a tool window that upgrades a model's corridor tasks and alignment relations through a
 * TaskMigrationManager. The constructor builds the manager and wires two TaskMigrationSelection
 * viewers to shared handlers. Callers add task definitions with AddTaskRequiresUpgraded before the
 * form loads, and the Load handler reads the manager's lists to choose a layout. Viewer requests
 * run the matching upgrade or close the form. Left-button drags on a viewer move the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Forms;

namespace Cyvovo.Novapoint.Forms
{
    public class TaskMigrationForm : Form
    {
        /// <summary>
        /// Set between a left-button press and its release on a viewer; OnControlMouseMove moves
        /// the form only while it is true.
        /// </summary>
        private bool _isDrag;
        private System.ComponentModel.IContainer components;
        private Cyvovo.Novapoint.Forms.TaskMigrationSelection _taskMigrationViewer = new
            TaskMigrationSelection(new TaskMigrationViewer(), "");
        private Cyvovo.Novapoint.Forms.TaskMigrationSelection _alignmentRelotationViewer = new TaskMigrationSelection(new AlignmentRelationViewer(), "");
        /// <summary>
        /// Cursor position at the press, in viewer coordinates; it stays fixed because the viewer
        /// moves with the form.
        /// </summary>
        private System.Drawing.Point _previousLocation;
        private Cyvovo.Novapoint.Forms.TaskMigrationManager _taskMigrationManager;

        public TaskMigrationForm(Cyvovo.Novapoint.Core.QuadriModel model)
        {
            InitializeComponent();

            // Set after InitializeComponent, which would otherwise overwrite the caption with its
            // default text.
            Text = Cyvovo.Novapoint.Core.ConfigurationResources.UpgradeTaskRootText;

            _taskMigrationManager = new Cyvovo.Novapoint.Forms.TaskMigrationManager(model);

            // These resource-labelled viewers replace the field-initialized ones and must exist
            // before the handlers below are attached.
            _taskMigrationViewer = new TaskMigrationSelection(new TaskMigrationViewer(), Cyvovo.Novapoint.Core.ConfigurationResources.UpgradeTaskUI_Button_UpgradeCorridor);
            _alignmentRelotationViewer = new TaskMigrationSelection(new AlignmentRelationViewer(), Cyvovo.Novapoint.Core.ConfigurationResources.UpgradeTaskUI_Button_UpgradeAlignment);

            InitializeTaskMigrationSelection(_taskMigrationViewer);
            InitializeTaskMigrationSelection(_alignmentRelotationViewer);
        }

        /// <summary>
        /// Makes the viewer fill its parent, sends its upgrade and exit requests to this form, and
        /// makes it a drag handle for the window.
        /// </summary>
        private void InitializeTaskMigrationSelection(TaskMigrationSelection selectionViewer)
        {
            selectionViewer.Dock = DockStyle.Fill;
            selectionViewer.TaskMigrationRequireUpdated += new EventHandler<TaskMigrationUpgradeArgs>(OnTaskMigrationSelectionRequireUpdated);
            selectionViewer.TaskMigrationRequireExit += new EventHandler(OnTaskMigrationSelectionRequireExit);

            selectionViewer.MouseDown += new MouseEventHandler(OnControlMouseDown);
            selectionViewer.MouseUp += new MouseEventHandler(OnControlMouseUp);
            selectionViewer.MouseMove += new MouseEventHandler(OnControlMouseMove);
        }

        private void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDrag)
                return;

            System.Drawing.Point currentLocation = this.Location;
            // Shifts the form by how far the cursor moved from the press point: press at (10,10),
            // move to (15,12), and the form moves 5 right and 2 down.
            currentLocation.Offset(e.Location.X - _previousLocation.X, e.Location.Y - _previousLocation.Y);
            this.Location = currentLocation;
        }

        private void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isDrag = false;
                this.Cursor = Cursors.Default;
            }
        }

        private void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _isDrag = true;
                _previousLocation = e.Location;
                this.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Runs on Load, so the lists include data added after construction. With alignment items,
        /// a filling TabControl holds the corridor viewer, which gets a tab only if corridor items
        /// exist; otherwise the viewer docks directly on the form.
        /// </summary>
        private void TaskMigrationForm_Load(object sender, EventArgs e)
        {
            if (_taskMigrationManager.AlignmentMigrationItemsPresentationList.Count > 0)
            {
                var tabControl = new TabControl();
                tabControl.Dock = DockStyle.Fill;
                Controls.Add(tabControl);

                if (_taskMigrationManager.TaskMigrationItemsPresentationList.Count > 0)
                {
                    var taskMigrationTabPage = new TabPage();
                    taskMigrationTabPage.Name = "taskMigrationPage";
                    taskMigrationTabPage.Text = Cyvovo.Novapoint.Core.ConfigurationResources.UpgradeTaskUI_Page_TaskMigrationPage;

                    tabControl.TabPages.Add(taskMigrationTabPage);

                    taskMigrationTabPage.Controls.Add(_taskMigrationViewer);
                    _taskMigrationViewer.SetMigrationItemsToPresentation(_taskMigrationManager.TaskMigrationItemsPresentationList);
                }

                tabControl.SelectedIndex = 0;
            }
            else
            {
                Controls.Add(_taskMigrationViewer);

                _taskMigrationViewer.SetMigrationItemsToPresentation(_taskMigrationManager.TaskMigrationItemsPresentationList);
            }

        }

        /// <summary>
        /// Both panels stay disabled while the manager's upgrade runs on the UI thread. The sender
        /// picks the upgrade, and any other sender runs none.
        /// </summary>
        private void OnTaskMigrationSelectionRequireUpdated(object sender, TaskMigrationUpgradeArgs e)
        {
            _taskMigrationViewer.EnablePanel = false;
            _alignmentRelotationViewer.EnablePanel = false;

            if (sender == _taskMigrationViewer)
            {
                _taskMigrationManager.UpgradeTasks();
            }
            else if (sender == _alignmentRelotationViewer)
            {
                _taskMigrationManager.UpgradeAlignmentTasks();
            }

            _taskMigrationViewer.EnablePanel = true;
            _alignmentRelotationViewer.EnablePanel = true;
        }

        private void OnTaskMigrationSelectionRequireExit(object sender, EventArgs e)
        {
            Close();
        }

        public void AddTaskRequiresUpgraded(HashSet<Cyvovo.Novapoint.Core.QuadriTaskDefinition> taskDefinitions)
        {
            _taskMigrationManager.GenerateMigrationData(taskDefinitions, false, false);
        }

        public bool HasCorridorToUpgrade()
        {
            return _taskMigrationManager.TaskMigrationItemsPresentationList.Count > 0;
        }

        /// <summary>
        /// Returns false at once for a null or dead definition. Otherwise a temporary manager on
        /// the task's own model checks a one-element set, and the result is true if any corridor
        /// item results.
        /// </summary>
        public static bool CanUpgradeTask(Cyvovo.Novapoint.Core.QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null || !taskDefinition.IsAlive)
                return false;

            HashSet<Cyvovo.Novapoint.Core.QuadriTaskDefinition> taskDefinitions = new HashSet<Cyvovo.Novapoint.Core.QuadriTaskDefinition>();
            taskDefinitions.Add(taskDefinition);

            var taskMigrationManager = new Cyvovo.Novapoint.Forms.TaskMigrationManager(taskDefinition.Model);
            taskMigrationManager.GenerateMigrationData(taskDefinitions, false, false);

            return taskMigrationManager.TaskMigrationItemsPresentationList.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes the control box and the minimize and maximize buttons, so closing depends on a
        /// viewer's exit request; also hooks the Load handler.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(9f, 20f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1178, 744);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TaskMigrationForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TaskMigrationForm";
            Load += new EventHandler(TaskMigrationForm_Load);
            ResumeLayout(false);
        }

    }
}
