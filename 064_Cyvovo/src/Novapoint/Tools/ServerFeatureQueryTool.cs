using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Sub-tool holding the selection an import fetches from a server (<see cref="QuadriDcmConnectionTool"/>):
    /// the features of which types, named by the feature catalogue of the model they are read into.
    /// </summary>
    public class ServerFeatureQueryTool : Tool
    {
        private readonly string m_Name;

        /// <summary>
        /// Creates the query sub-tool named <paramref name="name"/> (also its tool id).
        /// </summary>
        public ServerFeatureQueryTool(string name, bool isSubTool)
            : base(isSubTool, new ServerFeatureQueryToolOptions())
        {
            m_Name = name;
        }

        /// <summary>
        /// The selection, the model it names its types by and the types it may hold.
        /// </summary>
        public new ServerFeatureQueryToolOptions Options
        {
            get { return (ServerFeatureQueryToolOptions)base.Options; }
        }

        public override string ToolID
        {
            get { return m_Name; }
        }
    }
}
