/*
 * Exposes the strings and bitmaps of one embedded resource set as static read-only properties, so
 * callers write Resources.Error instead of passing key strings around. Every property goes through
 * the single lazily built ResourceManager and passes the shared resourceCulture, so one assignment
 * to Culture changes the language of every later lookup. Nothing is cached here beyond the manager
 * itself, and each property read performs a fresh lookup by a key spelled like the property name.
 * String properties call GetString, and image properties call GetObject and cast the result to
 * Bitmap. No call order is required, because the first property read builds the manager on demand.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Together with the two attributes below, this tags the class as tool-written code, and
    /// DebuggerNonUserCode makes the debugger step over these one-line getters when Just My Code is
    /// on, so stepping into a property like Resources.Error lands back in the caller.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources
    {
        /// <summary>
        /// Shared by every property in the class and stays null until the first read of
        /// ResourceManager, so merely loading the type opens no resources.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default. When GetString or GetObject receives a null culture, the manager uses
        /// the calling thread's CurrentUICulture at the moment of each lookup, so two threads with
        /// different UI cultures can get different text from the same property.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// The constructor is internal and empty, and every member is static, so code outside this
        /// assembly cannot create an instance and nothing inside needs one; the suppression
        /// silences the analyzer warning about this never-called constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        { }

        /// <summary>
        /// Hidden from the default IntelliSense list, which steers callers toward the typed
        /// properties. Reading it directly is still allowed, for example to call GetString with a
        /// key that has no property here.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Lazy creation without a lock: if two threads make the first read at once, each
                // may build a manager and the field ends up holding one of them. Both use the same
                // base name and assembly, so either one returns the same values.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must equal the manifest name of the embedded resources in the
                    // assembly holding this type. The constructor does not check it, so a mismatch
                    // only surfaces as a MissingManifestResourceException on the first GetString
                    // or GetObject call.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyvovo.Novapoint.Core.NetworkTools.Resources", typeof(Resources).Assembly);
                    // Building into a local first means the field is only ever assigned a fully
                    // constructed manager.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the culture for every lookup in this class. Because the backing field is
        /// static, the setting applies to the whole process, not to one thread or one form.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Takes effect on the next property read, since no looked-up value is kept here.
                // Assigning null goes back to following each thread's CurrentUICulture.
                resourceCulture = value;
            }
        }

        public static string AbortApplyCoClassCode
        {
            get
            {
                // Example of the lookup with Culture set to nb-NO: the manager tries the nb-NO
                // satellite resources, then nb, then the neutral resources, and returns the first
                // value found for this key. A missing translation therefore shows the neutral text
                // instead of failing.
                return ResourceManager.GetString("AbortApplyCoClassCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Add_16
        {
            get
            {
                // GetObject returns the stored object without conversion and uses the same culture
                // fallback as the string lookups, so a culture-specific image replaces the neutral
                // one only when a satellite supplies it.
                object obj = ResourceManager.GetObject("Add_16", resourceCulture);
                // The explicit cast lets a null result pass through as a null Bitmap when the key
                // is absent. An entry of another type throws InvalidCastException here rather than
                // later in the caller's drawing code.
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ApplyNetworkTopology_32
        {
            get
            {
                // The key is compared case-sensitively, because the manager's IgnoreCase stays at
                // its default of false, so ApplyNetworkTopology_32 and applyNetworkTopology_32
                // would be different keys.
                object obj = ResourceManager.GetObject("ApplyNetworkTopology_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string ApplyText
        {
            get
            {
                // GetString returns null instead of throwing when the resource set exists but
                // lacks this key. Concatenation then treats the result as empty, while passing it
                // as a format string throws ArgumentNullException in the caller.
                return ResourceManager.GetString("ApplyText", resourceCulture);
            }
        }

        public static string AssignCodeClassCode2ModelFeature_Duplicate
        {
            get
            {
                // If this key held a non-string value, GetString would throw
                // InvalidOperationException, so every string property here depends on its entry
                // being stored as text.
                return ResourceManager.GetString("AssignCodeClassCode2ModelFeature_Duplicate", resourceCulture);
            }
        }

        public static string AssignHeightToPoints
        {
            get
            {
                // The key literal is the only link to the resource entry. Renaming the property
                // does not affect lookup, but changing this literal without changing the entry
                // makes the getter return null.
                return ResourceManager.GetString("AssignHeightToPoints", resourceCulture);
            }
        }

        public static string AssignHeightToPoints_Description
        {
            get
            {
                // A separate entry from AssignHeightToPoints despite the shared prefix, so
                // fallback works for each one on its own. For example, a satellite that holds only
                // the short text yields the translated title beside the neutral description.
                return ResourceManager.GetString("AssignHeightToPoints_Description", resourceCulture);
            }
        }

        public static string Cancel
        {
            get
            {
                // Each read repeats the lookup. The manager keeps loaded resource sets per
                // culture, so repeated reads cost a table lookup rather than reloading resources.
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string CannNotGetCoClassTag
        {
            get
            {
                // Matching is exact, so this literal must equal the entry name letter for letter,
                // and any change to its spelling has to be made in the resource entry at the same
                // time.
                return ResourceManager.GetString("CannNotGetCoClassTag", resourceCulture);
            }
        }

        public static string CannoFindParent
        {
            get
            {
                // Spelled exactly as the entry it reads. Correcting the letters only here would
                // make the lookup miss and return null.
                return ResourceManager.GetString("CannoFindParent", resourceCulture);
            }
        }

        public static string CannotCopyLocationalAttribute
        {
            get
            {
                return ResourceManager.GetString("CannotCopyLocationalAttribute", resourceCulture);
            }
        }

        public static string CannotDownloadClassificationStructure
        {
            get
            {
                // Like the other string getters, this cannot fail on an absent translation. Only a
                // missing neutral resource set, or an entry of the wrong type, makes it throw.
                return ResourceManager.GetString("CannotDownloadClassificationStructure", resourceCulture);
            }
        }

        public static string CannotFindClassificationNode
        {
            get
            {
                return ResourceManager.GetString("CannotFindClassificationNode", resourceCulture);
            }
        }

        public static string CannotFindClassificationNodeForSelectedPath
        {
            get
            {
                return ResourceManager.GetString("CannotFindClassificationNodeForSelectedPath", resourceCulture);
            }
        }

        public static string CannotModifyReadOnlyFeatures
        {
            get
            {
                // Returns the same text whichever feature triggers it. Any feature-specific detail
                // has to be combined with this string by the caller, because this class adds
                // nothing to the value.
                return ResourceManager.GetString("CannotModifyReadOnlyFeatures", resourceCulture);
            }
        }

        public static string CannotSetAreaCode
        {
            get
            {
                return ResourceManager.GetString("CannotSetAreaCode", resourceCulture);
            }
        }

        public static string CannotSetAttribute
        {
            get
            {
                return ResourceManager.GetString("CannotSetAttribute", resourceCulture);
            }
        }

        public static string CannotSetCoClassTag
        {
            get
            {
                return ResourceManager.GetString("CannotSetCoClassTag", resourceCulture);
            }
        }

        public static string CannotSetCode
        {
            get
            {
                // The CannotSet* properties are independent entries that share only a name prefix,
                // so a culture may translate any subset of them, and the rest fall back to neutral
                // text.
                return ResourceManager.GetString("CannotSetCode", resourceCulture);
            }
        }

        public static string CannotSetComplexCode
        {
            get
            {
                return ResourceManager.GetString("CannotSetComplexCode", resourceCulture);
            }
        }

        public static string CannotSetEntityCode
        {
            get
            {
                return ResourceManager.GetString("CannotSetEntityCode", resourceCulture);
            }
        }

        public static string CannotSetRunningNumber
        {
            get
            {
                return ResourceManager.GetString("CannotSetRunningNumber", resourceCulture);
            }
        }

        public static string CannotSetZoneCode
        {
            get
            {
                return ResourceManager.GetString("CannotSetZoneCode", resourceCulture);
            }
        }

        public static string CC_ObjectsName
        {
            get
            {
                // Key naming styles are mixed, with CC_ObjectsName, SIDEPOS_* and ToolModus_* side
                // by side. The manager gives no meaning to prefixes or underscores and looks each
                // key up exactly as written.
                return ResourceManager.GetString("CC_ObjectsName", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap CheckAllImage
        {
            get
            {
                // An independent entry from UncheckAllImage further down, so replacing one of the
                // two images leaves the other unchanged.
                object obj = ResourceManager.GetObject("CheckAllImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string ClassificationConnectToNetworkTool_Result
        {
            get
            {
                return ResourceManager.GetString("ClassificationConnectToNetworkTool_Result", resourceCulture);
            }
        }

        public static string ClassificationStructureViewNotContainInformation
        {
            get
            {
                return ResourceManager.GetString("ClassificationStructureViewNotContainInformation", resourceCulture);
            }
        }

        public static string CleanupProcess
        {
            get
            {
                return ResourceManager.GetString("CleanupProcess", resourceCulture);
            }
        }

        public static string CleanupTool_Backup
        {
            get
            {
                // The CleanupTool_ prefix only groups names. The manager sees CleanupTool_Backup,
                // CleanupTool_Executing and CleanupTool_Rolback as three unrelated keys, each
                // spelled exactly as its entry.
                return ResourceManager.GetString("CleanupTool_Backup", resourceCulture);
            }
        }

        public static string CleanupTool_Executing
        {
            get
            {
                return ResourceManager.GetString("CleanupTool_Executing", resourceCulture);
            }
        }

        public static string CleanupTool_Rolback
        {
            get
            {
                return ResourceManager.GetString("CleanupTool_Rolback", resourceCulture);
            }
        }

        public static string CoClassAlreadyHasParent
        {
            get
            {
                return ResourceManager.GetString("CoClassAlreadyHasParent", resourceCulture);
            }
        }

        public static string CoClassClassifyMappingBtn
        {
            get
            {
                return ResourceManager.GetString("CoClassClassifyMappingBtn", resourceCulture);
            }
        }

        public static string CoClassClassifyMappingBtnHeading
        {
            get
            {
                return ResourceManager.GetString("CoClassClassifyMappingBtnHeading", resourceCulture);
            }
        }

        public static string CoClassTagAttributeMappingButton
        {
            get
            {
                // The mapping button text and its heading are looked up separately, so a culture
                // that translates only one of them shows a mixed-language pair.
                return ResourceManager.GetString("CoClassTagAttributeMappingButton", resourceCulture);
            }
        }

        public static string CoClassTagAttributeMappingButtonHeading
        {
            get
            {
                return ResourceManager.GetString("CoClassTagAttributeMappingButtonHeading", resourceCulture);
            }
        }

        public static string CoClassTagDummyButton
        {
            get
            {
                return ResourceManager.GetString("CoClassTagDummyButton", resourceCulture);
            }
        }

        public static string CoClassTagDummyHeading
        {
            get
            {
                return ResourceManager.GetString("CoClassTagDummyHeading", resourceCulture);
            }
        }

        public static string Connect2LinkSeq
        {
            get
            {
                return ResourceManager.GetString("Connect2LinkSeq", resourceCulture);
            }
        }

        public static string Connect2LinkSeqHeader
        {
            get
            {
                // A separate lookup from Connect2LinkSeq, so the header and its body text can come
                // from different cultures when only one of them has a translation.
                return ResourceManager.GetString("Connect2LinkSeqHeader", resourceCulture);
            }
        }

        public static string CONNECTED_DETAILEDREFLINK_TO_REFLINK
        {
            get
            {
                // An all-uppercase key. Because lookup is case-sensitive, the literal must keep
                // this exact casing to match its entry.
                return ResourceManager.GetString("CONNECTED_DETAILEDREFLINK_TO_REFLINK", resourceCulture);
            }
        }

        public static string ConnectingProgress
        {
            get
            {
                return ResourceManager.GetString("ConnectingProgress", resourceCulture);
            }
        }

        public static string ConnectToNetElement
        {
            get
            {
                return ResourceManager.GetString("ConnectToNetElement", resourceCulture);
            }
        }

        public static string CreatedNoEntryObject
        {
            get
            {
                return ResourceManager.GetString("CreatedNoEntryObject", resourceCulture);
            }
        }

        public static string CreateLocationalAttributes_NoRoadObjectsSelected
        {
            get
            {
                return ResourceManager.GetString("CreateLocationalAttributes_NoRoadObjectsSelected", resourceCulture);
            }
        }

        public static string CreationOfNoEntryFeaturesFailed
        {
            get
            {
                return ResourceManager.GetString("CreationOfNoEntryFeaturesFailed", resourceCulture);
            }
        }

        public static string CustomizedFeature_BtnText
        {
            get
            {
                // The button text and header of the same feature are two lookups through the same
                // shared culture, so they agree in language whenever both entries exist in that
                // culture.
                return ResourceManager.GetString("CustomizedFeature_BtnText", resourceCulture);
            }
        }

        public static string CustomizedFeature_Header
        {
            get
            {
                return ResourceManager.GetString("CustomizedFeature_Header", resourceCulture);
            }
        }

        public static string Duplicate_ClassificationCode
        {
            get
            {
                return ResourceManager.GetString("Duplicate_ClassificationCode", resourceCulture);
            }
        }

        public static string EntityValidator_Error
        {
            get
            {
                return ResourceManager.GetString("EntityValidator_Error", resourceCulture);
            }
        }

        public static string Error
        {
            get
            {
                // Generic captions such as Error, Warning, OK and Cancel use the same
                // resourceCulture as the message strings, so a dialog built from them matches its
                // message's language whenever the Culture setting is unchanged between the reads.
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string FeatureAlreadyConnect2Network
        {
            get
            {
                return ResourceManager.GetString("FeatureAlreadyConnect2Network", resourceCulture);
            }
        }

        public static string FeatureClassificationRunningNumber_ButtonText
        {
            get
            {
                return ResourceManager.GetString("FeatureClassificationRunningNumber_ButtonText", resourceCulture);
            }
        }

        public static string FeatureClassificationRunningNumber_Heading
        {
            get
            {
                return ResourceManager.GetString("FeatureClassificationRunningNumber_Heading", resourceCulture);
            }
        }

        public static string FeatureClassificationTool_NoSpace
        {
            get
            {
                return ResourceManager.GetString("FeatureClassificationTool_NoSpace", resourceCulture);
            }
        }

        public static string FeatureIsReadOnly
        {
            get
            {
                return ResourceManager.GetString("FeatureIsReadOnly", resourceCulture);
            }
        }

        public static string FeatureNeedToUpdateParent
        {
            get
            {
                // The getter does no formatting, so the value comes back exactly as stored, and
                // callers that insert a feature name or count do so themselves.
                return ResourceManager.GetString("FeatureNeedToUpdateParent", resourceCulture);
            }
        }

        public static string FeatureNeedUpdateCoClassCode
        {
            get
            {
                return ResourceManager.GetString("FeatureNeedUpdateCoClassCode", resourceCulture);
            }
        }

        public static string FeatureNeedUpdateCoClassCodeMore
        {
            get
            {
                return ResourceManager.GetString("FeatureNeedUpdateCoClassCodeMore", resourceCulture);
            }
        }

        public static string FeatureTypeDoesnotHasAT
        {
            get
            {
                return ResourceManager.GetString("FeatureTypeDoesnotHasAT", resourceCulture);
            }
        }

        public static string FeatureWithoutRefLink
        {
            get
            {
                return ResourceManager.GetString("FeatureWithoutRefLink", resourceCulture);
            }
        }

        public static string GeometryValidation_Successful
        {
            get
            {
                return ResourceManager.GetString("GeometryValidation_Successful", resourceCulture);
            }
        }

        public static string HaveToSelectFeature
        {
            get
            {
                return ResourceManager.GetString("HaveToSelectFeature", resourceCulture);
            }
        }

        public static string IgnoreReadonlyFeature
        {
            get
            {
                return ResourceManager.GetString("IgnoreReadonlyFeature", resourceCulture);
            }
        }

        public static string InvalidDigitNumber
        {
            get
            {
                return ResourceManager.GetString("InvalidDigitNumber", resourceCulture);
            }
        }

        public static string InvalidPositiveNumber
        {
            get
            {
                return ResourceManager.GetString("InvalidPositiveNumber", resourceCulture);
            }
        }

        public static string LocationFeatureOverlap
        {
            get
            {
                return ResourceManager.GetString("LocationFeatureOverlap", resourceCulture);
            }
        }

        public static string MethodCreateMissingNodes
        {
            get
            {
                // The Method* properties form a family of entries with a shared prefix. Each one
                // is still a separate lookup, and adding a new entry to the resources does not add
                // a property here by itself.
                return ResourceManager.GetString("MethodCreateMissingNodes", resourceCulture);
            }
        }

        public static string MethodFixNodesWithWrongConnectionsAndPosition
        {
            get
            {
                return ResourceManager.GetString("MethodFixNodesWithWrongConnectionsAndPosition", resourceCulture);
            }
        }

        public static string MethodList
        {
            get
            {
                // MethodList and MethodParameters are plain strings despite their names; each
                // getter returns the stored text and builds no list or structure.
                return ResourceManager.GetString("MethodList", resourceCulture);
            }
        }

        public static string MethodParameters
        {
            get
            {
                return ResourceManager.GetString("MethodParameters", resourceCulture);
            }
        }

        public static string MethodPointReduction
        {
            get
            {
                return ResourceManager.GetString("MethodPointReduction", resourceCulture);
            }
        }

        public static string MethodRemoveIllegalPortConnections
        {
            get
            {
                return ResourceManager.GetString("MethodRemoveIllegalPortConnections", resourceCulture);
            }
        }

        public static string MethodRemoveNullPortsOnNode
        {
            get
            {
                return ResourceManager.GetString("MethodRemoveNullPortsOnNode", resourceCulture);
            }
        }

        public static string MethodRemoveShortReflinkParts
        {
            get
            {
                return ResourceManager.GetString("MethodRemoveShortReflinkParts", resourceCulture);
            }
        }

        public static string MethodRemoveUnecessaryReflinkParts
        {
            get
            {
                return ResourceManager.GetString("MethodRemoveUnecessaryReflinkParts", resourceCulture);
            }
        }

        public static string MethodSplitHistoricalReflinkParts
        {
            get
            {
                // Follows the same GetString pattern as the other Method* entries, so an absent
                // entry in every culture yields null rather than an exception.
                return ResourceManager.GetString("MethodSplitHistoricalReflinkParts", resourceCulture);
            }
        }

        public static string MethodSplitReflinkPartsAtIntersection
        {
            get
            {
                return ResourceManager.GetString("MethodSplitReflinkPartsAtIntersection", resourceCulture);
            }
        }

        public static string MethodSplitReflinkPartsOnNode
        {
            get
            {
                return ResourceManager.GetString("MethodSplitReflinkPartsOnNode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Minu_16
        {
            get
            {
                // An image lookup like Add_16. The two are separate entries, so their sizes and
                // styles are not kept in step by this code.
                object obj = ResourceManager.GetObject("Minu_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string MissingAT
        {
            get
            {
                return ResourceManager.GetString("MissingAT", resourceCulture);
            }
        }

        public static string MissingFeatureType
        {
            get
            {
                return ResourceManager.GetString("MissingFeatureType", resourceCulture);
            }
        }

        public static string ModelSavedOnApply
        {
            get
            {
                return ResourceManager.GetString("ModelSavedOnApply", resourceCulture);
            }
        }

        public static string NeedClassificationStructureView
        {
            get
            {
                return ResourceManager.GetString("NeedClassificationStructureView", resourceCulture);
            }
        }

        public static string NetElementReduced
        {
            get
            {
                return ResourceManager.GetString("NetElementReduced", resourceCulture);
            }
        }

        public static string NetElementUnchanged
        {
            get
            {
                return ResourceManager.GetString("NetElementUnchanged", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap NetworkTopology_32
        {
            get
            {
                // A different key from ApplyNetworkTopology_32, though both share the _32 suffix,
                // and each cast expects a Bitmap entry.
                object obj = ResourceManager.GetObject("NetworkTopology_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string NetworkTopologyApplyTooltip
        {
            get
            {
                // Tooltip and caption strings for the same control are separate entries, so each
                // falls back to the neutral culture on its own.
                return ResourceManager.GetString("NetworkTopologyApplyTooltip", resourceCulture);
            }
        }

        public static string NetworkTopologySelectionText
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologySelectionText", resourceCulture);
            }
        }

        public static string NetworkTopologySelectObjectsText
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologySelectObjectsText", resourceCulture);
            }
        }

        public static string NetworkTopologySelectObjectsTooltip
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologySelectObjectsTooltip", resourceCulture);
            }
        }

        public static string NetworkTopologySettingsText
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologySettingsText", resourceCulture);
            }
        }

        public static string NetworkTopologySettingsTooltip
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologySettingsTooltip", resourceCulture);
            }
        }

        public static string NetworkTopologyText
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologyText", resourceCulture);
            }
        }

        public static string NetworkTopologyTooltip
        {
            get
            {
                return ResourceManager.GetString("NetworkTopologyTooltip", resourceCulture);
            }
        }

        public static string No_Locational_Classification_Objects_Are_Found
        {
            get
            {
                return ResourceManager.GetString("No_Locational_Classification_Objects_Are_Found", resourceCulture);
            }
        }

        public static string NoClassificationNode
        {
            get
            {
                return ResourceManager.GetString("NoClassificationNode", resourceCulture);
            }
        }

        public static string NoFeatureSelected
        {
            get
            {
                return ResourceManager.GetString("NoFeatureSelected", resourceCulture);
            }
        }

        public static string NoFeaturesNeedUpdateCoClassCode
        {
            get
            {
                return ResourceManager.GetString("NoFeaturesNeedUpdateCoClassCode", resourceCulture);
            }
        }

        public static string NoFeaturesNeedUpdateCoClassCodeAndValidated
        {
            get
            {
                return ResourceManager.GetString("NoFeaturesNeedUpdateCoClassCodeAndValidated", resourceCulture);
            }
        }

        public static string NoneNoEntryObjectsCreated
        {
            get
            {
                return ResourceManager.GetString("NoneNoEntryObjectsCreated", resourceCulture);
            }
        }

        public static string NotCompatibleCoClassConfig
        {
            get
            {
                return ResourceManager.GetString("NotCompatibleCoClassConfig", resourceCulture);
            }
        }

        public static string NumOfFeaturesNeedUpdateCoClassCode
        {
            get
            {
                // Returned exactly as stored. The NumOf* getters take no count argument, so any
                // number shown with this text is added by the caller.
                return ResourceManager.GetString("NumOfFeaturesNeedUpdateCoClassCode", resourceCulture);
            }
        }

        public static string NumOfFeaturesNotUpdatedCoClassCode
        {
            get
            {
                return ResourceManager.GetString("NumOfFeaturesNotUpdatedCoClassCode", resourceCulture);
            }
        }

        public static string NumOfFeaturesUpdatedCoClassCode
        {
            get
            {
                return ResourceManager.GetString("NumOfFeaturesUpdatedCoClassCode", resourceCulture);
            }
        }

        public static string OK
        {
            get
            {
                // Read through the same Culture override as the rest, so setting Culture changes
                // this caption together with the messages.
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        public static string OnlyOneAttrTypePerFeatureType
        {
            get
            {
                return ResourceManager.GetString("OnlyOneAttrTypePerFeatureType", resourceCulture);
            }
        }

        public static string OpenPlanWindow
        {
            get
            {
                return ResourceManager.GetString("OpenPlanWindow", resourceCulture);
            }
        }

        public static string PasteFeaturesToOtherModel_ModelsDoNotMatch
        {
            get
            {
                return ResourceManager.GetString("PasteFeaturesToOtherModel_ModelsDoNotMatch", resourceCulture);
            }
        }

        public static string PasteLocationalAttributesOutsideLockSection
        {
            get
            {
                // The two PasteLocationalAttributes* entries are separate keys, so each can have
                // its own translation and fallback.
                return ResourceManager.GetString("PasteLocationalAttributesOutsideLockSection", resourceCulture);
            }
        }

        public static string PasteLocationalAttributesOverlapError
        {
            get
            {
                return ResourceManager.GetString("PasteLocationalAttributesOverlapError", resourceCulture);
            }
        }

        public static string ReverseDirectionUpdateFeature
        {
            get
            {
                return ResourceManager.GetString("ReverseDirectionUpdateFeature", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap RoadNetworkTask_16
        {
            get
            {
                // Same GetObject and cast pattern; with a Culture override, a satellite image
                // replaces the neutral one only if that satellite contains this key.
                object obj = ResourceManager.GetObject("RoadNetworkTask_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string RoadNumberCounterStart
        {
            get
            {
                return ResourceManager.GetString("RoadNumberCounterStart", resourceCulture);
            }
        }

        public static string RoadNumberCounterStartDescription
        {
            get
            {
                // The title and its Description are looked up independently through the same
                // manager and culture.
                return ResourceManager.GetString("RoadNumberCounterStartDescription", resourceCulture);
            }
        }

        public static string SEL_MAPPING_FILE
        {
            get
            {
                return ResourceManager.GetString("SEL_MAPPING_FILE", resourceCulture);
            }
        }

        public static string SEL_MAPPING_FILE_FILTER
        {
            get
            {
                // A separate entry from SEL_MAPPING_FILE, so changing one string leaves the other
                // untouched.
                return ResourceManager.GetString("SEL_MAPPING_FILE_FILTER", resourceCulture);
            }
        }

        public static string SelectMethod2Clean
        {
            get
            {
                return ResourceManager.GetString("SelectMethod2Clean", resourceCulture);
            }
        }

        public static string SetElevationToAllPoints
        {
            get
            {
                return ResourceManager.GetString("SetElevationToAllPoints", resourceCulture);
            }
        }

        public static string SettingsForm_GeometryButtonText
        {
            get
            {
                return ResourceManager.GetString("SettingsForm_GeometryButtonText", resourceCulture);
            }
        }

        public static string SettingsForm_GeometryPageTitle
        {
            get
            {
                // The SettingsForm_* button text and page title for each page are separate keys
                // with exact spelling and independent fallback.
                return ResourceManager.GetString("SettingsForm_GeometryPageTitle", resourceCulture);
            }
        }

        public static string SettingsForm_TopologyButtonText
        {
            get
            {
                return ResourceManager.GetString("SettingsForm_TopologyButtonText", resourceCulture);
            }
        }

        public static string SettingsForm_TopologyPageTitle
        {
            get
            {
                return ResourceManager.GetString("SettingsForm_TopologyPageTitle", resourceCulture);
            }
        }

        public static string SIDEPOS_CROSSING_T
        {
            get
            {
                // The SIDEPOS_* properties share a prefix and a _T suffix but are ordinary string
                // entries, and each getter returns only its own stored text.
                return ResourceManager.GetString("SIDEPOS_CROSSING_T", resourceCulture);
            }
        }

        public static string SIDEPOS_LEFT_ACCESS_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_LEFT_ACCESS_T", resourceCulture);
            }
        }

        public static string SIDEPOS_LEFT_AND_RIGHT_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_LEFT_AND_RIGHT_T", resourceCulture);
            }
        }

        public static string SIDEPOS_LEFT_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_LEFT_T", resourceCulture);
            }
        }

        public static string SIDEPOS_LONGITUDINAL_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_LONGITUDINAL_T", resourceCulture);
            }
        }

        public static string SIDEPOS_MIDDLE_LEFT_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_MIDDLE_LEFT_T", resourceCulture);
            }
        }

        public static string SIDEPOS_MIDDLE_RIGHT_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_MIDDLE_RIGHT_T", resourceCulture);
            }
        }

        public static string SIDEPOS_MIDDLE_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_MIDDLE_T", resourceCulture);
            }
        }

        public static string SIDEPOS_NULL_T
        {
            get
            {
                // Despite NULL in the key, this is an ordinary entry. The getter returns whatever
                // string is stored and returns a null reference only when the key is absent from
                // every culture.
                return ResourceManager.GetString("SIDEPOS_NULL_T", resourceCulture);
            }
        }

        public static string SIDEPOS_RIGHT_ACCESS_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_RIGHT_ACCESS_T", resourceCulture);
            }
        }

        public static string SIDEPOS_RIGHT_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_RIGHT_T", resourceCulture);
            }
        }

        public static string SIDEPOS_ROUNDABOUT_CENTRE_T
        {
            get
            {
                return ResourceManager.GetString("SIDEPOS_ROUNDABOUT_CENTRE_T", resourceCulture);
            }
        }

        public static string Space_Cover_More_Than_One_Entity
        {
            get
            {
                return ResourceManager.GetString("Space_Cover_More_Than_One_Entity", resourceCulture);
            }
        }

        public static string SpaceOverlapping
        {
            get
            {
                return ResourceManager.GetString("SpaceOverlapping", resourceCulture);
            }
        }

        public static string Spaces_Has_Same_Code
        {
            get
            {
                return ResourceManager.GetString("Spaces_Has_Same_Code", resourceCulture);
            }
        }

        public static string Spaces_Has_Same_Code_And_RN
        {
            get
            {
                return ResourceManager.GetString("Spaces_Has_Same_Code_And_RN", resourceCulture);
            }
        }

        public static string Spaces_Has_Same_Code_And_SidePos
        {
            get
            {
                // The Spaces_Has_Same_Code* keys differ only in their suffix, so an error in the
                // suffix silently reads a sibling entry or nothing.
                return ResourceManager.GetString("Spaces_Has_Same_Code_And_SidePos", resourceCulture);
            }
        }

        public static string strCreatedRefLink
        {
            get
            {
                // The str prefix is part of the key itself, so the literal must keep it to match
                // its entry.
                return ResourceManager.GetString("strCreatedRefLink", resourceCulture);
            }
        }

        public static string strFailedToCreateReflink
        {
            get
            {
                return ResourceManager.GetString("strFailedToCreateReflink", resourceCulture);
            }
        }

        public static string strFailedToCreateReflinkReadOnly
        {
            get
            {
                // Separate from strFailedToCreateReflink, so the read-only case can be worded or
                // translated apart from the general failure.
                return ResourceManager.GetString("strFailedToCreateReflinkReadOnly", resourceCulture);
            }
        }

        public static string strFailedToLink
        {
            get
            {
                return ResourceManager.GetString("strFailedToLink", resourceCulture);
            }
        }

        public static string TextFileExtensionName
        {
            get
            {
                return ResourceManager.GetString("TextFileExtensionName", resourceCulture);
            }
        }

        public static string ToolModus_ConnectTool
        {
            get
            {
                // The ToolModus_* properties are one lookup each, and none depends on another, so
                // the order of the properties in this class has no effect.
                return ResourceManager.GetString("ToolModus_ConnectTool", resourceCulture);
            }
        }

        public static string ToolModus_DesignCurveConverterTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_DesignCurveConverterTool", resourceCulture);
            }
        }

        public static string ToolModus_DisconnectTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_DisconnectTool", resourceCulture);
            }
        }

        public static string ToolModus_EditClassifyObject
        {
            get
            {
                return ResourceManager.GetString("ToolModus_EditClassifyObject", resourceCulture);
            }
        }

        public static string ToolModus_EditTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_EditTool", resourceCulture);
            }
        }

        public static string ToolModus_MergeTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_MergeTool", resourceCulture);
            }
        }

        public static string ToolModus_NetworkEditTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_NetworkEditTool", resourceCulture);
            }
        }

        public static string ToolModus_NetworkTopologyTool
        {
            get
            {
                // Same GetString pattern. A satellite resource set that lacks this key falls back
                // to the neutral text rather than returning null.
                return ResourceManager.GetString("ToolModus_NetworkTopologyTool", resourceCulture);
            }
        }

        public static string ToolModus_NewClassifyObject
        {
            get
            {
                return ResourceManager.GetString("ToolModus_NewClassifyObject", resourceCulture);
            }
        }

        public static string ToolModus_NewRoadObjectTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_NewRoadObjectTool", resourceCulture);
            }
        }

        public static string ToolModus_ObjectEditTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_ObjectEditTool", resourceCulture);
            }
        }

        public static string ToolModus_PolygonOverlayTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_PolygonOverlayTool", resourceCulture);
            }
        }

        public static string ToolModus_PreviewNetworkTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_PreviewNetworkTool", resourceCulture);
            }
        }

        public static string ToolModus_PutHistoricallyTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_PutHistoricallyTool", resourceCulture);
            }
        }

        public static string ToolModus_ReverseDirectionTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_ReverseDirectionTool", resourceCulture);
            }
        }

        public static string ToolModus_RoadNetworkTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_RoadNetworkTool", resourceCulture);
            }
        }

        public static string ToolModus_SewSegmentTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_SewSegmentTool", resourceCulture);
            }
        }

        public static string ToolModus_SewTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_SewTool", resourceCulture);
            }
        }

        public static string ToolModus_SplitRefLinkPartTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_SplitRefLinkPartTool", resourceCulture);
            }
        }

        public static string ToolModus_SplitRefLinkTool
        {
            get
            {
                return ResourceManager.GetString("ToolModus_SplitRefLinkTool", resourceCulture);
            }
        }

        public static string TopologyBuilding_Failed
        {
            get
            {
                // Failure and success texts are independent entries, so each must exist in the
                // neutral resources for fallback to find it.
                return ResourceManager.GetString("TopologyBuilding_Failed", resourceCulture);
            }
        }

        public static string TopologyBuilding_Successful
        {
            get
            {
                return ResourceManager.GetString("TopologyBuilding_Successful", resourceCulture);
            }
        }

        public static string TopologyValidation_Successful
        {
            get
            {
                return ResourceManager.GetString("TopologyValidation_Successful", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap UncheckAllImage
        {
            get
            {
                // Shares the GetObject and cast pattern with CheckAllImage, and a missing entry
                // gives a null Bitmap that the caller must handle.
                object obj = ResourceManager.GetObject("UncheckAllImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string UserCancel
        {
            get
            {
                // A plain message string; reading it has no effect on any operation and only
                // returns the text for the current culture.
                return ResourceManager.GetString("UserCancel", resourceCulture);
            }
        }

        public static string ValidationErrorText_Double
        {
            get
            {
                // ValidationErrorText_Double through _Double5 are five distinct keys. The numeric
                // suffix is only part of the name, and nothing here picks among them by number.
                return ResourceManager.GetString("ValidationErrorText_Double", resourceCulture);
            }
        }

        public static string ValidationErrorText_Double2
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorText_Double2", resourceCulture);
            }
        }

        public static string ValidationErrorText_Double3
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorText_Double3", resourceCulture);
            }
        }

        public static string ValidationErrorText_Double4
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorText_Double4", resourceCulture);
            }
        }

        public static string ValidationErrorText_Double5
        {
            get
            {
                return ResourceManager.GetString("ValidationErrorText_Double5", resourceCulture);
            }
        }

        public static string ValidationErrorText_Int
        {
            get
            {
                // Separate from the Double variants, so its wording and translation change on
                // their own.
                return ResourceManager.GetString("ValidationErrorText_Int", resourceCulture);
            }
        }

        public static string ValidationErrorText1
        {
            get
            {
                // ValidationErrorText1 has no underscore and is a different key from the
                // ValidationErrorText_* entries, so the exact literal matters for the lookup.
                return ResourceManager.GetString("ValidationErrorText1", resourceCulture);
            }
        }

        public static string Warning
        {
            get
            {
                // Like every getter above, this reads the static resourceCulture at call time, so
                // a Culture change made just before the call applies here.
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
