/*
 * Builds the rows of a task migration grid. Each TaskMigrationItem wraps a corridor task
 * definition, looks up its centre-line alignments and decides whether the task needs an upgrade or
 * must stay read-only, with a note that gives the reason. CorridorInfo and AlignmentInfo are thin
 * read-only views over a QuadriTaskDefinition. After construction, callers attach depend alignment
 * tasks, relation presentation tasks, relation items and dependency items, and any read-only one
 * turns the item read-only and rewrites its note. SetRequireUpgradeToDependencyAndRelationItems
 * then spreads a change of the upgrade flag through linked items, while TaskMigrationUpgradeArgs
 * holds a list of items and reports whether it is non-empty.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TaskUpgrading;
using Cyvovo.Beldalio.Forms;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Class for Task data
    /// </summary>
    public class CorridorInfo
    {
        private QuadriTaskDefinition _taskDefinition;

        public QuadriTaskDefinition TaskDefinition
        {
            get { return _taskDefinition; }
        }

        public int TaskID
        {
            get { return _taskDefinition.TaskTypeID; }
        }

        public string Name
        {
            get { return _taskDefinition.Name; }
        }

        /// <summary>
        /// Returns the path of the task's parent folder; the empty initial value is always
        /// overwritten.
        /// </summary>
        public string Folder
        {
            get
            {
                string folder = "";
                folder = _taskDefinition.ParentFolder.Path;
                return folder;
            }
        }

        public CorridorInfo(QuadriTaskDefinition taskDefinition)
        {
            _taskDefinition = taskDefinition;
        }
    }

    /// <summary>
    /// Class for Alignment information
    /// </summary>
    public class AlignmentInfo
    {
        private QuadriTaskDefinition _taskDefinition;

        public QuadriTaskDefinition TaskDefinition
        {
            get { return _taskDefinition; }
        }
        public int TaskID
        {
            get { return _taskDefinition.TaskTypeID; }
        }

        public string Name
        {
            get { return _taskDefinition.Name; }
        }

        public AlignmentInfo(QuadriTaskDefinition taskDefinition)
        {
            _taskDefinition = taskDefinition;
        }
    }
 
    /// <summary>
    ///  Class to be used in DataGrid binding for Task Migration
    /// </summary>
    public class TaskMigrationItem : ITaskMigrationItem
    {
        /// <summary>
        /// StatusChanged and RequrieUpdateChanged are raised only by their property setters and
        /// only when the value actually changes, while NoteChanged is raised on every assignment to
        /// Note.
        /// </summary>
        public event EventHandler<UpdateStatus> StatusChanged;
        public event EventHandler<string> NoteChanged;
        public event EventHandler<bool> RequrieUpdateChanged;

        private string _type;
        private string _note;
        private UpdateStatus _updateStatus;
        private bool _requireUpdate;
        private CorridorInfo _corridorData;
        private AlignmentInfo _alignmentData;
        /// <summary>
        /// Keyed by TaskTypeID, so only the first definition seen for a given type id is kept and
        /// later ones with the same id are ignored.
        /// </summary>
        private Dictionary<int, QuadriTaskDefinition> _dependAlignmentTasks;

        private List<QuadriTaskDefinition> _relationPresentationTasks;
        private List<ITaskMigrationItem> _relations;
        private List<ITaskMigrationItem> _dependencies;
        private List<TaskMigrationItem> _subTasks;

        /// <summary>
        /// Accumulates the names of read-only dependencies, comma separated, so each new read-only
        /// dependency extends the note instead of replacing earlier names.
        /// </summary>
        private string _readOnlyDependencyNames = "";

        /// <summary>
        /// Setting the same value again is silent, so listeners see only real transitions; this
        /// flag is independent of UpdateStatus, and changing one never changes the other.
        /// </summary>
        public bool RequireUpgrade
        {
            get { return _requireUpdate; }
            set
            {
                bool newRequireUpdateValue = value;
                if (newRequireUpdateValue != _requireUpdate)
                {
                    _requireUpdate = newRequireUpdateValue;
                    if (RequrieUpdateChanged != null)
                        RequrieUpdateChanged(this, newRequireUpdateValue);
                }
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                _note = value;
                if (NoteChanged != null)
                    NoteChanged(this, value);
            }
        }

        public string Name
        {
            get { return _corridorData.Name; }
        }

        public int TaskID
        {
            get { return _corridorData.TaskID; }
        }

        /// <summary>
        /// Derived from UpdateStatus, so assigning any other status through the setter makes the
        /// item editable again.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _updateStatus == UpdateStatus.ReadOnly; }
        }
        
        public string Location
        {
            get { return _corridorData.Folder; }
        }

        public bool HasAlignmentData
        {
            get { return _alignmentData != null; }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Raises StatusChanged only when the status differs from the stored one.
        /// </summary>
        public UpdateStatus UpdateStatus
        {
            get { return _updateStatus; }
            set
            {
                UpdateStatus newStatus = value;
                if (newStatus != _updateStatus)
                {
                    _updateStatus = newStatus;
                    if (StatusChanged != null)
                        StatusChanged(this, newStatus);
                }
            }
        }

        public QuadriTaskDefinition CorridorTaskDefinition
        {
            get { return _corridorData.TaskDefinition; }
        }

        public AlignmentInfo AlignmentData
        {
            get { return _alignmentData; }          
        }

        public List<ITaskMigrationItem> Relations
        {
            get { return _relations; }
        }

        public List<ITaskMigrationItem> Dependencies
        {
            get { return _dependencies; }
        }

        public List<TaskMigrationItem> SubTasks
        {
            get { return _subTasks; }
        }

        public ICollection<QuadriTaskDefinition> DependAlignmentTasks
        {
            // Exposes the dictionary's value collection, which reflects later additions made
            // through AddDependAlignmentTask.
            get { return _dependAlignmentTasks.Values; }
        }

        public List<QuadriTaskDefinition> RelationPresentationTasks
        {
            get { return _relationPresentationTasks; }
        }

        /// <summary>
        /// Compares GUIDs against the alignment stored in _alignmentData, which is the last one
        /// found during construction; returns false when no alignment was found.
        /// </summary>
        public bool IsCenterLineAlignment(QuadriTaskDefinition alignment)
        {
            if (_alignmentData == null)
                return false;

            return _alignmentData.TaskDefinition.GUID.Equals(alignment.GUID);
        }

        /// <summary>
        /// Order matters: Initialize sets the defaults, then each build step may downgrade the item
        /// to read-only and set its note.
        /// </summary>
        public TaskMigrationItem(QuadriTaskDefinition corridor, string predecessorNames, bool nonAlignment)
        {
            Initialize();

            BuildCorridorData(corridor);

            BuildCenterLineAlignmentData(nonAlignment);

            // The predecessor note replaces any earlier note, such as a missing-alignment note,
            // but only while the item still requires an update; for a read-only item the read-only
            // reason is kept.
            if (_requireUpdate && !String.IsNullOrEmpty(predecessorNames))
                _note = ConfigurationResources.UpgradeTaskUI_Note_PredecessorNames + predecessorNames;
        }

        /// <summary>
        /// Every item starts as requiring an update with an empty note, and later steps only move
        /// it towards read-only.
        /// </summary>
        private void Initialize()
        {
            _relationPresentationTasks = new List<QuadriTaskDefinition>();
            _dependAlignmentTasks = new Dictionary<int, QuadriTaskDefinition>();
            _dependencies = new List<ITaskMigrationItem>();
            _relations = new List<ITaskMigrationItem>();
            _subTasks = new List<TaskMigrationItem>();
            _requireUpdate = true;
            _updateStatus = UpdateStatus.RequireUpdate;
            _note = "";
        }

        private void BuildCorridorData(QuadriTaskDefinition corridor)
        {
            _corridorData = new CorridorInfo(corridor);
            _type = corridor.TaskTypeTag;

            // if task is ReadOnly, do not upgrade this task
            if (corridor.ReadOnly)
            {
                // The fields are written directly, bypassing the setters, so no change events fire
                // here; the same holds in the later methods that mark the item read-only.
                _requireUpdate = false;
                _updateStatus = UpdateStatus.ReadOnly;
                _note = ConfigurationResources.UpgradeTaskUI_Note_ReadOnly;
            }
        }

        private void BuildCenterLineAlignmentData(bool nonAlignment)
        {
            QuadriTaskDefinition _corridor = _corridorData.TaskDefinition;
            // A null and an empty result are treated alike and both take the no-alignment branch.
            List<QuadriTaskDefinition> centerLineAlignments = TaskMigrationHelper.FindAlignmentTask(_corridor);

            if (centerLineAlignments != null && centerLineAlignments.Count>0)
            {
                foreach (QuadriTaskDefinition alignment in centerLineAlignments)
                {
                    // Overwritten on each pass, so the last alignment in the list becomes the
                    // centre-line alignment, while all of them go into the dependency dictionary.
                    _alignmentData = new AlignmentInfo(alignment);
                    if (!_dependAlignmentTasks.ContainsKey(alignment.TaskTypeID))
                    {
                        _dependAlignmentTasks.Add(alignment.TaskTypeID, alignment);
                    }

                    // Any single read-only alignment makes the item read-only, and later passes
                    // never reset it.
                    if (alignment.ReadOnly)
                    {
                        _requireUpdate = false;
                        _updateStatus = UpdateStatus.ReadOnly;
                        _note = ConfigurationResources.UpgradeTaskUI_Note_CenterLineAlignmentReadOnly;
                    }
                }
            }
            else
            {
                // Only road and railway tasks get a no-alignment note; for any other type the note
                // stays as it was. In neither case does a missing alignment by itself stop the
                // upgrade.
                switch (_type)
                {
                    case "RoadDesign":
                        _note = ConfigurationResources.UpgradeTaskUI_Note_RoadTaskNoAlignment;
                        return;
                    case "RailwayDesign":
                        _note = ConfigurationResources.UpgradeTaskUI_Note_RailwayTaskNoAlignment;
                        return;
                }                
            }
        }

        /// <summary>
        /// Returns false for null or an empty GUID. Returns true both when the task is added and
        /// when one with the same TaskTypeID is already present, in which case the existing entry
        /// is kept.
        /// </summary>
        public bool AddDependAlignmentTask(QuadriTaskDefinition dependAlignmentTask)
        {
            if (dependAlignmentTask == null || dependAlignmentTask.GUID.Equals(Guid.Empty))
                return false;

            if (_dependAlignmentTasks.ContainsKey(dependAlignmentTask.TaskTypeID))
            {
                return true;
            }
            _dependAlignmentTasks.Add(dependAlignmentTask.TaskTypeID, dependAlignmentTask);
            return true;
        }

        public void AddRelationPresentationTasks(List<QuadriTaskDefinition> relationPresentationTasks)
        {
            if (relationPresentationTasks == null || relationPresentationTasks.Count <= 0)
                return;

            // The scan below runs over the whole accumulated list, so names from earlier calls
            // appear again. For example, calls with [A read-only] and then [B read-only] give a
            // note ending in "A, B".
            _relationPresentationTasks.AddRange(relationPresentationTasks);

            string readOnlyTaskNames = "";
            foreach (QuadriTaskDefinition relationPresentation in _relationPresentationTasks)
            {
                if (relationPresentation.ReadOnly)
                {
                    // The separator is empty for the first name, so the names A and B read "A, B"
                    // with no leading comma.
                    string separator = (readOnlyTaskNames.Length > 0) ? ", " : "";
                    readOnlyTaskNames += separator + relationPresentation.Name;
                }
            }

            // readonly task was found
            if (readOnlyTaskNames.Length > 0)
            {
                _requireUpdate = false;
                _updateStatus = UpdateStatus.ReadOnly;
                _note = ConfigurationResources.UpgradeTaskUI_Note_RelationPresentationTasks_ReadOnly + readOnlyTaskNames;
            }
        }

        /// <summary>
        /// Unlike AddDependencyTaskItem, this makes no read-only check, so a read-only relation
        /// does not affect this item.
        /// </summary>
        public void AddRelationTaskItem(TaskMigrationItem relationTaskItem)
        {
            _relations.Add((ITaskMigrationItem)relationTaskItem);
        }

        public void AddDependencyTaskItem(TaskMigrationItem dependTaskItem)
        {
            _dependencies.Add((ITaskMigrationItem)dependTaskItem);

            // Each read-only dependency appends its name and rebuilds the note. For example,
            // read-only X and then read-only Y give the dependency read-only text followed by "X,
            // Y".
            if (dependTaskItem.IsReadOnly)
            {
                string separator = (_readOnlyDependencyNames.Length > 0) ? ", " : "";
                _readOnlyDependencyNames += separator + dependTaskItem.Name;                

                _requireUpdate = false;
                _updateStatus = UpdateStatus.ReadOnly;
                _note = ConfigurationResources.UpgradeTaskUI_Note_DependencyReadOnly + _readOnlyDependencyNames;
            }
        }

        /// <summary>
        /// Leaves this item's own flag unchanged. Enabling walks the dependencies, since they must
        /// also be upgraded, and disabling walks the relations.
        /// </summary>
        public void SetRequireUpgradeToDependencyAndRelationItems(bool requireUpgrade)
        {
            if (requireUpgrade)
            {
                EnableDependencyItem(this);
            }
            else
            {
                DisableRelationItem(this);
            }
        }

        /// <summary>
        /// Items already set to upgrade are skipped and not descended into. Each visited item is
        /// set to true before recursing, so a cycle of dependencies ends once every item on it is
        /// true.
        /// </summary>
        private void EnableDependencyItem(ITaskMigrationItem item)
        {
            foreach (ITaskMigrationItem d in item.Dependencies)
            {
                if (d.RequireUpgrade)
                    continue;

                d.RequireUpgrade = true;
                EnableDependencyItem(d);
            }
        }

        /// <summary>
        /// Only items currently set to upgrade are cleared and descended into. Clearing happens
        /// before recursing, so a cycle of relations ends instead of looping.
        /// </summary>
        private void DisableRelationItem(ITaskMigrationItem item)
        {
            foreach (ITaskMigrationItem d in item.Relations)
            {
                if (d.RequireUpgrade)
                {
                    d.RequireUpgrade = false;
                    DisableRelationItem(d);
                }
            }
        }
    }

    /// <summary>
    ///  Holder for upgrade arguments
    /// </summary>
    public class TaskMigrationUpgradeArgs : EventArgs
    {
        /// <summary>
        /// A public mutable field that callers fill directly.
        /// </summary>
        public List<ITaskMigrationItem> MigrationItems = new List<ITaskMigrationItem>();
        public bool RequireToUpdate
        {
            // True when at least one item is in the list.
            get { return MigrationItems.Count > 0; }
        }
    }
}
