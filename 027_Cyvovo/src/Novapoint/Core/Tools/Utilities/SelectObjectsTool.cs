using System;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Sub-tool that holds the objects a tool works on: while its parent tool is active and it is enabled, the objects
    /// of the user's selection that its condition takes.
    /// </summary>
    public class SelectObjectsTool : Tool
    {
        private readonly string m_Name;
        private readonly BaseCondition m_Condition;

        /// <summary>
        /// Creates the sub-tool named <paramref name="name"/>, which takes the selected objects
        /// <paramref name="condition"/> matches.
        /// </summary>
        public SelectObjectsTool(string name, BaseCondition condition)
            : base(true, new SelectObjectsToolOptions())
        {
            m_Name = name;
            m_Condition = condition;
        }

        /// <summary>
        /// The chosen objects.
        /// </summary>
        public new SelectObjectsToolOptions Options
        {
            get { return (SelectObjectsToolOptions)base.Options; }
        }

        public override string ToolID
        {
            get { return m_Name; }
        }

        /// <summary>
        /// False while the user's selection does not change the chosen objects.
        /// </summary>
        public bool Enabled { get; set; }

        protected internal override void ParentToolActivating()
        {
            base.ParentToolActivating();
            SelectManager.Instance.CurrentSelectionChanged += CurrentSelectionChanged;
            TakeSelection(SelectManager.Instance.CurrentSelection);
        }

        protected internal override void ParentToolDeactivating()
        {
            SelectManager.Instance.CurrentSelectionChanged -= CurrentSelectionChanged;
            base.ParentToolDeactivating();
        }

        private void CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TakeSelection(SelectManager.Instance.CurrentSelection);
        }

        /// <summary>
        /// The chosen objects become those of <paramref name="selection"/> the condition takes.
        /// </summary>
        private void TakeSelection(ReadOnlySelectionSet selection)
        {
            if (!Enabled)
                return;
            SelectionSet chosen = Options.SelectedObjects;
            chosen.Clear();
            foreach (SelectedItemBase item in selection)
            {
                if (null == m_Condition || m_Condition.Match(item.ObjectItem))
                    chosen.Add(item);
            }
        }
    }
}
