using System;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.Tools
{
	/// <summary>
	/// The only tool base class.
	/// </summary>
	public abstract class ToolBase : IStatusMessage
	{
		private readonly ToolOptions m_Options;
		private ToolManager m_Manager;
		private readonly bool m_IsSubTool;

		protected ToolBase(bool isSubTool) : this(isSubTool, null)
		{
		}

		/// <summary>
		/// The options' Changed event is subscribed to once, here, and never unsubscribed, so the
		/// options object holds a reference to this tool for as long as it lives.
		/// </summary>
		protected ToolBase(bool isSubTool, ToolOptions options)
		{
			m_IsSubTool = isSubTool;
			m_Options   = options;
			if (m_Options != null)
			{
				m_Options.Changed += Options_Changed;
			}
		}

		public ToolOptions Options
		{
			get { return m_Options; }
		}

		/// <summary>
		/// The identity of the tool that never changes when language changes.
		/// </summary>
		public virtual string ToolID
		{
			get
			{
				// Sub-tools are identified by their short type name and top-level tools by the
				// namespace-qualified name, so two sub-tools of the same class name under
				// different parents share an ID.
				if (m_IsSubTool)
				{
					return GetType().Name;
				}
				else
				{
					return GetType().FullName;
				}
			}
		}

		public bool IsSubTool
		{
			get { return m_IsSubTool; }
		}

		public bool IsActive { get; private set; }

		public virtual bool IsAsyncEnabled => false;

		/// <summary>
		/// A tool with no activation args, which is the state after it is popped from the manager's
		/// stack, reports Inactive.
		/// </summary>
		public ToolMode Mode => CurrentActivationArgs?.ToolMode ?? ToolMode.Inactive;

        /// <summary>
        /// Text that be used as a caption for the current modus of the tool.
        /// </summary>
        public virtual string ModusText => GetType().Name;

        /// <summary>
		/// Arguments used when the tool was activated.
		/// </summary>
		public ToolActivationArgs CurrentActivationArgs { get; internal set; }

		/// <remarks>Same as setting SpecialModes = ToolActivationArgs.SpecialModes.ReadOnly</remarks>
		public bool ReadOnly
		{
			get
			{
				var activationArgs = CurrentActivationArgs;
				return activationArgs != null && activationArgs.SpecialModes.HasFlag(SpecialModes.ReadOnly);
			}
			// Changes the flags on the shared activation-args object in place, so whoever holds
			// those args sees the change too.
			protected set
			{
				var activationArgs = CurrentActivationArgs;
				if (activationArgs == null)
				{
					// The args only exist while the tool is on the manager's stack, so this setter
					// can only be used while the tool is active.
					throw new InvalidOperationException("Can not set ReadOnly on a tool without activation args.");
				}

				if (value)
				{
					activationArgs.SpecialModes |= SpecialModes.ReadOnly;
				}
				else
				{
					activationArgs.SpecialModes &= ~SpecialModes.ReadOnly;
				}
			}
		}

		public virtual bool CanActivate(ToolActivationArgs args)
		{
			return true;
		}

		/// <summary>
		/// Creates a new ToolActivationArgs-instance bound to this tool-instance.
		/// </summary>
		/// <returns>The ToolActivationArgs-instance.</returns>
		public ToolActivationArgs CreateActivationArgs()
		{
			return CreateActivationArgs(null);
		}

		/// <summary>
		/// Creates a new ToolActivationArgs-instance bound to this tool-instance.
		/// </summary>
		/// <param name="target">The target object that will be used when the tool is executed,
		/// e.g. a DataObject, a DataObject, etc.</param>
		/// <returns>The ToolActivationArgs instance.</returns>
		public virtual ToolActivationArgs CreateActivationArgs(object target)
		{
			// The default is Create mode; callers that need Edit, such as the manager's prepare
			// step, overwrite ToolMode afterwards.
			return new ToolActivationArgs(target, ToolMode.Create);
		}

		/// <summary>
		/// The event that will be invoked when the IsActive property changes value.
		/// </summary>
		public event EventHandler IsActiveChanged;

		public string GetMessage()
		{
			return string.Empty;
		}

		/// <summary>
		/// Called after the tool has been assigned to a tool manager.
		/// </summary>
		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected internal ToolManager Manager
		{
			get { return m_Manager; }
			set { m_Manager = value; }
		}

		/// <summary>
		/// Called when this tool has been entered by the ToolManager
		/// </summary>
		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected virtual void Enter()
		{
			// IsActive is set before the event is raised, so handlers already read the new value.
			IsActive = true;
			OnIsActiveChanged();
		}

		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected virtual void OnBeforeEnter(ToolActivationArgs args, ref bool cancel)
		{
			// To make the method signature slightly less awkward, a ref is used as a return value
			// instead of a bool. This way the client doesn't have to investigate the return value
			// to see if the method is overridden or not.
		}

		/// <summary>
		/// Called when this tool is about to be exited by the ToolManager
		/// </summary>
		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected virtual void Exit()
		{
			IsActive = false;
			OnIsActiveChanged();
		}

		/// <summary>
		/// Lets the ToolManager enter, exit and ask a tool, whose Enter, OnBeforeEnter and Exit are protected.
		/// </summary>
		internal void InvokeEnter() => Enter();

		internal void InvokeOnBeforeEnter(ToolActivationArgs args, ref bool cancel) => OnBeforeEnter(args, ref cancel);

		internal void InvokeExit() => Exit();

		/// <summary>
		/// Inform the tool that it's parent tool is activating.
		/// </summary>
		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected internal virtual void ParentToolActivating()
		{
			// override this for specific handling.
		}

		/// <summary>
		/// Inform the tool that it's parent tool is deactivating.
		/// </summary>
		/// <remarks>
		/// For internal use within ToolManager only.
		/// </remarks>
		protected internal virtual void ParentToolDeactivating()
		{
			// override this for specific handling.
		}

		/// <summary>
		/// Notifies all subscribers to the IsActiveChanged event that the value has changed.
		/// </summary>
		private void OnIsActiveChanged()
		{
			IsActiveChanged?.Invoke(this, new EventArgs());
		}

		protected virtual void Options_Changed(object sender, EventArgs e)
		{

		}
	}
}
