using System.Drawing;
using System.Windows.Forms;
using structure.ProfileTypeDefs;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The picture of a profile type or of a parametric profile. No profile pictures are shipped,
    /// so it shows a blank frame named after the type (and the profile).
    /// </summary>
    public class ProfileImage : UserControl
    {
        private string m_caption = "";

        public ProfileImage()
        {
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
        }

        public void SetTunnelProfileImage(ProfileTypes_e type)
        {
            m_caption = ComboProfileType.PlainName(type);
            Invalidate();
        }

        public void SetParametricProfileImage(structure.IAbstractProfileWrapper profile)
        {
            m_caption = profile == null ? "" : ComboProfileType.PlainName(profile.ProfileType) + " " + profile.Name;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, m_caption, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
