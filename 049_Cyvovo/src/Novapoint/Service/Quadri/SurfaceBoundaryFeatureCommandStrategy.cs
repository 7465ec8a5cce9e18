/*
 * Assigns a log4net logger named after this type to the inherited cmg field. All other behavior
 * comes from SpatialAttributeReader.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class SurfaceBoundaryFeatureCommandStrategy : SpatialAttributeReader
    {
        public SurfaceBoundaryFeatureCommandStrategy() 
        {
            cmg = log4net.LogManager.GetLogger(typeof(SurfaceBoundaryFeatureCommandStrategy));
        }
    }
}
