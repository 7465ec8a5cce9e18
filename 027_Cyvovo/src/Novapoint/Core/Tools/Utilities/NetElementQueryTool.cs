using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools.Utilities
{
    /// <summary>
    /// Sub-tool that holds the query a network tool takes its input net elements with (a selection of net elements
    /// run on the current model); the network tools keep one and read its options. While its tool is active the net
    /// elements selected in the views become its query (on their model, when it has none yet); a selection without
    /// net elements leaves the query as it is.
    /// </summary>
    public class NetElementQueryTool : Tool
    {
        private readonly string m_Name;

        /// <summary>
        /// Creates the query sub-tool named <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The name of the query, which is also the tool id.</param>
        /// <param name="useDynamicQuery">True when the query is run again each time instead of being kept in the task
        /// as it is.</param>
        public NetElementQueryTool(string name, bool useDynamicQuery)
            : base(true, new NetElementQueryToolOptions())
        {
            m_Name = name;
            UseDynamicQuery = useDynamicQuery;
        }

        /// <summary>
        /// The query's options: its selection, the model it runs on and the net elements it found.
        /// </summary>
        public new NetElementQueryToolOptions Options
        {
            get { return (NetElementQueryToolOptions)base.Options; }
        }

        public override string ToolID
        {
            get { return m_Name; }
        }

        /// <summary>
        /// True when the query is run again each time instead of being kept in the task as it is.
        /// </summary>
        public bool UseDynamicQuery { get; private set; }

        protected internal override void ParentToolActivating()
        {
            base.ParentToolActivating();
            SelectManager.Instance.CurrentSelectionChanged += CurrentSelectionChanged;
            TakeSelection();
        }

        protected internal override void ParentToolDeactivating()
        {
            SelectManager.Instance.CurrentSelectionChanged -= CurrentSelectionChanged;
            base.ParentToolDeactivating();
        }

        private void CurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TakeSelection();
        }

        private void TakeSelection()
        {
            SelectionSet netElements = new SelectionSet();
            foreach (SelectedItemBase item in SelectManager.Instance.CurrentSelection)
            {
                if (item.ObjectItem is QuadriNetElementItem netElement && (Options.CurrentModel == null || netElement.Model == Options.CurrentModel))
                    netElements.Add(item);
            }
            if (netElements.Count == 0)
                return;
            Options.BeginUpdate();
            if (Options.CurrentModel == null)
                Options.CurrentModel = ((QuadriNetElementItem)System.Linq.Enumerable.First(netElements).ObjectItem).Model as QuadriModel;
            Options.SelectionQuery = new QuadriSelection { IsNetElementQuery = true, NetElementQuery = SelectObjectsUtils.CreateNetElementQueryForSelection(netElements) };
            Options.EndUpdate();
        }
    }
}
