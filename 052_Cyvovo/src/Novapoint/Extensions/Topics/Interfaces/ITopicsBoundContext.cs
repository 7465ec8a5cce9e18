/*
 * Declares the host-side operations a topics context exposes: capturing viewpoints from the active
 * window and zooming to viewpoints passed as JSON, snapshotting the active window as a base64
 * image, opening topic presentations, and showing, adding, deleting, highlighting and zooming to
 * topic markers. It also starts and stops the marker tool.
 */
using CefSharp.WinForms;
using CefSharp;
using Cyvovo.Core.Math;
using log4net;
using Cyvovo.Core.UI.Forms;
using Topics_DAL.Models;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Extensions.Topics.Tools;
using Cyvovo.Novapoint.Extensions.Topics.Tools.AddTopicPointFSM;
using Cyvovo.Novapoint.Core.UI.OSG;
using Cyvovo.Beldalio.Extensions.Topics.Properties;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Interaction;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.Topics.Interfaces
{
    internal interface ITopicsBoundContext
    {
        bool ZoomToViewPoint(string viewPointJson);
        string GetViewPointFromActiveWindow();
        string MakeBase64ImageFromActiveWindow();
        bool OpenTopicPresentation(string id, string viewPointJson);
        string GetCurrentPresentation(bool supressWarnings);
        bool ShowMarkers(string topicMarkersJson);
        void ShowViewPointMarkers(ViewPoint vp);
        void RemoveTopicMarkers();
        bool AddMarker(string topicMarkerJson);
        bool DeleteMarker(string topicMarkerJson);
        void HighlightMarkers(string[] markerIds);
        /// <summary>
        /// The mode is a plain int here; any mapping to an interaction mode is left to the
        /// implementation.
        /// </summary>
        void StartTopicMarkerTool(int mode);
        void StopTopicMarkerTool();
        /// <summary>
        /// Shaped to receive the marker tool's interaction result; the next method has the shape of
        /// a selection-changed event handler.
        /// </summary>
        void OnTopicPointAdded(InteractionResult interactionResult);
        void OnTopicPointSelected(object sender, SelectionChangedEventArgs e);
        bool ZoomToMarker(string markerJson);
        string GetNovapointVersion();
    }
}
