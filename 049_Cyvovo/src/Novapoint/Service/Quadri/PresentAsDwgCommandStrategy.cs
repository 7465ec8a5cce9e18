/*
 * Runs the present-as-DWG command by passing each request to a handler chosen by its SubCommandId.
 * The handler then reads and writes the same command object.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;


namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class PresentAsDwgCommandStrategy : ServerCommandInvokerStrategy
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public PresentAsDwgCommandStrategy() 
        {
            m_log = log4net.LogManager.GetLogger(typeof(PresentAsDwgCommandStrategy));
        }

        /// <summary>
        /// Commands that are not PresentAsDwgCommand are ignored without logging. A SubCommandId
        /// that matches no Selector case also does nothing. In either case the command's result is
        /// left exactly as it came in.
        /// </summary>
        public override void ExecuteCommand(ICommand command)
        {
            var cmd = command as PresentAsDwgCommand;
            if (null != cmd)
            {
                m_log.Debug("Executing PresentAsDwgCommandStrategy");
                switch (cmd.SubCommandId)
                {
					case (int)PresentAsDwgCommand.Selector.GetMapAsDwg:
                        GetMapAsDwg(cmd);
                        break;
                    case (int)PresentAsDwgCommand.Selector.GetDrawingInfo:
                        GetDrawingInfo(cmd);
                        break;
                    case (int)PresentAsDwgCommand.Selector.SetDrawingInfo:
                        SetDrawingInfo(cmd);
                        break;
                    case (int)PresentAsDwgCommand.Selector.ExtractXlsxLayerTable:
                        ExtractXlsxLayerTable(cmd);
                        break;
                    case (int)PresentAsDwgCommand.Selector.SaveXlsxLayerTable:
                        SaveXlsxLayerTable(cmd);
                        break;
                }
            }
        }
    }
}
