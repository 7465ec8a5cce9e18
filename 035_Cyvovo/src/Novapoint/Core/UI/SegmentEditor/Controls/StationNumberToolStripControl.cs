using System.Windows.Forms;
using System.IO;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;

using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls
{
    /// <summary>
    /// Represents a control use to edit station number that hosted in a ToolStrip.
    /// </summary>
    public class StationNumberToolStripControl : NumericUpDownToolStripControl
    {
        private ToolStripLabel m_linkSeqLabelInfo;
        private QuadriRefLink m_linkSeq = null;

        /// <summary>
        /// Null when no alignment can be built for the link; conversions then fall back to a linear
        /// scale over the link length.
        /// </summary>
        private QuadriAlignment m_alignmentInfor = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="label"></param>
        public StationNumberToolStripControl(ToolStripLabel label)
        {
            m_linkSeqLabelInfo = label;
            NumericUpDown control = NumericUpDownControl;
            control.Minimum = 0m;
            control.Increment = 1m;
            control.Width = 80;
            control.TextAlign = HorizontalAlignment.Right;
            // Three decimal places; the range is set later by SetStationNumber or
            // ClearStationNumber.
            control.DecimalPlaces = 3;
        }

        /// <summary>
        /// Determines whether a station number is valid.
        /// </summary>
        /// <returns>
        /// True if the station number is valid, false otherwise.
        /// </returns>
        public bool IsValidStationNumber
        {
            get
            {
                // Without a link there is no valid range, so any value is invalid.
                if (m_linkSeq != null)
                {
                    double stnnum = (double)(decimal)(NumericUpDownControl.Value);
                    // Checks against 0 and the link length even when an alignment set the range
                    // from its start and end stations.
                    return stnnum >= 0 && stnnum <= m_linkSeq.Length;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the relative position of the specified station number on the
        /// link sequence.
        /// </summary>
        public double RelativeStationNumber
        {
            get
            {
                // Returns 0 when no link is set, so callers cannot tell this apart from the start
                // of a link.
                if (m_linkSeq == null)
                    return 0.0;
                if (m_alignmentInfor != null)
                {
                    return m_alignmentInfor.ComputePosition((double)(decimal)(NumericUpDownControl.Value));
                }
                else
                {
                    // Linear fallback: station 25 on a link of length 100 gives 0.25.
                    return (double)(decimal)(NumericUpDownControl.Value) / m_linkSeq.Length;
                }
            }
        }

        /// <summary>
        /// Sets the specified link sequence and station number.
        /// </summary>
        /// <param name="relPos"></param>
        /// <param name="linkSeq"></param>
        /// <returns></returns>
        public bool SetStationNumber(double relPos, QuadriRefLink linkSeq)
        {
            // Only relative positions in 0..1 are accepted; otherwise nothing changes and false is
            // returned.
            if (linkSeq != null && relPos >= 0.0 && relPos <= 1.0)
            {
                // Minimum and Maximum are set before Value because NumericUpDown rejects a value
                // outside its current range.
                m_alignmentInfor = QuadriAlignment.Create(linkSeq);
                m_linkSeq = linkSeq;
                if (m_alignmentInfor != null)
                {
                    NumericUpDownControl.Minimum = (decimal)m_alignmentInfor.StartStation;
                    NumericUpDownControl.Maximum = (decimal)m_alignmentInfor.EndStation;
                    NumericUpDownControl.Value = (decimal)(m_alignmentInfor.ComputeStation(relPos));
                }
                else
                {
                    NumericUpDownControl.Minimum = (decimal).0;
                    NumericUpDownControl.Maximum = (decimal)(m_linkSeq.Length);
                    // Linear case: relPos 0.25 on a length of 100 gives station 25.
                    NumericUpDownControl.Value = (decimal)(relPos * m_linkSeq.Length);
                }
                UpdateInfo();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clear the link sequence and station number.
        /// </summary>
        public void ClearStationNumber()
        {
            // The alignment is kept, but it is unused while the link is null.
            m_linkSeq = null;
            NumericUpDownControl.Minimum = 0.0M;
            NumericUpDownControl.Maximum = 1.0M;
            // Range 0..1 is set before the value so 0 is always within it.
            NumericUpDownControl.Value = 0.0M;
            UpdateInfo();
        }

        /// <summary>
        /// Updates the status information about the link sequence.
        /// </summary>
        public void UpdateInfo()
        {
            // The label is hidden instead of cleared when no link is set.
            if (m_linkSeq == null)
                m_linkSeqLabelInfo.Visible = false;
            else
            {
                m_linkSeqLabelInfo.Text = string.Format(Resources.StationNumberOn,
                                        ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(m_linkSeq));
                m_linkSeqLabelInfo.Visible = true;
            }
        }
    }
}
