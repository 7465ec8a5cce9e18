using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using structure;
using structure.PolyLineNoDefs;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// The road base of the tunnel's road (reference line 1) at a chainage: each numbered road
    /// surface point (0 the reference line's) with its offset, height and the road base's depth
    /// below it. Closing tells the main window that the editor is gone.
    /// </summary>
    public class RoadBaseEditor : Form
    {
        /// <summary>The road surface points are looked for with the numbers -MaxPointNo..MaxPointNo.</summary>
        private const int MaxPointNo = 20;

        private readonly Structure m_structure;
        private readonly NumericUpDown m_chainage = new NumericUpDown();
        private readonly ListView m_points = new ListView();

        /// <summary>
        /// Raised when the editor closes.
        /// </summary>
        public event EventHandler<RoadBaseExitingEventArgs> RaiseRequestRoadBaseExiting;

        public RoadBaseEditor(Structure structure)
        {
            m_structure = structure;
            Text = "Road base";
            ClientSize = new Size(360, 320);
            m_chainage.DecimalPlaces = 3;
            m_chainage.Dock = DockStyle.Top;
            m_points.View = View.Details;
            m_points.Dock = DockStyle.Fill;
            m_points.Columns.Add("No", 60);
            m_points.Columns.Add("Offset", 90);
            m_points.Columns.Add("Height", 90);
            m_points.Columns.Add("Road base depth", 110);
            Controls.Add(m_points);
            Controls.Add(m_chainage);

            RefLine line = structure.GetRefLinePtr(1);
            if (line != null)
            {
                m_chainage.Minimum = (decimal)line.GetFromChainage();
                m_chainage.Maximum = (decimal)Math.Max(line.GetFromChainage(), line.GetToChainage());
            }
            m_chainage.ValueChanged += delegate { FillPoints(); };
            FillPoints();
        }

        private void FillPoints()
        {
            m_points.Items.Clear();
            RefLine line = m_structure.GetRefLinePtr(1);
            BaseRoadProfile profile = line == null ? null : line.GetRoadProfilePtr((double)m_chainage.Value);
            if (profile == null)
                return;
            for (int no = -MaxPointNo; no <= MaxPointNo; no++)
            {
                BaseSectPoint point = profile.GetRoadPoint(no);
                if (point == null)
                    continue;
                double depth = profile.CalculateLayerDistanceAtPoint(PolylineNoType.TYPE_POLYLINENO_ROADBASE, point.GetX());
                m_points.Items.Add(new ListViewItem(new string[] { no.ToString(CultureInfo.CurrentCulture),
                    point.GetX().ToString("0.000"), point.GetY().ToString("0.000"), depth.ToString("0.000") }));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (RaiseRequestRoadBaseExiting != null)
                RaiseRequestRoadBaseExiting(this, new RoadBaseExitingEventArgs());
        }
    }
}
