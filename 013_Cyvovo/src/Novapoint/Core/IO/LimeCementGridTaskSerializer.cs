/*
 * Declares the "GeoSuiteLimeCementGrid" task type, stamped with version 1.10, with no task
 * properties of its own. The constructor passes the definition built by SetupDefinition to
 * GeoSuiteSerializerBaseConversionFile.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class LimeCementGridTaskSerializer : GeoSuiteSerializerBaseConversionFile
	{
		// Version history:
		//
		// 1.10 (2011-05-13)
		//  - First stable version
		//
		static readonly Version m_CurrentVersion = new Version(1, 10);

		public LimeCementGridTaskSerializer()
			: base(SetupDefinition())
		{}

        #region TASKTYPE DEFINITION

        /// <summary>
        /// Identifier of this task type, passed first to TaskTypeDefinition.
        /// </summary>
        public const string TAG = "GeoSuiteLimeCementGrid";

        /// <summary>
        /// Passes an empty property array, so the definition adds nothing beyond what the base
        /// class supplies.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            return new TaskTypeDefinition(TAG, 
                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GeoSuiteLimeCementGridSerializer_NAME,
                                        Cyvovo.Novapoint.Core.IO.Properties.Resources.GeoSuiteLimeCementGridSerializer_DESCRIPTION,
                                        ConfigurationResources.TaskType_LimeCementGrid_16, 
                                        new TaskPropertyDefinition[0], null, false, m_CurrentVersion);
        }
        #endregion
	}
}
