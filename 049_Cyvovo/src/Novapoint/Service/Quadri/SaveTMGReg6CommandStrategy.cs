/*
 * Handles a SaveTMGReg6Command by splitting its key at the first "@" and trimming the blank
 * padding from the leading kind string. It then passes the command, the active model and the kind
 * to SaveAlignmentHistory. The result's ErrorCode is set to -1 before the model lookup, and to 103
 * when the current binder has no active model. Any other command type, a missing result, or a key
 * without "@" returns without touching the result.
 */
using System;

using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;

using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public partial class SaveTMGReg6CommandStrategy : Cyvovo.Novapoint.Service.Server.CommandStrategies.ServerCommandInvokerStrategy
	{			
		private ILog m_log;
		
		public SaveTMGReg6CommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(SaveTMGReg6CommandStrategy));
		}

        public override void ExecuteCommand(ICommand command)
		{
			SaveTMGReg6Command saveCommand = command as SaveTMGReg6Command;

			if (null != saveCommand) {
				SaveTMGReg6CommandResult result = saveCommand.Result as SaveTMGReg6CommandResult;

				if (null != result) {
                    String key = saveCommand.Key;
					Int32 pos = key.IndexOf("@");

                    if (pos >= 0) {

                        //the first string is the object kind string padded with blanks,
                        //hence to compare with the kind enum string, the string have
                        //to trimmed (get rid of the blanks).
                        char[] blanks = { ' ' };
                        // Only spaces are trimmed, so a key such as "Road   @x" yields the kind
                        // "Road".
                        String kind = key.Substring(0, pos).Trim(blanks);

                        m_log.Debug("Executing SaveTMGReg6Command for " + kind + " key " + key);

                        result.ErrorCode = -1;

                        Binder binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
                        // With no current binder, ErrorCode stays -1 and nothing is saved.
                        if (null != binder) {
                            QuadriModel model = binder.ActiveModel;
                            if (null == model) {
                                result.ErrorCode = 103;
                            }
                            else {
                                SaveAlignmentHistory(saveCommand, model, kind);
                            }
                        }
                    }
                }
            }
		}
	}
}
