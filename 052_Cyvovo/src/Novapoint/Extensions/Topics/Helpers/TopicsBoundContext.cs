/*
 * Bridges an embedded Chromium browser panel and the host application's 2D and 3D graphics
 * windows, passing camera viewpoints, topic markers and snapshots back and forth as JSON strings
 * or plain values. Public entry points parse their JSON input and then run the model or window
 * work on the UI dispatcher through Dispatcher.Invoke, which blocks the caller until that work
 * finishes. The windows that InternalZoom opens are cached in m_Window2D and m_Window3D and reused
 * while they stay in the window manager's list, and HighlightMarkers relies on m_Window3D. Topic
 * markers live as TopicItemMarker temporary objects in the active QuadriModel. Picks and
 * selections go back to the page by calling ext_markerpointadded and ext_markerselected in its
 * focused frame.
 */
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Topics_DAL.Models;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Novapoint.Extensions.Topics.Interfaces;
using Cyvovo.Beldalio.Extensions.Topics.Properties;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM;

namespace Cyvovo.Novapoint.Extensions.Topics.Helpers
{

    class TopicsBoundContext : ITopicsBoundContext
    {
        /// <summary>
        /// A typed delegate is needed so the lambda in MakeBase64ImageFromActiveWindow can be
        /// passed to Dispatcher.Invoke(Delegate), which hands the string back boxed as object.
        /// </summary>
        public delegate string AsyncMethodCaller();

        public delegate void BrowserClickedHandler(TopicsBoundContext topicsBoundContext, EventArgs e);
        /// <summary>
        /// Raised by BrowserClick with null EventArgs, so handlers must not read e.
        /// </summary>
        public event BrowserClickedHandler Clicked;

        public TopicsBoundContext(ChromiumWebBrowser browser, Dispatcher uiDispatcher)
        {
            Browser = browser;
            UIDispatcher = uiDispatcher;
        }

        /// <summary>
        /// These strings are compared against GetType().ToString() of the active window, so only
        /// exact runtime types match; a class derived from Window2D or Window3D does not count.
        /// They are also passed to FindWindowDefinitionByType when a new window is opened.
        /// </summary>
        private const string WINDOW_TYPE3_D = "Cyvovo.Novapoint.Core.UI.OSG.Window3D";
        private const string WINDOW_TYPE2_D = "Cyvovo.Novapoint.Core.UI.OSG.Window2D";
        /// <summary>
        /// A task found behind the active window must carry this tag for GetCurrentPresentation to
        /// return an id.
        /// </summary>
        private const string TASK_TYPE_TAG_3_D_PRESENTATION = "3D_PRESENTATION";

        /// <summary>
        /// Windows that InternalZoom opened itself; they are reused only while WindowExists finds
        /// them in the window manager's list.
        /// </summary>
        private Window2D m_Window2D;
        private Window3D m_Window3D;
        /// <summary>
        /// Set by StartTopicMarkerTool and handed back to FinishPickPoint by StopTopicMarkerTool,
        /// which then clears it.
        /// </summary>
        private AddTopicPointController m_toolController;

        /// <summary>
        /// Holds the viewpoint, model, window manager and window of a freshly opened 2D window, so
        /// Window2D_Paint can apply the zoom again after the first paint; null when no zoom is
        /// pending.
        /// </summary>
        private System.Tuple<ViewPoint, QuadriModel, UiWindowManager, Window2D> m_2DZoomCache;

        /// <summary>
        /// Outside code must supply a browser and a dispatcher, because nearly every method uses
        /// one or both.
        /// </summary>
        private TopicsBoundContext() { }
        
        private Dispatcher UIDispatcher { get; set; }
        private ChromiumWebBrowser Browser { get; set; }
        
        public void BrowserClick()
        {
            Clicked?.Invoke(this, null);
        }

