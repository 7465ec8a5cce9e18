using System;
using System.Drawing;

using Cyvovo.Core.UI.Utils;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// A class to serialize and deserialize the tunnel geology and Rock support task 2D
    /// </summary>
    public class TunnelGeologyAndRockSupportTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        /// <summary>
        /// The xml tag matching the TunnelGeologyAndRockSupportTaskSerializer class
        /// </summary>
        public const string TAG = "TunnelGeologyAndRockSupport";

        #region tasktype definition

        /// <summary>
        /// Initializes a new instance of the TunnelGeologyAndRockSupportTaskSerializer class.
        /// </summary>
        public TunnelGeologyAndRockSupportTaskSerializer()
            : base(CreateTaskTypeDefinition(), false)
        {
        }

        /// <summary>
        /// Create the task type definition
        /// </summary>
        private static TaskTypeDefinition CreateTaskTypeDefinition()
        {
            // Version recorded in the task type definition for this task.
            var taskType = new Version(1, 10);
            


            // The icon is built from the embedded SVG at 16 by 16 pixels each time a definition is
            // created.
            System.Drawing.Image TaskTypeTunnelGeoRock25 = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create()
            .ConvertSvgToBitmap_FromResource("PriveLiaGeoRock_svg", ConfigurationResources.PriveLiaGeoRock_svg, 16, 16);

            // Only the properties listed here are part of the task type; a new property definition
            // must be added to this array to be kept.
            return new TaskTypeDefinition(
                TAG,
                Resources.TunnelGeologyAndRockSupportTaskSerializer_NAME,
                Resources.TunnelGeologyAndRockSupportTaskSerializer_DESCRIPTION,
                TaskTypeTunnelGeoRock25, ConfigurationResources.PriveLiaGeoRock_svg,
                new[]
                    {
                        m_ConnectedTunnelTaskPropDef,
                        m_ConnectedShiftLogTaskPropDef,
                        m_FromProfileTaskPropDef,
                        m_ToProfileTaskPropDef,
                        m_MergeRegistrationTaskPropDef,
                        m_ConnectedMergeRegistrationIdTaskPropDef,
                        m_ImportPathTaskPropDef
                    }, 
                null, 
                false, 
                taskType);
        }
        #endregion

        #region task relations properties

        /// <summary>
        /// Gets or sets the TaskId of the connected tunnel task.
        /// </summary>
        public int TunnelTaskReference
        {
            get
            {
                // Single relation to one tunnel task, unlike the shift log relation, which may
                // hold several ids.
                return this.GetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef);
            }
            set
            {
                this.SetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the TaskId of the connected shiftlog task.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> ShiftLogTaskReference
        {
            get
            {
                // Several shift log tasks can be linked, so this returns a read-only collection of
                // task ids.
                return this.GetTaskRelationsProperty(m_ConnectedShiftLogTaskPropDef);
            }
            set
            {
                this.SetTaskRelationsProperty(m_ConnectedShiftLogTaskPropDef, value);
            }
        }
        /// <summary>
        /// Gets or sets the TaskId of the connected merge registration task.
        /// </summary>
        public int GeologyAndRockSupportTaskReference
        {
            get
            {
                // Reads the connected merge registration relation, despite the property's name.
                return this.GetSingleTaskRelationProperty(m_ConnectedMergeRegistrationIdTaskPropDef);
            }
            set
            {
                this.SetSingleTaskRelationProperty(m_ConnectedMergeRegistrationIdTaskPropDef, value);
            }
        }

        #endregion task relations properties

        #region regular properties
        /// <summary>
        /// Gets or sets the GeologyAndRockSupport from miter value.
        /// </summary>
        public double FromProfile
        {
            get
            {
                var plate = this.GetDoubleProperty(m_FromProfileTaskPropDef);
                // A missing value reads as 0, so a task with neither profile set reads as the
                // range from 0 to 0.
                if (plate == null)
                {
                    return 0;
                }

                return plate.Value;
            }

            set
            {
                this.SetDoubleProperty(m_FromProfileTaskPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the GeologyAndRockSupport to profile value.
        /// </summary>
        public double ToProfile
        {
            get
            {
                var plate = this.GetDoubleProperty(m_ToProfileTaskPropDef);
                // A missing value reads as 0; no check keeps this at or above FromProfile.
                if (plate == null)
                {
                    return 0;
                }

                return plate.Value;
            }

            set
            {
                this.SetDoubleProperty(m_ToProfileTaskPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the GeologyAndRockSupport MergeRegistrations value.
        /// </summary>
        public bool MergeRegistrations
        {
            get
            {
                var plate = this.GetBooleanProperty(m_MergeRegistrationTaskPropDef);
                // A missing value reads as false.
                if (plate == null)
                {
                    return false;
                }

                return plate.Value;
            }

            set
            {
                this.SetBooleanProperty(m_MergeRegistrationTaskPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the GeologyAndRockSupport ImportPath value.
        /// </summary>
        public string ImportPath
        {
            get
            {
                // Can return null when no path is stored.
                return this.GetStringProperty(m_ImportPathTaskPropDef);
            }

            set
            {
                this.SetStringProperty(m_ImportPathTaskPropDef, value);
            }
        }
        #endregion regilar properties

        #region task properties
        /// <summary>
        /// ConnectedTunnelTask Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedTunnelTaskPropDef = new TaskPropertyDefinition("ConnectedTunnelTask", Resources.ConnectedTunnelTask_PROPERTY_CAPTION, Resources.ConnectedTunnelTask_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);

        /// <summary>
        /// ConnectedShiftLogTask Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedShiftLogTaskPropDef = new TaskPropertyDefinition("ConnectedShiftLogTask", Resources.ConnectedShiftLogTask_PROPERTY_CAPTION, Resources.ConnectedShiftLogTask_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrong, true);

        /// <summary>
        /// GeologyAndRockSupport From Profile Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FromProfileTaskPropDef = new TaskPropertyDefinition("GeologyAndRockSupportFromProfileTask", Resources.GeologyAndRockSupportFromProfile_PROPERTY_CAPTION, Resources.GeologyAndRockSupportFromProfile_PROPERTY_DESCRIPTION, TaskPropertyType.Double, true);

        /// <summary>
        /// GeologyAndRockSupport To Profile Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ToProfileTaskPropDef = new TaskPropertyDefinition("GeologyAndRockSupportToProfileTask", Resources.GeologyAndRockSupportToProfile_PROPERTY_CAPTION, Resources.GeologyAndRockSupportToProfile_PROPERTY_DESCRIPTION, TaskPropertyType.Double, true);

        /// <summary>
        /// GeologyAndRockSupport MergeRegistrations Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_MergeRegistrationTaskPropDef = new TaskPropertyDefinition("GeologyAndRockSupportMergeRegistrationTask", Resources.GeologyAndRockSupportMergeRegistration_PROPERTY_CAPTION, Resources.GeologyAndRockSupportMergeRegistration_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, false);

        /// <summary>
        /// GeologyAndRockSupport ConnectedMergeRegistrationId Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedMergeRegistrationIdTaskPropDef = new TaskPropertyDefinition("ConnectedMergeRegistrationTask", Resources.ConnectedMergeRegistrationIdTask_PROPERTY_CAPTION, Resources.ConnectedMergeRegistrationIdTask_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, false);

        /// <summary>
        /// TunnelGeologyAndRockSupport ImportPath Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ImportPathTaskPropDef = new TaskPropertyDefinition("ImportPathTask", Resources.ImportPathTask_PROPERTY_CAPTION, Resources.ImportPathTask_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        #endregion task properties
    }
}
