/*
 * Connects CefSharp browser windows to the host-side Workspace API client. Each added browser is
 * wrapped in a WindowContainer with its own Guid, and that container is bound into the page's
 * JavaScript under the name connectWsApiIntegrator when the page asks for it. Messages the page
 * posts through that object are handed to the base client, and any reply is sent back as script
 * run in that window's main frame. Events go to every registered window, and pending expose
 * requests are routed to the window whose WindowId they carry.
 */
using CefSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Brimeto.Connect.WorkspaceApi.Models;

namespace Brimeto.Connect.WorkspaceApi.CEF
{
  /// <summary>
  /// Object bound into page script; calling its PostMessage from the page hands the JSON to the
  /// owning client together with this container, so replies reach the same window.
  /// </summary>
  internal class WindowContainer
  {
    public readonly IWebBrowser Window;

    private WorkspaceAPIClientCEF Client { get; }

    /// <summary>
    /// Generated once per container, so two containers never share an id even for the same browser,
    /// and pending requests can be matched back to their window.
    /// </summary>
    public Guid WindowId { get; } = Guid.NewGuid();

    public WindowContainer(IWebBrowser window, WorkspaceAPIClientCEF client)
    {
      Window = window;
      Client = client;
    }

    public void PostMessage(string messageJson)
    {
      Client.OnPostMessageReceived(messageJson, this);
    }
  }
  /// <summary>
  /// CefSharp bridging class between the Workspace API client running in the host side and the Workspace API integrator
  /// running in the external web browser
  /// </summary>
  public class WorkspaceAPIClientCEF : WorkspaceAPIClient
  {
    #region Fields
    private readonly List<WindowContainer> _windowContainers = new List<WindowContainer>();
    private readonly string _connectWsApiIntegrator = "connectWsApiIntegrator";
    #endregion
    #region Constructors and destructors
    /// <summary>
    /// Constructor
    /// </summary>
    public WorkspaceAPIClientCEF()
    { }
    #endregion

    #region Public methods
    public void AddWindow(IWebBrowser browserWindow)
    {
      var window = new WindowContainer(browserWindow, this);
      _windowContainers.Add(window);

      // Register event listener to catch object binding requests by the ui to be able to bind the IntegratorRuntimeEnv object
      browserWindow.JavascriptObjectRepository.ResolveObject += (sender, e) =>
      {
        var repo = e.ObjectRepository;
        if (e.ObjectName == _connectWsApiIntegrator)
        {
          // ResolveObject can fire again for the same name, and the IsBound check keeps the
          // container from being registered twice.
          if (!repo.IsBound(_connectWsApiIntegrator))
          {
            var bindingOptions = BindingOptions.DefaultBinder;
            // The true argument binds the object asynchronously, so page calls to it return
            // promises.
            repo.Register(_connectWsApiIntegrator, window, true, bindingOptions);
          }
        }
      };
    }

    public void RemoveWindow(IWebBrowser browserWindow)
    {
      // Drops every container for this browser, and UnRegisterAll clears all objects bound in its
      // repository, not only the integrator.
      _windowContainers.RemoveAll(w => w.Window == browserWindow);
      browserWindow.JavascriptObjectRepository.UnRegisterAll();
    }

    public IReadOnlyCollection<IWebBrowser> GetWindows()
    {
      return _windowContainers.Select(w => w.Window).ToList().AsReadOnly();
    }
    #endregion

    #region Protected methods
    public override void SendEvent<CallbackType>(EventCallback<CallbackType> callback)
    {
      var eventMsg = ConstructEventMessage(callback);
      // Script evaluation is started but not awaited, so the call returns before any window has
      // run it.
      _windowContainers.ForEach(w =>
      {
        var jsScriptStr = GetJavascriptPostScript(eventMsg,w.Window.Address);
        w.Window
            .GetMainFrame()
            .EvaluateScriptAsync(jsScriptStr);
      });
    }

    // expose the host workspace api object to the frames of the renderer process
    protected override void ExposeApi()
    {
      _pendingRequests.ForEach(r =>
      {
        var apis = ConstructExposeMessage(r.Message.Id);
        // A request whose window has since been removed finds no container and is skipped, yet it
        // is still discarded by the Clear below.
        var windowContainer = _windowContainers.Find(w => w.WindowId == r.WindowId);
        if (windowContainer != null)
        {
          // With a WPF application present, the work runs synchronously on its dispatcher thread;
          // otherwise it runs on the calling thread.
          if (System.Windows.Application.Current != null)
          {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
              ExposeApiInternal(apis, windowContainer);
            });
          }
          else
          {
            ExposeApiInternal(apis, windowContainer);
          }
        }
      });
      _pendingRequests.Clear();
    }

    #endregion

    #region Private methods
    internal void OnPostMessageReceived(string messageJson, WindowContainer windowContainer)
    {
      if (System.Windows.Application.Current != null)
      {
        System.Windows.Application.Current.Dispatcher.Invoke(() =>
        {
          PostMessageHandleFromHtml5Internal(messageJson, windowContainer);
        });
      }
      else
      {
        PostMessageHandleFromHtml5Internal(messageJson, windowContainer);
      }
    }

    async void ExposeApiInternal(WorkspaceApiResponseMessage _apis, WindowContainer _windowContainer)
    {
      var jsScriptStr = GetJavascriptPostScript(_apis, _windowContainer.Window.Address);
      await _windowContainer.Window
          .GetMainFrame()
          .EvaluateScriptAsync(jsScriptStr);
    }

    async void PostMessageHandleFromHtml5Internal(string _messageJson, WindowContainer _windowContainer)
    {
      var response = await HandleReceivedMessage(_messageJson,_windowContainer.Window.Address,_windowContainer.WindowId);
      // A null result means the message needs no reply, so nothing is posted back.
      if (response != null)
      {
        var jsScriptStr = GetJavascriptPostScript(response, _windowContainer.Window.Address);
        await _windowContainer.Window
            .GetMainFrame()
            .EvaluateScriptAsync(jsScriptStr);
      }
    }
    #endregion
  }
}
