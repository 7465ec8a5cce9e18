/*
 * Contract for one task row in the migration tool, with its status, note and upgrade flag and
 * links to related and dependent items; its three events carry an UpdateStatus, a bool and a
 * string.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Beldalio.Forms
{
    public interface ITaskMigrationItem
    {
        event EventHandler<UpdateStatus> StatusChanged;
        event EventHandler<bool> RequrieUpdateChanged;
        event EventHandler<string> NoteChanged;

        int TaskID { get; }

        string Note { get; }

        bool IsReadOnly { get; }

        bool RequireUpgrade { get; set; }

        string Name { get; }

        string Type { get; set; }

        UpdateStatus UpdateStatus { get; set; }

        List<ITaskMigrationItem> Relations { get; }

        List<ITaskMigrationItem> Dependencies { get; }

        void SetRequireUpgradeToDependencyAndRelationItems(bool requireUpgrade);
    }
}
