/*
 * Action methods registered through ActionMethod attributes: one swaps the language code in a URL
 * for the current UI language, then launches it with Process.Start; the other only writes a debug
 * log line.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements
{
	class DevExBackstageActionMethods
	{
		#region Action methods

		[ActionMethod("Show url", "Start a process with input url")]
		public static void OpenUrl(string url)
		{
			url = UpdateLanguageInUrl(url);

			m_Log.DebugFormat("Show url - {0}", url);
			Process.Start(url);
		}

		private static string UpdateLanguageInUrl(string url)
		{
			var currentLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			if (currentLanguage.Length > 2)
			{
				currentLanguage = currentLanguage.Substring(0, 2);
			}

			// Every occurrence of id=en is replaced: with UI culture de-DE the code is cut to de,
			// so id=en becomes id=de, while URLs without id=en pass through unchanged.
			url = url.Replace("id=en", $"id={currentLanguage}");

			return url;
		}

		[ActionMethod("DEBUG: Populate Recent Binders")]
		public void PopulateRecentBindersActionMethod()
		{
			m_Log.Debug("+++> PopulateRecentBindersActionMethod: ");
		}

		#endregion

		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
