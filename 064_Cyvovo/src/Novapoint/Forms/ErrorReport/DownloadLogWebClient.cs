/*
 * A WebClient whose HTTP requests accept and automatically unpack gzip or deflate responses, while
 * other request types pass through unmodified.
 */
using System.Net;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
  public class DownloadLogWebClient : WebClient
  {
    protected override WebRequest GetWebRequest(System.Uri address)
    {
      var request = base.GetWebRequest(address) as HttpWebRequest;

      if (request == null)
        return base.GetWebRequest(address);

      request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

      return request;
    }
  }
}
