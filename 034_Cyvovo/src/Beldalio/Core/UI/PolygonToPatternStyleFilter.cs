/*
 * Polygon-extracting filter that stores the pattern-style handler that owns it and a log4net
 * logger, both given at construction; it adds no behaviour of its own.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;

namespace Cyvovo.Beldalio.Core.UI
{
    internal class PolygonToPatternStyleFilter : ExtractPolygonFilter
    {
        private PatternStyleRenderHandlerBase m_Owner = null;
        private log4net.ILog m_Log = null;

        public PolygonToPatternStyleFilter(PatternStyleRenderHandlerBase owner, log4net.ILog logger) : base()
        {
            m_Owner = owner;
            m_Log = logger;
        }
    }
}
