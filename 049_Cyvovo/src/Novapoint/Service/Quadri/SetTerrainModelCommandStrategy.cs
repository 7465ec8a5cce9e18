/*
 * Handles only the set-terrain-model command id. It passes the command's terrain model path to the
 * current binder, then reports OK if the binder has an active model, otherwise not implemented.
 */
using Cyvovo.Novapoint.Service.Commands;
using Binder = Cyvovo.Novapoint.Novapoint;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SetTerrainModelCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public SetTerrainModelCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SetTerrainModelCommandStrategy));
		}

		public override void ExecuteCommand( ICommand cmd)
		{
			if(CommandIds.SetTerrainModelCommand == cmd.CommandId)
			{
				// Both the result and the path are read through a cast to SetTerrainModelCommand,
				// so a command of another type carrying this id throws InvalidCastException.
				SetTerrainModelCommandResult result = ((SetTerrainModelCommand)cmd).Result;
				m_log.Debug("Executing SetTerrainModelCommand");
				result.ErrorCode = (int)ErrorCodes.CommandNotImplemented;

				Cyvovo.Novapoint.Core.Binder binder = Binder.CurrentBinder;
				if(null != binder)
				{
					binder.ContainsQuadriModel(((SetTerrainModelCommand)cmd).TerrainModelPath);
					if(null != binder.ActiveModel)
						result.ErrorCode = (int)ErrorCodes.CommandOk;
				}
			}
		}
	}
}
