/*
 * Wraps a UiToolbar in an action whose Execute toggles the toolbar's visibility, and keeps the
 * action's Text and Checked state in step with the toolbar. Assigning Toolbar copies its text and
 * visibility and subscribes to its Changed event, so later toolbar changes flow back through
 * Toolbar_Changed.
 */
using System;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
	public class ActivateToolbarAction : ActionBase
	{
		private UiToolbar m_Toolbar;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parentActionId"></param>
        public ActivateToolbarAction(string id, string parentActionId)
            : base(id, String.Empty, String.Empty, parentActionId)
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id"></param>
		/// <param name="toolbar"></param>
		/// <param name="parentActionId"></param>
		public ActivateToolbarAction(string id, UiToolbar toolbar, string parentActionId)
			: base(id, String.Empty, String.Empty, parentActionId)
		{
			// Goes through the protected setter so the initial text, checked state and change
			// subscription are set up at construction.
			Toolbar = toolbar;
		}

		/// <summary>
		/// Override base method.
		/// </summary>
		public override void Execute()
		{
			// Flips the toolbar's visibility; Checked follows only when the toolbar then reports a
			// Visible change to Toolbar_Changed.
			m_Toolbar.Visible = !m_Toolbar.Visible;
		}

		public UiToolbar Toolbar
		{
			get
			{
				return m_Toolbar;
			}
			protected set
			{
				// Assigning the same toolbar again does nothing, so the handler is never
				// subscribed twice.
				if (value != m_Toolbar)
				{
					if (m_Toolbar != null)
					{
						m_Toolbar.Changed -= Toolbar_Changed;
					}
					if (value != null)
					{
                        // Batches the Text and Checked updates into one update of this action.
                        this.BeginUpdate();
						Text = value.Text;
						Checked = value.Visible;
						value.Changed += Toolbar_Changed;
                        this.EndUpdate();
					}
					m_Toolbar = value;
				}
			}
		}
		private void Toolbar_Changed(object sender, ActionChangedEventArgs e)
		{
            this.BeginUpdate();
			// Copies only the parts flagged in ChangeType; a change carrying both Text and Visible
			// copies both.
			if ((e.ChangeType & ActionChangeType.Text) != ActionChangeType.None)
			{
				Text = m_Toolbar.Text;
			}
			if ((e.ChangeType & ActionChangeType.Visible) != ActionChangeType.None)
			{
				Checked = m_Toolbar.Visible;
			}
            this.EndUpdate();
		}
	}
}
