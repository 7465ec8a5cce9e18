/*
 * Declares saved-view calls. A view is created from a ViewInfo, read by id or as a list, updated
 * or set from a ViewSpec, selected by id, or deleted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Saved views.
    /// </summary>
    public interface IViewApi
    {
        Task<ViewSpec> CreateView(ViewInfo view);

        /// <summary>
        /// The bool is the only result a delete reports.
        /// </summary>
        Task<bool> DeleteView(string viewId);

        Task<ViewSpec> GetView(string viewId);

        Task<List<ViewSpec>> GetViews();

        /// <summary>
        /// Because the flag is nullable, a caller can leave the model-version choice unset.
        /// </summary>
        Task SelectView(string viewId, bool? loadWithOriginalModelVersion);

        Task SetView(ViewSpec viewSpec);

        Task<ViewSpec> UpdateView(ViewSpec viewSpec);
    }
}
