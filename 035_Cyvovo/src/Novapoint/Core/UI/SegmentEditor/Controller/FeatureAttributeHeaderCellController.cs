/*
 * Header cells of attribute columns in the segment editor: each one stores its controller in the
 * cell's Tag, shows the attribute type name and styles the column for the value type. Body cells
 * go back to this header for the attribute type, to fetch a feature's attribute and to create
 * their own cell controller. Create picks a subclass by enum flag and value type, mirroring the
 * cell controller factory, and cell ids pack a feature id with the attribute type id.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    //------------------------------------------------------------------------
    public abstract class FeatureHeaderCellController : HeaderCellController
    {
        /// <summary>
        /// Returns the value to show for a feature in this column and may set the feature through
        /// the ref parameter.
        /// </summary>
        public abstract object GetFeatureAttrValue(SegmentInfor segInfo, QuadriFeatureTypeItem fType, int fTypeIndex, ref QuadriFeatureItem feature);

        /// <summary>
        /// Builds the controller for a body cell from a feature and the value returned by
        /// GetFeatureAttrValue.
        /// </summary>
        public abstract CellController CreateCellController(DataGridViewCell cell, QuadriFeatureItem feature, object val);

        /// <summary>
        /// Gives each feature and column pair a numeric id.
        /// </summary>
        public abstract ulong GetCellFeatureId(DataGridViewCell cell, QuadriFeatureItem feature);
    }

    public class FeatureAttributeHeaderCellController : FeatureHeaderCellController
    {
        public QuadriAttributeType AttrType;
        public FeatureAttributeHeaderCellController(QuadriAttributeType attrType)
        {
            AttrType = attrType;
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // Storing the controller in Tag lets GetAttrType and body cells find the attribute
            // type from the header cell.
            cell.Tag = this;
            if ( AttrType!=null)  cell.Value = AttrType.Name;
            cell.ValueType = typeof(string);
        }

        /// <summary>
        /// Without segment info, the feature's attribute for this type is looked up directly and
        /// the attribute object itself is returned, or null if the feature or attribute is missing.
        /// With segment info, the lookup is delegated and also sets the feature.
        /// </summary>
        public override object GetFeatureAttrValue(SegmentInfor segInfo, QuadriFeatureTypeItem fType, int fTypeIndex, ref QuadriFeatureItem feature)
        {
            if (segInfo == null)
            {
                if (feature != null)
                {
                    QuadriAttributeSet atset = feature.Attributes;
                    QuadriBaseAttribute attr;
                    if (atset.TryGetAttribute(AttrType.Id, out attr)) return attr;
                }
                return null;
            }
            else return segInfo.GetAttribute(fType, fTypeIndex, AttrType, out feature);
        }

        public override CellController CreateCellController(DataGridViewCell cell, QuadriFeatureItem feature, object val)
        {
            // A value that is not an attribute becomes null, giving a controller with no
            // attribute.
            return FeatureAttributeCellController.Create(cell, feature, this.AttrType, val as QuadriBaseAttribute);
        }

        /// <summary>
        /// Puts the feature id in the upper 32 bits and the attribute type id in the lower 32, so
        /// any bits of the feature id above 32 are lost. For example feature 5 and type 7 give 5 ×
        /// 4294967296 + 7 = 21474836487.
        /// </summary>
        public static UInt64 GetCellFeatureId(QuadriFeatureItem feature, QuadriAttributeType at)
        {
            UInt64 id = (UInt64)feature.FeatureId;
            id <<= 32;
            // The lower 32 bits are zero after the shift, so adding the type id cannot carry into
            // the feature id.
            id += (UInt32)at.Id;
            return id;
        }

        public override ulong GetCellFeatureId(DataGridViewCell cell, QuadriFeatureItem feature)
        {
            return GetCellFeatureId(feature, AttrType);
        }

        /// <summary>
        /// The header's Tag may hold either its controller or the attribute type itself; anything
        /// else gives null.
        /// </summary>
        public static QuadriAttributeType GetAttrType(DataGridViewCell headerCell)
        {
            FeatureAttributeHeaderCellController headerCtrl = headerCell.Tag as FeatureAttributeHeaderCellController;
            if (headerCtrl != null) return headerCtrl.AttrType;

            return headerCell.Tag as QuadriAttributeType;
        }

        /// <summary>
        /// The two enum flags are passed only to the enum header controller. Unsupported types log
        /// a warning and fall back to a plain header, and the cell is initialized only when given.
        /// </summary>
        public static FeatureAttributeHeaderCellController Create(DataGridViewCell cell, QuadriAttributeType attrType, bool useAllEnumValue, bool useShortEnumValue)
        {
            FeatureAttributeHeaderCellController fCtrl = null;
            if (attrType.IsEnumAttribute) fCtrl = new EnumFeatureAttributeHeaderCellController(attrType, useAllEnumValue, useShortEnumValue);
            else
            {
                switch (attrType.ValueType)
                {
                    case QuadriAttributeValueType.Int:
                        fCtrl = new IntFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.Double:
                        fCtrl = new DoubleFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.String:
                    case QuadriAttributeValueType.Text:
                        fCtrl = new StringFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.Date:
                        fCtrl = new DateFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.Time:
                        fCtrl = new TimeFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.DateTime:
                        fCtrl = new DateTimeFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.Bool:
                        fCtrl = new BooleanFeatureAttributeHeaderCellController(attrType);
                        break;
                    case QuadriAttributeValueType.Ref:
                        fCtrl = new AssociationFeatureAttributeHeaderController(attrType);
                        break;
                    case QuadriAttributeValueType.Group:
                        // As in the cell factory, only a group whose first sub-type is a reference
                        // becomes an association column.
                        if (attrType.SubAttributeTypes[0].ValueType == QuadriAttributeValueType.Ref)
                        {
                            fCtrl = new AssociationFeatureAttributeHeaderController(attrType);
                        }
                        else
                        {
                            SegmentEditorControl.UserLog.WarnFormat(Resources.AttrTypeNotSupported, attrType.ValueType);
                            fCtrl = new FeatureAttributeHeaderCellController(attrType);
                        }
                        break;
                    default:
                        SegmentEditorControl.UserLog.WarnFormat(Resources.AttrTypeNotSupported, attrType.ValueType);
                        fCtrl = new FeatureAttributeHeaderCellController(attrType);
                        break;
                }
            }
            if (fCtrl != null && cell != null) fCtrl.InitCell(cell);

            return fCtrl;
        }
    }
    //------------------------------------------------------------------------
    public class IntFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public IntFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // The alignment is set on the whole column's default style, so all body cells in it
            // are right-aligned.
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
    }
    //------------------------------------------------------------------------
    public class DoubleFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public DoubleFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
    }
    //------------------------------------------------------------------------
    public class StringFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public StringFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
    }
    //------------------------------------------------------------------------
    public class DateFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public DateFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // Date columns are centered and formatted with the current UI culture's short date
            // pattern.
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cell.OwningColumn.DefaultCellStyle.Format = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
        }

        /// <summary>
        /// Builds a calendar column holding DateTime values, at least 100 pixels wide, so dates can
        /// be picked in the grid.
        /// </summary>
        public override DataGridViewColumn CreateColumn(string headerText)
        {
            DataGridViewCalendarColumn col = new DataGridViewCalendarColumn();
            col.CellTemplate = new DataGridViewCalendarCell();
            col.HeaderText = headerText;
            col.MinimumWidth = 100;
            col.ValueType = typeof(DateTime);
            return col;
        }
    }
    //------------------------------------------------------------------------
}
