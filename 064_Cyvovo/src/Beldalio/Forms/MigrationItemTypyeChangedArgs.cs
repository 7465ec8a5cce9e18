/*
 * Event argument types that pair a task ID with either an update flag or a type string.
 */
using System;

namespace Cyvovo.Beldalio.Forms
{
    public class TaskMigrationItemArgs : EventArgs
    {
        public int TaskID;
        public bool NeedToUpdate;
    }

    public class MigrationItemTypeChangedArgs : EventArgs
    {
        public int TaskID;
        public string Type;
    }

}
