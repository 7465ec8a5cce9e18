using System;
using System.Collections;
using System.Windows.Forms;
using structure;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// The profile dialogs' choice of the road surface points a profile's sides meet the road at:
    /// the point numbers the road profiles over the element's chainage range all have, one for the
    /// left side and one for the right.
    /// </summary>
    public class ProfileConnectionPoints : UserControl
    {
        public class RoadConnectionPointsArgs
        {
            public RoadConnectionPointsArgs(double leftConnectionPoint, double rightConnectionPoint)
            {
                LeftConnectionPoint = leftConnectionPoint;
                RightConnectionPoint = rightConnectionPoint;
            }

            public double LeftConnectionPoint { get; private set; }

            public double RightConnectionPoint { get; private set; }
        }

        public delegate void RoadConnectionPointsChangedDelegate(RoadConnectionPointsArgs args);

        /// <summary>
        /// Raised when the user chose another point for a side.
        /// </summary>
        public event RoadConnectionPointsChangedDelegate OnRoadConnectionPointsChanged;

        private readonly Label m_lblLeft = new Label();
        private readonly Label m_lblRight = new Label();
        private readonly ComboBox m_cmbLeft = new ComboBox();
        private readonly ComboBox m_cmbRight = new ComboBox();
        private IAbstractProfileWrapper m_profile;
        private bool m_filling;

        public ProfileConnectionPoints()
        {
            m_lblLeft.Text = "Left road connection point";
            m_lblLeft.SetBounds(0, 3, 160, 20);
            m_cmbLeft.SetBounds(165, 0, 80, 21);
            m_lblRight.Text = "Right road connection point";
            m_lblRight.SetBounds(0, 30, 160, 20);
            m_cmbRight.SetBounds(165, 27, 80, 21);
            foreach (ComboBox box in new[] { m_cmbLeft, m_cmbRight })
            {
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.SelectedIndexChanged += (sender, e) => OnPointChosen();
            }
            Controls.AddRange(new Control[] { m_lblLeft, m_cmbLeft, m_lblRight, m_cmbRight });
            Height = 52;
            MyActiveSurfaceList = new ArrayList();
        }

        /// <summary>
        /// The profile whose connection points are shown (RoadConnectionLeftPoint and
        /// RoadConnectionRightPoint of an inner tunnel profile or perimeter).
        /// </summary>
        public IAbstractProfileWrapper Profile
        {
            get { return m_profile; }
            set
            {
                m_profile = value;
                ShowProfilePoints();
            }
        }

        /// <summary>
        /// 1 to tell the user when the road has no points to connect to (or the profile's points
        /// are not among them), 0 to keep quiet.
        /// </summary>
        public int ShowMessages { get; set; }

        /// <summary>
        /// The surface point numbers (double) offered, from the last UpdateSurfaceListFromRoadProfile.
        /// </summary>
        public ArrayList MyActiveSurfaceList { get; private set; }

        /// <summary>
        /// Offers the point numbers the road profiles over the chainage range of the line all have;
        /// with selectProfilePoints, shows the profile's points among them.
        /// </summary>
        public void UpdateSurfaceListFromRoadProfile(RefLine refLine, double fromChainage, double toChainage, bool selectProfilePoints)
        {
            MyActiveSurfaceList = new ArrayList();
            if (refLine != null)
                refLine.GetSurfaceNosBetween(fromChainage, toChainage, MyActiveSurfaceList);
            MyActiveSurfaceList.Sort();
            m_filling = true;
            try
            {
                m_cmbLeft.Items.Clear();
                m_cmbRight.Items.Clear();
                foreach (double number in MyActiveSurfaceList)
                {
                    m_cmbLeft.Items.Add(number);
                    m_cmbRight.Items.Add(number);
                }
            }
            finally
            {
                m_filling = false;
            }
            if (MyActiveSurfaceList.Count == 0 && ShowMessages != 0)
                MessageBox.Show(this, "The road has no surface points to connect the profile to between chainage " + fromChainage + " and " + toChainage + ".", "Road connection points", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (selectProfilePoints)
                ShowProfilePoints();
        }

        private void ShowProfilePoints()
        {
            if (m_profile == null)
                return;
            m_filling = true;
            try
            {
                m_cmbLeft.SelectedIndex = m_cmbLeft.Items.IndexOf(m_profile.RoadConnectionLeftPoint);
                m_cmbRight.SelectedIndex = m_cmbRight.Items.IndexOf(m_profile.RoadConnectionRightPoint);
            }
            finally
            {
                m_filling = false;
            }
            if (MyActiveSurfaceList.Count > 0 && ShowMessages != 0 && (m_cmbLeft.SelectedIndex < 0 || m_cmbRight.SelectedIndex < 0))
                MessageBox.Show(this, "The profile meets the road at points the road does not have here: choose its road connection points.", "Road connection points", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void OnPointChosen()
        {
            if (m_filling || m_cmbLeft.SelectedIndex < 0 || m_cmbRight.SelectedIndex < 0)
                return;
            OnRoadConnectionPointsChanged?.Invoke(new RoadConnectionPointsArgs((double)m_cmbLeft.SelectedItem, (double)m_cmbRight.SelectedItem));
        }
    }
}
