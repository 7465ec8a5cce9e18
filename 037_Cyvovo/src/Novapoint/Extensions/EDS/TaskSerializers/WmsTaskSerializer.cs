using System.Collections.Generic;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
	/// <summary>
	/// This class is responsible for serializing and deserializing "Wms" tasks and documents.
	/// More specifically, the class ensures that data can be serialized to compliant QXP XML, and that the
	/// QXP XML can be deserialized back into an in-memory implementation of the "Wms"-type task.
	/// </summary>
	/// <remarks>
	/// The methods and properties defined here are used by the document serializers only. They aren't
	/// intended for end-user usage. Their purpose is mainly to manipulate the in-memory representation of
	/// the task, and to create task descriptors that are recognizably different from those of other task
	/// types. The actual logic necessary to process a "Wms" type task is defined in a separate
	/// class. <para></para>
	/// It is safe to reuse the same instance of this class to parse multiple XML documents. As a matter of
	/// fact, changes in the state of the variable could significantly affect the behavior of the code. You
	/// should be using an artifact instance at all times.
	/// 
	/// In terms of design patterns, this class is best described as a "builder".
	/// </remarks> 
	public class WmsTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// Identifies an instance of this type.
		/// </summary>
		public const string TAG = "Wms";

		/// <summary>
		/// This constant is used as "property name" for the Wms URL setting.
		/// </summary>
		private const string URL_PROPERTY = "WMSURL";

		/// <summary>
		/// This constant is used as "property name" for the Wms layers setting.
		/// </summary>
		private const string LAYERS_PROPERTY = "WMSLAYERS";

		/// <summary>
		/// This constant is used as "property name" for the Wms Crs setting.
		/// </summary>
		private const string CRS_PROPERTY = "WMSCRS";

		/// <summary>
		/// This constant is used as "property name" for the Wms query setting.
		/// Note that the property value must be a group feature.
		/// </summary>
		private const string WMSTARGETFEATURES_PROPERTY = "WMSMODELQUERY";

		/// <summary>
		/// This constant is used as "property name" for the Wms Crs set property.
		/// </summary>
		private const string CRSSET_PROPERTY = "WMSCRSSET";
		#endregion

		#region Fields
		/// <summary>
		/// This property defines all properties needed to make a Wms url.
		/// </summary>
		private TaskPropertyDefinition m_UrlDefinition;

		/// <summary>
		/// This property defines all properties needed to make a Wms url.
		/// </summary>
		private TaskPropertyDefinition m_LayersDefinition;

		/// <summary>
		/// This property defines all properties needed to make a Wms url.
		/// </summary>
		private TaskPropertyDefinition m_CrsDefinition;



		/// <summary>
		/// This property defines a "task type" parameter named <code>"WMSMODELQUERY"</code>, which stores
		/// an external selection matching a collection/grouping feature definition.
		/// </summary>
		private TaskPropertyDefinition m_WmsTargetFeaturesDefinition;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"WMSCRSSET"</code>, which is a
		/// list of the preset choices for the CRS of the task.
		/// </summary>
		private TaskPropertyDefinition m_CrsSetDefinition;
		#endregion

		#region Initialisation and Run

		/// <summary>
		/// This builds every Wms definition. The target selection is required, and the CRS set is a
		/// string list.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			m_UrlDefinition = new TaskPropertyDefinition(URL_PROPERTY,
														 Resources.WmsTaskUrlPropertyCaption,
														 Resources
															 .WmsTaskUrlPropertyDescription,
														 TaskPropertyType.String);

			m_LayersDefinition = new TaskPropertyDefinition(LAYERS_PROPERTY,
															Resources
																.WmsTaskLayersPropertyCaption,
															Resources
																.WmsTaskLayersPropertyDescription,
															TaskPropertyType.String);

			m_CrsDefinition = new TaskPropertyDefinition(CRS_PROPERTY,
														 Resources
															 .WmsTaskCrsPropertyCaption,
														 Resources
															 .WmsTaskCrsPropertyDescription,
														 TaskPropertyType.String);



			m_WmsTargetFeaturesDefinition
				= new TaskPropertyDefinition(WMSTARGETFEATURES_PROPERTY,
											 Resources
												 .WmsTaskTargetFeaturesPropertyCaption,
											 Resources
												 .WmsTaskTargetFeaturesPropertyDescription,
											 TaskPropertyType.QuadriSelection,
											 browsable: true);

			// This holds the preset CRS choices separately from the chosen CRS in WMSCRS, so a
			// value can be picked that is not in the list.
			m_CrsSetDefinition = new TaskPropertyDefinition(
				CRSSET_PROPERTY,
				Resources.WmsTaskCrsSetPropertyCaption,
				Resources.WmsTaskCrsSetPropertyDescription,
				TaskPropertyType.StringList);

			return new TaskTypeDefinition(TAG,
										  Resources
											  .WmsTaskTypeName,
										  Resources
											  .WmsTaskTypeDescription,
										  Resources.WmsTask_16,
										  new[]
										  {
											  m_UrlDefinition,
											  m_LayersDefinition,
											  m_CrsDefinition,
											  m_WmsTargetFeaturesDefinition,
											  m_CrsSetDefinition
										  });
		}

		#endregion

		/// <summary>
		/// Gets or sets the preset choices on the 'CRS' field.
		/// </summary>
		public List<string> CrsSet
		{
			// The list comes from the base-class accessor, so whether changing it in place
			// persists depends on that accessor; assigning the property again is the explicit way
			// to store a change.
			get => GetStringListProperty(m_CrsSetDefinition);
			set => SetStringListProperty(m_CrsSetDefinition, value);
		}

		/// <summary>
		/// Gets or sets the target features for the task.
		/// </summary>
		public QuadriSelection TargetFeatures
		{
			// This is declared as required, so the task is expected to carry a target selection in
			// addition to the URL settings.
			get => GetSelection(m_WmsTargetFeaturesDefinition);
			set => SetSelection(m_WmsTargetFeaturesDefinition, value);
		}



		/// <summary>
		/// Gets or sets the Wms url for the task.
		/// </summary>
		public string WmsUrl
		{
			get => GetStringProperty(m_UrlDefinition);
			set => SetStringProperty(m_UrlDefinition, value);
		}


		/// <summary>
		/// Gets or sets the Wms Layers for the task.
		/// </summary>
		public string WmsLayers
		{
			get => GetStringProperty(m_LayersDefinition);
			set => SetStringProperty(m_LayersDefinition, value);
		}


		/// <summary>
		/// Gets or sets the Wms Crs for the task.
		/// </summary>
		public string Crs
		{
			get => GetStringProperty(m_CrsDefinition);
			set => SetStringProperty(m_CrsDefinition, value);
		}
	}
}
