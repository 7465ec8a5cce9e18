/*
 * Passes each CefSharp download request to the callback supplied at construction, giving the
 * item's URL and suggested file name. The browser's before-download callback is never invoked
 * here, so the caller does the actual downloading, and progress updates are ignored.
 */
using System;
using System.Resources;
using Cyvovo.Core.Application;
using CefSharp;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Controls.Helpers
{    
    public class DownloadHandler : IDownloadHandler
    {
        /// <summary>
        /// Only the constructor assigns this delegate, so it holds at most the one callback passed
        /// in.
        /// </summary>
        private Action<string, string> DownloadRequested;

        internal DownloadHandler(Action<string, string> downloadRequested)
        {
            DownloadRequested += downloadRequested;
        }

        public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            // The delegate is null only if the constructor was given null, in which case the
            // request is dropped.
            if (DownloadRequested != null)
            {
                DownloadRequested(downloadItem.Url, downloadItem.SuggestedFileName);
            }
        }

        public void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {

        }
    }
}
