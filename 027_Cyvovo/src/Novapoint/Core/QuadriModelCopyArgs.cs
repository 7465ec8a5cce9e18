using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Selection;


namespace Cyvovo.Novapoint.Core
{
    /// <summary>   Object containing information on a merge (copy FROM one model TO another) operation. </summary>

    public class QuadriModelCopyArgs
    {
        /// <summary>
        /// Shared instance created on first use; the lazy creation has no locking.
        /// </summary>
        private static QuadriModelCopyArgs m_Empty = null;

        /// <summary>   Handling of existing versions of features when merging into a model </summary>

        public enum CopyFeatureMethod
        {
            /// <summary>   Add the source features to the destination model as new features. EXPERIMENTAL</summary>
            Add = 0,
            /// <summary>   Add new versions of existing features to destination model. EXPERIMENTAL</summary>
            NewFeatureVersion,
            /// <summary>   Merge the geometry of the source model's features into the
            ///             existing geometry of the destination model's features,
            ///             attributes remain unchanged. </summary>
            MergeGeometry,
            /// <summary>   Merge the attributes of the source model's features into the
            ///             existing geometry of the destination model's features,
            ///             the geometry remain unchanged. </summary>
            MergeAttributes,
            /// <summary>   Merge geometry and attribute of the source model's features into
            ///             the existing model's features, by (good internal logic) modifying
            ///             the existing geometry and adding/replacing attributes as the see
            ///             fit. This method expects subelements and geographically related
            ///             subfeatures to remain unchanged. </summary>
            MergeAll,
            /// <summary>   Merge specified features (attributes or geometry) onto existing feature.. </summary>
            MergeUserDefined,

            // Files of other versions name some values by other names: those stand for the same value.
            CreateNewGuids = Add,
            CopyAsNew = Add,
            AllRemovable = Add,
            FeatureIdList = MergeUserDefined,
            KeepGuidsDonotAugmentInAttributeMerging = MergeUserDefined,
            KeepGuidsAugmentInAttributeMerging = MergeAll,
            UseExternalId = MergeAll
        }

        /// <summary>   Handling of existing tasks when merging a model into another </summary>

        public enum CopyTaskMethod
        {
            /// <summary>   The destination model gains new Items or TaskCompleteObjects </summary>
            Add = 0,
            /// <summary>   The destination model loses its Items or TaskComplete object,
            ///             replacing it with new versions without a database version information </summary>
            Replace,
            /// <summary>   The destination model will merge the Item or TaskComplete object
            ///             into its existing material. Material that is referenced from new
            ///             but not in the existing ones is added, deleted material stays
            ///             </summary>
            UpdateMerge,
            /// <summary> Item or TaskComplete from the copied model are to be ignored </summary>
            None,
            /// <summary>
            /// Task types of the source replace those of the same name (or id) in the destination.
            /// </summary>
            OverwriteSource,

            // Files of other versions name some values by other names: those stand for the same value.
            SelectedTaskTree = Add,
            SelectedTasks = Add,
            SelectedTasksOnly = Add,
            CopySelected = Add,
            AllTasks = Add,
            CopyAll = Add,
            MoveToRoot = Add
        };

        /// <summary>   Handling of existing network element properties and models when merging into a model </summary>

        public enum CopyNetworkElementMethod
        {
            /// <summary>   Copy all network element as well as its properties </summary>
            All = 0,
            /// <summary>   Copy only those with continuous references (they are "connected") </summary>
            ConnectedOnly,

            // Files of other versions name some values by other names: those stand for the same value.
            SelectedTaskTree = All,
            UseGuid = All,
            SelectedFeatures = ConnectedOnly,
            Selection = ConnectedOnly
        };

        /// <summary>   The type of Id to use for matching in the "Existing features" policy.</summary>

        public enum MatchByTypeOfIdPolicy
        {
            /// <summary>   Match features using old external ID. </summary>
            ExternalId = 0,
            /// <summary>   Match features using GUID. </summary>
            Guid,
            /// <summary>   Match features by old external ID and then GUID. </summary>
            ExternalIdThenGuid,

            // Files of other versions name some values by other names: those stand for the same value.
            Yes = Guid,
            OnlyTypeOfId = Guid,
            No = ExternalIdThenGuid,
            TypeOfIdOrName = ExternalIdThenGuid
        };

        /// <summary>   Policy on how to handle attributes when merging a model with existing features </summary>

        public enum MergeAttributePolicy
        {
            /// <summary>   Existing attributes are removed. </summary>
            DeleteExisting = 0,
            /// <summary>   Existing attributes are retained </summary>
            KeepExisting,
            /// <summary>   Delete existing attributes unless they are from the generic feature type </summary>
            DeleteExceptExistingGeneric,

