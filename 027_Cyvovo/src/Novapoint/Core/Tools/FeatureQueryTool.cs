using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// Sub-tool that holds one input query of a task (a selection of features run on the current
    /// model); the task tools keep one of these per query property and read its options.
    /// </summary>
    public class FeatureQueryTool : Tool
    {
        private readonly string m_Name;

        /// <summary>
        /// Creates the query sub-tool named <paramref name="name"/>; its query is stored as a
        /// normal input query and is not dynamic.
        /// </summary>
        public FeatureQueryTool(string name)
            : this(name, false)
        {
        }

        /// <summary>
        /// Creates the query sub-tool named <paramref name="name"/>, stored as a normal input query.
        /// </summary>
        public FeatureQueryTool(string name, bool useDynamicQuery)
            : this(name, useDynamicQuery, TaskPropertyType.NormalInputQuery)
        {
        }

        /// <summary>
        /// Creates the query sub-tool named <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The name of the query, which is also the tool id.</param>
        /// <param name="useDynamicQuery">True when the query is run again each time instead of being
        /// kept in the task as it is; it then takes all features until it is changed.</param>
        /// <param name="propertyType">The kind of task property the query is stored as.</param>
        public FeatureQueryTool(string name, bool useDynamicQuery, TaskPropertyType propertyType)
            : base(true, new FeatureQueryToolOptions(useDynamicQuery, propertyType))
        {
            m_Name = name;
            UseDynamicQuery = useDynamicQuery;
            PropertyType = propertyType;
            Enabled = true;
        }

        /// <summary>
        /// The query's options: its selection, the model it runs on and the features it found.
        /// </summary>
        public new FeatureQueryToolOptions Options
        {
            get { return (FeatureQueryToolOptions)base.Options; }
        }

        public override string ToolID
        {
            get { return m_Name; }
        }

        /// <summary>
        /// True when the query is run again each time instead of being kept in the task as it is.
        /// </summary>
        public bool UseDynamicQuery { get; private set; }

        /// <summary>
        /// The kind of task property the query is stored as.
        /// </summary>
        public TaskPropertyType PropertyType { get; private set; }

        /// <summary>
        /// False while the query may not be changed from the tool's controls.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
