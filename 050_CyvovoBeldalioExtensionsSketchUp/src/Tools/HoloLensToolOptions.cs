/*
 * Holds the options of the publish tool: the model the export queries and a project name. Each
 * property raises a change notification only when it is given a different value.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.Application;
using log4net;
using Cyvovo.Beldalio.Extensions.SketchUp.Properties;

namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    public class HoloLensToolOptions : ToolOptions
    {
        /// <summary>
        /// Clearing the model inside one BeginUpdate/EndUpdate batch groups the resulting
        /// notification with the rest of the update.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            CurrentModel = null;
            EndUpdate();
        }

        private string m_ConnectProject;
        public string ConnectProject
        {
            get { return m_ConnectProject; }
            set
            {
                // Compares as string inequality, so assigning the same name again raises no
                // notification.
                if (value != m_ConnectProject)
                {
                    m_ConnectProject = value;
                    NotifyChange();
                }
            }
        }

        private QuadriModel m_Model;

        public QuadriModel CurrentModel
        {
            get { return m_Model; }
            set
            {
                // Compares references; reassigning the model already held leaves listeners
                // unnotified.
                if (value != m_Model)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }
    }
}
