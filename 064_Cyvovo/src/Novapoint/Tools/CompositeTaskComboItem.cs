/*
 * Wraps a task definition as an entry in a searchable ribbon combo. The entry's text and tooltip
 * are the definition's name and description, and its tag is the task type ID. It has no icon. It
 * matches a filter on its own text first and on its group's text second.
 */
using static Cyvovo.Core.UI.UiRibbonSearchableCombo;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    public class CompositeTaskComboItem : IComboItem
    {
        private readonly QuadriTaskDefinition m_TaskDefinition;
        private readonly ComboItemGroup m_Group;
        private readonly int m_TaskID;

        /// <summary>
        /// The definition is required because Text, ToolTip and Tag all read from it. The group may
        /// be null, in which case Group returns null and group text is never searched.
        /// </summary>
        public CompositeTaskComboItem(QuadriTaskDefinition taskDefinition, ComboItemGroup group)
        {
            if (taskDefinition == null)
                throw new System.ArgumentNullException("taskDefinition");

            this.m_TaskDefinition = taskDefinition;
            this.m_Group = group;
            m_TaskID = taskDefinition.TaskTypeID;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string Text
        {
            get { return this.m_TaskDefinition.Name; }
        }

        public string ToolTip
        {
            get { return this.m_TaskDefinition.Description; }
        }

        public ComboItemGroup Group
        {
            get { return m_Group ?? this.DefaultGroup; }
        }

        public object Tag
        {
            get { return this.m_TaskDefinition.TaskTypeID; }
        }

        /// <summary>
        /// A null, empty or whitespace-only filter matches every item. Otherwise the filter is a
        /// case-insensitive substring under invariant culture, so "road" matches "Main Road". A
        /// null Text counts as empty. The group text is checked only when the item text fails to
        /// match.
        /// </summary>
        public bool MatchFilter(string filterText)
        {
            if (string.IsNullOrWhiteSpace(filterText))
                return true;

            bool match;
            match = (this.Text ?? string.Empty).IndexOf(filterText, System.StringComparison.InvariantCultureIgnoreCase) >= 0;
            if (!match)
            {
                var group = this.Group;
                if (group != null)
                    match = (group.GroupText.IndexOf(filterText, System.StringComparison.InvariantCultureIgnoreCase) >= 0);
            }
            return match;
        }

        private ComboItemGroup DefaultGroup
        {
            get
            {
                return m_Group;
            }
        }

    }
}
