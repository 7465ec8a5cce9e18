/*
 * Spatial attribute reader for interpreted point features. It holds numeric type and attribute
 * identifiers for interpreted points, boreholes, the borehole list and association attributes, and
 * ground investigations, plus a class-named logger.
 */
namespace Cyvovo.Novapoint.Service.Quadri
{
    public class InterpretedPointFeatureCommandStrategy : SpatialAttributeReader
    {
        protected log4net.ILog m_log;
        protected static int InterpretedPointTypeID = 1500028;
        protected static int BoreholeTypeID = 1500025;
        protected static int BoreholeInterpretedPointListAttID = 1500263;
        protected static int BoreholeInterpretedPointAssocAttID = 1500264;
        protected static int GroundInvestigationTypeID = 1500026;    
        
        public InterpretedPointFeatureCommandStrategy()
            : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(InterpretedPointFeatureCommandStrategy));
        }

    }
}
