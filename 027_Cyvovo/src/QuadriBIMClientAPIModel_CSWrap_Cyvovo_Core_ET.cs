/*
 * Declares internal value types that each reserve a block of memory of a fixed byte count and show
 * nothing of its contents to managed code. Every struct has the same shape: sequential layout, an
 * explicit Size, and one private long field that aligns the block on 8 bytes, while the bytes past
 * that field belong to no member. Because the lone field is a long, each type is blittable. It can
 * be stored inline, placed in arrays, or passed by ref or pointer through interop with no
 * conversion step. The types share no state and need no call order, and they differ only in name
 * and Size.
 */
using System.Security;
using System.Runtime.InteropServices;

  /// <summary>
  /// Size 8 equals the size of the long, so this block has no trailing bytes beyond the field. Only
  /// this type and Nc_CommandBase are that small here. The Size value must stay at or above 8,
  /// because a block cannot be smaller than the field it contains.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  internal struct Nc_PropertyBase
  {
    /// <summary>
    /// A long rather than an int makes the runtime align the whole block on an 8-byte boundary.
    /// With an int field and the same Size, the byte count would be unchanged but the alignment
    /// would drop to 4.
    /// </summary>
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 8)]
  internal struct Nc_CommandBase
  {
    private long alignment;
  }

  /// <summary>
  /// Worked layout for Size 16: bytes 0 to 7 hold the long field and bytes 8 to 15 have no member.
  /// default(Nc_Command) is all zeros across the full 16 bytes, and sizeof or Marshal.SizeOf
  /// reports 16.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_Command
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_MessageSet
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_RunOption
  {
    private long alignment;
  }

  /// <summary>
  /// Every Size in this set is a multiple of 8, so it matches the long's alignment. An array such
  /// as Nc_ReindexCommand[3] therefore takes 96 contiguous bytes, with element i starting at offset
  /// 32 times i.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_ReindexCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_ReindexResult
  {
    private long alignment;
  }

  /// <summary>
  /// A changed Size alters the byte count of every copy, array element and pointer step for this
  /// type. Code elsewhere that reserves or reads 24 bytes for it would then fall out of step.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_Result
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_SaveClientLogCommand
  {
    private long alignment;
  }

  /// <summary>
  /// The command and result types here share a size of 48 bytes, but they are separate types.
  /// Neither can be assigned to the other without an explicit reinterpretation such as a pointer
  /// cast.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetFeatureCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetFeatureResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_QueryWhereCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_QueryWhereResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetStreetsCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetStreetsResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_MakeNextPasCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_MakeNextPasResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetReportDefinitionCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetReportDefinitionResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetStatisticalDefinitionCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetStatisticalDefinitionResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetLinkCommand
  {
    private long alignment;
  }

  /// <summary>
  /// Nc_Message spans 48 bytes, and the struct's own members reach only the first 8. Any other data
  /// in the block can be reached only through raw memory access, for example by pointer or through
  /// Marshal methods.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_Message
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_GetMessageCodesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetMessageCodesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetLinkResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_GetPrintersCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetPrintersResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetTypeRegistryCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetTypeRegistryResult
  {
    private long alignment;
  }

  /// <summary>
  /// At 56 bytes, eight more than Nc_Message, this type has the same one-field shape. Its larger
  /// size comes only from the Size argument, not from any added member.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_ExtendedMessage
  {
    private long alignment;
  }

  /// <summary>
  /// At 120 bytes this is the largest block declared here. Assigning it or passing it by value
  /// copies all 120 bytes, so a callee sees the caller's block only when it is given a ref, in or
  /// pointer.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 120)]
  internal struct Nc_LockDataCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 72)]
  internal struct Nc_LockDataResult
  {
    private long alignment;
  }

  /// <summary>
  /// The 96-byte size and the 56-byte Nc_GetDataResult below are independent. Nothing in either
  /// declaration links a command's size to its result's size.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 96)]
  internal struct Nc_GetDataCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetDataResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 64)]
  internal struct Nc_GetTaskCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetTaskResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_MessageValue
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetTasksCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetTasksResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetRegionCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetRegionResult
  {
    private long alignment;
  }

  /// <summary>
  /// Size 72 gives 8 bytes for the field plus 64 bytes that belong to no member. Like every type
  /// here, it can be created with new Nc_Conflict() or default and starts fully zeroed.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 72)]
  internal struct Nc_Conflict
  {
    private long alignment;
  }

  /// <summary>
  /// The erase and merge types at 16 bytes have the same layout as Nc_Command. They are still
  /// distinct types, so an overload or generic constraint can tell them apart.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_EraseFeature
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_MergeFeature
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_EraseNetElement
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetRoadRefCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetRoadRefResult
  {
    private long alignment;
  }
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_CheckRoadRefCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_CheckRoadRefResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetFeaturesWithChangedRoadRefCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetFeaturesWithChangedRoadRefResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_ConvertRefLinkSectionCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_ConvertRefLinkSectionResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_EraseCommissionDataSet
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetCommissionDataSetCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetCommissionDataSetResult
  {
    private long alignment;
  }

  /// <summary>
  /// A 56-byte command paired with a 32-byte result. The result block is smaller, so a caller that
  /// reuses the command's storage for the result would leave 24 bytes untouched.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetTaskTypesByTaskCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetTaskTypesByTaskResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetTaskTypesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetTaskTypesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_EraseTaskType
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetIDsetCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetIDsetResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_LockTaskTypeCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_LockTaskTypeResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_LockTypeRegistryCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_LockTypeRegistryResult
  {
    private long alignment;
  }

  /// <summary>
  /// The field is private and the struct has no methods or properties. External code can therefore
  /// set the field only by writing the struct's raw bytes, never through a member.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetTaskTypeCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetTaskTypeResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetTaskProgressCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetTaskProgressResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetMapCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetMapResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetNetworkCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetNetworkResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetMoreDataCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetMoreDataResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_FeatureUpdateEvent
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_NotificationEvent
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetUsersCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetUsersResult
  {
    private long alignment;
  }

  /// <summary>
  /// At 88 bytes, a size that appears only here, the block spans eleven 8-byte words. Because 88 is
  /// a multiple of 8, consecutive elements in an array stay 8-byte aligned.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 88)]
  internal struct Nc_GetClientLogCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetClientLogResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_GetServiceRegistryCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetServiceRegistryResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_GetSourceInfoCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetSourceInfoResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_ExecuteSpecificTaskCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_ExecuteSpecificTaskResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_CheckTicketCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_CheckTicketResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetChangedFeaturesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetChangedFeaturesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetReportCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetReportResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_DropLayerTablesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_DropLayerTablesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetLayerTablesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetLayerTablesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_DropReportTableCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_DropReportTableResult
  {
    private long alignment;
  }

  /// <summary>
  /// With 56 bytes and one long field, a stackalloc or fixed buffer of this type needs 56 bytes per
  /// element. Span&lt;Nc_GetPicturesCommand&gt; over such a buffer uses that same stride.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetPicturesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetPicturesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetRoadRefHistoryCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetRoadRefHistoryResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_ConvertRoadRefCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_ConvertRoadRefResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetLocksCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetLocksResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetChangeLogCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_GetChangeLogResult
  {
    private long alignment;
  }


  /// <summary>
  /// Like the other 16-byte commands, this block is two 8-byte words. Only the first word has a
  /// named field, and the second is reached by offset from a pointer to the struct.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct Nc_GetAllArchivesCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetAllArchivesResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetNotificationCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetNotificationResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_CheckTaskQueueCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 40)]
  internal struct Nc_CheckTaskQueueResult
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct Nc_GetNewsStateCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 32)]
  internal struct Nc_GetNewsStateResult
  {
    private long alignment;
  }

  /// <summary>
  /// A 48-byte command is paired here with a 56-byte result. Each keeps the one-field,
  /// 8-byte-aligned shape used throughout, so the rules given above for copying, arrays and zeroing
  /// apply to both unchanged.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 48)]
  internal struct Nc_GetFileCommand
  {
    private long alignment;
  }

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  internal struct Nc_GetFileResult
  {
    private long alignment;
  }
