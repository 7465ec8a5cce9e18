/*
 * Declares MeshTriangleTools, which has only an empty constructor. It also declares a
 * SpatialAttributeReader subclass whose only addition is a per-instance log4net logger, created in
 * its constructor under its own type's name.
 */
using log4net;

using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;

using QuadriFeatureSet = Cyvovo.Novapoint.Core.QuadriFeatureSet;
using QuadriModel = Cyvovo.Novapoint.Core.QuadriModel;
using QuadriLocationRefLinkSection = Cyvovo.Novapoint.Core.QuadriLocationRefLinkSection;
using QuadriRefLink = Cyvovo.Novapoint.Core.QuadriRefLink;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class MeshTriangleTools
    {
        public MeshTriangleTools()
        {
        }
    }

    public class GetFeaturesAssociatedToFeatureCommandStrategy : SpatialAttributeReader
    {
        protected ILog m_log;

        public GetFeaturesAssociatedToFeatureCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetFeaturesAssociatedToFeatureCommandStrategy));
        }
    }
}
