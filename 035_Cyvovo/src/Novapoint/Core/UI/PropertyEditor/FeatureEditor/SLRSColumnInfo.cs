/*
 * Defines grid columns that place a feature along a reference link: start station, end station,
 * link name, lane and side. Each class maps the row's LineExt to a cell value and back. When a row
 * has no LineExt, getting or setting a value returns false. Stations go through row.Alignment:
 * ComputeStation turns a link position into a station, and ComputePosition turns a station back
 * into a position. Start and End positions must stay ordered within 0 to 1. Each concrete class
 * exposes one shared static instance.
 */
using Cyvovo.Core.Application;
using DevExpress.XtraEditors.Repository;
using System;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using log4net;
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	/// <summary>
	/// SLRS columns are editable unless a subclass overrides ReadOnly, as the link name column
	/// does.
	/// </summary>
	public abstract class SLRSColumnInfo : ColumnInfo
	{
		protected SLRSColumnInfo(TypeEnum type) : base(type) { }

		public override bool ReadOnly
		{
			get
			{
				return false;
			}
		}
	}

	/// <summary>
	/// The location from the road station number which is the start of reference link.
	/// </summary>
	public class SLRSPositionColumnInfo : SLRSColumnInfo
	{
		protected SLRSPositionColumnInfo(TypeEnum type) : base(type) { }

		public override Type ColumnType
		{
			get
			{
				return typeof(double);
			}
		}

		public override UnboundColumnType ValueType
		{
			get
			{
				return UnboundColumnType.Decimal;
			}
		}

		/// <summary>
		/// An exception while computing a station is logged under the method's name, and the cell
		/// is reported as having no value.
		/// </summary>
		public override bool TryGetValue(RowInfor row, ref object result)
		{
            try
            {
                switch (this.Type)
                {
                    case TypeEnum.SLRS_StartStation:
                        if (row.LineExt != null)
                        {
                            result = row.Alignment.ComputeStation(row.LineExt.Start);
                            return true;
                        }
                        break;
                    case TypeEnum.SLRS_EndStation:
                        if (row.LineExt != null)
                        {
                            result = row.Alignment.ComputeStation(row.LineExt.End);
                            return true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(MethodInfo.GetCurrentMethod().Name).Error(ex.Message, ex);
            }
			return false;
		}

		public override bool TrySetValue(RowInfor row, object value)
		{
			if (row.LineExt == null) return false;

			var num = Convert.ToDouble(value);
			if (num < 0)
				return false;
			var pos = row.Alignment.ComputePosition(num);

			if (this.Type == TypeEnum.SLRS_StartStation)
			{
				if (pos >= row.LineExt.End || pos < 0)
					return false;
				row.LineExt.Start = pos;
			}
			else
			{
				if (pos <= row.LineExt.Start || pos > 1.0)
					return false;
				row.LineExt.End = pos;
			}
			return true;
		}

		/// <summary>
		/// Applies the same position ranges as TrySetValue but returns a message instead of a flag.
		/// A null result means the value is acceptable.
		/// </summary>
		public override string Validate(RowInfor row, object value)
		{
			double refPos;
			var err = ColumnInfo.ConvertToDouble(value, out refPos);
			if (err != null)
				return err;

			var num = row.Alignment.ComputePosition(refPos);
			if (this.Type == TypeEnum.SLRS_StartStation)
			{
				if (num >= row.LineExt.End || num < 0)
					return Resources.InvalidStationNumber;
			}
			else
			{
				if (num <= row.LineExt.Start || num > 1.0)
					return Resources.InvalidStationNumber;
			}
			return null;
		}

		/// <summary>
		/// Shared instances whose FieldName SectionFilter uses to find the station columns.
		/// </summary>
		public static readonly SLRSPositionColumnInfo StartStation = new SLRSPositionColumnInfo(TypeEnum.SLRS_StartStation);
		public static readonly SLRSPositionColumnInfo EndStation = new SLRSPositionColumnInfo(TypeEnum.SLRS_EndStation);
	}

	/// <summary>
	/// Refering line segment name.
	/// </summary>
	public class SLRSLineNameColumnInfo : SLRSColumnInfo
	{
		protected SLRSLineNameColumnInfo() : base(TypeEnum.SLRS_LinkSeqName) { }

		public override UnboundColumnType ValueType
		{
			get
			{
				return UnboundColumnType.String;
			}
		}

		public override Type ColumnType
		{
			get
			{
				return typeof(string);
			}
		}

		public override string Caption
		{
			get
			{
				return Resources.LinkSeqName;
			}
		}

		public override bool TryGetValue(RowInfor row, ref object result)
		{
			if (row.LineExt != null)
			{
				// The link name comes from the application's object info provider for the
				// referenced link.
				result = ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(row.LineExt.RefLink);
				return true;
			}
			else
			{
				return false;
			}
		}

		public override bool ReadOnly
		{
			get
			{
				return true;
			}
		}

		public static readonly SLRSLineNameColumnInfo LinkSeqName = new SLRSLineNameColumnInfo();
	}

	public class SLRSLaneColumnInfo : SLRSColumnInfo
	{
		protected SLRSLaneColumnInfo() : base(TypeEnum.SLRS_Lane) { }

		public override UnboundColumnType ValueType
		{
			get
			{
				return UnboundColumnType.String;
			}
		}

		public override Type ColumnType
		{
			get
			{
				return typeof(string);
			}
		}

		public override string Caption
		{
			get
			{
				return Resources.Link_Lane_Header;
			}
		}

		public override bool TryGetValue(RowInfor row, ref object result)
		{
			if (row.LineExt != null)
			{
				result = row.LineExt.Lane;
				return true;
			}
			return false;
		}

		public override bool TrySetValue(RowInfor row, object value)
		{
			if (row.LineExt == null) return false;

			// Any value is stored as its ToString text.
			row.LineExt.Lane = value.ToString();
			return true;
		}

		public static readonly SLRSLaneColumnInfo Lanes = new SLRSLaneColumnInfo();
	}

	/// <summary>
	/// On left side, or on right side, or crossing 
	/// </summary>
	public class SLRSSidePosColumnInfo : SLRSColumnInfo
	{
		public class SidePosValue
		{
			public QuadriSidePosition Value { get; private set; }
			public string Name { get; private set; }
			public SidePosValue(QuadriSidePosition val)
			{
                Value = val;
                // The display name is the resource string keyed by the enum member's name, in the
                // resources' current culture.
                Name = Resources.ResourceManager.GetString(val.ToString(), Resources.Culture); ;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		protected SLRSSidePosColumnInfo() : base(TypeEnum.SLRS_Side) { }

		public override UnboundColumnType ValueType
		{
			get
			{
				return UnboundColumnType.String;
			}
		}

		public override Type ColumnType
		{
			get
			{
				return typeof(QuadriSidePosition);
			}
		}

		public override string Caption
		{
			get
			{
				return Resources.SidePos;
			}
		}

		/// <summary>
		/// The lookup lists one entry per side value with its localized Name and stores the enum
		/// Value. That matches the direct cast in TrySetValue.
		/// </summary>
		public override RepositoryItem CreateEditor()
		{
			var editor = new RepositoryItemLookUpEdit();
			editor.DataSource = SidePosValues;
			editor.DisplayMember = "Name";
			editor.ValueMember = "Value";
			editor.Columns.Add(new LookUpColumnInfo("Name"));
			return editor;
		}

		public override bool TryGetValue(RowInfor row, ref object result)
		{
			if (row.LineExt != null)
			{
				result = row.LineExt.SidePosition;
				return true;
			}
			return false;
		}

		public override bool TrySetValue(RowInfor row, object value)
		{
			if (row.LineExt == null) return false;

			row.LineExt.SidePosition = (QuadriSidePosition)value;
			return true;
		}

		public static readonly SLRSSidePosColumnInfo Side = new SLRSSidePosColumnInfo();

		protected static List<SidePosValue> SidePosValues;
		/// <summary>
		/// Builds one SidePosValue for each value that GetEnumValues returns.
		/// </summary>
		static SLRSSidePosColumnInfo()
		{
			var enumType = typeof(QuadriSidePosition);
			var values = enumType.GetEnumValues();
			SidePosValues = new List<SidePosValue>(values.Length);
			foreach (var val in values)
				SidePosValues.Add(new SidePosValue((QuadriSidePosition)val));
		}
	}
}
