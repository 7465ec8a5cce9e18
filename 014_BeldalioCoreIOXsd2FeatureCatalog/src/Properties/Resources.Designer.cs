namespace Beldalio.Core.IO.Xsd2FeatureCatalog.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("Beldalio.Core.IO.Xsd2FeatureCatalog.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to The association attribute {0} of feature type {1} does not name the feature type it points at.
        /// </summary>
        internal static string AssociationAttributeOfFeatureDoesNotDefineTargetFeatureType {
            get {
                return ResourceManager.GetString("AssociationAttributeOfFeatureDoesNotDefineTargetFeatureType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot find the local schema file {0}.
        /// </summary>
        internal static string CantFindLocalSchemaFile {
            get {
                return ResourceManager.GetString("CantFindLocalSchemaFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attribute {0} is a sub attribute of itself in {1}: the cycle is left out.
        /// </summary>
        internal static string CycleDetectedAttributeSubattributeOf {
            get {
                return ResourceManager.GetString("CycleDetectedAttributeSubattributeOf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data type of the list attribute {0} could not be worked out.
        /// </summary>
        internal static string DataTypeOfListAttributeCouldntBeInferred {
            get {
                return ResourceManager.GetString("DataTypeOfListAttributeCouldntBeInferred", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The data type of the list attribute {0} was worked out but not found.
        /// </summary>
        internal static string DataTypeOfListAttributeWasInferredButNotFound {
            get {
                return ResourceManager.GetString("DataTypeOfListAttributeWasInferredButNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error loading the schema {0}.
        /// </summary>
        internal static string ErrorLoadingSchema {
            get {
                return ResourceManager.GetString("ErrorLoadingSchema", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error opening the schema {0}: {1}.
        /// </summary>
        internal static string ErrorOpeningSchema {
            get {
                return ResourceManager.GetString("ErrorOpeningSchema", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not read the type of attribute {0} of feature type {1}.
        /// </summary>
        internal static string FailedToParseAttributeTypeOfFeatureType {
            get {
                return ResourceManager.GetString("FailedToParseAttributeTypeOfFeatureType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The schema set holds no feature types.
        /// </summary>
        internal static string SchemaSetIsEmpty {
            get {
                return ResourceManager.GetString("SchemaSetIsEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown or unsupported enumeration type {0}.
        /// </summary>
        internal static string UnknownOrUnsupportedEnumType {
            get {
                return ResourceManager.GetString("UnknownOrUnsupportedEnumType", resourceCulture);
            }
        }
    }
}
