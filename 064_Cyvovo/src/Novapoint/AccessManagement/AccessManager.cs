/*
 * Signs users in and out of access services and holds the resulting session and user. Create
 * builds an uninitialized manager, and SetUp must follow; most other members throw
 * InvalidOperationException until it has run. SetUp loads service factories by type name through
 * reflection and picks the default one. Services and repositories are then created lazily and
 * cached per library key. SignIn runs the default service's sign-in on a background task and
 * registers a signed-in session with the "VPS" service. It stores the session and user, and
 * NotifyAccessChanged informs listeners on the main form's thread while it starts or stops the
 * license.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

using Cyvovo.Core.AccessManagement;

using IAccessManager = Cyvovo.Core.AccessManagement.IAccessManager;
using Cyvovo.Core.Utils;
using Cyvovo.Core.UI.Progress;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.AccessManagement
{
  public class AccessManager : AccessManagerBase
  {
    #region Member
    /// <summary>
    /// Replaced on every SignIn call. If the previous sign-in task is still running, its source is
    /// cancelled first, which is how a new sign-in interrupts an old one.
    /// </summary>
    private CancellationTokenSource m_cancelSource;
    /// <summary>
    /// The default service's sign-in task from the latest SignIn call. Its Status decides whether
    /// the next call cancels it first, and its Result is what SignIn stores and returns.
    /// </summary>
    private Task<IAccessResult> m_task;
    #endregion
    /// <summary>
    /// Stays -1 until SetUp copies the configured ID. Reads through ApplicationID throw before
    /// initialization anyway.
    /// </summary>
    private int m_ApplicationID = -1;

    private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IAccessUIConfiguration m_CurrentUiConfiguration = new AccessUIConfiguration();
    /// <summary>
    /// Dictionary of supported libraries.
    /// </summary>
    private readonly Dictionary<string, IAccessServiceFactory> m_SupportedFactories = new Dictionary<string, IAccessServiceFactory>();
    /// <summary>
    /// Services created on demand by GetAccessService, keyed by the factory's Library string. An
    /// entry is reused on later calls and is emptied only by ShutDown.
    /// </summary>
    private readonly Dictionary<string, IAccessService> m_Services = new Dictionary<string, IAccessService>();
    /// <summary>
    /// Repositories created on demand by GetAccessServiceRepository, with the same keys and
    /// lifetime as m_Services.
    /// </summary>
    private readonly Dictionary<string, IAccessServiceRepository> m_Repositories = new Dictionary<string, IAccessServiceRepository>();

    /// <summary>True after the manager has been initialized for use.</summary>
    private bool m_IsInitialized;
    /// <summary>
    /// Taken from the sign-in result. Cleared by SetUp, ShutDown, SignOut, a sign-in with
    /// signOutFirst, and an invalid session found by IsSignedIn.
    /// </summary>
    private ISession m_CurrentSession;
    private IUser m_CurrentUser;
    /// <summary>
    /// Chosen by SetupDefaultLibrary among the loaded factories. It stays null when none has the
    /// configured type, and then GetDefaultAccessService returns null, which makes SignIn return
    /// null.
    /// </summary>
    private IAccessServiceFactory m_DefaultServiceFactory;

    /// <summary>
    /// Private, so instances come only from Create.
    /// </summary>
    private AccessManager()
    {
    }

    /// <summary>
    /// Logs the subject and issuer of the signer certificate of the first module of the assembly
    /// that defines AccessManagerBase, then returns a new, uninitialized manager. The
    /// null-conditional access keeps the log line working when the module carries no certificate.
    /// </summary>
    public static AccessManager Create()
    {
      var asm = typeof(AccessManagerBase).Assembly;
      var module = asm.GetModules()[0];
      var certificate = module.GetSignerCertificate();
      m_Log.Debug($"Cyvovo.Core.AccessManagement certificate Subject: {certificate?.Subject}, Issuer {certificate?.Issuer}");
      return new AccessManager();
    }

    #region properties
    /// <summary>
    /// Casts the base class's instance, so this yields null when that instance is not an
    /// AccessManager.
    /// </summary>
    public static IAccessManager Instance => AccessManagerBase.Instance as AccessManager;
    #endregion life time
    #region Configure / Start / Stop
    /// <summary>
    /// Both guards throw before any state changes. A second call needs ShutDown in between.
    /// </summary>
    public override void SetUp(IAccessManagerConfiguration configuration)
    {
      if (m_IsInitialized)
      {
        throw new InvalidOperationException("The manager has already been initialized!");
      }

      if (null == configuration)
      {
        throw new ArgumentNullException(nameof(configuration));
      }

      //this is the 1th line of supposed to change AccessManagerBase.Instance but mostly meant to make sure the other calls work

      AccessManagerBase.m_AccessManager = this;
      // The ApplicationID setter does no initialization check; only the getter does, so the
      // assignment works here before m_IsInitialized is set.
      ApplicationID = configuration.ApplicationID;
      HardwareId = configuration.HardwareId;
      EncryptSessionData = configuration.EncryptSessionData;
      ProductId = configuration.RequireAccessToProductID;

      // The configured item ID is a string and must be numeric, for example "12" gives 12.
      // Otherwise Convert.ToInt32 throws FormatException, and SetUp leaves the manager
      // uninitialized.
      ProductItemId = Convert.ToInt32(configuration.RequireAccessToProductItemID);
      // Fixed values, not taken from the configuration.
      VerificationCode = "0";
      DeviceId = "5";
      ApplicationMainForm = configuration.ApplicationMainForm;

      // Factories must be loaded first, because SetupDefaultLibrary only searches the factories
      // already loaded.
      LoadExternalLibraries(configuration.Services);
      SetupDefaultLibrary(configuration.DefaultServiceConfiguration);
      // Any earlier session is dropped. The flag is set last, so an exception while loading
      // libraries leaves IsInitialized false.
      m_CurrentSession = null;
      m_CurrentUser = null;
      m_IsInitialized = true;
    }




    /// <summary>
    /// Shuts down the manager.
    /// </summary>
    public override void ShutDown()
    {
      // Clears the cached services, repositories and factories, so a later SetUp loads its
      // factories from scratch.
      m_IsInitialized = false;
      m_Services.Clear();
      m_Repositories.Clear();
      m_SupportedFactories.Clear();
      m_CurrentSession = null;
      m_CurrentUser = null;
    }
    /// <summary>The current session for access service.</summary>
    /// <remarks>An instance of this interface lives on the manager.</remarks>
    public override ISession CurrentSession { get => m_CurrentSession; }

    /// <summary>
    /// Public setter; unlike sign-in, setting it sends no notification.
    /// </summary>
    public override IUser CurrentUser
    {
      get => m_CurrentUser;
      set => m_CurrentUser = value;
    }

    /// <summary>
    ///The application Id currently used in access service calls.
    /// </summary>
    /// <remarks>Set this to a valid application Id before using the access service calls.</remarks>
    public override int ApplicationID
    {
      // Throws before SetUp, which also makes IsLicensed throw when the smoke-test setting is off.
      get
      {
        EnsureIsInitialized();
        return m_ApplicationID;
      }
      set => m_ApplicationID = value;
    }

    /// <summary>Indicates that the manager has been set up and can be used to access services.</summary>
    public override bool IsInitialized
    {
      get => m_IsInitialized;
      set => m_IsInitialized = value;
    }

    /// <summary>
    /// True only when both a session and a user are held and the session reports IsValid. Reading
    /// it has a side effect: an invalid session clears session and user, notifies listeners with
    /// Denied status and logs a signed-out notice to the user logger. The next read then sees no
    /// session and returns false without repeating the notice.
    /// </summary>
    public override bool IsSignedIn
    {
      get
      {
        bool valid = (m_CurrentSession != null) && (m_CurrentUser != null);
        bool validSession = false;

        if (m_CurrentSession != null)
        {
          validSession = m_CurrentSession.IsValid;
          if (!validSession)
          {
            m_CurrentSession = null;
            m_CurrentUser = null;
            var accessResult = new AccessResult()
            {
              Status = AccessStatus.Denied,
              StatusCode = HttpStatusCode.OK,
              Session = null,
              Message = "Session not valid anymore.",
              SessionDataXml = string.Empty,
              User = null
            };
            // Denied is not SignedOut, so NotifyAccessChanged takes its other branch: it notifies
            // listeners and then tries to start the license.
            NotifyAccessChanged(accessResult);

            var userLogger = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            userLogger.Info(Properties.Resources.YouHaveBeenSignedOutText);
          }
        }

        return valid && validSession;
      }
    }

    /// <summary>
    /// Checks in order: the smoke-test debug setting, the application ID, then the license status.
    /// Only AccessStarted and AccessGranted count as licensed.
    /// </summary>
    public override bool IsLicensed
    {
      get 
      {

        if (ApplicationBase.Instance.DebugSettings.SmokeTest)
          return true;

        if (ApplicationID == 1006)
        {
          // This is the surveyor Client Id
          return true;
        }
        switch (NovapointProfesional.Instance.NovapointLicense.Status)
        {
          case ConnectStatusEnum.AccessStarted:
          case ConnectStatusEnum.AccessGranted:
            return true;
        }


        return false;
      }
    }
    #endregion Configure / Start / Stop
    #region libraries management

    /// <summary>Lists the external library codes available to the manager.</summary>
    public override ReadOnlyCollection<string> SupportedLibraries
    {
      // Returns a read-only copy of the factory keys taken at call time, so later factory changes
      // do not show in it. The setter always throws NotImplementedException.
      get
      {
        EnsureIsInitialized();
        var keys = new List<string>();
        keys.AddRange(m_SupportedFactories.Keys);
        return keys.AsReadOnly();
      }
      set => throw new NotImplementedException();
    }

    /// <summary>Manages the UI configuration for AccessService.</summary>
    public override IAccessUIConfiguration CurrentUiConfiguration { get => m_CurrentUiConfiguration; }

    /// <summary>Gets or sets the number of the device used to access the stated APP.</summary>
    public override string DeviceId { get; set; }

    /// <summary>Gets the verification code.</summary>
    public override string VerificationCode { get; set; }

    /// <summary>Gets the computer hardware's unique identifier performing on the access service.</summary>
    public override string HardwareId { get; set; }

    public override string ProductId { get; set; }

    public override string EncryptSessionData { get; set; }

    public override int ProductItemId { get; set; }

    /// <summary>Method used to instantiate an access service.</summary>
    ///<param name="serviceType">An access service identifier</param>
    /// <returns> An interface to use for accessing the access service, or null if the class couldn't be instantiated or isn't supported.</returns>
    public override IAccessService GetAccessService(string serviceType)
    {
      // Looks in the cache first, then asks the factory registered under the same key and caches
      // what it creates, so each key gets one service per setup. It returns null for a null or
      // empty type or an unknown key. A null result from the factory is cached too, and because
      // the lookup then yields null, the factory is asked again on the next call.
      EnsureIsInitialized();
      if (string.IsNullOrEmpty(serviceType))
      {
        return null;
      }

      IAccessService asrv = null;
      if (m_Services.ContainsKey(serviceType))
      {
        asrv = m_Services[serviceType];
      }

      if (null == asrv)
      {
        IAccessServiceFactory fac = null;
        if (m_SupportedFactories.ContainsKey(serviceType))
        {
          fac = m_SupportedFactories[serviceType];
        }

        if (null != fac)
        {
          asrv = fac.CreateAccessService(this);
          m_Services[serviceType] = asrv;
        }
      }

      return asrv;
    }

    /// <summary>Method used to instantiate an access service repository.</summary>
    /// <param name="serviceType">An access service identifier</param>
    /// <returns>An interface to use for accessing the access service repository, or null if the class couldn't be instantiated or isn't supported.</returns>
    public override IAccessServiceRepository GetAccessServiceRepository(string serviceType)
    {
      // Same lookup-then-create caching as GetAccessService, but for repositories; here the
      // factory call takes no manager argument.
      EnsureIsInitialized();
      if (string.IsNullOrEmpty(serviceType))
      {
        return null;
      }

      IAccessServiceRepository asr = null;
      if (m_Repositories.ContainsKey(serviceType))
      {
        asr = m_Repositories[serviceType];
      }

      if (null == asr)
      {
        IAccessServiceFactory fac = null;
        if (m_SupportedFactories.ContainsKey(serviceType))
        {
          fac = m_SupportedFactories[serviceType];
        }

        if (null != fac)
        {
          asr = fac.CreateAccessServiceRepository();
          m_Repositories[serviceType] = asr;
        }
      }

      return asr;
    }

    /// <summary>Returns the access service used to show a login form.</summary>
    /// <returns> An interface to use for logging in to the Access service.</returns>
    public override IAccessResult SignIn()
    {
      // Interactive sign-in that keeps the current session until the new result arrives.
      return SignIn(false, false);
    }
    /// <summary>Returns the access service used to show a login form.</summary>
    /// <returns> An interface to use for logging in to the Access service.</returns>
    public IAccessResult SignIn(bool silentSignIn, bool signOutFirst)
    {
      // Both the default service and the "VPS" service must resolve; otherwise null is returned
      // before any state changes. The call blocks until the sign-in task and the registration
      // continuation have both finished.
      EnsureIsInitialized();
      var webLoginservice = this.GetDefaultAccessService();
      var tcpsLoginService = this.GetTCPSAccessService();

      if ((null == webLoginservice) || (null == tcpsLoginService))
      {
        return null;
      }

      var form = Cyvovo.Core.Application.ApplicationBase.Instance?.MainForm;
      if (null != form)
      {
        Cursor.Current = Cursors.WaitCursor;
      }

      // A sign-in still running from an earlier call is cancelled and given half a second to stop
      // before a new token source replaces it.
      if (m_task?.Status == TaskStatus.Running)
      {
        m_cancelSource?.Cancel();
        Thread.Sleep(500);
      }
      m_cancelSource = new CancellationTokenSource();
      var ct = m_cancelSource.Token;


      // Used by SwitchUser. It clears the session and notifies SignedOut, which stops the license,
      // before the new sign-in starts; the flag is also passed on to the web service's SignIn.
      if (signOutFirst)
      {
        m_CurrentSession = null;
        m_CurrentUser = null;

        var accessResult = new AccessResult()
        {
          Status = AccessStatus.SignedOut,
          StatusCode = HttpStatusCode.OK,
          Session = null,
          Message = "Sign-out okay",
          SessionDataXml = string.Empty,
          User = null
        };
        NotifyAccessChanged(accessResult);

      }

      try
      {
        if (silentSignIn)
        {
          // The token is not passed into SilentSignIn. It only keeps the task from starting if
          // cancellation has already happened.
          m_task = Task.Run(() =>
          {
            return webLoginservice.SilentSignIn();
          }, ct);
        }
        else
        {
          m_task = Task.Run(() =>
          {
            return webLoginservice.SignIn(signOutFirst, ct);
          }, ct);
        }

        // Registers with the VPS service only when the sign-in status is SignedIn; otherwise it
        // passes the sign-in result through. Reading t.Result inside rethrows a failed sign-in as
        // an AggregateException.
        var vpsLoginTask = m_task.ContinueWith(t =>
        {
          if (t.Result?.Status == AccessStatus.SignedIn)
          {
            return tcpsLoginService.Register(t.Result?.Session);
          }
          return t.Result;

        }, ct);

        // WaitAll throws AggregateException if either task faulted or was cancelled. The first
        // catch then logs it and the method returns null, with no new session stored.
        Task.WaitAll(m_task, vpsLoginTask);

        if (null != form)
        {
          Cursor.Current = Cursors.Default;
        }

        // The stored session comes from the web sign-in result. The registration result of
        // vpsLoginTask is not used, and a null result leaves session and user null.
        var accessResult = m_task?.Result;
        m_CurrentSession = accessResult?.Session;
        m_CurrentUser = m_CurrentSession?.User;
        NotifyAccessChanged(accessResult);

        return m_task.Result;

      }
      catch (AggregateException ex)
      {
        // Each inner exception is only logged, by type. None of the catch blocks below rethrows.
        foreach (var iex in ex.InnerExceptions)
        {
          if (iex is TaskCanceledException)
          {
            m_Log.Info($"SignIn cancelled by user: {iex.Message}");
          }
          else if (iex is HttpListenerException)
          {
            m_Log.Warn($"SignIn http callback error: {iex.Message}");
          }
          else if (iex is AggregateException)
          {
            foreach (var innerException in ((AggregateException)iex).InnerExceptions)
            {
              m_Log.Info($"SignIn cancelled by user: {innerException.Message}");
            }
          }
          else
          {
            m_Log.Warn($"SignIn other AggregateException error: {iex}");
          }
        }
      }
      catch (OperationCanceledException ex)
      {
        m_Log.Info($"SignIn cancelled by user: {ex.Message}");
      }
      catch (WorkerThreadException ex)
      {
        // Only the inner exception is logged: a cancellation as info, anything else as an error.
        if (ex.InnerException is OperationCanceledException)
        {
          m_Log.Info($"SignIn (worker) cancelled by user: {ex.InnerException.Message}");
        }
        else
        {
          m_Log.Error($"SignIn (worker) error: {ex.InnerException.Message}", ex.InnerException);
        }
      }
      catch (Exception ex)
      {
        m_Log.Error($"SignIn error: {ex.Message}", ex);
      }
      finally
      {
        // Restores the cursor on every path, including the caught exceptions.
        if (null != form)
        {
          Cursor.Current = Cursors.Default;
        }
      }

      // Reached only after one of the catch blocks above.
      return null;
    }

    /// <summary>
    /// Signs out of the VPS service first, then the default service, passing autoSignOutOnExit to
    /// both. Session and user are cleared and listeners notified only if both calls return without
    /// an exception. Exceptions are logged, not rethrown, and without a default service the method
    /// just returns null.
    /// </summary>
    public override IAccessResult SignOut(bool autoSignOutOnExit)
    {
      EnsureIsInitialized();
      IAccessResult result = null;

      var defaultService = this.GetDefaultAccessService();
      if (null != defaultService)
      {
        try
        {
          GetTCPSAccessService().SignOut(autoSignOutOnExit);
          result = defaultService.SignOut(autoSignOutOnExit);
          m_CurrentSession = null;
          m_CurrentUser = null;
          // A result with SignedOut status makes NotifyAccessChanged stop the license.
          NotifyAccessChanged(result);
        }
        catch (AggregateException ex)
        {
          foreach (var iex in ex.InnerExceptions)
          {
            m_Log.Warn($"SignOut inner exception: {iex.ToString()}");
          }
        }
        catch (Exception ex)
        {
          m_Log.Error($"SignOut exception: {ex.ToString()}", ex);
        }
      }
      return result;
    }

    /// <summary>
    /// Clears the session, notifies, then signs in interactively.
    /// </summary>
    public override IAccessResult SwitchUser()
    {
      return SignIn(false, true);
    }
    /// <summary>
    /// Silent sign-in that keeps the current session until a result arrives.
    /// </summary>
    public override IAccessResult AutoSignIn()
    {
      return SignIn(true, false);
    }

    /// <summary>
    /// Disables the automatic suggestion of logging in at startup
    /// </summary>
    public override void DisableAutoSignIn()
    {
      // Does nothing when no default factory is set. Otherwise the repository lookup throws if the
      // manager is not initialized.
      var asr = GetDefaultAccessServiceRepository();
      if (null != asr)
      {
        asr.SaveAutoSignIn(false);
      }
    }


    /// <summary>Gets or sets the fault ApplicationMainForm </summary>
    /// <remarks>A non-null value will be passed when instantiating signin forms.</remarks>
    protected System.Windows.Forms.Form ApplicationMainForm { get; private set; } = null;
    #endregion Methods
    #region NOVAPOINT STUFF
    /// <summary>
    /// Ensures that the manager has been initialized.
    /// </summary>
    /// <exception cref="InvalidOperationException">The manager hasn't been initialized.</exception>
    private void EnsureIsInitialized()
    {
      // Reads the overridable IsInitialized property rather than the field.
      if (!IsInitialized)
      {
        throw new InvalidOperationException("The manager isn't initialized");
      }
    }

    /// <summary>Used to instantiate external libraries in the application domain.</summary>
    /// <param name="services"> A collection of the names of the external services to use, or null for none.</param>
    private void LoadExternalLibraries(ReadOnlyCollection<IAccessServiceConfiguration> services)
    {
      // Each entry names a factory type by assembly-qualified name. Type.GetType runs without
      // throwing on an unknown name and ignores case, so an unknown name just skips that entry.
      // The factory's constructor receives the configuration object, and an instance that is not
      // an IAccessServiceFactory is dropped. Constructor errors are not caught and leave SetUp.
      // Two factories reporting the same Library key throw ArgumentException, and the factories
      // loaded before it stay registered.
      if (null == services)
      {
        return;
      }

      foreach (var service in services)
      {
        Type servType = null;
        //Get the factory type to instantiate
        try
        {
          servType = Type.GetType(service.FactoryClassID, false, true);
        }
        catch (Exception ex)
        {
          m_Log.Error(
            $"Could not create factory from type: {service.FactoryClassID} \n Exception {ex.Message}");
        }

        if (null != servType)
        {
          object[] facArgs = { service };
          IAccessServiceFactory factory = null;

          factory = servType.InvokeMember(
            null, BindingFlags.CreateInstance, null, null,
            facArgs) as IAccessServiceFactory;

          if (null != factory)
          {
            if (m_SupportedFactories.ContainsKey(factory.Library))
            {
              throw new ArgumentException(string.Format("A library with tag \"{0}\" already exists!",
                                          factory.Library));
            }

            //Add the created factory to the dictionary of supported library factories.
            this.m_SupportedFactories[factory.Library] = factory;
          }
        }
      }
    }

    /// <summary>
    /// Resolves the configured type name and keeps the first loaded factory whose runtime type
    /// equals it. If the name does not resolve, the type is null, nothing matches, and
    /// m_DefaultServiceFactory is left unchanged.
    /// </summary>
    private void SetupDefaultLibrary(IAccessServiceConfiguration defaultServiceConfiguration)
    {
      if (null == defaultServiceConfiguration)
      {
        return;
      }

      try
      {
        var type = Type.GetType(defaultServiceConfiguration.FactoryClassID, false, true);
        foreach (var fac in this.m_SupportedFactories.Values)
        {
          if (type == fac.GetType())
          {
            m_DefaultServiceFactory = fac;
            break;
          }
        }
      }
      catch (Exception)
      {
        m_Log.Error("No default library is set up for the AccessManager");
      }
    }

    /// <summary>
    /// Delegates to GetAccessService with the default factory's Library key, so the default service
    /// shares that key's cache entry.
    /// </summary>
    public override IAccessService GetDefaultAccessService()
    {
      IAccessService servic = null;
      var accessServiceFactory = m_DefaultServiceFactory;
      {
        if (null != accessServiceFactory)
        {
          servic = GetAccessService(accessServiceFactory.Library);
        }
      }
      return servic;
    }


    /// <summary>
    /// Fixed key "VPS"; it resolves only when some loaded factory reports that Library value.
    /// </summary>
    public IAccessService GetTCPSAccessService()
    {
      return GetAccessService("VPS");
    }

    /// <summary>
    /// Returns null when no default factory is set; otherwise it uses the same cache as
    /// GetAccessServiceRepository.
    /// </summary>
    public override IAccessServiceRepository GetDefaultAccessServiceRepository()
    {
      IAccessServiceRepository repository = null;
      var accessServiceFactory = m_DefaultServiceFactory;
      if (null != accessServiceFactory)
      {
        repository = GetAccessServiceRepository(accessServiceFactory.Library);
      }

      return repository;
    }

    /// <summary>
    /// OnAccessChanged runs through Invoke on the main form's thread when the caller is on another
    /// thread. For SignedOut the license is stopped first and listeners are notified once. For any
    /// other status, including Denied and a null result, listeners are notified, then the license
    /// is started. On success they are notified again with the same result, so handlers can see one
    /// result twice.
    /// </summary>
    private void NotifyAccessChanged(IAccessResult result)
    {
      var form = Cyvovo.Core.Application.ApplicationBase.Instance?.MainForm;

      if (result?.Status == AccessStatus.SignedOut )
      {
        if (NovapointProfesional.Instance?.NovapointLicense != null)
        {
          NovapointProfesional.Instance.NovapointLicense.Stop();
        }
        if (form != null && form.InvokeRequired)
        {
          form.Invoke((Action<IAccessResult>)OnAccessChanged, result);
        }
        else
        {
          OnAccessChanged(result);
        }

      }
      else
      {
        if (form != null && form.InvokeRequired)
        {
          form.Invoke((Action<IAccessResult>)OnAccessChanged, result);
        }
        else
        {
          OnAccessChanged(result);
        }

        if (NovapointProfesional.Instance?.NovapointLicense != null)
        {
          if (NovapointProfesional.Instance.NovapointLicense.Start(ApplicationBase.AccessManager))
          {
            if (form != null && form.InvokeRequired)
            {
              form.Invoke((Action<IAccessResult>)OnAccessChanged, result);
            }
            else
            {
              OnAccessChanged(result);
            }

          }
          else
          {
            m_Log.Error("License missing!"); // Should not reach here
          }
        }

      }

    }
    #endregion
  }
}
