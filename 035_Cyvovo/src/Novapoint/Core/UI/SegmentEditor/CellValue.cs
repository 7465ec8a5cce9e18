namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    using System;
    using System.Windows.Forms;
    using log4net;
    using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;

    /// <summary>
    /// Store the value of a DataGridViewCell. Support un/redo operation. The way the value will be
    /// applied depends on the type of the DataGridViewCell.
    /// </summary>
    public class CellValue
    {
        /// <summary>
        /// The value after edited by the user.
        /// </summary>
        public object EditedValue = null; 

        /// <summary>
        /// Constructor.
        /// </summary>
        public CellValue() 
        {
        }

        /// <summary>
        /// Convert the CellValue to its string representation.
        /// </summary>
        /// <returns> The string representation.</returns>
        public override string ToString() 
        {
            // A null EditedValue means "not edited", so an empty string is shown.
            if (EditedValue == null) 
                return String.Empty;
            return EditedValue.ToString();
        }

        /// <summary>
        /// The virtual function to get or set the value. The derived class may implement it. Dont't call it from base class.
        /// </summary>
        /// <value> The value to be set.</value>
        public virtual object Value
        {
            // The base class has no original value, so only the edit is returned.
            get
            {
                return EditedValue;
            }
            set
            {
                EditedValue= value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the value has been modified bu user.
        /// </summary>
        public virtual bool IsModified
        {
            // Null is the "not edited" marker, so a value cannot be edited back to null and still
            // count as a change.
            get
            {
                return EditedValue != null;
            }
        }

        /// <summary>
        /// The virtual function to apply the value which will be stored in the cell. The derived may implement it. Dont
        /// call it from the base class.
        /// </summary>
        /// <param name="cell"> The cell.</param>
        public virtual void ApplyValue(DataGridViewCell cell)
        {
        }
    }

    /// <summary>
    /// The default cell value.
    /// </summary>
    public class DefaultCellValue : CellValue
    {
        /// <summary>
        /// Kept unchanged when the user edits; Value and ToString fall back to it only while
        /// EditedValue is null.
        /// </summary>
        public object OriginValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="orgVal"> The original value.</param>
        public DefaultCellValue(object orgVal)
        {
            OriginValue = orgVal;
        }

        /// <summary>
        /// Convert to its string representation.
        /// </summary>
        /// <returns> The string representation.</returns>
        public override string ToString()
        {
            // The edit wins over the original, so the grid shows the user's value before it is
            // applied.
            if (EditedValue != null)
                return EditedValue.ToString();
            else if (OriginValue != null)
                return OriginValue.ToString();
            return String.Empty;
        }

        /// <summary>
        /// Gets or sets the value. In 'set' method, the value pass into will overrite the OriginValue.
        /// </summary>
        /// <value> The value to be set.</value>
        public override object Value
        {
            get
            {
                if (EditedValue != null) 
                    return EditedValue;
                else if (OriginValue != null) 
                    return OriginValue;
                return null;
            }
            // Only EditedValue is written; OriginValue stays as given to the constructor.
            set
            {
                // Assigning null undoes the edit: Value then reports OriginValue again and
                // IsModified turns false.
                EditedValue = value;
            }
        }
    }

    /// <summary>
    /// The value of attribute cell.
    /// </summary>
    public class AttributeCellValue : CellValue
    {
        /// <summary>
        /// The attribute data may be null.
        /// </summary>
        public QuadriBaseAttribute Attr = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="a"> The attribute.</param>
        public AttributeCellValue(QuadriBaseAttribute a)
        {
            // May be null when the feature has no attribute of this type yet; ApplyValue then
            // looks it up or creates it.
            Attr = a;
        }

        /// <summary>
        /// Convert to its string representation.
        /// </summary>
        /// <returns> The string representation.</returns>
        public override string ToString()
        {
            // Without an edit the attribute's own text is shown, or an empty string when there is
            // no attribute.
            if (EditedValue == null)
            {
                if( Attr == null )
                    return String.Empty;
                return Attr.ToString();
            }            
            return EditedValue.ToString();
        }

        /// <summary>
        /// Gets or sets the value. When get the value, the value user edited will be returned first, then the value in attribute itself.
        /// </summary>
        /// <value> The value to be set.</value>
        public override object Value
        {
            // The edit takes priority over the stored attribute value, so the cell shows pending
            // changes before they are applied.
            get
            {
                if (EditedValue != null) 
                    return EditedValue;
                if (Attr != null) 
                    return Attr.GetValue();
                return null;
            }
            set
            {
                EditedValue = value;
            }
        }

        /// <summary>
        /// Writes the pending edit into the feature attribute. Nothing happens when there is no
        /// edit.
        /// </summary>
        public override void ApplyValue(DataGridViewCell cell)
        {
            if (EditedValue == null)
                return;

            // Any failure is logged to the user log and swallowed, so one bad cell does not stop
            // the other cells from being applied.
            try
            {
                // The attribute has to be resolved from the grid, because no attribute object was
                // given for this feature.
                if (Attr == null)
                {
                    DataGridView grid = cell.DataGridView;
                    // Row 1 of the same column holds the header cell whose Tag is the attribute
                    // type.
                    DataGridViewCell attrNameCell = grid[cell.ColumnIndex, 1];
                    QuadriAttributeType attrType = attrNameCell.Tag as QuadriAttributeType;
                    if (attrType == null)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().Name);
                        log.Error("Invalid attribute cell");
                        return;
                    }

                    // The cell's own Tag must be the feature that the row belongs to.
                    QuadriFeatureItem fItem = cell.Tag as QuadriFeatureItem;
                    if (fItem == null)
                    {
                        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().Name);
                        log.Error("Invalid attribute cell");
                        return;
                    }

                    // Create a new attribute when the attribute is invalid. This could be caused by that
                    // the attribute is just added into feature but never saved yet.
                    QuadriAttributeSet attrSet = fItem.Attributes;
                    // On success the out parameter fills Attr, so later calls skip this lookup. On
                    // failure a new attribute is created and kept in Attr.
                    if (!attrSet.TryGetAttribute(attrType.Id, out Attr))
                    {
                        Attr = attrSet.CreateNewAttribute(attrType.Id);
                    }
                }
                // The edit stays in EditedValue after it is written, so IsModified remains true.
                Attr.SetValue(EditedValue);
            }
            catch (Exception ex)
            {
                SegmentEditorControl.UserLog.Error(ex.Message, ex);
            }
        }

    }
}
