using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// Shows and edits a profile's parameters (its properties), and tells when one is changed. A
    /// standard profile (one of the T types) is shown read-only unless EditableStandardProfiles.
    /// </summary>
    public class ParametricProfile : UserControl
    {
        public class ParametricProfileArgs
        {
            public ParametricProfileArgs(string parameter)
            {
                Parameter = parameter;
            }

            /// <summary>
            /// The parameter changed.
            /// </summary>
            public string Parameter { get; private set; }

            /// <summary>
            /// The profile whose parameter changed.
            /// </summary>
            public structure.IAbstractProfileWrapper Profile { get; set; }
        }

        /// <summary>
        /// The values of a profile's SelectionForStraightWalls: which walls are straight.
        /// </summary>
        public enum WallTypes
        {
            WallTypeCurved = 0,
            WallTypeStraightLeft = 1,
            WallTypeStraightRight = 2,
            WallTypeStraightBoth = 3
        }

        /// <summary>
        /// The values of a profile's TunnelRotationMode: how the profile turns with the road's
        /// crossfall (not at all, the whole profile, or each side on its own, straight up).
        /// </summary>
        public enum TunnelRotationModeTypes
        {
            tunnelRotationNone = 0,
            tunnelRotationFollowRoad = 1,
            tunnelRotationStraight = 2
        }

        public delegate void ParametricProfileChangedDelegate(ParametricProfileArgs args);

        public event ParametricProfileChangedDelegate OnParametricProfileChanged;

        private readonly PropertyGrid m_grid = new PropertyGrid();

        private structure.IAbstractProfileWrapper m_profile;

        public ParametricProfile()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = false;
            m_grid.PropertyValueChanged += delegate(object sender, PropertyValueChangedEventArgs e)
            {
                if (OnParametricProfileChanged != null)
                    OnParametricProfileChanged(new ParametricProfileArgs(e.ChangedItem.Label) { Profile = m_profile });
            };
            Controls.Add(m_grid);
        }

        public bool EditableStandardProfiles { get; set; }

        /// <summary>
        /// Set when the profile edited is a perimeter (not an inner tunnel profile).
        /// </summary>
        public bool IsPerimeter { get; set; }

        /// <summary>
        /// Whether the choice of straight walls is offered with the parameters.
        /// </summary>
        public bool ShowSelectionForStraightWalls { get; set; }

        /// <summary>
        /// Whether the left and right sides are edited each on its own (a left/right profile).
        /// </summary>
        public bool ShowIndividualSides { get; set; }

        /// <summary>
        /// Asks whether a profile may become a combined (left/right) profile, whose sides are then
        /// edited each on its own: 1 when the user agrees, 0 when not. The kind of question asked
        /// is given by its number (1: the profile type chosen cannot be combined).
        /// </summary>
        public static int LeftRightWarning(int kind)
        {
            string question = kind == 1
                ? "The profile type chosen cannot rotate each side on its own. Use it and give up the independent rotation of the sides?"
                : "The sides of the profile will rotate each on its own. Continue?";
            return MessageBox.Show(question, "Left/right profile", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes ? 1 : 0;
        }

        public structure.IAbstractProfileWrapper Profile
        {
            get { return m_profile; }
            set
            {
                m_profile = value;
                m_grid.SelectedObject = value;
                m_grid.Enabled = value != null && (EditableStandardProfiles || !IsStandard(value.ProfileType));
            }
        }

        private static bool IsStandard(structure.ProfileTypeDefs.ProfileTypes_e type)
        {
            return type == structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T4 || type == structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T8
                || type == structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T9 || type == structure.ProfileTypeDefs.ProfileTypes_e.TYPE_PROFILE_T10;
        }
    }
}
