/*
 * Handles only the set-road-model command id and ignores every other command. The result is OK
 * when a current binder with an active model exists, and otherwise is not implemented.
 */
using Cyvovo.Novapoint.Service.Commands;
using Binder = Cyvovo.Novapoint.Novapoint;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SetRoadModelCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public SetRoadModelCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SetRoadModelCommandStrategy));
		}

		public override void ExecuteCommand( ICommand cmd)
		{
			if(CommandIds.SetRoadModelCommand == cmd.CommandId)
			{
				SetRoadModelCommandResult result = cmd.Result;
				m_log.Debug("Executing SetQueryObjectIdsCommand");
				// The result is preset to not implemented, so a null binder or missing active
				// model leaves that code.
				result.ErrorCode = (int)ErrorCodes.CommandNotImplemented;

				Cyvovo.Novapoint.Core.Binder binder = Binder.CurrentBinder;
				if(null != binder && null != binder.ActiveModel)
					result.ErrorCode = (int)ErrorCodes.CommandOk;
			}
		}
	}
}