        /// <summary>
        /// Returns null unless the active window is a Window2D or Window3D. A 2D window fills only
        /// OrthogonalCamera, with ScaleFactor as the view-to-world scale; a 3D window fills only
        /// PerspectiveCamera, with a fixed FieldOfView of 50. The camera-resolver gives camelCase
        /// JSON such as "orthogonalCamera", "cameraViewPoint" and "viewToWorldScale", and
        /// ZoomToViewPoint can read that JSON back.
        /// </summary>
        public string GetViewPointFromActiveWindow()
        {
            UiWindowBase activeWindow = Novapoint.Instance.UI.WindowManager.FindActiveWindow();

            if (activeWindow == null || 
                !(activeWindow is Window2D) &&
                !(activeWindow is Window3D))
            {
                return null;
            }

            var viewPoint = new ViewPoint();

            if (activeWindow is Window2D)
            {
                var window2D = activeWindow as Window2D;

                viewPoint.OrthogonalCamera = new OrthogonalCamera
                {
                    CameraViewPoint = new Topics_DAL.Models.Point
                    {
                        X = window2D.CameraPosition.X,
                        Y = window2D.CameraPosition.Y,
                        Z = window2D.CameraPosition.Z
                    },
                    CameraDirection = new Direction()
                    {
                        X = window2D.CameraDirection.X,
                        Y = window2D.CameraDirection.Y,
                        Z = window2D.CameraDirection.Z
                    },
                    CameraUpVector = new Direction()
                    {
                        X = window2D.CameraUpVector.X,
                        Y = window2D.CameraUpVector.Y,
                        Z = window2D.CameraUpVector.Z
                    },
                    ViewToWorldScale = window2D.ScaleFactor
                };
            }
            else if (activeWindow is Window3D)
            {
                var window3D = activeWindow as Window3D;

                viewPoint.PerspectiveCamera = new PerspectiveCamera
                {
                    CameraViewPoint = new Topics_DAL.Models.Point
                    {
                        X = window3D.CameraPosition.X,
                        Y = window3D.CameraPosition.Y,
                        Z = window3D.CameraPosition.Z
                    },
                    CameraDirection = new Direction()
                    {
                        X = window3D.CameraDirection.X,
                        Y = window3D.CameraDirection.Y,
                        Z = window3D.CameraDirection.Z
                    },
                    CameraUpVector = new Direction()
                    {
                        X = window3D.CameraUpVector.X,
                        Y = window3D.CameraUpVector.Y,
                        Z = window3D.CameraUpVector.Z
                    },
                    FieldOfView = 50
                };
            }

            var jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(viewPoint, jsonSerializerSettings);
        }

