/*
 * Describes the project root task type, tagged ProjectRoot, with two properties: a selection query
 * and a free-text feature shape request. The Selection and FeatureShapeRequest accessors read and
 * write through the property definitions that InitializeDefinition stores in the fields, so they
 * depend on that method having run first.
 */
using System;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
	public class ProjectRootTaskSerializer : TaskSerializerBase
	{
		public const String TAG = "ProjectRoot";

		/// <summary>
		/// Null until InitializeDefinition assigns it; the Selection accessors pass it to the base
		/// GetSelection and SetSelection helpers.
		/// </summary>
		private TaskPropertyDefinition m_SelectionPropertyDefinition;
		public QuadriSelection Selection
		{
			get { return GetSelection(m_SelectionPropertyDefinition); }
			set { SetSelection(m_SelectionPropertyDefinition, value); }
		}

		private TaskPropertyDefinition m_FeatureShapeRequestDefinition;

		public string FeatureShapeRequest
		{
			get { return this.GetStringProperty(m_FeatureShapeRequestDefinition); }
			set { this.SetStringProperty(m_FeatureShapeRequestDefinition, value); }
		}

		protected override TaskTypeDefinition InitializeDefinition()
		{
			string sName = "Selection";
			m_SelectionPropertyDefinition = new TaskPropertyDefinition("SELECTION", sName, sName, TaskPropertyType.NormalInputQuery);

			string sFeatureShapeRequestName = "Feature shape request";
			m_FeatureShapeRequestDefinition = new TaskPropertyDefinition("FEATURESHAPEREQUEST", sFeatureShapeRequestName, sFeatureShapeRequestName, TaskPropertyType.String);

			TaskPropertyDefinition[] definitions =
				new TaskPropertyDefinition[] {
				m_SelectionPropertyDefinition
                , m_FeatureShapeRequestDefinition
			};

			return new TaskTypeDefinition(TAG
				, "Project"
				, "Root of a Beldalio Project"
				, null
				, definitions);
		}
	}
}
