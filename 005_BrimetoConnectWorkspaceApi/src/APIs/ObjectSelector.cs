using System.Collections.Generic;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The objects a selection request names, model by model.
    /// </summary>
    public class ObjectSelector
    {
        public List<ModelObjectIds> ModelObjectIds { get; set; }
    }
}
