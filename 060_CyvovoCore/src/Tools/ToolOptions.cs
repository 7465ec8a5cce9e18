/*
 * Base for tool settings that batches change notifications: between BeginUpdate and the matching
 * EndUpdate, NotifyChange only marks a pending change, and the final EndUpdate raises a single
 * Changed event.
 */
using System;

namespace Cyvovo.Core.Tools
{
	public abstract class ToolOptions
	{
		private int m_UpdateCount;
		private bool m_HasChanged;

		protected ToolOptions() : this(false) { }

		protected ToolOptions(bool skipReset)
		{
			if (!skipReset)
			{
				Reset();
			}
		}

		public void BeginUpdate()
		{
			m_UpdateCount++;
		}

		public void EndUpdate()
		{
			// An unmatched EndUpdate is ignored, so the counter never goes negative.
			if (m_UpdateCount > 0)
			{
				--m_UpdateCount;

				if (m_UpdateCount == 0 && m_HasChanged)
				{
					NotifyChange();
					m_HasChanged = false;
				}
			}
		}

		public abstract void Reset();

		public event EventHandler Changed;

		protected virtual void OnChanged(EventArgs e)
		{
			Changed?.Invoke(this, e);
		}

		protected void NotifyChange()
		{
			if (m_UpdateCount > 0)
			{
				m_HasChanged = true;
			}
			else
			{
				OnChanged(EventArgs.Empty);
			}
		}
	}
}
