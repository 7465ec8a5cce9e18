/*
 * Supplies the header column for the segment grid's reference-system column and the read-only
 * cells that show where each segment lies. The header text depends on whether a linear reference
 * system exists for the active model. Each segment cell is filled in one of two ways. If the
 * link's model has no linear reference system, the segment is formatted through the alignment
 * reference system. Otherwise the segment's link extent is looked up as linear references and
 * their formatted texts are joined, with the net element id as a fallback when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class SLRSSegmentHeaderCellController : HeaderCellController
    {
        public override DataGridViewColumn CreateColumn(string headerText)
        {
            // Columns use the mergeable text box cell type with a fixed width of 200.
            return new DataGridViewTextBoxColumn
            {
                CellTemplate = new Cyvovo.Novapoint.Core.UI.Grid.MergableDataGridViewTextBoxCell(),
                HeaderText = headerText,
                Width = 200
            };
        }
        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // The header cell's Tag refers back to this controller.
            cell.Tag = this;
            // If there is no current model set, or the active model isn't a QuadriModel, null is
            // passed on to GetLinearReferenceSystem.
            QuadriModel model = ApplicationBase.DataManager.CurrentModelSet?.ActiveModel as QuadriModel;
            var linearReferenceSystem = SLRSManager.GetLinearReferenceSystem(model);
            if (linearReferenceSystem != null)
                cell.Value = Resources.SLRSTitle;
            else
                cell.Value = Resources.SLRSAligment;
            cell.ValueType = typeof(string);
        }

        public CellController CreateCellController(DataGridViewCell cell, SegmentInfor segment)
        {
            // Each segment cell gets its own controller, and the cell is initialised only when one
            // is given.
            SLRSSegmentCellController cc = new SLRSSegmentCellController { Segment = segment };
            if (cell != null)
                cc.InitCell(cell);
            return cc;
        }
    }

    public class SLRSSegmentCellController : CellController
    {
        public SegmentInfor Segment;

        /// <summary>
        /// Segment cells are never editable.
        /// </summary>
        public override bool CanEdit => false;

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);

            cell.ValueType = typeof(string);
            // If the segment has no reference link, the cell value is left unset.
            if (Segment.RefLink != null)
            {
                var linearReferenceSystem = SLRSManager.GetLinearReferenceSystem(Segment.RefLink.Model);
                // With no linear reference system for the link's model, the alignment system
                // formats the link and both relative positions.
                if(linearReferenceSystem == null)
                {
                    AlignmentLinearReferenceSystem slrs = SLRSManager.AlignmentSLRS;
                    cell.Value = slrs.Format(Segment.RefLink, Segment.RelFrom, Segment.RelTo);
                    return;
                }
                // When RelFrom is below RelTo, the extent spans both positions. Otherwise a
                // single-position extent at RelFrom is used; for example, RelFrom 0.4 and RelTo
                // 0.4 give a point at 0.4.
                Cyvovo.Novapoint.Core.LinearReferences.LinkExtent ext = Segment.RelFrom < Segment.RelTo ?
                        new Cyvovo.Novapoint.Core.LinearReferences.LinkExtent(Segment.RefLink.NetElementId, Segment.RelFrom, Segment.RelTo) :
                        new Cyvovo.Novapoint.Core.LinearReferences.LinkExtent(Segment.RefLink.NetElementId, Segment.RelFrom);

                List<Cyvovo.Novapoint.Core.LinearReferences.LinkExtent> exts =
                    new List<Cyvovo.Novapoint.Core.LinearReferences.LinkExtent>(1);
                exts.Add(ext);
                var lrSequences = linearReferenceSystem.FindLinearReferences(exts);

                if (lrSequences.Count > 0)
                {
                    List<string> lrSeqs = linearReferenceSystem.Format(lrSequences, Cyvovo.Novapoint.Core.LinearReferences.FormatDetailLevel.Default, Cyvovo.Novapoint.Core.LinearReferences.FormatOrder.FcfIncreasing);
                    // Formatted sequences are joined with " - ", so two results A and B show as "A
                    // - B".
                    string segment = string.Join(" - ", lrSeqs);
                    cell.Value = segment;
                }
                else
                    cell.Value = Segment.RefLink.NetElementId.ToString();
            }
        }
    }
}
