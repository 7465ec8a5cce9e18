/*
 * Tree node for a ServerEntity that shows the entity's name and a connection-dependent tooltip.
 * Its IsConnected flag is set from outside, for example by QuadriCloudEntityModelBuilder when the
 * active server entity changes. The flag switches the branch colour between grey and normal text.
 * Children are sorted alphabetically, and the node expands itself when a child is added.
 */
using System.Drawing;
using Cyvovo.Core.UI.VisualNodes;
using System.Reflection;
using log4net;
using System.Text.RegularExpressions;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
    public class QuadriCloudEntityNode : NodeBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Matches any run of whitespace, newlines included, so multi-line about text becomes one
        /// line: "A\n   B" turns into "A B".
        /// </summary>
        private static readonly Regex m_sWhitespace = new Regex(@"\s+");
        /// <summary>
        /// Starts false, which matches the grey colour set in the constructor.
        /// </summary>
        private bool m_IsConnected = false;
        public QuadriCloudEntityNode(object tag)
            : base(tag)
        {
            ServerEntity = tag as ServerEntity;
            BranchForeColor = SystemColors.GrayText;
        }
        protected ServerEntity ServerEntity { get; set; }

        public override string Text
        {
            get { return ServerEntity.Name; }
            // Assignments are ignored; the text always comes from ServerEntity.Name.
            set { ; }
        }
        private string MakeTooltipQuadriInfo()
        {
            if (!string.IsNullOrEmpty(this.ServerEntity.QuadriAboutText))
            {
                return m_sWhitespace.Replace(this.ServerEntity.QuadriAboutText, " "); // Collapse whitespace into one space
            }
            return Resource1.ToolTip_Quadri_DCM_Connection;
        }
        public override string ToolTip
        {
            get
            {
                // Checks the entity's own IsConnected, not this node's m_IsConnected flag, so the
                // tooltip and the colour can disagree until the flag is set.
                if (this.ServerEntity.IsConnected)
                {
                    return MakeTooltipQuadriInfo();
                }
                else
                {
                    return Resource1.ToolTip_Quadri_DCM_Connection;
                }
            }
        }

        public bool IsConnected
        {
            get
            {
                return m_IsConnected;
            }
            set
            {
                m_IsConnected = value;
                // Connected nodes use normal window text, and disconnected ones use grey.
                BranchForeColor = m_IsConnected ? SystemColors.WindowText : SystemColors.GrayText;
                m_Log.DebugFormat("Node IsConnected {0}", m_IsConnected);
            }
        }

        public override RenderHint RenderHint
        {
            get { return RenderHint.None; }
        }

        public override void RegisterImages()
        {
            RegisterImageKey("quadricloudentitynode_16", ConfigurationResources.QuadriDCMEntity_24);
        }

        public override string ImageKey
        {
            get { return "quadricloudentitynode_16"; }
        }

        public override ChildSortType ChildrenSortType
        {
            get
            {
                return ChildSortType.Alphabetical;
            }
        }

        public override bool AutoExpandOnChildAdded
        {
            get
            {
                return true;
            }
        }

    }
}
