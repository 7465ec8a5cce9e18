using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Connect.WorkspaceApi.APIs;
using Brimeto.Connect.WorkspaceApi.Models;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Helpers;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Markers;
using Cyvovo.Novapoint.Extensions.ConnectApplications.Properties;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using log4net;
using PointIcon = Brimeto.Connect.WorkspaceApi.APIs.PointIcon;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{ 
    /// <summary>
    /// About the marker support
    /// </summary>
    class MarkerSupportBcfTopics : IMarkerSupportBcfTopics
    {
        // Get an instance of an ILog to do the logging with
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(MarkerSupportBcfTopics));
        private WorkspaceApiSettings m_Settings;
        //The tool "add topic point" contributing with the features in BCFTopics
        private AddTopicPointController m_toolController;

        //Constructors
        public MarkerSupportBcfTopics(WorkspaceApiSettings settings)
        {
            m_Settings = settings;
        }

        #region methods called by Brimeto Connect
        /// <summary>
        /// Force Topics Portal to pick a point
        /// </summary>
        /// <param name="name">name of pick mode</param>
        /// <param name="options">tool options</param>
        /// <returns></returns>
        public Task ActivateTool(string name, ToolOptions options)
        {
            // Any other tool name is ignored.
            if (name == "picking")
            {
                // The mode argument is not read by StartTopicMarkerTool.
                StartTopicMarkerTool(0);
            }
            if (name == "selection")
            {
                StopTopicMarkerTool();

            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Add icon in model
        /// </summary>
        /// <param name="pointIcon"></param>
        /// <returns></returns>
        public Task AddIcon(PointIcon pointIcon)
        {
            AddMarker(pointIcon);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Add icons in model
        /// </summary>
        /// <param name="pointIcon"></param>
        /// <returns></returns>
        public Task AddIcon(List<PointIcon> pointIcon)
        {
            AddMarker(pointIcon);
            return Task.CompletedTask;
        }

        /// <summary>
        /// remove icon in model
        /// </summary>
        /// <param name="pointIcon"></param>
        /// <returns></returns>
        public Task RemoveIcon(PointIcon pointIcon)
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            if (model != null)
            {
                // Removes every marker with this id; nothing happens without an active Quadri
                // model.
                RemoveMarkersByIds(model, new List<int> {pointIcon.Id});
            }
           
            return Task.CompletedTask;
        }

        /// <summary>
        /// remove icons in model
        /// </summary>
        /// <param name="pointIcon"></param>
        /// <returns></returns>
        public Task RemoveIcon(List<PointIcon> pointIcon)
        {

            // Ids are taken before the model check, so a null list throws even without an active
            // model.
            var ids = pointIcon.ConvertAll<int>(PointIconToInt);
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            if (model != null)
            {
                RemoveMarkersByIds(model, ids);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Retrieve the existing icons in model
        /// </summary>
        /// <returns>List od points icons</returns>
        public Task<List<PointIcon>> GetIcon()
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            List<MarkerBcfTopicsObjectItem> listTopics = new List<MarkerBcfTopicsObjectItem>();
            if (model != null)
            {
                // A null id filter returns every marker in the model.
                listTopics = FindMarkersInModel(model, null);
            }

            var result = listTopics.ConvertAll<PointIcon>(MarkerObjectToPointIcon);

            return Task.FromResult(result);
        }


        /// <summary>
        /// Set the camera matrix
        /// </summary>
        /// <param name="camera"></param>
        /// <returns></returns>
        public Task SetCamera(CameraPreset camera)
        {
            GraphicalWindow window = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            // The camera is never changed; the call just completes.
            if (window != null)
            {
                //Since we don't have any API to set the camera in Novapoint we don't do anything
            }

            return Task.CompletedTask;
        }
        private static int PointIconToInt(PointIcon p)
        {
            return p.Id;
        }
        private static PointIcon MarkerObjectToPointIcon(MarkerBcfTopicsObjectItem marker)
        {
            var p3d = TopicsHelper.ToVector3(marker.Point);

            return new PointIcon()
            {
                Position = p3d, 
                Id = marker.Id,
                Size = marker.Size,
                IconPath = marker.IconPath
          
            };
        }

        private static int MarkerObjectToInt(MarkerBcfTopicsObjectItem marker)
        {
            return marker.Id;
        }


        #endregion

        #region add, remove, find markers

        internal void AddMarker(PointIcon pointIcon)
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null || pointIcon == null)
            {
                return;
            }

            
            // Markers are keyed by icon id; an icon whose id already exists is ignored, not
            // updated.
            List<MarkerBcfTopicsObjectItem> list = FindMarkersInModel(model, null);
            var listOfExistingIds = list.ConvertAll<int>(MarkerObjectToInt);
            if (!listOfExistingIds.Contains(pointIcon.Id))
            {
                MarkerBcfTopicsObjectItem item = CreateMarkerBcfTopicsObjectItem(pointIcon);
                model.BeginUpdate();
                model.TemporaryObjects.AddTemporaryObject(item);
                model.EndUpdate();
            }
        }

       

        internal void AddMarker(List<PointIcon> points)
        {
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (model == null || points == null)
            {
                return;
            }

            // Existing ids are read once, so duplicate ids within the same batch are all added.
            List<MarkerBcfTopicsObjectItem> existingMarkers = FindMarkersInModel(model, null);
            var listOfExistingIds = existingMarkers.ConvertAll<int>(MarkerObjectToInt);
            var newMarkers = new List<MarkerBcfTopicsObjectItem>();
            foreach (var pointIcon in points)
            {
                if (!listOfExistingIds.Contains(pointIcon.Id))
                {

                    MarkerBcfTopicsObjectItem item = CreateMarkerBcfTopicsObjectItem(pointIcon);
                    newMarkers.Add(item);
                }
            }
            // Skips the update bracket when every icon is already present.
            if (newMarkers.Count > 0)
            {
                model.BeginUpdate();
                foreach (var item in newMarkers)
                {
                    model.TemporaryObjects.AddTemporaryObject(item);
                }
               
                model.EndUpdate();
            }
        }


        /// <summary>
        /// Writes a marker image to disk on every call, even before the model knows about the
        /// marker.
        /// </summary>
        private MarkerBcfTopicsObjectItem CreateMarkerBcfTopicsObjectItem(PointIcon pointIcon)
        {
            string markerFile = GenerateMarkerImage(pointIcon, out var topicId);

            // Backslashes become slashes so the local path forms a valid file URI.
            markerFile = markerFile.Replace('\\', '/');
            string fileAsURLString = "file:///" + markerFile;
            // Uses the active model again; the caller has already checked it is a QuadriModel.
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            MarkerBcfTopicsObjectItem tmpObjectItem =
                new MarkerBcfTopicsObjectItem(pointIcon.Id, TopicsHelper.ToPoint(pointIcon.Position), pointIcon.Size, pointIcon.IconPath,
                    model)
                {
                    Title = "MarkerBcfTopicsObjectItem",
                    StatusColor = Color.FromArgb(0, 0, 0, 0),
                        SymbolUri = new Uri(fileAsURLString),
                    // Since the symbol for a file must be known, we can assume it is in project "470094"
                    //And the color must be black to do not have any impacts on the configuration.
                    FeatureId =  "470094" 
                  };

            return tmpObjectItem;
        }


        /// <summary>
        /// This method create the featire image of the marker popup
        /// The IconPath can have data, see function ReadDataUrl
        /// </summary>
        private string GenerateMarkerImage(PointIcon pointIcon, out string topicId)
        {

            // One file per icon id, so a later icon with the same id overwrites the image.
            String markerFile = string.Format("marker_{0}.png", pointIcon.Id);
            string markerFullFile = Path.Combine(NovapointConfiguration.TempFolder, "MARKERS", markerFile);
            Directory.CreateDirectory(Path.GetDirectoryName(markerFullFile));
            //In case of error in Brimeto Connect,we have a default marker feature being used.
            var markerImage = Resources.Location_marker_transparent;
            // The default image is written first so a file exists even if download and decoding
            // both fail.
            markerImage.Save(markerFullFile);
            markerImage.Dispose();

            // The download runs asynchronously and may overwrite the file later; a data URL
            // decoded next can be overwritten by it too.
            DownloadMarker(pointIcon.IconPath, markerFullFile);
            ReadDataUrl(pointIcon.IconPath, markerFullFile, out topicId);

            return markerFullFile;
        }

        ///<summary>
        ///The icon path is relative to the topics url and has a query part after '?'
        /// </summary>
        private void DownloadMarker(string iconPath, string markerFile)
        {
            // Paths without a query part are not downloaded, which also covers data URLs.
            int pos = iconPath.IndexOf('?');
            if (pos == -1)
            {
                return;
            }
            string withoutEnd = iconPath.Substring(0, pos);

            string Url = Novapoint.Instance.Environment.EnvironmentInfo.BrimetoConnectTopicsUrl;

            // The model-selection query is removed so the relative icon path can be appended to
            // the base URL.
            if (Url.Contains("?modelselection=true"))
            {
                Url = Url.Replace("?modelselection=true", "");
            }
            try
            {
                string iconPath2 = Url + "../" + withoutEnd;

                // Disposing the client right after starting the async download may cancel it;
                // errors after start are not caught here.
                using (var webClient = new WebClient())
                {
                    webClient.DownloadFileAsync(new Uri(iconPath2), markerFile);
                }
            }
            catch (Exception e) {
                m_Log.Error("Could not download the marker in BCFTopics");
                m_Log.Error(e);
            }
        }

        /// <summary>
        /// This parse the url a get back the topics content and tje topicId is any according to the BCFTopics specifications.
        /// </summary>
        private void ReadDataUrl(String imageStr, String markerFile, out string topicId)
        {
            Bitmap originalImage = new Bitmap(16, 16);
            topicId = "";
            // Text after '#' is cut off before decoding; e.g. "...#topicId=42" yields topicId
            // "42".
            int posTopicId = imageStr.IndexOf('#');
            if (posTopicId != -1)
            {
                topicId = imageStr.Substring(posTopicId);
                if (topicId.StartsWith("#topicId="))
                {
                    // Nine is the length of "#topicId=", so only the value remains.
                    topicId = topicId.Substring(9);
                }
                imageStr = imageStr.Substring(0, posTopicId);
            }

            //check valid prefix of png
            if (imageStr.StartsWith("data:image/png;base64,"))
            {
                imageStr = imageStr.Substring(22);
            }
            else
            {
                // Nothing is written here, so the default or downloaded image stays.
                return;// we don't have the dataurl
            }

            try
            {
                originalImage = Novapoint.Instance.Base64StringToBitmap(imageStr);
            }
            catch (Exception e)
            {
                m_Log.Error(e);
                // A decode failure leaves the previously written image in place.
                return;
            }

            originalImage.Save(markerFile);
            
            originalImage.Dispose();
        }

        /// <summary>
        /// This method remove temporary markers already referenced in a QuadriModel
        /// </summary>
        internal static void RemoveMarkersByIds(QuadriModel activeModel, List<int> ids)
        {
            // A null id list would remove every marker.
            List<MarkerBcfTopicsObjectItem> listOfMarkers = FindMarkersInModel(activeModel, ids);

            // Removals are bracketed as one update even when the list is empty.
            activeModel.BeginUpdate();
            foreach (MarkerBcfTopicsObjectItem marker in listOfMarkers)
            {
                activeModel.TemporaryObjects.RemoveTemporaryObject(marker);
            }

            activeModel.EndUpdate();
        }

        /// <summary>
        /// This method returns a list of MarkerBcfTopicsObjectItem already referenced in a QuadriModel
        /// </summary>
        private static List<MarkerBcfTopicsObjectItem> FindMarkersInModel(QuadriModel model, List<int> ids)
        {
            List<MarkerBcfTopicsObjectItem> result = new List<MarkerBcfTopicsObjectItem>();
            if (model == null)
            {
                return result;
            }
            // Scans all temporary objects; only those of the marker type are considered.
            TemporaryBaseObjectSet tmpList = model.TemporaryObjects.RunTemporaryModelQuery(new TemporaryModelQuery());
            int c =tmpList.Count;
           for (int i = 0; i < c; i++)
            {
                var tmp = tmpList.GetItem(i);
                var marker = tmp as MarkerBcfTopicsObjectItem;
                if (marker != null)
                {
                    
                        if (ids == null || ids.Contains(marker.Id))
                        {
                            result.Add(marker);
                        }
                    
                }
            }

            return result;
        }

        #endregion
        #region Tool section of ADD BCF Topic
        /// <summary>
        /// Start to pick in the model with the corresponding tool.
        /// </summary>
        /// <param name="mode">0 is not used, 1 is point</param>
        private void StartTopicMarkerTool(int mode)
        {
            // Nothing starts when the UI control has no handle; the controller is set later on the
            // UI thread.
            if (m_Settings.UiControl != null && m_Settings.UiControl.IsHandleCreated)
            {
                m_Settings.UiControl.InvokeOnUiThreadIfRequired(() =>
                {
                    m_toolController = Topics.Tools.AddTopicPointInteractionHandler.StartPickPoint(OnTopicPointAdded);
                });
            }
        }
        /// <summary>
        /// Stop to pick point in the model.
        /// </summary>
        private void StopTopicMarkerTool()
        {
            if (m_Settings.UiControl != null && m_Settings.UiControl.IsHandleCreated)
            {
                m_Settings.UiControl.InvokeOnUiThreadIfRequired(() =>
                {
                    // Stop before any start completes finds no controller and does nothing.
                    if (m_toolController != null)
                    {
                        Topics.Tools.AddTopicPointInteractionHandler.FinishPickPoint(m_toolController);
                        m_toolController = null;
                    }

                });
            }
        }




        /// <summary>
        /// Sends the picked point to Connect; other result types are ignored.
        /// </summary>
        private void OnTopicPointAdded(InteractionResult interactionResult)
        {
            if (interactionResult is AddTopicPointResult result)
            {
                PointPickedDetail pointPickedDetail = new PointPickedDetail();
                pointPickedDetail.Position = TopicsHelper.ToVector3(result.Point);
                ViewerPickCallback callback = new ViewerPickCallback() { Data = pointPickedDetail };
                m_Settings.WorkspaceApiClient.SendEvent(callback);
            }
        }
        #endregion
    }

}
