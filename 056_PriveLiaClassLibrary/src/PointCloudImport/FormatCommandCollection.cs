/*
 * Keeps an ordered list of commands and keeps each member wired to the list. Inserting, replacing
 * or removing a command subscribes or unsubscribes its Changed event. When the list belongs to a
 * script, the same steps also set or clear the command's Script. Any membership change, and any
 * Changed raised by a member, is passed on as this collection's own Changed event.
 */
using System;
using System.Collections.ObjectModel;

namespace PriveLiaClassLibrary.PointCloudImport
{
	public class FormatCommandCollection
		: Collection<FormatCommandBase>
	{
		private readonly FormatScript m_Script;

		public FormatCommandCollection()
			: this(null)
		{
		}

		internal FormatCommandCollection(FormatScript script)
		{
			m_Script = script;
		}

		internal FormatScript Script
		{
			get { return m_Script; }
		}

		/// <summary>
		/// The move is done by removing and then inserting, so the item passes through RemoveItem
		/// and InsertItem and Changed fires twice. For example, moving C in [A,B,C] finds index 2;
		/// removing gives [A,B] and inserting at 1 gives [A,C,B]. The first item is put back at 0.
		/// </summary>
		internal void MoveCommandUp(FormatCommandBase command)
		{
			if (null == command)
			{
				return;
			}

			if (Contains(command))
			{
				var index = IndexOf(command);
				Remove(command);

				if (index > 0)
					index--;

				Insert(index, command);				
			}
		}

		/// <summary>
		/// The last item is left in place and no event fires. Moving A in [A,B,C] removes it from 0
		/// and inserts it at 1, giving [B,A,C].
		/// </summary>
		internal void MoveCommandDown(FormatCommandBase command)
		{
			if (null == command)
				return;

			if(Contains(command))
			{
				var index = IndexOf(command);
				if(index < Count-1)
				{
					Remove(command);
					index++;
					Insert(index, command);
				}
			}
		}

		#region Collection Overrides

		protected override void ClearItems()
		{
			foreach (FormatCommandBase command in this.Items)
			{
				command.Changed -= CommandChanged;
				if (null != m_Script)
				{
					command.Script = null;
				}
			}

			base.ClearItems();
			NotifyChanged();
		}

		protected override void InsertItem(int index, FormatCommandBase item)
		{
			item.Changed += CommandChanged;
			// If the command already belongs to a different script, the Script setter throws here,
			// before base.InsertItem, so the item is not stored.
			if (m_Script != null)
			{
				item.Script = m_Script;
			}
			base.InsertItem(index, item);
			NotifyChanged();
		}

		protected override void RemoveItem(int index)
		{
			FormatCommandBase item = this[index];
			if (null != m_Script)
			{
				// clean up a script reference
				item.Script = null;
			}
			item.Changed -= CommandChanged;

			base.RemoveItem(index);
			NotifyChanged();
		}

		protected override void SetItem(int index, FormatCommandBase item)
		{
			FormatCommandBase other = this[index];
			if (null != m_Script)
			{
				other.Script = null;
				item.Script = m_Script;
			}
			other.Changed -= CommandChanged;
			item.Changed += CommandChanged;

			base.SetItem(index, item);
			NotifyChanged();
		}
		#endregion

		#region Collection Notifications

		public event EventHandler Changed;

		private void NotifyChanged()
		{
			if (null != Changed)
			{
				Changed(this, new EventArgs());
			}
		}
		#endregion

		#region Event Handlers

		private void CommandChanged(Object sender, EventArgs e)
		{
			NotifyChanged();
		}
		#endregion
	}
}
