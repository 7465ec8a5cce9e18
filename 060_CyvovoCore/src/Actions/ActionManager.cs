/*
 * Keeps a registry of actions keyed by Id, which ActionCreator fills and queries through Add,
 * Remove and the Find overloads, and passes periodic Update calls and one analytics service on to
 * every registered action. Sub actions are not stored in the registry; Find resolves "parent:sub"
 * ids by asking the parent action. The analytics service sits in a static field, so it is shared
 * by all ActionManager instances, and actions added after AddAnalyticsService receive it on Add.
 * When access becomes set, the user ID is handed to that service.
 */
using AnalyticsReporter.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.Actions
{
	public class ActionManager : IAddAnalytics
	{
		private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static IAnalyticsService m_analyticsService;

		private readonly Dictionary<string, ActionBase> m_Actions = new Dictionary<string, ActionBase>();

		public SeparatorAction Separator { get; } = new SeparatorAction();

		public ActionManager()
		{
			// Registered like any other action, which is why NormalActions has to filter it out by
			// reference.
			Add(Separator);

            // Subscribes only if an access manager exists at construction time; one assigned later
            // is not observed by this instance.
            if(ApplicationBase.AccessManager != null)
			    ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;
		}

		#region Fields
		public ICollection<ActionBase> Actions 
		{
			get { return m_Actions.Values; }
		}

		public IEnumerable<ActionBase> NormalActions
		{
			get { return Actions.Where(a => ! (a == Separator)); }
		}

		#endregion

		#region Methods


		public void Add(ActionBase action)
		{
			if(action == null)
				throw new ArgumentNullException("action");
			if(m_analyticsService != null)
				action.AddAnalyticsService(m_analyticsService);
			var groupAction = action as GroupAction;
			if(groupAction?.SubActions != null)
			{
				foreach(var subAction in groupAction.SubActions)
				{
					subAction.AddAnalyticsService(m_analyticsService);
				}
			}
			// Dictionary.Add throws ArgumentException when the Id is already registered;
			// MakeActionsFromClass in ActionCreator catches that and logs it as a duplicate.
			m_Actions.Add(action.Id, action);
		}

		public bool Remove(string actionId)
		{
			return m_Actions.Remove(actionId);
		}

		public bool Remove(ActionBase action)
		{
			if(action == null) throw new ArgumentNullException("action");
			return m_Actions.Remove(action.Id);
		}

		public ActionBase Find(string actionId)
		{
			if(actionId == null) throw new ArgumentNullException("actionId");

			ActionBase action = null;

			// check if subAction
			int sepIndex = actionId.IndexOf(':');
			// Only the first colon splits the id: "A:B:C" looks up parent "A" and asks it for sub
			// action "B:C"; an unknown parent yields null.
			if(sepIndex >=0)
			{
				var parentActionName = actionId.Substring(0, sepIndex);
				var subActionName = actionId.Substring(sepIndex+1);

				// find main action thru map
				if(m_Actions.TryGetValue(parentActionName, out ActionBase parentAction))
				{
					action = parentAction.GetSubAction(subActionName);
				}
			}
			else
			{
				// normal case
				if(!m_Actions.TryGetValue(actionId, out action))
				{
					action = null;
				}
			}

			return action;
		}

		/// <summary>
		/// Linear scan that matches the tool by reference and returns the first ToolAction found in
		/// dictionary order.
		/// </summary>
		public ActionBase Find(ToolBase toolBase)
		{
			foreach(ActionBase actionBase in this.m_Actions.Values)
			{
                if(actionBase is ToolAction toolAction && toolAction.Tool == toolBase)
					return actionBase;
			}
			return null;
		}


		public ActionBase Find(Type toolType)
		{
			foreach(ActionBase actionBase in this.m_Actions.Values)
			{
				ToolAction actionToolBase = actionBase as ToolAction;
                // Compares exact runtime types, so an action whose tool is a subclass of toolType
                // does not match.
                if (actionToolBase != null && actionToolBase.Tool.GetType() == toolType)
					return actionBase;
			}
			return null;
		}


        public IAnalyticsService GetAnalyticsService()
        {
            return m_analyticsService;
        }

		internal void UpdateEnabledStatus(object sender, EventArgs e)
		{

		}

		public void Update()
		{
			if(m_Actions != null)
			{
				// debug timing
				var actionTimer = new Stopwatch(); // init timer separately to make it available even after breaking the foreach loop
				var allActionsTimer = Stopwatch.StartNew();

                foreach(ActionBase a in m_Actions.Values) 
				{
					// The per-action stopwatch runs only when debug logging is on and warns for
					// any action over 50 ms; the total time is always measured and warned about
					// above 400 ms.
					if(m_Log.IsDebugEnabled)
						actionTimer.Restart();

					a.Update();

					if(m_Log.IsDebugEnabled)
					{
						//debug timing
						actionTimer.Stop();
						if(actionTimer.ElapsedMilliseconds > 50)
							m_Log.WarnFormat("Status check of action {0} took {1} ms!", a.Id, actionTimer.ElapsedMilliseconds);
					}
				}

				// debug timing
				if(allActionsTimer.ElapsedMilliseconds > 400)
					m_Log.WarnFormat("Status check of all actions took {0} ms!", allActionsTimer.ElapsedMilliseconds);
			}
		}

		#endregion

		#region Analytics
        /// <summary>
        /// Stores the service for later Add calls and also pushes it into every action already
        /// registered.
        /// </summary>
        public virtual void AddAnalyticsService(IAnalyticsService service)
        {
	        m_analyticsService = service;
	        foreach(ActionBase actionBase in m_Actions.Values)
	        {
		        actionBase.AddAnalyticsService(service);
	        }
		}
		#endregion
		private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
	        // Only a set access status with a non-null user ID triggers identification; nothing
	        // happens when no analytics service was given.
	        if(e.AccessResult.Status == AccessStatus.IsSet)
	        {
		        if(e.AccessResult?.User?.ID != null)
		        {
			        var service = GetAnalyticsService();
			        service?.IdentifyUser(e.AccessResult.User.ID);
		        }
	        }
        }
    }
}
