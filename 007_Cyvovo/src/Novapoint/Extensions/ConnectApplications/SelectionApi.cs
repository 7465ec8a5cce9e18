/*
 * Answers workspace selection requests for the current model held in WorkspaceApiSettings. Reads
 * do not query the workspace. They wrap whatever runtime ids were last pushed in through
 * CurrentObjectRuntimeSelectedIds, tag them with the current model's id, and return them in a
 * one-element array. Writes turn the requested ids into JSON and forward them through
 * WorkspaceCall under the Selection key, with a SelectionAction name as the action. Null or empty
 * input becomes a clear call instead.
 */
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using System;
using Newtonsoft.Json.Linq;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    /// <summary>
    /// Each member's name is sent as the action string through ToString, so renaming a member
    /// changes what the workspace receives.
    /// </summary>
    enum SelectionAction
    {
        Clear,
        Set,
        Include,
        Exclude,
        Remove
    }

    class SelectionApi : ISelectionApi
    {
        #region Fields

        private WorkspaceApiSettings m_Settings;
        /// <summary>
        /// Starts as an empty array so reads before any assignment report no ids rather than
        /// failing.
        /// </summary>
        private int[] m_CurrenntSelectedObjectRuntimeIds;

        #endregion

        #region Constructors

        public SelectionApi(WorkspaceApiSettings settings)
        {
            m_Settings = settings;
            m_CurrenntSelectedObjectRuntimeIds = new int[0];
        }
        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Write-only; this is the only way the ids returned by the read methods change.
        /// </summary>
        public int[] CurrentObjectRuntimeSelectedIds
        {
            set
            {
                m_CurrenntSelectedObjectRuntimeIds = value;
            }
        }
        public Task<GetObjRuntimeIdsData[]> GetObjectRuntimeIds()
        {
            if ( m_Settings.CurrentModel == null)
            {
                // With no model loaded, callers get a null Task rather than a Task holding an
                // empty array.
                return null;
            }
            return GetIdsObjectRuntimeData();  
        }

        public Task<GetObjRuntimeIdsData[]> GetObjects(number[] select, number pageSize, string visibilityStateType, SelectToken selector)
        {
            return GetIdsObjectRuntimeData();
        }

        private Task<GetObjRuntimeIdsData[]> GetIdsObjectRuntimeData()
        {
            if (m_Settings.CurrentModel == null)
            {
                return null;
            }
            // ToArray hands out a copy, so a later assignment through the setter does not alter a
            // response already returned; with ids {3, 7} the result is one entry with the current
            // model id and [3, 7].
            GetObjRuntimeIdsData[] response = { new GetObjRuntimeIdsData() { modelId = m_Settings.CurrentModel.Id, objectRuntimeIds = m_CurrenntSelectedObjectRuntimeIds.ToArray() } };
            return Task.FromResult(response);
        }
        public Task SetSelection(ModelObjectIds[] modelObjectIds, SelectionModeType mode)
        {
            if (modelObjectIds == null || modelObjectIds.Length == 0)
            {
                // An empty request clears the selection rather than setting it to nothing.
                return ClearSelection();
            }
            string modelObjectsString = modelObjectIds.ToJsonString();
            JObject parsedModelObjectIds = JObject.Parse(modelObjectsString);
            m_Settings.WorkspaceCall(WorkspaceApiSettings.Selection, parsedModelObjectIds, SelectionAction.Set.ToString());

            return Task.CompletedTask;

        }

        public Task SetSelectionByRuntimeId(number[] ids, SelectionModeType mode, string modelId)
        {
            if (ids == null || ids.Length == 0)
            {
                return ClearSelection();
            }
            string requestString = @"
                                [
                                    {
                                        ""modelId"": ""modelId string"",
                                        ""objectRuntimeIds"": [none]
                                    }
                                ] ";

            requestString = requestString.Replace("modelId string", modelId);
            // The model id is substituted first, then the ids are joined with commas; ids {5, 9}
            // turn the placeholder into [5,9].
            requestString = requestString.Replace("none", string.Join(",", ids));

            JObject parsedModelObjectIds = JObject.Parse(requestString);
            m_Settings.WorkspaceCall(WorkspaceApiSettings.Selection, parsedModelObjectIds, SelectionAction.Set.ToString());

            return Task.CompletedTask;
        }

        public Task ClearSelection()
        {
            // Clearing needs no payload, so null is passed with the Clear action name.
            m_Settings.WorkspaceCall(WorkspaceApiSettings.Selection, null, SelectionAction.Clear.ToString());
            return Task.CompletedTask;
        }


        #endregion Public methods

    }
}
