/*
 * Receives event strings from an embedded Chromium browser and turns download events into a static
 * notification with file names and folder path names. TcEmbeddedBoundContext classifies each
 * string by substring and hands download events to TcEmbeddedHelper. The helper parses the JSON,
 * collects every item's name and the non-empty path names of the first item, and raises
 * OnFilesDownloaded only when at least one path name was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CefSharp.WinForms;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;

namespace Cyvovo.Novapoint.TcConnect.TcEmbeddedUI
{
  public class TcEmbeddedBoundContext
  {
    private Dispatcher Dispatcher { get; set; }
    private ChromiumWebBrowser WebBrowser { get; set; }

    public TcEmbeddedBoundContext(ChromiumWebBrowser browser, Dispatcher uiDispatcher)
    {
      WebBrowser = browser;
      Dispatcher = uiDispatcher;
    }
    
    public void FSMEvent(string data)
    {
      var eventType = getEventType(data);
      // Only download events are acted on; every other event type is ignored.
      if (eventType == FSMEventTypes.TC_ACTION_DOWNLOAD)
      {
        TcEmbeddedHelper.HandleDownloadEvent(data);
      }
    }

    private enum FSMEventTypes
    {
      TC_EXPLORER_UNKNOWN,
      TC_EXPLORER_LOADED,
      TC_FOLDER_ITEM_CLICKED,
      TC_FILE_ITEM_CLICKED,
      TC_ACTION_DOWNLOAD
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins, so a string containing both
    /// "TC_EXPLORER_LOADED" and "TC_ACTION_DOWNLOAD" is classified as loaded and no download is
    /// handled.
    /// </summary>
    FSMEventTypes getEventType(string data)
    {
      // Explorer loaded?
      if (data.Contains("TC_EXPLORER_LOADED"))
        return FSMEventTypes.TC_EXPLORER_LOADED;

      // User clicked on a folder?
      if (data.Contains("TC_FOLDER_ITEM_CLICKED"))
        return FSMEventTypes.TC_FOLDER_ITEM_CLICKED;

      // User clicked on file?
      if (data.Contains("TC_FILE_ITEM_CLICKED"))
        return FSMEventTypes.TC_FILE_ITEM_CLICKED;

      // User clicked download?
      if (data.Contains("TC_ACTION_DOWNLOAD"))
        return FSMEventTypes.TC_ACTION_DOWNLOAD;

      return FSMEventTypes.TC_EXPLORER_UNKNOWN;
    }
  }

  public class TcEmbeddedHelper
  {
    /// <summary>
    /// Static field, so subscribers are shared by every bound context; it is raised with a null
    /// sender.
    /// </summary>
    public static EventHandler<DownloadEventArgs> OnFilesDownloaded;
    /// <summary>
    /// JSON property read from each entry of the "items" array.
    /// </summary>
    const string FileId = "name";

    public static void HandleDownloadEvent(string dData)
    {
      List<Tuple<string, string>> fileId_versionList = new List<Tuple<string, string>>();

      string jsonString = dData;

      // The payload must hold a "data" object with an "items" array.
      var jsonResponse = JObject.Parse(jsonString);
      var jData = jsonResponse["data"];


      var jArray = (IEnumerable<JToken>)jData["items"];

      // Takes the "name" value of every item; the version part of each tuple stays empty.
      foreach (var res in jArray.Values(FileId))
      {
        // Get name for file, version left empty
        fileId_versionList.Add(new Tuple<string,string>(res.ToString(),string.Empty));
      }

      // Path names come only from the first item's "path" array.
      var objPaths = jData["items"][0]["path"].ToObject<ObjPath[]>();
      var pathList = new List<string>();
      foreach (var path in objPaths)
      {
        if (!string.IsNullOrEmpty(path.name))
          pathList.Add(path.name);
      }

      // With no path names, no notification is sent even when file names were found.
      if (pathList.Count > 0)
      {
        NotifyFilesDownloaded(fileId_versionList, pathList);
      }


    }

    public static void NotifyFilesDownloaded(List<Tuple<string, string>> fileAndVersionList, List<string> pathList)
    {
      if (OnFilesDownloaded != null)
      {
        OnFilesDownloaded(null, new DownloadEventArgs(
          fileAndVersionList, pathList));
      }
    }


  }


}
