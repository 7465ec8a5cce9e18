/*
 * Declares the import-process task type as data the task framework can store and edit. Each import
 * setting is a TaskPropertyDefinition field with a key, a caption, a description and a value type.
 * Most of these fields are paired with a typed C# property that reads and writes the task's stored
 * value through the TaskSerializerBase helpers. Getters turn missing values into defaults such as
 * 0, false, an empty string or a fallback enum member. Setters encode dates, lists of doubles and
 * enums into their stored forms. InitializeDefinition collects the definitions into the
 * TaskTypeDefinition, together with child-permission rules, an icon and version 1.10.
 */
using System;
using UnitTransformationWrapper = Cyvovo.Core.UnitTransformationWrapper;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Holds no state of its own beyond the property definitions and one mirror field. Every value
    /// lives in the task's property store behind the base-class Get/Set helpers, so two accessors
    /// that share a definition see the same value.
    /// </summary>
    public class ImportProcessTaskSerializer : TaskSerializerBase
    {
        #region Property Definitions
        /// <summary>
        /// This tag is the identifier passed to TaskTypeDefinition. It is also used in a
        /// child-permission rule, so renaming it changes both the type identity and the allowed
        /// children.
        /// </summary>
        static public string TaskTypeTag = @"ImportProcessTask";
        /// <summary>
        /// This is the type version whose selection query was stored under the older
        /// NormalInputQuery definition. SelectionQuery compares the task's Version against it with
        /// Version.Equals, which checks major, minor, build and revision. Only a version of exactly
        /// 1.0, with build and revision unset, takes the old path.
        /// </summary>
        static public readonly Version OldVersion = new Version(1,0);

        #region Properties as string

        /// <summary>
        /// Unlike most definitions here, this one passes an empty description and two extra boolean
        /// arguments to the constructor. Their effect is decided inside TaskPropertyDefinition.
        /// </summary>
        private readonly TaskPropertyDefinition m_Filenames = new TaskPropertyDefinition("FILE_NAMES",
            Resources.FileNames_PROPERTY_CAPTION, "",
            TaskPropertyType.String, true, false);

        /// <summary>
        /// This is the raw stored string. Nothing here splits it into separate names, so any list
        /// format is left to the code that reads it.
        /// </summary>
        public string FileNames
        {
            get { return GetStringProperty(m_Filenames); }
            set { SetStringProperty(m_Filenames, value); }
        }
        
        /// <summary>
        /// Uses the constructor overload with a single trailing boolean. The fields for the file
        /// list and the version-for-files pass two booleans instead.
        /// </summary>
        private readonly TaskPropertyDefinition m_Url = new TaskPropertyDefinition("URL",
            Resources.Url_PROPERTY_CAPTION, Resources.Url_PROPERTY_DESCRIPTION,
            TaskPropertyType.String, true);

        public string Url
        {
            get { return GetStringProperty(m_Url); }
            set { SetStringProperty(m_Url, value); }
        }

        /// <summary>
        /// This is a free-form string setting. The getter and setter pass it through unchanged,
        /// with no parsing or validation.
        /// </summary>
        private readonly TaskPropertyDefinition m_Filter =
            new TaskPropertyDefinition("FILTER", Resources.Filter_PROPERTY_CAPTION,
                Resources.Filter_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        public string Filter
        {
            get { return GetStringProperty(m_Filter); }
            set { SetStringProperty(m_Filter, value); }
        }


        /// <summary>
        /// The caption comes from resources but the description is empty. The same pattern is used
        /// by the file-format version definition below it.
        /// </summary>
        private readonly TaskPropertyDefinition m_FileFormat =
            new TaskPropertyDefinition("FILE_FORMAT", Resources.FileFormat_PROPERTY_CAPTION, "",
                TaskPropertyType.String);

        public string FileFormat
        {
            get { return GetStringProperty(m_FileFormat); }
            set { SetStringProperty(m_FileFormat, value); }
        }

        /// <summary>
        /// This is stored as a string rather than a Version, so any value round-trips exactly as it
        /// was set.
        /// </summary>
        private readonly TaskPropertyDefinition m_FileFormatVersion =
            new TaskPropertyDefinition("FILE_FORMAT_VERSION", Resources.FileFormatVersion_PROPERTY_CAPTION, "",
                TaskPropertyType.String);

        public string FileFormatVersion
        {
            get { return GetStringProperty(m_FileFormatVersion); }
            set { SetStringProperty(m_FileFormatVersion, value); }
        }

        /// <summary>
        /// This field is declared here, but its accessor FromCrsPackages appears further down next
        /// to CrsPackages.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCrsPackages = new TaskPropertyDefinition(
            "FROM_CRS_PACKAGES",
            Resources.FromCrsPackages_PROPERTY_CAPTION,
            Resources.FromCrsPackages_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// The accessor for this field is FromCrsLibrary, further down next to CrsLibrary. It sits
        /// apart from its definition.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCrsLibrary = new TaskPropertyDefinition("FROM_CRS_LIBRARY",
            Resources.FromCrsLibrary_PROPERTY_CAPTION,
            Resources.FromCrsLibrary_DESCRIPTION,
            TaskPropertyType.String);

        /// <summary>
        /// The accessor's name uses the spelling FileModelCRS, while the key stays FILE_MODEL_CRS.
        /// </summary>
        private readonly TaskPropertyDefinition m_FileModelCrs = new TaskPropertyDefinition("FILE_MODEL_CRS",
            Resources.FileModelCrs_PropertyCaption,
            Resources.FileModelCrs_Description,
            TaskPropertyType.String);

        public string FileModelCRS
        {
            get { return GetStringProperty(m_FileModelCrs); }
            set { SetStringProperty(m_FileModelCrs, value); }
        }

        /// <summary>
        /// This is the source coordinate system as a string. It is separate from the integer ids
        /// FromHorizontal, FromVertical and FromCompound, and setting one does not change the
        /// others.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCrs = new TaskPropertyDefinition("FROM_CRS",
            Resources.FromCrs_PropertyCaption,
            Resources.FromCrs_Description,
            TaskPropertyType.String);

        public string FromCrs
        {
            get { return GetStringProperty(m_FromCrs); }
            set { SetStringProperty(m_FromCrs, value); }
        }

        /// <summary>
        /// This definition and the location definition below it share the same caption and
        /// description resources. They differ only in key and accessor, so users may see identical
        /// labels for both.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectedConversionFile = new TaskPropertyDefinition
            ("CONVERSION_FILES",
                Resources.Conversionfiles_PROPERTY_CAPTION,
                Resources.Conversionfiles_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        public string SelectedConversionFile
        {
            get { return GetStringProperty(m_SelectedConversionFile); }
            set { SetStringProperty(m_SelectedConversionFile, value); }
        }

        /// <summary>
        /// The key CONVERSION_FILES_LOCATION keeps this value apart from CONVERSION_FILES, even
        /// though both show the same resource caption.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectedConversionFilesLocation = new TaskPropertyDefinition
            ("CONVERSION_FILES_LOCATION",
                Resources.Conversionfiles_PROPERTY_CAPTION,
                Resources.Conversionfiles_PROPERTY_DESCRIPTION,
                TaskPropertyType.String);

        public string SelectedConversionFilesLocation
        {
            get { return GetStringProperty(m_SelectedConversionFilesLocation); }
            set { SetStringProperty(m_SelectedConversionFilesLocation, value); }
        }

        #endregion

        #region Properties as Bool

        /// <summary>
        /// This definition does not appear in the array built by InitializeDefinition. Its accessor
        /// still reads and writes it through the base helpers.
        /// </summary>
        private readonly TaskPropertyDefinition m_CrsIsUndefined = new TaskPropertyDefinition("CRS_IS_UNDEFINED",
            Resources.CrsIsUndefined_PROPERTY_CAPTION,
            Resources.CrsIsUndefined_DESCRIPTION,
            TaskPropertyType.Boolean);

        /// <summary>
        /// The comparison with true maps an unset, null stored value to false. Every boolean
        /// accessor in this class follows the same pattern.
        /// </summary>
        public bool CrsIsUndefined
        {
            get { return GetBooleanProperty(m_CrsIsUndefined) == true; }
            set { SetBooleanProperty(m_CrsIsUndefined, value); }
        }

        /// <summary>
        /// This is a string setting despite sitting in the boolean region. The FROM_ definitions
        /// appear to have matching counterparts declared nearby.
        /// </summary>
        private readonly TaskPropertyDefinition
            m_CrsLibrary = new TaskPropertyDefinition("CRS_LIBRARY",
                Resources.CrsLibrary_PROPERTY_CAPTION,
                Resources.CrsLibrary_DESCRIPTION,
                TaskPropertyType.String);

        public string CrsLibrary
        {
            get { return GetStringProperty(m_CrsLibrary); }
            set { SetStringProperty(m_CrsLibrary, value); }
        }
        /// <summary>
        /// This is an integer definition. Its accessor ProjectedCrsId appears below, after the
        /// vertical CRS definition, because definitions and accessors are interleaved out of order.
        /// </summary>
        private readonly TaskPropertyDefinition m_ProjectedCrsId =
            new TaskPropertyDefinition("PROJECTED_CRS_ID", Resources.SourceProjectedCrsId_PROPERTY_CAPTION,
                Resources.ProjectedCrsId_DESCRIPTION,
                TaskPropertyType.Integer);

        /// <summary>
        /// Reads the FROM_CRS_LIBRARY value defined near the top of the class, not the CRS_LIBRARY
        /// value of the neighbouring CrsLibrary property.
        /// </summary>
        public string FromCrsLibrary
        {
            get { return GetStringProperty(m_FromCrsLibrary); }
            set { SetStringProperty(m_FromCrsLibrary, value); }
        }

        /// <summary>
        /// Stored as one string. Any list structure inside it is not interpreted here.
        /// </summary>
        private readonly TaskPropertyDefinition m_CrsPackages = new TaskPropertyDefinition("CRS_PACKAGES",
            Resources.CrsPackages_PROPERTY_CAPTION,
            Resources.CrsPackages_DESCRIPTION,
            TaskPropertyType.String);

        public string CrsPackages
        {
            get { return GetStringProperty(m_CrsPackages); }
            set { SetStringProperty(m_CrsPackages, value); }
        }
        /// <summary>
        /// Accessor for m_FromCrsPackages, the field declared near the top of the class.
        /// </summary>
        public string FromCrsPackages
        {
            get { return GetStringProperty(m_FromCrsPackages); }
            set { SetStringProperty(m_FromCrsPackages, value); }
        }

        /// <summary>
        /// The accessor for this definition is VerticalCrsId, placed after the compound CRS
        /// definition.
        /// </summary>
        private readonly TaskPropertyDefinition m_VerticalCrsId =
            new TaskPropertyDefinition("VERTICAL_CRS_ID", Resources.SourceVerticalCrsId_PROPERTY_CAPTION,
                Resources.VerticalCrsId_DESCRIPTION,
                TaskPropertyType.Integer);

        /// <summary>
        /// Reads the PROJECTED_CRS_ID integer. Its definition is declared further up, before
        /// FromCrsLibrary.
        /// </summary>
        public int ProjectedCrsId
        {
            // The stored value is fetched twice, once for the null test and once for the cast. An
            // unset id becomes 0, so callers cannot tell "not set" apart from an explicit 0.
            get { return GetIntegerProperty(m_ProjectedCrsId) == null ? 0 : (int)GetIntegerProperty(m_ProjectedCrsId); }
            set { SetIntegerProperty(m_ProjectedCrsId, value); }
        }


        /// <summary>
        /// The accessor for this definition is CompoundCrsId, placed after the features-imported
        /// definition.
        /// </summary>
        private readonly TaskPropertyDefinition m_CompoundCrsId =
            new TaskPropertyDefinition("COMPOUND_CRS_ID", Resources.CompoundCrsId_PROPERTY_CAPTION,
                Resources.CompoundCrsId_DESCRIPTION,
                TaskPropertyType.Integer);

        /// <summary>
        /// Like the other plain int accessors, this maps a missing value to 0 and writes any int
        /// back unchanged.
        /// </summary>
        public int VerticalCrsId
        {
            get
            {
                return GetIntegerProperty(m_VerticalCrsId) == null ? 0 : (int)GetIntegerProperty(m_VerticalCrsId);
            }
            set { SetIntegerProperty(m_VerticalCrsId, value); }
        }

        /// <summary>
        /// This counter is registered like a setting. The accessor FeaturesImported, which follows
        /// the compound CRS property, stores whatever count the caller assigns.
        /// </summary>
        private readonly TaskPropertyDefinition m_FeaturesImported =
            new TaskPropertyDefinition("FEATURES_IMPORTED", Resources.FeaturesImported_PROPERTY_CAPTION,
                Resources.FeaturesImported_DESCRIPTION,
                TaskPropertyType.Integer);

        public int CompoundCrsId
        {
            get
            {
                return GetIntegerProperty(m_CompoundCrsId) == null ? 0 : (int)GetIntegerProperty(m_CompoundCrsId);
            }
            set { SetIntegerProperty(m_CompoundCrsId, value); }
        }
        /// <summary>
        /// This definition is paired with FeaturesNotImported below, which reads back 0 until a
        /// count is stored.
        /// </summary>
        private readonly TaskPropertyDefinition m_FeaturesNotImported =
            new TaskPropertyDefinition("FEATURES_NOT_IMPORTED", Resources.FeaturesNotImported_PROPERTY_CAPTION,
                Resources.FeaturesNotImported_DESCRIPTION,
                TaskPropertyType.Integer);

        /// <summary>
        /// Reads and writes the FEATURES_IMPORTED integer. Nothing here increments it, so the
        /// caller sets the whole count.
        /// </summary>
        public int FeaturesImported
        {
            get
            {
                return GetIntegerProperty(m_FeaturesImported) == null ? 0 : (int)GetIntegerProperty(m_FeaturesImported);
            }
            set { SetIntegerProperty(m_FeaturesImported, value); }
        }


        public int FeaturesNotImported
        {
            get
            {
                return GetIntegerProperty(m_FeaturesNotImported) == null
                    ? 0
                    : (int)GetIntegerProperty(m_FeaturesNotImported);
            }
            set { SetIntegerProperty(m_FeaturesNotImported, value); }
        }

        /// <summary>
        /// The enum is stored as its int value through the static DISTANCE_UNIT definition declared
        /// further down.
        /// </summary>
        public UnitTransformationWrapper.DistanceType SelectedDistanceUnit
        {
            get
            {
                // A missing enum property yields 0 here. That 0 is then checked against the enum
                // like any other stored value.
                var val = GetEnumProperty(m_SelectedDistanceUnit)?.Value ?? 0;
                // Values outside the enum's members, for example from a stored number that no
                // longer matches, fall back to Unknown instead of producing an undefined enum
                // value.
                if (Enum.IsDefined(typeof(UnitTransformationWrapper.DistanceType), val))
                    return (UnitTransformationWrapper.DistanceType)val;
                return UnitTransformationWrapper.DistanceType.Unknown;
            }
            set { SetEnumProperty(m_SelectedDistanceUnit, (int)value); }
        }

        /// <summary>
        /// Mirrors SelectedDistanceUnit for angles. It uses the static ANGULAR_UNIT definition and
        /// falls back to AngularType.Unknown.
        /// </summary>
        public UnitTransformationWrapper.AngularType SelectedAngularUnit
        {
            get
            {
                // A missing value becomes 0 before the IsDefined check below, exactly as in the
                // distance-unit getter.
                var val = GetEnumProperty(m_SelectedAngularUnit)?.Value ?? 0;
                if (Enum.IsDefined(typeof(UnitTransformationWrapper.AngularType), val))
                    return (UnitTransformationWrapper.AngularType)val;
                return UnitTransformationWrapper.AngularType.Unknown;
            }
            set { SetEnumProperty(m_SelectedAngularUnit, (int)value); }
        }

        
        /// <summary>
        /// This legacy definition shares the key FEATURES_TO_IMPORT with the current one but has
        /// the NormalInputQuery type. It is not registered in InitializeDefinition and is used only
        /// by SelectionQuery.
        /// </summary>
        private readonly TaskPropertyDefinition m_OldSelectionQuery = new TaskPropertyDefinition("FEATURES_TO_IMPORT",
            Resources.ImportSelection_PROPERTY_CAPTION, Resources.ImportSelection_DESCRIPTION, TaskPropertyType.NormalInputQuery);
        
        /// <summary>
        /// This is the current selection definition, with the ExternalQuery type. It is the one
        /// placed in the registered definition array.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectionQuery = new TaskPropertyDefinition("FEATURES_TO_IMPORT",
            Resources.ImportSelection_PROPERTY_CAPTION, Resources.ImportSelection_DESCRIPTION, TaskPropertyType.ExternalQuery);
		
        /// <summary>
        /// Which stored form the selection is read from depends on the task's version. Writing
        /// always converts the task to the external-query form.
        /// </summary>
        public QuadriSelection SelectionQuery
        {
            get {
                // Version comes from the base class. A task at exactly 1.0 is read through the
                // legacy definition, and any other version through the external-query definition.
                if (Version.Equals(OldVersion))
                    return GetSelectionDefaultNull(m_OldSelectionQuery);
                else
                    return GetExternalSelectionDefaultNull(m_SelectionQuery);
				    }
            set {
                // Both definitions use the same key. The old-typed entry is therefore looked up
                // and removed before the new value is written, leaving one FEATURES_TO_IMPORT
                // entry in the external form.
                var oldQuery = GetSelection(m_OldSelectionQuery);
                if (oldQuery != null)
                    RemoveProperty(m_OldSelectionQuery);
                // Writes the external-query form, whatever version the task had before. Reading
                // after this still depends on Version, so for a 1.0 task the getter keeps using
                // the legacy definition.
                SetExternalSelection(m_SelectionQuery, value);
            }
        }

        /// <summary>
        /// The key FEATURES_DEFINED is spelled differently from the accessor name FeatureExistance.
        /// The stored key is what identifies the property.
        /// </summary>
        private readonly TaskPropertyDefinition m_FeatureExistence = new TaskPropertyDefinition("FEATURES_DEFINED",
            Resources.FeaturesDefined_PROPERTY_CAPTION, Resources.FeaturesDefined_DESCRIPTION,
            TaskPropertyType.Boolean);

        /// <summary>
        /// Follows the boolean pattern, so an unset value reads as false.
        /// </summary>
        public bool FeatureExistance
        {
            get { return GetBooleanProperty(m_FeatureExistence) == true; }
            set { SetBooleanProperty(m_FeatureExistence, value); }
        }

        /// <summary>
        /// The caption resource is Phase1_PROPERTY_CAPTION while the description is
        /// Phase_DESCRIPTION. Both are used as they are.
        /// </summary>
        private readonly TaskPropertyDefinition m_Phase = new TaskPropertyDefinition("PHASE",
            Resources.Phase1_PROPERTY_CAPTION, Resources.Phase_DESCRIPTION,
            TaskPropertyType.String);

        public string Phase
        {
            get { return GetStringProperty(m_Phase); }
            set { SetStringProperty(m_Phase, value); }
        }


        /// <summary>
        /// Typed as Date, but the accessor below stores and reads the date as one integer of the
        /// form year*10000 + month*100 + day.
        /// </summary>
        private readonly TaskPropertyDefinition m_StartDate = new TaskPropertyDefinition("FEATURES_STARTDATE",
            Resources.FeaturesStartDate_PROPERTY_CAPTION, Resources.FeaturesStartDate_DESCRIPTION,
            TaskPropertyType.Date);

        /// <summary>
        /// When nothing is stored, reading returns the first of January 2000 as a fixed fallback.
        /// This differs from EndDate, whose fallback is the current day.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                // GetDateProperty returns a nullable number. Null means the property was never
                // set.
                var startDate = GetDateProperty(m_StartDate);
                if (startDate != null)
                {
                    // Integer division peels off the fields. For the stored value 20000101, year
                    // is 2000, month is 200001 - 200000 = 1, and day is 20000101 - 20000000 - 100
                    // = 1.
                    var year = (int)startDate / 10000;
                    var month = (int)startDate / 100 - year * 100;
                    var day = (int)startDate - year * 10000 - month * 100;
                    return new DateTime(year, month, day);
                }

                // This fallback is what an unset start date reads as.
                return new DateTime(2000, 1, 1);
            }
            set
            {
                // The time of day is dropped. Only year, month and day survive, so the encoding
                // matches the decoding above and a round trip gives the date at midnight.
                var startDate = value.Year * 10000 + value.Month * 100 + value.Day;
                SetDateProperty(m_StartDate, startDate);
            }
        }


        /// <summary>
        /// This uses the same integer year-month-day encoding as the start date. Whether it is
        /// meaningful is tracked separately by FEATURES_IS_ENDDATE_SET.
        /// </summary>
        private readonly TaskPropertyDefinition m_EndDate = new TaskPropertyDefinition("FEATURES_ENDDATE",
            Resources.FeaturesEndDate_PROPERTY_CAPTION, Resources.FeaturesEndDate_DESCRIPTION,
            TaskPropertyType.Date);

        /// <summary>
        /// The encoding and decoding match StartDate. Only the fallback for a missing value
        /// differs.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                var endDate = GetDateProperty(m_EndDate);
                if (endDate != null)
                {
                    var year = (int)endDate / 10000;
                    var month = (int)endDate / 100 - year * 100;
                    var day = (int)endDate - year * 10000 - month * 100;
                    return new DateTime(year, month, day);
                }

                // An unset end date reads as today's date. The result therefore changes from day
                // to day until a value is stored.
                return DateTime.Today;
            }
            set
            {
                var endDate = value.Year * 10000 + value.Month * 100 + value.Day;
                SetDateProperty(m_EndDate, endDate);
            }
        }

        /// <summary>
        /// This flag is independent of the stored end date. Setting EndDate does not set it, and
        /// clearing it does not remove the date.
        /// </summary>
        private readonly TaskPropertyDefinition m_IsEndDateSet = new TaskPropertyDefinition("FEATURES_IS_ENDDATE_SET",
            Resources.FeaturesEndDateSet_PROPERTY_CAPTION, Resources.FeaturesEndDateSet_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool IsEndDateSet
        {
            get { return GetBooleanProperty(m_IsEndDateSet) == true; }
            set { SetBooleanProperty(m_IsEndDateSet, value); }
        }


        /// <summary>
        /// This string-typed property holds a list of elevation values. UndefinedElevation converts
        /// it to and from a semicolon-separated text form.
        /// </summary>
        private readonly TaskPropertyDefinition m_UndefinedElevation =
            new TaskPropertyDefinition("FEATURES_UNDEFINED_ELEVATION",
                Resources.FeaturesUndefinedElevation_PROPERTY_CAPTION, Resources.FeaturesUndefinedElevation_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// Each call builds a new list from the stored string. Changing the returned list does not
        /// change the task until the whole list is assigned back through the setter.
        /// </summary>
        public List<double> UndefinedElevation
        {
            get
            {
                var ues = GetStringProperty(m_UndefinedElevation);
                // A null, empty or all-whitespace string reads as an empty list, not null.
                if (string.IsNullOrWhiteSpace(ues))
                    return new List<double>();
                // Commas are treated as decimal separators, not list separators. With the
                // invariant separator ".", the stored text "1,5;-2" becomes "1.5;-2" and parses to
                // 1.5 and -2.
                ues = ues.Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                return ues.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Convert.ToDouble(s, CultureInfo.InvariantCulture))
                    .ToList();
            }
            set
            {
                // Writes each value in invariant format joined by semicolons. The list 1.5 and -2
                // is stored as "1.5;-2", which the getter reads back unchanged. An empty list
                // stores an empty string.
                var ues = string.Join(";", value.Select(ue => ue.ToString(CultureInfo.InvariantCulture)));

                SetStringProperty(m_UndefinedElevation, ues);
            }
        }

        /// <summary>
        /// This is the only definition here built with a MeasurementType. It marks the value as a
        /// distance, and the two trailing booleans are interpreted by TaskPropertyDefinition.
        /// </summary>
        private readonly TaskPropertyDefinition m_ElevationDelta = new TaskPropertyDefinition("FEATURES_ELEVATION_DELTA",
            Resources.FeaturesElevationDelta_PROPERTY_CAPTION, Resources.FeaturesElevationDelta_DESCRIPTION,
            UnitTransformationWrapper.MeasurementType.Distance, true, true);

        /// <summary>
        /// Reads the stored double and falls back to 0.0 when it is missing, through the
        /// null-coalescing default.
        /// </summary>
        public double ElevationDelta
        {
            get
            {
                // A missing value and a stored 0.0 read the same here.
                return GetDoubleProperty(m_ElevationDelta) ?? default;
            }
            set { SetDoubleProperty(m_ElevationDelta, value); }
        }


        /// <summary>
        /// This public field only mirrors the last value assigned through
        /// DoSerializeQualityAttributes. The property getter reads the stored task value, not this
        /// field.
        /// </summary>
        public bool m_DoSerializeQuality;

        private readonly TaskPropertyDefinition m_DoSerializeQualityAttributes = new TaskPropertyDefinition(
            "FEATURES_QUALITY_IN_TASK",
            Resources.QualityInTask_PROPERTY_CAPTION,
            Resources.QualityInTask_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// Reads from the task property store. The m_DoSerializeQuality field is written only by
        /// this setter, so the two can differ after a task is loaded without the setter being
        /// called.
        /// </summary>
        public bool DoSerializeQualityAttributes
        {
            get
            {
                return GetBooleanProperty(m_DoSerializeQualityAttributes) == true;
            }

            set
            {
                // The mirror field is updated before the stored property. Both end up holding the
                // same value after this setter runs.
                m_DoSerializeQuality = value;
                SetBooleanProperty(m_DoSerializeQualityAttributes, value);
            }
        }


        /// <summary>
        /// This is an integer code with no enum attached here. Any int can be stored and is read
        /// back unchanged.
        /// </summary>
        private readonly TaskPropertyDefinition m_Medium = new TaskPropertyDefinition("FEATURES_MEDIUM",
            Resources.FeaturesMedium_PROPERTY_CAPTION, Resources.FeaturesMedium_DESCRIPTION,
            TaskPropertyType.Integer);
        

        /// <summary>
        /// Maps an unset value to 0, like the other plain integer accessors.
        /// </summary>
        public int Medium
        {
            get
            {
                return GetIntegerProperty(m_Medium) == null
                    ? 0
                    : (int)GetIntegerProperty(m_Medium);
            }
            set { SetIntegerProperty(m_Medium, value); }
        }


        /// <summary>
        /// This is another raw integer code. What each number means is decided by the code that
        /// consumes the task.
        /// </summary>
        private readonly TaskPropertyDefinition m_HeightReference = new TaskPropertyDefinition(
            "FEATURES_HEIGHT_REFERENCE",
            Resources.FeaturesHeightReference_PROPERTY_CAPTION, Resources.FeaturesHeightReference_DESCRIPTION,
            TaskPropertyType.Integer);

        public int HeightReference
        {
            get
            {
                return GetIntegerProperty(m_HeightReference) == null
                    ? 0
                    : (int)GetIntegerProperty(m_HeightReference);
            }
            set { SetIntegerProperty(m_HeightReference, value); }
        }

        /// <summary>
        /// This integer method code is stored without range checks. The vertical counterpart is
        /// FEATURES_VERTICAL_MEASURE_METHOD.
        /// </summary>
        private readonly TaskPropertyDefinition m_HorizontalMeasureMethod = new TaskPropertyDefinition(
            "FEATURES_HORIZONTAL_MEASURE_METHOD",
            Resources.FeaturesHorizontalMeasureMethod_PROPERTY_CAPTION,
            Resources.FeaturesHorizontalMeasureMethod_DESCRIPTION,
            TaskPropertyType.Integer);

        public int HorizontalMeasureMethod
        {
            get
            {
                return GetIntegerProperty(m_HorizontalMeasureMethod) == null
                    ? 0
                    : (int)GetIntegerProperty(m_HorizontalMeasureMethod);
            }
            set { SetIntegerProperty(m_HorizontalMeasureMethod, value); }
        }

        /// <summary>
        /// The accessor for this value is nullable, unlike most integer accessors here. An unset
        /// accuracy stays distinguishable from 0.
        /// </summary>
        private readonly TaskPropertyDefinition m_HorizontalAccuracy = new TaskPropertyDefinition(
            "FEATURES_HORIZONTAL_ACCURACY",
            Resources.FeaturesHorizontalAccuracy_PROPERTY_CAPTION,
            Resources.FeaturesHorizontalAccuracy_DESCRIPTION,
            TaskPropertyType.Integer);

        /// <summary>
        /// The getter returns the stored value or null, with no substitution to 0.
        /// </summary>
        public int? HorizontalAccuracy
        {
            get
            {
                return GetIntegerProperty(m_HorizontalAccuracy);
            }
            set
            {
                // Assigning null does nothing. The previously stored accuracy stays in place,
                // because there is no call here that clears the property.
                if (value != null)
                    SetIntegerProperty(m_HorizontalAccuracy, (int)value);
            }
        }

        /// <summary>
        /// This is an integer code read through the 0-default pattern.
        /// </summary>
        private readonly TaskPropertyDefinition m_Visibility = new TaskPropertyDefinition("FEATURES_VISIBILITY",
            Resources.FeaturesVisibility_PROPERTY_CAPTION, Resources.FeaturesVisibility_DESCRIPTION,
            TaskPropertyType.Integer);


        public int Visibility
        {
            get
            {
                return GetIntegerProperty(m_Visibility) == null
                    ? 0
                    : (int)GetIntegerProperty(m_Visibility);
            }
            set { SetIntegerProperty(m_Visibility, value); }
        }


        /// <summary>
        /// This flag is stored independently of the vertical method and accuracy values. Setting it
        /// does not copy any horizontal values into them.
        /// </summary>
        private readonly TaskPropertyDefinition m_IsVerticalSameAsHorizontal = new TaskPropertyDefinition(
            "FEATURES_IS_VERTICAL_SAME_AS_HORIZONTAL",
            Resources.FeaturesVerticalSameAsHorizontal_PROPERTY_CAPTION,
            Resources.FeaturesVerticalSameAsHorizontal_DESCRIPTION, TaskPropertyType.Boolean);

        public bool IsVerticalSameAsHorizontal
        {
            get { return GetBooleanProperty(m_IsVerticalSameAsHorizontal) == true; }
            set { SetBooleanProperty(m_IsVerticalSameAsHorizontal, value); }
        }

        /// <summary>
        /// Pairs with FEATURES_HORIZONTAL_MEASURE_METHOD. Both are plain integers that read as 0
        /// when unset.
        /// </summary>
        private readonly TaskPropertyDefinition m_VerticalMeasureMethod = new TaskPropertyDefinition(
            "FEATURES_VERTICAL_MEASURE_METHOD",
            Resources.FeaturesVerticalMeasureMethod_PROPERTY_CAPTION,
            Resources.FeaturesVerticalMeasureMethod_DESCRIPTION,
            TaskPropertyType.Integer);

        public int VerticalMeasureMethod
        {
            get
            {
                return GetIntegerProperty(m_VerticalMeasureMethod) == null
                    ? 0
                    : (int)GetIntegerProperty(m_VerticalMeasureMethod);
            }
            set { SetIntegerProperty(m_VerticalMeasureMethod, value); }
        }

        /// <summary>
        /// Accessed as a nullable int, the same way as the horizontal accuracy.
        /// </summary>
        private readonly TaskPropertyDefinition m_VerticalAccuracy = new TaskPropertyDefinition(
            "FEATURES_VERTICAL_ACCURACY",
            Resources.FeaturesVerticalAccuracy_PROPERTY_CAPTION,
            Resources.FeaturesVerticalAccuracy_DESCRIPTION,
            TaskPropertyType.Integer);

        /// <summary>
        /// Returns null when unset. Callers must handle the missing case themselves.
        /// </summary>
        public int? VerticalAccuracy
        {
            get
            {
                return GetIntegerProperty(m_VerticalAccuracy);
            }
            set
            {
                if (value != null)
                    SetIntegerProperty(m_VerticalAccuracy, (int)value);
            }
        }

        /// <summary>
        /// This is an integer tolerance. Like the accuracy properties, it is exposed as a nullable
        /// value.
        /// </summary>
        private readonly TaskPropertyDefinition m_Tolerance = new TaskPropertyDefinition("FEATURES_TOLERANCE",
            Resources.FeaturesTolerance_PROPERTY_CAPTION, Resources.FeaturesTolerance_DESCRIPTION,
            TaskPropertyType.Integer);

        /// <summary>
        /// Assigning null leaves the stored tolerance untouched. Only a non-null value overwrites
        /// it.
        /// </summary>
        public int? Tolerance
        {
            get
            {
                return GetIntegerProperty(m_Tolerance);
            }
            set
            {
                if (value != null)
                    SetIntegerProperty(m_Tolerance, (int)value);
            }
        }

        /// <summary>
        /// This uses the single-boolean constructor overload with false. Most other definitions use
        /// the plain four-argument form.
        /// </summary>
        private readonly TaskPropertyDefinition m_AdapterOptions = new TaskPropertyDefinition("ADAPTER_OPTIONS",
            Resources.AdapterOptions_PROPERTY_CAPTION,
            Resources.AdapterOptions_DESCRIPTION, TaskPropertyType.String, false);

        public string AdapterOptions
        {
            // A missing value reads as an empty string, so callers never see null from this
            // getter.
            get { return GetStringProperty(m_AdapterOptions) ?? string.Empty; }
            set { SetStringProperty(m_AdapterOptions, value); }
        }

        /// <summary>
        /// This flag is stored apart from the FROM_ CRS values. Nothing here ties the two together.
        /// </summary>
        private readonly TaskPropertyDefinition m_HasCoordinateTransformation = new TaskPropertyDefinition(
            "HAS_COORDINATE_TRANSFORMATION",
            Resources.HasCoordinateTransformation_PROPERTY_CAPTION,
            Resources.HasCoordinateTransformation_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        public bool HasCoordinateTransformation
        {
            get { return GetBooleanProperty(m_HasCoordinateTransformation) == true; }
            set { SetBooleanProperty(m_HasCoordinateTransformation, value); }
        }

        /// <summary>
        /// The field is named m_FromProjected but the key is FROM_HORIZONTAL and the accessor is
        /// FromHorizontal.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromProjected = new TaskPropertyDefinition("FROM_HORIZONTAL",
            Resources.FromHorizontal_PROPERTY_CAPTION,
            Resources.FromHorizontal_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// An integer read through the 0-default pattern. Setting it does not affect FromCrs or
        /// ProjectedCrsId.
        /// </summary>
        public int FromHorizontal
        {
            get
            {
                return GetIntegerProperty(m_FromProjected) == null
                    ? 0
                    : (int)GetIntegerProperty(m_FromProjected);
            }
            set { SetIntegerProperty(m_FromProjected, value); }
        }

        /// <summary>
        /// This is the vertical counterpart of FROM_HORIZONTAL, stored as a plain integer.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromVertical = new TaskPropertyDefinition("FROM_VERTICAL",
            Resources.FromVertical_PROPERTY_CAPTION,
            Resources.FromVertical_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        public int FromVertical
        {
            get
            {
                return GetIntegerProperty(m_FromVertical) == null
                    ? 0
                    : (int)GetIntegerProperty(m_FromVertical);
            }
            set { SetIntegerProperty(m_FromVertical, value); }
        }

        /// <summary>
        /// Compound counterpart to FROM_HORIZONTAL and FROM_VERTICAL. It is registered near the end
        /// of the definition array.
        /// </summary>
        private readonly TaskPropertyDefinition m_FromCompound = new TaskPropertyDefinition("FROM_COMPOUND",
            Resources.FromCompound_PROPERTY_CAPTION,
            Resources.FromCompound_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        public int FromCompound
        {
            get
            {
                return GetIntegerProperty(m_FromCompound) == null
                    ? 0
                    : (int)GetIntegerProperty(m_FromCompound);
            }
            set { SetIntegerProperty(m_FromCompound, value); }
        }

        /// <summary>
        /// The key string is used exactly as written here. Renaming it would point the accessor at
        /// a different stored property.
        /// </summary>
        private readonly TaskPropertyDefinition m_HasUserDefinedCrs = new TaskPropertyDefinition(
            "HAS_UERDEFINED_CRS",
            Resources.HasUserDefinedCrs_PROPERTY_CAPTION,
            Resources.HasUserDefinedCrs_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        public bool HasUserDefinedCrs
        {
            get { return GetBooleanProperty(m_HasUserDefinedCrs) == true; }
            set { SetBooleanProperty(m_HasUserDefinedCrs, value); }
        }

        
        /// <summary>
        /// This is an integer id. Its accessor maps an unset id to 0.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectedEdsTaskId = new TaskPropertyDefinition("SELECTED_EDS_TASKID",
            Resources.SelectedEdsTaskId_PROPERTY_CAPTION, Resources.SelectedEdsTaskId_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer);

        /// <summary>
        /// This is a one-line form of the 0-default pattern, reading the stored value twice.
        /// </summary>
        public int SelectedEdsTaskId
        {
            get { return GetIntegerProperty(m_SelectedEdsTaskId) == null ? 0 : (int)GetIntegerProperty(m_SelectedEdsTaskId); }
            set { SetIntegerProperty(m_SelectedEdsTaskId, value); }
        }

        /// <summary>
        /// This boolean is stored separately from the id. Setting it does not change
        /// SelectedEdsTaskId.
        /// </summary>
        private readonly TaskPropertyDefinition m_KeepSelectedEdsTaskId = new TaskPropertyDefinition("KEEP_SELECTED_EDS_TASKID",
            Resources.KeepSelectedEdsTaskId_PROPERTY_CAPTION, Resources.KeepSelectedEdsTaskId_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool KeepSelectedEdsTaskId
        {
            get { return GetBooleanProperty(m_KeepSelectedEdsTaskId) == true; }
            set { SetBooleanProperty(m_KeepSelectedEdsTaskId, value); }
        }

        /// <summary>
        /// This is a boolean option read with the null-to-false pattern.
        /// </summary>
        private readonly TaskPropertyDefinition m_SplitImportTaskFromTaskTree = new TaskPropertyDefinition("SPLIT_IMPORT_TASK_FROM_TASK_TREE",
            Resources.SplitImportTaskFromTaskTree_PROPERTY_CAPTION, Resources.SplitImportTaskFromTaskTree_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool SplitImportTaskFromTaskTree
        {
            get { return GetBooleanProperty(m_SplitImportTaskFromTaskTree) == true; }
            set { SetBooleanProperty(m_SplitImportTaskFromTaskTree, value); }
        }

        /// <summary>
        /// The key names a specific connection while the accessor and resources use the generic
        /// name ImportFromConnection.
        /// </summary>
        private readonly TaskPropertyDefinition m_ImportFromConnection = new TaskPropertyDefinition("IMPORT_FROM_BRIMETO_CONNECT",
            Resources.ImportFromConnection_PROPERTY_CAPTION, Resources.ImportFromConnection_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool ImportFromConnection
        {
            get { return GetBooleanProperty(m_ImportFromConnection) == true; }
            set { SetBooleanProperty(m_ImportFromConnection, value); }
        }

        /// <summary>
        /// This is a plain string with no default substitution. Its getter can return null when
        /// unset.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedProject = new TaskPropertyDefinition("CONNECTED_PROJECT",
            Resources.ConnectedProject_PROPERTY_CAPTION,
            Resources.ConnectedProject_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        public string ConnectedProject
        {
            get { return GetStringProperty(m_ConnectedProject); }
            set { SetStringProperty(m_ConnectedProject, value); }
        }

        /// <summary>
        /// The field and accessor say ObjectPath while the key is CONNECTED_FOLDER_PATH.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedObjectPath = new TaskPropertyDefinition("CONNECTED_FOLDER_PATH",
            Resources.ConnectedFolderPath_PROPERTY_CAPTION,
            Resources.ConnectedFolderPath_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        public string ConnectedObjectPath
        {
            get { return GetStringProperty(m_ConnectedObjectPath); }
            set { SetStringProperty(m_ConnectedObjectPath, value); }
        }

        /// <summary>
        /// This is a boolean flag stored independently of ConnectedObjectPath and the
        /// selection-path strings.
        /// </summary>
        private readonly TaskPropertyDefinition m_SelectAllFromFolder = new TaskPropertyDefinition("SELECT_ALL_FROM_FOLDER",
            Resources.SelectAllFromFolder_PROPERTY_CAPTION, Resources.SelectAllFromFolder_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool SelectAllFromFolder
        {
            get { return GetBooleanProperty(m_SelectAllFromFolder) == true; }
            set { SetBooleanProperty(m_SelectAllFromFolder, value); }
        }

        /// <summary>
        /// This is a plain string. Like the other connection strings, it is returned as stored,
        /// including null.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedServiceProvider = new TaskPropertyDefinition("CONNECTED_SERVICE_PROVIDER",
            Resources.ConnectedServiceProvider_PROPERTY_CAPTION,
            Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        public string ConnectedServiceProvider
        {
            get { return GetStringProperty(m_ConnectedServiceProvider); }
            set { SetStringProperty(m_ConnectedServiceProvider, value); }
        }

        /// <summary>
        /// Stored as a string even though its name is an id, so no numeric conversion happens.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedRepositoryId = new TaskPropertyDefinition("CONNECTED_REPOSITORY_ID",
            Resources.ConnectedRepositoryId_PROPERTY_CAPTION,
            Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION,
            TaskPropertyType.String);

        public string ConnectedRepositoryId
        {
            get { return GetStringProperty(m_ConnectedRepositoryId); }
            set { SetStringProperty(m_ConnectedRepositoryId, value); }
        }

        /// <summary>
        /// This field is static, so one instance is shared by every serializer. It lists the three
        /// allowed values with display captions, passes true as the last argument, and passes the
        /// TaskPropertyEnumValue array in place of a TaskPropertyType.
        /// </summary>
        static readonly TaskPropertyDefinition m_ReImportMethodPropDef =
            new TaskPropertyDefinition("REIMPORT_METHOD", Resources.ReImportReadMethod_PROPERTY_CAPTION,
                Resources.ReImportReadMethod_PROPERTY_DESCRIPTION,
                new[]
                {
                    new TaskPropertyEnumValue((int)ReImportReadMethod.ReadAllFiles,
                        Resources.ReImportReadMethod_ReadAllFiles),
                    new TaskPropertyEnumValue((int)ReImportReadMethod.ReadUpdatedAndNewFiles,
                        Resources.ReImportReadMethod_ReadUpdatedAndNewFiles),
                    new TaskPropertyEnumValue((int)ReImportReadMethod.ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent,
                        Resources.ReImportReadMethod_ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent)
                }, true);

        public ReImportReadMethod ReImportMethod
        {
            get
            {
                // An unset value becomes 0, which is ReadAllFiles, because that is the first
                // member of ReImportReadMethod.
                var val = GetEnumProperty(m_ReImportMethodPropDef)?.Value ?? 0;
                if (Enum.IsDefined(typeof(ReImportReadMethod), val))
                    return (ReImportReadMethod)val;
                // A stored number outside the enum also reads as ReadAllFiles. Missing and invalid
                // values therefore both give ReadAllFiles.
                return ReImportReadMethod.ReadAllFiles;
            }
            set { SetEnumProperty(m_ReImportMethodPropDef, (int)value); }
        }

        /// <summary>
        /// This definition is static and shared, and lists the three merge policies. The aliases in
        /// MergeAttributeMethod reuse these same three values, so only these three numbers are ever
        /// stored.
        /// </summary>
        static readonly TaskPropertyDefinition m_MergeAttributePolicyPropDef =
            new TaskPropertyDefinition("MERGE_ATTRIBUTE_METHOD", Resources.MergeAttributeMethod_PROPERTY_CAPTION,
                Resources.MergeAttributeMethod_PROPERTY_DESCRIPTION,
                new[]
                {
                    new TaskPropertyEnumValue((int)MergeAttributeMethod.DeleteExisting,
                        Resources.MergeAttributeMethod_DeleteExisting),
                    new TaskPropertyEnumValue((int)MergeAttributeMethod.KeepExisting,
                        Resources.MergeAttributeMethod_KeepExisting),
                    new TaskPropertyEnumValue((int)MergeAttributeMethod.DeleteExceptExistingGeneric,
                        Resources.MergeAttributeMethod_DeleteExceptExistingGeneric)
                }, true);

        public MergeAttributeMethod MergeAttributePolicy
        {
            get
            {
                // An unset value gives 0, which is DeleteExisting, the first declared member.
                var val = GetEnumProperty(m_MergeAttributePolicyPropDef)?.Value ?? 0;
                if (Enum.IsDefined(typeof(MergeAttributeMethod), val))
                    return (MergeAttributeMethod)val;
                return MergeAttributeMethod.DeleteExisting;
            }
            set { SetEnumProperty(m_MergeAttributePolicyPropDef, (int)value); }
        }

        /// <summary>
        /// This is the static enum definition behind SelectedDistanceUnit. Each entry pairs a
        /// DistanceType value with its caption. A stored number missing from this list is still
        /// accepted by the getter whenever the enum defines it.
        /// </summary>
        static readonly TaskPropertyDefinition m_SelectedDistanceUnit = new TaskPropertyDefinition("DISTANCE_UNIT",
            Resources.DistanceUnit_PROPERTY_CAPTION, Resources.DistanceUnit_PROPERTY_DESCRIPTION,
            new[]
                {
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Unknown,
                        Resources.DistanceType_Unknown),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Default,
                        Resources.DistanceType_Default),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.CurrentDisplay,
                        Resources.DistanceType_CurrentDisplay),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Meter,
                        Resources.DistanceType_Meter),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Millimeter,
                        Resources.DistanceType_Millimeter),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Centimeter,
                        Resources.DistanceType_Centimeter),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Kilometer,
                        Resources.DistanceType_Kilometer),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Foot,
                        Resources.DistanceType_Foot),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.FootInch,
                        Resources.DistanceType_FootInch),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Inch,
                        Resources.DistanceType_Inch),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Mile,
                        Resources.DistanceType_Mile),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.DistanceType.Yard,
                        Resources.DistanceType_Yard)
                }, true);
        
        /// <summary>
        /// This is the static enum definition for SelectedAngularUnit. It lists each AngularType
        /// member that the import exposes, each with a caption resource.
        /// </summary>
        static readonly TaskPropertyDefinition m_SelectedAngularUnit = new TaskPropertyDefinition("ANGULAR_UNIT",
            Resources.AngularUnit_PROPERTY_CAPTION, Resources.AngularUnit_PROPERTY_DESCRIPTION,
            new[]
                {
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Unknown,
                        Resources.AngularType_Unknown),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Default,
                        Resources.AngularType_Default),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.CurrentDisplay,
                        Resources.AngularType_CurrentDisplay),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Radian,
                        Resources.AngularType_Radian),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Degree,
                        Resources.AngularType_Degree),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Grad,
                        Resources.AngularType_Grad),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.MilliGrad,
                        Resources.AngularType_MilliGrad),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Mil,
                        Resources.AngularType_Mil),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Minute,
                        Resources.AngularType_Minute),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.Second,
                        Resources.AngularType_Second),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.DegreeMinuteSecond,
                        Resources.AngularType_DegreeMinuteSecond),
                    new TaskPropertyEnumValue((int)UnitTransformationWrapper.AngularType.DegreeMinute,
                        Resources.AngularType_DegreeMinute),
                }, true);

        /// <summary>
        /// This is a boolean read with the null-to-false pattern. The field name carries a PropDef
        /// suffix that most other instance fields here do not have.
        /// </summary>
        private readonly TaskPropertyDefinition m_InsertSelectedTasksIntoFolderPropDef =
            new TaskPropertyDefinition("SELECTED_TASKS_TO_FOLDER",
                Resources.SelectedTasksIntoFolder_PROPERTY_CAPTION,
                Resources.SelectedTasksIntoFolder_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean);

        public bool InsertSelectedTasksIntoFolder
        {
            get { return GetBooleanProperty(m_InsertSelectedTasksIntoFolderPropDef) == true; }
            set { SetBooleanProperty(m_InsertSelectedTasksIntoFolderPropDef, value); }
        }
        /// <summary>
        /// The key and the field say inside the area of interest, while the accessor is named
        /// RemoveFeaturesOutsideAoi. They read and write the same stored boolean.
        /// </summary>
        private readonly TaskPropertyDefinition m_IsInsideAoI = new TaskPropertyDefinition("FEATURES_IS_INSIDE_AOI",
            Resources.IsInsideAoI_PROPERTY_CAPTION, Resources.IsInsideAoI_DESCRIPTION,
            TaskPropertyType.Boolean);

        public bool RemoveFeaturesOutsideAoi
        {
            get { return GetBooleanProperty(m_IsInsideAoI) == true; }
            set { SetBooleanProperty(m_IsInsideAoI, value); }
        }
        
        /// <summary>
        /// The key keeps its mixed-case spelling VersionForFiles. It uses the same two-boolean
        /// constructor form as FILE_NAMES.
        /// </summary>
        private readonly TaskPropertyDefinition m_VersionForFiles = new TaskPropertyDefinition("VersionForFiles",
            Resources.VersionForFiles_PROPERTY_CAPTION, Resources.VersionForFiles_PROPERTY_DESCRIPTION,
            TaskPropertyType.String, true, false);

        public string VersionForFiles
        {
            get { return GetStringProperty(m_VersionForFiles); }
            set { SetStringProperty(m_VersionForFiles, value); }
        }

        /// <summary>
        /// This definition and the two after it pass false for both trailing booleans. Their
        /// accessors appear after IsFeatureService.
        /// </summary>
        private readonly TaskPropertyDefinition m_ConnectedSelectionIdPaths = new TaskPropertyDefinition("ConnectedSelectedIdPaths",
            Resources.ConnectedIdPath_PROPERTY_CAPTION, Resources.ConnectedIdPath_PROPERTY_DESCRIPTION,
            TaskPropertyType.String, false, false);

        private readonly TaskPropertyDefinition m_SelectedFilesInfo = new TaskPropertyDefinition("SelectedFilesInfo",
            Resources.SelectedFilesInfo_PROPERTY_CAPTION, Resources.SelectedFilesInfo_PROPERTY_DESCRIPTION,
            TaskPropertyType.String, false, false);

        private readonly TaskPropertyDefinition m_SelectedRootInfo = new TaskPropertyDefinition("SelectedRootInfo",
            Resources.SelectedRootInfo_PROPERTY_CAPTION, Resources.SelectedRootInfo_PROPERTY_DESCRIPTION,
           TaskPropertyType.String, false, false);

        /// <summary>
        /// The StringList type is stored as a list. Its accessor hands List&lt;string&gt; values
        /// straight to the base helpers.
        /// </summary>
        private TaskPropertyDefinition m_ExtensionSubToolIdsPropDef = new TaskPropertyDefinition("EXTENSION_SUBTOOLIDS",
           Resources.Extension_SubToolIds__PROPERTY_CAPTION, Resources.Extension_SubToolIds_PROPERTY_DESCRIPTION,
           TaskPropertyType.StringList);

        /// <summary>
        /// How the returned list relates to the stored value depends on GetStringListProperty. To
        /// be sure a change is stored, assign the whole list through the setter.
        /// </summary>
        public List<string> SubToolIds
        {
            get { return GetStringListProperty(m_ExtensionSubToolIdsPropDef); }
            set { SetStringListProperty(m_ExtensionSubToolIdsPropDef, value); }
        }

        /// <summary>
        /// This is a second string list, paired by name with EXTENSION_SUBTOOLIDS. Nothing here
        /// checks that the two lists have the same length or order.
        /// </summary>
        private TaskPropertyDefinition m_OptionsForSubToolsPropDef = new TaskPropertyDefinition("OPTIONS_FOR_SUBTOOLS",
          Resources.OptionsForSubTools_PROPERTY_CAPTION, Resources.OptionsForSubTools_PROPERTY_DESCRIPTION,
         TaskPropertyType.StringList);

        public List<string> OptionsForSubTools
        {
            get { return GetStringListProperty(m_OptionsForSubToolsPropDef); }
            set { SetStringListProperty(m_OptionsForSubToolsPropDef, value); }
        }

        /// <summary>
        /// This is a boolean read with the null-to-false pattern. It is declared on one line,
        /// unlike the others.
        /// </summary>
        private readonly TaskPropertyDefinition m_IsFeatureService = new TaskPropertyDefinition("IS_FEATURE_SERVICE", Resources.IsFeatureService_PROPERTY_CAPTION, Resources.IsFeatureService_DESCRIPTION, TaskPropertyType.Boolean);
        public bool IsFeatureService
        {
            get { return GetBooleanProperty(m_IsFeatureService) == true; }
            set { SetBooleanProperty(m_IsFeatureService, value); }
        }

        /// <summary>
        /// Accessor for the SelectedFilesInfo definition declared with the other
        /// connection-selection strings. It returns the raw string, which may be null.
        /// </summary>
        public string SelectedFilesInfo
        {
            get { return GetStringProperty(m_SelectedFilesInfo); }
            set { SetStringProperty(m_SelectedFilesInfo, value); }
        }

        public string SelectedRootInfo
        {
            get { return GetStringProperty(m_SelectedRootInfo); }
            set { SetStringProperty(m_SelectedRootInfo, value); }
        }

        public string ConnectedSelectionIdPaths
        {
            get { return GetStringProperty(m_ConnectedSelectionIdPaths); }
            set { SetStringProperty(m_ConnectedSelectionIdPaths, value); }
        }

        /// <summary>
        /// The first three members take the values 0, 1 and 2, and every alias maps onto one of
        /// them. Because aliases compare equal to their targets, a switch can list only one name
        /// per value. Enum.ToString may print any of the names that share a value.
        /// </summary>
        public enum ReImportReadMethod
        {
            ReadAllFiles,
            ReadUpdatedAndNewFiles,
            ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent,
            // The names the import tools and reader settings use for the same three methods.
            FullReImport = ReadAllFiles,
            DoNotUpdateReImport = ReadAllFiles,
            ReImportNewAndModified = ReadUpdatedAndNewFiles,
            UpdatePartial = ReadUpdatedAndNewFiles,
            ChangedFilesOnly = ReadUpdatedAndNewFiles,
            Merge = ReadUpdatedAndNewFiles,
            ReImportNewAndDeletedAndModified = ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent,
            Files = ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent,
            NoRead = ReadAllUpdatedAndNewAndDeleteIfFileNoLongerPresent
        }

        /// <summary>
        /// The first three members take the values 0, 1 and 2. Each alias is another name for one
        /// of them, so storing an alias stores the same int.
        /// </summary>
        public enum MergeAttributeMethod
        {
            DeleteExisting,
            KeepExisting,
            DeleteExceptExistingGeneric,
            // The names the import tools and reader settings use for the same three methods.
            Merge = DeleteExisting,
            AugmentWinnerCriteria = DeleteExisting,
            KeepCurrentAttributes = KeepExisting,
            Complimentary = DeleteExceptExistingGeneric,
        }
        #endregion
        #endregion Property Definitions

        /// <summary>
        /// Builds the task type description once for the base class. It does this from the instance
        /// and static definition fields, so those field initializers must have run, which the
        /// language guarantees before any instance method is called.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Two rules, both with Mandatory permission: one names this same task type as a child,
            // and one covers any child.
            var ChildPermissionRules = new[]
            {
                new ChildPermissionRule(TaskTypeTag, ChildPermission.Mandatory),
                ChildPermissionRule.CreateAnyChildPermissionRule(ChildPermission.Mandatory)
            };

            // The order here is the order passed to TaskTypeDefinition. The legacy selection
            // definition and m_CrsIsUndefined are not in the list, while m_SelectionQuery is.
            var taskPropertyDefinitions = new[]
            {
                m_Filenames,
                m_Filter,
                m_FileFormat,
                m_FileFormatVersion,
                m_ProjectedCrsId,
                m_VerticalCrsId,
                m_CompoundCrsId,
                m_SelectedConversionFile,
                m_FeaturesImported,
                m_FeaturesNotImported,
                m_SelectionQuery,
                m_AdapterOptions,
                m_FeatureExistence,
                m_Phase,
                m_StartDate,
                m_EndDate,
                m_IsEndDateSet,
                m_UndefinedElevation,
                m_ElevationDelta,
                m_DoSerializeQualityAttributes,
                m_Medium,
                m_HeightReference,
                m_HorizontalMeasureMethod,
                m_HorizontalAccuracy,
                m_Visibility,
                m_IsVerticalSameAsHorizontal,
                m_VerticalMeasureMethod,
                m_VerticalAccuracy,
                m_Tolerance,
                m_HasCoordinateTransformation,
                m_FromProjected,
                m_FromVertical,
                m_HasUserDefinedCrs,
                m_SelectedEdsTaskId,
                m_KeepSelectedEdsTaskId,
                m_Url,
                m_SplitImportTaskFromTaskTree,
                m_ImportFromConnection,
                m_ConnectedProject,
                m_ConnectedObjectPath,
                m_ConnectedServiceProvider,
                m_IsInsideAoI,
                m_SelectAllFromFolder,
                m_ReImportMethodPropDef,
                m_MergeAttributePolicyPropDef,
                m_VersionForFiles,
                m_InsertSelectedTasksIntoFolderPropDef,
                m_ConnectedRepositoryId,
                m_SelectedDistanceUnit,
                m_SelectedAngularUnit,
                m_ExtensionSubToolIdsPropDef,
                m_OptionsForSubToolsPropDef,
                m_IsFeatureService,
                m_CrsLibrary,
                m_CrsPackages,
                m_FileModelCrs,
                m_FromCompound,
                m_FromCrsLibrary,
                m_FromCrsPackages,
                m_FromCrs,
                m_ConnectedSelectionIdPaths,
                m_SelectedFilesInfo,
                m_SelectedRootInfo,
                m_SelectedConversionFilesLocation,
            };

            // Create may return null. The null-conditional call below then leaves image null, and
            // the task type is still built without a bitmap.
            var svgHelper = BaseSvgImageHelper.Create();
            // Renders the embedded icon at 16 by 16 pixels. The raw icon resource is also passed
            // to TaskTypeDefinition separately.
            var image = svgHelper?.ConvertSvgToBitmap_FromResource("InsertImportFiles_svg", ConfigurationResources.InsertImportFiles_svg, 16, 16);

            // Version 1.10 is the version this definition declares. The false argument and the
            // order of the trailing arguments follow the TaskTypeDefinition constructor.
            return new TaskTypeDefinition(TaskTypeTag, Resources.ImportProcessTaskSerializer_NAME,
                Resources.ImportProcessTaskSerializer_DESCRIPTION, image,
                ConfigurationResources.InsertImportFiles_svg, taskPropertyDefinitions, ChildPermissionRules, false, new Version(1, 10));
        }
    }
}
