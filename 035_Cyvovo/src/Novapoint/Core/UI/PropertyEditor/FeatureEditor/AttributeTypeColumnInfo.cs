/*
 * Defines a grid column for one attribute type of a feature, used by a property editor that shows
 * feature rows. The attribute's value type decides the column's unbound type and .NET type, the
 * editor to create, whether the column is read-only, and which validation runs. Values are read
 * from and written to `row.Feature.Attributes` by attribute type id. A row with `ExternalOf` set
 * is handled two ways. A normal column forwards the call to that external row. A property-set
 * column acts on the row itself, and only when `ExternalOf` is set. `FieldName` joins the id and
 * the property-set flag, so the same attribute type can appear in two separate columns.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Cyvovo.Core.Application;
using System;
using System.Collections.Generic;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
    /// <summary>
    /// One column bound to a single `QuadriAttributeType`, flagged by whether it comes from a
    /// property set.
    /// </summary>
    public class AttributeTypeColumnInfo : ColumnInfo
    {
        public QuadriAttributeType AttrType;
        /// <summary>
        /// Chooses the property-set branch in `Caption`, `TryGetValue` and `TrySetValue` through
        /// `IsFromPSet`, and is part of `IndexingId`.
        /// </summary>
        private bool m_fromPset;

        public AttributeTypeColumnInfo(QuadriAttributeType attrType, bool fromPset)
            : base (TypeEnum.AttributeType)
        {
            AttrType = attrType;
            m_fromPset = fromPset;
        }

        public int Id
        {
            get { return AttrType.Id; }
        }

        /// <summary>
        /// The grid field name is the indexing id, so a plain column and a property-set column for
        /// the same attribute type get different field names.
        /// </summary>
        public override string FieldName
        {
            get { return IndexingId; }
        }

        /// <summary>
        /// Binary and Enum both become Object. Location, String, Text and any type not listed here,
        /// such as Link, fall back to String.
        /// </summary>
        public override UnboundColumnType ValueType
        {
            get 
            {
                switch (AttrType.ValueType)                
                {
                    case QuadriAttributeValueType.Binary:
                        return UnboundColumnType.Object;
                    case QuadriAttributeValueType.Boolean:
                        return UnboundColumnType.Boolean;
                    case QuadriAttributeValueType.Location:
                    case QuadriAttributeValueType.String:
                    case QuadriAttributeValueType.Text:
                        return UnboundColumnType.String;
                    case QuadriAttributeValueType.BinaryDateTime:
                        return UnboundColumnType.DateTime;
                    case QuadriAttributeValueType.Date:
                        return UnboundColumnType.DateTime;
                    case QuadriAttributeValueType.Numeric:
                        return UnboundColumnType.Decimal;
                    case QuadriAttributeValueType.Enum:
                        return UnboundColumnType.Object;
                    case QuadriAttributeValueType.Integer:
                        return UnboundColumnType.Integer;
                    case QuadriAttributeValueType.Time:
                        return UnboundColumnType.DateTime;
                    case QuadriAttributeValueType.DateTime:
                        return UnboundColumnType.DateTime;
                    default:
                        return UnboundColumnType.String;
                }                
            }
        }

        /// <summary>
        /// Numeric becomes double and Enum becomes `QuadriEnumValue`. Unlisted value types fall
        /// back to string, as in `ValueType`.
        /// </summary>
        public override Type ColumnType
        {
            get 
            {
                switch (AttrType.ValueType)
                {
                    case QuadriAttributeValueType.Binary:
                        return typeof(byte[]);
                    case QuadriAttributeValueType.Boolean:
                        return typeof(bool); 
                    case QuadriAttributeValueType.Location:
                    case QuadriAttributeValueType.String:
                    case QuadriAttributeValueType.Text:
                        return typeof(string);
                    case QuadriAttributeValueType.BinaryDateTime:
                        return typeof(DateTime);
                    case QuadriAttributeValueType.Date:
                        return typeof(DateTime);
                    case QuadriAttributeValueType.Numeric:
                        return typeof(double);
                    case QuadriAttributeValueType.Enum:
                        return typeof(QuadriEnumValue);
                    case QuadriAttributeValueType.Integer:
                        return typeof(int);
                    case QuadriAttributeValueType.Time:
                        return typeof(DateTime);
                    case QuadriAttributeValueType.DateTime:
                        return typeof(DateTime);
                    default:
                        return typeof(string);
                }
            }
        }

        /// <summary>
        /// The Enum combo box is created with no items, and `InitEditor` fills it for each row.
        /// Link gets a hyperlink editor. Every other value type uses the base editor.
        /// </summary>
        public override RepositoryItem CreateEditor()
        {
            switch (AttrType.ValueType)
            {
                case QuadriAttributeValueType.Enum:
                    RepositoryItemComboBox cb = new RepositoryItemComboBox();
                    return cb;    
                case QuadriAttributeValueType.Link:
                    RepositoryItemHyperLinkEdit link = new RepositoryItemHyperLinkEdit();
                    return link;
            }
            return base.CreateEditor();
        }

        /// <summary>
        /// Acts only when the editor is a `ComboBoxEdit`, and refills its items with the legal
        /// values of this attribute type as defined for the row's feature type.
        /// </summary>
        public override void InitEditor(RowInfor f, BaseEdit editor, DataPopulator dataPopulator, GridColumn col, Template template)
        {
            ComboBoxEdit combo = editor as ComboBoxEdit;
            if (combo != null)
            {
                QuadriModel model = f.Feature.Model;
                QuadriAttributeTypeSet attrTypeSet = null;
                // If the column does not belong to this row, the external row is tried next. If
                // that is missing or does not match either, the feature type comes from the data
                // populator instead.
                if (!f.IsColBelongToThis(this))
                {
                    f = f.ExternalOf;
                    if (null == f || !f.IsColBelongToThis(this))
                    {
                        QuadriFeatureTypeItem fType = null;
                        int extTypeId = dataPopulator.FindExtentedFeatureTypeForColumn(col, template, model);
                        // An id of 0 or an id not found in the project's feature types returns
                        // early, and the combo keeps whatever items it had.
                        if (extTypeId == 0 || !model.Project.FeatureTypes.TryGetValue(extTypeId, out fType))
                            return;

                        attrTypeSet = fType.AttributeTypes;
                    }
                }

                // Reached with the row's own feature, or with the external row after `f` was
                // replaced above.
                if (null == attrTypeSet)
                    attrTypeSet = f.Feature.FeatureType.AttributeTypes;

                // The attribute type is looked up again by id in the chosen feature type's set, so
                // the legal values come from that feature type. If no match is found, the items
                // stay unchanged.
                QuadriAttributeType attrType = attrTypeSet.Find(AttrType.Id);
                if (null != attrType)
                {
                    // Clearing first stops items left from a previously edited row from piling up.
                    combo.Properties.Items.Clear();
                    combo.Properties.Items.AddRange(attrType.LegalValues);
                }
            }
        }

        public override string Caption
        {
            get
            {
                // Property-set columns get a resource suffix after the name, so their caption
                // differs from a plain column for the same attribute.
                return IsFromPSet ? AttrType.Name + " " + Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AttrFromPset : AttrType.Name;
            }
        }

        /// <summary>
        /// Only Link and GeometryMeanAzimuth attributes are read-only.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                QuadriAttributeValueType valueType = AttrType.ValueType;
                if (valueType == QuadriAttributeValueType.Link ||
                        valueType == QuadriAttributeValueType.GeometryMeanAzimuth)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns false and leaves `result` unchanged when the row does not list this attribute
        /// type id or the feature has no such attribute. List values are wrapped so the grid cell
        /// shows a short summary.
        /// </summary>
        public override bool TryGetValue(RowInfor row, ref object result)
        {
            // A property-set column reads only rows that have an external row, and it reads from
            // the row's own feature, not from the external one.
            if (IsFromPSet)
            {
                if (row.ExternalOf != null)
                {
                    if (row.AttrTypeIds.Contains(AttrType.Id))
                    {
                        QuadriBaseAttribute attr;
                        if (row.Feature.Attributes.TryGetAttribute(AttrType.Id, out attr))
                        {
                            result = attr.GetValue();
                            QuadriAttributeList attrList = result as QuadriAttributeList;
                            if (attrList != null)
                                result = new ListWrapper(attrList);
                            return true;
                        }    
                    }
                }
            }
            else
            {
                // A normal column delegates to the external row. Because this is recursive, a
                // chain of `ExternalOf` links is followed to a row without one.
                if (row.ExternalOf != null)
                    return TryGetValue(row.ExternalOf, ref result);

                if (row.AttrTypeIds.Contains(AttrType.Id))
                {
                    QuadriBaseAttribute attr;
                    if (row.Feature.Attributes.TryGetAttribute(AttrType.Id, out attr))
                    {
                        result = attr.GetValue();
                        QuadriAttributeList attrList = result as QuadriAttributeList;
                        if (attrList != null)
                            result = new ListWrapper(attrList);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A non-null value creates the attribute if it is missing and then sets it. A null value
        /// deletes the attribute. Either way the result is true once the row lists this attribute
        /// type id.
        /// </summary>
        public override bool TrySetValue(RowInfor row, object value)
        {
            if (IsFromPSet)
            {
                if (row.ExternalOf != null)
                {
                    if (row.AttrTypeIds.Contains(AttrType.Id))
                    {
                        QuadriAttributeSet attrSet = row.Feature.Attributes;
                        if (value != null)
                        {
                            QuadriBaseAttribute attr;
                            if (!attrSet.TryGetAttribute(AttrType.Id, out attr))
                                attr = attrSet.CreateNewAttribute(AttrType.Id);

                            attr.SetValue(value);
                        }
                        else
                            attrSet.DeleteAttribute(AttrType.Id);

                        return true;
                    }
                }
            }
            else
            {
                // Follows the same `ExternalOf` forwarding as `TryGetValue`, so reads and writes
                // reach the same feature.
                if (row.ExternalOf != null)
                    return TrySetValue(row.ExternalOf, value);

                if (row.AttrTypeIds.Contains(AttrType.Id))
                {
                    QuadriAttributeSet attrSet = row.Feature.Attributes;
                    if (value != null)
                    {
                        QuadriBaseAttribute attr;
                        if (!attrSet.TryGetAttribute(AttrType.Id, out attr))
                            attr = attrSet.CreateNewAttribute(AttrType.Id);

                        attr.SetValue(value);
                    }
                    else
                        attrSet.DeleteAttribute(AttrType.Id);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the conversion error if there is one, otherwise a range message, otherwise null.
        /// For example, with a minimum of 0, a value of -5 gives the `SmallerThanMinVal` message
        /// built from -5 and 0. A null bound is not checked.
        /// </summary>
        protected string ValidateDouble(RowInfor row, object value)
        {
            double doubleValue;
            string error = ConvertToDouble(value, out doubleValue);
            if (error != null)
                return error;
            double? min = AttrType.GetDoubleMinValue();
            if (min != null && min > doubleValue)
                return String.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SmallerThanMinVal, doubleValue, min);
            double? max = AttrType.GetDoubleMaxValue();
            if (max != null && max < doubleValue)
                return String.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GreaterThanMaxVal, doubleValue, max);

            return null;
        }

        /// <summary>
        /// Works like `ValidateDouble` but uses the integer conversion and the integer bounds.
        /// </summary>
        protected string ValidateInt(RowInfor row, object value)
        {
            int intValue;
            string error = ConvertToInt(value, out intValue);
            if (error != null)
                return error;
            int? min = AttrType.GetIntMinValue();
            if (min != null && min > intValue)
                return String.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.SmallerThanMinVal, intValue, min);
            int? max = AttrType.GetIntMaxValue();
            if (max != null && max < intValue)
                return String.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.GreaterThanMaxVal, intValue, max);

            return null;
        }

        /// <summary>
        /// Only checks that the value converts to a `DateTime`; there is no range check.
        /// </summary>
        protected string ValidateDateTime(RowInfor row, object value)
        {
            DateTime dateTimeValue;
            string error = ConvertToDateTime(value, out dateTimeValue);
            if (error != null)
                return error;

            return null;
        }

        /// <summary>
        /// Any string value is reported as not an enum value. Any other value, including null,
        /// passes.
        /// </summary>
        protected string ValidateEnum(RowInfor row, object value)
        {           
            if (value is string)
                return String.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NotAnEnumValue, value);
            
            return null;
        }

        /// <summary>
        /// Only Numeric, Integer and Enum values are checked. Every other value type accepts any
        /// value.
        /// </summary>
        public override string Validate(RowInfor row, object value)
        {
            switch (AttrType.ValueType)
            {
                case QuadriAttributeValueType.Numeric:
                    return ValidateDouble(row, value);
                case QuadriAttributeValueType.Integer:
                    return ValidateInt(row, value);
                case QuadriAttributeValueType.Enum:
                    return ValidateEnum(row, value);
            }
            return null;
        }

        /// <summary>
        /// Virtual, so a subclass can change the branch taken in `Caption`, `TryGetValue` and
        /// `TrySetValue`. `IndexingId` reads the field directly instead.
        /// </summary>
        public virtual bool IsFromPSet
        {
            get { return m_fromPset; }
        }

        /// <summary>
        /// A bool formats as "True" or "False", so attribute type 42 from a property set gives
        /// "42_True".
        /// </summary>
        public static String GenerateIndexingId(int atId, bool fromPset)
        {
            return String.Format("{0}_{1}", atId, fromPset);
        }

        public String IndexingId
        {
            get { return GenerateIndexingId(Id, m_fromPset); }
        }

        /// <summary>
        /// Holds a `QuadriAttributeList` value so the grid shows a summary string for it.
        /// </summary>
        public class ListWrapper
        {
            private QuadriAttributeList m_list;

            public ListWrapper(QuadriAttributeList list)
            {
                m_list = list;
            }

            public QuadriAttributeList List
            {
                get{ return m_list; }
            }
            /// <summary>
            /// An empty list gives an empty string. A single element gives that element's object
            /// name. Three elements give "3 " followed by the Elements resource text.
            /// </summary>
            public override string ToString()
            {
                if (m_list.Count == 0)
                    return String.Empty;
                else if(m_list.Count == 1)
                    return ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(m_list.GetAttributeAt(0));

                return m_list.Count.ToString() + " " + Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Elements;
            }
        }
    }
}
