namespace Cyvovo.Novapoint.Core.IO.Properties
{
    using System;
    
    /// <summary>
    ///   En klass för åtkomst till lokaliserade strängar med mera.
    /// </summary>
    // Den här klassen har genererats automatiskt av klassen StronglyTypedResourceBuilder
    // -klass via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem redigerar du .ResX-filen och kör sedan ResGen
    // med alternativet /str igen eller skapar om VS-projektet.
    public partial class Resources {
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Path to custom HTML report template..
        /// </summary>
        public static string ReportingHtmlStyle_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingHtmlStyle_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Rule File.
        /// </summary>
        public static string ReportingRuleFile_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingRuleFile_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Rule file for classifying deviation in post-processing. If not set, &apos;&apos; is used..
        /// </summary>
        public static string ReportingRuleFile_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingRuleFile_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Save Milestone On Finish.
        /// </summary>
        public static string ReportingSaveMilestoneOnFinish_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingSaveMilestoneOnFinish_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If this task is finished, then the result database will contain a milestone with the selected milestone name..
        /// </summary>
        public static string ReportingSaveMilestoneOnFinish_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingSaveMilestoneOnFinish_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Milestone Name.
        /// </summary>
        public static string ReportingSelectedMilestoneName_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingSelectedMilestoneName_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Name needs to be unique..
        /// </summary>
        public static string ReportingSelectedMilestoneName_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingSelectedMilestoneName_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Show Comparison Data.
        /// </summary>
        public static string ReportingShowComparisonData_PropertyCaption {
            get {
                return ResourceManager.GetString("ReportingShowComparisonData_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If true, reference data for the selection task is displayed @ the result report when the present task is executed. Additional features should be validated with respect to the selection task reference data (for example as-built data in a paving task)..
        /// </summary>
        public static string ReportingShowComparisonData_PropertyDescription {
            get {
                return ResourceManager.GetString("ReportingShowComparisonData_PropertyDescription", resourceCulture);
            }
        }
        
        public static string RESULT_FEATURE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RESULT_FEATURE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string RESULT_FEATURE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RESULT_FEATURE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Right Width.
        /// </summary>
        public static string RightWidth_PropertyCaption {
            get {
                return ResourceManager.GetString("RightWidth_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Right Width.
        /// </summary>
        public static string RightWidth_PropertyDescription {
            get {
                return ResourceManager.GetString("RightWidth_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Accept Build Errors.
        /// </summary>
        public static string RoadDesignTool_AcceptBuildErrors_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_AcceptBuildErrors_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If this is true the created 3D model will be created even if there has been errors detected. If false the model will not be built if any error occurs..
        /// </summary>
        public static string RoadDesignTool_AcceptBuildErrors_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_AcceptBuildErrors_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Apply Superelevation.
        /// </summary>
        public static string RoadDesignTool_ApplySuperelevation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ApplySuperelevation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Determines if the superelevation should be used in the design..
        /// </summary>
        public static string RoadDesignTool_ApplySuperelevation_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ApplySuperelevation_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Apply Widening.
        /// </summary>
        public static string RoadDesignTool_ApplyWidening_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ApplyWidening_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Decides if the widening relations should be applied or not..
        /// </summary>
        public static string RoadDesignTool_ApplyWidening_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ApplyWidening_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Design Standard.
        /// </summary>
        public static string RoadDesignTool_DesignStandard_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DesignStandard_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Select the design standard of choice..
        /// </summary>
        public static string RoadDesignTool_DesignStandard_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DesignStandard_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Do Build.
        /// </summary>
        public static string RoadDesignTool_DoBuild_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoBuild_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tells if the road object should be built..
        /// </summary>
        public static string RoadDesignTool_DoBuild_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoBuild_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Second Alignment Task ID.
        /// </summary>
        public static string RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The ID of the second Alignment Task. Pass the task GUID that contains an alignment to be imported. The Alignment and Group will both be imported and used..
        /// </summary>
        public static string RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoubleTrackAlignmentGuid_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Second Alignment GUID.
        /// </summary>
        public static string RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The Guid of the second Alignment to import. Pass the Guid of an alignment group that you want to import..
        /// </summary>
        public static string RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_DoubleTrackAlignmentId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar End Chainage.
        /// </summary>
        public static string RoadDesignTool_EndChainage_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_EndChainage_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The end chainage of the Road Data window..
        /// </summary>
        public static string RoadDesignTool_EndChainage_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_EndChainage_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar End Chainage Limited.
        /// </summary>
        public static string RoadDesignTool_EndChainageLimited_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_EndChainageLimited_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The end chainage of the Road Data window. If false, the ends will be extended to fullfill the requirements for the road segment..
        /// </summary>
        public static string RoadDesignTool_EndChainageLimited_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_EndChainageLimited_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Use Full Extension.
        /// </summary>
        public static string RoadDesignTool_FullExtension_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_FullExtension_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If set to True, the full extension of the design is used regardless of the horizontal alignment extension. If set to False, then the design is trimmed according to the chainage of the superpoints in the road data used for build..
        /// </summary>
        public static string RoadDesignTool_FullExtension_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_FullExtension_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Is Chainage Limited.
        /// </summary>
        public static string RoadDesignTool_IsChainageLimited_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsChainageLimited_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Limits the road data to the chainage specified..
        /// </summary>
        public static string RoadDesignTool_IsChainageLimited_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsChainageLimited_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Is Km.
        /// </summary>
        public static string RoadDesignTool_IsKm_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsKm_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Is Km..
        /// </summary>
        public static string RoadDesignTool_IsKm_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsKm_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Is new road tool.
        /// </summary>
        public static string RoadDesignTool_IsNewRoadTool_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsNewRoadTool_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tells if this is the new road tool..
        /// </summary>
        public static string RoadDesignTool_IsNewRoadTool_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_IsNewRoadTool_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Last Modified Date.
        /// </summary>
        public static string RoadDesignTool_LastModifiedDate_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_LastModifiedDate_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The date in which the road data has been modified..
        /// </summary>
        public static string RoadDesignTool_LastModifiedDate_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_LastModifiedDate_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Last Modified Time.
        /// </summary>
        public static string RoadDesignTool_LastModifiedTime_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_LastModifiedTime_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The time in which the road data has been modified..
        /// </summary>
        public static string RoadDesignTool_LastModifiedTime_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_LastModifiedTime_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Offset Along Reference Line.
        /// </summary>
        public static string RoadDesignTool_Offset_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_Offset_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Specifies an offset for the road design..
        /// </summary>
        public static string RoadDesignTool_Offset_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_Offset_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Reference Alignment Guid.
        /// </summary>
        public static string RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The ID of the Alignment Task. Pass the task GUID that contains an alignment to be imported..
        /// </summary>
        public static string RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Reference Alignment Id.
        /// </summary>
        public static string RoadDesignTool_ReferenceAlignmentId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ReferenceAlignmentId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The Guid of the reference Alignment to import. Pass the Guid of an alignment group that you want to import..
        /// </summary>
        public static string RoadDesignTool_ReferenceAlignmentId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_ReferenceAlignmentId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Classification.
        /// </summary>
        public static string RoadDesignTool_RoadClassification_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_RoadClassification_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Defines the road type classification of the road design..
        /// </summary>
        public static string RoadDesignTool_RoadClassification_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_RoadClassification_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Task ID.
        /// </summary>
        public static string RoadDesignTool_RoadTaskId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_RoadTaskId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar A reference to the road task data..
        /// </summary>
        public static string RoadDesignTool_RoadTaskId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_RoadTaskId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Start Chainage.
        /// </summary>
        public static string RoadDesignTool_StartChainage_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_StartChainage_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The Start Chainage of the Road Data window..
        /// </summary>
        public static string RoadDesignTool_StartChainage_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_StartChainage_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Start Chainage Limited.
        /// </summary>
        public static string RoadDesignTool_StartChainageLimited_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_StartChainageLimited_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The start chainage of the Road Data window. If false, the ends will be extended to fullfill the requirements for the road segment..
        /// </summary>
        public static string RoadDesignTool_StartChainageLimited_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_StartChainageLimited_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Use Vertical.
        /// </summary>
        public static string RoadDesignTool_UseVertical_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_UseVertical_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tells whether to use the vertical of the alignment task or not..
        /// </summary>
        public static string RoadDesignTool_UseVertical_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadDesignTool_UseVertical_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Marking Model.
        /// </summary>
        public static string RoadMarkingTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadMarkingTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Marking Model.
        /// </summary>
        public static string RoadMarkingTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("RoadMarkingTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Represents figures of road signs in 3D by a 3d model.
        /// </summary>
        public static string RoadSignTaskSerializaer_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadSignTaskSerializaer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Sign Model.
        /// </summary>
        public static string RoadSignTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("RoadSignTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Represents road data, left and right widths, slopes e.t.c. in one connected group. Can be included in a Cyvovo design project (qprj)..
        /// </summary>
        public static string RoadTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("RoadTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Road Data.
        /// </summary>
        public static string RoadTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("RoadTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Specific options for defining the road types..
        /// </summary>
        public static string ROADTYPESOPTIONS_CAPTION {
            get {
                return ResourceManager.GetString("ROADTYPESOPTIONS_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Specific options for defining the road types in the road tasks..
        /// </summary>
        public static string ROADTYPESOPTIONS_DESCRIPTION {
            get {
                return ResourceManager.GetString("ROADTYPESOPTIONS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Used in Alignment Processor for CRD documentation..
        /// </summary>
        public static string ROOF_FEATURE_TYPE_IDS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("ROOF_FEATURE_TYPE_IDS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar NULL.
        /// </summary>
        public static string ROOF_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("ROOF_FEATURE_TYPE_IDS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Same NetLocation Tolerance.
        /// </summary>
        public static string SAME_NETLOC_TOL_CAP {
            get {
                return ResourceManager.GetString("SAME_NETLOC_TOL_CAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Tolerance for object to be considered at same NetLocation..
        /// </summary>
        public static string SAME_NETLOC_TOL_DES {
            get {
                return ResourceManager.GetString("SAME_NETLOC_TOL_DES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Same Road Number for Objects at Same NetLocation.
        /// </summary>
        public static string SAME_RN_FOR_OBJS_AT_SAME_NETLOC_CAP {
            get {
                return ResourceManager.GetString("SAME_RN_FOR_OBJS_AT_SAME_NETLOC_CAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Flag to indicate if new road numbers is to be given to objects within the span of a single NetLocation. In that case, the distance between them should be set to zero..
        /// </summary>
        public static string SAME_RN_FOR_OBJS_AT_SAME_NETLOC_DES {
            get {
                return ResourceManager.GetString("SAME_RN_FOR_OBJS_AT_SAME_NETLOC_DES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Save Drawing Rule.
        /// </summary>
        public static string SaveDrawingRuleAtTask_PropertyCaption {
            get {
                return ResourceManager.GetString("SaveDrawingRuleAtTask_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Try to assign external drawing rule to Task..
        /// </summary>
        public static string SaveDrawingRuleAtTask_PropertyDescription {
            get {
                return ResourceManager.GetString("SaveDrawingRuleAtTask_PropertyDescription", resourceCulture);
            }
        }
        
        public static string SaveToTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SaveToTask_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string SaveToTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SaveToTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Alignment Task Guid List.
        /// </summary>
        public static string Schematics_AlignmentTaskGuidList_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_AlignmentTaskGuidList_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar List of alignment task guids..
        /// </summary>
        public static string Schematics_AlignmentTaskGuidList_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_AlignmentTaskGuidList_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar End Chainage.
        /// </summary>
        public static string Schematics_EndChainage_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_EndChainage_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The end of chainage interval..
        /// </summary>
        public static string Schematics_EndChainage_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_EndChainage_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Reference Alignment Guid.
        /// </summary>
        public static string Schematics_ReferenceAlignmentGuid_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_ReferenceAlignmentGuid_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The reference alignment task guid from which to read porperties..
        /// </summary>
        public static string Schematics_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Reference Alignment ID.
        /// </summary>
        public static string Schematics_ReferenceAlignmentId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_ReferenceAlignmentId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar the reference alignment identifier..
        /// </summary>
        public static string Schematics_ReferenceAlignmentId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_ReferenceAlignmentId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Start Chainage.
        /// </summary>
        public static string Schematics_StartChainage_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_StartChainage_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The start of the chainage interval..
        /// </summary>
        public static string Schematics_StartChainage_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_StartChainage_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Submodell Guid.
        /// </summary>
        public static string Schematics_Submodel_Guid_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_Submodel_Guid_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The GUID to submodels used in schematics model..
        /// </summary>
        public static string Schematics_Submodel_Guid_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_Submodel_Guid_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Track Number List.
        /// </summary>
        public static string Schematics_TrackNumberList_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Schematics_TrackNumberList_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar List of track numbers. Will not be used if Alignment Task Guid List is provided.
        ///Will use original track numbers if zero is entered..
        /// </summary>
        public static string Schematics_TrackNumberList_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("Schematics_TrackNumberList_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Represents a projected model containing alignment, linear kilometres and station length. The Schematics tool is found in the project explorer..
        /// </summary>
        public static string SchematicsTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("SchematicsTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Schematics Model.
        /// </summary>
        public static string SchematicsTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("SchematicsTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Second Surface Type (Suffix).
        /// </summary>
        public static string SECONDSURFACE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SECONDSURFACE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Second surface name..
        /// </summary>
        public static string SECONDSURFACE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SECONDSURFACE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Section Distance.
        /// </summary>
        public static string SectionDistance_PropertyCaption {
            get {
                return ResourceManager.GetString("SectionDistance_PropertyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Distance between sections. If zero, only one section are drawn from Start-, EndChainage or alignment if no start endchainage are used..
        /// </summary>
        public static string SectionDistance_PropertyDescription {
            get {
                return ResourceManager.GetString("SectionDistance_PropertyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Section Presenter Model.
        /// </summary>
        public static string SectionPresenterTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("SectionPresenterTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Section Presenter Model.
        /// </summary>
        public static string SectionPresenterTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("SectionPresenterTaskSerializer_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Segmentation Feature.
        /// </summary>
        public static string SEGMENTAION_FEATURE_CAP {
            get {
                return ResourceManager.GetString("SEGMENTAION_FEATURE_CAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Segmentation description. This task describes a segmentation of one alignment into multiple segmentations. Schematics and borings inspection can use these as configuration data. Be sure to be connected to the containing alignment. The segmentation features are parent under the alignment in the project explorer tree. Place all in an Alignment Segmentation Group..
        /// </summary>
        public static string SEGMENTAION_FEATURE_DES {
            get {
                return ResourceManager.GetString("SEGMENTAION_FEATURE_DES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Segmentation.
        /// </summary>
        public static string Segmentation_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("Segmentation_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Intervallmässig.
        /// </summary>
        public static string SEGMENTATIONTYPE_EnumValue_Interval {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_EnumValue_Interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Undefined.
        /// </summary>
        public static string SEGMENTATIONTYPE_EnumValue_Undefined {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_EnumValue_Undefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Användardefinerad.
        /// </summary>
        public static string SEGMENTATIONTYPE_EnumValue_UserDefined {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_EnumValue_UserDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Define that the segmentation interval is to be applied. Think about the vertical track number..
        /// </summary>
        public static string SEGMENTATIONTYPE_EnumValueDescription_Interval {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_EnumValueDescription_Interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Define the geological segments manually, most files types with XYZ.
        /// </summary>
        public static string SEGMENTATIONTYPE_EnumValueDescription_UserDefined {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_EnumValueDescription_UserDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Define Target Model (optional).
        /// </summary>
        public static string SEGMENTATIONTYPE_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Check for target model (itf presentation in CRD - optional). If not defined the target model will be defined by the boring characteristics task (must be placed within a Group)..
        /// </summary>
        public static string SEGMENTATIONTYPE_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SEGMENTATIONTYPE_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Segmented Classification.
        /// </summary>
        public static string SegmentedClassification_DESCRIPTION {
            get {
                return ResourceManager.GetString("SegmentedClassification_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Segmented Classification.
        /// </summary>
        public static string SegmentedClassification_NAME {
            get {
                return ResourceManager.GetString("SegmentedClassification_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Select All From Folder.
        /// </summary>
        public static string SelectAllFromFolder_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SelectAllFromFolder_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Select All From Folder..
        /// </summary>
        public static string SelectAllFromFolder_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SelectAllFromFolder_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Alignments.
        /// </summary>
        public static string SELECTED_ALIGNMENTS_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SELECTED_ALIGNMENTS_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Alignments.
        /// </summary>
        public static string SELECTED_ALIGNMENTS_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SELECTED_ALIGNMENTS_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string SELECTED_CLASSIFICATION_NODE_CAP {
            get {
                return ResourceManager.GetString("SELECTED_CLASSIFICATION_NODE_CAP", resourceCulture);
            }
        }
        
        public static string SELECTED_CLASSIFICATION_NODE_DES {
            get {
                return ResourceManager.GetString("SELECTED_CLASSIFICATION_NODE_DES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected EDS TaskId.
        /// </summary>
        public static string SelectedEdsTaskId_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SelectedEdsTaskId_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected EDS TaskId.
        /// </summary>
        public static string SelectedEdsTaskId_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SelectedEdsTaskId_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Files Info.
        /// </summary>
        public static string SelectedFilesInfo_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SelectedFilesInfo_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Files Info.
        /// </summary>
        public static string SelectedFilesInfo_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SelectedFilesInfo_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Root Info.
        /// </summary>
        public static string SelectedRootInfo_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SelectedRootInfo_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Root Info.
        /// </summary>
        public static string SelectedRootInfo_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SelectedRootInfo_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Tasks Into Folder.
        /// </summary>
        public static string SelectedTasksIntoFolder_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SelectedTasksIntoFolder_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selected Tasks Into Folder.
        /// </summary>
        public static string SelectedTasksIntoFolder_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SelectedTasksIntoFolder_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string SELECTION_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SELECTION_PROPERTY_CAPTION", resourceCulture);
            }
        }
        
        public static string SELECTION_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SELECTION_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selection.
        /// </summary>
        public static string Selection_PropertyCaption {
            get {
                return ResourceManager.GetString("Selection_PropertyCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Selection.
        /// </summary>
        public static string Selection_PropertyDescription {
            get {
                return ResourceManager.GetString("Selection_PropertyDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Server Connector.
        /// </summary>
        public static string ServerConnector_DESCRIPTION {
            get {
                return ResourceManager.GetString("ServerConnector_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Server Connector.
        /// </summary>
        public static string ServerConnector_NAME {
            get {
                return ResourceManager.GetString("ServerConnector_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Shape Type Value.
        /// </summary>
        public static string SHAPETYPE_VALUE_CAPTION {
            get {
                return ResourceManager.GetString("SHAPETYPE_VALUE_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Shape Type Value Description.
        /// </summary>
        public static string SHAPETYPE_VALUE_DESCRIPTION {
            get {
                return ResourceManager.GetString("SHAPETYPE_VALUE_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Show Features With Undefined Z.
        /// </summary>
        public static string ShowFeaturesWithUndefinedZ_PropertyCaption {
            get {
                return ResourceManager.GetString("ShowFeaturesWithUndefinedZ_PropertyCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If this option is selected, all RCC objects at each chainage point wont be shown..
        /// </summary>
        public static string ShowFeaturesWithUndefinedZ_PropertyDescription {
            get {
                return ResourceManager.GetString("ShowFeaturesWithUndefinedZ_PropertyDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Sight Distance.
        /// </summary>
        public static string SightData_PropertyCaption {
            get {
                return ResourceManager.GetString("SightData_PropertyCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar The mode that can be either Exact, Simple or Advanced. The others are Detailed and Normal-Detailedsub..
        /// </summary>
        public static string SightData_PropertyDescription {
            get {
                return ResourceManager.GetString("SightData_PropertyDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Simple Alignment Task.
        /// </summary>
        public static string SimpleAlignmentTaskserializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("SimpleAlignmentTaskserializer_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Simple, &lt;not used&gt;, &lt;not used&gt;.
        /// </summary>
        public static string SimpleAlignmentTaskserializer_InitializeDefinition__ {
            get {
                return ResourceManager.GetString("SimpleAlignmentTaskserializer_InitializeDefinition__", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Simple Alignment.
        /// </summary>
        public static string SimpleAlignmentTaskserializer_NAME {
            get {
                return ResourceManager.GetString("SimpleAlignmentTaskserializer_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Sketched Baseline.
        /// </summary>
        public static string SketchedBaseline_PropertyCaption {
            get {
                return ResourceManager.GetString("SketchedBaseline_PropertyCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar If checked and there is no contained baseline the created surface will be similar to the horizontal geometry. The transition slopes overrules this option and if the road is very twisted this might not be visualized..
        /// </summary>
        public static string SketchedBaseline_PropertyDescription {
            get {
                return ResourceManager.GetString("SketchedBaseline_PropertyDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Create Slope Surface from Road Data and Left/Right width.
        /// </summary>
        public static string SlopeSurfaceTaskSerializer_DESCRIPTION {
            get {
                return ResourceManager.GetString("SlopeSurfaceTaskSerializer_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Slope Surface model.
        /// </summary>
        public static string SlopeSurfaceTaskSerializer_NAME {
            get {
                return ResourceManager.GetString("SlopeSurfaceTaskSerializer_NAME", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Connected GOM Task.
        /// </summary>
        public static string SoilDataInterpretationConnectedGOMTask_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SoilDataInterpretationConnectedGOMTask_PROPERTY_CAPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Connected GOM Task..
        /// </summary>
        public static string SoilDataInterpretationConnectedGOMTask_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SoilDataInterpretationConnectedGOMTask_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Delta Distance.
        /// </summary>
        public static string SoilDataInterpretationDeltaDistance_PROPERTY_CAPTION {
            get {
                return ResourceManager.GetString("SoilDataInterpretationDeltaDistance_PROPERTY_CAPTION", resourceCulture);
            }
        }

        /// <summary>
        ///   Söker efter en lokaliserad sträng som liknar Delta Distance.
        /// </summary>
        public static string SoilDataInterpretationDeltaDistance_PROPERTY_DESCRIPTION {
            get {
                return ResourceManager.GetString("SoilDataInterpretationDeltaDistance_PROPERTY_DESCRIPTION", resourceCulture);
            }
        }
    }
}
