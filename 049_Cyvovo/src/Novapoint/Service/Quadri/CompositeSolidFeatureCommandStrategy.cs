/*
 * Declares a strategy type derived from SpatialAttributeReader that adds only its own log4net
 * logger, created in the constructor and named after this class.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Toolkits;



namespace Cyvovo.Novapoint.Service.Quadri
{

	/// <summary>
	/// Summary description for CompositeSolidFeatureCommandStrategy.
	/// </summary>
	public class CompositeSolidFeatureCommandStrategy: SpatialAttributeReader
	{
        /// <summary>
        /// The new modifier hides an inherited m_log; base-class code still logs through its own
        /// field, not this one.
        /// </summary>
        protected new log4net.ILog m_log;

		public CompositeSolidFeatureCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger(typeof(CompositeSolidFeatureCommandStrategy));
        }
    }
}
