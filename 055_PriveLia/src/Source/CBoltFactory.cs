/*
 * Maps a bolt localization type to a new drawing object that sets which reference axis is shown
 * for a bolt. It also holds a bolt-group creation entry point that reports success with true.
 */
using structure;

namespace PriveLia.Source
{
    /// <summary>
    /// This class creates bolt an the bolts axis definition line
    /// </summary>
    public class CBoltFactory
    {

        /// <summary>
        /// Creates boltgroup
        /// </summary>
        public static bool CreateBolt(BaseBoltGroup boltgroup
                                       , BoltDefinitionsTypes.BoltEndType_e eInnerendType
                                       , BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e eInnerRefSurface
                                       , double dRockEndReferenceDistance
                                       , BoltDefinitionsTypes.BoltEndType_e eOuterendType
                                       , BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e eOuterRefSurface
                                       , double dFreeEndReferenceDistance)
        {
            return true;
        }


        /// <summary>
        /// Creates the bolt definition 
        /// </summary>
        public static IBoltLocalizationDefLine CreateBoltDefLine(BoltDefinitionsTypes.BoltLocalizationType_e type, RefLine refline)
        {

            // Each call returns a fresh instance whose DoDraw decides which axis the drawing
            // attributes show; the class chosen depends on type alone.
            switch (type)
            {
                // Point-XY positioning gets the base class, which only shows bolts and hides every
                // axis.
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_PointXY:
                    return new CBoltLocalizationDefLine();
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_HorOffSetVertAxis:
                    return new CBoltHorOffSetVertAxis();
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_OffSetNormAxis:
                    return new CBoltOffSetNormAxis();
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_OffSymmAxis:
                    return new CBoltOffSymmAxis();
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_AngleVertAxisRoadRef:
                    return new CBoltAngleVertAxisRoadRef();
                case BoltDefinitionsTypes.BoltLocalizationType_e.BoltLocalizationDef_AngleVertAxisArcCentrePoint:
                    return new CBoltAngleVertAxisArcCentrePoint();



                // Any type not listed falls back to the same base class as point-XY, so an unknown
                // type draws bolts without an axis instead of failing.
                default:
                    return new CBoltLocalizationDefLine();



            }
        }


    }
}
