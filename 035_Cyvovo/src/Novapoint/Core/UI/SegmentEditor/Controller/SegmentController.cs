/*
 * Provides controllers for the segment grid's from and to position cells, built on a base that
 * keeps the SegmentInfor. Each position cell shows RelFrom or RelTo either as the raw relative
 * value or, when the settings request meters, as a station computed by the alignment, and edits
 * are converted back the same way. Validate checks a new value against the other end of the
 * segment. Apply moves the matching start or end of line extents on the segment's features inside
 * one model update and reports how many were changed. Features that are read-only, have a version
 * end date, or are neither new nor open for correction are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class SegmentController : CellController
    {
        /// <summary>
        /// The position subclasses read RelFrom, RelTo, RefLink and m_features from this segment.
        /// </summary>
        protected SegmentInfor m_seg;

        public SegmentController(SegmentInfor seg)
        {
            m_seg = seg;
        }

        #region Properties

        public SegmentInfor Segment
        {

            get => m_seg;
        }
        #endregion
    }

    public abstract class SegmentPositionController : SegmentController
    {
        /// <summary>
        /// Converts between relative positions and stations when ShowPositionAsMeter is set.
        /// </summary>
        protected AlignmentWraper m_alignment;

        /// <summary>
        /// Writes the displayed value. It is called from InitCell and, for every controlled cell,
        /// from ResetCellValue.
        /// </summary>
        protected abstract void SetCellValue(DataGridViewCell cell);

        public SegmentPositionController(SegmentInfor seg, DataGridViewCell cell, AlignmentWraper alignment)
            : base(seg)
        {
            m_alignment = alignment;
            // InitCell runs inside this base constructor, so the subclass SetCellValue runs before
            // the subclass constructor body. It depends only on m_seg and m_alignment, which are
            // both assigned before this point.
            if (cell != null)
                InitCell(cell);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);

            cell.ValueType = typeof(double);
            SetCellValue(cell);
        }

        /// <summary>
        /// Restores each controlled cell from the stored segment; Apply calls this when nothing was
        /// changed.
        /// </summary>
        public override void ResetCellValue()
        {
            foreach (DataGridViewCell c in m_controlledCells)
                SetCellValue(c);
        }

        /// <summary>
        /// A feature qualifies only if it is non-null, not read-only and has no version end date.
        /// It must then be either new or added, or have its id listed among the project's features
        /// open for correction.
        /// </summary>
        protected bool CanEditFeature(QuadriFeatureItem feature)
        {
            if (feature == null || feature.ReadOnly || feature.VersionEndDate.HasValue)
                return false;

            if(feature.FeatureState ==  QuadriItemServerState.New || feature.FeatureState ==  QuadriItemServerState.Added)
            {
                return true;
            }

            List<int> featureIDs = feature.Project.FeatureIDsOpenForCorrection;
            if (featureIDs != null && featureIDs.Contains(feature.FeatureId))
                return true;
            return false;
        }
    }

    public class SegmentFromController : SegmentPositionController
    {
        public SegmentFromController(SegmentInfor seg, DataGridViewCell cell, AlignmentWraper alignment)
            : base(seg, cell, alignment)
        {
        }

        protected override void SetCellValue(DataGridViewCell cell)
        {
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                cell.Value = m_alignment.ComputeStation(m_seg.RelFrom);
            else
                cell.Value = m_seg.RelFrom;
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            double d;
            // The grid may pass an int or a double directly, and any other value is parsed from
            // its text.
            if (e.FormattedValue is int)
                d = (int)e.FormattedValue;
            else if (e.FormattedValue is double)
                d = (double)e.FormattedValue;
            else if (! double.TryParse(e.FormattedValue.ToString(), out d))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }
            // Meter input is converted to a relative position first, so the range checks always
            // work on the relative scale.
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                d = m_alignment.ComputePosition(d);
            // The new start must be at least 0 and strictly below RelTo. For example, with RelTo
            // 0.6, the value 0.59 passes and 0.6 fails.
            if (d >= 0 && d < m_seg.RelTo)
                return true;
            else
            {
                if (d >= m_seg.RelTo)
                    SegmentEditorControl.UserLog.Error(Resources.FromChainageSmallerThanTo);
                else
                    SegmentEditorControl.UserLog.Error(Resources.InvalidStationNumber);
                return false;
            }
        }

        public override bool Apply(DataGridViewCell cell)
        {
            if ( cell.Value.IsNull())
                return false;

            QuadriModel model = m_seg.RefLink.Model;
            // The cell's ValueType is double, so the value is unboxed directly, and the range
            // check is repeated here.
            double d = (double)cell.Value;
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                d = m_alignment.ComputePosition(d);

            if (d < 0 || d >= m_seg.RelTo)
                return false;

            int counter = 0;
            try
            {
                model.BeginUpdate();

                foreach (var pair in m_seg.m_features)
                {
                    foreach (var feature in pair.Value)
                    {
                        if (!CanEditFeature(feature))
                            continue; // ReadOnly

                        // Only extents that start exactly at the segment's RelFrom are moved, and
                        // only if the new start stays below their own End. Extents that merely
                        // cover the position are left alone.
                        QuadriLineExtentAttribute lineExtent = UtilFunc.FindLineExtent(feature, m_seg.RefLink, m_seg.RelFrom);
                        if (lineExtent != null && lineExtent.Start == m_seg.RelFrom && d < lineExtent.End)
                        {
                            lineExtent.Start = d;
                            ++counter;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
                return false;
            }
            finally
            {
                model.EndUpdate();
            }

            // When no extent was moved, a warning is logged, the cells revert to the stored
            // position and false is returned.
            if (counter == 0)
            {
                SegmentEditorControl.UserLog.Warn(Resources.NoFetureAreUpdated);
                ResetCellValue();
                return false;
            }
            else
            {
                // saving modifications will be performed by calling save explicitly from client
                SegmentEditorControl.UserLog.InfoFormat(Resources.NumFeatureAreUpdated, counter);
                return true;
            }
        }
    }

    public class SegmentToController : SegmentPositionController
    {
        public SegmentToController(SegmentInfor seg, DataGridViewCell cell, AlignmentWraper alignment)
            : base(seg, cell, alignment)
        {
        }

        protected override void SetCellValue(DataGridViewCell cell)
        {
            // Mirrors SegmentFromController, using RelTo.
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                cell.Value = m_alignment.ComputeStation(m_seg.RelTo);
            else
                cell.Value = m_seg.RelTo;

        }

        public override bool Apply(DataGridViewCell cell)
        {
            if ( cell.Value.IsNull())
                return false;

            QuadriModel model = m_seg.RefLink.Model;
            double d = (double)cell.Value;
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                d = m_alignment.ComputePosition(d);
            // The new end must lie above RelFrom and at most 1.0. For example, with RelFrom 0.3,
            // values in (0.3, 1.0] pass.
            if (d <= m_seg.RelFrom || d > 1.0)
                return false;

            int counter = 0;
            try
            {
                model.BeginUpdate();

                foreach (var pair in m_seg.m_features)
                {
                    foreach (var feature in pair.Value)
                    {
                        if (!CanEditFeature(feature))
                            continue; // ReadOnly

                        // Only extents ending exactly at RelTo are moved, and only if the new end
                        // stays above their own Start.
                        QuadriLineExtentAttribute lineExtent = UtilFunc.FindLineExtent(feature, m_seg.RefLink, m_seg.RelTo);
                        if (lineExtent != null && lineExtent.End == m_seg.RelTo && d > lineExtent.Start)
                        {
                            lineExtent.End = d;
                            ++counter;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
                return false;
            }
            finally
            {
                model.EndUpdate();
            }

            // As in SegmentFromController, no changes means a warning, a reset of the cells and a
            // false result.
            if (counter == 0)
            {
                SegmentEditorControl.UserLog.Warn(Resources.NoFetureAreUpdated);
                ResetCellValue();
                return false;
            }
            else
            {
                // saving modifications will be performed by calling save explicitly from client
                SegmentEditorControl.UserLog.InfoFormat(Resources.NumFeatureAreUpdated, counter);
                return true;
            }
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            double d;
            // The input is handled as in SegmentFromController.Validate, but the range check runs
            // against RelFrom and the 1.0 upper bound.
            if (e.FormattedValue is int)
                d = (int)e.FormattedValue;
            else if (e.FormattedValue is double)
                d = (double)e.FormattedValue;
            else if (! double.TryParse(e.FormattedValue.ToString(), out d))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }
            if (LinkSeqSettingManager.Instance.ShowPositionAsMeter)
                d = m_alignment.ComputePosition(d);
            if (d > m_seg.RelFrom && d <= 1.0)
                return true;
            else
            {
                if (d <= m_seg.RelFrom)
                    SegmentEditorControl.UserLog.Error(Resources.FromChainageSmallerThanTo);
                else
                    SegmentEditorControl.UserLog.Error(Resources.InvalidStationNumber);
                return false;
            }
        }
    }
}
