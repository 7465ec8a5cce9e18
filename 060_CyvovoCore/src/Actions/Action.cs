using System;
using System.Reflection;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Action that runs a method marked with ActionMethod: a static method, or an instance method
    /// on the object it was made for. When the attribute names an AllowedToRun method, that method
    /// decides whether the action may run.
    /// </summary>
    public class Action : MethodActionBase
    {
        private readonly object m_LinkedObject;

        /// <summary>
        /// The id is made from the object's type (or the method's declaring type) and the method
        /// name; linkedObject is null for a static method.
        /// </summary>
        public Action(object linkedObject, MethodInfo linkedMethod)
            : this(GetActionId(linkedObject, linkedMethod), linkedObject, linkedMethod, null)
        {
        }

        /// <summary>
        /// A sub action of the action with the given full id.
        /// </summary>
        public Action(string id, object linkedObject, MethodInfo linkedMethod, string parentActionId)
            : base(id, linkedMethod, parentActionId)
        {
            if (linkedObject == null && !linkedMethod.IsStatic)
            {
                throw new ArgumentException(string.Format("Method {0} is an instance method, but no object is given", linkedMethod), "linkedObject");
            }
            m_LinkedObject = linkedMethod.IsStatic ? null : linkedObject;
            SetDefaults();
        }

        public override void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// Calls the linked method; a parameter named "target" gets the target.
        /// </summary>
        public override void Execute(object target)
        {
            try
            {
                m_Log.DebugFormat("Calling linked method {0}", LinkedMethod);
                LinkedMethod.Invoke(m_LinkedObject, InitTargetParameters(LinkedMethod, target, Parameters));
                ActionReport.InitiateUsageReport(m_AnalyticsService, FullId);
            }
            catch (Exception e)
            {
                m_Log.Error(string.Format("Exception calling linked method {0}", LinkedMethod), e);
                throw;
            }
        }

        public override bool IsAllowedToRun(object target)
        {
            if (!base.IsAllowedToRun(target))
            {
                return false;
            }
            if (AllowedToRunMethod == null)
            {
                return true;
            }
            object allowedToRunObject = AllowedToRunMethod.IsStatic ? null : m_LinkedObject;
            if (allowedToRunObject == null && !AllowedToRunMethod.IsStatic)
            {
                return false;
            }
            return (bool)AllowedToRunMethod.Invoke(allowedToRunObject, InitTargetParameters(AllowedToRunMethod, target, Parameters));
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
