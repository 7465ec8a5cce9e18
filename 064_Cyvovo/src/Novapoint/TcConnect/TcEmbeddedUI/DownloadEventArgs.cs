using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.TcConnect.TcEmbeddedUI
{
  /// <summary>
  /// The files the embedded Connect explorer asked to download: each file's name with its version
  /// (empty when the page gave none), and the names of the folders on the path to them.
  /// </summary>
  public class DownloadEventArgs : EventArgs
  {
    public DownloadEventArgs(List<Tuple<string, string>> fileAndVersionList, List<string> pathList)
    {
      FileAndVersionList = fileAndVersionList;
      PathList = pathList;
    }

    public List<Tuple<string, string>> FileAndVersionList { get; private set; }

    public List<string> PathList { get; private set; }
  }
}