        /// <summary>
        /// Builds an id for the 3D presentation shown in the active window: the task GUID, then a
        /// fixed suffix, then ":" and the task name. All three failure paths show a message box
        /// unless supressWarnings is true. Only the first two return null; a negative TaskTypeID
        /// only warns and the id is still returned.
        /// </summary>
        public string GetCurrentPresentation(bool supressWarnings)
        {
            UiWindowBase activeWindow = Novapoint.Instance.UI.WindowManager.FindActiveWindow();

            if (activeWindow == null || !(activeWindow is Window3D))
            {
                if (!supressWarnings)
                {
                    VnMessageBox.Show(TopicResources.Error_OpeningTopicPresentation_No3DPresentation, "", System.Windows.Forms.MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                }

                return null;
            }
                        
            // Looks up the task definition behind the graphical window, and then requires it to be
            // tagged as a 3D presentation.
            QuadriTaskDefinition tsk = Core.PresentationTools.TaskPerformers.PresentationOpenerBase.FindTaskOfPresentationWindow(activeWindow as Cyvovo.Core.UI.GraphicalWindow);
            if (tsk == null || tsk.TaskTypeTag != TASK_TYPE_TAG_3_D_PRESENTATION)
            {
                if (!supressWarnings)
                {
                    VnMessageBox.Show(TopicResources.Error_OpeningTopicPresentation_No3DPresentation, "", System.Windows.Forms.MessageBoxButtons.OK, VnMessageBoxIcon.Error);
                }

                return null;
            }

            if (tsk.TaskTypeID < 0)
            {
                if (!supressWarnings)
                {
                    VnMessageBox.Show(TopicResources.ShareToQuadri, "", System.Windows.Forms.MessageBoxButtons.OK, VnMessageBoxIcon.Warning);
                }
            }

            return tsk.GUID.ToString() + "_TRIMBIM:" + tsk.Name;
        }

        /// <summary>
        /// The snapshot is taken on the UI dispatcher thread as a JPEG and returned as a Base64
        /// string; the calling thread waits until it is done.
        /// </summary>
        public string MakeBase64ImageFromActiveWindow()
        {
            AsyncMethodCaller method = () =>
            {
                return Novapoint.Instance.GetSnapshotOfActiveGraphicalWindowAsBase64("image/jpeg");
            };
            object o = UIDispatcher.Invoke(method);

            return (string)o;
        }

        /// <summary>
        /// An empty or null viewPointJson leaves viewPoint null, so the presentation opens with no
        /// zoom. The Replace strips the suffix that GetCurrentPresentation adds, wherever it
        /// occurs; whatever remains must equal a task GUID's string form exactly to match.
        /// </summary>
        public bool OpenTopicPresentation(string id, string viewPointJson)
        {
            ViewPoint viewPoint = null;
            if (!string.IsNullOrEmpty(viewPointJson))
            {
                viewPoint = JsonConvert.DeserializeObject<ViewPoint>(viewPointJson);
            }

            id = id.Replace("_TRIMBIM", "");
            return UIDispatcher.Invoke(() => InternalOpenTopicPresentation(id, viewPoint));
        }
        
        /// <summary>
        /// Returns true only when the presentation task had to be run with the Open verb. It
        /// returns false when an already open window was reused, when no task matched (after an
        /// error box), or when there is no active QuadriModel or task index.
        /// </summary>
        private bool InternalOpenTopicPresentation(string id, ViewPoint viewPoint)
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            if (loadedModel?.TaskTree?.TaskIndex != null)
            {
                ITaskIndex taskIndex = loadedModel.TaskTree.TaskIndex;

                var presentations = taskIndex
                        .All
                        .OfType<QuadriTaskDefinition>()
                        .Where(taskDef => taskDef.GUID.ToString() == id)
                        .OrderBy(t => t.Name)
                        .ToList();

                bool reopenedTopic = false;

                if (presentations.Count > 0)
                {
                    // An already open presentation is found by comparing window titles with the
                    // task name, so a window with the same title counts as a match.
                    var existingWindow = ApplicationBase.Instance.UI.WindowManager.Windows.FirstOrDefault(w => w.Text == presentations.First().Name);
                                            
                    if (existingWindow != null)
                    {
                        existingWindow.Open();
                        reopenedTopic = false;
                    }
                    else 
                    {
                        TaskActions.PerformTask(presentations.First(), TaskPerformerVerb.Open);
                        reopenedTopic = true;
                    }

                    if (viewPoint != null)
                    {
                        // The zoom runs after the window is opened or brought forward, so it uses
                        // whatever window is active at that point.
                        this.InternalZoom(viewPoint);
                    }

                    return reopenedTopic;
                }
                else
                {
                    VnMessageBox.Show(TopicResources.Error_Presentation_Not_Found
                        , TopicResources.Error_Presentation_Not_Found_Title
                        , System.Windows.Forms.MessageBoxButtons.OK
                        , VnMessageBoxIcon.Error);
                }
            }

            return false;
        }

        /// <summary>
        /// Always returns true. Invalid JSON throws here, before the dispatcher is involved.
        /// </summary>
        public bool ZoomToViewPoint(string viewPointJson)
        {
            var viewPoint = JsonConvert.DeserializeObject<ViewPoint>(viewPointJson);

            UIDispatcher.Invoke(() => InternalZoom(viewPoint));

            return true;
        }

