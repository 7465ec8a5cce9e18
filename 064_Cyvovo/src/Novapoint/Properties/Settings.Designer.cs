namespace Cyvovo.Novapoint.Properties {
    
    
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DWG_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DWG_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DWG_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DWG_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DWG_Tolerance"]));
            }
            set {
                this["ReaderSettings_DWG_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_SOSI_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_SOSI_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_SOSI_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_SOSI_StartDate"]));
            }
            set {
                this["ReaderSettings_SOSI_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_SOSI_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_SOSI_EndDate"]));
            }
            set {
                this["ReaderSettings_SOSI_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_SOSI_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_SOSI_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_SOSI_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_SOSI_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_SOSI_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_SOSI_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_SOSI_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_SOSI_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_SOSI_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_SOSI_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_SOSI_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_SOSI_Medium {
            get {
                return ((long)(this["ReaderSettings_SOSI_Medium"]));
            }
            set {
                this["ReaderSettings_SOSI_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_SOSI_HeightReference {
            get {
                return ((long)(this["ReaderSettings_SOSI_HeightReference"]));
            }
            set {
                this["ReaderSettings_SOSI_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_SOSI_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_SOSI_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_SOSI_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_SOSI_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_SOSI_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_SOSI_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_SOSI_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_SOSI_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_SOSI_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_SOSI_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_Tolerance {
            get {
                return ((long)(this["ReaderSettings_SOSI_Tolerance"]));
            }
            set {
                this["ReaderSettings_SOSI_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_QuadriG1_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_QuadriG1_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_QuadriG1_StartDate"]));
            }
            set {
                this["ReaderSettings_QuadriG1_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_QuadriG1_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_QuadriG1_EndDate"]));
            }
            set {
                this["ReaderSettings_QuadriG1_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_QuadriG1_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string ReaderSettings_QuadriG1_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_QuadriG1_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_QuadriG1_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_QuadriG1_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_QuadriG1_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_QuadriG1_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string ReaderSettings_QuadriG1_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_QuadriG1_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_QuadriG1_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_QuadriG1_Medium {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_Medium"]));
            }
            set {
                this["ReaderSettings_QuadriG1_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_QuadriG1_HeightReference {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_HeightReference"]));
            }
            set {
                this["ReaderSettings_QuadriG1_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_QuadriG1_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_QuadriG1_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_QuadriG1_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_QuadriG1_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_QuadriG1_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_Tolerance {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_Tolerance"]));
            }
            set {
                this["ReaderSettings_QuadriG1_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DSFL_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DSFL_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_DSFL_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DSFL_StartDate"]));
            }
            set {
                this["ReaderSettings_DSFL_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_DSFL_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DSFL_EndDate"]));
            }
            set {
                this["ReaderSettings_DSFL_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DSFL_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DSFL_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DSFL_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DSFL_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DSFL_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DSFL_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DSFL_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DSFL_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DSFL_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DSFL_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DSFL_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DSFL_Medium {
            get {
                return ((long)(this["ReaderSettings_DSFL_Medium"]));
            }
            set {
                this["ReaderSettings_DSFL_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DSFL_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DSFL_HeightReference"]));
            }
            set {
                this["ReaderSettings_DSFL_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DSFL_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DSFL_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DSFL_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DSFL_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DSFL_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DSFL_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DSFL_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DSFL_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DSFL_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DSFL_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DSFL_Tolerance"]));
            }
            set {
                this["ReaderSettings_DSFL_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DelimitedText_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_DelimitedText_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DelimitedText_StartDate"]));
            }
            set {
                this["ReaderSettings_DelimitedText_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_DelimitedText_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DelimitedText_EndDate"]));
            }
            set {
                this["ReaderSettings_DelimitedText_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DelimitedText_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DelimitedText_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DelimitedText_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DelimitedText_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DelimitedText_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DelimitedText_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DelimitedText_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DelimitedText_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DelimitedText_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DelimitedText_Medium {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_Medium"]));
            }
            set {
                this["ReaderSettings_DelimitedText_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DelimitedText_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DelimitedText_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DelimitedText_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DelimitedText_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DelimitedText_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DelimitedText_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_Tolerance"]));
            }
            set {
                this["ReaderSettings_DelimitedText_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DelimitedText_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_HeightReference"]));
            }
            set {
                this["ReaderSettings_DelimitedText_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_KOF_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_KOF_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_KOF_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_KOF_StartDate"]));
            }
            set {
                this["ReaderSettings_KOF_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime ReaderSettings_KOF_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_KOF_EndDate"]));
            }
            set {
                this["ReaderSettings_KOF_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_KOF_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_KOF_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_KOF_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_KOF_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_KOF_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_KOF_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_KOF_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_KOF_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_KOF_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_KOF_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_KOF_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_KOF_Medium {
            get {
                return ((long)(this["ReaderSettings_KOF_Medium"]));
            }
            set {
                this["ReaderSettings_KOF_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_KOF_HeightReference {
            get {
                return ((long)(this["ReaderSettings_KOF_HeightReference"]));
            }
            set {
                this["ReaderSettings_KOF_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_KOF_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_KOF_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_KOF_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_KOF_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_KOF_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_KOF_VerticalSameAsHorizontal"] = value;
            }
        }
            
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowEditingInPropertyView {
            get {
                return ((bool)(this["AllowEditingInPropertyView"]));
            }
            set {
                this["AllowEditingInPropertyView"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AlwaysOpenActivePresentations {
            get {
                return ((bool)(this["AlwaysOpenActivePresentations"]));
            }
            set {
                this["AlwaysOpenActivePresentations"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoOpenPresentations {
            get {
                return ((bool)(this["AutoOpenPresentations"]));
            }
            set {
                this["AutoOpenPresentations"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutomaticallyOpenNewWinow {
            get {
                return ((bool)(this["AutomaticallyOpenNewWinow"]));
            }
            set {
                this["AutomaticallyOpenNewWinow"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BackgroundReceiveEnable {
            get {
                return ((bool)(this["BackgroundReceiveEnable"]));
            }
            set {
                this["BackgroundReceiveEnable"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int BackgroundReceiveIntervalMinutes {
            get {
                return ((int)(this["BackgroundReceiveIntervalMinutes"]));
            }
            set {
                this["BackgroundReceiveIntervalMinutes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CompoundGeodeticParameterValuesToHide {
            get {
                return ((string)(this["CompoundGeodeticParameterValuesToHide"]));
            }
            set {
                this["CompoundGeodeticParameterValuesToHide"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CoordinateAdaptersUsageSequence {
            get {
                return ((string)(this["CoordinateAdaptersUsageSequence"]));
            }
            set {
                this["CoordinateAdaptersUsageSequence"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("undefined")]
        public string CoordinateSystem {
            get {
                return ((string)(this["CoordinateSystem"]));
            }
            set {
                this["CoordinateSystem"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0B4cKJJcXax9Be1aWZxIZ5r5LiY6F4yBMTwt/cnx6jc=")]
        public string CyKeyProduction {
            get {
                return ((string)(this["CyKeyProduction"]));
            }
            set {
                this["CyKeyProduction"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CoYETXh0RZCV7+Z9e/jHLKKpmpUzrwbIsEB2EQO63cw=")]
        public string CyKeyStaging {
            get {
                return ((string)(this["CyKeyStaging"]));
            }
            set {
                this["CyKeyStaging"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultSelectionWindow {
            get {
                return ((string)(this["DefaultSelectionWindow"]));
            }
            set {
                this["DefaultSelectionWindow"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DontShowWorksetPathTooLongWarning {
            get {
                return ((bool)(this["DontShowWorksetPathTooLongWarning"]));
            }
            set {
                this["DontShowWorksetPathTooLongWarning"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DownloadedFromServer_3D_AutoOpen {
            get {
                return ((bool)(this["DownloadedFromServer_3D_AutoOpen"]));
            }
            set {
                this["DownloadedFromServer_3D_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-16777216")]
        public int DownloadedFromServer_3D_BackgroundColour_Argb {
            get {
                return ((int)(this["DownloadedFromServer_3D_BackgroundColour_Argb"]));
            }
            set {
                this["DownloadedFromServer_3D_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadedFromServer_3D_PresentationStyle {
            get {
                return ((string)(this["DownloadedFromServer_3D_PresentationStyle"]));
            }
            set {
                this["DownloadedFromServer_3D_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DownloadedFromServer_PlanWindow_AutoOpen {
            get {
                return ((bool)(this["DownloadedFromServer_PlanWindow_AutoOpen"]));
            }
            set {
                this["DownloadedFromServer_PlanWindow_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int DownloadedFromServer_PlanWindow_BackgroundColour_Argb {
            get {
                return ((int)(this["DownloadedFromServer_PlanWindow_BackgroundColour_Argb"]));
            }
            set {
                this["DownloadedFromServer_PlanWindow_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadedFromServer_PlanWindow_PresentationStyle {
            get {
                return ((string)(this["DownloadedFromServer_PlanWindow_PresentationStyle"]));
            }
            set {
                this["DownloadedFromServer_PlanWindow_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileValidation_Convert_ShowForm {
            get {
                return ((bool)(this["FileValidation_Convert_ShowForm"]));
            }
            set {
                this["FileValidation_Convert_ShowForm"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileValidation_Filename_Error {
            get {
                return ((bool)(this["FileValidation_Filename_Error"]));
            }
            set {
                this["FileValidation_Filename_Error"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileValidation_Filename_NoInfo {
            get {
                return ((bool)(this["FileValidation_Filename_NoInfo"]));
            }
            set {
                this["FileValidation_Filename_NoInfo"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FileValidation_Filename_Warning {
            get {
                return ((bool)(this["FileValidation_Filename_Warning"]));
            }
            set {
                this["FileValidation_Filename_Warning"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GeodeticParameterRegistriesToIgnore {
            get {
                return ((string)(this["GeodeticParameterRegistriesToIgnore"]));
            }
            set {
                this["GeodeticParameterRegistriesToIgnore"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime LastUsedStartDate {
            get {
                return ((global::System.DateTime)(this["LastUsedStartDate"]));
            }
            set {
                this["LastUsedStartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedTaskTemplatesData {
            get {
                return ((string)(this["LastUsedTaskTemplatesData"]));
            }
            set {
                this["LastUsedTaskTemplatesData"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LatestSelectedCompoundGeodeticParameterValues {
            get {
                return ((string)(this["LatestSelectedCompoundGeodeticParameterValues"]));
            }
            set {
                this["LatestSelectedCompoundGeodeticParameterValues"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LatestSelectedProjectedGeodeticParameterValues {
            get {
                return ((string)(this["LatestSelectedProjectedGeodeticParameterValues"]));
            }
            set {
                this["LatestSelectedProjectedGeodeticParameterValues"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LatestSelectedVerticalGeodeticParameterValues {
            get {
                return ((string)(this["LatestSelectedVerticalGeodeticParameterValues"]));
            }
            set {
                this["LatestSelectedVerticalGeodeticParameterValues"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PresentEnumWith_Code_Description {
            get {
                return ((bool)(this["PresentEnumWith_Code_Description"]));
            }
            set {
                this["PresentEnumWith_Code_Description"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProjectedGeodeticParameterValuesToHide {
            get {
                return ((string)(this["ProjectedGeodeticParameterValuesToHide"]));
            }
            set {
                this["ProjectedGeodeticParameterValuesToHide"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool QuadriDcm_EnableFeatureTypeSubscription {
            get {
                return ((bool)(this["QuadriDcm_EnableFeatureTypeSubscription"]));
            }
            set {
                this["QuadriDcm_EnableFeatureTypeSubscription"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DANDAS_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DANDAS_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DANDAS_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DANDAS_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DANDAS_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DANDAS_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DANDAS_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DANDAS_EndDate"]));
            }
            set {
                this["ReaderSettings_DANDAS_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DANDAS_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DANDAS_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DANDAS_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DANDAS_HeightReference"]));
            }
            set {
                this["ReaderSettings_DANDAS_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DANDAS_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DANDAS_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DANDAS_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DANDAS_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DANDAS_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DANDAS_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DANDAS_Medium {
            get {
                return ((long)(this["ReaderSettings_DANDAS_Medium"]));
            }
            set {
                this["ReaderSettings_DANDAS_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DANDAS_Phase {
            get {
                return ((string)(this["ReaderSettings_DANDAS_Phase"]));
            }
            set {
                this["ReaderSettings_DANDAS_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DANDAS_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_DANDAS_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_DANDAS_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DANDAS_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_DANDAS_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_DANDAS_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_DANDAS_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_DANDAS_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DANDAS_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DANDAS_StartDate"]));
            }
            set {
                this["ReaderSettings_DANDAS_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DANDAS_Tolerance"]));
            }
            set {
                this["ReaderSettings_DANDAS_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DANDAS_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DANDAS_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DANDAS_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DANDAS_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DANDAS_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DANDAS_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DANDAS_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DANDAS_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DANDAS_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DANDAS_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DANDAS_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DANDAS_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DANDAS_Visibility {
            get {
                return ((long)(this["ReaderSettings_DANDAS_Visibility"]));
            }
            set {
                this["ReaderSettings_DANDAS_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DGN_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DGN_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DGN_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DGN_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DGN_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DGN_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DGN_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DGN_EndDate"]));
            }
            set {
                this["ReaderSettings_DGN_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DGN_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DGN_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DGN_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DGN_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DGN_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DGN_HeightReference"]));
            }
            set {
                this["ReaderSettings_DGN_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DGN_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DGN_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DGN_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DGN_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DGN_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DGN_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DGN_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DGN_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DGN_Medium {
            get {
                return ((long)(this["ReaderSettings_DGN_Medium"]));
            }
            set {
                this["ReaderSettings_DGN_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DGN_Phase {
            get {
                return ((string)(this["ReaderSettings_DGN_Phase"]));
            }
            set {
                this["ReaderSettings_DGN_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DGN_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_DGN_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_DGN_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DGN_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_DGN_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_DGN_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_DGN_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_DGN_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_DGN_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DGN_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DGN_StartDate"]));
            }
            set {
                this["ReaderSettings_DGN_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DGN_Tolerance"]));
            }
            set {
                this["ReaderSettings_DGN_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DGN_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DGN_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DGN_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DGN_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DGN_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DGN_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DGN_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DGN_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DGN_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DGN_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DGN_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DGN_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DGN_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DGN_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DGN_Visibility {
            get {
                return ((long)(this["ReaderSettings_DGN_Visibility"]));
            }
            set {
                this["ReaderSettings_DGN_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DMI_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DMI_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DMI_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DMI_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DMI_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DMI_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DMI_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DMI_EndDate"]));
            }
            set {
                this["ReaderSettings_DMI_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DMI_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DMI_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DMI_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DMI_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DMI_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DMI_HeightReference"]));
            }
            set {
                this["ReaderSettings_DMI_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DMI_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DMI_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DMI_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DMI_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DMI_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DMI_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DMI_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DMI_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DMI_Medium {
            get {
                return ((long)(this["ReaderSettings_DMI_Medium"]));
            }
            set {
                this["ReaderSettings_DMI_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DMI_Phase {
            get {
                return ((string)(this["ReaderSettings_DMI_Phase"]));
            }
            set {
                this["ReaderSettings_DMI_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DMI_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_DMI_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_DMI_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DMI_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_DMI_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_DMI_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_DMI_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_DMI_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_DMI_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DMI_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DMI_StartDate"]));
            }
            set {
                this["ReaderSettings_DMI_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_Tolerance {
            get {
                return ((long)(this["ReaderSettings_DMI_Tolerance"]));
            }
            set {
                this["ReaderSettings_DMI_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DMI_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DMI_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DMI_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DMI_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DMI_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DMI_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_DMI_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DMI_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DMI_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DMI_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DMI_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DMI_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DMI_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DMI_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DMI_Visibility {
            get {
                return ((long)(this["ReaderSettings_DMI_Visibility"]));
            }
            set {
                this["ReaderSettings_DMI_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DSFL_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DSFL_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DSFL_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DSFL_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DSFL_Phase {
            get {
                return ((string)(this["ReaderSettings_DSFL_Phase"]));
            }
            set {
                this["ReaderSettings_DSFL_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DSFL_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DSFL_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DSFL_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DSFL_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DSFL_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DSFL_Visibility {
            get {
                return ((long)(this["ReaderSettings_DSFL_Visibility"]));
            }
            set {
                this["ReaderSettings_DSFL_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DWG_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_DWG_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_DWG_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_DWG_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_DWG_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_DWG_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DWG_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DWG_EndDate"]));
            }
            set {
                this["ReaderSettings_DWG_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_DWG_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_DWG_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DWG_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DWG_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DWG_HeightReference {
            get {
                return ((long)(this["ReaderSettings_DWG_HeightReference"]));
            }
            set {
                this["ReaderSettings_DWG_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_DWG_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_DWG_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DWG_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DWG_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_DWG_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_DWG_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_DWG_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_DWG_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_DWG_Medium {
            get {
                return ((long)(this["ReaderSettings_DWG_Medium"]));
            }
            set {
                this["ReaderSettings_DWG_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DWG_Phase {
            get {
                return ((string)(this["ReaderSettings_DWG_Phase"]));
            }
            set {
                this["ReaderSettings_DWG_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DWG_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_DWG_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_DWG_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DWG_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_DWG_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_DWG_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_DWG_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_DWG_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_DWG_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_DWG_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_DWG_StartDate"]));
            }
            set {
                this["ReaderSettings_DWG_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DWG_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DWG_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DWG_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_DWG_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_DWG_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DWG_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DWG_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DWG_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_DWG_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_DWG_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DWG_Visibility {
            get {
                return ((long)(this["ReaderSettings_DWG_Visibility"]));
            }
            set {
                this["ReaderSettings_DWG_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_DelimitedText_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DelimitedText_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_DelimitedText_Phase {
            get {
                return ((string)(this["ReaderSettings_DelimitedText_Phase"]));
            }
            set {
                this["ReaderSettings_DelimitedText_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_DelimitedText_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_DelimitedText_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_DelimitedText_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_DelimitedText_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_DelimitedText_Visibility {
            get {
                return ((long)(this["ReaderSettings_DelimitedText_Visibility"]));
            }
            set {
                this["ReaderSettings_DelimitedText_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriAsciiGrid_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_EsriAsciiGrid_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_EsriAsciiGrid_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_EsriAsciiGrid_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_EsriAsciiGrid_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_EsriAsciiGrid_EndDate"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_EsriAsciiGrid_HeightReference {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_HeightReference"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_EsriAsciiGrid_Medium {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_Medium"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriAsciiGrid_Phase {
            get {
                return ((string)(this["ReaderSettings_EsriAsciiGrid_Phase"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_EsriAsciiGrid_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_EsriAsciiGrid_StartDate"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_Tolerance {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_Tolerance"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriAsciiGrid_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_EsriAsciiGrid_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriAsciiGrid_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_EsriAsciiGrid_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriAsciiGrid_Visibility {
            get {
                return ((long)(this["ReaderSettings_EsriAsciiGrid_Visibility"]));
            }
            set {
                this["ReaderSettings_EsriAsciiGrid_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriShape_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_EsriShape_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_EsriShape_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_EsriShape_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_EsriShape_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_EsriShape_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_EsriShape_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_EsriShape_EndDate"]));
            }
            set {
                this["ReaderSettings_EsriShape_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_EsriShape_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_EsriShape_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_EsriShape_HeightReference {
            get {
                return ((long)(this["ReaderSettings_EsriShape_HeightReference"]));
            }
            set {
                this["ReaderSettings_EsriShape_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_EsriShape_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_EsriShape_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_EsriShape_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_EsriShape_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_EsriShape_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_EsriShape_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_EsriShape_Medium {
            get {
                return ((long)(this["ReaderSettings_EsriShape_Medium"]));
            }
            set {
                this["ReaderSettings_EsriShape_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriShape_Phase {
            get {
                return ((string)(this["ReaderSettings_EsriShape_Phase"]));
            }
            set {
                this["ReaderSettings_EsriShape_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_EsriShape_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_EsriShape_StartDate"]));
            }
            set {
                this["ReaderSettings_EsriShape_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_Tolerance {
            get {
                return ((long)(this["ReaderSettings_EsriShape_Tolerance"]));
            }
            set {
                this["ReaderSettings_EsriShape_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_EsriShape_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_EsriShape_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_EsriShape_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_EsriShape_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_EsriShape_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_EsriShape_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_EsriShape_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_EsriShape_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_EsriShape_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_EsriShape_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_EsriShape_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_EsriShape_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_EsriShape_Visibility {
            get {
                return ((long)(this["ReaderSettings_EsriShape_Visibility"]));
            }
            set {
                this["ReaderSettings_EsriShape_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GML_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_GML_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_GML_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_GML_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_GML_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_GML_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_GML_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_GML_EndDate"]));
            }
            set {
                this["ReaderSettings_GML_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_GML_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_GML_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_GML_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_GML_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_GML_HeightReference {
            get {
                return ((long)(this["ReaderSettings_GML_HeightReference"]));
            }
            set {
                this["ReaderSettings_GML_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_GML_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_GML_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_GML_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_GML_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_GML_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_GML_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_GML_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_GML_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_GML_Medium {
            get {
                return ((long)(this["ReaderSettings_GML_Medium"]));
            }
            set {
                this["ReaderSettings_GML_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GML_Phase {
            get {
                return ((string)(this["ReaderSettings_GML_Phase"]));
            }
            set {
                this["ReaderSettings_GML_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GML_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_GML_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_GML_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GML_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_GML_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_GML_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_GML_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_GML_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_GML_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_GML_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_GML_StartDate"]));
            }
            set {
                this["ReaderSettings_GML_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_Tolerance {
            get {
                return ((long)(this["ReaderSettings_GML_Tolerance"]));
            }
            set {
                this["ReaderSettings_GML_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_GML_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_GML_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GML_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_GML_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_GML_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_GML_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_GML_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_GML_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_GML_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_GML_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_GML_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GML_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_GML_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_GML_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GML_Visibility {
            get {
                return ((long)(this["ReaderSettings_GML_Visibility"]));
            }
            set {
                this["ReaderSettings_GML_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GSD_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_GSD_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_GSD_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_GSD_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_GSD_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_GSD_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_GSD_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_GSD_EndDate"]));
            }
            set {
                this["ReaderSettings_GSD_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_GSD_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_GSD_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_GSD_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_GSD_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_GSD_HeightReference {
            get {
                return ((long)(this["ReaderSettings_GSD_HeightReference"]));
            }
            set {
                this["ReaderSettings_GSD_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_GSD_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_GSD_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_GSD_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_GSD_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_GSD_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_GSD_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_GSD_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_GSD_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_GSD_Medium {
            get {
                return ((long)(this["ReaderSettings_GSD_Medium"]));
            }
            set {
                this["ReaderSettings_GSD_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GSD_Phase {
            get {
                return ((string)(this["ReaderSettings_GSD_Phase"]));
            }
            set {
                this["ReaderSettings_GSD_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_GSD_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_GSD_StartDate"]));
            }
            set {
                this["ReaderSettings_GSD_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_Tolerance {
            get {
                return ((long)(this["ReaderSettings_GSD_Tolerance"]));
            }
            set {
                this["ReaderSettings_GSD_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_GSD_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_GSD_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_GSD_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_GSD_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_GSD_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_GSD_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_GSD_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_GSD_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_GSD_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_GSD_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_GSD_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_GSD_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_GSD_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_GSD_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_GSD_Visibility {
            get {
                return ((long)(this["ReaderSettings_GSD_Visibility"]));
            }
            set {
                this["ReaderSettings_GSD_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_IFC_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_IFC_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_IFC_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_IFC_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_IFC_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_IFC_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_IFC_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_IFC_EndDate"]));
            }
            set {
                this["ReaderSettings_IFC_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_IFC_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_IFC_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_IFC_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_IFC_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_IFC_HeightReference {
            get {
                return ((long)(this["ReaderSettings_IFC_HeightReference"]));
            }
            set {
                this["ReaderSettings_IFC_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_IFC_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_IFC_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_IFC_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_IFC_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_IFC_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_IFC_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_IFC_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_IFC_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_IFC_Medium {
            get {
                return ((long)(this["ReaderSettings_IFC_Medium"]));
            }
            set {
                this["ReaderSettings_IFC_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_IFC_Phase {
            get {
                return ((string)(this["ReaderSettings_IFC_Phase"]));
            }
            set {
                this["ReaderSettings_IFC_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_IFC_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_IFC_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_IFC_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_IFC_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_IFC_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_IFC_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_IFC_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_IFC_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_IFC_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_IFC_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_IFC_StartDate"]));
            }
            set {
                this["ReaderSettings_IFC_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_Tolerance {
            get {
                return ((long)(this["ReaderSettings_IFC_Tolerance"]));
            }
            set {
                this["ReaderSettings_IFC_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_IFC_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_IFC_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_IFC_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_IFC_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_IFC_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_IFC_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_IFC_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_IFC_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_IFC_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_IFC_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_IFC_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_IFC_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_IFC_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_IFC_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_IFC_Visibility {
            get {
                return ((long)(this["ReaderSettings_IFC_Visibility"]));
            }
            set {
                this["ReaderSettings_IFC_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_KOF_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_KOF_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_KOF_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_KOF_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_KOF_Phase {
            get {
                return ((string)(this["ReaderSettings_KOF_Phase"]));
            }
            set {
                this["ReaderSettings_KOF_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_Tolerance {
            get {
                return ((long)(this["ReaderSettings_KOF_Tolerance"]));
            }
            set {
                this["ReaderSettings_KOF_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_KOF_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_KOF_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_KOF_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_KOF_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_KOF_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_KOF_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_KOF_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_KOF_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_KOF_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_KOF_Visibility {
            get {
                return ((long)(this["ReaderSettings_KOF_Visibility"]));
            }
            set {
                this["ReaderSettings_KOF_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LANDXML_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_LANDXML_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_LANDXML_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LANDXML_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_LANDXML_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_LANDXML_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_LANDXML_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_LANDXML_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_LANDXML_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LandXML_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_LandXML_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_LandXML_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_LandXML_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_LandXML_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_LandXML_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_LandXML_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_LandXML_EndDate"]));
            }
            set {
                this["ReaderSettings_LandXML_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_LandXML_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_LandXML_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_LandXML_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_LandXML_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_LandXML_HeightReference {
            get {
                return ((long)(this["ReaderSettings_LandXML_HeightReference"]));
            }
            set {
                this["ReaderSettings_LandXML_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_LandXML_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_LandXML_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_LandXML_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_LandXML_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_LandXML_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_LandXML_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_LandXML_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_LandXML_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_LandXML_Medium {
            get {
                return ((long)(this["ReaderSettings_LandXML_Medium"]));
            }
            set {
                this["ReaderSettings_LandXML_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LandXML_Phase {
            get {
                return ((string)(this["ReaderSettings_LandXML_Phase"]));
            }
            set {
                this["ReaderSettings_LandXML_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_LandXML_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_LandXML_StartDate"]));
            }
            set {
                this["ReaderSettings_LandXML_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_Tolerance {
            get {
                return ((long)(this["ReaderSettings_LandXML_Tolerance"]));
            }
            set {
                this["ReaderSettings_LandXML_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_LandXML_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_LandXML_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LandXML_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_LandXML_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_LandXML_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_LandXML_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_LandXML_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_LandXML_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_LandXML_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_LandXML_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_LandXML_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LandXML_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_LandXML_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_LandXML_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LandXML_Visibility {
            get {
                return ((long)(this["ReaderSettings_LandXML_Visibility"]));
            }
            set {
                this["ReaderSettings_LandXML_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LaserData_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_LaserData_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_LaserData_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_LaserData_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_LaserData_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_LaserData_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_LaserData_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_LaserData_EndDate"]));
            }
            set {
                this["ReaderSettings_LaserData_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_LaserData_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_LaserData_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_LaserData_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_LaserData_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_LaserData_HeightReference {
            get {
                return ((long)(this["ReaderSettings_LaserData_HeightReference"]));
            }
            set {
                this["ReaderSettings_LaserData_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_LaserData_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_LaserData_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_LaserData_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_LaserData_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_LaserData_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_LaserData_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_LaserData_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_LaserData_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_LaserData_Medium {
            get {
                return ((long)(this["ReaderSettings_LaserData_Medium"]));
            }
            set {
                this["ReaderSettings_LaserData_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LaserData_Phase {
            get {
                return ((string)(this["ReaderSettings_LaserData_Phase"]));
            }
            set {
                this["ReaderSettings_LaserData_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_LaserData_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_LaserData_StartDate"]));
            }
            set {
                this["ReaderSettings_LaserData_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_Tolerance {
            get {
                return ((long)(this["ReaderSettings_LaserData_Tolerance"]));
            }
            set {
                this["ReaderSettings_LaserData_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_LaserData_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_LaserData_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_LaserData_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_LaserData_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_LaserData_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_LaserData_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_LaserData_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_LaserData_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_LaserData_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_LaserData_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_LaserData_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_LaserData_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_LaserData_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_LaserData_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_LaserData_Visibility {
            get {
                return ((long)(this["ReaderSettings_LaserData_Visibility"]));
            }
            set {
                this["ReaderSettings_LaserData_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Preview {
            get {
                return ((bool)(this["ReaderSettings_Preview"]));
            }
            set {
                this["ReaderSettings_Preview"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QUADRI_InsertSelectedTasksIntoFolder {
            get {
                return ((bool)(this["ReaderSettings_QUADRI_InsertSelectedTasksIntoFolder"]));
            }
            set {
                this["ReaderSettings_QUADRI_InsertSelectedTasksIntoFolder"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QUADRI_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_QUADRI_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_QUADRI_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QUADRI_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_QUADRI_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_QUADRI_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_QUADRI_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_QUADRI_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_QUADRI_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_QuadriG1_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriG1_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QuadriG1_Phase {
            get {
                return ((string)(this["ReaderSettings_QuadriG1_Phase"]));
            }
            set {
                this["ReaderSettings_QuadriG1_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriG1_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriG1_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriG1_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriG1_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriG1_Visibility {
            get {
                return ((long)(this["ReaderSettings_QuadriG1_Visibility"]));
            }
            set {
                this["ReaderSettings_QuadriG1_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QuadriModel_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_QuadriModel_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_QuadriModel_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_QuadriModel_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_QuadriModel_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_QuadriModel_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_QuadriModel_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_QuadriModel_EndDate"]));
            }
            set {
                this["ReaderSettings_QuadriModel_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_QuadriModel_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_QuadriModel_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_QuadriModel_HeightReference {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_HeightReference"]));
            }
            set {
                this["ReaderSettings_QuadriModel_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_QuadriModel_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriModel_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_QuadriModel_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_QuadriModel_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_QuadriModel_Medium {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_Medium"]));
            }
            set {
                this["ReaderSettings_QuadriModel_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QuadriModel_Phase {
            get {
                return ((string)(this["ReaderSettings_QuadriModel_Phase"]));
            }
            set {
                this["ReaderSettings_QuadriModel_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_QuadriModel_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_QuadriModel_StartDate"]));
            }
            set {
                this["ReaderSettings_QuadriModel_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_Tolerance {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_Tolerance"]));
            }
            set {
                this["ReaderSettings_QuadriModel_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriModel_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_QuadriModel_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_QuadriModel_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_QuadriModel_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_QuadriModel_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_QuadriModel_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_QuadriModel_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_QuadriModel_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_QuadriModel_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_QuadriModel_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_QuadriModel_Visibility {
            get {
                return ((long)(this["ReaderSettings_QuadriModel_Visibility"]));
            }
            set {
                this["ReaderSettings_QuadriModel_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_RUT_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_RUT_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_RUT_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_RUT_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_RUT_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_RUT_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_RUT_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_RUT_EndDate"]));
            }
            set {
                this["ReaderSettings_RUT_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_RUT_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_RUT_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_RUT_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_RUT_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_RUT_HeightReference {
            get {
                return ((long)(this["ReaderSettings_RUT_HeightReference"]));
            }
            set {
                this["ReaderSettings_RUT_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_RUT_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_RUT_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_RUT_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_RUT_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_RUT_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_RUT_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_RUT_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_RUT_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_RUT_Medium {
            get {
                return ((long)(this["ReaderSettings_RUT_Medium"]));
            }
            set {
                this["ReaderSettings_RUT_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_RUT_Phase {
            get {
                return ((string)(this["ReaderSettings_RUT_Phase"]));
            }
            set {
                this["ReaderSettings_RUT_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_RUT_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_RUT_StartDate"]));
            }
            set {
                this["ReaderSettings_RUT_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_Tolerance {
            get {
                return ((long)(this["ReaderSettings_RUT_Tolerance"]));
            }
            set {
                this["ReaderSettings_RUT_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_RUT_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_RUT_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_RUT_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_RUT_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_RUT_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_RUT_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_RUT_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_RUT_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_RUT_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_RUT_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_RUT_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_RUT_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_RUT_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_RUT_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_RUT_Visibility {
            get {
                return ((long)(this["ReaderSettings_RUT_Visibility"]));
            }
            set {
                this["ReaderSettings_RUT_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_SOSI_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_SOSI_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_SOSI_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_SOSI_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_SOSI_Phase {
            get {
                return ((string)(this["ReaderSettings_SOSI_Phase"]));
            }
            set {
                this["ReaderSettings_SOSI_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_SOSI_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_SOSI_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_SOSI_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_SOSI_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_SOSI_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_SOSI_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_SOSI_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_SOSI_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_SOSI_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_SOSI_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_SOSI_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_SOSI_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_SOSI_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_SOSI_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_SOSI_Visibility {
            get {
                return ((long)(this["ReaderSettings_SOSI_Visibility"]));
            }
            set {
                this["ReaderSettings_SOSI_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_Sketchup_AttributeOrigin {
            get {
                return ((string)(this["ReaderSettings_Sketchup_AttributeOrigin"]));
            }
            set {
                this["ReaderSettings_Sketchup_AttributeOrigin"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_Sketchup_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_Sketchup_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_Sketchup_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_Sketchup_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_Sketchup_EndDate"]));
            }
            set {
                this["ReaderSettings_Sketchup_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_Sketchup_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_Sketchup_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_Sketchup_HeightReference {
            get {
                return ((long)(this["ReaderSettings_Sketchup_HeightReference"]));
            }
            set {
                this["ReaderSettings_Sketchup_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_Sketchup_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_Sketchup_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_Sketchup_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_Sketchup_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_Sketchup_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_Sketchup_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_Sketchup_Medium {
            get {
                return ((long)(this["ReaderSettings_Sketchup_Medium"]));
            }
            set {
                this["ReaderSettings_Sketchup_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_Sketchup_Phase {
            get {
                return ((string)(this["ReaderSettings_Sketchup_Phase"]));
            }
            set {
                this["ReaderSettings_Sketchup_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_Sketchup_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_Sketchup_StartDate"]));
            }
            set {
                this["ReaderSettings_Sketchup_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_Tolerance {
            get {
                return ((long)(this["ReaderSettings_Sketchup_Tolerance"]));
            }
            set {
                this["ReaderSettings_Sketchup_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_Sketchup_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_Sketchup_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_Sketchup_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_Sketchup_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_Sketchup_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_Sketchup_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_Sketchup_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_Sketchup_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_Sketchup_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_Sketchup_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_Sketchup_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_Sketchup_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_Sketchup_Visibility {
            get {
                return ((long)(this["ReaderSettings_Sketchup_Visibility"]));
            }
            set {
                this["ReaderSettings_Sketchup_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_VIPS_AttributeOrign {
            get {
                return ((string)(this["ReaderSettings_VIPS_AttributeOrign"]));
            }
            set {
                this["ReaderSettings_VIPS_AttributeOrign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ReaderSettings_VIPS_ElevationDelta {
            get {
                return ((double)(this["ReaderSettings_VIPS_ElevationDelta"]));
            }
            set {
                this["ReaderSettings_VIPS_ElevationDelta"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_VIPS_EndDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_VIPS_EndDate"]));
            }
            set {
                this["ReaderSettings_VIPS_EndDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_FeatureExistance {
            get {
                return ((bool)(this["ReaderSettings_VIPS_FeatureExistance"]));
            }
            set {
                this["ReaderSettings_VIPS_FeatureExistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_HasDepthOnly {
            get {
                return ((bool)(this["ReaderSettings_VIPS_HasDepthOnly"]));
            }
            set {
                this["ReaderSettings_VIPS_HasDepthOnly"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_VIPS_HeightReference {
            get {
                return ((long)(this["ReaderSettings_VIPS_HeightReference"]));
            }
            set {
                this["ReaderSettings_VIPS_HeightReference"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_HorizontalAccuracy {
            get {
                return ((long)(this["ReaderSettings_VIPS_HorizontalAccuracy"]));
            }
            set {
                this["ReaderSettings_VIPS_HorizontalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_HorizontalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_VIPS_HorizontalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_VIPS_HorizontalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_HorizontalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_VIPS_HorizontalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_VIPS_HorizontalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_IsEndDateSet {
            get {
                return ((bool)(this["ReaderSettings_VIPS_IsEndDateSet"]));
            }
            set {
                this["ReaderSettings_VIPS_IsEndDateSet"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-999999")]
        public long ReaderSettings_VIPS_Medium {
            get {
                return ((long)(this["ReaderSettings_VIPS_Medium"]));
            }
            set {
                this["ReaderSettings_VIPS_Medium"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_VIPS_Phase {
            get {
                return ((string)(this["ReaderSettings_VIPS_Phase"]));
            }
            set {
                this["ReaderSettings_VIPS_Phase"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_VIPS_ReImportExistingAttributeMergeMethod {
            get {
                return ((string)(this["ReaderSettings_VIPS_ReImportExistingAttributeMergeMethod"]));
            }
            set {
                this["ReaderSettings_VIPS_ReImportExistingAttributeMergeMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_VIPS_ReImportFileFeaturesMethod {
            get {
                return ((string)(this["ReaderSettings_VIPS_ReImportFileFeaturesMethod"]));
            }
            set {
                this["ReaderSettings_VIPS_ReImportFileFeaturesMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReaderSettings_VIPS_ShowMergeDialogAtFinish {
            get {
                return ((bool)(this["ReaderSettings_VIPS_ShowMergeDialogAtFinish"]));
            }
            set {
                this["ReaderSettings_VIPS_ShowMergeDialogAtFinish"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0001-01-01")]
        public global::System.DateTime ReaderSettings_VIPS_StartDate {
            get {
                return ((global::System.DateTime)(this["ReaderSettings_VIPS_StartDate"]));
            }
            set {
                this["ReaderSettings_VIPS_StartDate"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_Tolerance {
            get {
                return ((long)(this["ReaderSettings_VIPS_Tolerance"]));
            }
            set {
                this["ReaderSettings_VIPS_Tolerance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_Tolerance_Defined {
            get {
                return ((bool)(this["ReaderSettings_VIPS_Tolerance_Defined"]));
            }
            set {
                this["ReaderSettings_VIPS_Tolerance_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReaderSettings_VIPS_UndefinedElevation {
            get {
                return ((string)(this["ReaderSettings_VIPS_UndefinedElevation"]));
            }
            set {
                this["ReaderSettings_VIPS_UndefinedElevation"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_VerticalAccuracy {
            get {
                return ((long)(this["ReaderSettings_VIPS_VerticalAccuracy"]));
            }
            set {
                this["ReaderSettings_VIPS_VerticalAccuracy"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_VerticalAccuracy_Defined {
            get {
                return ((bool)(this["ReaderSettings_VIPS_VerticalAccuracy_Defined"]));
            }
            set {
                this["ReaderSettings_VIPS_VerticalAccuracy_Defined"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_VerticalMeasureMethod {
            get {
                return ((long)(this["ReaderSettings_VIPS_VerticalMeasureMethod"]));
            }
            set {
                this["ReaderSettings_VIPS_VerticalMeasureMethod"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReaderSettings_VIPS_VerticalSameAsHorizontal {
            get {
                return ((bool)(this["ReaderSettings_VIPS_VerticalSameAsHorizontal"]));
            }
            set {
                this["ReaderSettings_VIPS_VerticalSameAsHorizontal"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long ReaderSettings_VIPS_Visibility {
            get {
                return ((long)(this["ReaderSettings_VIPS_Visibility"]));
            }
            set {
                this["ReaderSettings_VIPS_Visibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReserveFromServer_3D_AutoOpen {
            get {
                return ((bool)(this["ReserveFromServer_3D_AutoOpen"]));
            }
            set {
                this["ReserveFromServer_3D_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-16777216")]
        public int ReserveFromServer_3D_BackgroundColor_Argb {
            get {
                return ((int)(this["ReserveFromServer_3D_BackgroundColor_Argb"]));
            }
            set {
                this["ReserveFromServer_3D_BackgroundColor_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReserveFromServer_3D_PresentationStyle {
            get {
                return ((string)(this["ReserveFromServer_3D_PresentationStyle"]));
            }
            set {
                this["ReserveFromServer_3D_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReserveFromServer_PlanWindow_AutoOpen {
            get {
                return ((bool)(this["ReserveFromServer_PlanWindow_AutoOpen"]));
            }
            set {
                this["ReserveFromServer_PlanWindow_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int ReserveFromServer_PlanWindow_BackgroundColor_Argb {
            get {
                return ((int)(this["ReserveFromServer_PlanWindow_BackgroundColor_Argb"]));
            }
            set {
                this["ReserveFromServer_PlanWindow_BackgroundColor_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReserveFromServer_PlanWindow_PresentationStyle {
            get {
                return ((string)(this["ReserveFromServer_PlanWindow_PresentationStyle"]));
            }
            set {
                this["ReserveFromServer_PlanWindow_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowAttributeWithoutValue {
            get {
                return ((bool)(this["ShowAttributeWithoutValue"]));
            }
            set {
                this["ShowAttributeWithoutValue"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowConnectorUi {
            get {
                return ((bool)(this["ShowConnectorUi"]));
            }
            set {
                this["ShowConnectorUi"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowStatusbar {
            get {
                return ((bool)(this["ShowStatusbar"]));
            }
            set {
                this["ShowStatusbar"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowToolTipsModelExplorer {
            get {
                return ((bool)(this["ShowToolTipsModelExplorer"]));
            }
            set {
                this["ShowToolTipsModelExplorer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("yFX+Lm+t8QtBMU0qSRqZoDJrI9ntsNeLkwAiT1t2sSw=")]
        public string SmKeyProduction {
            get {
                return ((string)(this["SmKeyProduction"]));
            }
            set {
                this["SmKeyProduction"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1Odh7kLY6MNhYGPAY5neflCPLayuoCZhX/bvHgTyQc4=")]
        public string SmKeyStaging {
            get {
                return ((string)(this["SmKeyStaging"]));
            }
            set {
                this["SmKeyStaging"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StartpageCloseAfterLoad {
            get {
                return ((bool)(this["StartpageCloseAfterLoad"]));
            }
            set {
                this["StartpageCloseAfterLoad"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StartpageShowOnStartup {
            get {
                return ((bool)(this["StartpageShowOnStartup"]));
            }
            set {
                this["StartpageShowOnStartup"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartupWindow {
            get {
                return ((string)(this["StartupWindow"]));
            }
            set {
                this["StartupWindow"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdatedFromServer_3D_AutoOpen {
            get {
                return ((bool)(this["UpdatedFromServer_3D_AutoOpen"]));
            }
            set {
                this["UpdatedFromServer_3D_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-16777216")]
        public int UpdatedFromServer_3D_BackgroundColour_Argb {
            get {
                return ((int)(this["UpdatedFromServer_3D_BackgroundColour_Argb"]));
            }
            set {
                this["UpdatedFromServer_3D_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdatedFromServer_3D_PresentationStyle {
            get {
                return ((string)(this["UpdatedFromServer_3D_PresentationStyle"]));
            }
            set {
                this["UpdatedFromServer_3D_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdatedFromServer_3D_ZoomChanges {
            get {
                return ((bool)(this["UpdatedFromServer_3D_ZoomChanges"]));
            }
            set {
                this["UpdatedFromServer_3D_ZoomChanges"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdatedFromServer_PlanWindow_AutoOpen {
            get {
                return ((bool)(this["UpdatedFromServer_PlanWindow_AutoOpen"]));
            }
            set {
                this["UpdatedFromServer_PlanWindow_AutoOpen"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int UpdatedFromServer_PlanWindow_BackgroundColour_Argb {
            get {
                return ((int)(this["UpdatedFromServer_PlanWindow_BackgroundColour_Argb"]));
            }
            set {
                this["UpdatedFromServer_PlanWindow_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UpdatedFromServer_PlanWindow_PresentationStyle {
            get {
                return ((string)(this["UpdatedFromServer_PlanWindow_PresentationStyle"]));
            }
            set {
                this["UpdatedFromServer_PlanWindow_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdatedFromServer_PlanWindow_ZoomChanges {
            get {
                return ((bool)(this["UpdatedFromServer_PlanWindow_ZoomChanges"]));
            }
            set {
                this["UpdatedFromServer_PlanWindow_ZoomChanges"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UploadedToServer_3D_PresentationStyle {
            get {
                return ((string)(this["UploadedToServer_3D_PresentationStyle"]));
            }
            set {
                this["UploadedToServer_3D_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int UploadedToServer_PlanWindow_BackgroundColour_Argb {
            get {
                return ((int)(this["UploadedToServer_PlanWindow_BackgroundColour_Argb"]));
            }
            set {
                this["UploadedToServer_PlanWindow_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UploadedToServer_PlanWindow_PresentationStyle {
            get {
                return ((string)(this["UploadedToServer_PlanWindow_PresentationStyle"]));
            }
            set {
                this["UploadedToServer_PlanWindow_PresentationStyle"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseTglLibrary {
            get {
                return ((bool)(this["UseTglLibrary"]));
            }
            set {
                this["UseTglLibrary"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public int[] RuFeatureTypesAlignmentDesign {
            get {
                return ((int[])(this["RuFeatureTypesAlignmentDesign"]));
            }
            set {
                this["RuFeatureTypesAlignmentDesign"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionLastRun {
            get {
                return ((string)(this["VersionLastRun"]));
            }
            set {
                this["VersionLastRun"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VerticalGeodeticParameterValuesToHide {
            get {
                return ((string)(this["VerticalGeodeticParameterValuesToHide"]));
            }
            set {
                this["VerticalGeodeticParameterValuesToHide"] = value;
            }
        }
            
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ProxySetting {
            get {
                return ((int)(this["ProxySetting"]));
            }
            set {
                this["ProxySetting"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyName {
            get {
                return ((string)(this["ProxyName"]));
            }
            set {
                this["ProxyName"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8080")]
        public int ProxyPort {
            get {
                return ((int)(this["ProxyPort"]));
            }
            set {
                this["ProxyPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyUseAuthentication {
            get {
                return ((bool)(this["ProxyUseAuthentication"]));
            }
            set {
                this["ProxyUseAuthentication"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUsername {
            get {
                return ((string)(this["ProxyUsername"]));
            }
            set {
                this["ProxyUsername"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword {
            get {
                return ((string)(this["ProxyPassword"]));
            }
            set {
                this["ProxyPassword"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int LookForWorksetsOlderThan {
            get {
                return ((int)(this["LookForWorksetsOlderThan"]));
            }
            set {
                this["LookForWorksetsOlderThan"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int AvailableFreeSpaceThresholdLevel {
            get {
                return ((int)(this["AvailableFreeSpaceThresholdLevel"]));
            }
            set {
                this["AvailableFreeSpaceThresholdLevel"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LeftHandTraffic {
            get {
                return ((bool)(this["LeftHandTraffic"]));
            }
            set {
                this["LeftHandTraffic"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadFromServerCustomDownloadPath {
            get {
                return ((string)(this["DownloadFromServerCustomDownloadPath"]));
            }
            set {
                this["DownloadFromServerCustomDownloadPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadFromServerCustomBinderPath {
            get {
                return ((string)(this["DownloadFromServerCustomBinderPath"]));
            }
            set {
                this["DownloadFromServerCustomBinderPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedBinders {
            get {
                return ((string)(this["RecentlyUsedBinders"]));
            }
            set {
                this["RecentlyUsedBinders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedWorksetFilter {
            get {
                return ((string)(this["RecentlyUsedWorksetFilter"]));
            }
            set {
                this["RecentlyUsedWorksetFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedAdapterFilter {
            get {
                return ((string)(this["RecentlyUsedAdapterFilter"]));
            }
            set {
                this["RecentlyUsedAdapterFilter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedWorksetFolder {
            get {
                return ((string)(this["RecentlyUsedWorksetFolder"]));
            }
            set {
                this["RecentlyUsedWorksetFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedFileFolder {
            get {
                return ((string)(this["RecentlyUsedFileFolder"]));
            }
            set {
                this["RecentlyUsedFileFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyUsedBinderFolder {
            get {
                return ((string)(this["RecentlyUsedBinderFolder"]));
            }
            set {
                this["RecentlyUsedBinderFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentlyUsedCustomCrsImportFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentlyUsedCustomCrsImportFiles"]));
            }
            set {
                this["RecentlyUsedCustomCrsImportFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentlyUsedTglCoordinateSystems {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentlyUsedTglCoordinateSystems"]));
            }
            set {
                this["RecentlyUsedTglCoordinateSystems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentlyUsedCustomCrsLocations {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentlyUsedCustomCrsLocations"]));
            }
            set {
                this["RecentlyUsedCustomCrsLocations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertQg4_DefaultConversionFile {
            get {
                return ((string)(this["InsertQg4_DefaultConversionFile"]));
            }
            set {
                this["InsertQg4_DefaultConversionFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseCreateFolderForBinder {
            get {
                return ((bool)(this["UseCreateFolderForBinder"]));
            }
            set {
                this["UseCreateFolderForBinder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PNG")]
        public string CaptureWindow_ImageFormat {
            get {
                return ((string)(this["CaptureWindow_ImageFormat"]));
            }
            set {
                this["CaptureWindow_ImageFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Clipboard")]
        public string CaptureWindow_Clipboard {
            get {
                return ((string)(this["CaptureWindow_Clipboard"]));
            }
            set {
                this["CaptureWindow_Clipboard"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CaptureWindow_FolderPath {
            get {
                return ((string)(this["CaptureWindow_FolderPath"]));
            }
            set {
                this["CaptureWindow_FolderPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CaptureWindow_Notifications {
            get {
                return ((bool)(this["CaptureWindow_Notifications"]));
            }
            set {
                this["CaptureWindow_Notifications"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-16777216")]
        public int UploadedToServer_3D_BackgroundColour_Argb {
            get {
                return ((int)(this["UploadedToServer_3D_BackgroundColour_Argb"]));
            }
            set {
                this["UploadedToServer_3D_BackgroundColour_Argb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UploadedToServer_3D_AutoOpen {
            get {
                return ((bool)(this["UploadedToServer_3D_AutoOpen"]));
            }
            set {
                this["UploadedToServer_3D_AutoOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UploadedToServer_3D_ZoomChanges {
            get {
                return ((bool)(this["UploadedToServer_3D_ZoomChanges"]));
            }
            set {
                this["UploadedToServer_3D_ZoomChanges"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UploadedToServer_PlanWindow_AutoOpen {
            get {
                return ((bool)(this["UploadedToServer_PlanWindow_AutoOpen"]));
            }
            set {
                this["UploadedToServer_PlanWindow_AutoOpen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UploadedToServer_PlanWindow_ZoomChanges {
            get {
                return ((bool)(this["UploadedToServer_PlanWindow_ZoomChanges"]));
            }
            set {
                this["UploadedToServer_PlanWindow_ZoomChanges"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PurgeQuadriDatabaseOnLoad {
            get {
                return ((bool)(this["PurgeQuadriDatabaseOnLoad"]));
            }
            set {
                this["PurgeQuadriDatabaseOnLoad"] = value;
            }
        }
    }
}
