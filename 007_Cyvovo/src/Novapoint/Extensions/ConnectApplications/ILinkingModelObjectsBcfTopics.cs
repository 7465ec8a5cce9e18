/*
 * Async contract for setting and reading the selection of model objects, and for converting
 * between string object ids and integer runtime ids within a given model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    internal interface ILinkingModelObjectsBcfTopics
    {
        Task SetSelection(ObjectSelector selector, string mode);
        Task<List<ModelObjectIds>> GetSelection();
        Task<List<string>> ConvertToObjectIds(string modelId, List<int> runtimeIds);
        Task<List<int>> ConvertToObjectRuntimeIds(string modelId, List<string> objectIds);
    }
}
