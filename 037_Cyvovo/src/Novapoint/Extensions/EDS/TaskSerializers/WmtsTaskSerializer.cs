using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
	/// <summary>
	/// This class is responsible for serializing and deserializing "Wmts" tasks and documents.
	/// More specifically, the class ensures that data can be serialized to compliant QXP XML, and that the
	/// QXP XML can be deserialized back into an in-memory implementation of the "Wmts"-type task.
	/// </summary>
	/// <remarks>
	/// The methods and properties defined here are used by the document serializers only. They aren't
	/// intended for end-user usage. Their purpose is mainly to manipulate the in-memory representation of
	/// the task, and to create task descriptors that are recognizably different from those of other task
	/// types. The actual logic necessary to process a "Wmts" type task is defined in a separate
	/// class. <para></para>
	/// It is safe to reuse the same instance of this class to parse multiple XML documents. As a matter of
	/// fact, changes in the state of the variable could significantly affect the behavior of the code. You
	/// should be using an artifact instance at all times.
	/// 
	/// In terms of design patterns, this class is best described as a "builder".
	/// </remarks> 
	public class WmtsTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// Identifies an instance of this type.
		/// </summary>
		public const string TAG = "Wmts";

		/// <summary>
		/// This constant is used as "property name" for the Wmts URL setting.
		/// </summary>
		private const string URL_PROPERTY = "WMTSURL";

		/// <summary>
		/// This constant is used as "property name" for the Wmts Layer setting.
		/// </summary>
		private const string LAYER_PROPERTY = "LAYER";

		/// <summary>
		/// This constant is used as "property name" for the Wmts Style setting.
		/// </summary>
		private const string STYLE_PROPERTY = "Style";

		/// <summary>
		/// This constant is used as "property name" for the Wmts CRS setting.
		/// </summary>
		private const string CRS_PROPERTY = "CRS";

		/// <summary>
		/// This constant is used as "property name" for the Wmts format setting.
		/// </summary>
		private const string FORMAT_PROPERTY = "Format";

		/// <summary>
		/// This constant is used as "property name" for the Wmts query setting.
		/// Note that the property value must be a group feature.
		/// </summary>
		private const string WMSTARGETFEATURES_PROPERTY = "WMTSMODELQUERY";
		#endregion

		#region Fields
		/// <summary>
		/// This property defines all properties needed to make a Wmts url.
		/// </summary>
		private TaskPropertyDefinition m_UrlDefinition;

		/// <summary>
		/// This property defines all properties needed to make a Wmts url.
		/// </summary>
		private TaskPropertyDefinition m_Layer;

		/// <summary>
		/// This property defines all properties needed to make a Wmts url.
		/// </summary>
		private TaskPropertyDefinition m_Style;

		/// <summary>
		/// This property defines all properties needed to make a Wmts url.
		/// </summary>
		private TaskPropertyDefinition m_Format;

		/// <summary>
		/// This property defines all properties needed to make a Wmts url.
		/// </summary>
		private TaskPropertyDefinition m_CRS;


		/// <summary>
		/// This property defines a "task type" parameter named <code>"WMTSMODELQUERY"</code>, which stores
		/// an external selection matching a collection/grouping feature definition.
		/// </summary>
		private TaskPropertyDefinition m_WmtsTargetFeaturesDefinition;
		#endregion

		#region Initialisation and Run

		/// <summary>
		/// All Wmts definitions are created here, and the accessors below rely on this having run
		/// first.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			m_UrlDefinition = new TaskPropertyDefinition(URL_PROPERTY,
														 Resources.WmtsTaskUrlPropertyCaption,
														 Resources
															 .WmtsTaskUrlPropertyDescription,
														 TaskPropertyType.String);

			m_Layer = new TaskPropertyDefinition(LAYER_PROPERTY,
												 Resources
													 .WmtsTaskLayerPropertyCaption,
												 Resources
													 .WmtsTaskLayerPropertyDescription,
												 TaskPropertyType.String);

			m_Style = new TaskPropertyDefinition(STYLE_PROPERTY,
												 Resources
													 .WmtsSettingsLayerStylePropertyCaption,
												 Resources
													 .WmtsSettingsLayerStylePropertyDescription,
												 TaskPropertyType.String);


			// The CRS caption and description reuse the Wms resource strings, although the key
			// "CRS" belongs to this task type.
			m_CRS = new TaskPropertyDefinition(CRS_PROPERTY,
												Resources
													.WmsTaskCrsPropertyCaption,
												Resources
													.WmsTaskCrsPropertyDescription,
												TaskPropertyType.String);


			m_Format = new TaskPropertyDefinition(FORMAT_PROPERTY,
												 Resources
													 .WmtsTaskFormatPropertyCaption,
												 Resources
													 .WmtsTaskFormatPropertyDescription,
												 TaskPropertyType.String);

			// Only the target selection is marked as required; the URL, layer, style, format and
			// CRS settings use the constructor defaults.
			m_WmtsTargetFeaturesDefinition
				= new TaskPropertyDefinition(WMSTARGETFEATURES_PROPERTY,
											 Resources
												 .WmsTaskTargetFeaturesPropertyCaption,
											 Resources
												 .WmsTaskTargetFeaturesPropertyDescription,
											 TaskPropertyType.QuadriSelection,
											 browsable: true);

			// The array order differs from the field order, with format before CRS, and it sets
			// the order in which the properties are listed.
			return new TaskTypeDefinition(TAG,
										  Resources
											  .WmtsTaskTypeName,
										  Resources
											  .WmtsTaskTypeDescription,
										  Resources.WmtsTask_16,
										  new[]
										  {
											  m_UrlDefinition,
											  m_Layer,
											  m_Style,
											  m_Format,
											  m_CRS,
											  m_WmtsTargetFeaturesDefinition
										  });
		}

		#endregion

		/// <summary>
		/// Gets or sets the target features for the task.
		/// </summary>
		public QuadriSelection TargetFeatures
		{
			// This is read through the QuadriSelection accessors, which matches the type the
			// definition was declared with.
			get => GetSelection(m_WmtsTargetFeaturesDefinition);
			set => SetSelection(m_WmtsTargetFeaturesDefinition, value);
		}


		
		/// <summary>
		/// Gets or sets the Wmts url for the task.
		/// </summary>
		public string WmtsUrl
		{
			get => GetStringProperty(m_UrlDefinition);
			set => SetStringProperty(m_UrlDefinition, value);
		}


		/// <summary>
		/// Gets or sets the Wmts Layers for the task.
		/// </summary>
		public string Layer
		{
			get => GetStringProperty(m_Layer);
			set => SetStringProperty(m_Layer, value);
		}


		/// <summary>
		/// Gets or sets the Wmts Style for the task.
		/// </summary>
		public string Style
		{
			get => GetStringProperty(m_Style);
			set => SetStringProperty(m_Style, value);
		}


		/// <summary>
		/// Gets or sets the Crs for the task.
		/// </summary>
		public string Crs
		{
			get => GetStringProperty(m_CRS);
			set => SetStringProperty(m_CRS, value);
		}


		/// <summary>
		/// Gets or sets the format for the task.
		/// </summary>
		public string Format
		{
			get => GetStringProperty(m_Format);
			set => SetStringProperty(m_Format, value);
		}
	}
}
