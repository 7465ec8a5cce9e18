using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The ribbon options of a tool: a ribbon chunk item (<see cref="RibbonChunkItem"/>) that is
    /// shown while its tool is active and shows and edits the tool's options. The ribbon
    /// configuration names the class and the tool's action; <see cref="UiRibbonToolManager"/>
    /// shows and hides it as the tool is activated and deactivated.
    /// </summary>
    public abstract class RibbonToolOptionsControl
    {
        private ToolOptions m_Options;

        /// <summary>
        /// The ribbon item the control shows its options in (usually a chunk).
        /// </summary>
        public UiRibbonChunkItem RibbonChunkItem { get; protected set; }

        /// <summary>
        /// The action of the tool the control belongs to.
        /// </summary>
        public ToolAction ToolAction { get; private set; }

        /// <summary>
        /// The tool the control belongs to.
        /// </summary>
        public ToolBase Tool
        {
            get { return ToolAction?.Tool; }
        }

        /// <summary>
        /// The type of the options the control shows (a tool's options derive from <see cref="ToolOptions"/>).
        /// </summary>
        public virtual Type ToolOptionsType
        {
            get { return typeof(ToolOptions); }
        }

        /// <summary>
        /// The options of the tool while it is active; null while it is not.
        /// </summary>
        public ToolOptions Options
        {
            get { return m_Options; }
            protected set { m_Options = value; }
        }

        /// <summary>
        /// Whether the control is shown (its tool is active).
        /// </summary>
        public bool IsShown { get; private set; }

        /// <summary>
        /// Called once when the control is bound to the action of its tool.
        /// </summary>
        protected virtual void InitToolAction(ToolAction toolAction)
        {
            ToolAction = toolAction;
        }

        /// <summary>
        /// Called when the tool's options have been given to the control, before it is shown.
        /// </summary>
        protected virtual void OnOptionsSet(ToolOptions options)
        {
        }

        /// <summary>
        /// Called when the tool's options are taken from the control, after it is hidden (they are still its options
        /// while this runs).
        /// </summary>
        protected virtual void OnOptionsRemoved(ToolOptions options)
        {
        }

        /// <summary>
        /// Called when the options changed (and once when they are set), to show their values.
        /// </summary>
        protected virtual void Options_Changed(object sender, EventArgs e)
        {
        }

        public virtual void OnToolActivated()
        {
        }

        public virtual void OnToolDeactivated()
        {
        }

        /// <summary>
        /// Sets the control back to its first state.
        /// </summary>
        public virtual void Reset()
        {
        }

        internal void Bind(ToolAction toolAction)
        {
            InitToolAction(toolAction);
            if (RibbonChunkItem != null)
            {
                RibbonChunkItem.Visible = false;
            }
        }

        /// <summary>
        /// Shows the control with the options of its tool, which has just been activated.
        /// </summary>
        internal void Show()
        {
            if (IsShown)
            {
                return;
            }
            IsShown = true;
            m_Options = ToolAction?.Tool?.Options;
            if (m_Options != null)
            {
                OnOptionsSet(m_Options);
                m_Options.Changed += Options_Changed;
                Options_Changed(m_Options, EventArgs.Empty);
            }
            if (RibbonChunkItem != null)
            {
                RibbonChunkItem.Visible = true;
            }
            OnToolActivated();
        }

        /// <summary>
        /// Hides the control; its tool has been deactivated.
        /// </summary>
        internal void Hide()
        {
            if (!IsShown)
            {
                return;
            }
            IsShown = false;
            OnToolDeactivated();
            if (RibbonChunkItem != null)
            {
                RibbonChunkItem.Visible = false;
            }
            ToolOptions options = m_Options;
            if (options != null)
            {
                options.Changed -= Options_Changed;
                OnOptionsRemoved(options);
                m_Options = null;
            }
        }
    }
}
