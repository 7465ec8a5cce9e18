using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    /// <summary>
    /// Base of the strategies whose commands read or write features with spatial attributes
    /// (points, curves, surfaces, solids, annotations) and of the task property commands.
    /// </summary>
    public abstract class SpatialAttributeReader : ServerCommandInvokerStrategy
    {
        /// <summary>The strategy's logger, named after the strategy.</summary>
        protected log4net.ILog cmg;
    }
}
