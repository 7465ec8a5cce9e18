// Stand-in for Brimeto TrimBim: History (Brimeto.Technology.TrimBim), written from what our callers use.
using System;

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// When and how the model was made.
    /// </summary>
    public class History
    {
        public History(OwnerHistoryState state, OwnerHistoryChangeAction changeAction, DateTime lastModified, DateTime created)
        {
            State = state;
            ChangeAction = changeAction;
            LastModified = lastModified;
            Created = created;
        }

        public OwnerHistoryState State { get; private set; }

        public OwnerHistoryChangeAction ChangeAction { get; private set; }

        public DateTime LastModified { get; private set; }

        public DateTime Created { get; private set; }
    }
}
