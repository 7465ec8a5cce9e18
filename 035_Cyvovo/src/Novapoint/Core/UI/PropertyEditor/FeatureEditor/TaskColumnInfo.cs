/*
 * A read-only grid column listing the names of the task definitions a feature belongs to, joined
 * with "; ". For example, tasks named A and B show as "A; B". A feature with no tasks yields no
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	public class TaskColumnInfo : ColumnInfo
	{
		protected TaskColumnInfo(TypeEnum type) : base(type) { }
	}

	public class TaskNameColumnInfo : TaskColumnInfo
	{
		protected TaskNameColumnInfo() : base(TypeEnum.TaskName) { }

		public override bool ReadOnly
		{
			get
			{
				return true;
			}
		}
		
		public override Type ColumnType
		{
			get
			{
				return typeof(string);
			}
		}

		public override UnboundColumnType ValueType
		{
			get
			{
				return UnboundColumnType.String;
			}
		}

		public override string Caption
		{
			get
			{
				return Resources.TaskName;
			}
		}

		public override bool TryGetValue(RowInfor row, ref object result)
		{
            // An external row shows the tasks of its owning row's feature rather than its own.
            QuadriFeatureItem feature = row.ExternalOf != null ? row.ExternalOf.Feature : row.Feature;
            QuadriModel model = feature.Model;
			var taskDefs = model.TaskTree.GetTaskDefinitions(feature.FeatureId);
			if (taskDefs == null || taskDefs.Count == 0)
			{
				return false;
			}

			var names = new List<string>(taskDefs.Count);
			foreach (var td in taskDefs)
				names.Add(td.Name);

			result = String.Join("; ", names);
			return true;
		}

		public static readonly TaskNameColumnInfo TaskName = new TaskNameColumnInfo();
	}
}
