using System;
using System.Diagnostics;
using CefSharp;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Keeps an embedded browser's pop-ups out of the program: a page that opens another window of
    /// its own site (the base address) stays in the browser, any other address opens in the
    /// user's web browser.
    /// </summary>
    public class LifeSpanHandler : ILifeSpanHandler
    {
        private readonly string m_BaseUrl;

        /// <param name="baseUrl">The address of the site the browser shows; empty sends every pop-up out.</param>
        public LifeSpanHandler(string baseUrl)
        {
            m_BaseUrl = baseUrl ?? string.Empty;
        }

        /// <summary>
        /// Decides on a pop-up to the address: true when it was taken out to the user's web browser,
        /// false when the browser may open it.
        /// </summary>
        public bool OnBeforePopup(string targetUrl)
        {
            if (m_BaseUrl.Length > 0 && targetUrl.StartsWith(m_BaseUrl, StringComparison.OrdinalIgnoreCase))
                return false;
            Process.Start(targetUrl);
            return true;
        }
    }
}
