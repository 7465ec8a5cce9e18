/*
 * Receives exceptions reported by the workspace API client and writes each one to the log at error
 * level without rethrowing it.
 */
using System;

using log4net;
using Brimeto.Connect.WorkspaceApi;

namespace Cyvovo.Beldalio.Extensions.ConnectApplications
{
	public class ExceptionHandler : IWorkspaceApiExceptionHandler
	{
		#region variables

		private ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#region public methods
		public void OnException(Exception exception)
		{
			m_Log.Error(exception);
		}

		#endregion
	}
}
