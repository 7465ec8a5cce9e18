using System;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using CyvovoWebServices.VPS.Models.EasyAccess;
using Newtonsoft.Json;
using System.Linq;
using EasyAccess_DAL.Models;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
	/// <summary>
	/// This class is responsible for serializing and deserializing "Tms" tasks and documents.
	/// More specifically, the class ensures that data can be serialized to compliant QXP XML, and that the
	/// QXP XML can be deserialized back into an in-memory implementation of the "Tms"-type task.
	/// </summary>
	/// <remarks>
	/// The methods and properties defined here are used by the document serializers only. They aren't
	/// intended for end-user usage. Their purpose is mainly to manipulate the in-memory representation of
	/// the task, and to create task descriptors that are recognizably different from those of other task
	/// types. The actual logic necessary to process a "Tms" type task is defined in a separate
	/// class. <para></para>
	/// It is safe to reuse the same instance of this class to parse multiple XML documents. As a matter of
	/// fact, changes in the state of the variable could significantly affect the behavior of the code. You
	/// should be using an artifact instance at all times.
	/// 
	/// In terms of design patterns, this class is best described as a "builder".
	/// </remarks> 
	public class TmsTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// Identifies an instance of this type.
		/// </summary>
		public const string TAG = "TMS";

		/// <summary>
		/// This constant is used as "property name" for the Tms URL setting.
		/// </summary>
		private const string URL_PROPERTY = "TMSURL";

		/// <summary>
		/// This constant is used as "property name" for the Tms layers setting.
		/// </summary>
		private const string LAYERS_PROPERTY = "TMSLAYERS";

		/// <summary>
		/// This constant is used as "property name" for the Tms query setting.
		/// Note that the property value must be a group feature.
		/// </summary>
		private const string TmsTARGETFEATURES_PROPERTY = "TMSMODELQUERY";

		/// <summary>
		/// This constant is used as "property name" for the Easy Access project setting.
		/// </summary>
		private const string EAPROJECT_PROPERTY = "EAPROJECT";

		/// <summary>
		/// This constant is used as "property name" for the Easy Access Map setting.
		/// </summary>
		private const string EAMAP_PROPERTY = "EAMAP";
		#endregion

		#region Fields
		/// <summary>
		/// This property defines all properties needed to make a Tms url.
		/// </summary>
		private TaskPropertyDefinition m_UrlDefinition;

		/// <summary>
		/// This property defines all properties needed to make a Tms url.
		/// </summary>
		private TaskPropertyDefinition m_LayersDefinition;



		/// <summary>
		/// This property defines a "task type" parameter named <code>"TMSMODELQUERY"</code>, which stores
		/// an external selection matching a collection/grouping feature definition.
		/// </summary>
		private TaskPropertyDefinition m_TmsTargetFeaturesDefinition;

		/// <summary>
		/// This property defines a "task type" parameter named <code>"EAPROJECT"</code>, which stores
		/// a serialized format of the Easy Access project. Used for interpreting TMS data.
		/// </summary>
		private TaskPropertyDefinition m_EAProjectDefinition;


		/// <summary>
		/// This property defines a "task type" parameter named <code>"EAMAP"</code>, which stores
		/// a serialized format of the Easy Access map. Used for interpreting TMS data.
		/// </summary>
		private TaskPropertyDefinition m_EAMapDefinition;
		#endregion

		#region Initialisation and Run

		/// <summary>
		/// This builds the definitions the accessors depend on. The two Easy Access settings are
		/// hidden from the task pane because they hold JSON rather than user input.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			m_UrlDefinition = new TaskPropertyDefinition(URL_PROPERTY,
														 Resources.TmsTaskUrlPropertyCaption,
														 Resources
															 .TmsTaskUrlPropertyDescription,
														 TaskPropertyType.String);

			m_LayersDefinition = new TaskPropertyDefinition(LAYERS_PROPERTY,
															Resources
																.TmsTaskLayersPropertyCaption,
															Resources
																.TmsTaskLayersPropertyDescription,
															TaskPropertyType.String);


			// Although the field comment calls this an external selection, the definition is
			// created with the QuadriSelection type, and the accessor uses GetSelection.
			m_TmsTargetFeaturesDefinition
				= new TaskPropertyDefinition(TmsTARGETFEATURES_PROPERTY,
											 Resources
												 .TmsTaskTargetFeaturesPropertyCaption,
											 Resources
												 .TmsTaskTargetFeaturesPropertyDescription,
											 TaskPropertyType.QuadriSelection);



			// The caption and description are fixed literals rather than resources, which is
			// acceptable because the property is never shown in the pane.
			m_EAProjectDefinition = new TaskPropertyDefinition(EAPROJECT_PROPERTY,
															"Easy Access Project",
															"Project..",
															TaskPropertyType.String,
															browsable: false);
			m_EAMapDefinition = new TaskPropertyDefinition(EAMAP_PROPERTY,
															"Easy Access Map",
															"Map..",
															TaskPropertyType.String,
															browsable: false);


			return new TaskTypeDefinition(TAG,
										  Resources
											  .TmsTaskTypeName,
										  Resources
											  .TmsTaskTypeDescription,
										  Resources.TmsTask_16,
										  new[]
										  {
											  m_UrlDefinition,
											  m_LayersDefinition,
											  m_TmsTargetFeaturesDefinition,
											  m_EAProjectDefinition,
											  m_EAMapDefinition
										  });
		}

		#endregion

		/// <summary>
		/// Gets or sets the target features for the task.
		/// </summary>
		public QuadriSelection TargetFeatures
		{
			get => GetSelection(m_TmsTargetFeaturesDefinition);
			set => SetSelection(m_TmsTargetFeaturesDefinition, value);
		}


		
		/// <summary>
		/// Gets or sets the Tms url for the task.
		/// </summary>
		public string TmsUrl
		{
			get => GetStringProperty(m_UrlDefinition);
			set => SetStringProperty(m_UrlDefinition, value);
		}


		/// <summary>
		/// Gets or sets the Tms Layers for the task.
		/// </summary>
		public int TmsMap
		{
			// The value is stored under the TMSLAYERS key as an integer, even though that key's
			// definition is declared as a String property; an unset value reads as -1.
			get => (int)(GetIntegerProperty(m_LayersDefinition) ?? -1);
			set => SetIntegerProperty(m_LayersDefinition, value);
		}

		/// <summary>
		/// Gets or sets the Easy Access project of the task, stored in the task as JSON.
		/// </summary>
		public EasyAccessProject EasyAccessProject
		{
			get
			{
				// Only null counts as absent here; an empty or malformed string is handed straight
				// to Json.NET, which decides the result.
				var strProject = GetStringProperty(m_EAProjectDefinition);
				if(strProject != null)
					return JsonConvert.DeserializeObject<EasyAccessProject>(strProject);
				else
					return null;
			}
			set
			{
				// Assigning null serializes to the JSON text "null" rather than removing the
				// property, and reading that text back yields null.
				var strAsJson = JsonConvert.SerializeObject(value);
				SetStringProperty(m_EAProjectDefinition, strAsJson);
			}
		}

		/// <summary>
		/// Gets or sets the Easy Access map of the task, stored in the task as JSON.
		/// </summary>
		public Map EasyAccessMap
		{
			get
			{
				// This follows the same null rule as EasyAccessProject: a missing property gives a
				// null map without parsing anything.
				var strProject = GetStringProperty(m_EAMapDefinition);
				if(strProject != null)
					return JsonConvert.DeserializeObject<Map>(strProject);
				else
					return null;
			}
			set
			{
				// The whole map is serialized again on every assignment, so changing a returned
				// instance has no effect until it is assigned back.
				var strAsJson = JsonConvert.SerializeObject(value);
				SetStringProperty(m_EAMapDefinition, strAsJson);
			}
		}
	}
}
