/*
 * Base for reflection-bound actions. The constructor validates the method marked with ActionMethod
 * and creates one ActionParameter for each of its parameters not named 'target'. It also looks up
 * an optional allowed-to-run method by name on the declaring type. Derived constructors call
 * SetDefaults to take text and tooltip from the attribute. When invoking, InitTargetParameters
 * lines up the target and parameter values with the method's signature.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Base for actions bound by reflection to a method marked with ActionMethod, with an optional
    /// bool method that decides whether it may run. The method's parameters other than the target
    /// are the action's parameters, which the configuration sets (Param elements of its Action).
    /// </summary>
    public abstract class MethodActionBase : ActionBase, IParameterizedAction
    {
        /// <summary>
        /// Keyed by method parameter name and filled once in the constructor, so SetParameter with
        /// a name the method does not declare throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, ActionParameter> m_Parameters = new Dictionary<string, ActionParameter>();
        /// <summary>
        /// Compared case-sensitively against parameter names.
        /// </summary>
        public const string TARGET_PARAM_NAME = "target";
        protected MethodInfo LinkedMethod { get; } // this one is used by implementing classes
        protected MethodInfo AllowedToRunMethod { get; }
        protected ActionMethodAttribute ActionMethodAttribute { get; }
        protected MethodActionBase(string id, MethodInfo linkedMethod, string parentActionId)
            : base(id, string.Empty, string.Empty, parentActionId)
        {
            ValidateLinkedMethod(linkedMethod);
            LinkedMethod = linkedMethod;
            // Example: Export(object target, string format) yields one parameter, 'format', of
            // type string; the target is supplied per call instead.
            foreach (ParameterInfo parameter in linkedMethod.GetParameters())
            {
                if (parameter.Name != TARGET_PARAM_NAME)
                {
                    m_Parameters[parameter.Name] = new ActionParameter(parameter.ParameterType);
                }
            }
            // ValidateLinkedMethod has already made sure the attribute is present, so this cast
            // result is not null.
            ActionMethodAttribute = (ActionMethodAttribute)Attribute.GetCustomAttribute(linkedMethod, typeof(ActionMethodAttribute));
            string allowedToRunMethodName = ActionMethodAttribute.AllowedToRunMethodName;
            if (!string.IsNullOrEmpty(allowedToRunMethodName))
            {
                // GetMethod(name) finds only public methods and throws AmbiguousMatchException for
                // overloads. When no method is found, a warning is logged and the action has no
                // allowed-to-run check.
                MethodInfo allowedToRunMethod = linkedMethod.DeclaringType?.GetMethod(allowedToRunMethodName);
                if (null == allowedToRunMethod)
                {
                    m_Log.Warn("Could not find AllowedToRunMethod '" + allowedToRunMethodName + "' for action " + id + ".");
                }
                else
                {
                    ValidateAllowedToRunMethod(allowedToRunMethod);
                    AllowedToRunMethod = allowedToRunMethod;
                }
            }
        }
        /// <summary>
        /// A linked object's runtime type takes precedence over the method's declaring type.
        /// Example: method Save declared on A.Doc with a linked object of subtype A.TextDoc gives
        /// "A.TextDoc.Save"; with no object it gives "A.Doc.Save".
        /// </summary>
        internal static string GetActionId(object linkedObject, MethodInfo linkedMethod)
        {
            if (linkedMethod == null)
            {
                throw new ArgumentNullException("linkedMethod");
            }
            Type methodDeclType = linkedObject?.GetType() ?? linkedMethod.DeclaringType;
            if(null == methodDeclType)
            {
                throw new ArgumentException(string.Format("No declaring type provided by the linked method '{0}'", linkedMethod), "linkedMethod");
            }
            return methodDeclType.FullName + "." + linkedMethod.Name;
        }

        protected void SetDefaults()
        {
            // Falls back to the method name when the attribute has no default text; the tooltip is
            // copied with no fallback.
            Text = !string.IsNullOrEmpty(ActionMethodAttribute.DefaultText) ? ActionMethodAttribute.DefaultText : LinkedMethod.Name;
            ToolTip = ActionMethodAttribute.DefaultToolTipText;
        }

        public IDictionary<string, ActionParameter> Parameters
        {
            get { return m_Parameters; }
        }

        public void SetParameter(string name, string value)
        {
            m_Parameters[name].SetValue(value);
        }

        public void SetParameter(string name, object value)
        {
            m_Parameters[name].SetValue(value);
        }

        /// <summary>
        /// Returns null for a method with no parameters, which Invoke accepts for such a method. A
        /// parameter other than the target gets the value of the action's parameter of its name.
        /// </summary>
        protected static object[] InitTargetParameters(MethodInfo method, object target, IDictionary<string, ActionParameter> parameters = null)
        {
            object[] methodParameters = null;
            ParameterInfo[] methodParameterList = method.GetParameters();
            if (methodParameterList.Length > 0)
            {
                methodParameters = new object[methodParameterList.Length];
                for (int i = 0; i < methodParameterList.Length; i++)
                {
                    // The target fills a parameter named 'target' only when it is not null. A null
                    // target lets that slot fall through to the dictionary lookup, which finds
                    // nothing because the constructor never adds 'target', so the slot stays null.
                    if (null != target && methodParameterList[i].Name.Equals(TARGET_PARAM_NAME))
                    {
                        methodParameters[i] = target;
                    }
                    else
                    {
                        ActionParameter parameter;
                        // Example: for Export(object target, string format) with a dictionary
                        // holding 'format', the call gets [target, format's Value]. Without a
                        // dictionary, as InstanceMethodAction passes it, the non-target slots are
                        // null.
                        methodParameters[i] = parameters != null && parameters.TryGetValue(methodParameterList[i].Name, out parameter) ? parameter.Value : null;
                    }
                }
            }
            return methodParameters;
        }

        private void ValidateLinkedMethod(MethodInfo linkedMethod)
        {
            if (null == linkedMethod)
            {
                throw new ArgumentNullException("linkedMethod");
            }
            if (!linkedMethod.IsDefined(typeof(ActionMethodAttribute), false))
            {
                throw new ArgumentException(string.Format("ActionMethod attribute is not present on method {0}", linkedMethod), "linkedMethod");
            }
            if (!linkedMethod.IsPublic)
            {
                throw new ArgumentException(string.Format("Method {0} is not public", linkedMethod), "linkedMethod");
            }
        }

        private void ValidateAllowedToRunMethod(MethodInfo allowedToRunMethod)
        {
            if (null == allowedToRunMethod)
            {
                throw new ArgumentNullException("allowedToRunMethod");
            }
            if (!allowedToRunMethod.IsPublic)
            {
                throw new ArgumentException(string.Format("Allowed-To-Run-Method {0} is not public", allowedToRunMethod), "allowedToRunMethod");
            }
            // The method must return bool because callers cast its invocation result to bool.
            if (typeof(bool) != allowedToRunMethod.ReturnType)
            {
                throw new ArgumentException("AllowedToRunMethod must return bool");
            }
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