            // Files of other versions name some values by other names: those stand for the same value.
            None = DeleteExisting,
            Overwrite = DeleteExisting,
            Keep = KeepExisting,
            Complimentary = KeepExisting
        };

        /// <summary>
        /// Per-attribute merge settings; an index of -1 means no existing attribute is matched.
        /// Sub-attributes are keyed the same way, recursively.
        /// </summary>
        public class CopyAttributeInfo
        {
            public bool mergeAttributes;
            public int existingAttributeIndex;
            public Dictionary<int, QuadriModelCopyArgs.CopyAttributeInfo> SubAttributesInfo;

            public CopyAttributeInfo()
            {
                mergeAttributes = false;
                existingAttributeIndex = -1;
            }
        }

        public class RemoveAttributeInfo
        {
            public Dictionary<int, QuadriModelCopyArgs.RemoveAttributeInfo> SubAttributesInfo;
        }

        public class FeatureCopyInfo
        {
            public  bool                                        CopyFeatureData;                // Copy nonattribute info from feature
            public  bool                                        RemoveAllexistingAttributes;    // Remove all attributes in destination feature feature when merging attributes
            public  Dictionary<int, CopyAttributeInfo>          AttributesToCopy;               // Copy only features in list (merge mode)
            public  Dictionary<int, RemoveAttributeInfo>        AttributesToRemove;
            public  int                                         DestinationFeatureId;           // Destination feature (merge mode)
            public  bool                                        IsGroundInvestigation;          // Groundinvestigation requires some special treatment
        }

        /// <summary>   Initializes an instance of the QuadriModelCopyArgs class. </summary>
        public QuadriModelCopyArgs()
        {
            // Defaults: add features and tasks, copy all network elements, match by name, delete
            // existing attributes on merge.
            this.SelectedTaskCopyMethod = CopyTaskMethod.Add;
            this.SelectedFeatureCopyMethod = CopyFeatureMethod.Add;
            this.NetworkElementCopyMethod = CopyNetworkElementMethod.All;
            this.UseSelection = false;
            this.MatchByName = true;
            this.SourceModelDirectory = null;
            this.DestinationModelDirectory = null;
            this.SelectAll = false;
            this.ImportTaskIntoFolder = false;
            this.ParallelTaskFolderName = "";
            this.AttributeMergeMethod = MergeAttributePolicy.DeleteExisting;
        }

        /// <summary>   Gets or sets the source model selection; nonref net elements and selected       </summary>
        /// <value> The source model selection od quadri selection. </value>
        public QuadriFeatureSet SelectedQuadriFeatures { get; set; }

        public Dictionary<int, FeatureCopyInfo> FeaturesToCopy
        {
            get { return m_FeaturesToCopy; }
            set { m_FeaturesToCopy = value; }
        }

        /// <summary>   Gets or sets the method used when merging tasks when copy into another model. </summary>
        /// <value> The selected task copy method. </value>
        public CopyTaskMethod SelectedTaskCopyMethod { get { return m_SelectedTaskCopyMethod; } set { m_SelectedTaskCopyMethod = value; } }

        /// <summary>   Gets or sets the method used when merging features when copy into another model. </summary>
        /// <value> The selected feature copy method. </value>
        public CopyFeatureMethod SelectedFeatureCopyMethod { get { return m_SelectedFeatureCopyMethod; } set { m_SelectedFeatureCopyMethod = value; } }

        /// <summary>
        /// How to copy nonref. net elements when merging two models
        /// </summary>
        public CopyNetworkElementMethod NetworkElementCopyMethod { get { return m_NetworkElementCopyMethod; } set { m_NetworkElementCopyMethod = value; } }

        public bool UseSelection { get { return this.m_UseSelection; } set { this.m_UseSelection = value; } }

        /// <summary>   Gets an empty QuadriModelCopyArgs object - one where the active selection and filters are already included. </summary>
        /// <value> An empty QuadriModelCopyArgs. </value>

        public static QuadriModelCopyArgs Empty
        {
            get
            {
                if (null == m_Empty)
                {
                    // Every caller of Empty gets the same object, so a change made by one caller
                    // is seen by all later ones.
                    m_Empty = new QuadriModelCopyArgs();
                }
                return m_Empty;
            }
        }

        /// <summary> 
        /// Gets or sets a list containing the Items to copy, given as their identificational numbers
        /// This list is obsolete and is kept only for backward compability
        /// </summary>
        public ICollection<int> SelectedTaskIds
        {
            get { return m_SelectedTaskIds; }
            set { m_SelectedTaskIds = value; }
        }
        /// <summary> Gets or sets list with Ids of Items that no longer are to be present in the destination model </summary>
        public ICollection<Guid> TasksToBeRemoved { get { return this.m_TasksToBeRemoved; } set { this.m_TasksToBeRemoved = value; } }

