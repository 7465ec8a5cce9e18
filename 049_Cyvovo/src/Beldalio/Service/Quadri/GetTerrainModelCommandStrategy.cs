/*
 * Answers the terrain-model command with the fixed path "TestTerrain" and error code 1. It
 * consults no binder or model to do so, and it ignores any other command id.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;
using Cyvovo.Beldalio.Service.Commands.Errors;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTerrainModelCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTerrainModelCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTerrainModelCommandStrategy));
        }

        public override void ExecuteCommand(ICommand cmd)
        {
            if (CommandIds.GetTerrainModelCommand == cmd.CommandId)
            {
                m_log.Debug("Executing GetTerrainModelCommandStrategy");
                // Direct cast, so a result of another type throws instead of being skipped.
                var result = (GetTerrainModelCommandResult) cmd.Result;

                result.TerrainModelPath = "TestTerrain";
                result.ErrorCode = 1;
            }
        }
    }
}
