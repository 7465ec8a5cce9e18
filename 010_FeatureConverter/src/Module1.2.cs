/*
 * Native-style memory, iterator and handle helpers shared by the feature conversion code, kept as
 * static members of one partial class. Every typed Allocate method funnels into AllocateElements,
 * which checks for overflow and then picks an allocator by byte size; the Release methods pass an
 * object's address to a tidy or free routine, often reinterpreted as another layout. Iterators are
 * single raw pointers that are stored, copied, compared or offset to reach a node's payload.
 * GCHandle-backed handles link native structures to managed objects (progress item, logs, rule
 * change detector), and these must be allocated before they are set, read or freed. The default
 * event callbacks accept everything, and the square-root-of-two constants must be set before their
 * reciprocals.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using log4net;
using NativeInterop;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Novapoint.Core.IO.FeatureConverter.Feature2RefLink;

internal partial class Module1
{
    /// <summary>
    /// Native deallocation entry point taking the block and its byte size; callers pass the same
    /// size they allocated with, such as 72 for a ref link table or 24, 32 for head nodes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// Returns an uninitialised block for count elements of elementSize bytes, or null when the
    /// product is zero. The caller owns the block and frees it by its byte size.
    /// </summary>
    private static unsafe void* AllocateElements(ulong count, ulong elementSize)
    {
        // Overflow guard done by division so the product below cannot wrap; for elementSize 48 any
        // count above ulong.MaxValue / 48 is rejected.
        if (count > ulong.MaxValue / elementSize)
        {
            ThrowBadArrayNewLength();
        }
        ulong byteCount = count * elementSize;
        // Blocks of 4096 bytes or more use AllocateLargeBlock and smaller ones use @new. Example:
        // 10 elements of 48 bytes is 480 bytes and goes to @new; 100 elements of 48 is 4800 bytes
        // and goes to AllocateLargeBlock.
        if (byteCount >= 4096ul)
        {
            return AllocateLargeBlock(byteCount);
        }
        if (byteCount != 0ul)
        {
            return @new(byteCount);
        }
        // Zero elements yield null and no allocation, so callers must accept a null buffer for an
        // empty request.
        return null;
    }

    internal static unsafe void ReleaseBuffer(NativeBlock02* self)
    {
        TidyConversionInforVector(self);
    }

    /// <summary>
    /// Reads the array base from self's first pointer field and steps 128 bytes per element; _Pos 3
    /// gives base + 384. No bounds check is made, so _Pos must be below the element count.
    /// </summary>
    internal static unsafe AssocInfoCommonKeyValue.KeyValueInfo* GetKeyValueAt(OpaqueRecord127* self, ulong _Pos)
    {
        return (AssocInfoCommonKeyValue.KeyValueInfo*)(*(byte**)self + _Pos * 128ul);
    }

    /// <summary>
    /// Same indexing with a 32-byte stride: _Pos 2 lands at base + 64.
    /// </summary>
    internal static unsafe MaxSizeBq* GetNodeAt(NativeBlock37* self, ulong _Pos)
    {
        return (MaxSizeBq*)(*(byte**)self + _Pos * 32ul);
    }

    internal static unsafe void DestroyConversionInfors(NativeBlock02* self, CommonValueForUnconvertedParent.ConversionInfor* _First, CommonValueForUnconvertedParent.ConversionInfor* _Last)
    {
    }

    internal static unsafe void ReleaseBucketStorage(BucketStorage* self)
    {
        TidyDirectiveStorage((AgentDirective*)self);
    }

    internal static unsafe CommonValueForUnconvertedParent.ConversionInfor* AllocateConversionInfors(ConversionInforAllocator* self, ulong _Count)
    {
        return (CommonValueForUnconvertedParent.ConversionInfor*)AllocateElements(_Count, 24ul);
    }

    internal static unsafe NativeBlock48Slot03* AllocateSlots(SlotAllocator* self, ulong _Count)
    {
        return (NativeBlock48Slot03*)AllocateElements(_Count, 48ul);
    }

    internal static unsafe void ReleaseSlotStorage(SlotStorage* self)
    {
        TidyDirectiveStorage((AgentDirective*)self);
    }

    internal static unsafe void ReleaseEmptyHolder(EmptyHolder* self)
    {
    }

    internal static unsafe void ReleaseMapping(DesTypeToSrcMapping* self)
    {
        DestroyMappingStorage((MappingStorage*)self);
    }

    internal static unsafe void ReleaseTreeHead(TreeHead* self)
    {
        TidyTreeHead(self);
    }

    internal static unsafe void ReleaseVmStorage(VmStorage* self)
    {
        FreeHeadNodeAndDelete(self);
    }

    /// <summary>
    /// The iterator is just the element pointer written into its first field; the container
    /// argument takes no part.
    /// </summary>
    internal static unsafe VectorIterator* InitIterator(VectorIterator* self, int* _Parg, _Container_base0* _Pvector)
    {
        *(int**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Nodes are erased first because EraseRowNodes walks from the head pointer still held in self;
    /// only then is the 24-byte head node freed. Reversing the order would read a freed head.
    /// </summary>
    internal static unsafe void FreeHeadNodeAndDelete(VmStorage* self)
    {
        EraseRowNodes((RowAllocatorWh*)self, *(void**)self);
        delete(*(void**)self, 24ul);
    }

    /// <summary>
    /// Default event callbacks: each returns true so every entry, feature set or attribute is
    /// accepted.
    /// </summary>
    internal static unsafe bool AcceptEntry(Event* self, MaxSizeBq* parameter)
    {
        return true;
    }

    internal static unsafe bool AcceptFeatureSets(Event* self, Feature2FeatureTable* ptable, Geodata.FeatureSet* srcFeatureSet, Geodata.FeatureSet* destFeatureSet)
    {
        return true;
    }

    internal static unsafe bool AcceptFeatureSetPair(Event* self, Feature2FeatureTable* ptable, Geodata.FeatureSet* srcFeatureSet, Geodata.FeatureSet* destFeatureSet)
    {
        return true;
    }

    internal static unsafe bool AcceptAttributeEntry(Event* self, Feature2FeatureTable* ptable, BaseFA2FATableEntry* pentry, ConversionEntity* pentity, Geodata.AttributeSet* srcAttr)
    {
        return true;
    }

    /// <summary>
    /// Also clears the cancel flag, so conversion continues unless another handler sets it.
    /// </summary>
    internal static unsafe bool ConvertEntryHandler(Event* self, Feature2FeatureTable* ptable, FeatureConvertEntry* pentry, ConversionEntity* pentity, bool* cancelConvert)
    {
        *cancelConvert = false;
        return true;
    }

    internal static unsafe bool AcceptConvertEntity(Event* self, Feature2FeatureTable* ptable, FeatureConvertEntry* pentry, ConversionEntity* pentity)
    {
        return true;
    }

    /// <summary>
    /// Sets the cached square root of two, about 1.4142135623730951.
    /// </summary>
    internal static void InitSqrtTwoConstant()
    {
        SqrtTwo = Math.Sqrt(2d);
    }

    /// <summary>
    /// Must run after InitSqrtTwoConstant: while SqrtTwo still holds its default 0, this gives
    /// positive infinity rather than about 0.7071067811865475.
    /// </summary>
    internal static void InitInverseSqrtTwoConstant()
    {
        InverseSqrtTwo = 1d / SqrtTwo;
    }

    /// <summary>
    /// Iterators are equal exactly when they hold the same node pointer; the containers they came
    /// from are not compared.
    /// </summary>
    internal static unsafe bool NotEqualIterators(MapIterator* self, MapIterator* _Right)
    {
        return *(void**)self != *(void**)_Right;
    }

    /// <summary>
    /// Payload address 32 bytes into the node the iterator currently points at; the iterator must
    /// not be null.
    /// </summary>
    internal static unsafe OpaqueRecord075* GetIteratorNode(MapIterator* self)
    {
        return (OpaqueRecord075*)(*(byte**)self + 32);
    }

    /// <summary>
    /// Stores whatever node FindKeyValueNode returns for the key into result and returns result, so
    /// the call can be chained.
    /// </summary>
    internal static unsafe MapIterator* InsertKeyValueIterator(ListHandleAr* self, MapIterator* result, MaxSizeBq* _Keyval)
    {
        *(void**)result = FindKeyValueNode(self, _Keyval);
        return result;
    }

    /// <summary>
    /// Copies the container's first pointer field into result.
    /// </summary>
    internal static unsafe MapIterator* CopyIterator(ListHandleAr* self, MapIterator* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    /// <summary>
    /// A zero stored pointer means nothing was allocated, so nothing is deleted.
    /// </summary>
    internal static unsafe void FreeBufferIfAllocated(OwnedBuffer* self)
    {
        ulong buffer = (ulong)(*(long*)self);
        if (buffer != 0ul)
        {
            DeleteOwnedBuffer(buffer);
        }
    }

    internal static unsafe Feature2RefLinkConverter* CreateRefLinkTable(Feature2RefLinkConverter* self)
    {
        Feature2RefLinkTable* table = (Feature2RefLinkTable*)@new(72ul);
        bool constructed = false;
        Feature2RefLinkTable* created;
        try
        {
            created = table != null ? ConstructRefLinkTable(table) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(table, 72ul);
            }
        }
        *(Feature2RefLinkTable**)self = created;
        return self;
    }

    /// <summary>
    /// Counterpart of CreateRefLinkTable: destructs then frees the same 72 bytes. A null table, as
    /// left by a failed allocation, is skipped.
    /// </summary>
    internal static unsafe void DestroyRefLinkConverter(Feature2RefLinkConverter* self)
    {
        Feature2RefLinkTable* table = *(Feature2RefLinkTable**)self;
        if (table != null)
        {
            DestructRefLinkTable(table);
            delete(table, 72ul);
        }
    }

    internal static unsafe void ResetSrcAttributeType(BaseSrcAttributeType* self)
    {
    }

    internal static unsafe BaseSrcAttributeType* ForwardSrcAttributeType(BaseSrcAttributeType* self, NativeBlock07* topoEntries)
    {
        return self;
    }

    internal static unsafe void ReleaseRefLinkList(NativeBlock08* self)
    {
        TidyRefLinkList(self);
    }

    internal static unsafe void DestroyConnectEntries(NativeBlock08* self, ConnectToRefLinkTableEntry** _First, ConnectToRefLinkTableEntry** _Last)
    {
    }

    /// <summary>
    /// The same address is passed as both the node list and its allocator, so the list and its
    /// allocator share the object's storage.
    /// </summary>
    internal static unsafe void ReleaseTopoNodes(TopoNodeList* self)
    {
        FreeTopoNodeList((NativeLong16Block107*)self, (TopoNodeAllocator*)self);
    }

    /// <summary>
    /// Looks up the key with FindTopoEntry and writes the found entry pointer into result.
    /// </summary>
    internal static unsafe NativeBlock8Slot39* InsertTopoEntryIterator(ConnectTable* self, NativeBlock8Slot39* result, MaxSizeBx* _Keyval)
    {
        *(void**)result = FindTopoEntry(self, _Keyval);
        return result;
    }

    /// <summary>
    /// Copies the table's first pointer field into the iterator.
    /// </summary>
    internal static unsafe NativeBlock8Slot39* CopyTopoIterator(ConnectTable* self, NativeBlock8Slot39* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    internal static unsafe void ReleaseTopoEntries(NativeBlock07* self)
    {
        TidyTopoEntries(self);
    }

    internal static unsafe NativeLong8Block050* InitListNodeIterator(NativeLong8Block050* self, ListNode* _Pnode, NativeLong16Block107* _Plist)
    {
        *(ListNode**)self = _Pnode;
        return self;
    }

    internal static unsafe NativeLong8Block049* InitTopoNodeIterator(NativeLong8Block049* self, TopoNode* _Pnode, NativeLong16Block106* _Plist)
    {
        *(TopoNode**)self = _Pnode;
        return self;
    }

    internal static unsafe SrcNameIterator* InitSrcNameIterator(SrcNameIterator* self, SrcNameValue** _Parg, _Container_base0* _Pvector)
    {
        *(SrcNameValue***)self = _Parg;
        return self;
    }

    internal static unsafe void DestroySrcAttributeRange(NativeBlock07* self, BaseSrcAttributeType** _First, BaseSrcAttributeType** _Last)
    {
    }

    /// <summary>
    /// 96 bytes per node: 50 nodes need 4800 bytes and take the large-block path.
    /// </summary>
    internal static unsafe ListNode* AllocateTopoNodes(TopoNodeAllocator* self, ulong _Count)
    {
        return (ListNode*)AllocateElements(_Count, 96ul);
    }

    /// <summary>
    /// Pointer-sized elements, 8 bytes each, so 512 pointers exactly reach the 4096-byte threshold.
    /// </summary>
    internal static unsafe BaseSrcAttributeType** AllocateSrcAttributePointers(SrcAttributePointerAllocator* self, ulong _Count)
    {
        return (BaseSrcAttributeType**)AllocateElements(_Count, 8ul);
    }

    internal static unsafe void ReleaseTopoVector(NativeLong16Block009* self)
    {
        TidyTopoVector((AhuUnit*)self);
    }

    /// <summary>
    /// Separate cache of the square root of two; InitRootTwoReciprocalCache depends on it being set
    /// first.
    /// </summary>
    internal static void InitInverseRootTwoCache()
    {
        CachedRootTwo = Math.Sqrt(2d);
    }

    internal static void InitRootTwoReciprocalCache()
    {
        CachedInverseRootTwo = 1d / CachedRootTwo;
    }

    /// <summary>
    /// Same 32-byte payload offset as GetIteratorNode, applied to a topo iterator.
    /// </summary>
    internal static unsafe OpaqueRecord083* GetIteratorNodeValue(NativeBlock8Slot39* self)
    {
        return (OpaqueRecord083*)(*(byte**)self + 32);
    }

    /// <summary>
    /// Node handle and list handle both release through ReleaseIndexerNodes, reading self as an
    /// AiiIndexer.
    /// </summary>
    internal static unsafe void ReleaseNodeHandle(NodeHandle* self)
    {
        ReleaseIndexerNodes((AiiIndexer*)self);
    }

    internal static unsafe void ReleaseListHandle(ListHandle* self)
    {
        ReleaseIndexerNodes((AiiIndexer*)self);
    }

    internal static unsafe MapNode* AllocateMapNodes(MapNodeAllocator* self, ulong _Count)
    {
        return (MapNode*)AllocateElements(_Count, 40ul);
    }

    /// <summary>
    /// Another independent root-two pair; the reciprocal initialiser below must follow this one.
    /// </summary>
    internal static void InitRootTwoTable()
    {
        TableRootTwo = Math.Sqrt(2d);
    }

    internal static void InitRootTwoReciprocalTable()
    {
        TableInverseRootTwo = 1d / TableRootTwo;
    }

    /// <summary>
    /// Self again serves as both list and allocator for FreeKeyValueNodeList.
    /// </summary>
    internal static unsafe void ReleaseMapStorage(MapStorage* self)
    {
        FreeKeyValueNodeList((NativeLong16Block070*)self, (KeyValueNodeAllocator*)self);
    }

    /// <summary>
    /// Compares only the stored node pointers.
    /// </summary>
    internal static unsafe bool NotEqualHandles(NodeHandleIterator* self, NodeHandleIterator* _Right)
    {
        return *(void**)self != *(void**)_Right;
    }

    internal static unsafe void DestroyShapeValues(ShapeValueList* self, ShapeValue** _First, ShapeValue** _Last)
    {
    }

    internal static unsafe NativeBlock48Slot08* AllocateKeyValueNodes(KeyValueNodeAllocator* self, ulong _Count)
    {
        return (NativeBlock48Slot08*)AllocateElements(_Count, 48ul);
    }

    internal static unsafe void ReleaseSetNodes(SetNodes* self)
    {
        TidySetStorage((AjaxArgs*)self);
    }

    internal static unsafe void ReleaseSetHandle(SetHandle* self)
    {
        TidySetStorage((AjaxArgs*)self);
    }

    /// <summary>
    /// Root-two pair for the set code; order matters as with the other pairs.
    /// </summary>
    internal static void InitRootTwoSetConstant()
    {
        SetRootTwo = Math.Sqrt(2d);
    }

    internal static void InitRootTwoSetReciprocal()
    {
        SetInverseRootTwo = 1d / SetRootTwo;
    }

    /// <summary>
    /// Each element is one entry pointer, 8 bytes.
    /// </summary>
    internal static unsafe ConnectToRefLinkTableEntry** AllocateRefLinkEntries(RefLinkEntryAllocator* self, ulong _Count)
    {
        return (ConnectToRefLinkTableEntry**)AllocateElements(_Count, 8ul);
    }

    internal static unsafe void DestroyDestinations(NativeBlock09* self, Feature2RefLinkDestination** _First, Feature2RefLinkDestination** _Last)
    {
    }

    internal static unsafe Feature2RefLinkDestination** AllocateDestinations(DestinationAllocator* self, ulong _Count)
    {
        return (Feature2RefLinkDestination**)AllocateElements(_Count, 8ul);
    }

    /// <summary>
    /// Destination map and the two connect tables free through node lists, passing self as both
    /// list and allocator.
    /// </summary>
    internal static unsafe void ReleaseDestinationMap(DestinationMap* self)
    {
        FreeDestinationNodeList((NativeLong16Block090*)self, (DestNodeAllocator*)self);
    }

    internal static unsafe void ReleaseDestinationTable(DestinationTable* self)
    {
        FreeConnectNodeList((NativeLong16Block106*)self, (ConnectNodeAllocator*)self);
    }

    internal static unsafe void ReleaseConnectTable(ConnectTable* self)
    {
        FreeConnectNodeList((NativeLong16Block106*)self, (ConnectNodeAllocator*)self);
    }

    /// <summary>
    /// Stores the node pointer; the list argument is not kept.
    /// </summary>
    internal static unsafe NativeLong8Block037* InitDestinationNode(NativeLong8Block037* self, DestNode* _Pnode, NativeLong16Block090* _Plist)
    {
        *(DestNode**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// Replaces the first field with a freshly created head node from the table's own allocator.
    /// </summary>
    internal static unsafe void ResetConnectTable(ConnectTable* self)
    {
        *(void**)self = CreateConnectHeadNode((ConnectNodeAllocator*)self);
    }

    internal static unsafe TopoNode* AllocateConnectNodes(ConnectNodeAllocator* self, ulong _Count)
    {
        return (TopoNode*)AllocateElements(_Count, 96ul);
    }

    /// <summary>
    /// 56 bytes per destination node: 80 nodes need 4480 bytes and use AllocateLargeBlock.
    /// </summary>
    internal static unsafe DestNode* AllocateDestNodes(DestNodeAllocator* self, ulong _Count)
    {
        return (DestNode*)AllocateElements(_Count, 56ul);
    }

    internal static unsafe void ReleaseCacheEntries(NativeLong16Block008* self)
    {
        TidyCacheEntries((AjxExtent*)self);
    }

    internal static unsafe void ReleaseCacheMap(CacheMap* self)
    {
        TidyCacheMap((AjzSwitch*)self);
    }

    internal static unsafe void ReleaseCacheSet(CacheSet* self)
    {
        FreeCacheSetNodes((NativeLong16Block071*)self, (AkmNodeAllocator*)self);
    }

    /// <summary>
    /// The first field holds a GCHandle as an IntPtr; the target is cast to IProgressItem. A zero
    /// handle makes GCHandle.FromIntPtr throw, and a null target yields null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IProgressItem GetProgressItem(ProgressItemHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        return (IProgressItem)handle.Target;
    }

    /// <summary>
    /// Same lookup as GetProgressItem, returning the same managed object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IProgressItem ResolveProgressItem(ProgressItemHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        return (IProgressItem)handle.Target;
    }

    /// <summary>
    /// Replaces the logger target behind an already allocated handle; AllocLogHandle must have run
    /// first.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe LogHandle* SetLogTarget(LogHandle* self, ILog target)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the field, so a later lookup throws instead of reaching a
    /// recycled handle. Calling it twice fails on the zeroed field.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeLogHandle(LogHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        handle.Free();
        *(IntPtr*)self = IntPtr.Zero;
    }

    /// <summary>
    /// Creates a normal GCHandle with a null target and stores it; the target is filled in later by
    /// SetLogTarget.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe LogHandle* AllocLogHandle(LogHandle* self)
    {
        *(IntPtr*)self = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return self;
    }

    /// <summary>
    /// User-log counterpart of SetLogTarget; needs a handle from AllocUserLogHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe UserLogHandle* SetUserLogTarget(UserLogHandle* self, IUserLog target)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Starts the user-log handle with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe UserLogHandle* AllocUserLogHandle(UserLogHandle* self)
    {
        *(IntPtr*)self = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return self;
    }

    internal static unsafe void AssignValue(NativeBlock31* self, int* _Val)
    {
        AssignValueCore(self, _Val);
    }

    /// <summary>
    /// Copies the first pointer field into the iterator result.
    /// </summary>
    internal static unsafe BwIterator* CopyBwIterator(NativeBlock31* self, BwIterator* result)
    {
        *(void**)result = *(void**)self;
        return result;
    }

    internal static unsafe NativeBlock48Slot09* AllocateAkmNodes(AkmNodeAllocator* self, ulong _Count)
    {
        return (NativeBlock48Slot09*)AllocateElements(_Count, 48ul);
    }

    internal static unsafe void ReleaseAkqNodes(AkqNodes* self)
    {
        TidyRouterStorage((AcrossRouter*)self);
    }

    internal static unsafe void ReleaseAksNodes(AksNodes* self)
    {
        TidyRouterStorage((AcrossRouter*)self);
    }

    internal static unsafe void ReleaseAkyHandle(AkyHandle* self)
    {
        TidyAkyStorage(self);
    }

    internal static unsafe void ReleaseAkzHandle(AkzHandle* self)
    {
        FreeAkzStorage(self);
    }

    /// <summary>
    /// Erases the nodes reachable from the head before freeing the 32-byte head itself.
    /// </summary>
    internal static unsafe void FreeAkzStorage(AkzHandle* self)
    {
        EraseAlgNodes((AlgNodeAllocator*)self, *(void**)self);
        delete(*(void**)self, 32ul);
    }

    /// <summary>
    /// Writes 0f into the first four bytes and returns self for chaining.
    /// </summary>
    internal static unsafe NativeInt4Block108* ZeroFloat(NativeInt4Block108* self)
    {
        *(float*)self = 0f;
        return self;
    }

    internal static unsafe AleNode* InitAleNode(AleNode* self, AlcNode* _Pnode, AldList* _Plist)
    {
        *(AlcNode**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// 8-byte pointer elements.
    /// </summary>
    internal static unsafe AktPointer* AllocateAltPointers(AltPointerAllocator* self, ulong _Count)
    {
        return (AktPointer*)AllocateElements(_Count, 8ul);
    }

    /// <summary>
    /// 32 bytes per node, matching the 32-byte head freed in FreeAkzStorage.
    /// </summary>
    internal static unsafe AlcNode* AllocateAlgNodes(AlgNodeAllocator* self, ulong _Count)
    {
        return (AlcNode*)AllocateElements(_Count, 32ul);
    }

    internal static unsafe void ReleaseAljHandle(NativeLong16Block118* self)
    {
    }

    internal static unsafe void ReleaseAlkStorage(AlkStorage* self)
    {
        TidyAllocationList((AllocationList*)self);
    }

    /// <summary>
    /// Clears the guarded container only when the stored pointer is non-zero, so a zero pointer
    /// makes this a no-op.
    /// </summary>
    internal static unsafe void ClearGuardRelease(AkvContainer._Clear_guard* self)
    {
        ulong target = (ulong)(*(long*)self);
        if (target != 0ul)
        {
            ClearAkvStorage(target);
        }
    }

    internal static unsafe void ReleaseAlpStorage(AlpStorage* self)
    {
        FreeAlvNodes((NativeLong16Block105*)self, (AlvNodeAllocator*)self);
    }

    /// <summary>
    /// Maps the source part type to the geodata type; only Segment and Point consult topologyLevel.
    /// Example: Segment at level 0 gives Segment, at level 2 gives DetailedSegment. Simple and
    /// Detailed variants map to fixed results whatever the level.
    /// </summary>
    internal static Geodata.RefLinkPartType ConvertRefLinkPartType(RefLinkPartTypeEnum type, int topologyLevel)
    {
        switch (type)
        {
            case RefLinkPartTypeEnum.Segment:
                return topologyLevel != 0 ? Geodata.RefLinkPartType.DetailedSegment : Geodata.RefLinkPartType.Segment;
            case RefLinkPartTypeEnum.DetailedPoint:
                return Geodata.RefLinkPartType.DetailedPoint;
            case RefLinkPartTypeEnum.SimplePoint:
                return Geodata.RefLinkPartType.Point;
            case RefLinkPartTypeEnum.SimpleSegment:
                return Geodata.RefLinkPartType.Segment;
            case RefLinkPartTypeEnum.DetailedSegment:
                return Geodata.RefLinkPartType.DetailedSegment;
            case RefLinkPartTypeEnum.Point:
            default:
                // Point and any value not listed fall here, giving Point at level 0 and
                // DetailedPoint otherwise.
                return topologyLevel != 0 ? Geodata.RefLinkPartType.DetailedPoint : Geodata.RefLinkPartType.Point;
        }
    }

    /// <summary>
    /// Writes the entry FindAlsEntry returns into result.
    /// </summary>
    internal static unsafe AlqIterator* InsertAlqIterator(AlsTree* self, AlqIterator* result, MaxSizeBx* _Keyval)
    {
        *(void**)result = FindAlsEntry(self, _Keyval);
        return result;
    }

    /// <summary>
    /// 72 bytes per node; 57 nodes need 4104 bytes and use the large-block path.
    /// </summary>
    internal static unsafe AlvNode* AllocateAlvNodes(AlvNodeAllocator* self, ulong _Count)
    {
        return (AlvNode*)AllocateElements(_Count, 72ul);
    }

    internal static unsafe void ReleaseAlzStorage(NativeLong16Block007* self)
    {
        TidyLayer((AlyLayer*)self);
    }

    /// <summary>
    /// A default range_tag value is passed only so that InitIteratorRange is called with its tag
    /// argument; self is returned after initialising from range.
    /// </summary>
    internal static unsafe boost.IteratorRange* CreateIteratorRange(boost.IteratorRange* self, MaxSizeBx* range)
    {
        boost.iterator_range_detail.range_tag tag = default(boost.iterator_range_detail.range_tag);
        InitIteratorRange(self, range, tag);
        return self;
    }

    internal static unsafe void ReleaseAiaStorage(AiaStorage* self)
    {
        FreeAmhNodes((NativeLong16Block069*)self, (AmhNodeAllocator*)self);
    }

    internal static unsafe void ReleaseAinStorage(NativeBlock09* self)
    {
        TidyAinStorage(self);
    }

    /// <summary>
    /// 48-byte nodes, the same size as the slot and key-value nodes.
    /// </summary>
    internal static unsafe NativeBlock48Slot07* AllocateAmhNodes(AmhNodeAllocator* self, ulong _Count)
    {
        return (NativeBlock48Slot07*)AllocateElements(_Count, 48ul);
    }

    internal static unsafe void ReleaseAmlStorage(AmlStorage* self)
    {
        TidyMagazineStorage((AmmoMagazine*)self);
    }

    internal static unsafe void ReleaseAmnStorage(AmnStorage* self)
    {
        TidyMagazineStorage((AmmoMagazine*)self);
    }

    internal static unsafe void ReleaseAmrStorage(AmrStorage* self)
    {
        FreeAmvNodes((NativeLong16Block104*)self, (AmvNodeAllocator*)self);
    }

    internal static unsafe void ReleaseAguStorage(NativeBlock10* self)
    {
        TidySrcNameValues(self);
    }

    /// <summary>
    /// Stores the node pointer; the list is not kept.
    /// </summary>
    internal static unsafe NativeLong8Block048* InitAmpNode(NativeLong8Block048* self, AmvNode* _Pnode, NativeLong16Block104* _Plist)
    {
        *(AmvNode**)self = _Pnode;
        return self;
    }

    internal static unsafe void DestroySrcNameValues(NativeBlock10* self, SrcNameValue** _First, SrcNameValue** _Last)
    {
    }

    /// <summary>
    /// 8 bytes per source name pointer.
    /// </summary>
    internal static unsafe SrcNameValue** AllocateSrcNameValues(SrcNameValueAllocator* self, ulong _Count)
    {
        return (SrcNameValue**)AllocateElements(_Count, 8ul);
    }

    /// <summary>
    /// Same 72-byte node size as AllocateAlvNodes.
    /// </summary>
    internal static unsafe AmvNode* AllocateAmvNodes(AmvNodeAllocator* self, ulong _Count)
    {
        return (AmvNode*)AllocateElements(_Count, 72ul);
    }

    internal static unsafe void ReleaseAneStorage(NativeLong16Block006* self)
    {
        TidyCursorStorage((AncCursor*)self);
    }

    /// <summary>
    /// Root-two pair for entity code; InitRootTwoEntityReciprocal must run after this.
    /// </summary>
    internal static void InitRootTwoEntityConstant()
    {
        EntityRootTwo = Math.Sqrt(2d);
    }

    internal static void InitRootTwoEntityReciprocal()
    {
        EntityInverseRootTwo = 1d / EntityRootTwo;
    }

    /// <summary>
    /// Reads the rule change detector through the GCHandle stored in the first field; throws if the
    /// handle was freed or never allocated.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ConversionRuleChangeDetector GetConversionRuleDetector(RuleChangeDetectorHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        return (ConversionRuleChangeDetector)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe ConversionRuleChangeDetector ResolveRuleChangeDetector(RuleChangeDetectorHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        return (ConversionRuleChangeDetector)handle.Target;
    }

    /// <summary>
    /// Replaces the detector behind an allocated handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe RuleChangeDetectorHandle* SetRuleChangeDetector(RuleChangeDetectorHandle* self, ConversionRuleChangeDetector target)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        handle.Target = target;
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the field so stale use fails on lookup.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeRuleChangeHandle(RuleChangeDetectorHandle* self)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)self);
        handle.Free();
        *(IntPtr*)self = IntPtr.Zero;
    }

    /// <summary>
    /// Allocates a null-target handle for SetRuleChangeDetector to fill.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe RuleChangeDetectorHandle* AllocRuleChangeHandle(RuleChangeDetectorHandle* self)
    {
        *(IntPtr*)self = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return self;
    }

    internal static unsafe void ReleaseAnmStorage(AnmStorage* self)
    {
        TidyAnmStorage(self);
    }

    internal static unsafe void ReleaseAnnStorage(AnnStorage* self)
    {
        TidyAnnStorage(self);
    }

    internal static unsafe AnqNode* InitAnqNode(AnqNode* self, AnoNode* _Pnode, AnpList* _Plist)
    {
        *(AnoNode**)self = _Pnode;
        return self;
    }

    /// <summary>
    /// 8-byte pointer elements.
    /// </summary>
    internal static unsafe AngPointer* AllocateAnrPointers(AnrPointerAllocator* self, ulong _Count)
    {
        return (AngPointer*)AllocateElements(_Count, 8ul);
    }

    /// <summary>
    /// 56 bytes per node.
    /// </summary>
    internal static unsafe AnoNode* AllocateAnoNodes(AnoNodeAllocator* self, ulong _Count)
    {
        return (AnoNode*)AllocateElements(_Count, 56ul);
    }

    internal static unsafe void ReleaseAnuHandle(NativeLong16Block131* self)
    {
    }

    /// <summary>
    /// Clears only when the stored pointer is non-zero.
    /// </summary>
    internal static unsafe void ClearGuardFree(AniContainer._Clear_guard* self)
    {
        ulong target = (ulong)(*(long*)self);
        if (target != 0ul)
        {
            ClearAniStorage(target);
        }
    }

    internal static unsafe void ReleaseAocStorage(AocStorage* self)
    {
        TidyAocStorage(self);
    }

    internal static unsafe void ReleaseAodStorage(AodStorage* self)
    {
        FreeAodStorage(self);
    }

    /// <summary>
    /// Erases nodes from the head before deleting the 32-byte head block.
    /// </summary>
    internal static unsafe void FreeAodStorage(AodStorage* self)
    {
        EraseAoiNodes((AoiNodeAllocator*)self, *(void**)self);
        delete(*(void**)self, 32ul);
    }

    internal static unsafe AogNode* InitAogNode(AogNode* self, AoeNode* _Pnode, AofList* _Plist)
    {
        *(AoeNode**)self = _Pnode;
        return self;
    }

    internal static unsafe AnyPointerEntry* AllocateAohPointers(AohPointerAllocator* self, ulong _Count)
    {
        return (AnyPointerEntry*)AllocateElements(_Count, 8ul);
    }

    /// <summary>
    /// 32 bytes per node, matching the head size freed in FreeAodStorage.
    /// </summary>
    internal static unsafe AoeNode* AllocateAoiNodes(AoiNodeAllocator* self, ulong _Count)
    {
        return (AoeNode*)AllocateElements(_Count, 32ul);
    }

    internal static unsafe void ReleaseAolHandle(NativeLong16Block127* self)
    {
    }

    /// <summary>
    /// Hands self to TidyAudioOutputNode, reinterpreted as that layout.
    /// </summary>
    internal static unsafe void ReleaseAomStorage(AomStorage* self)
    {
        TidyAudioOutputNode((AudioOutputNode*)self);
    }
}
