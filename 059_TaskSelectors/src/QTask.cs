/*
 * An observable record for a single task: its category, GUID, name, path, reservation status,
 * modification date, version state and whether any predecessor needs an upgrade. Of its
 * properties, only IsSelected raises PropertyChanged; the rest are plain auto-properties, so bound
 * views will not refresh when they change. A static helper maps reservation statuses to a sort
 * rank for ordering task lists.
 */
using System;
using System.ComponentModel;

namespace TaskSelectors
{
    /// <summary>
    /// Class implements observable object for object binding 
    /// </summary>
    public class QTask : INotifyPropertyChanged
    {
        #region Enums
        /// <summary>
        /// VERSIONSTATE_UNKNOWN is 0, so it is also the value of an uninitialised field of this
        /// type.
        /// </summary>
        public enum TaskVersionStates
        {
            VERSIONSTATE_UNKNOWN = 0,
            VERSIONSTATE_OK, // There are no predicesessor insdie or outside the shared folder
            VERSIONSTATE_OLD, // There are predicesessors outside the shared folder - update outside is
                              // required to be able to use this task
            VERSIONSTATE_UPGRADEREQUIRED, // There are predicesessors Insdie the shared folder - upgrade
                                          // inside is required to be able to use this task
            VERSIONSTATE_TOONEW, // The driver is too old to use this task.
        }

        /// <summary>
        /// Members are numbered 0 to 4 in order, matching the digit in each name.
        /// TaskFilterModelObject.ParamFilters gives bit n to STATUS_n.
        /// </summary>
        public enum ReservationStatuses
        {
            STATUS_0_UNKNOWN = 0,
            STATUS_1_ADDED,
            STATUS_2_RESERVEDANDMODIFIED,
            STATUS_3_LOCKED,
            STATUS_4_RESERVED,
        }

        /// <summary>
        /// The numeric values count on from UNDEFINED = -1 and ALIGNMENT = 0, so inserting a member
        /// anywhere but just before MAX shifts every later value.
        /// </summary>
        public enum TaskCategories // This MUST be maintained wrt enum ProductCategory in CoreLoad.h
        {
            UNDEFINED = -1,
            ALIGNMENT = 0,
            ROAD,
            WATERSEWER,
            AREAPLAN,
            SLOPESURFACE,
            GEOMETRYCLEANUP,
            POLYGONOVERLAY,
            BRIDGEDESIGN,
            COUNTOURLINEDESIGN,
            CROSSSECTIONREPORTDESIGN,
            GRIDSURFACEPATCHDESIGN,
            GRIDSURFACEDESIGN,
            HOUSEDESIGN,
            IMPORTERDESIGN,
            TERRAINDESIGN,
            LONGITUDALPROFILREPORTDESIGN,
            PLANPRESENTERDESIGN,
            QUALITYANALYSISDESIGN,
            QUERYDESIGN,
            RAILWAYDESIGN,
            SECTIONPRESENTERDESIGN,
            SERVERCONNECTORDESIGN,
            SURFACEMERGERDESIGN,
            A3DPRESENTERDESIGN,
            TUNNELDESIGN,
            VOLUMEANALYSISDESIGN,
            WATERSHEDDESIGN,
            TRENCH,
            LANDUSEPLANNING,
            LONGSECTION,
            CROSSSECTION,
            LANDSCAPE,
            GROUNDSURFACE,
            SUBSURFACELAYERS,
            ROADMARKING,
            TUNNEL_SCANNERDATASET,
            TUNNEL_GEOLOGYANDROCKSUPPORT,
            TUNNEL_LOGBOOK,
            DISTRICTHEATINGDESIGN,
            CIVIL3D_CONNECTOR,
            GEOSUITE_INTERPRETEDPOINT,
            AIRPORTMARKING,
            GEOSUITEFEATURECONTAINER,
            INFRATOP,
            NOISE_CALCULATION,
            TERRAIN_SHAPING,
            GEOSUITE_GOM,
            GEOSUITE_MATERIALPARAMETER,
            HEATMAP_PRESENTATION,
            SCHEMATICS,
            GEOSUITE_LIMECEMENT,
            GEOSUITE_LIMECEMENTGRID,
            WATERWAY,
            GEOSUITE_ASSUMEDBEDROCK,
            GEOSUITE_PRESENTATIONVIEW,
            INTERSECTIONDESIGN,
            GEOSUITESOILPROFILE,
            ROADSIGN,            
            /// <summary>
            /// MAX shares ROADSIGN's numeric value, so Enum.ToString on that value may return
            /// either name.
            /// </summary>
            MAX = ROADSIGN // This SHALL be maintained and the highest number must be inserted
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// The defaults leave TaskCategory UNDEFINED, strings empty rather than null, and
        /// DateModified at DateTime.MinValue.
        /// </summary>
        public QTask()
        {
            TaskCategory = TaskCategories.UNDEFINED;
            GUID = String.Empty;
            Name = String.Empty;
            Path = String.Empty;
            ReservationStatus = ReservationStatuses.STATUS_0_UNKNOWN;
            DateModified = new DateTime();
            TaskVersionState = TaskVersionStates.VERSIONSTATE_UNKNOWN;
            AnyPredecessorRequiresUpgrade = false;
        }

        /// <summary>
        /// This repeats the default constructor except for the category, so a new field needs its
        /// default set in both constructors.
        /// </summary>
        public QTask(TaskCategories taskCategory)
        {
            TaskCategory = taskCategory;
            GUID = String.Empty;
            Name = String.Empty;
            Path = String.Empty;
            ReservationStatus = ReservationStatuses.STATUS_0_UNKNOWN;
            DateModified = new DateTime();
            TaskVersionState = TaskVersionStates.VERSIONSTATE_UNKNOWN;
            AnyPredecessorRequiresUpgrade = false;
        }
        #endregion

        #region Properties
        public TaskCategories TaskCategory { get; set; }

        public string GUID { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public ReservationStatuses ReservationStatus { get; set; }

        public DateTime DateModified { get; set; }

        public TaskVersionStates TaskVersionState { get; set; }

        public Boolean AnyPredecessorRequiresUpgrade { get; set; }

        // These properties is observed in order to update the 'IsSelected' value in TaskList

        public Boolean IsSelected 
        {
            get{ return m_isSelected; }
            set
            {
                // Skipping unchanged values avoids a PropertyChanged event for every redundant
                // write, such as one echoed back by a two-way binding.
                if (value == m_isSelected) return;
                m_isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }
        #endregion

        // Member data
        private Boolean m_isSelected;

        #region Static helper methods
        /// <summary>
        /// The rank puts ADDED first (0), then RESERVEDANDMODIFIED (1), RESERVED (2) and LOCKED
        /// (3). UNKNOWN and any value outside the enum get 4, so an ascending sort puts them last.
        /// </summary>
        public static int ReservationStatusSortOrder(ReservationStatuses reservationStatus)
        {
            switch (reservationStatus)
            {
                case ReservationStatuses.STATUS_0_UNKNOWN:
                    return 4;
                case ReservationStatuses.STATUS_1_ADDED:
                    return 0;
                case ReservationStatuses.STATUS_2_RESERVEDANDMODIFIED:
                    return 1;
                case ReservationStatuses.STATUS_3_LOCKED:
                    return 3;
                case ReservationStatuses.STATUS_4_RESERVED:
                    return 2;
                default:
                    break;
            }
            return 4;
        }
        #endregion
        #region Private support methods
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
