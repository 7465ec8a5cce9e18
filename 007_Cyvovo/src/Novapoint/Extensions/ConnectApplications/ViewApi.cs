/*
 * Answers workspace view requests. Only SelectView has an effect: it passes the view id on to the
 * BCF topics view support object given at construction. The other methods complete at once with a
 * new ViewSpec, an empty list or true, and nothing is stored or sent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using log4net;
using Brimeto.Connect.WorkspaceApi.APIs;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    class ViewApi : IViewApi
    {
        #region Fields

        private WorkspaceApiSettings m_Settings;
        private IViewSupportBcfTopics m_ViewSupportBcfTopics;
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(BcfTopicsViewContainer));

        #endregion

        #region Contructors

        /// <summary>
        /// Takes the concrete support class but keeps it as IViewSupportBcfTopics, which is all
        /// SelectView relies on.
        /// </summary>
        public ViewApi(WorkspaceApiSettings settings, ViewSupportBcfTopics viewSupport)
        {
            m_Settings = settings;
            m_ViewSupportBcfTopics = viewSupport;
        }
        #endregion Constructors

        #region Public methods

        public Task<ViewSpec> CreateView(ViewInfo view)
        {
            var viewSpec = new ViewSpec();
            return Task.FromResult(viewSpec);
        }

        public Task<bool> DeleteView(string viewId)
        {
            // Reports success for any id, including one that does not exist.
            return Task.FromResult(true);
        }

        public Task<ViewSpec> GetView(string viewId)
        {
            return Task.FromResult(new ViewSpec());
        }

        public Task<List<ViewSpec>> GetViews()
        {
            return Task.FromResult(new List<ViewSpec>());
        }

        public Task SelectView(string viewId, bool? loadWithOriginalModelVersion)
        {
            m_ViewSupportBcfTopics.SelectView(viewId);
            return Task.CompletedTask;
        }

        public Task SetView(ViewSpec viewSpec)
        {
            return Task.CompletedTask;
        }

        public Task<ViewSpec> UpdateView(ViewSpec viewSpec)
        {
            return Task.FromResult(new ViewSpec());
        }
        #endregion Public Methods
    }
}
