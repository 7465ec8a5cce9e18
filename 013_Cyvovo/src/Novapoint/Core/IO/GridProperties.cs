/*
 * Groups the grid interpolation settings of a surface patch task as six property definitions with
 * typed accessors. Values are stored through another serializer, not in this class. The
 * definitions are static, so a single set of instances is shared by every GridProperties object.
 * SetupPropertyDefinitions adds that set to whichever TaskTypeDefinition the owning serializer is
 * building. Each accessor forwards to the Serializer given to the constructor. When no value is
 * stored, the accessor returns a fixed default and does not write it back.
 */
using System;
using UnitTransformationWrapper = Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class GridProperties : PropertiesBase
    {
        #region Fields and constants

        /// <summary>
        /// All six keys share the prefix "SURFACEPATCHSETTINGS.GRIDSETTINGS.", which keeps them
        /// distinct from plain keys such as "CALCBASIS" that the same serializer may hold.
        /// </summary>
        private const string LENGTHOFGRID_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.LENGTHOFGRID";

        private const string MAXSEARCHDISTANCE_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.MAXSEARCHDISTANCE";

        private const string MINNUMBEROFPOINTS_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.MINNUMBEROFPOINTS";

        private const string MAXNUMBEROFPOINTS_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.MAXNUMBEROFPOINTS";

        private const string SEARCHDISTANCE_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.SEARCHDISTANCE";

        private const string POWER_PROPERTY = "SURFACEPATCHSETTINGS.GRIDSETTINGS.POWER";

        /// <summary>
        /// The length-type settings use the overload that takes a MeasurementType of LENGTH plus
        /// two flags. The point counts use the plain TaskPropertyType.Integer overload.
        /// </summary>
        private static readonly TaskPropertyDefinition m_LengthOfGridPropertyDefinition = new TaskPropertyDefinition(
            LENGTHOFGRID_PROPERTY, 
            Resources.GridSize_PROPERTY_CAPTION, 
            Resources.GridSize_PROPERTY_DESCRIPTION, 
            UnitTransformationWrapper.MeasurementType.LENGTH, 
            true,
            true);

        private static readonly TaskPropertyDefinition m_MaxSearchDistancePropertyDefinition = new TaskPropertyDefinition(
            MAXSEARCHDISTANCE_PROPERTY, 
            Resources.MaxSearchDistance_PROPERTY_CAPTION, 
            Resources.MaxSearchDistance_PROPERTY_DESCRIPTION, 
            UnitTransformationWrapper.MeasurementType.LENGTH, 
            true,
            true);

        private static readonly TaskPropertyDefinition m_MinNumberOfPointsPropertyDefinition = new TaskPropertyDefinition(
            MINNUMBEROFPOINTS_PROPERTY, 
            Resources.MinNumberOfPoints_PROPERTY_CAPTION, 
            Resources.MinNumberOfPoints_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);
            
        private static readonly TaskPropertyDefinition m_MaxNumberOfPointsPropertyDefinition = new TaskPropertyDefinition(
            MAXNUMBEROFPOINTS_PROPERTY,
            Resources.MaxNumberOfPoints_PROPERTY_CAPTION, 
            Resources.MaxNumberOfPoints_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);

        private static readonly TaskPropertyDefinition m_SearchDistancePropertyDefinition = new TaskPropertyDefinition(
            SEARCHDISTANCE_PROPERTY, 
            Resources.GridSearchDistance_PROPERTY_CAPTION, 
            Resources.GridSearchDistance_PROPERTY_DESCRIPTION, 
            UnitTransformationWrapper.MeasurementType.LENGTH, 
            true,
            true);

        /// <summary>
        /// Power uses the same measurement overload as the distances, but with
        /// MeasurementType.Undefined in place of LENGTH.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PowerPropertyDefinition = new TaskPropertyDefinition(
            POWER_PROPERTY, 
            Resources.GridPower_PROPERTY_CAPTION, 
            Resources.GridPower_PROPERTY_DESCRIPTION, 
            UnitTransformationWrapper.MeasurementType.Undefined, 
            true,
            true);

        #endregion

        #region Constructor and initialization

        /// <summary>
        /// The serializer is handed to PropertiesBase and reached through Serializer by every
        /// accessor. This class keeps no values of its own.
        /// </summary>
        public GridProperties(TaskSerializerBase serializer) : base(serializer)
        { }

        /// <summary>
        /// Adds the six grid keys to the given task type definition. A null definition throws
        /// ArgumentNullException before anything is added. Because the definitions are static,
        /// calling this for several task types adds the same instances to each one.
        /// </summary>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            if (taskTypeDefinition == null) throw new ArgumentNullException("taskTypeDefinition");

            // The order of these calls is the order in which the properties are added to the
            // definition: length, search distance, max search distance, min points, max points,
            // power.
            taskTypeDefinition.AddProperty(m_LengthOfGridPropertyDefinition);
            taskTypeDefinition.AddProperty(m_SearchDistancePropertyDefinition);
            taskTypeDefinition.AddProperty(m_MaxSearchDistancePropertyDefinition);
            taskTypeDefinition.AddProperty(m_MinNumberOfPointsPropertyDefinition);
            taskTypeDefinition.AddProperty(m_MaxNumberOfPointsPropertyDefinition);
            taskTypeDefinition.AddProperty(m_PowerPropertyDefinition);
        }

        #endregion


        public double LengthOfGrid
        {
            get
            {
                var val = Serializer.GetDoubleProperty(m_LengthOfGridPropertyDefinition);
                // An unset grid length reads as 5.0. Any stored value, including 0, is returned
                // unchanged.
                if (val.HasValue) return val.Value;
                return 5.0;
            }
            set { Serializer.SetDoubleProperty(m_LengthOfGridPropertyDefinition, value); }
        }

        public double MaxSearchDistance
        {
            get
            {
                var val = Serializer.GetDoubleProperty(m_MaxSearchDistancePropertyDefinition);
                if (val.HasValue) return val.Value;
                // Reads as 100.0 when nothing is stored.
                return 100.0;
            }
            set { Serializer.SetDoubleProperty(m_MaxSearchDistancePropertyDefinition, value); }
        }

        public int MinNumberOfPoints
        {
            get
            {
                var val = Serializer.GetIntegerProperty(m_MinNumberOfPointsPropertyDefinition);
                if (val.HasValue) return val.Value;
                // Reads as 1 when nothing is stored, so with an empty store the minimum and
                // maximum point counts read as 1 and 10.
                return 1;
            }
            set { Serializer.SetIntegerProperty(m_MinNumberOfPointsPropertyDefinition, value); }
        }
        
        public int MaxNumberOfPoints
        {
            get
            {
                var val = Serializer.GetIntegerProperty(m_MaxNumberOfPointsPropertyDefinition);
                if (val.HasValue) return val.Value;
                return 10;
            }
            set { Serializer.SetIntegerProperty(m_MaxNumberOfPointsPropertyDefinition, value); }
        }

        public double SearchDistance
        {
            get
            {
                var val = Serializer.GetDoubleProperty(m_SearchDistancePropertyDefinition);
                if (val.HasValue) return val.Value;
                // Reads as 50.0 when nothing is stored. This default and the 100.0
                // MaxSearchDistance default are stored and read independently of each other.
                return 50.0;
            }
            set { Serializer.SetDoubleProperty(m_SearchDistancePropertyDefinition, value); }
        }

        public double Power
        {
            get
            {
                var val = Serializer.GetDoubleProperty(m_PowerPropertyDefinition);
                if (val.HasValue) return val.Value;
                // Reads as 2.0 when nothing is stored.
                return 2.0;
            }
            set { Serializer.SetDoubleProperty(m_PowerPropertyDefinition, value); }
        }
    }
}
