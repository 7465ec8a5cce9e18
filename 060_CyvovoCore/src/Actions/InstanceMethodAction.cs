/*
 * Binds one public instance method marked with ActionMethod to many objects. The master action's
 * id is the declaring type's full name plus the method name. It keeps one sub action per linked
 * object, keyed by that object's IInstanceId.GetId(), and callers reach an object's action through
 * GetSubAction. Each sub action copies the master's display settings when it is created. It
 * invokes the master's linked method, and its allowed-to-run method, on its own object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
namespace Cyvovo.Core.Actions
{
    public class InstanceMethodAction : MethodActionBase
    {
        /// <summary>
        /// Keyed by the linked object's id at the time it was added.
        /// </summary>
        private readonly Dictionary<string, SubAction> m_SubActions = new Dictionary<string, SubAction>();

        #region Constructors

        /// <summary>
        /// The base constructor checks for the attribute and public access. The extra check then
        /// rejects static methods and any parameter list other than none or a single 'target'.
        /// </summary>
        public InstanceMethodAction(MethodInfo linkedMethod)
            : base(GetActionId(null, linkedMethod), linkedMethod, null)
        {
            ValidateLinkedMethodXtra(linkedMethod);
            SetDefaults();
        }
        #endregion

        #region Overrides
        public override void Execute()
        {
            Execute(null);
        }

        public override void Execute(object target)
        {

        }

        public override ActionBase GetSubAction(string subActionId)
        {
            SubAction a;
            // Returns null for an unknown id; the id is looked up as given, with no splitting on
            // ':'.
            if(!m_SubActions.TryGetValue(subActionId, out a))
            {
                return null;
            }
            return a;
        }

        #endregion

        /// <summary>
        /// Throws for null, for an object not of the method's declaring type or a subtype, and,
        /// through Dictionary.Add, for an id already present. The new sub action copies the
        /// master's text, tooltip, shortcut, icons and super tooltip once, so changes made to the
        /// master later do not reach it.
        /// </summary>
        public void AddSubAction(IInstanceId linkedObject)
        {
            if (linkedObject == null)
            {
                throw new ArgumentNullException("linkedObject");
            }
            if(!LinkedMethod.DeclaringType.IsInstanceOfType(linkedObject))
            {
                throw new ArgumentException(string.Format("The specified object '{0}' doesn't match the type of the action method {1}", linkedObject, LinkedMethod));
            }
            m_SubActions.Add(linkedObject.GetId(), new SubAction(this, linkedObject));
        }

        /// <summary>
        /// Looks up by the current GetId(), so an object whose id changed after it was added is not
        /// found and false is returned.
        /// </summary>
        public bool RemoveSubAction(IInstanceId linkedObject)
        {
            if (linkedObject == null)
            {
                throw new ArgumentNullException("linkedObject");
            }
            return m_SubActions.Remove(linkedObject.GetId());
        }

        public int SubActionCount
        {
            get
            {
                return m_SubActions.Count;
            }
        }

        private void ValidateLinkedMethodXtra(MethodInfo linkedMethod)
        {
            if(linkedMethod.IsStatic)
            {
                throw new ArgumentException(string.Format("Method {0} is static (not an instance method)", linkedMethod));
            }
            if(null == linkedMethod.DeclaringType)
            {
                throw new ArgumentException(string.Format("Method {0} has no declaring type", linkedMethod));
            }
            ParameterInfo[] lmParameters = linkedMethod.GetParameters();
            if (lmParameters.Length > 0)
            {
                // Example: Refresh() and Refresh(object target) pass; Refresh(int n) and
                // Refresh(object target, int n) throw. The name check is case-sensitive.
                if (lmParameters.Length != 1 || !lmParameters.First().Name.Equals(TARGET_PARAM_NAME))
                {
                    throw new ArgumentException(string.Format("Method {0} contains illegal parameters ({1})", linkedMethod, string.Join<ParameterInfo>(", ", lmParameters)));
                }
            }
        }

        private sealed class SubAction : ActionBase
        {
            private readonly InstanceMethodAction m_MasterAction;
            private readonly object m_LinkedObject;
            public SubAction(InstanceMethodAction masterAction, IInstanceId linkedObject)
                : base(linkedObject != null ? linkedObject.GetId() : null, null, null, masterAction?.FullId)
            {
                if (masterAction == null)
                {
                    throw new ArgumentNullException("masterAction");
                }
                if (linkedObject == null)
                {
                    throw new ArgumentNullException("linkedObject");
                }
                m_MasterAction = masterAction;
                m_LinkedObject = linkedObject;
                Text = masterAction.Text;
                ToolTip = masterAction.ToolTip;
                Shortcut = masterAction.Shortcut;
                Icons = masterAction.Icons;
                SuperToolTip = masterAction.SuperToolTip;
            }

            public override void Execute()
            {
                Execute(null);
            }

            public override void Execute(object target)
            {
                // No parameter dictionary is passed. Validation leaves at most the single 'target'
                // parameter, which gets the target when it is not null and null otherwise.
                object[] lmParameters = InitTargetParameters(m_MasterAction.LinkedMethod, target);
                try
                {
                    m_Log.Debug(string.Format("Calling linked instance method {0}:{1}", this.m_LinkedObject, m_MasterAction.LinkedMethod));
                    m_MasterAction.LinkedMethod.Invoke(m_LinkedObject, lmParameters);
                }
                catch (Exception e)
                {
                    // The exception is rethrown with plain throw, which keeps its stack trace;
                    // reflection wraps the method's own exception in TargetInvocationException.
                    m_Log.Error(string.Format("Exception calling linked instance method {0}:{1}", this.m_LinkedObject, m_MasterAction.LinkedMethod), e);
                    throw;
                }
            }

            /// <summary>
            /// The base check runs first, and a false result returns without calling the method;
            /// with no allowed-to-run method the base result stands. Otherwise the method is
            /// invoked on the linked object, and its result is cast to bool, which
            /// ValidateAllowedToRunMethod requires.
            /// </summary>
            public override bool IsAllowedToRun(object target)
            {
                bool isAllowed = base.IsAllowedToRun(target);
                if (!isAllowed || null == m_MasterAction.AllowedToRunMethod)
                {
                    return isAllowed;
                }
                object[] atrParameters = SetupParameters(m_MasterAction.AllowedToRunMethod, target);
                isAllowed = (bool)m_MasterAction.AllowedToRunMethod.Invoke(m_LinkedObject, atrParameters);
                return isAllowed;
            }

            private object[] SetupParameters(MethodInfo method, object target)
            {
                object[] methodParameters = null;
                ParameterInfo[] methodParameterList = method.GetParameters();
                if (methodParameterList.Length > 0)
                {
                    methodParameters = new object[methodParameterList.Length];
                    for (int i = 0; i < methodParameterList.Length; i++)
                    {
                        if (null != target && methodParameterList[i].Name.Equals("target"))
                        {
                            methodParameters[i] = target;
                        }
                        else
                        {
                            methodParameters[i] = null;
                        }
                    }
                }
                return methodParameters;
            }

            private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }
    }
}
