/*
 * Binds a grid cell to the lane codes of a reference link part. InitCell reads the lanes into one
 * string joined with "|". Validate checks each typed code against the segment editor
 * configuration. Apply splits the cell text, removes duplicates and writes the list back to the
 * model between BeginUpdate and EndUpdate. Plain parts hold their lanes directly, while mergeable
 * sequence parts hold them on line extents nested in their locational attribute sets, which
 * GetLanes and SetLanes walk recursively. Other part types get a read-only cell, and Apply returns
 * false for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class RefLinkPartLaneCellController : RefLinkPartBaseCellController
    {
        #region Member Declaration

        /// <summary>
        /// Used only when writing lanes into the cell; reading splits on either character of
        /// LaneSplitDilimiter.
        /// </summary>
        private const string LaneJointDilimiter = "|";
        private readonly char[] LaneSplitDilimiter = new char[] { '|', '#' }; //In case of older Belagg versions there might be existing "#"
        /// <summary>
        /// Apply uses this list when the cell is null or blank, so clearing the cell writes an
        /// empty lane list to the target.
        /// </summary>
        private readonly List<string> EmptyLane = new List<string>();

        #endregion

        #region Construction

        public RefLinkPartLaneCellController(QuadriRefLinkPart rlp, DataGridViewCell cell)
            : base(rlp)
        {
            // A null cell skips InitCell, so the controller can be built first and bound to a cell
            // later.
            if (cell != null) InitCell(cell);
        }

        #endregion

        #region Method Declaration

        /// <summary>
        /// Adds the lanes of every line extent in the set and recurses into list extents. The
        /// HashSet merges codes that repeat across extents: extents with lanes A,B and B,C yield A,
        /// B and C. Other extent types are ignored.
        /// </summary>
        private void GetLanes(QuadriBaseLocationalAttributeSet locSet, HashSet<string> lanes)
        {
            for (int j = 0; j < locSet.Count; ++j)
            {
                QuadriBaseLocationalAttribute locAttr = locSet.GetLocationalAttributeAt(j);
                switch (locAttr.LocationalAttributeType.ExtentType)
                {
                    case QuadriExtentType.List:
                        GetLanes(((QuadriListExtentAttribute)locAttr).List, lanes);
                        break;
                    case QuadriExtentType.Line:
                        QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)locAttr;
                        foreach(var l in extent.Lanes)
                            lanes.Add(l);
                        break;
                }
            }
        }

        /// <summary>
        /// Gives every line extent in the set, including those nested in list extents, the same
        /// lanes list. Other extent types are left unchanged.
        /// </summary>
        private void SetLanes(QuadriBaseLocationalAttributeSet locSet, List<string> lanes)
        {
            for (int j = 0; j < locSet.Count; ++j)
            {
                QuadriBaseLocationalAttribute locAttr = locSet.GetLocationalAttributeAt(j);
                switch (locAttr.LocationalAttributeType.ExtentType)
                {
                    case QuadriExtentType.List:
                        SetLanes(((QuadriListExtentAttribute)locAttr).List, lanes);
                        break;
                    case QuadriExtentType.Line:
                        QuadriLineExtentAttribute extent = (QuadriLineExtentAttribute)locAttr;
                        extent.Lanes = lanes;
                        break;
                }
            }
        }

        #endregion

        #region CellController Implementation

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);

            // The cell holds the lanes as a single string for every part type.
            cell.ValueType = typeof(string);
            switch (RefLinkPart.RefLinkPartType)
            {
                case QuadriRefLinkPartType.RefLinkPart:
                    List<string> lanes = RefLinkPart.Lanes;
                    // A null or empty lane list leaves the cell value as it was.
                    if (lanes != null && lanes.Count > 0)
                        cell.Value = string.Join(LaneJointDilimiter, lanes);
                    break;
                case QuadriRefLinkPartType.MergableSequenceRefLinkPart:
                    QuadriLocationalAttributeSet locSet = RefLinkPart.LocationalAttributes;
                    HashSet<string> lanesSet = new HashSet<string>();
                    // For a merged part the cell shows the union of lanes over all its line
                    // extents, so extents with differing lanes appear as one combined string.
                    GetLanes(locSet, lanesSet);
                    if (lanesSet.Count > 0)
                        cell.Value = string.Join(LaneJointDilimiter, lanesSet);
                    break;
                default:
                    // Part types other than the two handled above can't be edited here.
                    cell.ReadOnly = true;
                    break;
            }
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            string strs = e.FormattedValue.ToString();
            // Splits on either separator and drops empty pieces, so "A||B" gives A and B, and
            // empty text gives no pieces and passes.
            string[] laneStrs = strs.Split(LaneSplitDilimiter, StringSplitOptions.RemoveEmptyEntries);

            if (laneStrs != null && laneStrs.Length > 0)
            {
                // The row's Tag is expected to hold a SegmentInfor, and codes are checked against
                // its reference link's model.
                QuadriModel QuadriModel = ((SegmentInfor)cell.OwningRow.Tag).RefLink.Model;

                foreach (string s in laneStrs)
                {
                    if (SegmentEditorConfig.Instance.IsLaneValueValid(s, QuadriModel) == false)
                    {
                        // Stops at the first invalid code. Setting Cancel keeps the grid in the
                        // cell, and the offending code is logged.
                        e.Cancel = true;

                        SegmentEditorControl.UserLog.Error(string.Format(Resources.LaneValuesIsNotValid, s));
                        return false;
                    }
                }
            }

            return true;
        }

        public override bool Apply(DataGridViewCell cell)
        {
            if (RefLinkPart == null)
                return false;

            QuadriModel QuadriModel = RefLinkPart.Model;

            // Null, empty or whitespace values keep this empty list, which clears the lanes.
            List<string> lanes = EmptyLane;
            if (cell.Value.IsNull() == false)
            {
                string strs = cell.Value.ToString();
                if(!string.IsNullOrWhiteSpace(strs))
                {
                    lanes = new List<string>(strs.Split(LaneSplitDilimiter, StringSplitOptions.RemoveEmptyEntries));
                    int prev = lanes.Count;
                    // Distinct keeps the first occurrence of each code in order, so "A|B|A"
                    // becomes A and B. The warning is logged and the cell is rewritten as "A|B"
                    // only when something was removed.
                    lanes = lanes.Distinct().ToList();
                    if (prev != lanes.Count)
                    {
                        Cyvovo.Core.Log.UserLogManager.GetLogger("ApplyLaneCode").WarnFormat(Resources.LaneCodeDuplicate, strs);
                        cell.Value = string.Join(LaneJointDilimiter, lanes);
                    }
                }
            }

            try
            {
                // The finally block calls EndUpdate even when a case returns true or a setter
                // throws.
                QuadriModel.BeginUpdate();

                // Writes to the same place InitCell read from: the part itself, or each line
                // extent under its locational attributes.
                switch (RefLinkPart.RefLinkPartType)
                {
                    case QuadriRefLinkPartType.RefLinkPart:
                        RefLinkPart.Lanes = lanes;
                        return true;
                    case QuadriRefLinkPartType.MergableSequenceRefLinkPart:
                        SetLanes(RefLinkPart.LocationalAttributes, lanes);
                        return true;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, and the method then returns false.
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
            }
            finally
            {
                QuadriModel.EndUpdate();
            }
            return false;
        }
        #endregion
    }
}
