/*
 * Binds a DevExpress grid to a list of RowInfor objects whose columns are decided at run time.
 * RowInfoCollection implements ITypedList, so the grid asks it for property descriptors.
 * SetColumns builds one ColumnPropertyDescriptor per grid column, and each descriptor reads and
 * writes cells through the row's TryGetMember and TrySetMember for that column. SetColumns must
 * run before the grid asks for properties; until then GetItemProperties returns null. Clear drops
 * both the rows and the descriptors, while ClearData keeps the descriptors so the rows can be
 * refilled under the same columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core.UI.PropertyEditor;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	class ColumnPropertyDescriptor : PropertyDescriptor
	{
		private GridColumn m_col;
		private FeatureEditorControl m_featureEditor;
		public ColumnPropertyDescriptor(GridColumn col, FeatureEditorControl featureEditor)
			: base(col.FieldName, null)
		{
			m_col = col;
			m_featureEditor = featureEditor;
		}

		public override Type ComponentType
		{
			get { return typeof(RowInfor); }
		}

		public override bool IsReadOnly
		{
			// Expects the column's Tag to hold a ColumnInfo, which decides whether the cell is
			// editable.
			get { 
				var col = m_col.Tag as ColumnInfo;
				return col.ReadOnly; 
			}
		}

		public override Type PropertyType
		{
            get
            {
                return ((ColumnInfo)m_col.Tag).ColumnType;
               
            }
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>
		/// Returns null when the component is not a RowInfor or the row has no value for this
		/// column.
		/// </summary>
		public override object GetValue(object component)
        {
			var row = component as RowInfor;
			object result;
			if (row != null && row.TryGetMember(m_col, out result))
				return result;
			return null;
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
            try
            {
                // The finally block pairs BeginSetValue with EndSetValue on every write, including
                // writes that throw.
                m_featureEditor.BeginSetValue(component, m_col);

				var row = component as RowInfor;
				if (row != null)
				{
					// If the row cannot take the value, the method falls back to a property-set
					// feature for the row's feature. The feature must be of the column's extended
					// type. It is added as a new row tied to this row, the value is written there,
					// and the editor reloads.
					if (!row.TrySetMember(m_col, value))
					{
						var dataPopulator = m_featureEditor.DataPopulator;
						int typedFeatureType = dataPopulator.FindExtentedFeatureTypeForColumn(
							m_col, m_featureEditor.SelectedTemplate, component as Cyvovo.Novapoint.Core.QuadriModel);
						if (typedFeatureType != 0)
						{
							var pset = PropertySetFeatureWrapper.CreatePropertySetFeature(
								row.Feature, typedFeatureType, false);
							if (pset != null)
							{
								var addedRow = dataPopulator.AddRow(pset, row);
								addedRow.TrySetMember(m_col, value);
								m_featureEditor.Reload(ReloadReason.ObjectModified);
							}
						}
					}
				}
			}
            finally
            {
                m_featureEditor.EndSetValue(component, m_col);
            }
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

	/// <summary>
	/// This class is used to support dynamic bounded columns for DevExpress grid control.
	/// </summary>
	public class RowInfoCollection : List<RowInfor>, ITypedList
	{
		public void SetColumns(GridColumnCollection cols, FeatureEditorControl featureEditor)
		{
			// Descriptors are created in the same order as the grid columns.
			ColumnPropertyDescriptor[] des = new ColumnPropertyDescriptor[cols.Count];
			int i = 0;
			foreach (GridColumn col in cols)
			{
				des[i++] = new ColumnPropertyDescriptor(col, featureEditor);
			}

			m_propCol = new PropertyDescriptorCollection(des);
		}

		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			return m_propCol;
		}

		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			return string.Empty;
		}

		public void ClearData()
		{
			base.Clear();
		}

		/// <summary>
		/// Hides List.Clear with new. Only a call made through a RowInfoCollection reference also
		/// drops the descriptors; a call through a List&lt;RowInfor&gt; reference runs the base
		/// Clear.
		/// </summary>
		public new void Clear()
		{
			base.Clear();
			m_propCol = null;
		}

		public void RefreshData()
		{
			foreach (var row in this)
			{
				row.RefreshData();
			}
		}

		/// <summary>
		/// Places an external row after its owner and after any rows already attached to that
		/// owner; rows without an owner go to the end. Example: with [A, A1, A2, B], where A1 and
		/// A2 belong to A, inserting A3 for A starts scanning at index 1. The scan passes A1 and A2
		/// and stops at B, so A3 goes in at index 3 and 3 is returned.
		/// </summary>
		public int InsertRow(RowInfor row)
		{
			var ext = row.ExternalOf;
			if (ext != null)
			{
				int pivotIdx = this.IndexOf(ext);
				pivotIdx++;
				for (; pivotIdx < Count; pivotIdx++)
				{
					if (this[pivotIdx].ExternalOf != ext)
					{
						break;
					}
				}
				Insert(pivotIdx, row);
				return pivotIdx;
			}
			else
			{
				Add(row);
				return Count - 1;
			}
		}

		private PropertyDescriptorCollection m_propCol = null;
	}
}