        /// <summary>
        /// The orthogonal branch is taken only when OrthogonalCamera is set and its scale is above
        /// zero. For example, a viewpoint with scale 0.0 and a PerspectiveCamera goes to 3D. If
        /// neither branch matches, nothing happens. Each branch prefers the active window of the
        /// matching exact type, then the cached window, and only then opens a new window from the
        /// type's definition.
        /// </summary>
        private void InternalZoom(ViewPoint viewPoint)
        {
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            
            var windowManager = ApplicationBase.Instance.UI.WindowManager;
            var graphicalActiveWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;

            if (viewPoint.OrthogonalCamera != null 
                && viewPoint.OrthogonalCamera.ViewToWorldScale > 0.0)
            {
                var existingType2DWindowDefinition = windowManager.FindWindowDefinitionByType(WINDOW_TYPE2_D);

                Window2D finalWin2D;
                if (graphicalActiveWindow != null && graphicalActiveWindow.GetType().ToString() == WINDOW_TYPE2_D)
                {
                    finalWin2D = graphicalActiveWindow as Window2D;
                }
                else
                {
                    if (WindowExists(m_Window2D))
                    {
                        finalWin2D = m_Window2D;
                    }
                    else
                    {
                        // Only a newly opened 2D window gets the cache and the Paint hook, so the
                        // viewpoint set right away is set again once the window paints.
                        m_Window2D = NovapointCreator.Instance.OpenNewWindow(existingType2DWindowDefinition, model) as Window2D;

                        finalWin2D = m_Window2D;
                        m_2DZoomCache = new Tuple<ViewPoint, QuadriModel, UiWindowManager, Window2D>(viewPoint, model, windowManager, finalWin2D);
                        m_Window2D.Paint += Window2D_Paint;
                    }
                }

                Zoom2D(viewPoint, model, windowManager, finalWin2D);
            }
            else if (viewPoint.PerspectiveCamera != null)
            {
                var existingType3DWindowDefinition = windowManager.FindWindowDefinitionByType(WINDOW_TYPE3_D);

                Window3D finalWin3D;
                if (graphicalActiveWindow != null &&
                    graphicalActiveWindow.GetType().ToString() == WINDOW_TYPE3_D)
                {
                    finalWin3D = graphicalActiveWindow as Window3D;
                }
                else
                {
                    if (WindowExists(m_Window3D))
                    {
                        finalWin3D = m_Window3D;
                    }
                    else
                    {
                        // Unlike the 2D branch, a new 3D window gets no paint hook, and the zoom
                        // is applied only once.
                        m_Window3D = NovapointCreator.Instance.OpenNewWindow(existingType3DWindowDefinition, model) as Window3D;

                        finalWin3D = m_Window3D;
                    }
                }

                Zoom3D(viewPoint, model, windowManager, finalWin3D);
            } 
        }

        /// <summary>
        /// The handler is async void, so the 1000 ms delay does not block painting. After the delay
        /// it applies the cached zoom and clears the cache, and then it detaches itself from the
        /// cached window. If the window has been closed by then, the cached zoom is skipped, but
        /// the handler is still detached.
        /// </summary>
        private async void Window2D_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (WindowExists(m_Window2D) && m_2DZoomCache != null)
            {
                await Task.Delay(1000);
                Zoom2D(m_2DZoomCache.Item1, m_2DZoomCache.Item2, m_2DZoomCache.Item3, m_2DZoomCache.Item4);
                m_2DZoomCache = null;
            }

            if (m_Window2D != null)
            {
                m_Window2D.Paint -= this.Window2D_Paint;
            }
        }

