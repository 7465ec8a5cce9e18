namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can Not Find Feature Catalog.
        /// </summary>
        internal static string Common_GetFeatureCatalog_Can_Not_Find_Feature_Catalog {
            get {
                return ResourceManager.GetString("Common_GetFeatureCatalog_Can_Not_Find_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature Catalog.
        /// </summary>
        internal static string Common_GetFeatureCatalog_Feature_Catalog {
            get {
                return ResourceManager.GetString("Common_GetFeatureCatalog_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pid.
        /// </summary>
        internal static string Common_GetFeatureCatalog_Pid {
            get {
                return ResourceManager.GetString("Common_GetFeatureCatalog_Pid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion Rule Info.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Conversion_Rule_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Copy {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in copy.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Error_in_copy {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Error_in_copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error in saving.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileCopy_Error_in_saving {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileCopy_Error_in_saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion File Info.
        /// </summary>
        internal static string ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_ConversionFileNew_Conversion_File_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Feature Catalog.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please set Source and Destination Feature Catalog.
        /// </summary>
        internal static string ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog {
            get {
                return ResourceManager.GetString("ConversionFileEditDialog_PopulateConversionFile_Please_set_Source_and_Destination_Feature_Catalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename.
        /// </summary>
        internal static string ConversionFileEdit_ShowEditorDialog_Filename {
            get {
                return ResourceManager.GetString("ConversionFileEdit_ShowEditorDialog_Filename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename does not exist.
        /// </summary>
        internal static string ConversionFileEdit_ShowEditorDialog_Filename_does_not_exist {
            get {
                return ResourceManager.GetString("ConversionFileEdit_ShowEditorDialog_Filename_does_not_exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string ConversionFiles_ConversionFileNew_New {
            get {
                return ResourceManager.GetString("ConversionFiles_ConversionFileNew_New", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid folder for User Conversion in program settings.
        /// </summary>
        internal static string ConversionFiles_ValidUserConversionFolder_Please_enter_a_valid_folder_for_User_Conversion_in_program_settings {
            get {
                return ResourceManager.GetString("ConversionFiles_ValidUserConversionFolder_Please_enter_a_valid_folder_for_User_Conversion_in_program_settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program Settings.
        /// </summary>
        internal static string ConversionFiles_ValidUserConversionFolder_Program_Settings {
            get {
                return ResourceManager.GetString("ConversionFiles_ValidUserConversionFolder_Program_Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit value.
        /// </summary>
        internal static string EditValue {
            get {
                return ResourceManager.GetString("EditValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tools.
        /// </summary>
        internal static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
    }
}
