/*
 * Writes a user log entry for each object in a model change notification, but only when the change
 * is marked permanent. Updates, additions and removals each use their own message code and
 * resource text formatted with the object. Update and add entries also attach the object itself;
 * removal entries do not.
 */
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;

namespace Cyvovo.Core.Tools
{
    public class ToolModelListener : ModelChangedListener
    {
        public ToolModelListener(ObjectModel model) : base(model)
        {
            // The user logger is keyed by the runtime type, so a subclass logs under its own type.
            UserLog = ApplicationBase.GetUserLogger(GetType());
        }

        private Log.IUserLog UserLog { get; set; }

        protected override void ObjectsUpdated(object sender, ObjectModelEventArgs e)
        {
            foreach (IObjectBase item in e.ObjectCollection)
            {
                if (e.PermanentChange)
                {
                    UserLog.Info(new Log.UserLogItem(10001, string.Format(Cyvovo.Core.Properties.Resources.ObjectUpdated, item))
                        {
                            Item = item
                        });
                }
            }
        }

        protected override void ObjectsRemoved(object sender, ObjectModelEventArgs e)
        {
            foreach (IObjectBase item in e.ObjectCollection)
            {
                if (e.PermanentChange)
                {
                    // Only the formatted text is logged here; no Item is attached to the removal
                    // entry.
                    UserLog.Info(new Log.UserLogItem(10003, string.Format(Cyvovo.Core.Properties.Resources.ObjectRemoved, item)));
                }
            }
        }

        protected override void ObjectsAdded(object sender, ObjectModelEventArgs e)
        {
            foreach (IObjectBase item in e.ObjectCollection)
            {
                if (e.PermanentChange)
                {
                    UserLog.Info(new Log.UserLogItem(10002, string.Format(Cyvovo.Core.Properties.Resources.ObjectCreated, item))
                        {
                            Item = item
                        });
                }
            }
        }
    }
}
