/*
 * Handles base commands that drive the application: opening a task for editing, closing or
 * activating views, and opening or closing models. Each handler reads its argument from
 * command.CmdParams, casts command.Result to NovapointBaseCmdCommandResult, and reports through
 * ErrorCode and Message. The codes are 1 for missing or unparsable parameters, 2 when the target
 * cannot be found or the operation fails, and 0 on success. The value "*" means every window in
 * CloseView and the whole binder in CloseModel. Handlers return at the first failing check, so
 * each call writes exactly one outcome.
 */
using System;
using System.IO;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for NovapointBaseCmdCommandStrategy.
	/// </summary>
	public class NovapointBaseCmdCommandStrategy: ServerCommandInvokerStrategy
	{
		private ILog m_log;

		public NovapointBaseCmdCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(NovapointBaseCmdCommandStrategy));
		}

		private UiWindowBase FindWindowW(string name)
		{
			foreach(UiWindowBase win in ApplicationBase.Instance.UI.WindowManager.Windows)
			{
				return win;
			}
			return null;
		}

		/// <summary>
		/// CmdParams must parse as a Guid; text such as "abc" gives code 1 before the model is
		/// searched.
		/// </summary>
		private void OpenTask(NovapointBaseCmdCommand command, QuadriModel model)
		{
			var result = (NovapointBaseCmdCommandResult)command.Result;

			if (string.IsNullOrEmpty(command.CmdParams))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			Guid taskId;
			if (!Guid.TryParse(command.CmdParams, out taskId))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			// The lookup runs only in the task index of the model passed in, so an id from another
			// model reports code 2.
			QuadriTaskDefinition task = model.TaskRoot.TaskIndex.FindTaskDefinition(taskId);
			if (task == null)
			{
				result.ErrorCode = 2;
				result.Message = "Specified task could not be found";
				return;
			}

			// The task is performed with the EditTask verb, and success is reported once
			// PerformTask returns.
			Cyvovo.Novapoint.TaskActions.PerformTask(task, TaskPerformerVerb.EditTask);
			result.ErrorCode = 0;
			result.Message = "OpenTask successful";
		}

		/// <summary>
		/// "*" closes every window through the window manager; any other value is passed to
		/// FindWindowW, and the window it returns is closed.
		/// </summary>
		private void CloseView(NovapointBaseCmdCommand command, QuadriModel model)
		{
			var result = (NovapointBaseCmdCommandResult)command.Result;

			if (string.IsNullOrEmpty(command.CmdParams))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			if (command.CmdParams == "*")
			{
				ApplicationBase.Instance.UI.WindowManager.CloseAllWindows();
				result.ErrorCode = 0;
				result.Message = "CloseView successful";
				return;
			}

			// A null from FindWindowW ends the call with code 2 without touching any window.
			UiWindowBase window = FindWindowW(command.CmdParams);
			if (window == null)
			{
				result.ErrorCode = 2;
				result.Message = "Specified view could not be found";
				return;
			}

			window.Close();
			result.ErrorCode = 0;
			result.Message = "CloseView successful";
		}

		/// <summary>
		/// Uses the same checks as CloseView but has no "*" case, so "*" goes to FindWindowW like
		/// any other name.
		/// </summary>
		private void ActivateView(NovapointBaseCmdCommand command, QuadriModel model)
		{
			var result = (NovapointBaseCmdCommandResult)command.Result;

			if (string.IsNullOrEmpty(command.CmdParams))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			UiWindowBase window = FindWindowW(command.CmdParams);
			if (window == null)
			{
				result.ErrorCode = 2;
				result.Message = "Specified view could not be found";
				return;
			}

			window.Activate();
			result.ErrorCode = 0;
			result.Message = "ActivateView successful";
		}

		private void OpenModel(NovapointBaseCmdCommand command, QuadriModel model)
		{
			var result = (NovapointBaseCmdCommandResult)command.Result;

			if (string.IsNullOrEmpty(command.CmdParams))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			// A missing file, a file that is not a Quadri model, or a null from opening and adding
			// it all fall through to code 2; the && skips opening when the type check fails.
			if (File.Exists(command.CmdParams))
			{
				FileHandlingPolicies fileHandlingPolicies = new FileHandlingPolicies(ServiceManager.Instance);
				if (fileHandlingPolicies.FileToolkit.IsQuadriModelFile(command.CmdParams) &&
                    fileHandlingPolicies.OpenQuadriModelFileAndAddToBinder(command.CmdParams) != null)
				{
					result.ErrorCode = 0;
					result.Message = "OpenModel successful";
					return;
				}
			}

			result.ErrorCode = 2;
			result.Message = "OpenModel failed";
		}

		/// <summary>
		/// "*" closes the current binder through FileHandlingPolicies; any other value destroys the
		/// first loaded QuadriModel whose FileName matches CmdParams.
		/// </summary>
		private void CloseModel(NovapointBaseCmdCommand command, QuadriModel model)
		{
			var result = (NovapointBaseCmdCommandResult)command.Result;

			if (string.IsNullOrEmpty(command.CmdParams))
			{
				result.ErrorCode = 1;
				result.Message = "Invalid params";
				return;
			}

			Cyvovo.Novapoint.Novapoint instance = Cyvovo.Novapoint.Novapoint.Instance;
			var modelBinder = Cyvovo.Novapoint.Novapoint.CurrentBinder;

			if (command.CmdParams == "*")
			{
				FileHandlingPolicies fileHandlingPolicies = new FileHandlingPolicies(ServiceManager.Instance);
				fileHandlingPolicies.CloseBinder();
				result.ErrorCode = 0;
				result.Message = "CloseModel successful";
				return;
			}

			ApplicationBase core = ApplicationBase.Instance;

			// Models that are not QuadriModel are skipped, and the match below is an exact,
			// case-sensitive string comparison, so a path differing only in case reports code 2.
			foreach (IModel dataModel in ApplicationBase.DataManager.Models)
			{
				QuadriModel qm = dataModel as QuadriModel;
				if (qm == null)
					continue;

				if (qm.FileName == command.CmdParams)
				{
					core = ApplicationBase.Instance;
					// Returns right after destroying, so the Models collection is not iterated
					// further once it may have changed.
					ApplicationBase.DataManager.DestroyModel(dataModel);
					result.ErrorCode = 0;
					result.Message = "CloseModel successful";
					return;
				}
			}

			result.ErrorCode = 2;
			result.Message = "CloseModel failed";
			return;
		}
	}
}
