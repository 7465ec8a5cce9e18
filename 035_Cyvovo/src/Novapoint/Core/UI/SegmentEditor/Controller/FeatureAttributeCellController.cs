/*
 * Binds grid cells in the segment editor to one feature's data: attribute values, an unnamed
 * string cell, and the start and end stations of a line extent along an alignment. Each controller
 * pushes a model value into the cells it controls on reset or reload, and writes a cell value back
 * through Apply. Apply always wraps the model change in Model.BeginUpdate/EndUpdate and logs
 * rather than rethrows failures. The attribute factory picks a subclass from the attribute type,
 * and attribute cells find that type through the header cell in row 1 of their column.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    //------------------------------------------------------------------------
    public class FeatureAttributeCellController : FeatureCellController
    {
        /// <summary>
        /// The feature's attribute shown in the cell, or null when the feature has none for this
        /// column yet; Apply creates or deletes it as the cell is filled or cleared.
        /// </summary>
        public QuadriBaseAttribute Attribute;

        public FeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr)
            : base(feature)
        {
            Attribute = attr;
        }

        /// <summary>
        /// Looks up the attribute type through the header cell in row 1 of the same column, so that
        /// row must hold a header whose Tag carries the type or its controller.
        /// </summary>
        public static QuadriAttributeType GetAttrType(DataGridViewCell cell)
        {
            DataGridView dgv = cell.DataGridView;
            DataGridViewCell headerCell = dgv[cell.ColumnIndex, 1] as DataGridViewCell;
            return FeatureAttributeHeaderCellController.GetAttrType(headerCell);
        }

        /// <summary>
        /// Shows the attribute's value in every controlled cell, or a blank when no attribute
        /// exists, before the base reset runs.
        /// </summary>
        public override void ResetCellValue()
        {
            object val = (Attribute != null) ? Attribute.GetValue() : null;
            foreach (DataGridViewCell cell in m_controlledCells)
            {
                cell.Value = val;
            }
            base.ResetCellValue();
        }

        /// <summary>
        /// With no header given, the controller's own header is used; the cast requires an
        /// attribute header controller, and a missing header leaves the cells untouched.
        /// </summary>
        public override void ReloadAttribute(FeatureHeaderCellController headerCtrl)
        {
            if (headerCtrl == null) headerCtrl = GetHeaderController() as FeatureHeaderCellController;
            if (headerCtrl == null) return;

            Attribute = null;
            QuadriAttributeType at = ((FeatureAttributeHeaderCellController)headerCtrl).AttrType;
            // The lookup result replaces the old reference, so an attribute deleted from the
            // feature leaves Attribute null and the cells blank.
            Feature.Attributes.TryGetAttribute(at.Id, out Attribute);
            ResetCellValue();
        }

        public override void CellValueIsChanged(DataGridViewCell cell)
        {
            // A blank cell on a feature without this attribute is no change, so it is not passed
            // on to the base handler.
            if (cell.Value == null && Attribute == null) return;    //do nothing
            base.CellValueIsChanged(cell);
        }

        /// <summary>
        /// A plugin gets the first chance to apply the value; only when it declines is the
        /// feature's attribute set edited here.
        /// </summary>
        public override bool Apply(DataGridViewCell cell)
        {
            bool handled = false;
            if (Plugin != null) handled = Plugin.OnApplyValue(this, cell);
            if (handled) return true;
            
            if (Feature == null) return false;

            QuadriModel model = Feature.Model;
            try
            {
                // Every path below, including the early returns inside the try, ends the update in
                // the finally block.
                model.BeginUpdate();
                if (Attribute == null)
                {
                    // An empty cell on a missing attribute has nothing to write or delete, so
                    // nothing is applied.
                    if (UtilFunc.IsNull(cell.Value)) return false;
                    if (Feature != null)
                    {
                        QuadriAttributeType at = GetAttrType(cell);
                        // A new attribute is created from the column's type; if the header yields
                        // no type, Attribute stays null and Apply returns false.
                        if (at != null) Attribute = Feature.Attributes.CreateNewAttribute(at.Id);
                    }
                }

                if (Attribute != null)
                {
                    // Clearing the cell removes the attribute from the feature rather than storing
                    // an empty value.
                    if (UtilFunc.IsNull(cell.Value))
                    {
                        Feature.Attributes.DeleteAttribute(Attribute.GetId());
                        Attribute = null;
                    }
                    else Attribute.SetValue(cell.Value);
                    // Both the write and the delete count as applied, so the pending edit is
                    // cleared.
                    IsModified = false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Errors from the model are logged and reported as not applied instead of being
                // rethrown.
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
            }
            finally
            {
                model.EndUpdate();
            }
            return false;
        }

        /// <summary>
        /// Enum attributes take precedence over the value type; unsupported types log a warning and
        /// fall back to this plain controller. The cell is initialized only when one is given, so a
        /// controller can be built without a grid cell.
        /// </summary>
        public static FeatureAttributeCellController Create(DataGridViewCell cell, QuadriFeatureItem feature, QuadriAttributeType attrType, QuadriBaseAttribute attr)
        {
            FeatureAttributeCellController fCtrl = null;
            if (attrType.IsEnumAttribute) fCtrl = new EnumFeatureAttributeCellController(feature, attr);
            else
            {
                switch (attrType.ValueType)
                {
                    case QuadriAttributeValueType.Int:
                        fCtrl = new IntFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Double:
                        fCtrl = new DoubleFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.String:
                    case QuadriAttributeValueType.Text:
                        fCtrl = new StringFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Date:
                        fCtrl = new DateFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Time:
                        fCtrl = new TimeFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.DateTime:
                        fCtrl = new DateTimeFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Bool:
                        fCtrl = new BooleanFeatureAttributeCellController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Ref:
                        fCtrl = new AssociationFeatureAttributeController(feature, attr);
                        break;
                    case QuadriAttributeValueType.Group:
                        // A group is treated as an association only when its first sub-attribute
                        // type is a reference, so a group type needs at least one sub-type.
                        if (attrType.SubAttributeTypes[0].ValueType == QuadriAttributeValueType.Ref)
                        {
                            fCtrl = new AssociationFeatureAttributeController(feature, attr);
                        }
                        else
                        {
                            SegmentEditorControl.UserLog.WarnFormat(Resources.AttrTypeNotSupported, attrType.ValueType);
                            fCtrl = new FeatureAttributeCellController(feature, attr);
                        }
                        break;
                    default:
                        SegmentEditorControl.UserLog.WarnFormat(Resources.AttrTypeNotSupported, attrType.ValueType);
                        fCtrl = new FeatureAttributeCellController(feature, attr);
                        break;
                }
            }
            if (fCtrl != null && cell != null) fCtrl.InitCell(cell);

            return fCtrl;
        }
    }
    //------------------------------------------------------------------------
    public class FeatureLACellController : FeatureCellController
    {
        public FeatureLACellController(QuadriFeatureItem feature)
            : base(feature)
        {
        }

        /// <summary>
        /// Cells show text only, and the empty reload keeps whatever value they hold when
        /// attributes are reloaded.
        /// </summary>
        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.ValueType = typeof(string);
        }

        public override void ReloadAttribute(FeatureHeaderCellController headerCtrl)
        {
        }
    }
    //------------------------------------------------------------------------
    public abstract class FeatureStationCellController : FeatureCellController
    {
        protected QuadriRefLink m_refLink = null;
        protected AlignmentWraper m_alignment = null;
        /// <summary>
        /// A negative station marks that no line extent is present; such cells are shown blank.
        /// </summary>
        protected double m_stationValue = 0;

        public FeatureStationCellController(QuadriFeatureItem feature, QuadriRefLink refLink)
            : base(feature)
        {
            m_refLink = refLink;
        }

        public FeatureStationCellController(QuadriFeatureItem feature, AlignmentWraper alignment, double stationNumbers)
            : base(feature)
        {
            m_refLink = alignment.RefLink;
            m_alignment = alignment;
            m_stationValue = stationNumbers;
        }
        public QuadriRefLink RefLink
        {
            get { return m_refLink; }
        }

        public double StationNumber
        {
            get { return m_stationValue; }
        }

        public double RelatedPosition
        {
            // Converts the stored station to a position on the alignment, loading the alignment
            // first if needed.
            get { return Alignment.ComputePosition(m_stationValue); }
        }

        protected AlignmentWraper Alignment
        {
            get
            {
                // Loaded lazily from the cache by reference link when no alignment was passed in.
                if (m_alignment == null) m_alignment = AlignmentCache.GetAlignment(m_refLink);
                return m_alignment;
            }
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.ValueType = typeof(double);
            if (m_stationValue >= 0) cell.Value = m_stationValue;
            else cell.Value = null;
        }

        public override void ResetCellValue()
        {
            object val = null;
            if (m_stationValue >= 0) val = m_stationValue;
            foreach (DataGridViewCell cell in m_controlledCells)
            {
                cell.Value = val;
            }
            base.ResetCellValue();
        }
    }
    //------------------------------------------------------------------------
    public class FeatureStartStationCellController : FeatureStationCellController
    {
        QuadriLineExtentAttribute m_lineExt = null;
        /// <summary>
        /// The line extent must not be null, since its reference link and start position are read
        /// here.
        /// </summary>
        public FeatureStartStationCellController(QuadriFeatureItem feature, AlignmentWraper alignment, QuadriLineExtentAttribute lineExt)
            : base(feature, lineExt.RefLink)
        {
            m_alignment = alignment;
            m_lineExt = lineExt;
            m_stationValue = alignment.ComputeStation(lineExt.Start);
        }

        public override void ReloadAttribute(FeatureHeaderCellController headerCtrl)
        {
            if (m_refLink != null)
            {
                // Looks up the feature's line extent again for this reference link; when it is
                // gone, the station becomes -1 and the cells go blank.
                m_lineExt = UtilFunc.FindLineExtent(Feature, m_refLink);
                if (m_lineExt != null)
                {
                    if (m_alignment == null) m_alignment = AlignmentCache.GetAlignment(m_refLink);
                    m_stationValue = m_alignment.ComputeStation(m_lineExt.Start);
                }
                else m_stationValue = -1;
            }
            else m_stationValue = -1;
            
            ResetCellValue();
        }

        /// <summary>
        /// Accepts an int, a double or text that parses as a number, and takes the number as a
        /// station. The start is valid only from position 0 up to, but not at, the extent's end:
        /// with End 0.7, a station mapping to 0.7 is rejected and one mapping to 0.69 is accepted.
        /// </summary>
        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            if (Feature == null || m_refLink == null || m_lineExt == null) return false;

            double val = -1;
            if (e.FormattedValue is int) val = (double)((int)e.FormattedValue);
            else if (e.FormattedValue is double) val = (double)e.FormattedValue;
            else if (!double.TryParse(e.FormattedValue.ToString(), out val))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }

            AlignmentWraper alignment = Alignment;
            double pos = alignment.ComputePosition(val);
            if (pos < 0 || pos >= m_lineExt.End)
            {
                SegmentEditorControl.UserLog.Error(Resources.InvalidStationNumber);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The cell value is cast straight to double, relying on the double value type set in
        /// InitCell. The range is checked again so a start at or past the end is never written.
        /// </summary>
        public override bool Apply(DataGridViewCell cell)
        {
            if (Feature == null || m_refLink == null || m_lineExt == null) return false;

            QuadriModel model = Feature.Model;
            AlignmentWraper alignment = Alignment;

            if (cell.Value == null) return false;
            double val = (double)cell.Value;
            double pos = alignment.ComputePosition(val);
            if (pos < 0 || pos >= m_lineExt.End) return false;
            try
            {
                model.BeginUpdate();
                // The station is stored and the extent's start is moved to the new position inside
                // one model update.
                m_stationValue = val;
                m_lineExt.Start = pos;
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
            return true;
        }
    }

    //------------------------------------------------------------------------
    public class FeatureEndStationCellController : FeatureStationCellController
    {
        QuadriLineExtentAttribute m_lineExt = null;
        /// <summary>
        /// Mirrors the start controller but tracks the extent's end; the line extent must not be
        /// null.
        /// </summary>
        public FeatureEndStationCellController(QuadriFeatureItem feature, AlignmentWraper alignment, QuadriLineExtentAttribute lineExt)
            : base(feature, lineExt.RefLink)
        {
            m_alignment = alignment;
            m_lineExt = lineExt;
            m_stationValue = alignment.ComputeStation(lineExt.End);
        }

        /// <summary>
        /// Same reload as the start controller, reading the extent's end instead of its start.
        /// </summary>
        public override void ReloadAttribute(FeatureHeaderCellController headerCtrl)
        {
            if (m_refLink != null)
            {
                m_lineExt = UtilFunc.FindLineExtent(Feature, m_refLink);
                if (m_lineExt != null)
                {
                    if (m_alignment == null) m_alignment = AlignmentCache.GetAlignment(m_refLink);
                    m_stationValue = m_alignment.ComputeStation(m_lineExt.End);
                }
                else m_stationValue = -1;
            }
            else m_stationValue = -1;

            ResetCellValue();
        }

        /// <summary>
        /// The end must lie after the start and no further than position 1: with Start 0.2, a
        /// station mapping to 0.2 is rejected, and one mapping to 1.0 is accepted.
        /// </summary>
        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            if (Feature == null || m_refLink == null || m_lineExt == null) return false;
            double val = -1;
            if (e.FormattedValue is int) val = (double)((int)e.FormattedValue);
            else if (e.FormattedValue is double) val = (double)e.FormattedValue;
            else if (!double.TryParse(e.FormattedValue.ToString(), out val))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }

            AlignmentWraper alignment = Alignment;
            double pos = alignment.ComputePosition(val);
            if (pos <= m_lineExt.Start || pos > 1)
            {
                SegmentEditorControl.UserLog.Error(Resources.InvalidStationNumber);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes only a position past the extent's start and no greater than 1, rechecking the
        /// range that Validate enforces.
        /// </summary>
        public override bool Apply(DataGridViewCell cell)
        {
            if (Feature == null || m_refLink == null || m_lineExt == null) return false;

            QuadriModel model = Feature.Model;
            AlignmentWraper alignment = Alignment;

            if (cell.Value == null) return false;
            double val = (double)cell.Value;
            double pos = alignment.ComputePosition(val);
            if (pos <= m_lineExt.Start || pos > 1) return false;
            try
            {
                model.BeginUpdate();
                // The extent's end is set before the station value, so the station changes only
                // after the end was assigned.
                m_lineExt.End = pos;
                m_stationValue = val;
                IsModified = false;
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
            return true;
        }
    }
    //------------------------------------------------------------------------
}
