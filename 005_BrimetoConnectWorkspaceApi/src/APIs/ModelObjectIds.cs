using System.Collections.Generic;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Objects of one model, by their runtime ids.
    /// </summary>
    public class ModelObjectIds
    {
        public string ModelId { get; set; }

        public List<int> ObjectRuntimeIds { get; set; }
    }
}
