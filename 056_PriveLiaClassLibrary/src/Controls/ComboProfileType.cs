using System;
using System.Windows.Forms;
using structure.ProfileTypeDefs;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// Picks the type of a tunnel profile's shape from the valid profile types (the "from library"
    /// type only when offered), and tells when the user picks another.
    /// </summary>
    public class ComboProfileType : UserControl
    {
        public delegate void SelectedProfileTypeDelegate(ProfileTypes_e eNewType, string sProperName);

        public event SelectedProfileTypeDelegate OnSelectedProfileTypeChanged;

        private readonly ComboBox m_combo = new ComboBox();

        private bool m_addFromLibrary = true;

        private string m_freeFormName = "";

        /// <summary>
        /// Set while the types are listed again: keeping the selected type is no pick of the user's.
        /// </summary>
        private bool m_refilling;

        public ComboProfileType()
        {
            m_combo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_combo.Dock = DockStyle.Fill;
            m_combo.FormattingEnabled = true;
            m_combo.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = PlainName((ProfileTypes_e)e.ListItem); };
            m_combo.SelectedIndexChanged += delegate
            {
                if (OnSelectedProfileTypeChanged != null && m_combo.SelectedItem != null && !m_refilling)
                    OnSelectedProfileTypeChanged((ProfileTypes_e)m_combo.SelectedItem, m_combo.SelectedItem.ToString());
            };
            Controls.Add(m_combo);
            FillTypes();
        }

        /// <summary>
        /// Whether the "from library" type is offered.
        /// </summary>
        public bool AddFromLibrarProfileTypeOption
        {
            get { return m_addFromLibrary; }
            set
            {
                m_addFromLibrary = value;
                object selected = m_combo.SelectedItem;
                m_refilling = true;
                FillTypes();
                m_combo.SelectedItem = selected;
                m_refilling = false;
            }
        }

        /// <summary>
        /// The type's name as the user reads it.
        /// </summary>
        internal static string PlainName(ProfileTypes_e type)
        {
            switch (type)
            {
                case ProfileTypes_e.TYPE_PROFILE_INVALID_VALUE: return "No type";
                case ProfileTypes_e.TYPE_PROFILE_T4: return "T4";
                case ProfileTypes_e.TYPE_PROFILE_T8: return "T8";
                case ProfileTypes_e.TYPE_PROFILE_T9: return "T9";
                case ProfileTypes_e.TYPE_PROFILE_T10: return "T10";
                case ProfileTypes_e.TYPE_PROFILE_RAILWAY: return "Railway";
                case ProfileTypes_e.TYPE_PROFILE_PARAMETRIC: return "Parametric";
                case ProfileTypes_e.TYPE_PROFILE_FROMLIBRARY: return "From library";
                case ProfileTypes_e.TYPE_PROFILE_ASYMMETRIC: return "Asymmetric";
                case ProfileTypes_e.TYPE_PROFILE_LEFTRIGHT: return "Curved walls, left and right";
                case ProfileTypes_e.TYPE_PROFILE_FREEFORM: return "Free form";
                default: return type.ToString();
            }
        }

        private void FillTypes()
        {
            m_combo.Items.Clear();
            foreach (ProfileTypes_e type in Enum.GetValues(typeof(ProfileTypes_e)))
                if (type > ProfileTypes_e.TYPE_PROFILE_INVALID_VALUE && type < ProfileTypes_e.TYPE_PROFILE_MAX_VALUE
                    && (m_addFromLibrary || type != ProfileTypes_e.TYPE_PROFILE_FROMLIBRARY) && !m_combo.Items.Contains(type))
                    m_combo.Items.Add(type);
        }

        public void SetSelectedProfileType(ProfileTypes_e type)
        {
            m_combo.SelectedItem = type;
        }

        /// <summary>
        /// Selects the free-form type, made from the template of the name.
        /// </summary>
        public void SetSelectedFreeFormProfileType(string properName)
        {
            m_freeFormName = properName ?? "";
            m_combo.SelectedItem = ProfileTypes_e.TYPE_PROFILE_FREEFORM;
        }

        /// <summary>
        /// The name of the selected type: for the free-form type the name of its template.
        /// </summary>
        public string CurrentProfileName
        {
            get
            {
                if (m_combo.SelectedItem == null)
                    return "";
                return (ProfileTypes_e)m_combo.SelectedItem == ProfileTypes_e.TYPE_PROFILE_FREEFORM ? m_freeFormName : m_combo.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Lists the profile types again (keeping the one selected).
        /// </summary>
        public void UpdateSelectableProfiles()
        {
            AddFromLibrarProfileTypeOption = m_addFromLibrary;
        }
    }
}
