using System;
using System.Linq;


namespace structure
{
    /// <summary>
    /// Holds only nested enums for bolt settings; the numeric values follow the enumerations named
    /// in each summary, so renumbering breaks that mapping.
    /// </summary>
    public class BoltDefinitionsTypes
    {
        public BoltDefinitionsTypes()
        {
        }

        /// <summary>
        /// Type of localization point (perimeter/tunnel)
        /// Map to enumerate CLocalizationColumn::Type
        /// </summary>
        public enum BoltLocalizationType_e
        {
            /// <summary>
            /// Every enum here uses 0 for NONE and ends with a MAX_VALUE one past the last real
            /// member, so a valid setting lies strictly between them.
            /// </summary>
            BOLT_LOCALIZATION_TYPE_NONE = 0,
            BOLT_LOCALIZATION_TYPE_HOR_OFFSET_VERT_AXIS_ROAD_REF = 1,                       //to Horizontal offset of the bolt localisation measured from the Vertical axis of road reference point
            BOLT_LOCALIZATION_TYPE_OFFSET_NORM_AXIS_ROAD_REF = 2,                           //to Offset of the bolt localisation measured from the normal axis of road reference point
            BOLT_LOCALIZATION_TYPE_OFFSET_TUNNEL_SYMMETRY_AXIS = 3,                         //to Offset of the bolt localisation measured from the vertical axis of the tunnel profile
            BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ROAD_REF = 4,                            //to Angular offset of the bolt localisation measured by the theta angle from the vertical axis of road reference point
            BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ARC_CENTER_POINT = 5,                    //to Angular offset of the bolt localisation measured by the theta angle from the vertical axis of the arc center point
            /// <summary>
            /// Sentinel, not a real localization type; adding a type means raising this value to
            /// keep the range check true.
            /// </summary>
            BOLT_LOCALIZATION_TYPE_MAX_VALUE = 6,

            // The same types under the names the bolt factory and the bolt dialog use (a bolt placed
            // by its own point has no reference axis).
            BoltLocalizationDef_PointXY = BOLT_LOCALIZATION_TYPE_NONE,
            BoltLocalizationDef_HorOffSetVertAxis = BOLT_LOCALIZATION_TYPE_HOR_OFFSET_VERT_AXIS_ROAD_REF,
            BoltLocalizationDef_OffSetNormAxis = BOLT_LOCALIZATION_TYPE_OFFSET_NORM_AXIS_ROAD_REF,
            BoltLocalizationDef_OffSymmAxis = BOLT_LOCALIZATION_TYPE_OFFSET_TUNNEL_SYMMETRY_AXIS,
            BoltLocalizationDef_AngleVertAxisRoadRef = BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ROAD_REF,
            BoltLocalizationDef_AngleVertAxisArcCentrePoint = BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ARC_CENTER_POINT,
            BT_BOLT_AXISHOROFFSETVERTAXISATROADREF = BOLT_LOCALIZATION_TYPE_HOR_OFFSET_VERT_AXIS_ROAD_REF,
            BT_BOLT_AXISOFFSETFROMNORMAXISATROADREF = BOLT_LOCALIZATION_TYPE_OFFSET_NORM_AXIS_ROAD_REF,
            BT_BOLT_AXISOFFSETFROMSYMMAXIS = BOLT_LOCALIZATION_TYPE_OFFSET_TUNNEL_SYMMETRY_AXIS,
            BT_BOLT_AXISANGLEFROMVERTAXISATROADREF = BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ROAD_REF,
            BT_BOLT_AXISANGLEFROMVERTAXISATARCCENTREPOINT = BOLT_LOCALIZATION_TYPE_ANGLE_VERT_AXIS_ARC_CENTER_POINT
        };

