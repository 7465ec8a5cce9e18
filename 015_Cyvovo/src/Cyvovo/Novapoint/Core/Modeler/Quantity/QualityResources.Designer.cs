namespace Cyvovo.Novapoint.Core.Modeler.Quantity {
    /// <summary>
    ///   A strongly-typed resource class for the texts of the quantity report warnings.
    /// </summary>
    internal class QualityResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal QualityResources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.Modeler.Quantity.QualityResources", typeof(QualityResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string S_FeatureId {
            get {
                return ResourceManager.GetString("S_FeatureId", resourceCulture);
            }
        }

        internal static string S_FeatureName {
            get {
                return ResourceManager.GetString("S_FeatureName", resourceCulture);
            }
        }

        internal static string S_Phase {
            get {
                return ResourceManager.GetString("S_Phase", resourceCulture);
            }
        }

        internal static string Warning_Comparing {
            get {
                return ResourceManager.GetString("Warning_Comparing", resourceCulture);
            }
        }

        internal static string Warning_FeatureName {
            get {
                return ResourceManager.GetString("Warning_FeatureName", resourceCulture);
            }
        }

        internal static string Warning_FromTo {
            get {
                return ResourceManager.GetString("Warning_FromTo", resourceCulture);
            }
        }

        internal static string Warning_Mismatch {
            get {
                return ResourceManager.GetString("Warning_Mismatch", resourceCulture);
            }
        }

        internal static string Warning_Overlap {
            get {
                return ResourceManager.GetString("Warning_Overlap", resourceCulture);
            }
        }

        internal static string Warning_OverlapSection {
            get {
                return ResourceManager.GetString("Warning_OverlapSection", resourceCulture);
            }
        }

        internal static string Warning_PercentDiff {
            get {
                return ResourceManager.GetString("Warning_PercentDiff", resourceCulture);
            }
        }

        internal static string Warning_ProposedSolution {
            get {
                return ResourceManager.GetString("Warning_ProposedSolution", resourceCulture);
            }
        }

        internal static string Warning_QuantityGroup {
            get {
                return ResourceManager.GetString("Warning_QuantityGroup", resourceCulture);
            }
        }

        internal static string Warning_QuantityType {
            get {
                return ResourceManager.GetString("Warning_QuantityType", resourceCulture);
            }
        }

        internal static string Warning_SendFile {
            get {
                return ResourceManager.GetString("Warning_SendFile", resourceCulture);
            }
        }

        internal static string Warning_SummaryReport {
            get {
                return ResourceManager.GetString("Warning_SummaryReport", resourceCulture);
            }
        }

        internal static string Warning_ThisReport {
            get {
                return ResourceManager.GetString("Warning_ThisReport", resourceCulture);
            }
        }
    }
}
