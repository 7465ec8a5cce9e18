namespace Cyvovo.Novapoint.Annotations
{
    [System.Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines bits 1, 2 and 4 into 7. The member that takes no fixed constructor signature
        /// (8) is not included.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }

    [System.Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1). WithMembers is 1 | 2 = 3.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}

namespace Cyvovo.Novapoint.Core.Toolkits
{

    /// <summary>
    /// Defines how the file copy is handled.
    /// </summary>
    public enum FileHandlingMode
    {
        /// <summary>
        /// Implicit values: Automatic is 0, Manual is 1.
        /// </summary>
        Automatic,
        Manual,

        // Files of other versions name some values by other names: those stand for the same value.
        NoDialogOrErrorBox = Automatic
    }
}

namespace Cyvovo.Novapoint.DoubletChecker
{
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    public enum ChangeStatusEnum
    {
        /// <summary>New object</summary>
        New = 0,
        /// <summary>The object already exists but has same attributes and children.</summary>
        ExistingEqual = 1,
        /// <summary>The object already exists but has different attributes and/or children.</summary>
        ExistingDifferent = 2,
        /// <summary>The object was deleted.</summary>
        Deleted = 3,
        /// <summary>Replace the database object with this object (delete and add)</summary>
        Replace = 4,

        // Files of other versions name some values by other names: those stand for the same value.
        Unchanged = ExistingEqual,
        Changed = ExistingDifferent,
        Removed = Deleted
    }

    /// <summary>
    /// Implicit values, so NONE is 0 and the default for an unset field.
    /// </summary>
    public enum DoubletAction
    {
        NONE,
        ADD,
        DELETE,
        MERGE,

        // Files of other versions name some values by other names: those stand for the same value.
        ReplaceExistingWithImport = ADD,
        ExportExisting = DELETE,
        Merge = MERGE,

        /// <summary>
        /// A merge that first ends the existing feature's version: the merged values start a new version of it.
        /// </summary>
        MergeAttributes = MERGE + 1
    }

    public enum PresentationLevelEnum
    {
        Attributes = 0,
        Children = 1,
        GrandChildren = 2,
        All = 3
    }

    public enum RuleTypeEnum
    {
        Alternative = 0,
        CompleteOnOne = 1,
        Sequencial = 2,
        MoreRules = 3,
        SkipRule = 4,

        // Files of other versions name some values by other names: those stand for the same value.
        StandardReplace = Sequencial,
        OrReplace = Alternative
    }
}
