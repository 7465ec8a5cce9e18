/*
 * Holds the alignment-based properties shared by road task serializers: reference alignment GUID
 * and last-modified timestamp, chainage ranges, several build flags, and four lists of related
 * task ids. A derived class builds its own TaskTypeDefinition and passes it to the protected
 * constructor. The static SetupDefinition then appends sixteen property definitions to that same
 * instance before it is given to AlignmentBasedTaskSerializerBase. Each public property reads and
 * writes through the inherited typed Get/Set helpers using one of the static definitions below.
 * Unset values are mapped to defaults in the getters: false for flags, 0 for chainages, Guid.Empty
 * for the GUID, and a zero date or time part for the timestamp.
 */
using System;
using UnitTransformationWrapper = Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Core;
using QI = Cyvovo.Core.IO;
using System.Collections.ObjectModel;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Road Task Base Serializer.
    /// </summary>
    public abstract class RoadTaskSerializerBase : AlignmentBasedTaskSerializerBase
    {
        /// <summary>
        /// The four relation definitions use TaskPropertyType.TaskRelationStrong and are read and
        /// written as collections of task definition ids. Their keys contain a space, for example
        /// "ADDITIONALROADFORROADVR TASKS".
        /// </summary>
        private static readonly TaskPropertyDefinition m_AdditionalRoadForVRTasksPropDef =
           new TaskPropertyDefinition("ADDITIONALROADFORROADVR TASKS",
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.ADDITIONALROADFORROADVRTASKS_PROPERTY_CAPTION,
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.ADDITIONALROADFORROADVRTASKS_PROPERTY_DESCRIPTION,
                                             TaskPropertyType.TaskRelationStrong,
                                             true
                                             );

        /// <summary>
        /// The key "CONNECTEDTRENCH TASKS" backs ConnectedTrenchTaskDefinitionIds.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedTrenchTasksPropDef =
           new TaskPropertyDefinition("CONNECTEDTRENCH TASKS",
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.CONNECTEDTRENCHTASKS_PROPERTY_CAPTION,
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.CONNECTEDTRENCHTASKS_PROPERTY_DESCRIPTION,
                                             TaskPropertyType.TaskRelationStrong,
                                             true
                                             );
        /// <summary>
        /// The key "EXTERNALROAD TASKS" backs ExternalRoadTaskDefinitionIds.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ExternalRoadTasksPropDef =
           new TaskPropertyDefinition("EXTERNALROAD TASKS",
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.EXTERNALROADTASKS_PROPERTY_CAPTION,
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.EXTERNALROADTASKS_PROPERTY_DESCRIPTION,
                                             TaskPropertyType.TaskRelationStrong,
                                             true
                                             );
        /// <summary>
        /// The key "PRIMARYROAD TASKS" backs PrimaryRoadTaskDefinitionIds, a list kept separately
        /// from the external road ids.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PrimaryRoadTasksPropDef =
           new TaskPropertyDefinition("PRIMARYROAD TASKS",
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.PRIMARYROADTASKS_PROPERTY_CAPTION,
                                             Cyvovo.Novapoint.Core.IO.Properties.Resources.PRIMARYROADTASKS_PROPERTY_DESCRIPTION,
                                             TaskPropertyType.TaskRelationStrong,
                                             true
                                             );

        /// <summary>
        /// The GUID is stored as a String-typed property; ReferenceAlignmentTaskGuid converts to
        /// and from System.Guid.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentTaskGuidPropDef =
            new TaskPropertyDefinition("ReferenceAlignmentTaskGuid",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.String,
                                              true
                                              );

        /// <summary>
        /// This definition is given a length measurement type instead of a TaskPropertyType, and
        /// two true flags; the value is read and written as a double.
        /// </summary>
        private static readonly TaskPropertyDefinition m_StartChainagePropDef =
            new TaskPropertyDefinition("StartChainage",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_StartChainage_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_StartChainage_PROPERTY_DESCRIPTION,
                                              UnitTransformationWrapper.MeasurementType.Length,
                                              true,
                                              true
                                              );

        /// <summary>
        /// The key "EndChainage" pairs with StartChainage and is built the same way.
        /// </summary>
        private static readonly TaskPropertyDefinition m_EndChainagePropDef =
            new TaskPropertyDefinition("EndChainage",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_EndChainage_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_EndChainage_PROPERTY_DESCRIPTION,
                                              UnitTransformationWrapper.MeasurementType.Length,
                                              true,
                                              true
                                              );


        /// <summary>
        /// The last-modified timestamp is split into a Date-typed and a Time-typed property. Unlike
        /// most definitions here, neither passes the trailing boolean argument.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentLastModifiedDatePropDef =
            new TaskPropertyDefinition("ReferenceAlignmentLastModifiedDate",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_LastModifiedDate_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_LastModifiedDate_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Date
                                              );

        /// <summary>
        /// This is the time half of ReferenceAlignmentLastModified; it is read and written together
        /// with the date definition above.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentLastModifiedTimePropDef =
            new TaskPropertyDefinition("ReferenceAlignmentLastModifiedTime",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_LastModifiedTime_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_LastModifiedTime_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Time
                                              );

        /// <summary>
        /// The stored key is "FullChainageLength", while the public property that uses it is
        /// FullExtension.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FullExtensionPropDef =
            new TaskPropertyDefinition("FullChainageLength",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_FullExtension_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_FullExtension_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              true
                                              );

        /// <summary>
        /// Built with the four-argument constructor, like the date and time definitions.
        /// </summary>
        private static readonly TaskPropertyDefinition m_IsNewRoadToolPropDef =
            new TaskPropertyDefinition("IsNewRoadTool",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_IsNewRoadTool_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_IsNewRoadTool_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean
                                              );

        /// <summary>
        /// Passes false as the trailing flag, as IsChainageLimited and AcceptBuildErrors do,
        /// whereas most other definitions here pass true.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DoBuildPropDef =
            new TaskPropertyDefinition("DoBuild",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_DoBuild_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_DoBuild_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              false
                                              );

        /// <summary>
        /// The key "IsChainageLimited" is a flag stored separately from FullExtension; the two are
        /// not linked by any code in this class.
        /// </summary>
        private static readonly TaskPropertyDefinition m_IsChainageLimitedPropDef =
            new TaskPropertyDefinition("IsChainageLimited",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_IsChainageLimited_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_IsChainageLimited_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              false
                                              );

        /// <summary>
        /// This is a separate start and end pair from StartChainage and EndChainage, built with the
        /// same length measurement type and flags.
        /// </summary>
        private static readonly TaskPropertyDefinition m_StartChainageLimitedPropDef =
            new TaskPropertyDefinition("StartChainageLimited",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_StartChainageLimited_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_StartChainageLimited_PROPERTY_DESCRIPTION,
                                              UnitTransformationWrapper.MeasurementType.Length,
                                              true,
                                              true
                                              );

        /// <summary>
        /// The key "EndChainageLimited" pairs with StartChainageLimited.
        /// </summary>
        private static readonly TaskPropertyDefinition m_EndChainageLimitedPropDef =
            new TaskPropertyDefinition("EndChainageLimited",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_EndChainageLimited_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_EndChainageLimited_PROPERTY_DESCRIPTION,
                                              UnitTransformationWrapper.MeasurementType.Length,
                                              true,
                                              true
                                              );

        /// <summary>
        /// The key "AcceptBuildErrors" is a Boolean definition with a false trailing flag.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AcceptBuildErrorsPropDef =
            new TaskPropertyDefinition("AcceptBuildErrors",
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_AcceptBuildErrors_PROPERTY_CAPTION,
                                              Cyvovo.Novapoint.Core.IO.Properties.Resources.RoadDesignTool_AcceptBuildErrors_PROPERTY_DESCRIPTION,
                                              TaskPropertyType.Boolean,
                                              false
                                              );

        /// <summary>
        /// Constructs a new base serializer.
        /// </summary>
        protected RoadTaskSerializerBase(TaskTypeDefinition definition)
            : base(SetupDefinition(definition))
        {
        }

        /// <summary>
        /// Sequence of Ids of the related Road for Road VR tasks.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> AdditionalRoadForRoadVRTaskDefinitionIds
        {
            get
            {
                // Returns the related task definition ids stored under the relation key as a
                // read-only collection of ints.
                return GetTaskRelationsProperty(m_AdditionalRoadForVRTasksPropDef);
            }
            set
            {
                // The whole id list under this key is set from the collection passed in.
                SetTaskRelationsProperty(m_AdditionalRoadForVRTasksPropDef, value);
            }
        }

        /// <summary>
        /// Sequence of Ids of the related Trench tasks.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> ConnectedTrenchTaskDefinitionIds
        {
            get
            {
                // Reads the trench relation list from its own key, independent of the road
                // relation lists.
                return GetTaskRelationsProperty(m_ConnectedTrenchTasksPropDef);
            }
            set
            {
                SetTaskRelationsProperty(m_ConnectedTrenchTasksPropDef, value);
            }
        }

        /// <summary>
        /// Sequence of Ids of the related Road tasks.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> ExternalRoadTaskDefinitionIds
        {
            get
            {
                // Reads the external road relation list under "EXTERNALROAD TASKS".
                return GetTaskRelationsProperty(m_ExternalRoadTasksPropDef);
            }
            set
            {
                SetTaskRelationsProperty(m_ExternalRoadTasksPropDef, value);
            }
        }

        /// <summary>
        /// Task Definition Ids of the related Road tasks that required to create this primary road.
        /// This Definition Ids is in addition to ExternalRoadTaskDefinitionIds
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> PrimaryRoadTaskDefinitionIds
        {
            get
            {
                // Reads the primary road ids from "PRIMARYROAD TASKS"; these are kept apart from
                // ExternalRoadTaskDefinitionIds.
                return GetTaskRelationsProperty(m_PrimaryRoadTasksPropDef);
            }
            set
            {
                SetTaskRelationsProperty(m_PrimaryRoadTasksPropDef, value);
            }
        }

        /// <summary>
        /// Guid of the reference alignment task.
        /// </summary>
        public Guid ReferenceAlignmentTaskGuid
        {
            get
            {
                // The value is stored as text, so it must be parsed into a Guid on every read.
                var value = GetStringProperty(m_ReferenceAlignmentTaskGuidPropDef);
                // A null or empty stored string short-circuits to Guid.Empty instead of being
                // parsed.
                if (!string.IsNullOrEmpty(value))
                {
                    // The Guid(string) constructor throws a FormatException if the stored text is
                    // not in a recognized GUID format, so a malformed value surfaces as an
                    // exception from this getter.
                    return new Guid(value);
                }

                return Guid.Empty;
            }
            set
            {
                // Guid.ToString() gives the hyphenated default format, which the Guid(string)
                // constructor in the getter accepts, so a written value reads back unchanged.
                var stringValue = value.ToString();
                SetStringProperty(m_ReferenceAlignmentTaskGuidPropDef, stringValue);
            }
        }


        /// <summary>
        /// Start chainage of road model.
        /// </summary>
        public double StartChainage
        {
            get
            {
                // A null stored value reads as 0, so an unset start chainage cannot be told apart
                // from an explicit 0.
                return GetDoubleProperty(m_StartChainagePropDef) ?? 0;
            }
            set
            {
                SetDoubleProperty(m_StartChainagePropDef, value);
            }
        }


        /// <summary>
        /// End chainage of road model.
        /// </summary>
        public double EndChainage
        {
            get
            {
                // Null maps to 0, as StartChainage does.
                return GetDoubleProperty(m_EndChainagePropDef) ?? 0;
            }
            set
            {
                SetDoubleProperty(m_EndChainagePropDef, value);
            }
        }


        /// <summary>
        /// Last modification time of the reference alignment when this road model was created.
        /// </summary>
        public QuadriDateTime ReferenceAlignmentLastModified
        {
            get
            {
                // The date and time halves are read from two independent properties, so either one
                // can be missing while the other is present.
                var datePart = GetDateProperty(m_ReferenceAlignmentLastModifiedDatePropDef);
                var timePart = GetTimeProperty(m_ReferenceAlignmentLastModifiedTimePropDef);
                // Each missing half becomes 0 before the QuadriDateTime is built. For example, if
                // only the date was stored, the result carries that date with a time part of 0.
                return new QuadriDateTime(datePart ?? 0, timePart ?? 0);
            }
            set
            {
                // Writes both halves on every set; the date is written before the time, each to
                // its own property.
                SetDateProperty(m_ReferenceAlignmentLastModifiedDatePropDef, value.Date);
                SetTimeProperty(m_ReferenceAlignmentLastModifiedTimePropDef, value.Time);
            }
        }


        /// <summary>
        /// Determines whether to construct a road corresponding to the full extension of the reference alignment
        /// or only a portion of it.
        /// </summary>
        public bool FullExtension
        {
            get
            {
                // Null maps to false.
                return GetBooleanProperty(m_FullExtensionPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_FullExtensionPropDef, value);
            }
        }

        /// <summary>
        /// Is current task corresponding to road tool?
        /// </summary>
        public bool IsNewRoadTool
        {
            get
            {
                // Null maps to false, so a task that never stored this flag reads as false.
                return GetBooleanProperty(m_IsNewRoadToolPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_IsNewRoadToolPropDef, value);
            }
        }

        /// <summary>
        /// Determines if the road build should start up in the GUI.
        /// </summary>
        public bool DoBuild
        {
            get
            {
                // Null maps to false.
                return GetBooleanProperty(m_DoBuildPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_DoBuildPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets Start chainage Limited.
        /// </summary>
        /// <value>The start chainage(Limited).</value>
        public double StartChainageLimited
        {
            get
            {
                // Null maps to 0. This value is independent of StartChainage; nothing here keeps
                // the two in step.
                return GetDoubleProperty(m_StartChainageLimitedPropDef) ?? 0;
            }
            set
            {
                SetDoubleProperty(m_StartChainageLimitedPropDef, value);
            }
        }

        /// <summary>
        /// End chainage Limited.
        /// </summary>
        /// <value>The end chainage(Limited).</value>
        public double EndChainageLimited
        {
            get
            {
                // Null maps to 0.
                return GetDoubleProperty(m_EndChainageLimitedPropDef) ?? 0;
            }
            set
            {
                SetDoubleProperty(m_EndChainageLimitedPropDef, value);
            }
        }

        /// <summary>
        /// Determines whether to construct a road corresponding to the full extension of the reference alignment
        /// or only a portion of it(Limited).
        /// </summary>
        public bool IsChainageLimited
        {
            get
            {
                // Null maps to false.
                return GetBooleanProperty(m_IsChainageLimitedPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_IsChainageLimitedPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the Accept Build Errors.
        /// </summary>
        /// <value><c>true</c> if [accept build errors]; otherwise, <c>false</c>.</value>
        public bool AcceptBuildErrors
        {
            get
            {
                // Null maps to false.
                return GetBooleanProperty(m_AcceptBuildErrorsPropDef) ?? false;
            }
            set
            {
                SetBooleanProperty(m_AcceptBuildErrorsPropDef, value);
            }
        }

        /// <summary>
        /// Setup definition
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        private static TaskTypeDefinition SetupDefinition(TaskTypeDefinition definition)
        {
            // The AddProperty order here differs from the field declaration order: GUID,
            // chainages, timestamp, flags, limited chainages, then the four relation lists last.
            definition.AddProperty(m_ReferenceAlignmentTaskGuidPropDef);
            definition.AddProperty(m_StartChainagePropDef);
            definition.AddProperty(m_EndChainagePropDef);
            definition.AddProperty(m_ReferenceAlignmentLastModifiedDatePropDef);
            definition.AddProperty(m_ReferenceAlignmentLastModifiedTimePropDef);
            definition.AddProperty(m_IsNewRoadToolPropDef);
            definition.AddProperty(m_DoBuildPropDef);
            definition.AddProperty(m_IsChainageLimitedPropDef);
            definition.AddProperty(m_StartChainageLimitedPropDef);
            definition.AddProperty(m_EndChainageLimitedPropDef);
            definition.AddProperty(m_AcceptBuildErrorsPropDef);
            definition.AddProperty(m_FullExtensionPropDef);
            // The relation definitions are registered after all the scalar properties.
            definition.AddProperty(m_ExternalRoadTasksPropDef);
            definition.AddProperty(m_ConnectedTrenchTasksPropDef);
            definition.AddProperty(m_AdditionalRoadForVRTasksPropDef);
            definition.AddProperty(m_PrimaryRoadTasksPropDef);
            // Returns the caller's own instance, now holding the derived properties followed by
            // these sixteen.
            return definition;
        }


    }
}
