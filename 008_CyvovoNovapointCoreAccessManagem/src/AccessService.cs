/*
 * Signs a desktop user in and out against an OAuth/OpenID Connect identity server, using the
 * authorization-code flow with a loopback redirect. At construction, a local HttpListener is bound
 * to a port and two long-lived HttpClient instances are built. Sign-in first probes the server,
 * then tries a refresh token kept DPAPI-encrypted in isolated storage, and only then opens the
 * system browser and waits for the listener to receive the authorization code. Every HTTP call
 * goes through one shared Polly retry policy and blocks on its result. Successful token requests
 * update the given session and the last id and refresh tokens, which revocation and browser logout
 * fall back on when the manager has no current session.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Cyvovo.Novapoint.Core.AccessManagement.Web.Resources;
using log4net;
using Newtonsoft.Json.Linq;
using Polly;
using Polly.CircuitBreaker;
using Polly.Contrib.WaitAndRetry;
using Polly.Extensions.Http;
using Polly.Retry;
using Cyvovo.Core;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI.Utils;

namespace Cyvovo.Novapoint.Core.AccessManagement.Web
{
    /// <summary>
    /// Instance state is shared across calls: the listener and its port live as long as the object,
    /// and the last tokens outlive any single session, so sign-out can still find a token after the
    /// session is gone.
    /// </summary>
    internal class AccessService : AccessServiceBase
    {
        /// <summary>
        /// Extra entropy passed to both ProtectedData.Protect and Unprotect; a saved token can only
        /// be read back with the same bytes, otherwise loading fails and returns an empty string.
        /// </summary>
        private static byte[] s_aditionalEntropy = { 0, 0, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Carries the client id and secret as a Basic authorization header plus the server base
        /// address; used for the token and revoke endpoints.
        /// </summary>
        private HttpClient m_basicAuthHttpClient;
        /// <summary>
        /// No base address or credentials and a 5 second timeout per attempt; used for the
        /// connection probe and the JWKS download.
        /// </summary>
        private HttpClient m_noAuth5SecsHttpClient;
        private HttpListener m_listener;
        /// <summary>
        /// Cached key set; stays null until a download succeeds.
        /// </summary>
        private JsonWebKeySet m_jwks;
        private readonly IAccessManager m_Manager;
        /// <summary>
        /// Id token of the last successful token request; used when the manager has no current
        /// session, and while null it marks that no token request has yet succeeded in this
        /// instance.
        /// </summary>
        private string m_lastIdToken;
        private string m_lastRefreshToken;
        /// <summary>
        /// Zero until CreateHttpListener binds a port; RedirectUrl is built from it.
        /// </summary>
        private int m_redirectPort;
        /// <summary>
        /// Name of the encrypted token file in per-user, per-assembly isolated storage.
        /// </summary>
        private const string RefreshTokenFilename = "userdata.bin";

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Matched as a substring of the token endpoint's error body to detect a rejected refresh
        /// token.
        /// </summary>
        private const string Invalid_Refresh_Token = "Invalid refresh token"; // See https://stage.id.brimetocloud.com/.well-known/openid-configuration - grant_types_supported

        internal AccessService(IAccessServiceConfiguration configuration, IAccessManager manager)
            : base(configuration)
        {
            // Runs before the listener and HTTP clients below are created.
            NovapointConfiguration.ApplyGlobalWebProxy();

            m_Manager = manager;
            m_Log.Info($"Using Brimeto ID staging = {Staging}, base URL = '{BrimetoIdBaseAddress}'.");
            // Must run before any sign-in, because RedirectUrl, and so every authorize and token
            // request, embeds the port chosen here; a failure to bind throws out of the
            // constructor.
            CreateHttpListener();
            InitHttpClients();
        }

        /// <summary>
        /// Closes the redirect listener so its port is released when the object is collected.
        /// </summary>
        ~AccessService()
        {
            m_listener.Close();
            m_listener = null;
        }


        /// <summary>
        /// Picks the redirect port and leaves m_listener started on it. A configured port is used
        /// as is; otherwise ports are tried upward from 49215 until one starts, and if none does an
        /// exception is thrown.
        /// </summary>
        private void CreateHttpListener()
        {
            // 1. If BrimetoId4RedirectPort is set in app.config, use it
            string brimetoId4RedirectPort = ConfigurationManager.AppSettings["BrimetoId4RedirectPort"];
            if (brimetoId4RedirectPort != null)
            {
                // A non-numeric setting throws here; a numeric one is not range-checked, and a
                // Start failure on that port propagates as an HttpListenerException.
                if (!int.TryParse(brimetoId4RedirectPort, out m_redirectPort))
                {
                    throw new InvalidOperationException(
                        $"Brimeto ID HttpListener port {brimetoId4RedirectPort} could not be parsed to an integer.");
                }
                m_listener = new HttpListener();
                // HttpListener prefixes must end in a slash; RedirectUrl reads m_redirectPort,
                // which the TryParse above has already set.
                m_listener.Prefixes.Add(RedirectUrl + "/");
                m_listener.Start();

                m_Log.Info(
                    $"Brimeto ID redirect port set to {m_redirectPort} from 'BrimetoId4RedirectPort' app setting.");
            }
            else
            {
                // 2. Try to find a random available port
                m_redirectPort = 0;
                int maxTries = 0;
                int maxPort = 65535;
                // The scan is sequential, not random: with 49215 and 49216 in use, 49217 is taken
                // and maxTries ends at 3.
                for (int port = 49215; port <= maxPort; port++) //https://docs.microsoft.com/en-us/dotnet/api/system.net.httplistener.start?view=netframework-4.7.2#remarks
                {
                    try
                    {
                        m_listener = new HttpListener();
                        // Set before Prefixes.Add because RedirectUrl reads this field to build
                        // the prefix.
                        m_redirectPort = port;
                        maxTries++;
                        m_listener.Prefixes.Add(RedirectUrl + "/");
                        m_listener.Start();
                    }
                    catch (Exception)
                    {
                        // Reset so that, if every port fails, the zero check below throws.
                        m_redirectPort = 0;
                        continue;
                    }
                    // Reached only after Start succeeds, ending the scan with the listener
                    // running.
                    break;
                }
                if (m_redirectPort == 0)
                {
                    throw new InvalidOperationException(
                        $"Could not find a random HttpListener port. Tried {maxTries} ports between {49215} and {maxPort}.");
                }

                m_Log.Info($"Brimeto ID redirect port set to {m_redirectPort} (after {maxTries} tries).");
            }
        }

        /// <summary>
        /// Handles the browser's redirect to the loopback listener: exchanges the 'code' query
        /// value for tokens and sends the browser on to a success or failure page. Returns null
        /// when the request has no query string and also when the exchange fails.
        /// </summary>
        private IAccessResult OnHttpListenerGetContext(HttpListenerContext context, CancellationToken ct)
        {
            HttpListenerResponse response = context.Response;
            IAccessResult accessResult = null;
            // A request without query parameters gets no token request and no redirect, only the
            // closed response.
            if (context.Request.QueryString.Count > 0)
            {
                string code = context.Request.QueryString["code"];

                // Authorization-code grant; redirect_uri must equal the one sent to the authorize
                // endpoint, which is the same RedirectUrl.
                Dictionary<string, string> contentBody = new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" },
                    { "code", code },
                    { "redirect_uri", RedirectUrl },
                    { "tenantDomain", "brimeto.com" },
                };

                accessResult = RequestBrimetoIDToken(contentBody, ct);
                response.StatusCode = accessResult?.Status == AccessStatus.Ok ? 200 : 401;
                if (accessResult?.Status == AccessStatus.Ok)
                {
                    string title = Messages.SIGN_IN_OK_TITLE;
                    string text = Messages.SIGN_IN_OK;
                    // Title and text are escaped so localized messages survive as query values.
                    response.Redirect($"https://portal.example/id/signinsuccess?title={Uri.EscapeDataString(title)}&text={Uri.EscapeDataString(text)}");
                }
                else
                {
                    string title = Messages.SIGN_IN_FAILED_TITLE;
                    string text = Messages.SIGN_IN_FAILED;
                    response.Redirect($"https://portal.example/id/signinfail?title={Uri.EscapeDataString(title)}&text={Uri.EscapeDataString(text)}");
                }
            }
            // Closing sends the response and finishes this listener context whatever the outcome.
            response.Close();

            return accessResult;
        }

        /// <summary>
        /// Wraps the request in a fresh WebSession, so the tokens go into a new session object
        /// rather than an existing one.
        /// </summary>
        private IAccessResult RequestBrimetoIDToken(Dictionary<string, string> contentBody, CancellationToken ct)
        {
            WebSession session = new WebSession
            {
                Service = this
            };
            return RequestBrimetoIDToken(session, contentBody, ct);
        }

        /// <summary>
        /// Posts the form to the token endpoint and, on success, copies id, refresh and access
        /// tokens into the session, records them as the last tokens and returns an Ok result. Every
        /// failure path returns null, including exceptions, which are logged and swallowed.
        /// </summary>
        private IAccessResult RequestBrimetoIDToken(ISession session, Dictionary<string, string> contentBody, CancellationToken ct)
        {
            // Relative resolution: without a leading slash, 'oauth/token' goes after the base
            // address's last slash, so a base path not ending in a slash has its last segment
            // replaced.
            Uri uri = new Uri(m_basicAuthHttpClient.BaseAddress, "oauth/token");

            // Used only in log messages; a missing key leaves it null.
            contentBody.TryGetValue("grant_type", out string grantType);
            try
            {
                // ExecuteAndCaptureAsync returns the final outcome instead of throwing, and
                // .Result blocks this thread until all attempts and waits are done.
                var response = m_retryPolicy.ExecuteAndCaptureAsync(token =>
                {
                    // A new request message is built per attempt because HttpClient refuses to
                    // send the same HttpRequestMessage twice.
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri)
                    {
                        Content = new FormUrlEncodedContent(contentBody)
                    };

                    return m_basicAuthHttpClient.SendAsync(request, token);
                }, ct).Result;

                // The body is read before the success check because it is both parsed on success
                // and logged on failure.
                string errorResult = "N/A";
                HttpContent responseContent = response.Result?.Content;
                if (responseContent != null)
                {
                    errorResult = responseContent.ReadAsStringAsync().Result;
                }

                // Outcome is tested first because Result is null when the last attempt ended in an
                // exception.
                if (response.Outcome == OutcomeType.Successful && response.Result.IsSuccessStatusCode)
                {
                    m_Log.Debug($"Request token successful (grant_type = '{grantType}').");

                    // JObject.Parse throws on a non-JSON body; that lands in the catch below and
                    // yields null.
                    JObject obj = JObject.Parse(errorResult);

                    // Casting a missing property yields null, so a response without a refresh
                    // token leaves Refresh_token null.
                    session.Id_token = (string) obj["id_token"];
                    session.Refresh_token = (string) obj["refresh_token"];
                    session.Access_token = (string) obj["access_token"];
                    session.Token_type = "Bearer";

                    // Decided before m_lastIdToken is overwritten below, so only the first success
                    // in this instance counts as first sign-in.
                    bool firstSigned = false;
                    if (m_lastIdToken == null) //First sign in - not all app modules may not use the same Brimeto ID context at this point, but first sign-in is classified by Novapoint.Core.AccessManagement.Web DLL 
                        firstSigned = true;

                    m_lastIdToken = session.Id_token;
                    m_lastRefreshToken = session.Refresh_token;

                    AccessResult accessResult = new AccessResult
                    {
                        Status = AccessStatus.Ok,
                        StatusCode = HttpStatusCode.OK,
                        Session = session,
                        User = session.User
                    };

                    // On later successes, such as refreshes, sessions that implement
                    // ISessionTokenChanged are told their tokens changed.
                    if (!firstSigned &&
                        session is ISessionTokenChanged) //Don't call OnTokenChanged in first sign-in context
                    {
                        NotifyChange(session as ISessionTokenChanged, accessResult);
                    }

                    return accessResult;
                }
                else
                {
                    string status = "null";
                    if (response.Result != null)
                    {
                        status = $"{(int) response.Result.StatusCode} {response.Result.StatusCode}";
                    }

                    m_Log.Error($"Failed requesting token: request = {uri}, outcome = {response.Outcome}, fault type = {response.FaultType}, response status = {status}, result = {errorResult} (grant_type = '{grantType}').",
                        response.FinalException);
                    // When the server rejects the refresh token, the session and the last refresh
                    // token are replaced with the copy on disk so a later call can retry with it;
                    // this call still returns null.
                    if (errorResult.Contains(Invalid_Refresh_Token))
                    {
                        m_Log.Warn(
                            "Brimeto ID says that refresh token is invalid, reload from secure storage. This may happen if you run 2 instances (usually only in debugmode).");
                        session.Refresh_token = LoadRefreshTokenFromDisk();
                        m_lastRefreshToken = session.Refresh_token;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception in RequestBrimetoIDToken().", ex);
            }

            return null;
        }

        /// <summary>
        /// Runs OnTokenChanged on the main form's UI thread when called from another thread,
        /// otherwise directly; Invoke blocks until the handler returns.
        /// </summary>
        private void NotifyChange(ISessionTokenChanged session, IAccessResult result)
        {
            if (session == null) return;
            System.Windows.Forms.Form form = ApplicationBase.Instance?.MainForm;
            if (form != null && form.InvokeRequired)
            {
                form.Invoke(new Action<IAccessResult>(session.OnTokenChanged), result);
            }
            else
            {
                session.OnTokenChanged(result);
            }
        }

        /// <summary>
        /// Prefers the current session's refresh token and falls back to the last one this instance
        /// received; returns false without a request when neither exists.
        /// </summary>
        private bool RevokeTokens(CancellationToken ct)
        {
            string token = m_Manager.CurrentSession?.Refresh_token; // could use id_token and refresh_token
            if (token == null)
            {
                token = m_lastRefreshToken;
            }

            if (token == null)
            {
                m_Log.Warn("Cannot revoke refresh token because refresh token is null.");
                return false;
            }
            return RevokeRefreshToken(token, ct);
        }

        /// <summary>
        /// Posts the token to the revoke endpoint with a refresh_token hint; returns true only on a
        /// success status, false on any failed status or exception.
        /// </summary>
        private bool RevokeRefreshToken(string refreshToken, CancellationToken ct)
        {
            Dictionary<string, string> contentBody = new Dictionary<string, string>
            {
                { "token", refreshToken },
                { "token_type_hint", "refresh_token" },
            };
            // The leading slash makes this path replace the whole base path, unlike the relative
            // token endpoint path.
            var uri = new Uri(m_basicAuthHttpClient.BaseAddress, "/oauth/revoke");

            try
            {
                var response = m_retryPolicy.ExecuteAndCaptureAsync(token =>
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri)
                    {
                        Content = new FormUrlEncodedContent(contentBody)
                    };

                    return m_basicAuthHttpClient.SendAsync(request, token);
                }, ct).Result;


                if (response.Outcome == OutcomeType.Successful && response.Result.IsSuccessStatusCode)
                {
                    m_Log.Info("Revoked refresh token.");
                    return true;
                }
                else
                {
                    string status = "null";
                    if (response.Result != null)
                    {
                        status = $"{(int) response.Result.StatusCode} {response.Result.StatusCode}";
                    }

                    string errorResult = "N/A";
                    HttpContent responseContent = response.Result?.Content;
                    if (responseContent != null)
                    {
                        errorResult = responseContent.ReadAsStringAsync().Result;
                    }

                    m_Log.Error($"Failed revoking refresh token: request = {uri}, outcome = {response.Outcome}, fault type = {response.FaultType}, response status = {status}, result = {errorResult}.",
                        response.FinalException);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception when trying to revoke refresh token.", ex);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Opens the server's logout endpoint in the browser with the id token as hint. When
        /// redirectURL is given, it is passed as the post-logout target together with a state value
        /// holding the base64 title and text. With no id token known, it only logs.
        /// </summary>
        private void SignOutInBrowser(Uri redirectURL)
        {
            string token = m_Manager.CurrentSession?.Id_token; // could use id_token and refresh_token
            if (token == null)
            {
                token = m_lastIdToken;
            }

            if (token == null)
            {
                m_Log.Warn("Cannot sign out in browser because id token is null.");
                return;
            }

            UriBuilder builder = new UriBuilder(BrimetoIdBaseAddress);
            builder.Path = "/oauth/logout";
            string query = $"id_token_hint={token}";
            if (redirectURL != null)
            {
                query += $"&post_logout_redirect_uri={Uri.EscapeDataString(redirectURL.ToString())}";
                // Base64 keeps the title/text pair, which contains '=' and '&', intact as a single
                // query value.
                var state = Base64Encode($"title={Messages.SIGN_OUT_OK_TITLE}&text={Messages.SIGN_OUT_OK}");
                query += $"&state={state}";
            }

            // UriBuilder adds the leading '?' itself.
            builder.Query = query;
            LaunchBrowser(builder.Uri);
        }

        /// <summary>
        /// Signs out with the portal success page as the post-logout destination.
        /// </summary>
        private void SignOutInBrowser()
        {
            var redirectURL = new Uri("https://portal.example/id/signinsuccess");
            SignOutInBrowser(redirectURL);
        }

        /// <summary>
        /// Refresh-token grant into the caller's session, so that session is updated in place and,
        /// after the first sign-in, notified through NotifyChange; returns null without a request
        /// when it has no refresh token.
        /// </summary>
        internal IAccessResult RefreshJwtToken(ISession session, CancellationToken ct)
        {
            if (string.IsNullOrEmpty(session?.Refresh_token)) return null;

            Dictionary<string, string> contentBody = new Dictionary<string, string>
            {
                {"grant_type", "refresh_token"},
                {"refresh_token", session?.Refresh_token},
                {"tenantDomain", "brimeto.com"},
                {"scope", "openid"}
            };

            return RequestBrimetoIDToken(session, contentBody, ct);
        }

        /// <summary>
        /// Same grant for a token read from disk; a successful result carries a new WebSession.
        /// </summary>
        private IAccessResult RefreshJwtToken(string refresh_token, CancellationToken ct)
        {
            if (string.IsNullOrEmpty(refresh_token)) return null;

            Dictionary<string, string> contentBody = new Dictionary<string, string>
            {
                {"grant_type", "refresh_token"},
                {"refresh_token", refresh_token},
                {"tenantDomain", "brimeto.com"},
                {"scope", "openid"}
            };

            return RequestBrimetoIDToken(contentBody, ct);
        }


        /// <summary>
        /// UTF-8 bytes to base64; for example 'a:b' becomes 'YTpi', the form used in the Basic
        /// header.
        /// </summary>
        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        // Persistent/singleton http clients, use those instead of manually creating new for each call (https://github.com/aspnet/AspNetKatana/wiki/HttpClient-usage-(per-request-vs-singleton))
        private void InitHttpClients()
        {
            // The null checks make a repeated call keep the existing clients instead of replacing
            // them.
            if (m_basicAuthHttpClient == null)
            {
                m_basicAuthHttpClient = new HttpClient();
                m_basicAuthHttpClient.Timeout = TimeSpan.FromSeconds(30);
                m_basicAuthHttpClient.BaseAddress = new Uri(BrimetoIdBaseAddress);
                // Basic credentials are client id and secret joined by a colon and base64 encoded;
                // they go with every token and revoke request.
                string clientIdSecret = Base64Encode($"{BrimetoIdClientId}:{BrimetoIdClientSecret}");
                m_basicAuthHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", clientIdSecret);
                m_basicAuthHttpClient.DefaultRequestHeaders.Accept.Clear();
                m_basicAuthHttpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            }

            if (m_noAuth5SecsHttpClient == null)
            {
                m_noAuth5SecsHttpClient = new HttpClient();
                // The timeout applies per attempt; with the retry policy's six attempts plus
                // waits, a probe of an unreachable server takes well over 5 seconds.
                m_noAuth5SecsHttpClient.Timeout = TimeSpan.FromSeconds(5);
            }
        }

        /// <summary>
        /// Downloads and caches the server's JSON Web Key Set on the first successful access. A
        /// failed download is logged and returns null without caching, so the next access tries
        /// again.
        /// </summary>
        public JsonWebKeySet JWKS
        {
            get
            {
                if (m_jwks != null) return m_jwks;

                string url = BrimetoIdBaseAddress + "/.well-known/jwks.json";

                m_Log.Debug($"Downloading JWKS from '{url}'.");
                
                try
                {
                    // This overload takes no cancellation token, so the caller blocks through all
                    // retries.
                    var response = m_retryPolicy.ExecuteAndCaptureAsync(() =>
                    {
                        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url);
                        return m_noAuth5SecsHttpClient.SendAsync(request);
                    }).Result;

                    if (response.Outcome == OutcomeType.Successful && response.Result.IsSuccessStatusCode)
                    {
                        m_jwks = JsonWebKeySet.Create(response.Result.Content.ReadAsStringAsync().Result);
                    }
                    else
                    {
                        string status = "null";
                        if (response.Result != null)
                        {
                            status = $"{(int)response.Result.StatusCode} {response.Result.StatusCode}";
                        }

                        m_Log.Error($"Failed downloading JWKS: request = {url}, outcome = {response.Outcome}, fault type = {response.FaultType}, response status = {status}.", response.FinalException);
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error($"Exception when downloading JWKS.", ex);
                }

                return m_jwks;
            }
        }

        /// <summary>
        /// Probes the server with a HEAD request to its base address. Returns true for a success
        /// status and also for 401 or 403, since those show the server answered. Otherwise returns
        /// false with the final exception text and a status from GetStatus, which is OK when no
        /// HTTP status can be found, for example after a timeout.
        /// </summary>
        private bool CheckConnection(out string errorMessage, out HttpStatusCode statusCode, CancellationToken ct)
        {
            errorMessage = string.Empty;
            statusCode = HttpStatusCode.OK;
            // Shows a wait cursor for the whole probe, including retries.
            using (new WaitCursor())
            {
                string url = BrimetoIdBaseAddress;
                try
                {
                    var response = m_retryPolicy.ExecuteAndCaptureAsync(token =>
                    {
                        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, url);
                        return m_noAuth5SecsHttpClient.SendAsync(request, token);
                    }, ct).Result;

                    if (response.Outcome == OutcomeType.Successful)
                    {
                        // 401 and 403 are not retried by the policy, so they come back after one
                        // attempt.
                        if (response.Result.IsSuccessStatusCode || response.Result.StatusCode == HttpStatusCode.Forbidden || response.Result.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            statusCode = response.Result.StatusCode;
                            return true;
                        }
                    }

                    // FinalException is null when the failure was a status code, leaving an empty
                    // message.
                    errorMessage = response.FinalException?.ToString() ?? string.Empty;

                    var (status, resultText) = GetStatus(response);
                    statusCode = status;
                    m_Log.Error($"Checking connection: request = {url}, outcome = {response.Outcome}, fault type = {response.FaultType}, response status = {resultText}.", response.FinalException);
                }
                catch (Exception ex)
                {
                    m_Log.Error($"Exception when checking connection: request = '{url}'.", ex);
                    errorMessage = ex.ToString();
                }
            }

            return false;
        }

        // The library is responsible for getting authentication
        private IAccessResult SignIn(IUser user, bool signOutFirst, CancellationToken ct)
        {
            // After the message box the method continues: tokens are revoked, the disk copy is
            // deleted and a browser logout precedes the sign-in.
            if (signOutFirst)
            {
                //Switch user is still not yet supported for Brimeto ID version 4
                System.Windows.Forms.MessageBox.Show("Switch user with Brimeto ID version 4 is not implemented.");
            }

            // An unreachable server gives an Offline result instead of an error, carrying the
            // probe's status code.
            if (!CheckConnection(out string errorMessage, out HttpStatusCode statusCode, ct))
            {
                m_Log.Info($"SignIn(): could not connect to '{BrimetoIdBaseAddress}' (status code {(int) statusCode} {statusCode}) => offline mode.");
                return new AccessResult
                {
                    Message = errorMessage,
                    Status = AccessStatus.Offline,
                    StatusCode = statusCode,
                    User = null,
                    Session = null
                };
            }

            // 1. User clicks sign in 
            Task<HttpListenerContext> contextTask = null;
            // Switching user drops both server and disk copies of the refresh token, so the stored
            // one cannot sign the previous user back in on a later start.
            if (signOutFirst)
            {
                RevokeTokens(ct);
                DeleteRefreshTokenOnDisk();
            }
            else
            {
                // 2. Behind the scene:
                //    - Try to sign in with the refresh_token from last time
                string refreshToken = LoadRefreshTokenFromDisk();
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    // A non-null result means the stored refresh token worked; null falls through
                    // to the browser flow.
                    var result = RefreshJwtToken(refreshToken, ct);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            if (ApplicationBase.Instance.DebugSettings.SmokeTest)
            {
                // Smoke tests should not block on waiting for browser login
                return SmokeTestOfflineResult();
            }

            //    - set up code listener
            contextTask = m_listener.GetContextAsync();
            // GetContextAsync is already pending before the browser is launched, so an immediate
            // redirect is not lost.
            UriBuilder builder = new UriBuilder(BrimetoIdBaseAddress);
            builder.Path = $"oauth/authorize";
            string redirectEscaped = Uri.EscapeDataString(RedirectUrl);
            // The scope is 'openid' plus the application name, joined by an encoded space; the
            // redirect URI is escaped because it contains ':' and '/'.
            builder.Query = $"scope=openid%20{BrimetoIdApplicationName}&response_type=code&redirect_uri={redirectEscaped}&client_id={BrimetoIdClientId}";
            if (signOutFirst)
            {
                // For a switch, the browser logs out first with the authorize URL as post-logout
                // target, so the user lands directly on a fresh sign-in.
                SignOutInBrowser(builder.Uri);
            }
            else
            {
                LaunchBrowser(builder.Uri);
            }

            // Blocks until the browser reaches the listener; a cancelled token throws
            // OperationCanceledException here, and an uncancellable one waits indefinitely.
            contextTask.Wait(ct);
            // Only the first request to the listener is handled, and it is the one exchanged for
            // tokens.
            return OnHttpListenerGetContext(contextTask.Result, ct);
        }

        /// <summary>
        /// Plain sign-in without switching user and without cancellation.
        /// </summary>
        public override IAccessResult SignIn(IUser user)
        {
            bool signOutFirst = false;
            return SignIn(user, signOutFirst, ct: CancellationToken.None);
        }

        public override IAccessResult SignIn(bool signOutFirst, CancellationToken ct)
        {
            return SignIn(null, signOutFirst, ct);
        }

        /// <summary>
        /// Same probe and disk refresh as SignIn, but it never opens the browser: without a usable
        /// stored token it returns Failed, or Offline in smoke-test mode.
        /// </summary>
        public override IAccessResult SilentSignIn()
        {
            // A default CancellationToken can never be cancelled.
            var ct = new CancellationToken();
            if (!CheckConnection(out string errorMessage, out HttpStatusCode statusCode, ct))
            {
                m_Log.Info($"SilentSignIn(): could not connect to '{BrimetoIdBaseAddress}' (status code {(int) statusCode} {statusCode}) => offline mode.");
                return new AccessResult
                {
                    Message = errorMessage,
                    Status = AccessStatus.Offline,
                    StatusCode = statusCode,
                    User = null,
                    Session = null
                };
            }

            string refreshToken = LoadRefreshTokenFromDisk();
            if (!string.IsNullOrEmpty(refreshToken))
            {
                var result = RefreshJwtToken(refreshToken, ct);
                if (result != null)
                {
                    return result;
                }
            }

            if (ApplicationBase.Instance.DebugSettings.SmokeTest)
            {
                // Smoke tests should not block on waiting for browser login
                return SmokeTestOfflineResult();
            }

            return new AccessResult
            {
                Status = AccessStatus.Failed,
                StatusCode = HttpStatusCode.OK,
                Session = null,
                Message = "Silent sign did not sign in because refresh token was not found on disk",
                SessionDataXml = string.Empty,
                User = null
            };
        }

        /// <summary>
        /// Offline result without a status code; lets smoke tests continue without waiting for a
        /// browser.
        /// </summary>
        private AccessResult SmokeTestOfflineResult()
        {
            string message = "Running in smoke test mode => using offline mode.";
            m_Log.Info(message);
            return new AccessResult
            {
                Message = message,
                Status = AccessStatus.Offline,
                User = null,
                Session = null
            };
        }

        public override string Library => AccessServiceFactory.LIBRARY_TAG;

        /// <summary>
        /// Starts the quoted URL through the shell so the default browser opens it; if that throws,
        /// the same quoted URL is handed to explorer.exe.
        /// </summary>
        private void LaunchBrowser(Uri url)
        {
            var enclosed = $"\"{url}\"";
            try
            {
                Process.Start(enclosed);
            }
            catch
            {
                // hack because of this: https://github.com/dotnet/corefx/issues/10361
                Process.Start("explorer.exe", enclosed);
            }
        }

        /// <summary>
        /// Refreshes tokens for a session that arrives with a refresh token; otherwise returns
        /// null.
        /// </summary>
        public override IAccessResult Register(ISession session)
        {
            if (!string.IsNullOrEmpty(session?.Refresh_token))
            {
                return RefreshJwtToken(session, CancellationToken.None);
            }

            // Since offline is not supported, this 'not signed in online' is not considered an issue
            return null;
        }

        /// <summary>
        /// With autoSignOutOnExit set, nothing is revoked, deleted or opened, and the stored
        /// refresh token stays for the next start. Otherwise the server must be reachable; then the
        /// refresh token is revoked, the disk copy deleted and the browser logged out. Both paths
        /// end with the same result: Status Failed and a null session.
        /// </summary>
        public override IAccessResult SignOut(bool autoSignOutOnExit)
        {
            if (!autoSignOutOnExit)
            {
                CancellationToken ct = new CancellationToken();
                if (!CheckConnection(out string errorMessage, out HttpStatusCode statusCode, ct))
                {
                    m_Log.Info($"SignIn(): could not connect to '{BrimetoIdBaseAddress}' (status code {(int) statusCode} {statusCode}) => offline mode.");
                    return new AccessResult
                    {
                        Message = errorMessage,
                        Status = AccessStatus.Offline,
                        StatusCode = statusCode,
                        User = null,
                        Session = null
                    };
                }

                // Revocation runs before the browser logout; if it fails, that is only logged and
                // the remaining steps still run.
                RevokeTokens(ct);
                DeleteRefreshTokenOnDisk();
                SignOutInBrowser();
            }

            return new AccessResult
            {
                Status = AccessStatus.Failed,
                StatusCode = HttpStatusCode.OK,
                Session = null,
                Message = "Sign-out okay",
                SessionDataXml = string.Empty,
                User = null
            };
        }

        /// <summary>
        /// Encrypts the token with DPAPI for the current Windows user and writes it to isolated
        /// storage, replacing any earlier file. Null or empty tokens are refused, and errors are
        /// logged, not thrown.
        /// </summary>
        internal void SaveRefreshTokenToDisk(string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                m_Log.Error("SaveRefreshTokenToDisk - not saved because refreshToken is null or empty.");
                return;
            }

            try
            {
                IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(RefreshTokenFilename, FileMode.Create, store))
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        // Encoded as UTF-16 (Encoding.Unicode); LoadRefreshTokenFromDisk decodes
                        // with the same encoding and entropy.
                        byte[] encrypted = ProtectedData.Protect(Encoding.Unicode.GetBytes(refreshToken), s_aditionalEntropy, DataProtectionScope.CurrentUser);
                        writer.Write(encrypted);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("SaveRefreshTokenToDisk - exception when creating file in isolated storage.", ex);
            }
        }

        /// <summary>
        /// Returns the decrypted token, or an empty string when the file is missing or anything
        /// fails, such as data encrypted by another user; callers test with IsNullOrEmpty.
        /// </summary>
        internal string LoadRefreshTokenFromDisk()
        {
            try
            {
                IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                if (!store.FileExists(RefreshTokenFilename))
                {
                    return "";
                }

                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(RefreshTokenFilename, FileMode.Open, store))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // The whole file is the encrypted blob, so its full length is read in one
                        // call.
                        byte[] decrypted = ProtectedData.Unprotect(reader.ReadBytes((int) stream.Length), s_aditionalEntropy, DataProtectionScope.CurrentUser);
                        return Encoding.Unicode.GetString(decrypted);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("LoadRefreshTokenFromDisk - exception when loading file from isolated storage.", ex);
            }

            return "";
        }

        /// <summary>
        /// Removes the stored token if present; errors are logged only.
        /// </summary>
        internal void DeleteRefreshTokenOnDisk()
        {
            try
            {
                IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                if (store.FileExists(RefreshTokenFilename))
                {
                    store.DeleteFile(RefreshTokenFilename);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("DeleteRefreshTokenOnDisk - exception when deleting file from isolated storage." + ex);
            }
        }

        // Additional data
        /// <summary>
        /// The environment's Brimeto ID address (the BrimetoIdUrl setting).
        /// </summary>
        public string BrimetoIdBaseAddress => ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoIdUrl;

        /// <summary>
        /// An app setting overrides the built-in value chosen by the Staging flag.
        /// </summary>
        public static string BrimetoIdClientId
        {
            get
            {
                string apikey = ConfigurationManager.AppSettings["BrimetoIdClientId"];
                if (apikey != null) return apikey;

                // Classes in Novapoint.Core.AccessManagement.Web are generally platform independent
                // Here we use ConfigurationManager instead of NovapointConfiguration because 
                // NovapointConfiguration only supports testing using QA release builds.

                if (Staging)
                {
                    return "<staging-client-id>";
                }

                return "<client-id>";
            }
        }

        /// <summary>
        /// Appended to the 'openid' scope of the authorize request; the app setting is used first,
        /// otherwise a built-in value per Staging.
        /// </summary>
        private static string BrimetoIdApplicationName
        {
            get
            {
                string app = ConfigurationManager.AppSettings["BrimetoIdApplicationName"];
                if (app != null) return app;

                if (Staging)
                {
                    return "<staging-application-name>";//Serverless lamda app
                }

                return "<application-name>";//Serverless lamda app
            }
        }

        /// <summary>
        /// Sent with the client id in the Basic header; same lookup order as the client id.
        /// </summary>
        private static string BrimetoIdClientSecret
        {
            get
            {
                string secret = ConfigurationManager.AppSettings["BrimetoIdClientSecret"];
                if (secret != null) return secret;

                if (Staging)
                {
                    return "<staging-client-secret>";//Serverless lamda app
                }

                return "<client-secret>";//Serverless lamda app
            }
        }

        /// <summary>
        /// Loopback address with the port from CreateHttpListener and no trailing slash; used as
        /// the listener prefix with a slash added and as redirect_uri, which must match between the
        /// authorize and token requests.
        /// </summary>
        private string RedirectUrl
        {
            get
            {
                return $"http://localhost:{m_redirectPort}";
            }
        }

        /// <summary>
        /// Read from the current environment on every access, not cached.
        /// </summary>
        public static bool Staging => ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoIdStaging;

        /// <summary>
        /// Reduces a policy result to a status code plus log text.
        /// </summary>
        private static (HttpStatusCode, string) GetStatus(PolicyResult<HttpResponseMessage> response)
        {
            return GetStatus(response.Result, response.FinalException);
        }

        private static (HttpStatusCode, string) GetStatus(DelegateResult<HttpResponseMessage> response)
        {
            return GetStatus(response.Result, response.Exception);
        }

        /// <summary>
        /// Prefers the response's own status. Otherwise it looks for an HttpRequestException, the
        /// first one in a flattened AggregateException, whose inner WebException carries an
        /// HttpWebResponse. When nothing yields a status, returns OK with empty text, for example
        /// for a timeout or DNS failure.
        /// </summary>
        private static (HttpStatusCode, string) GetStatus(HttpResponseMessage response, Exception e)
        {
            if (response != null)
            {
                return (response.StatusCode, $"{(int) response.StatusCode} {response.StatusCode}");
            }
            else if (e != null)
            {
                if (e is AggregateException ae)
                {
                    e = ae.Flatten().InnerExceptions.FirstOrDefault(x => x is HttpRequestException);
                }
                else
                {
                    e = e as HttpRequestException; // there's a chance that the exception is a timeout => return OK to allow the user to work offline
                }

                HttpWebResponse webResponse = (e as HttpRequestException)?.InnerException is WebException webException ? webException.Response as HttpWebResponse : null;
                if (webResponse != null)
                {
                    return (webResponse.StatusCode, $"{(int) webResponse.StatusCode} {webResponse.StatusCode}");
                }
            }

            return (HttpStatusCode.OK, "");
        }

        /// <summary>
        /// Five jittered waits around a one-second median, so each call gets at most six attempts.
        /// Must stay declared above m_retryPolicy, because static initializers run in textual order
        /// and the policy reads it.
        /// </summary>
        private static readonly IEnumerable<TimeSpan> m_retrySleepDurations = Backoff.DecorrelatedJitterBackoffV2(TimeSpan.FromSeconds(1), 5);
        /// <summary>
        /// Retries transient errors (408, 5xx, HttpRequestException), any other non-success status
        /// except 401, 403 and 407, and any exception; those three statuses return after one
        /// attempt. Shared by every instance.
        /// </summary>
        private static AsyncRetryPolicy<HttpResponseMessage> m_retryPolicy = HttpPolicyExtensions
            //.HandleTransientHttpError() s a helper that handles: 408, 5xx and HttpRequestException.
            .HandleTransientHttpError()
            .OrResult(response =>
                !response.IsSuccessStatusCode && response.StatusCode != HttpStatusCode.Forbidden && response.StatusCode != HttpStatusCode.Unauthorized && response.StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
            .Or<Exception>()
            .WaitAndRetryAsync(m_retrySleepDurations, onRetry: (response, waitDuration, retry, context) =>
            {
                // When an attempt threw, Result is null, so the status text comes from the
                // exception chain and the URL falls back to '?'.
                string statusText = GetStatus(response).Item2;
                string url = response.Result?.RequestMessage?.RequestUri?.ToString() ?? "?";
                m_Log.Warn($"Failed HTTP request (retry {retry} after {waitDuration.TotalSeconds} s) to URI '{url}'. Response status: {statusText}.", response.Exception);
            });
    }
}
