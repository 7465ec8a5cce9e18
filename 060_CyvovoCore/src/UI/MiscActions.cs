using Cyvovo.Core.Actions;
using log4net;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// MiscActions
    /// </summary>
    public static class MiscActions
    { 
        /// <summary>To show a message in the user log</summary>
        /// <param name="message">The message</param>
        [ActionMethod]
        public static void ShowMessage(string message)
        {
            // Messages are written at Fatal level to the user log, with this class as the logger
            // source.
            ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Fatal(message);
        }
        
    }
}
