using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Options of the select objects sub-tool: the objects chosen (those of the user's selection its condition takes).
    /// </summary>
    public class SelectObjectsToolOptions : ToolOptions
    {
        private readonly SelectionSet m_SelectedObjects = new SelectionSet();

        /// <summary>
        /// The objects chosen.
        /// </summary>
        public SelectionSet SelectedObjects
        {
            get { return m_SelectedObjects; }
        }

        public override void Reset()
        {
            m_SelectedObjects.Clear();
            NotifyChange();
        }
    }
}
