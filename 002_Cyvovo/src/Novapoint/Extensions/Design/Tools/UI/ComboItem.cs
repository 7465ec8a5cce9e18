using System;
using System.Drawing;
using static Cyvovo.Core.UI.UiRibbonSearchableCombo;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Utils;
using Cyvovo.Beldalio.Core;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
	/// <summary>
	/// Wraps a task definition as an entry in a searchable combo, giving its name, icon, group,
	/// tooltip and filter match.
	/// </summary>
	public class ComboItem : IComboItem
	{
		public ComboItem(QuadriTaskDefinition taskItem, ComboItemGroup group)
		{
			if (taskItem == null) throw new ArgumentNullException(nameof(taskItem));

			TaskItem = taskItem;
			Group = group;
			Icon = TaskIconUtils.GetIcon(taskItem);
		}

		/// <summary>
		/// Derives the group from the task type found by the task's type tag, with sort index 0; if
		/// no type is found, Group stays null and ToolTip returns an empty string.
		/// </summary>
		public ComboItem(QuadriTaskDefinition taskItem)
		{
			if (taskItem == null) throw new ArgumentNullException(nameof(taskItem));

			TaskItem = taskItem;
			TaskTypeDefinition quadriTaskDefinition = GenericTaskSerializer.FindTaskTypeDefinition(taskItem.TaskTypeTag);
			if (quadriTaskDefinition != null)
			{
				Group = new ComboItemGroup(quadriTaskDefinition.Name, 0);
			}

			Icon = TaskIconUtils.GetIcon(taskItem, quadriTaskDefinition);
		}

		public Image Icon { get; }

		public string Text => TaskItem.Name;

		public string ToolTip
		{
			get
			{
				if (Group != null && TaskItem != null)
				{
					return Group.GroupText + "/" + TaskItem.Name;
				}

				return "";
			}
		}

		public ComboItemGroup Group { get; }

		/// <summary>
		/// The combo identifies the item by its task type ID, not by its name.
		/// </summary>
		public object Tag => TaskItem.TaskTypeID;

		/// <summary>
		/// A blank or whitespace-only filter matches everything; otherwise it is a case-insensitive
		/// substring test, first on Text and then on the group text, so "road" matches a task named
		/// "Main Road".
		/// </summary>
		public bool MatchFilter(string filterText)
		{
			if (string.IsNullOrWhiteSpace(filterText)) return true;

			bool result = (Text ?? string.Empty).IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;

			if (!result && Group != null) result = Group.GroupText.IndexOf(filterText, StringComparison.InvariantCultureIgnoreCase) >= 0;

			return result;
		}

		public override string ToString()
		{
			return $"{Text} ({Tag};{Group})";
		}

		public QuadriTaskDefinition TaskItem { get; }
	}
}