        /// <summary>
        /// Uses reference equality against the manager's open windows, so a reference to a window
        /// that has been closed gives false.
        /// </summary>
        private bool WindowExists(GraphicalWindow window)
        {
            if (ApplicationBase.Instance.UI.WindowManager.Windows.Any(uiWindowBase => uiWindowBase == window))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The model and windowManager parameters are not read; only the orthogonal camera values
        /// and the scale reach the window.
        /// </summary>
        private void Zoom2D(ViewPoint viewPoint, QuadriModel model, UiWindowManager windowManager, Window2D window)
        {
            var point3D = new Point3D(viewPoint.OrthogonalCamera.CameraViewPoint.X, viewPoint.OrthogonalCamera.CameraViewPoint.Y, viewPoint.OrthogonalCamera.CameraViewPoint.Z);
            var vec3D = new Vec3D(viewPoint.OrthogonalCamera.CameraDirection.X, viewPoint.OrthogonalCamera.CameraDirection.Y, viewPoint.OrthogonalCamera.CameraDirection.Z);
            var vec3D1 = new Vec3D(viewPoint.OrthogonalCamera.CameraUpVector.X, viewPoint.OrthogonalCamera.CameraUpVector.Y, viewPoint.OrthogonalCamera.CameraUpVector.Z);

            window.SetOrthogonalCameraViewpoint(point3D, vec3D, vec3D1, viewPoint.OrthogonalCamera.ViewToWorldScale);

            // Focus goes back to the browser after each zoom, so the page keeps keyboard input.
            ActivateTopicsBrowserView();
        }

        /// <summary>
        /// The camera values are copied into Point3D and Vec3D in the same way as Zoom2D, but
        /// FieldOfView is passed in place of a scale.
        /// </summary>
        private void Zoom3D(ViewPoint viewPoint, QuadriModel model, UiWindowManager windowManager, Window3D window)
        {
            var point3D = new Point3D(viewPoint.PerspectiveCamera.CameraViewPoint.X, viewPoint.PerspectiveCamera.CameraViewPoint.Y, viewPoint.PerspectiveCamera.CameraViewPoint.Z);
            var vec3D = new Vec3D(viewPoint.PerspectiveCamera.CameraDirection.X, viewPoint.PerspectiveCamera.CameraDirection.Y, viewPoint.PerspectiveCamera.CameraDirection.Z);
            var vec3D1 = new Vec3D(viewPoint.PerspectiveCamera.CameraUpVector.X, viewPoint.PerspectiveCamera.CameraUpVector.Y, viewPoint.PerspectiveCamera.CameraUpVector.Z);

            window.SetPerspectiveCameraViewpoint(point3D, vec3D, vec3D1, viewPoint.PerspectiveCamera.FieldOfView);

            ActivateTopicsBrowserView();
        }

        private void ActivateTopicsBrowserView()
        {
            if (Browser != null)
            {
                Browser.Focus();
            }
        }

        /// <summary>
        /// Callback given to the pick tool. It sends the picked point's model coordinates as
        /// visX/visY/visZ and the EPSG:3857 reprojection as bimX/bimY/bimZ, along with the feature
        /// id. When no coordinate operation is found, the bim values stay at whatever new Point3D()
        /// holds. Nothing is sent while the browser is not initialized.
        /// </summary>
        public void OnTopicPointAdded(InteractionResult interactionResult)
        {
            var topicResult = interactionResult as AddTopicPointResult;
            if (topicResult != null)
            {
                var mode = topicResult.Mode;
                var guid = topicResult.FeatureId;
                var point = topicResult.Point;
                Point3D epsg3857 = new Point3D();
                ReprojectToEPSG3857(point, ref epsg3857);

                string jsonParams = JsonConvert.SerializeObject(new { visX = point.X, visY = point.Y, visZ = point.Z, id = guid, bimX = epsg3857.X, bimY = epsg3857.Y, bimZ = epsg3857.Z });
                if (Browser.IsBrowserInitialized)
                {
                    UIDispatcher.Invoke(() =>
                    {
                        Browser.GetBrowser().FocusedFrame.ExecuteJavaScriptAsync("ext_markerpointadded(" + jsonParams + ");", "about:blank");
                    });
                }
            }
        }

        /// <summary>
        /// The mode argument is not passed on; the pick tool is started with OnTopicPointAdded as
        /// its callback.
        /// </summary>
        public void StartTopicMarkerTool(int mode)
        {
            UIDispatcher.Invoke(() =>
            {
                m_toolController = AddTopicPointInteractionHandler.StartPickPoint(OnTopicPointAdded);
            });
        }

        public void StopTopicMarkerTool()
        {
            UIDispatcher.Invoke(() =>
            {
                AddTopicPointInteractionHandler.FinishPickPoint(m_toolController);
                m_toolController = null;
            });
        }

        /// <summary>
        /// Markers are collected first and removed in a second loop, so the removal does not happen
        /// while All is being enumerated. BeginUpdate and EndUpdate bracket the removals as one
        /// update.
        /// </summary>
        public void RemoveTopicMarkers()
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (loadedModel == null)
                return;
            
            var markerList = new List<TopicItemMarker>();
            foreach (var obj in loadedModel.TemporaryObjects.All)
            {
                if (obj is TopicItemMarker)
                {
                    markerList.Add(obj as TopicItemMarker);
                }
            }

            loadedModel.BeginUpdate();
            foreach (var marker in markerList)
            {
                loadedModel.TemporaryObjects.RemoveTemporaryObject(marker);
            }
            loadedModel.EndUpdate();
        }

