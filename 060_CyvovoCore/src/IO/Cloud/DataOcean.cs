/*
 * Wraps a cloud file service's REST API: it uploads local files, reads file and directory
 * metadata, and downloads file content to disk. Every request gets a fresh HttpClient from
 * NewClient, which reads the Token property; Token fetches a client-credentials bearer token
 * through GetAccessToken and caches it with its expiry in m_Token and m_TokenExpiration, fetching
 * again once the local clock passes that expiry. The token host and the file host are picked
 * separately from the application's environment flags. An upload creates a file object by POST,
 * PUTs the bytes to the URL returned, then GETs the object back. A download turns an id into a
 * download URL through the file's metadata, then streams the body to a new local file.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Cyvovo.Core.Application;
using MethodBase = System.Reflection.MethodBase;

namespace Cyvovo.Core.IO.Cloud
{
    public class DataOcean
    {

        /// <summary>
        /// These hosts are public static fields, not readonly, so any code can reassign them and
        /// the next token or file request will use the new value.
        /// </summary>
        public static string TokenStagingServer = "https://identity-stg.brimeto.com";
        public static string TokenProdServer = "https://identity.brimeto.com";

        public static string DataOceanStagingServer = "https://cloud.stage.api.brimetocloud.com/dataocean/api/3.0";
        public static string DataOceanProdServer = "https://cloud.api.brimeto.com/dataocean/api/3.0";

        private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DataOcean(string appName, string appId)
        {
            AppName = appName;
            AppId = appId;
            // m_Token starts null, so the first read of Token always requests a token whatever
            // this expiry holds.
            m_TokenExpiration = DateTime.Now;
        }

        public string AppName { get; }
        public string AppId { get; }

        public string FileApiServer
        {
            get
            {
                // The file API host follows the DataOceanStaging flag, which is read separately
                // from the BrimetoIdStaging flag used for tokens, so the two hosts can differ.
                bool isBrimetoPrdStaging = ApplicationBase.Instance.Environment.EnvironmentInfo.DataOceanStaging;
                if (isBrimetoPrdStaging)
                    return DataOceanStagingServer;
                else
                    return DataOceanProdServer;
            }
        }

        /// <summary>
        /// Holds the cached bearer token. It is shared by every request this instance makes until
        /// it expires.
        /// </summary>
        private string m_Token;
        /// <summary>
        /// Holds local time, not UTC: the moment of the fetch plus the expires_in seconds the token
        /// server reported.
        /// </summary>
        private DateTime m_TokenExpiration;

        public string Token
        {
            get
            {
                // Refreshes when there is no token yet or the local clock has passed the stored
                // expiry. For example, a token fetched at time T with expires_in 3600 is reused
                // for every request until T + 3600 s.
                if (string.IsNullOrEmpty(m_Token) || DateTime.Now > m_TokenExpiration)
                {
                    // This single flag picks both the token host and the matching credential pair,
                    // so host and credentials always come from the same environment.
                    bool isBrimetoPrdStaging = ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoIdStaging;

                    // definition of application id/key to get access token in order to call DataOcean APIs
                    // see https://services.stage.api.brimetocloud.com/
                    m_Token = GetAccessToken(isBrimetoPrdStaging ? TokenStagingServer : TokenProdServer,
                                             isBrimetoPrdStaging ? "<STAGING_APP_ID>" : "blabblablabla", // Common app id
                                             isBrimetoPrdStaging ? "<STAGING_APP_KEY>" : "blablablabla", // Common app key
                                             out m_TokenExpiration);
                }

                return m_Token;
            }
        }

        /// <summary>
        /// Upload files on DataOcean
        /// </summary>
        /// <param name="remoteBaseDir">folder = remote base directory</param>
        /// <param name="files">files to be uploaded</param>
        /// <param name="fileBasePath">include the trailing directory separator, base path to be replaced by remoteBaseDir</param>
        /// <param name="regions">regions to upload</param>
        /// <returns>array of file id and error (if something went wrong)</returns>
        public List<JObject> UploadFiles(string remoteBaseDir, List<FileInfo> files, string fileBasePath, string[] regions, TimeSpan? expiresIn = null)
        {
            // A null list gives null, while an empty list gives an empty list.
            if (files == null)
                return null;

            var fileIds = new List<JObject>();
            // Uploads run concurrently. Results are added as each upload finishes, so their order
            // need not match the input. Files that do not exist are skipped, so the result can be
            // shorter than the input.
            Parallel.ForEach(files, (file) =>
            {
                if (file.Exists)
                {
                    JObject uploaded = UploadFile(remoteBaseDir, file, fileBasePath, regions, expiresIn);
                    // List<T> does not support concurrent writers, so adds are serialized by
                    // locking on the list itself.
                    lock (fileIds)
                    {
                        fileIds.Add(uploaded);
                    }
                }
            });
            return fileIds;
        }

        /// <param name="fileBasePath">include the trailing directory separator</param>
        public JObject UploadFile(string remoteBaseDir, FileInfo file, string fileBasePath, string[] regions, TimeSpan? expiresIn = null)
        {
            // NewClient reads Token, so this call may first fetch a new access token.
            HttpClient client = NewClient();

            // Both paths are switched to forward slashes before the base is removed. For example,
            // base "C:\data\" and file "C:\data\sub\a.txt" become "C:/data/" and
            // "C:/data/sub/a.txt", which leaves "sub/a.txt".
            fileBasePath = fileBasePath.Replace("\\", "/");
            var cleanFullPath = file.FullName.Replace("\\", "/");
            string clean = cleanFullPath.Replace(fileBasePath, "");
            // This catches a base given without its trailing separator, which would otherwise
            // leave a leading "/" on the relative part.
            if (clean.StartsWith("/"))
                clean = clean.Substring(1);

            // A remoteBaseDir of "/proj" becomes "proj", so the example above maps to the remote
            // path "proj/sub/a.txt".
            if (remoteBaseDir.StartsWith("/"))
                remoteBaseDir = remoteBaseDir.Substring(1);

            string remotePath = remoteBaseDir + "/" + clean;

            // Stays empty unless expiresIn is given. It is then only used in the debug log.
            string expiresAt = "";

            // create a FILE object - see https://developer.brimeto.com/isv/docs/dataocean/api3/references/file-operations/create-a-file-object

            dynamic fileData = new JObject();
            fileData.file = new JObject();
            fileData.file.path = remotePath;
            fileData.file.regions = new JArray(regions);
            if (expiresIn.HasValue)
            {
                // The expiry is the current UTC time plus expiresIn, written to whole seconds with
                // a trailing Z. For example, a two-hour TimeSpan gives the UTC time two hours
                // ahead in the form yyyy-MM-ddTHH:mm:ssZ.
                DateTime expiresAtUTC = DateTime.UtcNow.Add(expiresIn.Value);
                expiresAt = expiresAtUTC.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss") + "Z";
                fileData.file.expires_at = expiresAt;
            }
            m_Log.Debug($"Creating file object from '{file.FullName}' (expires in '{expiresIn}'): remote path '{remotePath}', regions [{String.Join(",", regions)}], expires at '{expiresAt}'.");
            string FilesApi = FileApiServer + "/api/files";
            // Reading .Result blocks the calling thread until the create request's response body
            // is available.
            Task<HttpResponseMessage> responsea = client.PostAsync(FilesApi, new StringContent(fileData.ToString(), Encoding.UTF8, "application/json"));
            string contentstra = responsea.Result.Content.ReadAsStringAsync().Result;
            Console.WriteLine(contentstra);
            JObject fileResponse = JObject.Parse(contentstra);
            // An error body is returned as is, so callers, and the list built by UploadFiles, can
            // hold either an error object or a file object.
            if (fileResponse["error"] != null)
            {
                return fileResponse;
            }

            // The id is kept so the object can be read again after its bytes are uploaded.
            var fileId = fileResponse["file"]["id"];
            var uploadUrl = fileResponse["file"]["upload"]["url"].ToString();

            // then upload the binary file - see https://developer.brimeto.com/isv/docs/dataocean/api3/references/file-operations/upload-file
            var upload = client.PutAsync(uploadUrl, new StreamContent(new FileStream(file.FullName, FileMode.Open)));
            Console.WriteLine(upload);
            // Reading the PUT result blocks until the upload completes, so the GET below runs only
            // after the bytes were sent.
            string fileContentStr = upload.Result.Content.ReadAsStringAsync().Result;

            // The object is fetched again, and that fresh state is returned instead of the create
            // response.
            var fileResp = client.GetAsync(FilesApi + "/" + fileId);
            Console.WriteLine(fileResp);
            string contentStr = fileResp.Result.Content.ReadAsStringAsync().Result;
            JObject fileInfo = JObject.Parse(contentStr);
            return fileInfo;

        }

        /// <summary>
        /// Expects a successful response shaped as {"file":{...}}. An error object has no "file"
        /// key, so indexing into it throws a NullReferenceException.
        /// </summary>
        public static string GetFileId(JObject json)
        {
            return json["file"]["id"].ToString();
        }

        public static string GetFilePath(JObject json)
        {
            return json["file"]["path"].ToString();
        }

        /// <summary>
        /// Each call builds a new client that asks for JSON and sends the current bearer token from
        /// Token.
        /// </summary>
        private HttpClient NewClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            return client;
        }

        /// <summary>
        /// The URL lookup runs synchronously and blocks. Only the download itself is awaited.
        /// Failures show up as exceptions, since the download step returns true whenever it
        /// completes.
        /// </summary>
        public async Task<bool> DownloadFileByIdAsync(string fileId, string filePath)
        {
            string downloadUrl = GetFileDownloadUrlById(fileId);
            bool success = await DownloadFileByUrlAsync(filePath, downloadUrl);
            return success;
        }

        /// <summary>
        /// Accepts a bare id or a full files-endpoint URL. For example,
        /// "&lt;FileApiServer&gt;/api/files/abc" is trimmed to "/abc", then to "abc", while a bare
        /// "abc" passes through unchanged.
        /// </summary>
        public JObject GetFileDataById(string fileId)
        {
            // deal with paths following the standard v3 presentation - dataocean://api/3.0/files/{id} - if any
            if (fileId.StartsWith("dataocean://"))
                fileId = fileId.Substring("dataocean://".Length);

            HttpClient client = NewClient();
            string FilesApi = FileApiServer + "/api/files";
            if (fileId.StartsWith(FilesApi))
                fileId = fileId.Replace(FilesApi, "");
            if (fileId.StartsWith("/"))
                fileId = fileId.Substring(1);

            var response = client.GetAsync(FilesApi + "/" + fileId);
            var content = response.Result.Content;
            var contentStr = content.ReadAsStringAsync().Result;

            JObject fileInfo = JObject.Parse(contentStr);
            return fileInfo;
        }

        public string GetFileDownloadUrlById(string fileId)
        {
            // FILE resource: https://developer.brimeto.com/isv/docs/dataocean/api3/references/file-operations/get-a-file-object

            JObject fileInfo = GetFileDataById(fileId);
            // Expects file.download.url in the metadata. A response without it, such as an error
            // body, throws a NullReferenceException here.
            string downloadUrl = fileInfo["file"]["download"]["url"].ToString();
            return downloadUrl;
        }

        // dataocean://api/3.0/files/{id} => dataocean:/1234-5678-9012-3345/HelloWorld.kml
        public string GetFilePathById(string fileId)
        {
            JObject fileInfo = GetFileDataById(fileId);

            // Split(':')[1] keeps the text between the first and second colon. For example,
            // "dataocean:/1234-5678-9012-3345/HelloWorld.kml" gives
            // "/1234-5678-9012-3345/HelloWorld.kml". A path with no colon throws
            // IndexOutOfRangeException.
            string filepathToBeRemoved = fileInfo["file"]["path"].ToString();
            string pathWithIncorrectId =  filepathToBeRemoved.Split(':')[1];

            return pathWithIncorrectId;
        }

        public async Task<bool> DownloadFileByUrlAsync(string filePath, string downloadUrl)
        {
            var httpClient = NewClient();
            // FileMode.CreateNew throws IOException if filePath already exists, so an existing
            // file is never overwritten.
            using (var fileResp = await httpClient.GetAsync(downloadUrl))
            using (var fs = new FileStream(filePath, System.IO.FileMode.CreateNew))
            {
                await fileResp.Content.CopyToAsync(fs);
            }

            // Reaching this line means the copy finished; every failure leaves as an exception
            // instead of false.
            return true;
        }

        /// <summary>
        /// Note dirPath must be host format
        /// </summary>
        public JObject ListFilesInDirectoryByPath(string dirPath)
        {
            // DIRECTORY resource - https://developer.brimeto.com/isv/docs/dataocean/api3/references/directory-operations/get-the-contents-of-a-directory

            HttpClient client = NewClient();
            // dirPath goes into the query string unchanged, so the caller must pass it already in
            // the form the service expects. At most 1000 entries are requested in one call.
            string DirsApi = FileApiServer + $"/api/directories/files?path={dirPath}&limit=1000";
            Task<HttpResponseMessage> response = client.GetAsync(DirsApi);
            string contentStr = response.Result.Content.ReadAsStringAsync().Result;
            JObject dirInfo = JObject.Parse(contentStr);

            return dirInfo;
        }

        /// <summary>
        /// Note dirPath must be host format
        /// </summary>
        public JObject GetDirectoryDataByPath(string dirPath)
        {
            // DIR resource - https://developer.brimeto.com/isv/docs/dataocean/api3/references/directory-operations/get-a-directory-object

            HttpClient client = NewClient();
            // dirPath is inserted into the query string unchanged here as well. The result is the
            // directory object itself, not its listing.
            string DirsApi = FileApiServer + $"/api/directories?path={dirPath}";
            Task<HttpResponseMessage> response = client.GetAsync(DirsApi);
            string contentStr = response.Result.Content.ReadAsStringAsync().Result;
            JObject dirInfo = JObject.Parse(contentStr);
            return dirInfo;
        }

        /// <summary>
        /// Runs the OAuth client-credentials grant: a Basic header made from base64 of
        /// "key:secret", a form body with grant_type=client_credentials, and a POST to
        /// {apiServer}/token. It is static and builds its own client without a bearer header, so it
        /// never reads Token.
        /// </summary>
        private static string GetAccessToken(string apiServer, string consumerKey, string consumerSecret, out DateTime expirationTime)
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            FormUrlEncodedContent requestBodyc = new FormUrlEncodedContent(new[] {
                                                new KeyValuePair<string, string>("grant_type", "client_credentials")
                                            });

            var encoded = Convert.ToBase64String(Encoding.ASCII.GetBytes(String.Format("{0}:{1}", consumerKey, consumerSecret)));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", encoded);

            Task<HttpResponseMessage> responsed = client.PostAsync(apiServer + "/token", requestBodyc);
            string contentstrd = responsed.Result.Content.ReadAsStringAsync().Result;

            JObject resultd = JObject.Parse(contentstrd);
            // expires_in is taken as seconds. For example, 3600 sets the expiry one hour past the
            // local time now. A response without expires_in throws before any token is returned.
            int expiresIn = resultd["expires_in"].ToObject<int>();
            expirationTime = DateTime.Now.AddSeconds(expiresIn);

            string accessToken=resultd["access_token"].ToString();
            return accessToken;
        }
    }
}
