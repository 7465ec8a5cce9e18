using System;
using System.Windows.Forms;
using Cyvovo.Core.Math;
using log4net;

namespace Cyvovo.Core.Log
{
    /// <summary>
    /// Interface to be used for logging in user views.
    /// This logs all messages to the file system as normal but also shows an entry
    /// in the user log window.
    /// </summary>
    public interface IUserLog : ILog
    {
        /// <summary>
        /// The point places a marker of the given type in the model. The type defaults to None,
        /// which shows no marker.
        /// </summary>
        void Fatal(int id, object message, Point3D point, MarkerType type = MarkerType.None);
        void Error(int id, object message, Point3D point, MarkerType type = MarkerType.None);
        void Info(int id, object message, Point3D point, MarkerType type = MarkerType.None);
        void Warn(int id, object message, Point3D point, MarkerType type = MarkerType.None);
        void Debug(int id, object message, Point3D point, MarkerType type = MarkerType.None);
        /// <summary>
        /// Shows a notice. Clicking its balloon calls balloonClicked, and data travels along with
        /// the notice.
        /// </summary>
        void Notice(object message, Action<Object> balloonClicked, object data);

        void Fatal(IUserLogItem userLogItem);
        void Error(IUserLogItem userLogItem);

        void Warn(IUserLogItem userLogItem);

        void Info(IUserLogItem userLogItem);
        void Clear();
        void Silent(bool isSilent);
    }
}