        /// <summary>
        /// Always returns true, whether or not a marker was removed.
        /// </summary>
        public bool DeleteMarker(string topicMarkerJson)
        {
            var topicMarker = JsonConvert.DeserializeObject<TopicMarker>(topicMarkerJson);
            UIDispatcher.Invoke(() => InternalDeleteMarker(topicMarker));

            return true;
        }

        /// <summary>
        /// The loop keeps overwriting markerToDelete, so when several markers share the TopicId
        /// only the last one seen is removed per call.
        /// </summary>
        private void InternalDeleteMarker(TopicMarker topicMarker)
        {
            if (topicMarker == null)
                return;

            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            TopicItemMarker markerToDelete = null;
            foreach (var obj in loadedModel.TemporaryObjects.All)
            {
                var itemMarker = obj as TopicItemMarker;
                if (itemMarker != null &&
                    itemMarker.TopicId == topicMarker.TopicId)
                {
                    markerToDelete = itemMarker;
                }
            }

            if (markerToDelete != null)
            {
                loadedModel.TemporaryObjects.RemoveTemporaryObject(markerToDelete);
            }
        }

        public bool AddMarker(string topicMarkerJson)
        {
            var topicMarker = JsonConvert.DeserializeObject<TopicMarker>(topicMarkerJson);
            UIDispatcher.Invoke(() => InternalAddMarker(topicMarker));

            return true;
        }

        /// <summary>
        /// A marker is added only when no TopicItemMarker with the same TopicId exists, so repeated
        /// calls never duplicate a topic.
        /// </summary>
        private void InternalAddMarker(TopicMarker topicMarker)
        {
            if (topicMarker == null)
                return;

            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            bool markerExists = false;
            foreach (var obj in loadedModel.TemporaryObjects.All)
            {
                var itemMarker = obj as TopicItemMarker;
                if (itemMarker != null &&
                    itemMarker.TopicId == topicMarker.TopicId)
                {
                    markerExists = true;
                }
            }

            if (!markerExists)
            {
                var markerToAdd = CreateTopicItemMarkerFromTopicMarker(topicMarker);
                if (markerToAdd != null)
                {
                    loadedModel.TemporaryObjects.AddTemporaryObject(markerToAdd);
                }
            }
        }

