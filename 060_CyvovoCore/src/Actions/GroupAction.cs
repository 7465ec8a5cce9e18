/*
 * Base for actions that only hold sub actions: executing the group does nothing, while Update,
 * lookup and change notification work over an observable list that derived classes fill through
 * SubActionList. Any change to that list raises a SubActions change notification. Readers get a
 * read-only wrapper over the same list, optionally sorted by Text each time it is requested.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvovo.Core.Collections;

namespace Cyvovo.Core.Actions
{
	public abstract class GroupAction : ActionBase
	{
		private ReadOnlyCollection<ActionBase> m_SubActions;
		private bool m_Sort;

		private SortableObservableCollection<ActionBase> m_SubActionList = new SortableObservableCollection<ActionBase>();

		public GroupAction(string id) : base(id)
		{
			m_SubActionList.Changed += SubActionListChanged;
		}

		public ReadOnlyCollection<ActionBase> SubActions
		{
			get
			{
				// First let derived classes prepare if needed. Only called when SubActions are requested.
				this.SubActionsRequested();

				// Then return sub actions from this class
				if(m_SubActions == null)
				{
					m_SubActions = new ReadOnlyCollection<ActionBase>(m_SubActionList);
				}
				// Sorting rearranges the underlying list in place on every read, so a wrapper
				// handed out earlier sees the new order too.
				if(m_Sort) 
				{
					m_SubActionList.Sort(new ActionBaseComparer());
				}
				return m_SubActions;
			}
		}


		#region Protected Methods

		protected IList<ActionBase> SubActionList
		{
			get { return m_SubActionList; }
		}

		protected bool Sort
		{
			get { return m_Sort; }
			set { m_Sort = value; }
		}

        #endregion

        #region Overrides

		public sealed override void Execute() {}

		public override ActionBase GetSubAction(string subActionId)
		{
			foreach(var subAction in m_SubActionList)
			{
				// Case-insensitive ordinal match on Id; subActionId must not be null.
				if(subActionId.Equals(subAction.Id, StringComparison.OrdinalIgnoreCase))
					return subAction;
			}
			return null;
		}

		public override void Update()
		{
			base.Update();
			foreach(var subAction in this.m_SubActionList)
			{
				subAction.Update();
			}
		}

		/// <summary>
		/// This may be overriden by derived classes to prepare e.g. for creation of new SubActions.
		/// </summary>
        protected virtual void SubActionsRequested() {  }

        #endregion


        private void SubActionListChanged(object sender, ObservableCollectionEventArgs<ActionBase> e)
        {
            NotifyChange(ActionChangeType.SubActions);
        }

		class ActionBaseComparer : IComparer<ActionBase>
		{
			/// <summary>
			/// Null sorts before any action; two non-null actions compare by Text using
			/// string.CompareTo.
			/// </summary>
			public int Compare(ActionBase x, ActionBase y)
			{
				int result = 0;
				if(x != y)
				{
					if(x != null)
					{
						if(y != null)
							result = x.Text.CompareTo(y.Text);
						else
							result = +1;
					}
					else
					{
						if(y != null)
							result = -1;
					}
				}
				return result;
			}
		}
    }
}
