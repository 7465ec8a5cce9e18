#pragma warning disable 1591

namespace Cyvovo.Novapoint.Core.IO.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        /// Gets the caption for the reduced mixing ratio attribute. The key is a separate string
        /// literal, so renaming the property leaves the lookup unchanged, while editing the literal
        /// points the getter at another resource entry.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_CAPTION {
            get {
                // The getter stores nothing and repeats the lookup on every read, so a change to
                // resourceCulture is picked up by the next access with no reset.
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description that pairs with the caption above. The key keeps the same stem with
        /// DESCRIPTION in place of CAPTION, and every attribute here follows that two-key pattern.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_REDUCEDMIXINGRATIO_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The water addition start and stop lengths use separate keys, so the text for each end is
        /// looked up independently and can change without affecting the other.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the start length. It differs from the caption getter above only
        /// in its key suffix.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTARTLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the stop length. Its key stem mirrors the start length's, with STOP
        /// in place of START.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the stop length, which closes the lime cement attribute keys in
        /// this file.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_LIMECEMENT_WATERADDITIONSTOPLENGTH_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_ keys cover base layer, lab data list,
        /// name, unit and value, each with one caption and one description getter. Those ten
        /// getters differ only in their key literal.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the base layer attribute. The base layer feature further down
        /// uses a different key, so the two texts never share an entry.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_BASELAYER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the lab data list attribute. Like every getter here, it returns the
        /// raw lookup result with no fallback text of its own.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the lab data list.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_LABDATALIST_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the material parameter's name. It is a separate key from the
        /// general GEOSUITE_PID_ATTRIBUTE_NAME key below, so the two captions can differ.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the material parameter's name.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_NAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the material parameter unit. The getter does no formatting or unit
        /// handling; it returns the stored text as is.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the unit.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_UNIT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the material parameter value, the last of the five material
        /// parameter attributes.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the value.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETER_VALUE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stem MATERIALPARAMETERCLOUD has no underscore before CLOUD. The literal is passed
        /// exactly as written, so it stays separate from the MATERIALPARAMETER_ keys and must be
        /// kept character for character.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the cloud surface attribute.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_MATERIALPARAMETERCLOUD_SURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the general name caption. It is distinct from the material parameter name key, and
        /// each getter reads only its own entry.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the general name description.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_NAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the organisation name caption. The organisation name and number have separate key
        /// pairs, giving four lookups in all.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the organisation name.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the organisation number. The returned value is display text only;
        /// no number is parsed or checked here.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the organisation number.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_ORGANISATIONNUMBER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the position attribute. The getter returns text only and carries no
        /// coordinates.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for position.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_POSITION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator email attribute. Only the label text is
        /// looked up; no address value passes through this getter.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the email attribute.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATOREMAIL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator name attribute. It shares the
        /// PRINCIPALINVESTIGATOR prefix with the email key but has its own entry.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the principal investigator name.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_PRINCIPALINVESTIGATORNAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the rating attribute, the last GEOSUITE_PID_ATTRIBUTE_ key in this
        /// class.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for rating.
        /// </summary>
        public static string GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_ATTRIBUTE_RATING_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here the GEOSUITE_PID_FEATURE_ keys name feature types rather than attributes. Each
        /// type has its own CAPTION and DESCRIPTION pair, starting with the base layer.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the base layer feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_BASELAYER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the borehole feature. Its key follows the same PID_FEATURE_ shape,
        /// so adding a feature type means adding two literals in that shape.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the borehole feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_BOREHOLE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the ground investigation feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the ground investigation feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_GROUNDINVESTIGATION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Interpreted lines and interpreted points have separate key pairs, so their captions can
        /// be changed independently.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the interpreted line.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_INTERPRETEDLINE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the interpreted point.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the interpreted point.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_INTERPRETEDPOINT_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LABDATA_ keys cover three entries: BASE, OEDOMETER and TRIAX. Each has its own pair,
        /// and nothing in these getters links the base text to the other two.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the lab data base entry.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_BASE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for oedometer lab data.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for oedometer lab data.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_OEDOMETER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for triax lab data.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for triax lab data.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LABDATA_TRIAX_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Lime cement groups and piles are two feature keys. They are separate from the lime
        /// cement attribute keys near the top, which use the ATTRIBUTE_LIMECEMENT_ stem.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LIMECEMENTGROUP_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LIMECEMENTGROUP_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the lime cement group.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LIMECEMENTGROUP_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LIMECEMENTGROUP_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the lime cement pile.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the lime cement pile.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_LIMECEMENTPILE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the material parameter feature, as opposed to the
        /// MATERIALPARAMETER_ attribute keys.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the material parameter feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_MATERIALPARAMETER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the material parameter cloud feature, the last
        /// GEOSUITE_PID_FEATURE_ key.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the material parameter cloud feature.
        /// </summary>
        public static string GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GEOSUITE_PID_FEATURE_MATERIALPARAMETERCLOUD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Serializer keys use mixed case and end in _DESCRIPTION and _NAME rather than
        /// PROPERTY_CAPTION. The literal is passed with its casing intact, so it must match the
        /// resource entry as written.
        /// </summary>
        public static string GeoSuiteAssumedBedrockTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteAssumedBedrockTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name text for the assumed bedrock task serializer. In this group each
        /// DESCRIPTION getter is placed before its NAME getter.
        /// </summary>
        public static string GeoSuiteAssumedBedrockTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteAssumedBedrockTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the borehole diagram settings task serializer.
        /// </summary>
        public static string GeoSuiteBoreholeDiagramSettingsTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteBoreholeDiagramSettingsTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the borehole diagram settings task serializer.
        /// </summary>
        public static string GeoSuiteBoreholeDiagramSettingsTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteBoreholeDiagramSettingsTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the crossing subsurfaces check task.
        /// </summary>
        public static string GeoSuiteCheckCrossingSubSurfacesTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteCheckCrossingSubSurfacesTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the crossing subsurfaces check task.
        /// </summary>
        public static string GeoSuiteCheckCrossingSubSurfacesTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteCheckCrossingSubSurfacesTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the rock model check task.
        /// </summary>
        public static string GeoSuiteCheckRockModelTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteCheckRockModelTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the rock model check task.
        /// </summary>
        public static string GeoSuiteCheckRockModelTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteCheckRockModelTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the duplicate soil interpretations task.
        /// </summary>
        public static string GeoSuiteDuplicateSoilInterpretationsTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteDuplicateSoilInterpretationsTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the duplicate soil interpretations task.
        /// </summary>
        public static string GeoSuiteDuplicateSoilInterpretationsTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteDuplicateSoilInterpretationsTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lime cement grid serializer and the lime cement serializer have separate key stems,
        /// so their names and descriptions are looked up independently.
        /// </summary>
        public static string GeoSuiteLimeCementGridSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteLimeCementGridSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the lime cement grid serializer.
        /// </summary>
        public static string GeoSuiteLimeCementGridSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteLimeCementGridSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the lime cement serializer.
        /// </summary>
        public static string GeoSuiteLimeCementSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteLimeCementSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the lime cement serializer.
        /// </summary>
        public static string GeoSuiteLimeCementSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteLimeCementSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the soil data interpretation serializer, the last serializer
        /// pair.
        /// </summary>
        public static string GeoSuiteSoilDataInterpretationSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeoSuiteSoilDataInterpretationSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the name for the soil data interpretation serializer.
        /// </summary>
        public static string GeoSuiteSoilDataInterpretationSerializer_NAME {
            get {
                return ResourceManager.GetString("GeoSuiteSoilDataInterpretationSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The analysis result keys follow a third pattern: a mixed-case prefix, then an upper-case
        /// field name and _PROPERTY_CAPTION or _PROPERTY_DESCRIPTION. This first pair covers the
        /// analysis date and time.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the analysis date and time. The getter returns label text only
        /// and reads no date value.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ANALYSISDATETIME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// ANALYSISDATETIMEISSET has its own key pair, separate from ANALYSISDATETIME, so the flag
        /// and the date carry different texts.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the date-is-set flag.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ANALYSISDATETIMEISSET_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for attachments.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for attachments.
        /// </summary>
        public static string GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_ATTACHMENTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Calculation description, method and program are three separate key pairs under the same
        /// result prefix.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description text for the calculation description field.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONDESCRIPTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the calculation method.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the calculation method.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONMETHOD_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the calculation program.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the calculation program.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CALCULATIONPROGRAM_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Created result features and input features have separate keys, so the two lists can be
        /// labelled differently.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the created analysis result features.
        /// </summary>
        public static string GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_CREATEDANALYSISRESULTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the input features.
        /// </summary>
        public static string GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the input features.
        /// </summary>
        public static string GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_INPUTFEATURES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// The owner organisation keys are separate from the principal investigator organisation
        /// keys below, even though both name an organisation and its number.
        /// </summary>
        public static string GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the owner organisation name.
        /// </summary>
        public static string GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_OWNERORGANISATIONNAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the owner organisation number.
        /// </summary>
        public static string GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the owner organisation number.
        /// </summary>
        public static string GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_OWNERORGANISATIONNUMBER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator's organisation name. These keys are
        /// separate from the GEOSUITE_PID_ATTRIBUTE_ organisation keys above.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for that organisation name.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator's organisation number.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for that organisation number.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORORGANISATIONNUMBER_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator person's email. This key uses
        /// PERSONEMAIL, unlike the EMAIL attribute key above.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the person email field.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONEMAIL_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the principal investigator person's name.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the person name field.
        /// </summary>
        public static string GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_PRINCIPALINVESTIGATORPERSONNAME_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Resulting feature types and the selected feature type have separate pairs, so the list
        /// and the single choice are labelled independently.
        /// </summary>
        public static string GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the resulting feature types.
        /// </summary>
        public static string GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_RESULTINGFEATURETYPES_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the caption for the selected feature type, the last key pair in the class.
        /// </summary>
        public static string GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gets the description for the selected feature type. Like every getter here, it passes
        /// its literal and resourceCulture straight through.
        /// </summary>
        public static string GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("GeotechnicalAnalysisResult_SELECTEDFEATURETYPE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
