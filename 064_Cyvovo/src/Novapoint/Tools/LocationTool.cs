/*
 * A tool whose options object is a LocationToolOptions created in the constructor. Options exposes
 * that object under its own type. Entering and exiting the tool writes a debug line to the user
 * logger before the base behaviour runs.
 */
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Tools
{
    public class LocationTool : ToolBase
    {
        public LocationTool()
            : base(true, new LocationToolOptions())
        {
        }

        public new LocationToolOptions Options
        {
            get { return (LocationToolOptions)base.Options; }
        }

        protected override void Enter()
        {
            ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Debug("LocationTool entered");
            base.Enter();
        }

        protected override void Exit()
        {
            ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).Debug("LocationTool exited");
            base.Exit();
        }

        private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


  }
}