        public bool MatchByName { get { return this.m_MatchByName; } set { this.m_MatchByName = value; } }

        /// <summary> Gets/sets whether net elements are matched by their lasting id (UUID) </summary>
        public bool UseNetElementUUID { get; set; }

        /// <summary> Gets/sets a bool indicating if all items in the model is to be copied </summary>
        public bool SelectAll { get { return this.m_SelectAll; } set { this.m_SelectAll = value; } }

        /// <summary> Indicating if items from the second model is to be copied to a parallell folder in first model </summary>
        public bool ImportTaskIntoFolder { get { return this.m_ImportTaskIntoFolder; } set { this.m_ImportTaskIntoFolder = value; } }

        /// <summary> Gets/sets a path to directory preferably containing quadri for source (could be the model to copy from) </summary>
        public string SourceModelDirectory { get { return this.m_sourceModelDirPath; } set { this.m_sourceModelDirPath = value; } }

        /// <summary> Gets/sets a path to directory preferably containing quadri model for destination (could be the model to copy to) </summary>
        public string DestinationModelDirectory { get { return this.m_destinationModelDirPath; } set { this.m_destinationModelDirPath = value; } }

        /// <summary> Gets/sets a string containing the name the folder to copy items into </summary>
        public string ParallelTaskFolderName { get { return this.m_parallelTaskFolderName; } set { this.m_parallelTaskFolderName = value; } }

        /// <summary>   Gets/sets an enum value specifying how to merge the attributes of the
        ///             source models features with the existing model's features. </summary>
        public MergeAttributePolicy AttributeMergeMethod { get { return this.m_attributeMergeMethod; } set { this.m_attributeMergeMethod = value; } }

        public nvdb.MergeExistingAttributeMethod GetAttributeHandlingMethod()
        {
            // Any value outside the three known policies is treated as deleting all existing
            // attributes.
            switch (this.AttributeMergeMethod)
                {
                case MergeAttributePolicy.DeleteExisting:
                    return nvdb.MergeExistingAttributeMethod.eMergeExisting_RemoveAll;
                case MergeAttributePolicy.KeepExisting:
                    return nvdb.MergeExistingAttributeMethod.eMergeExisting_RemoveNone;
                case MergeAttributePolicy.DeleteExceptExistingGeneric:
                    return nvdb.MergeExistingAttributeMethod.eMergeExisting_RemoveNonGeneric;
                default:
                    return nvdb.MergeExistingAttributeMethod.eMergeExisting_RemoveAll;
            }
        }
        
        public nvdb.IdenticalType GetNvdbIdForMatch(MatchByTypeOfIdPolicy value)
        {
            switch (value)
            {
            case MatchByTypeOfIdPolicy.ExternalId:
                return nvdb.IdenticalType.eIdenticalId;
            case MatchByTypeOfIdPolicy.Guid:
                return nvdb.IdenticalType.eIdenticalGuid;
            // ExternalIdThenGuid and any unknown value match by id, then GUID, and also merge
            // GUIDs.
            default:
                return nvdb.IdenticalType.eIdenticalIdThenGuidAndMergeGuid;
            }
        }

        public MatchByTypeOfIdPolicy MatchByTypeOfId
        {
            get { return m_MatchByTypeOfId; }
            set { m_MatchByTypeOfId = value; }
        }

        private bool                    m_UseSelection;
        private CopyFeatureMethod       m_SelectedFeatureCopyMethod;
        private CopyTaskMethod          m_SelectedTaskCopyMethod;
        private CopyNetworkElementMethod m_NetworkElementCopyMethod;
        private bool                    m_SelectAll;
        private bool                    m_ImportTaskIntoFolder;
        private MatchByTypeOfIdPolicy   m_MatchByTypeOfId;

        /// <summary>   Gets or sets the task ids. </summary>
        /// <value> The task ids. </value>
        private ICollection<int> m_SelectedTaskIds;

        private ICollection<Guid> m_TasksToBeRemoved;
        private bool m_MatchByName;
        private string m_sourceModelDirPath;
        private string m_destinationModelDirPath;
        private string m_parallelTaskFolderName;
        private MergeAttributePolicy m_attributeMergeMethod;
        private int                         m_AttributeTypeId;
        private int                         m_ListIndex;
        private Dictionary<int, FeatureCopyInfo> m_FeaturesToCopy;
        
    }
}
