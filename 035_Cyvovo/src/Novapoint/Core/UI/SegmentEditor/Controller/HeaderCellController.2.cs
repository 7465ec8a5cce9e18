/*
 * Defines header controllers and cell controllers for the segment editor grid. Each typed header
 * controller builds the DataGridView column for its attribute kind (time, date-time, check box,
 * link, combo box or text box). Its InitCell sets alignment and format on the owning column. The
 * cell controllers hold a feature or reference link part and write edited values back between the
 * model's BeginUpdate and EndUpdate. RefLinkPartAttributeCellController.Create picks a typed
 * subclass from the attribute type. The link measurement header and cell controllers work as a
 * pair: the header builds combo items whose short value parses as an int, and the cell converts
 * between those items and the part's integer MeasurementMethod.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.ObjectCatalog;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    /// <summary>
    /// Keeps the column created by the base class and only changes its style, so time values are
    /// shown with the current UI culture's short time pattern.
    /// </summary>
    public class TimeFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public TimeFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // These settings go on the owning column's DefaultCellStyle, so they affect every cell
            // in the column, not only the header cell; they run after base.InitCell so they win
            // over anything the base sets there.
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cell.OwningColumn.DefaultCellStyle.Format = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortTimePattern;
        }
    }

    public class DateTimeFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public DateTimeFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Replaces the base column with a calendar column whose cells hold DateTime values, at
        /// least 100 pixels wide.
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

    public class BooleanFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        public BooleanFeatureAttributeHeaderCellController(QuadriAttributeType attrType)
            : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        public override DataGridViewColumn CreateColumn(string headerText)
        {
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();

            col.CellTemplate = new Grid.MergableDataGridViewCheckBoxCell();
            col.HeaderText = headerText;
            col.MinimumWidth = 30;
            col.Width = 30;
            col.FlatStyle = FlatStyle.Flat;
            // A nullable bool lets a cell hold an empty value that is distinct from an explicit
            // false.
            col.ValueType = typeof(bool?);
            return col;
        }
    }

    public class AssociationFeatureAttributeHeaderController : FeatureAttributeHeaderCellController
    {
        public AssociationFeatureAttributeHeaderController(QuadriAttributeType attrType) : base(attrType)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        public override DataGridViewColumn CreateColumn(string headerText)
        {
            DataGridViewLinkColumn col = new DataGridViewLinkColumn();

            col.CellTemplate = new MergableDataGridViewLinkCell();
            col.HeaderText = headerText;
            col.MinimumWidth = 100;
            col.LinkBehavior = LinkBehavior.HoverUnderline;
            // The link column stores plain int values; the underline appears only while hovering.
            col.ValueType = typeof(int);
            return col;
        }
    }

    public class EnumFeatureAttributeHeaderCellController : FeatureAttributeHeaderCellController
    {
        /// <summary>
        /// Chooses where CreateColumn takes its enum items: true uses the legal values of the
        /// global attribute type looked up by model and id, false uses the legal values of the
        /// attribute type given to the constructor.
        /// </summary>
        private bool m_useAllEnumValues = false;

        public bool UseShortValue = false;

        public EnumFeatureAttributeHeaderCellController(QuadriAttributeType attrType, bool useAllEnumValues, bool useShortValue) : base(attrType)
        {
            m_useAllEnumValues = useAllEnumValues;
            UseShortValue = useShortValue;
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        public override DataGridViewColumn CreateColumn(string headerText)
        {
            ReadOnlyCollection<QuadriEnumValue> enums = m_useAllEnumValues ? ObjectCatalogManager.Ins.GetGlobalAttrType(AttrType.Model, AttrType.Id).LegalValues : AttrType.LegalValues;
            // One ComboBoxItem per legal value, in the order the collection yields them.
            List<ComboBoxItem> items = new List<ComboBoxItem>(enums.Count);
            foreach (QuadriEnumValue enumVal in enums)
                items.Add(new ComboBoxItem(enumVal));

            // ValueType is read from enums[0], so at least one legal value is required.
            // ValueMember "Value" makes the cell value the QuadriEnumValue itself. DisplayMember
            // only chooses which ComboBoxItem property supplies the visible text.
            DataGridViewComboBoxColumn col = new DataGridViewComboBoxColumn()
            {
                CellTemplate = new MergableDataGridViewComboBoxCell(),
                HeaderText = headerText,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton,
                FlatStyle = FlatStyle.Flat,
                MinimumWidth = 100,
                DisplayStyleForCurrentCellOnly = true,
                AutoComplete = true,
                ValueType = enums[0].GetType(),
                DataSource = items,
                ValueMember = "Value",
                DisplayMember = UseShortValue ? "DisplayedShortValue" : "DisplayedFullValue"
            };

            return col;
        }

        /// <summary>
        /// Binding wrapper for the combo column; ValueMember and DisplayMember refer to its
        /// properties by name as strings, so renaming a property breaks the binding without a
        /// compile error.
        /// </summary>
        public class ComboBoxItem
        {
            private QuadriEnumValue m_val;

            public ComboBoxItem(QuadriEnumValue val)
            {
                m_val = val;
            }

            public QuadriEnumValue Value { get => m_val; }
            public string DisplayedFullValue => m_val.ToString();
            public string DisplayedShortValue
            {
                get
                {
                    // Falls back to the full text when the short value is not usable, so short
                    // display never shows an empty or unusable code.
                    if (m_val.ShortValueUsable)
                        return m_val.GetShortValue().ToString();
                    return DisplayedFullValue;
                }
            }

            public string DisplayedValue => m_val.GetValue().ToString();
        }
    }

    /// <summary>
    /// Header for an LA column identified by an integer index; the EnumLAType constructor simply
    /// casts the enum to that index.
    /// </summary>
    public class FeatureLAHeaderCellController : FeatureHeaderCellController
    {
        private int m_index;
        public FeatureLAHeaderCellController(int index)
        {
            m_index = index;
        }

        /// <summary>
        /// The header of the L or the A column.
        /// </summary>
        public FeatureLAHeaderCellController(EnumLAType type) : this((int)type)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // The header text is built from the index, e.g. index 2 gives "LA 2".
            cell.Value = "LA " + m_index.ToString();
            cell.OwningColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Always returns null whatever the arguments; the cell controller from
        /// CreateCellController receives only the feature.
        /// </summary>
        public override object GetFeatureAttrValue(SegmentInfor segInfo, QuadriFeatureTypeItem fType, int fTypeIndex, ref QuadriFeatureItem feature)
        {
            return null;
        }

        /// <summary>
        /// When cell is null the controller is returned without InitCell, so callers can create
        /// controllers before a cell exists.
        /// </summary>
        public override CellController CreateCellController(DataGridViewCell cell, QuadriFeatureItem feature, object val)
        {
            FeatureLACellController ctrl = new FeatureLACellController(feature);
            if (cell != null)
                ctrl.InitCell(cell);
            return ctrl;
        }

        /// <summary>
        /// Packs the feature id into the upper 32 bits and the LA index into the lower 32, giving
        /// each feature/index pair its own key. Example: FeatureId 5, index 1 gives 5 &lt;&lt; 32 =
        /// 21474836480, plus 1 = 21474836481. Bits of the feature id above 32 are shifted out, and
        /// the index is added without masking.
        /// </summary>
        public override ulong GetCellFeatureId(DataGridViewCell cell, QuadriFeatureItem feature)
        {
            ulong id = (ulong)feature.FeatureId;
            id <<= 32;
            id += (ulong)m_index;
            return id;
        }
    }

    public class FeatureNameCellController : FeatureCellController
    {
        public FeatureNameCellController(QuadriFeatureItem feature)
            : base(feature)
        {
        }

        /// <summary>
        /// Because editing is reported as unsupported, Apply here is reached only if a caller
        /// invokes it directly.
        /// </summary>
        public override bool CanEdit => false;// no support for editing feature name here

        public override bool Apply(DataGridViewCell cell)
        {
            // Nothing is written when there is no feature or the cell is empty.
            if (Feature == null || cell.Value == null) return false;
            QuadriModel model = Feature.Model;
            try
            {
                // EndUpdate in the finally block balances BeginUpdate even if setting the name
                // throws; unlike the ref link controllers, exceptions are not caught here and
                // reach the caller.
                model.BeginUpdate();
                Feature.Name = cell.Value.ToString();
                return true;
            }
            finally
            {
                model.EndUpdate();
            }
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            if (Feature != null)
                cell.Value = ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(Feature);
        }

        /// <summary>
        /// The header controller is ignored; reloading just recomputes the name for all cells.
        /// </summary>
        public override void ReloadAttribute(FeatureHeaderCellController headerCtrl)
        {
            ResetCellValue();
        }

        public override void ResetCellValue()
        {
            // The name is looked up once and copied into every controlled cell before the base
            // reset runs.
            string featureName = ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(Feature);
            foreach (DataGridViewCell cell in m_controlledCells)
                cell.Value = featureName;
            base.ResetCellValue();
        }
    }

    /// <summary>
    /// Base for controllers whose cells belong to a reference link part; the part is held in a
    /// public field so subclasses and callers can read or replace it.
    /// </summary>
    public class RefLinkPartBaseCellController : CellController
    {
        public QuadriRefLinkPart RefLinkPart = null;
        public RefLinkPartBaseCellController(QuadriRefLinkPart rlp)
        {
            RefLinkPart = rlp;
        }
    }

    public class RefLinkPartAttributeCellController : RefLinkPartBaseCellController
    {
        /// <summary>
        /// A null Attribute means the part has no value for this column yet; Apply creates the
        /// attribute on the first non-empty value and deletes it again when the value is cleared.
        /// </summary>
        public QuadriBaseAttribute Attribute = null;

        public RefLinkPartAttributeCellController(QuadriRefLinkPart rlp, QuadriBaseAttribute attr)
            :base(rlp)
        {
            Attribute = attr;
        }

        public static QuadriAttributeType GetAttrType(DataGridViewCell cell)
        {
            DataGridView grid = cell.DataGridView;
            // The attribute type is read from the controller of the cell in grid row 1 of the same
            // column, so this depends on the attribute header sitting in that row.
            DataGridViewCell headerCell = grid[cell.ColumnIndex, 1];
            return FeatureAttributeHeaderCellController.GetAttrType(headerCell);
        }

        public override void ResetCellValue()
        {
            object val = null;
            // With no attribute the value stays null, which clears every controlled cell.
            if (Attribute != null)
                val = Attribute.GetValue();

            foreach (DataGridViewCell cell in m_controlledCells)
            {
                cell.Value = val;
            }

            base.ResetCellValue();
        }

        public override bool CanEdit
        {
            // Editing is allowed only while the part exists, is alive and is not read-only.
            get => RefLinkPart != null && RefLinkPart.IsAlive && !RefLinkPart.IsReadOnly;
        }

        public override void CellValueIsChanged(DataGridViewCell cell)
        {
            // An empty cell with no attribute matches the stored state, so the change is not
            // passed on and the cell is not marked modified.
            if (cell.Value == null && Attribute == null) return;// same as before
            base.CellValueIsChanged(cell);
        }

        /// <summary>
        /// Four outcomes. With no attribute and an empty value, nothing is created and false is
        /// returned. With no attribute and a value, an attribute of the header's type is created
        /// and then set. With an attribute and an empty value, the attribute is deleted. Otherwise
        /// the value is stored. If the header gives no type, Attribute stays null and the method
        /// returns false.
        /// </summary>
        public override bool Apply(DataGridViewCell cell)
        {
            if (RefLinkPart == null) return false;
            QuadriModel model = RefLinkPart.Model;

            try
            {
                model.BeginUpdate();

                if (Attribute == null)
                {
                    // Returning from inside the try still runs EndUpdate in the finally block.
                    if (UtilFunc.IsNull(cell.Value))
                        return false;

                    QuadriAttributeType attrType = GetAttrType(cell);
                    if (attrType != null)
                        Attribute = RefLinkPart.Attributes.CreateNewAttribute(attrType.Id);// create a new attribute
                }

                if (Attribute != null)
                {
                    if (UtilFunc.IsNull(cell.Value))
                    {
                        RefLinkPart.Attributes.DeleteAttribute(Attribute.GetId());
                        Attribute = null;
                    }
                    else
                        Attribute.SetValue(cell.Value);
                    // The modified flag is cleared only on the success paths; after a logged
                    // exception the cell stays modified.
                    IsModified = false;
                    return true;
                }
            }
            catch (Exception e)
            {
                // Exceptions from creating, deleting or setting the attribute are logged and
                // turned into a false result instead of propagating.
                SegmentEditorControl.UserLog.Error(e.Message, e);
            }
            finally
            {
                model.EndUpdate();
            }
            return false;
        }

        /// <summary>
        /// Factory for typed controllers. The enum flag is tested before the value type, so an enum
        /// attribute always gets the enum controller whatever its underlying value type.
        /// </summary>
        public static RefLinkPartAttributeCellController Create(DataGridViewCell cell, QuadriRefLinkPart refLinkPart, QuadriAttributeType attrType, QuadriBaseAttribute attr)
        {
            RefLinkPartAttributeCellController ctrl = null;
            if (attrType.IsEnumAttribute)
                ctrl = new EnumRefLinkPartAttributeCellController(refLinkPart, attr);
            else
            {
                switch (attrType.ValueType)
                {
                    case QuadriAttributeValueType.Int32:
                        ctrl = new IntRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.Double:
                        ctrl = new DoubleRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.String:
                    case QuadriAttributeValueType.UTF8String:
                        ctrl = new StringRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.Date:
                        ctrl = new DateRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.Time:
                        ctrl = new TimeRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.DateTime:
                        ctrl = new DateTimeRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    case QuadriAttributeValueType.Boolean:
                        ctrl = new BooleanRefLinkPartAttributeCellController(refLinkPart, attr);
                        break;

                    default:
                        // Unsupported value types are logged as a warning and still get the
                        // untyped base controller, so the cell stays usable.
                        SegmentEditorControl.UserLog.WarnFormat(Resources.AttrTypeNotSupported, attrType.ValueType);
                        ctrl = new RefLinkPartAttributeCellController(refLinkPart, attr);
                        break;
                }
            }

            // InitCell runs only when a cell is supplied; otherwise the caller gets an
            // uninitialised controller.
            if(ctrl != null && cell != null)
                ctrl.InitCell(cell);
            return ctrl;
        }
    }

    /// <summary>
    /// Enum header for the measurement method. The base gets a null attribute type; the items come
    /// from configured valid values for the model, not from an attribute type.
    /// </summary>
    public class LinkMeasurementHeaderCellController : EnumFeatureAttributeHeaderCellController
    {
        private System.Collections.ObjectModel.ReadOnlyCollection<QuadriEnumValue> m_validValues = null;
        public LinkMeasurementHeaderCellController(QuadriModel model, bool useShortValue) : base(null, true, useShortValue)
        {
            m_validValues = SegmentEditorConfig.Instance.GetLinkMeasurementValidValues(model);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // Overwrites the header text with the measurement-method resource string after the
            // base has initialised the cell.
            cell.Value = Resources.Link_MeasureMethod_Header;
        }

        public override DataGridViewColumn CreateColumn(string headerText)
        {
            List<ComboBoxItem> items = null;
            // Only values whose trimmed short value (usable or not) parses as an int become items.
            // Example: " 3 " trims to "3" and is kept; "A" is dropped.
            if (m_validValues != null && 0 < m_validValues.Count)
            {
                items = new List<ComboBoxItem>(m_validValues.Count);
                foreach (QuadriEnumValue enumVal in m_validValues)
                {
                    string val = enumVal.GetUsableOrNotUsableShortValue().ToString().Trim();
                    int v;
                    if (int.TryParse(val, out v))
                        items.Add(new ComboBoxItem(enumVal));
                }
                // Valid values were configured, but none had a numeric short value, so the user is
                // warned before the text-column fallback.
                if (items.Count == 0)
                    SegmentEditorControl.UserLog.Warn(Resources.MeasurementMethodEnumMissingShortValue);
            }

            // With no usable items the column falls back to a 50-pixel text box holding the raw
            // int. LinkMeasurementCellController detects this case from cell.ValueType.
            if (items == null || items.Count == 0)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.CellTemplate = new MergableDataGridViewTextBoxCell();
                col.HeaderText = headerText;
                col.ValueType = typeof(int);
                col.Width = 50;
                return col;
            }

            // ValueType is taken from m_validValues[0], which is non-empty here because items
            // could only be filled from it.
            DataGridViewComboBoxColumn col2 = new DataGridViewComboBoxColumn()
            {
                CellTemplate = new MergableDataGridViewComboBoxCell(),
                HeaderText = headerText,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton,
                FlatStyle = FlatStyle.Flat,
                MinimumWidth = 40,
                DisplayStyleForCurrentCellOnly = true,
                AutoComplete = true,
                ValueType = m_validValues[0].GetType(),
                DataSource = items,
                ValueMember = "Value",
                DisplayMember = UseShortValue ? "DisplayedShortValue" : "DisplayedFullValue"
            };

            return col2;
        }

        /// <summary>
        /// Matches an integer against each value's trimmed short value by text, ignoring case.
        /// Example: 3 becomes "3" and matches a short value of " 3 ". Returns null when nothing
        /// matches. It needs m_validValues set, which holds whenever the combo column was built.
        /// </summary>
        public QuadriEnumValue FindValueByShortValue(int val)
        {
            string v = val.ToString();
            foreach (QuadriEnumValue enumVal in m_validValues)
                if (string.Compare(enumVal.GetUsableOrNotUsableShortValue().ToString().Trim(), v, true) == 0)
                    return enumVal;
            return null;
        }
    }

    /// <summary>
    /// Passes a null attribute to the base; the value lives in the part's MeasurementMethod rather
    /// than in its attribute collection.
    /// </summary>
    public class LinkMeasurementCellController : EnumRefLinkPartAttributeCellController
    {
        public LinkMeasurementCellController(QuadriRefLinkPart rlp, DataGridViewCell cell) : base(rlp, null)
        {
            if (cell != null)
                InitCell(cell);
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            if (RefLinkPart != null)
            {
                // An int value type means the header fell back to the text box column, so the raw
                // number is shown; otherwise the combo cell needs the matching enum value object.
                if (cell.ValueType == typeof(int))
                    cell.Value = RefLinkPart.MeasurementMethod;
                else
                {
                    // The cast requires this column's header controller to be a
                    // LinkMeasurementHeaderCellController; any other type throws
                    // InvalidCastException.
                    LinkMeasurementHeaderCellController hCell = (LinkMeasurementHeaderCellController)GetHeaderCell(cell);
                    cell.Value = hCell.FindValueByShortValue(RefLinkPart.MeasurementMethod);
                }
            }

        }

        public override bool Apply(DataGridViewCell cell)
        {
            if (RefLinkPart == null) return false;
            QuadriModel model = RefLinkPart.Model;

            try
            {
                model.BeginUpdate();
                int val = 0;
                // A combo cell holds a QuadriEnumValue, and its short value is parsed back to the
                // integer. A text box cell holds the int directly.
                QuadriEnumValue enumVal = cell.Value as QuadriEnumValue;
                if (enumVal != null)
                {
                    string v = enumVal.GetUsableOrNotUsableShortValue().ToString().Trim();
                    // A non-numeric short value makes int.Parse throw; like an empty text cell
                    // failing the int cast, it ends in the catch below and a false result.
                    val = int.Parse(v);
                }
                else
                    val = (int)cell.Value;
                // The result is written to the part's MeasurementMethod property, not to an
                // attribute.
                RefLinkPart.MeasurementMethod = val;
                IsModified = false;
                return true;
            }
            catch (Exception e)
            {
                SegmentEditorControl.UserLog.Error(e.Message, e);
            }
            finally
            {
                model.EndUpdate();
            }
            return false;
        }
    }
}
