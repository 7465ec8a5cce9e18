/*
 * Defines the orthophoto task type as four properties (a string array of orthophoto paths, a cache
 * path, a model GUID string and a target feature query) and gives typed access to their values.
 * InitializeDefinition builds each property definition, keeps it in a field and returns them all
 * in a TaskTypeDefinition under TAG. The public properties then read and write values through the
 * base class helpers, keyed by those same stored definitions. The definition fields stay null
 * until InitializeDefinition has run, so the accessors depend on it being called first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EDS.Properties;

namespace Cyvovo.Novapoint.Extensions.EDS.TaskSerializers
{
    public class OrthophotoTaskSerializer : TaskSerializerBase
    {
        #region Constants
        /// <summary>
        /// Type key handed to the TaskTypeDefinition built in InitializeDefinition.
        /// </summary>
        public const String TAG = "Ortophoto";

        /// <summary>
        /// Each *_PROPERTY string is the key of the TaskPropertyDefinition held in the field that
        /// follows it.
        /// </summary>
        private const String PATHS_PROPERTY = "ORTOPHOTOPATHS";
        private TaskPropertyDefinition m_OrthophotoPathsDefinition;

        private const String CACHEPATH_PROPERTY = "ORTOPHOTOCACHEPATH";
        private TaskPropertyDefinition m_CachePathDefinition;

        private const String ORTHOPHOTOMODELGUID_PROPERTY = "ORTOPHOTOMODELGUID";
        private TaskPropertyDefinition m_OrthophotoModelGuidDefinition;

        private const String ORTHOPHOTOTARGETFEATURES_PROPERTY = "ORTOPHOTOMODELQUERY";
        private TaskPropertyDefinition m_OrthophotoTargetFeaturesDefinition;
        #endregion

        /// <summary>
        /// Besides returning the type definition, this assigns all four definition fields that the
        /// accessors below read.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            m_OrthophotoPathsDefinition = new TaskPropertyDefinition(PATHS_PROPERTY,
                Resources.OrthophotoPathsPropertyCaption,
                Resources.OrthophotoPathsPropertyDescription, TaskPropertyType.StringArray);
            m_CachePathDefinition = new TaskPropertyDefinition(CACHEPATH_PROPERTY,
                Resources.OrthophotoTaskCachePathPropertyCaption,
                Resources.OrthophotoTaskCachePathPropertyDescription
                , TaskPropertyType.String);
            m_OrthophotoModelGuidDefinition = new TaskPropertyDefinition(ORTHOPHOTOMODELGUID_PROPERTY,
                Resources.OrthophotoTaskModelGuidPropertyCaption,
                Resources.OrthophotoTaskModelGuidPropertyDescription, TaskPropertyType.String);
            m_OrthophotoTargetFeaturesDefinition = new TaskPropertyDefinition(ORTHOPHOTOTARGETFEATURES_PROPERTY,
                Resources.OrthophotoTaskTargetFeaturesPropertyCaption,
                Resources.OrthophotoTaskTargetFeaturesPropertyDescription, TaskPropertyType.FeatureQuery);

            return new TaskTypeDefinition(TAG,
                Resources.OrthophotoTaskTypeName,
                Resources.OrthophotoTaskTypeDescription,
                Resources.OrthophotoTask_16,
                new TaskPropertyDefinition[] {m_OrthophotoPathsDefinition, m_CachePathDefinition, m_OrthophotoModelGuidDefinition, m_OrthophotoTargetFeaturesDefinition});
        }

        /// <summary>
        /// Backed by the StringArray property, so the paths travel as a string list.
        /// </summary>
        public List<String> OrthophotoPaths
        {
            get { return GetStringListProperty(m_OrthophotoPathsDefinition); }
            set { SetStringListProperty(m_OrthophotoPathsDefinition, value); }
        }

        public String CachePath
        {
            get { return GetStringProperty(m_CachePathDefinition); }
            set { SetStringProperty(m_CachePathDefinition, value); }
        }

        public String OrthophotoModelGuid
        {
            get { return GetStringProperty(m_OrthophotoModelGuidDefinition); }
            set { SetStringProperty(m_OrthophotoModelGuidDefinition, value); }
        }

        /// <summary>
        /// Feature selection stored under the FeatureQuery-typed property.
        /// </summary>
        public QuadriSelection TargetFeatures
        {
            get { return GetSelection(m_OrthophotoTargetFeaturesDefinition); }
            set { SetSelection(m_OrthophotoTargetFeaturesDefinition, value); }
        }
    }
}
