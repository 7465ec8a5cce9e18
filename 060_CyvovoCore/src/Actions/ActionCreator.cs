using System;
using System.Reflection;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.Actions
{
	/// <summary>
	/// Utility class to create actions automatically
	/// </summary>
	public class ActionCreator
	{
		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private readonly ActionManager m_ActionManager;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="actionManager">Where to put actions</param>
		/// <exception cref="ArgumentNullException">Argument <paramref name="actionManager"/> is null.</exception>
		public ActionCreator(ActionManager actionManager)
		{
			if(actionManager == null)
				throw new ArgumentNullException("actionManager");
			m_ActionManager = actionManager;
		}

		#region Creation of actions from objects and classes

		/// <summary>
		/// Read ActionMethodAttributes for given object and create or add corresponding actions
		/// </summary>
		/// <param name="objectWithActionMethods">Object to get actions from</param>
		/// <returns>Number of added or created actions</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="objectWithActionMethods"/> is null.</exception>
		public int MakeActionsFromObject(object objectWithActionMethods)
		{
			if(objectWithActionMethods == null)
				throw new ArgumentNullException("objectWithActionMethods");

			int numActionsCreated = 0;

			var objectType = objectWithActionMethods.GetType();
			IInstanceId instanceId = objectWithActionMethods as IInstanceId;

			const BindingFlags actionCreationBindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

			// Methods are scanned across instance, static and public members, and inherited
			// ActionMethodAttribute markers count too, so a base class's marked methods produce
			// actions on every subclass.
			foreach(var m in objectType.GetMethods(actionCreationBindings)) 
			{
				if(m.IsDefined(typeof(ActionMethodAttribute), true)) 
				{
					// The id comes from the object and method, so calling this twice for the same
					// object finds the existing action and adds nothing new.
					ActionBase actionBase = m_ActionManager.Find(MethodActionBase.GetActionId(objectWithActionMethods, m));

					if(actionBase == null) 
					{	// then create new action and register it with actionManager
						MethodActionBase mAction;

						// Static methods get no target object, so one Action serves every caller
						// of that method.
						if(m.IsStatic)
						{
							mAction = new Action(null, m);
						}
						else if(instanceId == null)
						{
							mAction = new Action(objectWithActionMethods, m);
						}
						else
						{
							// create instanceMethodAction
							mAction = new InstanceMethodAction(m);
							// Setting actionBase makes the check below attach the first sub action
							// to the action just created, not only to one already registered.
							actionBase = mAction; // so that we can detect this below..
							m_Log.Warn("Main InstanceMethodAction not registered for action method "+MethodActionBase.GetActionId(objectWithActionMethods, m));
						}
						m_ActionManager.Add(mAction);
						numActionsCreated++;
					}

					// For objects implementing IInstanceId, each instance becomes a sub action of
					// a single shared InstanceMethodAction; an object without IInstanceId never
					// adds a sub action here.
					var instanceMethodAction = actionBase as InstanceMethodAction;
					if(instanceMethodAction != null && instanceId != null)
					{
						instanceMethodAction.AddSubAction(instanceId);
						m_Log.InfoFormat("Adding subAction {0} to {1} ", actionBase.FullId, instanceId.GetType().FullName);
						// The count covers created actions plus added sub actions, so one new
						// IInstanceId object can add 2 for a single method.
						numActionsCreated++;
					}
				}
			}
			return numActionsCreated;
		}

        /// <summary>
        /// Check ActionMethodAttributes for given object and remove corresponding actions
        /// </summary>
        /// <param name="objectWithActionMethods">Object to get actions from</param>
        /// <returns>Number of handled actions</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="objectWithActionMethods"/> is null.</exception>
        public int RemovedActionsFromObject(object objectWithActionMethods)
        {
            if(objectWithActionMethods == null)
                throw new ArgumentNullException("objectWithActionMethods");

            int numActionsRemoved = 0;

            var objectType = objectWithActionMethods.GetType();
            IInstanceId instanceId = objectWithActionMethods as IInstanceId;

            const BindingFlags actionCreationBindings = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

            foreach(var m in objectType.GetMethods(actionCreationBindings)) 
            {
                if(m.IsDefined(typeof(ActionMethodAttribute), true)) 
                {
                    var actionId = MethodActionBase.GetActionId(objectWithActionMethods, m);
                    ActionBase actionBase = m_ActionManager.Find(actionId);
                    // A plain Action is removed from the registry completely, while an
                    // InstanceMethodAction stays registered and loses only this object's sub
                    // action.
                    if((actionBase as Action) != null)
                    {
                        if(m_ActionManager.Remove(actionId))
                        {
                            numActionsRemoved++;
                        }
                    } 
                    else if((actionBase as InstanceMethodAction) != null)
                    {
                        // An object without IInstanceId cannot remove anything from an
                        // InstanceMethodAction, so such methods are skipped.
                        if(instanceId != null && ((InstanceMethodAction)actionBase).RemoveSubAction(instanceId))
                        {
                            numActionsRemoved++;
                        }
                    }
                }
            }
            return numActionsRemoved;
        }

        /// <summary>
		/// Create ActionObject from class (method members must be static)
		/// </summary>
		/// <param name="classWithActionMethods">Class to get actions from</param>
		/// <returns>Number of added actions</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="classWithActionMethods"/> is null.</exception>
		/// <exception cref="ArgumentException">Argument <paramref name="classWithActionMethods"/> is not a class.</exception>
		public int MakeActionsFromClass(Type classWithActionMethods)
		{
			int numActionsCreated = 0;
			if(null == classWithActionMethods) { throw new ArgumentNullException("classWithActionMethods"); }
			if(!classWithActionMethods.IsClass) { throw new ArgumentException("Not a class", "classWithActionMethods"); }

			// check for explicit action class:
			// if Type is subclass of ActionBase we get an instance of this and add it,
			// NOT trying to find any ActionMethods in the class
			if(classWithActionMethods.IsSubclassOf(typeof(ActionBase))) 
			{
				// we have to create an instance of the action class type
				var createdAction = (ActionBase)classWithActionMethods.InvokeMember(null,
					BindingFlags.CreateInstance, null, null, null);
				// A duplicate id throws ArgumentException here, and unlike the method loop below
				// it is not caught.
				m_ActionManager.Add(createdAction);
				numActionsCreated++;
			}

			// enumerate Methods and create Actions accordingly
			BindingFlags actionCreationBindings = BindingFlags.Static | BindingFlags.Public;

			// find also instance methods if class is of type IInstanceId
			if(typeof(IInstanceId).IsAssignableFrom(classWithActionMethods))
			{
				actionCreationBindings |= BindingFlags.Instance;
			}


			foreach(MethodInfo m in classWithActionMethods.GetMethods(actionCreationBindings)) 
			{
				// Unlike MakeActionsFromObject, inherited attributes are not looked at here.
				if(m.IsDefined(typeof(ActionMethodAttribute), false)) 
				{
					ActionBase mAction;
					if(!m.IsStatic)
					{
						// for this we need the IInstanceId... see above
						mAction = new InstanceMethodAction(m);
					}
					else 
					{
						mAction = new Action(null, m);
					}
					var actionBase = mAction;

					try
					{
						m_ActionManager.Add(actionBase);
						numActionsCreated++;
					}
					catch(ArgumentException e) 
					{
						// so far this exception should only occur if the same action is given in a ConfigSection more than once.
						m_Log.Error("Action '"+actionBase.Id+"' already added. Maybe duplicates in ActionClasses section in config?", e);
					}
				}
			}
			return numActionsCreated;
		}

		/// <summary>
		/// Makes and register an action to handle a tool
		/// </summary>
		/// <param name="tool">The tool to handle</param>
		/// <returns>The created action</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="tool"/> is null.</exception>
		public ToolAction MakeActionForTool(Tools.ToolBase tool)
		{
			if(tool == null) throw new ArgumentNullException("tool");
			var a = new ToolAction(tool);
			// Registering a second action with the same id throws ArgumentException from
			// ActionManager.Add.
			m_ActionManager.Add(a);
			return a;
		}

		/// <summary>
		/// Makes and register an action to handle a sub tool
		/// </summary>
		/// <param name="parentTool">Parent tool description</param>
		/// <param name="subTool">Sub tool command</param>
		/// <returns>New action handling</returns>
		/// <exception cref="ArgumentNullException">Argument <paramref name="parentTool"/> is null.<br/>
		/// Argument <paramref name="subTool"/> is null.</exception>
		public ToolAction MakeActionForSubTool(Tools.ComprehensiveTool parentTool, Tools.ToolBase subTool)
		{
			if(parentTool == null) throw new ArgumentNullException("parentTool");
			if(subTool == null) throw new ArgumentNullException("subTool");
			// The parent tool's action must already be registered; otherwise the sub tool gets no
			// action and null is returned.
			var parentAction = m_ActionManager.Find(parentTool) as ToolAction;
			if(parentAction == null)
			{
				m_Log.WarnFormat("Unable to create action for subTool {0}, as parent action for tool {1}is not found ",subTool.ToolID, parentTool.ToolID);
				return null;
			}
			// The sub action is only held by its parent and not added to the registry, so it is
			// found through a "parent:sub" id.
			var subAction = new ToolAction(subTool,parentTool.ToolID);
			parentAction.AddSubAction(subAction);
			return subAction;
		}

		#endregion
		
	}
}
