/*
 * Private static helpers that check whether a comprehensive tool is active in the ToolManager, and
 * that resolve a QuadriModel from a command target, falling back to the active model, to test
 * whether it came from a server.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.OSG;

namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    public class ConnectApplicationsActions
    {
        #region Methods states
        
        private static bool IsComprehensiveToolActive()
        {
            return Novapoint.Instance.ToolManager.ActiveComprehensiveTool != null;
        }

        #endregion

        #region Commands

        private static bool IsFromServer(object target)
        {
            QuadriModel quadriModel = GetQuadriModel(target);
            return quadriModel != null && quadriModel.IsFromServer();
        }

        private static QuadriModel GetQuadriModel(object target)
        {
            // Null when neither the target nor the active model is a QuadriModel, which
            // IsFromServer then reports as false.
            return target as QuadriModel ?? ApplicationBase.DataManager.ActiveModel as QuadriModel;
        }

        #endregion
    }
}
