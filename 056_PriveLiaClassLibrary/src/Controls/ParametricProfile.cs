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
                    OnParametricProfileChanged(new ParametricProfileArgs(e.ChangedItem.Label));
            };
            Controls.Add(m_grid);
        }

        public bool EditableStandardProfiles { get; set; }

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
