/*
 * Holds the settings of the network topology tool: the model to work on, the topology and geometry
 * option objects, the selected net elements and a flag for enabling controls. SelectedNetElements
 * and EnableControls call NotifyChange only when the new value differs. CurrentModel, Topology and
 * Geometry are plain auto-properties that notify nothing. Reset installs fresh option objects
 * inside one BeginUpdate/EndUpdate bracket.
 */
using System.Reflection;
using log4net;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.NetworkTools.Topology.Options;

namespace Cyvovo.Novapoint.Core.NetworkTools.Topology
{
    /// <summary>
    /// The tool options of the network topology tool.
    /// </summary>
    public class NetworkTopologyToolOptions : ToolOptions
    {
        #region Members

        /// <summary>
        /// Starts false; both Reset and the tool's InitializeOptions set it to true.
        /// </summary>
        private bool m_EnableControls = false;
       
        private SelectionSet m_selectedNetElements;
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NetworkTopologyToolOptions() : base()
        {
        }

        /// <summary>
        /// Resets options to default values.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                Topology = new TopologyOptions();
                Geometry = new GeometryOptions();
                CurrentModel = null;
                EnableControls = true;
            }
            finally
            {
                // Calling EndUpdate in finally keeps the update bracket balanced even if creating
                // an option object throws.
                EndUpdate();
            }
        }
        #endregion



        #region Properties
        
        public QuadriModel CurrentModel { get; set; }
       
        public TopologyOptions Topology { get; set; }
       
        public GeometryOptions Geometry { get; set; }


        public SelectionSet SelectedNetElements
        {
            get
            {
                return m_selectedNetElements;
            }
            set
            {

                // Assigning the same set again is ignored, so repeated syncs from the query tool
                // do not raise extra change notifications.
                if (value != m_selectedNetElements)
                {
                    m_selectedNetElements = value;
                    NotifyChange();
                }
            }
        }
        public bool EnableControls
        {
            get { return m_EnableControls; }
            set
            {
                if (value != m_EnableControls)
                {
                    m_EnableControls = value;
                    NotifyChange();
                }
            }
        }
        #endregion

        #region Nested class members
        private static ILog m_Log;

        /// <summary>
        /// Created lazily once and shared by all instances, with the logger named after the class
        /// that declares this getter.
        /// </summary>
        private static ILog Log => m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
        #endregion
    }
}
