namespace Cyvovo.Novapoint.Properties {
    
    
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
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
    }
}
