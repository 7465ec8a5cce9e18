using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.Forms;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// The error log view: the messages of the user log (the log4net logger "UserLog" and those under it, which
    /// <see cref="UserLogManager"/> hands out) in a <see cref="DevExGridControl"/>. An error or a fatal message opens
    /// the view, so the user reads it; clearing the user log clears the view.
    /// </summary>
    public class ErrorLogView : UiViewBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DevExGridControl m_Grid = new DevExGridControl { Dock = DockStyle.Fill };

        public ErrorLogView()
        {
            Controls.Add(m_Grid);
            ((Logger)LogManager.GetLogger("UserLog").Logger).AddAppender(new UserLogAppender(this));
        }

        private void Show(LoggingEvent loggingEvent)
        {
            if (UserLogConstants.CLEAR_USER_LOG_USERINTERFACE.Equals(loggingEvent.MessageObject))
            {
                m_Grid.Clear();
                return;
            }

            m_Grid.AddItem(loggingEvent);
            if (loggingEvent.Level >= Level.Error && !IsOpen && CanOpen())
            {
                m_Log.DebugFormat("Opening the error log view for '{0}'", loggingEvent.RenderedMessage);
                Open();
            }
        }

        /// <summary>
        /// Hands the user log's messages to the view, on the main window's thread.
        /// </summary>
        private class UserLogAppender : AppenderSkeleton
        {
            private readonly ErrorLogView m_View;

            public UserLogAppender(ErrorLogView view)
            {
                m_View = view;
                Name = "UserLogAppender";
            }

            protected override void Append(LoggingEvent loggingEvent)
            {
                Form mainForm = ApplicationBase.Instance?.MainForm;
                if (mainForm != null && mainForm.IsHandleCreated && mainForm.InvokeRequired)
                {
                    loggingEvent.Fix = FixFlags.All;
                    mainForm.BeginInvoke(new Action(() => m_View.Show(loggingEvent)));
                    return;
                }

                m_View.Show(loggingEvent);
            }
        }
    }
}
