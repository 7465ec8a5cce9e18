/*
 * Declares a strategy type derived from SpatialAttributeReader whose only own behaviour is
 * creating a log4net logger named after this class when an instance is constructed.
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
	/// Summary description for AnnotationFeatureCommandStrategy.
	/// </summary>
	public class AnnotationFeatureCommandStrategy: SpatialAttributeReader
	{
        /// <summary>
        /// The new modifier hides an inherited m_log, so base-class code keeps using its own field
        /// rather than this logger.
        /// </summary>
        protected new log4net.ILog m_log;
    
        public AnnotationFeatureCommandStrategy()
    	{
            m_log = log4net.LogManager.GetLogger(typeof(AnnotationFeatureCommandStrategy));
        }
    }
}
