/*
 * Contract for the topics panel view: it holds a Chromium browser and a WPF dispatcher, has
 * separate Initialize and AfterInitialize steps, reacts to access and token change events,
 * refreshes its UI asynchronously and can be closed.
 */
using CefSharp.WinForms;
using System.Threading.Tasks;
using System.Windows.Threading;
using Cyvovo.Core.AccessManagement;

namespace Cyvovo.Novapoint.Extensions.Topics
{
    public interface ITopicsView
    { 
        Task UpdateUI();
        void Initialize(bool whenOpening);
        void AfterInitialize();
        void AccessManager_AccessChanged(object sender, AccessEventArgs e);
        void CurrentSession_TokenChanged(object sender, AccessEventArgs e);
        void Close();
        ChromiumWebBrowser Browser { get; set; }
        Dispatcher UiDispatcher { get; set; }  
        bool IsBrowserInitialized { get; set; }
        bool RibbonButtonChecked { get; }

    }
}