        public bool ShowMarkers(string topicMarkersJson)
        {
            TopicMarker[] topicMarkers = JsonConvert.DeserializeObject<TopicMarker[]>(topicMarkersJson);
            UIDispatcher.Invoke(() => InternalShowMarkers(topicMarkers));

            return true;
        }

        /// <summary>
        /// Replaces all existing markers with the given set. An empty array returns after the old
        /// markers have already been cleared.
        /// </summary>
        private void InternalShowMarkers(TopicMarker[] topicMarkers)
        {
            RemoveTopicMarkers();

            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (!topicMarkers.Any())
                return;

            // Select is lazy: markers are built as Any() and the foreach enumerate it, so
            // construction happens inside the update bracket.
            var topicItemMarkers = topicMarkers.Select(t => CreateTopicItemMarkerFromTopicMarker(t));
            if (!topicItemMarkers.Any())
                return;

            loadedModel.BeginUpdate();
            foreach (TopicItemMarker itemMarker in topicItemMarkers)
            {
                loadedModel.TemporaryObjects.AddTemporaryObject(itemMarker);
            }

            loadedModel.EndUpdate();

            // Removing the handler before adding it keeps exactly one subscription, however many
            // times markers are shown.
            SelectManager.Instance.CurrentSelectionChanged -= OnTopicPointSelected;
            SelectManager.Instance.CurrentSelectionChanged += OnTopicPointSelected;
        }

