/*
 * Declares the "GeoSuiteLimeCement" task type, stamped with version 1.10, with an input file
 * string and a list of grids to include. The constructor passes the definition from
 * SetupDefinition to GeoSuiteSerializerBaseConversionFile. The two typed accessors read and write
 * through the same private static definitions that the type definition registers.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class LimeCementTaskSerializer : GeoSuiteSerializerBaseConversionFile
    {
        // Version history:
        //
        // 1.10 (2011-05-13)
        //  - First stable version
        //
        static readonly Version m_CurrentVersion = new Version(1, 10);

        public LimeCementTaskSerializer()
            : base(SetupDefinition())
        { }

        #region TASKTYPE DEFINITION

        public const string TAG = "GeoSuiteLimeCement";

        /// <summary>
        /// Private and static; key "InputFile", string-typed, built with one extra flag argument.
        /// </summary>
        private static readonly TaskPropertyDefinition m_InputFileTaskPropDef = 
            new TaskPropertyDefinition(
                "InputFile",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.LimeCementInputFile_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.LimeCementInputFile_PROPERTY_DESCRIPTION,
                TaskPropertyType.String,
                true);


        /// <summary>
        /// List-valued; the GridsToInclude accessor reads and writes it as a List of strings.
        /// </summary>
        private static readonly TaskPropertyDefinition m_GridsToIncludeTaskPropDef = 
            new TaskPropertyDefinition(
            "GridsToInclude",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.LimeCementGridsToInclude_PROPERTY_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.LimeCementGridsToInclude_PROPERTY_DESCRIPTION,
            TaskPropertyType.StringList,
            false
            );

        /// <summary>
        /// Both property definitions go directly into the constructor array, with input file first.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            return new TaskTypeDefinition(TAG,
                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GeoSuiteLimeCementSerializer_NAME,
                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GeoSuiteLimeCementSerializer_DESCRIPTION,
                                        ConfigurationResources.TaskType_LimeCement_16,
                                        new TaskPropertyDefinition[] {
                                            m_InputFileTaskPropDef,
                                            m_GridsToIncludeTaskPropDef
                                        }, null, false, m_CurrentVersion);
        }
        #endregion

        #region PROPERTIES
        public string InputFile
        {
            get { return GetStringProperty(m_InputFileTaskPropDef); }
            set { SetStringProperty(m_InputFileTaskPropDef, value); }
        }

        /// <summary>
        /// Goes through the base-class string list helpers rather than the single-string ones.
        /// </summary>
        public List<string> GridsToInclude
        {
            get { return GetStringListProperty(m_GridsToIncludeTaskPropDef); }
            set { SetStringListProperty(m_GridsToIncludeTaskPropDef, value); }
        }
        #endregion
    }
}
