/*
 * Generic before/after containers for change event payloads. Change<T> holds the Old and New
 * values, and ChangeWithInfo<T> adds a list of change strings. The closed subclasses fix T for
 * projects, the settings types, viewer tool names and table or panel configurations.
 */
using System.Collections.Generic;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Brimeto.Connect.WorkspaceApi.Models
{
    public class Change<T>
    {
        public T Old { get; set; }
        public T New { get; set; }
    }

    public class ChangeWithInfo<T> : Change<T>
    {
        public IList<string> Changes { get; set; }
    }

    public class ChangedProject : Change<ConnectProject> { }

    public class ChangedProjectSettings : ChangeWithInfo<ProjectSettings> { }

    public class ChangedUserSettings : ChangeWithInfo<UserSettings> { }

    public class ChangedViewerSettings : ChangeWithInfo<ViewerSettings> { }

    public class ChangedViewerTool : Change<string> { }

    public class ChangedDataTableConfig : ChangeWithInfo<DataTableConfig> { }

    public class ChangedModelsPanelConfig : ChangeWithInfo<ModelsPanelConfig> { }
}
