/*
 * Defines one task type and gives typed access to its settings, which live in a property store
 * inherited from TaskSerializerBase. Each static TaskPropertyDefinition pairs a key string with a
 * caption, a description and a value kind, and InitializeDefinition gathers them, with TAG, NAME,
 * DESCRIPTION and an icon, into the TaskTypeDefinition. Each public property reads through the
 * matching base Get method, turns a null result into a fixed default, and writes through the
 * matching Set method. The key constants sit at the end of the class; being compile-time
 * constants, they are already set when the static fields above them are initialized.
 */
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class PresentAsDwgTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Public type key for this task; it is the first argument of the TaskTypeDefinition built
        /// in InitializeDefinition.
        /// </summary>
        public const string TAG = "PRESENT_AS_DWG_TOOL";
        
        /// <summary>
        /// A strong task relation rather than a plain integer, so the value is a list of task ids;
        /// PlanViewTaskID reads and writes only its first entry.
        /// </summary>
        private static readonly TaskPropertyDefinition m_planViewTaskIdDef =
            new TaskPropertyDefinition(PLANVIEW_TASK_ID, 
                Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_PlanViewTaskID_CAP,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_PlanViewTaskID_DES,
                TaskPropertyType.TaskRelationStrong);
        
        private static readonly TaskPropertyDefinition m_drawIn3DDef = new TaskPropertyDefinition(DRAW_IN_3D,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_DrawIn3D_CAP,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_DrawIn3D_DES,
            TaskPropertyType.Boolean);

        private static readonly TaskPropertyDefinition m_useGlobalColorDef = new TaskPropertyDefinition(USE_GLOBAL_COLOR, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_UseGlobalColor_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_UseGlobalColor_DES, TaskPropertyType.Boolean);

        private static readonly TaskPropertyDefinition m_colorDef = new TaskPropertyDefinition(COLOR, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_Color_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_Color_DES, TaskPropertyType.Integer);

        private static readonly TaskPropertyDefinition m_useByLayerColorDef = new TaskPropertyDefinition(USE_BYLAYER_COLOR, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_UseByLayerColor_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_UseByLayerColor_DES, TaskPropertyType.Boolean);

        private static readonly TaskPropertyDefinition m_prefixOptionDef = new TaskPropertyDefinition(PREFIX_OPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_PREFIX_OPTION_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_PREFIX_OPTION_DES, TaskPropertyType.Integer);

        private static readonly TaskPropertyDefinition m_useGeoTypeAsSurfixDef = new TaskPropertyDefinition(USE_GEOTYPE_AS_SURFIX, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_USE_GEOTYPE_AS_SURFIX_DES, TaskPropertyType.Boolean);

        private static readonly TaskPropertyDefinition m_nameSchemaDef = new TaskPropertyDefinition(NAME_SCHEMA, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_NAME_SCHEMA_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_NAME_SCHEMA_DES, TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_outputDwgFileDef = new TaskPropertyDefinition(OUTPUT_DWG_FILE, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_OUTPUT_DWG_FILE_DES, TaskPropertyType.String);

		private static readonly TaskPropertyDefinition m_fieldCode = new TaskPropertyDefinition(FIELD_CODE, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_FIELD_CODE_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_FIELD_CODE_DES, TaskPropertyType.String);

		private static readonly TaskPropertyDefinition m_attributeCodes = new TaskPropertyDefinition(ATTRIBUTE_CODE, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_ATTRIBUTE_CODE_DES, TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_numSeg = new TaskPropertyDefinition(NUM_SEG, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_NUM_SEG_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_NUM_SEG_DES, TaskPropertyType.Integer);

        /// <summary>
        /// Unlike the other definitions, this one takes a MeasurementType and two flags instead of
        /// a TaskPropertyType; the Step property reads and writes it as a double.
        /// </summary>
        private static readonly TaskPropertyDefinition m_step = new TaskPropertyDefinition(STEP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_STEP_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_STEP_DES, MeasurementType.USL, true, true);

        private static readonly TaskPropertyDefinition m_tessellation = new TaskPropertyDefinition(TESSELLATION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_TESSELLATION_CAP, Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_TESSELLATION_DES, TaskPropertyType.Integer);

        private static readonly TaskPropertyDefinition m_sectionIndex =
	        new TaskPropertyDefinition(SECTION_INDEX, 
		        Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_SECTIONINDEX, 
		        Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_SECTIONINDEX_DESC, TaskPropertyType.Integer);

        private static readonly TaskPropertyDefinition m_boundary = new TaskPropertyDefinition(
	        BOUNDARY,
	        Resources.CALCBASIS_PROPERTY_CAPTION,
	        Resources.CALCBASIS_POLYGON_OVERLAY_PROPERTY_DESCRIPTION,
	        TaskPropertyType.NormalInputQuery);

        private static readonly TaskPropertyDefinition m_doesnotExportUnclassifiedObj = new TaskPropertyDefinition(DOESNOT_EXPORT_UNCLASSIFIED_OBJ, Resources.PresentAsDwg_Doesnot_Export_UnclassifiedObj_CAP, Resources.PresentAsDwg_Doesnot_Export_UnclassifiedObj_DES, TaskPropertyType.Boolean);

	    /// <summary>
	    /// Starting here, several definitions use inline string literals as keys instead of the
	    /// constants at the end of the class. The literal is the lookup key, so editing it changes
	    /// which stored value these properties see.
	    /// </summary>
	    private static readonly TaskPropertyDefinition m_ExportToConnection = new TaskPropertyDefinition("EXPORT_TO_CONNECTION", Resources.ExportToConnection_PROPERTY_CAPTION, Resources.ExportToConnection_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

	    private static readonly TaskPropertyDefinition m_ConnectedServiceProvider = new TaskPropertyDefinition("CONNECTED_SERVICE_PROVIDER", Resources.ConnectedServiceProvider_PROPERTY_CAPTION, Resources.ConnectedServiceProvider_PROPERTY_DESCRIPTION, TaskPropertyType.String);

	    private static readonly TaskPropertyDefinition m_ConnectedProject = new TaskPropertyDefinition("CONECTED_PROJECT", Resources.ConnectedProject_PROPERTY_DESCRIPTION, Resources.ConnectedExportProject_PROPERTY_DESCRIPTION, TaskPropertyType.String);

		/// <summary>
		/// Shares its caption and description resources with m_ConnectedObjectIdPath below; only
		/// the key strings tell the two properties apart.
		/// </summary>
		private static readonly TaskPropertyDefinition m_ConnectedObjectPath = new TaskPropertyDefinition("CONNECTED_FOLDER_PATH", Resources.ConnectedFolderPath_PROPERTY_CAPTION, Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

	    private static readonly TaskPropertyDefinition m_ConnectedObjectIdPath = new TaskPropertyDefinition("CONNECTED_FOLDER_ID_PATH", Resources.ConnectedFolderPath_PROPERTY_CAPTION, Resources.ConnectedExportFolderPath_PROPERTY_DESCRIPTION, TaskPropertyType.String);

	    private static readonly TaskPropertyDefinition m_Unit = new TaskPropertyDefinition("UNIT",
		    Resources.UNIT_CAP,
		    Resources.UNIT_DES,
		    TaskPropertyType.Integer, false, true);

	    /// <summary>
	    /// The key string also serves as the caption and the description, so no resource text is
	    /// shown for this property.
	    /// </summary>
	    private static readonly TaskPropertyDefinition m_MeasurementSys = new TaskPropertyDefinition("MEASUREMENT_SYSTEM",
		    "MEASUREMENT_SYSTEM",
		    "MEASUREMENT_SYSTEM",
		    TaskPropertyType.String, false, true);

	    private static readonly TaskPropertyDefinition m_ConnectedRepositoryId = new TaskPropertyDefinition(
		    "CONNECTED_REPOSITORY_ID", 
		    Resources.ConnectedRepositoryId_PROPERTY_CAPTION, 
		    Resources.ConnectedRepositoryId_PROPERTY_DESCRIPTION,
		    TaskPropertyType.String);
	    
        /// <summary>
        /// Builds the type definition from TAG, NAME and DESCRIPTION, a 16x16 bitmap rendered from
        /// the SVG resource, and the raw SVG resource itself. Only definitions placed in the array
        /// are part of the returned TaskTypeDefinition. The array order differs from the field
        /// order, so do not assume the two match.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("OutputExportToFile_svg", Cyvovo.Novapoint.Core.ConfigurationResources.OutputExportToFile_svg, 16, 16);
            return new TaskTypeDefinition(TAG, NAME, DESCRIPTION, icon, Cyvovo.Novapoint.Core.ConfigurationResources.OutputExportToFile_svg, new[]
            {
                m_planViewTaskIdDef, m_drawIn3DDef, 
                m_useGlobalColorDef, m_colorDef, m_useByLayerColorDef, m_prefixOptionDef, m_useGeoTypeAsSurfixDef, m_nameSchemaDef, m_outputDwgFileDef,
                m_fieldCode, m_numSeg, m_step, m_tessellation, m_sectionIndex, m_boundary, 
	            m_ExportToConnection, m_ConnectedServiceProvider, m_ConnectedProject, m_ConnectedObjectPath, m_Unit, m_MeasurementSys,
	            m_attributeCodes, m_ConnectedRepositoryId, m_ConnectedObjectIdPath
            });
        }

        /// <summary>
        /// Exposes the single related plan-view task id. Zero means "no relation" in both
        /// directions: the getter returns 0 when the relation list is empty, and the setter removes
        /// the property instead of storing [0]. For example, setting 42 stores [42] and reads back
        /// 42.
        /// </summary>
        public int PlanViewTaskID
        {
            get
            {
                var retVal = GetTaskRelationsProperty(m_planViewTaskIdDef);
                return retVal.Count > 0 ? retVal[0] : 0;
            }
            set
            {
                if (value == 0)
                    RemoveProperty(m_planViewTaskIdDef);
                else
                    SetTaskRelationsProperty(m_planViewTaskIdDef, new[] {value});
            }
        }
        
        /// <summary>
        /// Defaults to true: a missing (null) value counts as drawing in 3D, so only an explicit
        /// false turns it off.
        /// </summary>
        public bool DrawIn3D
        {
            get
            {
                var draw = GetBooleanProperty(m_drawIn3DDef);
                return draw == null || (bool) draw;
            }
            set { SetBooleanProperty(m_drawIn3DDef, value); }
        }
        /// <summary>
        /// Defaults to false: only a stored true enables the global color.
        /// </summary>
        public bool UseGlobalColor
        {
            get
            {
                var useGlobalColor = GetBooleanProperty(m_useGlobalColorDef);
                return useGlobalColor != null && (bool) useGlobalColor;
            }
            set { SetBooleanProperty(m_useGlobalColorDef, value); }
        }

        /// <summary>
        /// Stored as a single ARGB integer, so alpha round-trips. For example, Color.Red is stored
        /// as -65536 and read back through Color.FromArgb. The value read back is an unnamed Color,
        /// so == against a named color such as Color.Red is false even when the ARGB values match;
        /// compare ToArgb() instead. When nothing is stored, the named Color.Black is returned.
        /// </summary>
        public Color Color
        {
            get
            {
                int? color = GetIntegerProperty(m_colorDef);
                if (color != null)
                    return Color.FromArgb((int)color);
                return Color.Black;
            }
            set { SetIntegerProperty(m_colorDef, value.ToArgb()); }
        }



        /// <summary>
        /// Defaults to true when absent, like DrawIn3D and UseGeoTypeAsSurfix.
        /// </summary>
        public bool UseByLayerColor
        {
            get
            {
                var useByLayerColor = GetBooleanProperty(m_useByLayerColorDef);
                return useByLayerColor == null || (bool) useByLayerColor;
            }
            set { SetBooleanProperty(m_useByLayerColorDef, value); }
        }

        /// <summary>
        /// Returns 0 when nothing is stored. The setter stores any int without checking its range.
        /// </summary>
        public int PrefixOption
        {
            get
            {
                int? prefixOption = GetIntegerProperty(m_prefixOptionDef);
                if (prefixOption != null)
                    return (int)prefixOption;
                
                return 0;
            }
            set { SetIntegerProperty(m_prefixOptionDef, value); }
        }

        /// <summary>
        /// Defaults to true when absent.
        /// </summary>
        public bool UseGeoTypeAsSurfix
        {
            get
            {
                var useGeoTypeAsSurfix = GetBooleanProperty(m_useGeoTypeAsSurfixDef);
                return useGeoTypeAsSurfix == null || (bool) useGeoTypeAsSurfix;
            }
            set { SetBooleanProperty(m_useGeoTypeAsSurfixDef, value); }
        }

        /// <summary>
        /// The string properties from here on apply no default and return whatever
        /// GetStringProperty returns.
        /// </summary>
        public string NameSchema
        {
            get
            {
                return GetStringProperty(m_nameSchemaDef);
            }
            set { SetStringProperty(m_nameSchemaDef, value); }
        }

        public string OutputDwgFile
        {
            get
            {
                return  GetStringProperty(m_outputDwgFileDef);
            }
            set { SetStringProperty(m_outputDwgFileDef, value); }
        }
		
	    public string FielCode
        {
            get
            {
                return GetStringProperty(m_fieldCode);
            }
            set
            {
                SetStringProperty(m_fieldCode, value);
            }
        }

        public string AttributeCodes
        {
            get
            {
                return GetStringProperty(m_attributeCodes);
            }
            set
            {
                SetStringProperty(m_attributeCodes, value);
            }
        }

        /// <summary>
        /// Stored as an int but exposed as uint, and both casts are unchecked. Setting 3000000000
        /// stores -1294967296 and reads back 3000000000. A negative value written directly to the
        /// store, such as -1, reads back as 4294967295. When absent, the getter returns 50.
        /// </summary>
        public uint NumSeg
        {
            get
            {
                int? numSeg = GetIntegerProperty(m_numSeg);
                if (numSeg != null)
                    return (uint)(int)numSeg;

                return 50u;
            }
            set { SetIntegerProperty(m_numSeg, (int)value); }
        }

        /// <summary>
        /// Same int-to-uint round trip as NumSeg, with a default of 50 when absent.
        /// </summary>
        public uint Tessellation
        {
            get
            {
                int? tessellation = GetIntegerProperty(m_tessellation);
                if (tessellation != null)
                    return (uint)(int)tessellation;
                
                return 50u;
            }
            set { SetIntegerProperty(m_tessellation, (int)value); }
        }

        /// <summary>
        /// Same unchecked int-to-uint cast as NumSeg; returns 0 when nothing is stored.
        /// </summary>
        public uint SectionIndex
        {
            get
            {
                int? sectionIndex = GetIntegerProperty(m_sectionIndex);
                return sectionIndex == null ? 0 : (uint)(int)sectionIndex;
            }
            set { SetIntegerProperty(m_sectionIndex, (int)value); }
        }
		
        /// <summary>
        /// Returns 1.0 when GetDoubleProperty yields null.
        /// </summary>
        public double Step
        {
            get
            {
                double? step = GetDoubleProperty(m_step);
                if (step != null)
                    return (double)step;

                return 1.0;
            }
            set { SetDoubleProperty(m_step, value); }
        }

        /// <summary>
        /// Passes straight through to the base selection accessors. No default is supplied, so
        /// callers receive whatever GetSelection returns.
        /// </summary>
        public QuadriSelection Boundary
        {
	        get { return GetSelection(m_boundary); }
	        set { SetSelection(m_boundary, value); }
        }

        /// <summary>
        /// Defaults to false: unclassified objects are exported unless true is stored.
        /// </summary>
        public bool DoesnotExportUnclassifiedObj
        {
            get
            {
                var bResult = GetBooleanProperty(m_doesnotExportUnclassifiedObj);
                return bResult != null && (bool) bResult;
            }
            set { SetBooleanProperty(m_doesnotExportUnclassifiedObj, value);  }
        }

	    /// <summary>
	    /// Defaults to false; only a stored true turns on the connected export that the following
	    /// Connected* strings describe.
	    /// </summary>
	    public bool DoExportToConnection
	    {
		    get
		    {
			    var bResult = GetBooleanProperty(m_ExportToConnection);
				return bResult != null && (bool) bResult;
		    }
		    set { SetBooleanProperty(m_ExportToConnection, value);  }
	    }

	    public string ConnectedServiceProvider
	    {
		    get
		    {
			    return GetStringProperty(m_ConnectedServiceProvider);
		    }
		    set { SetStringProperty(m_ConnectedServiceProvider, value);  }
	    }

	    public string ConnectedRepositoryId
	    {
		    get
		    {
			    return GetStringProperty(m_ConnectedRepositoryId);
		    }
		    set { SetStringProperty(m_ConnectedRepositoryId, value);  }
	    }

	    public string ConnectedProject
	    {
		    get
		    {
			    return GetStringProperty(m_ConnectedProject);
		    }
		    set { SetStringProperty(m_ConnectedProject, value);  }
	    }

	    public string ConnectedObjectPath
	    {
		    get
		    {
			    return GetStringProperty(m_ConnectedObjectPath);
		    }
		    set { SetStringProperty(m_ConnectedObjectPath, value);  }
	    }
	    public string ConnectedObjectIdPath
	    {
		    get
		    {
			    return GetStringProperty(m_ConnectedObjectIdPath);
		    }
		    set { SetStringProperty(m_ConnectedObjectIdPath, value);  }
	    }

	    /// <summary>
	    /// Returns 6 when nothing is stored. Any stored integer is returned unchanged.
	    /// </summary>
	    public int Unit
	    {
		    get
		    {
			    int? numSeg = GetIntegerProperty(m_Unit);
			    if (numSeg == null)
				    return 6;

			    return (int) numSeg;
		    }
		    set { SetIntegerProperty(m_Unit, value); }
	    }

	    /// <summary>
	    /// Backed by the MEASUREMENT_SYSTEM key, not a key named after the property.
	    /// </summary>
	    public string MeasurementName
	    {
		    get { return GetStringProperty(m_MeasurementSys); }
		    set { SetStringProperty(m_MeasurementSys, value); }
	    }

        /// <summary>
        /// NAME and DESCRIPTION are instance fields, so C# runs their initializers before any base
        /// constructor body. That means they are already set whenever InitializeDefinition is
        /// called.
        /// </summary>
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_NAME;

        /// <summary> The description. </summary>
        private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.PresentAsDwgTaskSerializer_DESCRIPTION;

	    /// <summary>
	    /// Key strings for the properties defined above. Each value is the lookup key in the
	    /// property store, so renaming a constant's value changes which stored entry its property
	    /// reads.
	    /// </summary>
	    private const string PLANVIEW_TASK_ID = "PLANVIEW_TASK_ID";
        private const string DRAW_IN_3D = "DRAW_IN_3D";
        private const string USE_GLOBAL_COLOR = "USE_GLOBAL_COLOR";
        private const string COLOR = "COLOR";
        private const string USE_BYLAYER_COLOR = "USE_BYLAYER_COLOR";
        private const string PREFIX_OPTION = "PREFIX_OPTION";
        private const string USE_GEOTYPE_AS_SURFIX = "USE_GEOTYPE_AS_SURFIX";
        private const string NAME_SCHEMA = "NAME_SCHEMA";
        private const string OUTPUT_DWG_FILE = "OUTPUT_DWG_FILE";
		private const string FIELD_CODE = "FIELD_CODE";
        private const string ATTRIBUTE_CODE = "ATTRIBUTE_CODE";
        private const string NUM_SEG = "NUM_SEG";
        private const string STEP = "STEP";
        private const string TESSELLATION = "TESSELLATION";
	    private const string SECTION_INDEX = "SECTION_INDEX";
        private const string BOUNDARY = "BOUNDARY";
        private const string DOESNOT_EXPORT_UNCLASSIFIED_OBJ = "DOESNOT_EXPORT_UNCLASSIFIED_OBJ";
	    
    }

    
}
