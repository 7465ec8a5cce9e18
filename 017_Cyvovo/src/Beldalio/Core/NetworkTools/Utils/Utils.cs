using System;
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Interactions;

namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
    /// <summary>
    /// Small helpers of the network tools: grid cell values, key messages to grids, the project and
    /// backup of the model a tool edits.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The key-down message of a window.
        /// </summary>
        public const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// The virtual key code of the Delete key.
        /// </summary>
        public const int VK_DELETE = 0x2E;

        /// <summary>
        /// Sends a message to a window and waits until it is handled.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// True for an empty grid cell value: null or a database null.
        /// </summary>
        public static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        /// <summary>
        /// Hands the project to the controller of each of the tools that works on a project.
        /// </summary>
        public static void UpdateOptionCurrentProject(IEnumerable<ToolBase> tools, QuadriProject project)
        {
            foreach (ToolBase tool in tools)
            {
                var controller = (tool as InteractionTool)?.InteractionController as ProjectBasedInteractionControllerBase;
                if (controller != null)
                {
                    controller.CurrentProject = project;
                }
            }
        }

        /// <summary>
        /// Backs the model up before a tool starts to change it, unless a backup of it is there already.
        /// </summary>
        public static void MakeModelBackupIfNotFound(QuadriModel model)
        {
            if (model.IsBackupInSync() == QuadriModelBackup.SYNCRES_BACKUP_NOT_PRESENT)
            {
                model.MakeBackup(false);
            }
        }
    }
}