        /// <summary>
        /// The type of the bolthead end
        /// Map to enumerate CBoltDefinitions::EndType
        /// </summary>
        public enum BoltEndType_e
        {
            BOLT_END_TYPE_NONE = 0,
            BOLT_END_TYPE_ROCKEND = 1,                      // Rockend of the bolt that is stuck in the rock fall
            BOLT_END_TYPE_FREEEND = 2,                      // Free end of the bolt
            /// <summary>
            /// Sentinel after FREEEND; real end types are only 1 and 2.
            /// </summary>
            BOLT_END_TYPE_MAX_VALUE = 3,

            // Files of other versions name some values by other names: those stand for the same value.
            BT_BOLT_ROCK_END = BOLT_END_TYPE_ROCKEND,
            BT_BOLT_FREE_END = BOLT_END_TYPE_FREEEND
        };

        /// <summary>
        /// Type of the reference surface used for the calculation of bolt end reference position
        /// Map to enumerate CBoltDefinitions::EndReferenceSurfaceType
        /// </summary>
        public enum BoltEndReferenceSurfaceType_e
        {
            BOLTEND_REFERENCE_SURFACE_NONE = 0,
            BOLTEND_REFERENCE_SURFACE_INNER = 1,                                                             // Inner surface of tunnel
            BOLTEND_REFERENCE_SURFACE_PERIMETER = 2,                                                        // Perimeter surface of tunnel (including excavation overbreak)
            BOLTEND_REFERENCE_SURFACE_AS_BUILT_PERIMETER = 3,                                               //<< Surface of tunnel as built (including overbreak + shotcrete lining)
            /// <summary>
            /// Unlike the other surfaces, this one measures the core distance as a length from the
            /// road surface.
            /// </summary>
            BOLTEND_REFERENCE_SURFACE_FROM_ROADSURFACE = 4,                                                 // The core distance of the bolt is used as a length after road surface
            /// <summary>
            /// Sentinel; valid reference surfaces are 1 to 4.
            /// </summary>
            BOLTEND_REFERENCE_SURFACE_MAX_VALUE = 5,

            // Files of other versions name some values by other names: those stand for the same value.
            IPT_BOLT_INNERTUNLPROF = BOLTEND_REFERENCE_SURFACE_INNER,
            IPT_BOLT_PERIMETER = BOLTEND_REFERENCE_SURFACE_PERIMETER,

            /// <summary>
            /// The bolt end dialog's choice of a given distance from the inner profile (the dialog
            /// turns it into the inner profile with that distance).
            /// </summary>
            IPT_BOLT_SPECIFIED_DIST_FROM_INNERTUNLPROF = 6
        };

        /// <summary>
        /// Possible setting of the bolt direction
        /// </summary>
        public enum BoltDirectionType_e
        {
            BOLT_DIRECTION_NONE = 0,
            BOLT_DIRECTION_VERTICAL = 1,                                                                    //< The bolt direction is defined to vertical
            BOLT_DIRECTION_HORIZONTAL = 2,                                                                  //< The bolt direction is defined to horizontal
            BOLT_DIRECTION_FOLLOWS_TUNNEL_ROTATION = 3,                                           //< The bolt direction is rotated as for a revolute tunnel (used for circular profiles)
            /// <summary>
            /// Direction comes from the 2D perimeter, so it depends on the perimeter shape at the
            /// bolt position.
            /// </summary>
            BOLT_DIRECTION_NORMAL_TO_TUNNEL_SURFACE = 4,                                        //< The bolt direction is defined by a function related to the 2 dimensional perimeter
            /// <summary>
            /// Sentinel; valid directions are 1 to 4.
            /// </summary>
            BOLT_DIRECTION_MAX_VALUE = 5,

            // Files of other versions name some values by other names: those stand for the same value.
            BT_BOLT_VERTICAL = BOLT_DIRECTION_VERTICAL,
            BT_BOLT_HORIZONTAL = BOLT_DIRECTION_HORIZONTAL,
            BT_BOLT_ANGLEFOLLOWSTUNLPROF = BOLT_DIRECTION_FOLLOWS_TUNNEL_ROTATION,
            BT_BOLT_NORMALTOPOINT = BOLT_DIRECTION_NORMAL_TO_TUNNEL_SURFACE
        };
    }
}
