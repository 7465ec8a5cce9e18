using System;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
	/// A task serializer for volume calculation task.
	/// </summary>
	public class SurfaceVolumeTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// Tag name for the volume calculation task in the config file.
		/// </summary>
		public const String TAG = "VolumeBetween2Surface";

		/// <summary>
		/// These key strings are the stored names, so renaming one makes previously saved values
		/// unreadable.
		/// </summary>
		private const String CROSS_SECTION_STEP_PROPERTY = "CROSS_SECTION_STEP_PROPERTY";
		private const String SURFACE1_PROPERTY = "SURFACE1_PROPERTY";
		private const String SURFACE2_PROPERTY = "SURFACE2_PROPERTY";
		private const String VOLUME_PROPERTY = "VOLUME_PROPERTY";

		#endregion

		#region Variables

		private TaskPropertyDefinition m_CrossSectionStepPropertyDefinition;
		private TaskPropertyDefinition m_Surface1PropertyDefinition;
		private TaskPropertyDefinition m_Surface2PropertyDefinition;
		private TaskPropertyDefinition m_VolumePropertyDefinition;

		private readonly String NAME = Resources.SurfaceVolumeTaskSerializer_NAME;
		private readonly String DESCRIPTION = Resources.SurfaceVolumeTaskSerializer_DESCRIPTION;

		#endregion

		#region Properties

		/// <inheritdoc />
		protected override TaskTypeDefinition InitializeDefinition()
		{
			m_Surface1PropertyDefinition = new TaskPropertyDefinition(SURFACE1_PROPERTY,
																	  Resources.SURFACE1_PROPERTY_CAPTION,
																	  Resources.SURFACE1_PROPERTY_DESCRIPTION,
																	  TaskPropertyType.NormalInputQuery);
			m_Surface2PropertyDefinition = new TaskPropertyDefinition(SURFACE2_PROPERTY,
																	  Resources.SURFACE2_PROPERTY_CAPTION,
																	  Resources.SURFACE2_PROPERTY_DESCRIPTION,
																	  TaskPropertyType.NormalInputQuery);
			// The volume is stored as a volume measurement, so its unit handling differs from the
			// length step below.
			m_VolumePropertyDefinition = new TaskPropertyDefinition(VOLUME_PROPERTY, 
                                                                  Resources.VOLUME_PROPERTY_CAPTION,
																  Resources.VOLUME_PROPERTY_DESCRIPTION,
																  MeasurementType.Volume,
																  true, true);
			m_CrossSectionStepPropertyDefinition = new TaskPropertyDefinition(CROSS_SECTION_STEP_PROPERTY,
																		 Resources.CROSS_SECTION_STEP_PROPERTY_CAPTION,
																		 Resources.CROSS_SECTION_STEP_PROPERTY_DESCRIPTION,
																		 MeasurementType.Length,
																		 true, true);

			// The array order is the order the properties appear in the task definition: both
			// surfaces first, then the volume and the step.
			TaskTypeDefinition definition = new TaskTypeDefinition(
				TAG, NAME, DESCRIPTION,
				new[]
				{
					m_Surface1PropertyDefinition,
					m_Surface2PropertyDefinition,
					m_VolumePropertyDefinition,
					m_CrossSectionStepPropertyDefinition
				});
			return definition;
		}

		/// <summary>
		/// Gets or sets CrossSectionStep.
		/// </summary>
		/// <value>
		/// The Cross Section Step.
		/// </value>
		public Double CrossSectionStep
		{
			get
			{
				var value = GetDoubleProperty(m_CrossSectionStepPropertyDefinition);
				// With no stored value the cross-section step reads as 0.1.
				return value == null ? 0.1 : value.Value;
			}
			set
			{
				SetDoubleProperty(m_CrossSectionStepPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets selection of Surface1 for between 2 surface calculation task.
		/// </summary>
		/// <value>
		/// The Surface1 selection.
		/// </value>
		public QuadriSelection Surface1
		{
			get
			{
				return GetSelection(m_Surface1PropertyDefinition);
			}
			set
			{
				SetSelection(m_Surface1PropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets selection of Surface2 for between 2 surface calculation task.
		/// </summary>
		/// <value>
		/// The Surface2 selection.
		/// </value>
		public QuadriSelection Surface2
		{
			get
			{
				return GetSelection(m_Surface2PropertyDefinition);
			}
			set
			{
				SetSelection(m_Surface2PropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the volume.
		/// </summary>
		/// <value>
		/// The volume.
		/// </value>
		public Double Volume
		{
			get
			{
				var volume = GetDoubleProperty(m_VolumePropertyDefinition);
				// An unset volume reads as 0.0, which cannot be told apart from a stored zero.
				return volume == null ? 0.0 : volume.Value;
			}
			set
			{
				SetDoubleProperty(m_VolumePropertyDefinition, value);
			}
		}

		#endregion
	}
}