        /// <summary>
        /// An empty color falls back to yellow, and an empty SymbolUri gives null. A non-empty
        /// SymbolUri must be an absolute URI, or the Uri constructor throws.
        /// </summary>
        private TopicItemMarker CreateTopicItemMarkerFromTopicMarker(TopicMarker t)
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            return new TopicItemMarker(t.TopicId, new Point3D(t.X, t.Y, t.Z), loadedModel)
            {
                Priority = t.Priority,
                Title = t.Title,
                Type = t.Type,
                Status = t.Status,
                StatusColor = string.IsNullOrEmpty(t.Color) ? System.Drawing.Color.Yellow : HexToColor(t),
                SymbolUri = string.IsNullOrEmpty(t.SymbolUri) ? null : new Uri(t.SymbolUri),
                FeatureId = t.FeatureId
            };
        }

        /// <summary>
        /// Parses an HTML color string and forces the alpha to 153 of 255, about 60 percent
        /// opacity. For example, "#FF0000" becomes ARGB (153, 255, 0, 0).
        /// </summary>
        private static System.Drawing.Color HexToColor(TopicMarker t)
        {
            var convertFromString = System.Drawing.ColorTranslator.FromHtml(t.Color);
            return System.Drawing.Color.FromArgb(153, convertFromString.R, convertFromString.G, convertFromString.B);
        }

        /// <summary>
        /// Clears all topic markers and places one marker, keyed by the viewpoint Id, at the camera
        /// position. The perspective camera is used when present, and the orthogonal camera
        /// otherwise.
        /// </summary>
        public void ShowViewPointMarkers(Topics_DAL.Models.ViewPoint vp)
        {
            RemoveTopicMarkers();
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (loadedModel == null)
                return;

            Point3D point3D;
            Topics_DAL.Models.Point p;

            if (vp.PerspectiveCamera != null)
            {
                p = vp.PerspectiveCamera.CameraViewPoint;
            }
            else
            {
                p = vp.OrthogonalCamera.CameraViewPoint;
            }

            point3D = new Point3D(p.X, p.Y, p.Z);

            TopicItemMarker topicMarker = new TopicItemMarker(vp.Id, point3D, loadedModel);
            loadedModel.TemporaryObjects.AddTemporaryObject(topicMarker);
        }

        /// <summary>
        /// Builds a selection of every marker whose TopicId is in markerIds and hands it to the
        /// cached 3D window as its highlighted objects. That window is set only when InternalZoom
        /// opened a 3D window itself.
        /// </summary>
        public void HighlightMarkers(string[] markerIds)
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            if (loadedModel == null)
                return;

            var markerObjectsToHighlight = new Cyvovo.Core.Model.SelectionSet();
            foreach (string id in markerIds)
            {
                var itemMarkersToFilter = loadedModel.TemporaryObjects.All;
                foreach (var tempItem in itemMarkersToFilter)
                {
                    var itemMarker = tempItem as TopicItemMarker;
                    if (itemMarker != null &&
                        itemMarker.TopicId == id)
                    {
                        markerObjectsToHighlight.Add(itemMarker);
                    }
                }
            }

            ((OsgWindow)m_Window3D).HighlightedObjectsChanged(new Cyvovo.Core.Model.ReadOnlySelectionSet(markerObjectsToHighlight));
        }
        
        /// <summary>
        /// Serializing the id turns it into a quoted and escaped JavaScript string literal; for
        /// example, abc gives ext_markerselected("abc");. A null id is sent as an empty string.
        /// </summary>
        public void OnTopicPointSelected(object sender, SelectionChangedEventArgs e)
        {
            foreach (SelectedItemBase item in e.Selection)
            {
                var topicMarker = item.ObjectItem as TopicItemMarker;
                if (topicMarker != null)
                {
                    if (Browser.IsBrowserInitialized)
                    {
                        UIDispatcher.Invoke(() =>
                        {
                            string topicIdLiteral = JsonConvert.SerializeObject(topicMarker.TopicId ?? string.Empty);
                            Browser.GetBrowser().FocusedFrame.ExecuteJavaScriptAsync("ext_markerselected(" + topicIdLiteral + ");", "about:blank");
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the application version as its ToString() text.
        /// </summary>
        public string GetNovapointVersion()
        {
            return ApplicationBase.ApplicationVersion.ToString();
        }

        /// <summary>
        /// The marker is added first through AddMarker, which does nothing if it already exists.
        /// The active window is then centered on the marker's point, and only when that window is
        /// an OsgWindow.
        /// </summary>
        public bool ZoomToMarker(string markerJson)
        {
            var marker = JsonConvert.DeserializeObject<TopicMarker>(markerJson);
            UIDispatcher.Invoke(() => AddMarker(markerJson));
            UIDispatcher.Invoke(() => InternalZoomToMarker(marker));

            return true;
        }

        private void InternalZoomToMarker(TopicMarker marker)
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            var windowManager = ApplicationBase.Instance.UI.WindowManager;
            var graphicalActiveWindow = ApplicationBase.Instance.UI.WindowManager.FindActiveWindow() as GraphicalWindow;
            OsgWindow finalWin = null;

            if (graphicalActiveWindow != null)
            {
                finalWin = graphicalActiveWindow as OsgWindow;
            }

            if (finalWin != null)
            {
                var point = new Point3D(marker.X, marker.Y, marker.Z);
                finalWin.CenterToPoint(ref point);
            }
        }

        /// <summary>
        /// Transforms a point from the project's CRS to EPSG:3857, using the first coordinate
        /// operation the manager returns. When none exists it returns false and leaves pDest
        /// unchanged.
        /// </summary>
        private bool ReprojectToEPSG3857(Point3D pOrig, ref Point3D pDest)
        {
            var loadedModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            CoordinateOperationsManager coManager = CoordinateOperationsManager.Instance();

            var epsg3857 = new CrsData() { ProjectedCrsId = 3857, Library = "EPSG" };
            var crsOperations = coManager.FindCoordinateOperations(loadedModel.Project.CRS, epsg3857);
            CoordinateOperation crsOperation = null;

            bool found = false;
            if (crsOperations.Any())
            {
                crsOperation = crsOperations[0];
                found = true;
            }

            double x = 0, y = 0, z = 0;
            if (found)
            {
                crsOperation.Transform(pOrig.X, pOrig.Y, pOrig.Z, ref x, ref y, ref z);
                pDest = new Point3D(x, y, z);
            }

            return found;
        }
    }
}
