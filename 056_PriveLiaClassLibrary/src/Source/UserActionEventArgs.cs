/*
 * Event data recording which user action happened, a change of point or of partition. The action
 * is given at construction and can be read or replaced through Action.
 */
namespace PriveLiaClassLibrary.Source
{
    public class UserActionEventArgs : System.EventArgs
    {
        #region Members And Accessors
        public enum ActionType : int
        {
            CHANGEPOINT = 0,
            CHANGEPARTITION
        }

        public ActionType Action { get; set; }
        #endregion

        #region Constructors
        public UserActionEventArgs(ActionType aT)
        {
            this.Action = aT;
        }
        #endregion
    }
}
