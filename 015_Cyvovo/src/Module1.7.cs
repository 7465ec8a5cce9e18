/*
 * Helpers that let managed code work directly on native memory layouts: wide strings that keep
 * text inline or on the heap, vectors reached through a data pointer at the start of a 24-byte
 * block, node-based maps, lists and sets, and objects deleted according to a flag bit. Element
 * access reads that leading data pointer and steps by a fixed stride, such as 120 bytes per
 * Polygon2D. Each Free helper turns an element count back into bytes with its own size, so strides
 * and sizes must match the native layout. Many methods only cast or return their argument so that
 * typed pointers can pass between helpers. The corridor volume overloads either pick cut, fill or
 * net volume, or compare two mesh-triangle results against a shared reference height. Static
 * fields hold the square root of two and its inverse, each pair filled by two init methods that
 * must run in order.
 */
using System;
using System.Runtime.InteropServices;
using NativeLayout;
using NpDesignModel.CRResultSection;
using Quadri.Math;
using Cyvovo.Core.Math.TIN.HalfEdge;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

internal partial class Module1 {
    /// <summary>
    /// Moves the pointer in place by whole Polygon2D elements of 120 bytes, so offset 2 adds 240
    /// bytes and a negative offset moves back; the caller must keep the result inside the same
    /// array.
    /// </summary>
    internal static unsafe void AdvancePolygonPointer(Polygon2D** position, long offset) {
        *position = (Polygon2D*)((byte*)*position + offset * 120L);
    }

    /// <summary>
    /// Converts a character count to bytes at 2 bytes per char before calling memmove, so 5 chars
    /// move 10 bytes; memmove allows overlapping ranges, so text can be shifted within one buffer.
    /// </summary>
    internal static unsafe char* wmemmove(char* destination, char* source, ulong count) {
        return (char*)memmove(destination, source, count * 2ul);
    }

    /// <summary>
    /// Marshal.PtrToStringUni reads UTF-16 characters up to the first null terminator, so the
    /// native text must be terminated; the result is a managed string separate from the native
    /// buffer.
    /// </summary>
    internal static unsafe string ReadUnicodeString(char* text) {
        return Marshal.PtrToStringUni(ToIntPtr(text));
    }

    internal static unsafe string ReadWideString(char* text) {
        return ReadUnicodeString(text);
    }

    /// <summary>
    /// Resolves where the characters live, inline or on the heap (see GetStringBuffer), before
    /// copying them out as a managed string.
    /// </summary>
    internal static unsafe string ReadStringFromHandle(StringBaseB* text) {
        return ReadWideString(GetStringData(text));
    }

    /// <summary>
    /// The vector's first 8 bytes hold a pointer to its element data; adding position to a
    /// CalculationReasonEnums pointer steps by the element size, 4 bytes as in DeallocateReasons,
    /// so position 3 lands 12 bytes in. No bounds check is made.
    /// </summary>
    internal static unsafe CalculationReasonEnums* GetReasonAt(ReasonVector* reasons, ulong position) {
        NativeBlock24Bytes132* data = (NativeBlock24Bytes132*)reasons;
        return *(CalculationReasonEnums**)data + position;
    }

    internal static unsafe void ReleaseReasons(ReasonVector* reasons) {
        TidyReasons(reasons);
    }

    internal static unsafe char* GetStringData(StringBaseB* text) {
        return GetStringData((StringHeader*)text);
    }

    /// <summary>
    /// The length handed on comes from wcslen, so it counts the characters before the null
    /// terminator: "abc" gives 3.
    /// </summary>
    internal static unsafe StringBaseB* AssignStringFromPointer(StringBaseB* target, char* source) {
        return AssignStringFromPointer(target, source, GetIdentityLength(GetWideLength(source)));
    }

    /// <summary>
    /// Copies the 32-byte string state into the target and only then resets the source; resetting
    /// first would lose the content, and for a large string both headers would otherwise hold the
    /// same heap pointer.
    /// </summary>
    internal static unsafe void MoveAssignString(StringBaseB* target, StringBaseB* source, AllocatorTag tag) {
        CopyStringState(target, source);
        ResetString(source);
    }

    /// <summary>
    /// Small strings keep their characters inline at the start of the header, so the header address
    /// is the buffer; large strings store a heap pointer in those first 8 bytes, which is read and
    /// returned instead.
    /// </summary>
    internal static unsafe char* GetStringBuffer(StringHeader* header) {
        char* buffer = (char*)header;
        if (IsLargeString(header)) {
            buffer = PassThroughChar(*(char**)header);
        }
        return buffer;
    }

    internal static unsafe ReasonAllocator* GetReasonAllocator(ReasonVector* reasons) {
        return CastToReasonAllocator((ReasonAllocatorBase*)reasons);
    }

    /// <summary>
    /// Destruction is a no-op for these enum values, so only the allocator is looked up; memory is
    /// released separately through DeallocateReasons.
    /// </summary>
    internal static unsafe void DestroyReasonRange(ReasonVector* reasons, CalculationReasonEnums* first, CalculationReasonEnums* last) {
        NoOpDestroyReasons(first, last, GetReasonAllocator(reasons));
    }

    /// <summary>
    /// Each CalculationReasonEnums takes 4 bytes, so 10 reasons free 40 bytes; count must equal the
    /// count used when allocating.
    /// </summary>
    internal static unsafe void DeallocateReasons(ReasonAllocator* allocator, CalculationReasonEnums* pointer, ulong count) {
        DeallocateBytes(pointer, count * 4ul);
    }

    /// <summary>
    /// The 32-byte header is copied bytewise, so for a large string the heap pointer is copied
    /// rather than the characters it points to.
    /// </summary>
    internal static unsafe void CopyStringState(StringBaseB* target, StringBaseB* source) {
        byte* destination = (byte*)ReturnSameHy((StringHeader*)target);
        byte* origin = (byte*)ReturnSameHyRef((StringHeader*)source);
        memcpy(destination, origin, 32ul);
    }

    internal static unsafe char* CopyChars(char* destination, char* source, ulong count) {
        return wmemmove(destination, source, count);
    }

    internal static unsafe ulong GetWideLength(char* text) {
        return wcslen(text);
    }

    internal static unsafe ReasonAllocator* CastToReasonAllocator(ReasonAllocatorBase* allocator) {
        return (ReasonAllocator*)allocator;
    }

    internal static unsafe IntPtr ToIntPtr(char* pointer) {
        return (IntPtr)pointer;
    }

    internal static unsafe StringAllocator* ReturnSameJv(StringAllocator* value) {
        return value;
    }

    /// <summary>
    /// Puts the string into its zeroed empty state through InitStringHeader; the allocator step has
    /// no effect.
    /// </summary>
    internal static unsafe StringBaseA* ConstructZeroed(StringBaseA* text, _Zero_then_variadic_args_t tag) {
        ReturnSameJvRef((StringAllocator*)text);
        InitStringHeader((StringHeader*)text);
        return text;
    }

    internal static unsafe void NoOpDestroyReasons(CalculationReasonEnums* first, CalculationReasonEnums* last, ReasonAllocator* allocator) {
    }

    internal static unsafe StringHeader* ReturnSameHy(StringHeader* value) {
        return value;
    }

    internal static unsafe StringHeader* ReturnSameHyRef(StringHeader* value) {
        return value;
    }

    internal static unsafe StringAllocator* ReturnSameJvRef(StringAllocator* value) {
        return value;
    }

    /// <summary>
    /// Must run before InitInverseSqrtTwo5, which divides by sqrtTwo4; if the order is reversed the
    /// field is still 0 and the inverse becomes positive infinity.
    /// </summary>
    internal static void InitSqrtTwo4() {
        sqrtTwo4 = System.Math.Sqrt(2d);
    }

    /// <summary>
    /// Gives about 0.7071 once sqrtTwo4 holds about 1.4142.
    /// </summary>
    internal static void InitInverseSqrtTwo5() {
        inverseSqrtTwo4 = 1d / sqrtTwo4;
    }

    internal static unsafe void ClearContainer(PairContainer* container) {
        ClearPairs((PairList*)container);
    }

    internal static unsafe void ClearSegments(NodeMapContainer* container) {
        ClearMap((NodeMap*)container);
    }

    /// <summary>
    /// Net is cut minus fill, so cut 120 and fill 45 give 75, and a fill larger than the cut gives
    /// a negative net; any type other than Cut, Net or Fill yields 0.
    /// </summary>
    internal static unsafe double CalculateCorridorVolume(CorridorVolumeImpl* corridor, CorridorVolume.VolumeType type) {
        switch (type) {
            case CorridorVolume.VolumeType.Cut:
                return CalculateCutVolume(corridor);
            case CorridorVolume.VolumeType.Net:
                return CalculateCutVolume(corridor) - CalculateFillVolume(corridor);
            case CorridorVolume.VolumeType.Fill:
                return CalculateFillVolume(corridor);
            default:
                return 0d;
        }
    }

    /// <summary>
    /// Same choice as the overload without a boundary, with the boundary polygon passed on to both
    /// the cut and the fill calculation.
    /// </summary>
    internal static unsafe double CalculateCorridorVolume(CorridorVolumeImpl* corridor, CorridorVolume.VolumeType type, Polygon2D* boundary) {
        switch (type) {
            case CorridorVolume.VolumeType.Cut:
                return CalculateCutVolume(corridor, boundary);
            case CorridorVolume.VolumeType.Net:
                return CalculateCutVolume(corridor, boundary) - CalculateFillVolume(corridor, boundary);
            case CorridorVolume.VolumeType.Fill:
                return CalculateFillVolume(corridor, boundary);
            default:
                return 0d;
        }
    }

    /// <summary>
    /// Measures the top and bottom surfaces separately with the same boundary and reference height,
    /// then returns the absolute difference, so 12.3 and 4.1 give 8.2 whichever surface is larger.
    /// </summary>
    internal static unsafe double CalculateCorridorVolume(CorridorVolumeImpl* corridor, MeshTriangle* topSurface, MeshTriangle* bottomSurface, Polygon2D* segmentBoundary, double refPlaneZ) {
        double topVolume = CalculateCorridorVolume(corridor, topSurface, segmentBoundary, refPlaneZ);
        double bottomVolume = CalculateCorridorVolume(corridor, bottomSurface, segmentBoundary, refPlaneZ);
        // Both surfaces are checked before subtracting, so when one is within 0.005 of zero (top
        // 0.003, bottom 4.1) the result is 0 rather than 4.1; a NaN on either side also gives 0.
        if (CompareNumbers(topVolume, Numbers.CompareOperator.Equal, 0d, 0.005) || CompareNumbers(bottomVolume, Numbers.CompareOperator.Equal, 0d, 0.005)) {
            return 0d;
        }
        if (IsNaNValue(topVolume) || IsNaNValue(bottomVolume)) {
            return 0d;
        }
        return System.Math.Abs(topVolume - bottomVolume);
    }

    /// <summary>
    /// Same rule as the boundary overload, applied to single-triangle heights above refPlaneZ from
    /// GetMeshTriangleHeight: near-zero or NaN on either side gives 0, otherwise the absolute
    /// difference.
    /// </summary>
    internal static unsafe double CalculateCorridorVolume(CorridorVolumeImpl* corridor, MeshTriangle* topSurface, MeshTriangle* bottomSurface, double refPlaneZ) {
        double topHeight = GetMeshTriangleHeight(topSurface, refPlaneZ);
        double bottomHeight = GetMeshTriangleHeight(bottomSurface, refPlaneZ);
        if (CompareNumbers(topHeight, Numbers.CompareOperator.Equal, 0d, 0.005) || CompareNumbers(bottomHeight, Numbers.CompareOperator.Equal, 0d, 0.005)) {
            return 0d;
        }
        if (IsNaNValue(topHeight) || IsNaNValue(bottomHeight)) {
            return 0d;
        }
        return System.Math.Abs(topHeight - bottomHeight);
    }

    /// <summary>
    /// Called by the five-argument overload once per surface; the value is whatever
    /// GetMeshTriangleDistance gives for the triangle, boundary and reference height.
    /// </summary>
    internal static unsafe double CalculateCorridorVolume(CorridorVolumeImpl* corridor, MeshTriangle* meshTriangle, Polygon2D* segmentBoundary, double refPlaneZ) {
        return GetMeshTriangleDistance(meshTriangle, segmentBoundary, refPlaneZ);
    }

    /// <summary>
    /// Same leading-pointer access as GetReasonAt, but the elements are BaseVolumePart pointers, so
    /// each position steps 8 bytes.
    /// </summary>
    internal static unsafe BaseVolumePart** GetVolumePartAt(VolumePartVector* parts, ulong position) {
        NativeBlock24Bytes116* data = (NativeBlock24Bytes116*)parts;
        return *(BaseVolumePart***)data + position;
    }

    internal static unsafe void ReleaseVolumeParts(VolumePartVector* parts) {
        TidyVolumeParts(parts);
    }

    /// <summary>
    /// Appends the item through EmplaceItem; the reference helper only forwards the pointer.
    /// </summary>
    internal static unsafe void AddItem(ItemVector* items, VectorItem* item) {
        EmplaceItem(items, ReturnSameItemRef(item));
    }

    internal static unsafe void ResetBuffer(ItemVector* items) {
        TidyBuffer(items);
    }

    /// <summary>
    /// Hands the head record and the map's allocator to DestroyNodes; the map object itself is not
    /// freed here.
    /// </summary>
    internal static unsafe void ClearMap(NodeMap* map) {
        Record16Slot95* head = GetHeadNode(map);
        DestroyNodes(head, GetTailNode(map));
    }

    internal static unsafe void ClearPairs(PairList* pairs) {
        Record16Slot130* head = GetPairHead(pairs);
        DestroyPairs(head, GetPairAllocator(pairs));
    }

    /// <summary>
    /// The data pointer is read as raw bytes and stepped by 120 per Polygon2D, so position 3 is 360
    /// bytes past the start; there is no bounds check.
    /// </summary>
    internal static unsafe Polygon2D* GetPolygonAt(PolygonVector* polygons, ulong position) {
        NativeBlock24Bytes110* data = (NativeBlock24Bytes110*)polygons;
        return (Polygon2D*)(*(byte**)data + position * 120ul);
    }

    internal static unsafe ItemAllocator* GetAllocatorOf(ItemVector* items) {
        return CastToBuffer((ItemVectorBase*)items);
    }

    internal static unsafe void NoOpItemRange(ItemVector* items, VectorItem* first, VectorItem* last) {
    }

    internal static unsafe Record16Slot95* GetHeadNode(NodeMap* map) {
        return ReturnSameNode((Record16Slot95*)map);
    }

    internal static unsafe NodeAllocator* GetTailNode(NodeMap* map) {
        return CastToNodeBase((NodeMapBase*)map);
    }

    internal static unsafe Record16Slot130* GetPairHead(PairList* pairs) {
        return ReturnSamePairNode((Record16Slot130*)pairs);
    }

    internal static unsafe PairAllocator* GetPairAllocator(PairList* pairs) {
        return CastToPairBase((PairListBase*)pairs);
    }

    /// <summary>
    /// Hands both 24-byte node blocks to MoveDoubleNodes; the tag only selects this overload.
    /// </summary>
    internal static unsafe void AssignMap(DoubleNode* target, DoubleNode* source, AllocatorTag tag) {
        MoveDoubleNodes((NativeBlock24Bytes131*)target, (NativeBlock24Bytes131*)source);
    }

    internal static unsafe VolumePartAllocator* GetVolumeAllocator2(VolumePartVector* parts) {
        return CastToVolumeAllocator((VolumePartVectorBase*)parts);
    }

    /// <summary>
    /// Destroying raw pointers does nothing, so the BaseVolumePart objects they point to are not
    /// destroyed by this call.
    /// </summary>
    internal static unsafe void DestroyVolumeParts(VolumePartVector* parts, BaseVolumePart** first, BaseVolumePart** last) {
        NoOpDestroyVolumeParts(first, last, GetVolumeAllocator2(parts));
    }

    /// <summary>
    /// Each element is an 8-byte pointer, so 4 parts free 32 bytes.
    /// </summary>
    internal static unsafe void FreeVolumeParts(VolumePartAllocator* allocator, BaseVolumePart** pointer, ulong count) {
        DeallocateBytes(pointer, count * 8ul);
    }

    internal static unsafe ItemAllocator* CastToBuffer(ItemVectorBase* buffer) {
        return (ItemAllocator*)buffer;
    }

    internal static unsafe void DestroyItemRange(ItemVector* items, VectorItem* first, VectorItem* last) {
        NoOpDestroyItems(first, last, GetAllocatorOf(items));
    }

    /// <summary>
    /// Items are 16 bytes each, so 5 items free 80 bytes.
    /// </summary>
    internal static unsafe void FreeItems(ItemAllocator* allocator, VectorItem* pointer, ulong count) {
        DeallocateBytes(pointer, count * 16ul);
    }

    internal static unsafe NodeAllocator* CastToNodeBase(NodeMapBase* map) {
        return (NodeAllocator*)map;
    }

    internal static unsafe PairAllocator* CastToPairBase(PairListBase* pairs) {
        return (PairAllocator*)pairs;
    }

    internal static unsafe VolumePartAllocator* CastToVolumeAllocator(VolumePartVectorBase* parts) {
        return (VolumePartAllocator*)parts;
    }

    /// <summary>
    /// The MarshalAs attribute makes the result cross the native boundary as a one-byte boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNaNValue(double value) {
        return double.IsNaN(value);
    }

    /// <summary>
    /// Builds the pair from a triangle pointer and an index pointer; the pass-through helpers only
    /// forward the arguments.
    /// </summary>
    internal static unsafe MeshTrianglePair* ConstructMeshRange(MeshTrianglePair* pair, MeshTriangle** triangle, int* index) {
        InitMeshRange(pair, ReturnSameMeshRef(triangle), PassThroughIntPtr(index));
        return pair;
    }

    internal static unsafe Polygon2D* GetPolygonFromIterator(NativeBlock8Bytes71* iterator) {
        return GetPolygonFromHead(iterator);
    }

    /// <summary>
    /// The allocator step has no effect; the vector's 24-byte data block is set to its empty state.
    /// </summary>
    internal static unsafe VolumePartVectorBase* ConstructVolumeContainer(VolumePartVectorBase* parts, _Zero_then_variadic_args_t tag) {
        ReturnSameVolumeAllocator((VolumePartAllocator*)parts);
        InitVolumePartData((NativeBlock24Bytes116*)parts);
        return parts;
    }

    internal static unsafe VectorItem* ReturnSameItemRef(VectorItem* item) {
        return item;
    }

    internal static unsafe VectorItem* ReturnSameItem(VectorItem* item) {
        return item;
    }

    internal static unsafe VectorItem* ReturnSameItemPtr(VectorItem* item) {
        return item;
    }

    /// <summary>
    /// Same construction pattern as ConstructVolumeContainer, applied to the item vector data.
    /// </summary>
    internal static unsafe ItemVectorBase* ConstructBuffer(ItemVectorBase* buffer, _Zero_then_variadic_args_t tag) {
        ReturnSameBuffer((ItemAllocator*)buffer);
        InitItemVectorData((ItemVectorData*)buffer);
        return buffer;
    }

    internal static unsafe DoubleAllocator* ReturnSameGi(DoubleAllocator* allocator) {
        return allocator;
    }

    internal static unsafe Record16Slot95* ReturnSameNode(Record16Slot95* node) {
        return node;
    }

    /// <summary>
    /// Forwards the argument without using it, builds the holder's map base in its empty state and
    /// returns the same holder.
    /// </summary>
    internal static unsafe NodeMapHolder* EmplaceNode(NodeMapHolder* holder, _One_then_variadic_args_t tag, NodeMapArg* argument, _Zero_then_variadic_args_t* rest) {
        ReturnSameEmplaceArg(argument);
        ConstructNodeZero((NodeMapBase*)holder, *PassThroughZeroArg(rest));
        return holder;
    }

    internal static unsafe Record16Slot130* ReturnSamePairNode(Record16Slot130* node) {
        return node;
    }

    internal static unsafe PairListHolder* EmplacePair(PairListHolder* holder, _One_then_variadic_args_t tag, PairListArg* argument, _Zero_then_variadic_args_t* rest) {
        ReturnSameEmplacePairArg(argument);
        ConstructPairZero((PairListBase*)holder, *PassThroughZeroArg(rest));
        return holder;
    }

    internal static unsafe void NoOpDestroyVolumeParts(BaseVolumePart** first, BaseVolumePart** last, VolumePartAllocator* allocator) {
    }

    internal static unsafe void NoOpDestroyItems(VectorItem* first, VectorItem* last, ItemAllocator* allocator) {
    }

    /// <summary>
    /// The iterator's first 8 bytes hold the Polygon2D pointer it currently refers to.
    /// </summary>
    internal static unsafe Polygon2D* GetPolygonFromHead(NativeBlock8Bytes71* iterator) {
        return PassThroughPolygonSecond(*(Polygon2D**)iterator);
    }

    internal static unsafe VolumePartAllocator* ReturnSameVolumeAllocator(VolumePartAllocator* allocator) {
        return allocator;
    }

    /// <summary>
    /// Grows by half again but never below the requested size: capacity 10 with newSize 11 gives
    /// 15, and capacity 10 with newSize 20 gives 20. The first check stops capacity plus half from
    /// passing GetMaxSize and falls back to exactly newSize; writing it as a subtraction keeps the
    /// addition from overflowing.
    /// </summary>
    internal static unsafe ulong CalculateGrowth(ItemVector* items, ulong newSize) {
        ulong capacity = GetCapacity(items);
        if (capacity > GetMaxSize(items) - capacity / 2ul) {
            return newSize;
        }
        ulong grown = capacity + capacity / 2ul;
        return grown < newSize ? newSize : grown;
    }

    /// <summary>
    /// Moves the range from first to last into uninitialized storage at destination, using the
    /// vector's allocator, and returns what UninitializedMoveItems returns.
    /// </summary>
    internal static unsafe VectorItem* CopyItemRange(ItemVector* items, VectorItem* first, VectorItem* last, VectorItem* destination) {
        return UninitializedMoveItems(first, last, destination, GetAllocatorOf(items));
    }

    /// <summary>
    /// The byte count comes from CalculatePointerMaxCount, which receives the element count.
    /// </summary>
    internal static unsafe VectorItem* AllocateItems(ItemAllocator* allocator, ulong count) {
        return (VectorItem*)AllocateBytes2(CalculatePointerMaxCount(count));
    }

    internal static unsafe ItemAllocator* ReturnSameBuffer(ItemAllocator* allocator) {
        return allocator;
    }

    /// <summary>
    /// Node sizes come from MaxElements56 and pair-record sizes from MaxElements32; FreeNodes and
    /// FreeRecords undo these at 56 and 32 bytes per element.
    /// </summary>
    internal static unsafe NativeRecord56Id86* AllocateNodes(NodeAllocator* allocator, ulong count) {
        return (NativeRecord56Id86*)AllocateBytes2(MaxElements56(count));
    }

    internal static unsafe NativeRecord32Id121* AllocatePairs(PairAllocator* allocator, ulong count) {
        return (NativeRecord32Id121*)AllocateBytes2(MaxElements32(count));
    }

    /// <summary>
    /// Fills the given iterator with the element at offset, 120 bytes apart (offset 2 is 240 bytes
    /// in), plus the container base taken from the vector's data block, and returns the same
    /// iterator.
    /// </summary>
    internal static unsafe NativeBlock8Bytes71* CopyPolygonRange(PolygonVector* polygons, NativeBlock8Bytes71* iterator, ulong offset) {
        NativeBlock24Bytes110* data = (NativeBlock24Bytes110*)polygons;
        InitPolygonIter(iterator, (Polygon2D*)(*(byte**)data + offset * 120ul), (_Container_base0*)PassThroughLj(data));
        return iterator;
    }

    internal static unsafe ItemAllocator* GetBufferOfItems(ItemVector* items) {
        return CastToItemBuffer((ItemVectorBase*)items);
    }

    /// <summary>
    /// Same move as CopyItemRange but drops the result; the tag only selects this overload.
    /// </summary>
    internal static unsafe void CopyItemRangeTo(ItemVector* items, VectorItem* first, VectorItem* last, VectorItem* destination, AllocatorTag tag) {
        UninitializedMoveItems(first, last, destination, GetAllocatorOf(items));
    }

    /// <summary>
    /// Returns one fixed limit whatever allocator is passed.
    /// </summary>
    internal static unsafe ulong GetMaxItemCount(ItemAllocator* allocator) {
        return 1152921504606846975ul;
    }

    internal static unsafe ItemAllocator* CastToItemBuffer(ItemVectorBase* buffer) {
        return (ItemAllocator*)buffer;
    }

    /// <summary>
    /// Puts the map into its empty state by initializing the node slot at its start.
    /// </summary>
    internal static unsafe NodeMapBase* ConstructNodeZero(NodeMapBase* map, _Zero_then_variadic_args_t tag) {
        ReturnSameNodeAllocator((NodeAllocator*)map);
        InitNodeSlot((Record16Slot95*)map);
        return map;
    }

    /// <summary>
    /// Pair-list counterpart of ConstructNodeZero, initializing the pair slot instead.
    /// </summary>
    internal static unsafe PairListBase* ConstructPairZero(PairListBase* pairs, _Zero_then_variadic_args_t tag) {
        ReturnSamePairAllocator((PairAllocator*)pairs);
        InitPairSlot((Record16Slot130*)pairs);
        return pairs;
    }

    internal static unsafe MeshTriangle** ReturnSameMeshRef(MeshTriangle** triangle) {
        return triangle;
    }

    internal static unsafe void NoOpDestroyPolygons(NativeBlock8Bytes71* first, NativeBlock8Bytes71* last) {
    }

    internal static unsafe NodeMapArg* ReturnSameEmplaceArg(NodeMapArg* argument) {
        return argument;
    }

    internal static unsafe PairListArg* ReturnSameEmplacePairArg(PairListArg* argument) {
        return argument;
    }

    /// <summary>
    /// Writes the source node pointer into the target slot through an 8-byte PlacementNew, so the
    /// slot holds exactly one pointer; the source slot keeps its value.
    /// </summary>
    internal static unsafe void AssignNodeHolder(NativeRecord56Id86** target, NativeRecord56Id86** source) {
        *(NativeRecord56Id86**)PlacementNew(8ul, ReturnSameNodeHolder(target)) = *ReturnSameNodeHolderRef(source);
    }

    /// <summary>
    /// Same as AssignNodeHolder for 32-byte record pointers.
    /// </summary>
    internal static unsafe void AssignRecordHolder(NativeRecord32Id121** target, NativeRecord32Id121** source) {
        *(NativeRecord32Id121**)PlacementNew(8ul, ReturnSameRecordHolder(target)) = *ReturnSameRecordHolderRef(source);
    }

    /// <summary>
    /// Nodes are 56 bytes each, so 2 nodes free 112 bytes.
    /// </summary>
    internal static unsafe void FreeNodes(NodeAllocator* allocator, NativeRecord56Id86* pointer, ulong count) {
        DeallocateBytes(pointer, count * 56ul);
    }

    internal static unsafe NodeAllocator* ReturnSameNodeAllocator(NodeAllocator* allocator) {
        return allocator;
    }

    /// <summary>
    /// Records are 32 bytes each, so 3 records free 96 bytes.
    /// </summary>
    internal static unsafe void FreeRecords(PairAllocator* allocator, NativeRecord32Id121* pointer, ulong count) {
        DeallocateBytes(pointer, count * 32ul);
    }

    internal static unsafe PairAllocator* ReturnSamePairAllocator(PairAllocator* allocator) {
        return allocator;
    }

    /// <summary>
    /// Stores the replacement in holder and returns the old value so the caller can still reach the
    /// previous node; the replacement slot is left unchanged.
    /// </summary>
    internal static unsafe NativeRecord56Id86* ExchangeNodeHolder(NativeRecord56Id86** holder, NativeRecord56Id86** replacement) {
        NativeRecord56Id86* previous = *holder;
        *holder = *replacement;
        return previous;
    }

    internal static unsafe void NoOpDestroyNodeHolder(NativeRecord56Id86** holder) {
    }

    /// <summary>
    /// Same exchange as ExchangeNodeHolder for record pointers.
    /// </summary>
    internal static unsafe NativeRecord32Id121* ExchangeRecordHolder(NativeRecord32Id121** holder, NativeRecord32Id121** replacement) {
        NativeRecord32Id121* previous = *holder;
        *holder = *replacement;
        return previous;
    }

    internal static unsafe void NoOpDestroyRecordHolder(NativeRecord32Id121** holder) {
    }

    internal static unsafe NativeRecord56Id86** ReturnSameNodeHolder(NativeRecord56Id86** holder) {
        return holder;
    }

    internal static unsafe NativeRecord56Id86** ReturnSameNodeHolderRef(NativeRecord56Id86** holder) {
        return holder;
    }

    internal static unsafe NativeRecord32Id121** ReturnSameRecordHolder(NativeRecord32Id121** holder) {
        return holder;
    }

    internal static unsafe NativeRecord32Id121** ReturnSameRecordHolderRef(NativeRecord32Id121** holder) {
        return holder;
    }

    internal static unsafe VectorItem* ReturnSameItemPointer(VectorItem* item) {
        return item;
    }

    internal static unsafe NodeBlock* ReturnSameBlock(NodeBlock* block) {
        return block;
    }

    /// <summary>
    /// Passing 0 as flags destroys the block's contents without freeing its 24 bytes.
    /// </summary>
    internal static unsafe void FreeBlock(NodeAllocator* allocator, NodeBlock* block) {
        DeleteBlock(block, 0u);
    }

    internal static unsafe void NoOpFreePairIndex(PairAllocator* allocator, uint* index) {
    }

    /// <summary>
    /// Bit 0 of flags decides whether the 24-byte block is freed after destruction; with flags 0
    /// only destruction happens. The pointer is returned either way, so after a call with bit 0 set
    /// it must not be used.
    /// </summary>
    internal static unsafe void* DeleteBlock(NodeBlock* block, uint flags) {
        DestroyBlock(block);
        if ((flags & 1u) != 0u) {
            delete(block, 24ul);
        }
        return block;
    }

    /// <summary>
    /// Clears the set by handing it to ClearSetNodes.
    /// </summary>
    internal static unsafe void ClearSet(VolumePartSet* set) {
        ClearSetNodes(set);
    }

    /// <summary>
    /// Order matters: the container base is reset, the nodes are destroyed starting from the head
    /// pointer held in the set's first 8 bytes, and only then is that head node freed, since
    /// DestroySetNodes is given the head pointer.
    /// </summary>
    internal static unsafe void ClearSetNodes(VolumePartSet* set) {
        SetNodeAllocator* allocator = GetSetHead(set);
        SetHeader* header = (SetHeader*)set;
        ResetContainerBase((_Container_base0*)header);
        DestroySetNodes(allocator, *(SetNode**)header);
        FreeSetHead(allocator, *(SetNode**)header);
    }

    internal static unsafe SetNodeAllocator* GetSetHead(VolumePartSet* set) {
        return CastToSetHead((SetBase*)set);
    }

    internal static unsafe SetNodeAllocator* CastToSetHead(SetBase* set) {
        return (SetNodeAllocator*)set;
    }

    /// <summary>
    /// Set nodes are 24 bytes each, so 3 nodes free 72 bytes.
    /// </summary>
    internal static unsafe void FreeSetNodes(SetNodeAllocator* allocator, SetNode* pointer, ulong count) {
        DeallocateBytes(pointer, count * 24ul);
    }

    internal static unsafe void NoOpDestroySetNode(SetNode** node) {
    }

    internal static unsafe BaseVolumePart** ReturnSameVolumePartRef(BaseVolumePart** part) {
        return part;
    }

    internal static unsafe void NoOpFreeVolumePartIndex(SetNodeAllocator* allocator, BaseVolumePart** part) {
    }

    /// <summary>
    /// Same ordering rule as the other square-root pairs: run before InitInverseSqrtTwoLocal.
    /// </summary>
    internal static void InitSqrtTwoLocal() {
        sqrtTwoLocal = System.Math.Sqrt(2d);
    }

    internal static void InitInverseSqrtTwoLocal() {
        inverseSqrtTwoLocal = 1d / sqrtTwoLocal;
    }

    /// <summary>
    /// Same flag pattern as DeleteBlock, freeing 80 bytes for a CorridorMeshSolid when bit 0 is
    /// set.
    /// </summary>
    internal static unsafe void* DeleteCorridorMeshSolid(CorridorMeshSolid* solid, uint flags) {
        DestroyCorridorMeshSolid(solid);
        if ((flags & 1u) != 0u) {
            delete(solid, 80ul);
        }
        return solid;
    }

    /// <summary>
    /// Only a non-null stored pointer is released, so an empty handle is left untouched.
    /// </summary>
    internal static unsafe void ReleaseHandle(SolidHandle* handle) {
        if (*(void**)handle != null) {
            ReleaseSolidHandle(*(void**)handle);
        }
    }

    internal static unsafe MeshAllocator* ReturnSameAllocatorRef(MeshAllocator* allocator, MeshAllocator* other) {
        return allocator;
    }

    /// <summary>
    /// Copy form of ConstructMeshRange, built through InitMeshRangeCopy.
    /// </summary>
    internal static unsafe MeshTrianglePair* ConstructMeshRangeCopy(MeshTrianglePair* pair, MeshTriangle** triangle, int* index) {
        InitMeshRangeCopy(pair, ReturnSameMeshArg(triangle), PassThroughIntPtr(index));
        return pair;
    }

    /// <summary>
    /// Moves solid pointers into raw storage at destination, with the list's iterator pointer as
    /// the allocator argument.
    /// </summary>
    internal static unsafe CorridorMeshSolid** CopySolidRange(CorridorMeshList* list, CorridorMeshSolid** first, CorridorMeshSolid** last, CorridorMeshSolid** destination) {
        return UninitializedMoveSolids(first, last, destination, GetSolidIteratorPointer(list));
    }

    internal static unsafe MeshTriangle** ReturnSameMeshArg(MeshTriangle** triangle) {
        return triangle;
    }

    /// <summary>
    /// Run before InitInverseSqrtTwoMesh, for the same reason as the other square-root pairs.
    /// </summary>
    internal static void InitSqrtTwoMesh() {
        sqrtTwoMesh = System.Math.Sqrt(2d);
    }

    internal static void InitInverseSqrtTwoMesh() {
        inverseSqrtTwoMesh = 1d / sqrtTwoMesh;
    }

    /// <summary>
    /// Same flag pattern as DeleteBlock; the splitter takes 8 bytes.
    /// </summary>
    internal static unsafe void* DeleteRockCutSpliter(RockCutSpliter* splitter, uint flags) {
        DestroyRockCutSpliter(splitter);
        if ((flags & 1u) != 0u) {
            delete(splitter, 8ul);
        }
        return splitter;
    }

    /// <summary>
    /// Returns null for any iterator.
    /// </summary>
    internal static unsafe _Container_base0* GetNullContainerBase(_Iterator_base0* iterator) {
        return null;
    }

    /// <summary>
    /// Run before InitInverseSqrtTwoRock.
    /// </summary>
    internal static void InitSqrtTwoRock() {
        sqrtTwoRock = System.Math.Sqrt(2d);
    }

    internal static void InitInverseSqrtTwoRock() {
        inverseSqrtTwoRock = 1d / sqrtTwoRock;
    }

    internal static unsafe void ClearWxContainer(SectionMap* map) {
        ClearWkContainer((SectionMapContainer*)map);
    }

    internal static unsafe void ClearXjContainer(KeyedMap* map) {
        ClearXkContainer((KeyedMapA*)map);
    }

    /// <summary>
    /// The vector's first 8 bytes are the pointer to its first PolylinePoint.
    /// </summary>
    internal static unsafe Polyline2D.PolylinePoint* GetPolylineHead(PolylinePointVector* points) {
        return *(Polyline2D.PolylinePoint**)points;
    }

    internal static unsafe void ClearPolyline(PolylinePointVector* points) {
        TidyPolyline(points);
    }

    /// <summary>
    /// Same leading-pointer read as GetPolylineHead, for segment boundaries.
    /// </summary>
    internal static unsafe SegmentBoundary* GetSegmentBoundaryHead(BoundaryList* list) {
        return *(SegmentBoundary**)list;
    }

    /// <summary>
    /// Passes the head node list and the map's allocator to DestroyKeyedNodes.
    /// </summary>
    internal static unsafe void ClearXkContainer(KeyedMapA* map) {
        Record16Slot104* head = GetKeyedNodeList(map);
        DestroyKeyedNodes(head, GetKeyedMapAllocator(map));
    }

    /// <summary>
    /// Section-map counterpart of ClearXkContainer.
    /// </summary>
    internal static unsafe void ClearWkContainer(SectionMapContainer* map) {
        Record16Slot101* head = GetSectionNodeList(map);
        DestroySectionNodes(head, GetSectionMapAllocator(map));
    }

    /// <summary>
    /// Same null-guarded release as ReleaseHandle, for polyline handles.
    /// </summary>
    internal static unsafe void ReleaseBhfHandle(PolylineHandle* handle) {
        if (*(void**)handle != null) {
            ReleasePolylineHandle(*(void**)handle);
        }
    }

    /// <summary>
    /// Tidies the target first, so its own points are released before the two 24-byte data blocks
    /// are handed to SwapPolylineData.
    /// </summary>
    internal static unsafe void AssignPolyline(PolylinePointVector* target, PolylinePointVector* source, _Equal_allocators tag) {
        TidyPolyline(target);
        ClearPolylineNodes(GetPolylineNodeAllocator(target), GetPolylineNodeAllocator(source));
        SwapPolylineData((NativeBlock24Bytes112*)target, (NativeBlock24Bytes112*)source);
    }

    /// <summary>
    /// Hands the two data blocks straight to SwapSegmentData; unlike AssignPolyline, the target is
    /// not tidied first.
    /// </summary>
    internal static unsafe void AssignAdzContainer(SegmentVector* target, SegmentVector* source, AllocatorTag tag) {
        SwapSegmentData((NativeBlock24Bytes127*)target, (NativeBlock24Bytes127*)source);
    }

    internal static unsafe BoundaryAllocator* GetSegmentAllocator(BoundaryList* list) {
        return CastToSegmentAllocator((BoundaryAllocatorBase*)list);
    }

    internal static unsafe BoundaryAllocator* ReturnSameSegmentAllocator(BoundaryAllocator* allocator, BoundaryAllocator* other) {
        return allocator;
    }

    /// <summary>
    /// Moves the iterator back by one 24-byte element through StepBackPointer.
    /// </summary>
    internal static unsafe NativeBlock8Bytes69* ClearBfContainer(NativeBlock8Bytes69* iterator) {
        StepBackPointer((NativeBlock8Bytes37*)iterator);
        return iterator;
    }

    internal static unsafe PolylinePointAllocator* GetPolylineNodeAllocator(PolylinePointVector* points) {
        return CastToPolylineNodeBase((PolylinePointVectorBase*)points);
    }

    internal static unsafe void DestroyPolylinePoints(PolylinePointVector* points, Polyline2D.PolylinePoint* first, Polyline2D.PolylinePoint* last) {
        NoOpDestroyPolylinePoints(first, last, GetPolylineNodeAllocator(points));
    }

    /// <summary>
    /// Polyline points are 64 bytes each, so 4 points free 256 bytes.
    /// </summary>
    internal static unsafe void FreePolylinePoints(PolylinePointAllocator* allocator, Polyline2D.PolylinePoint* pointer, ulong count) {
        DeallocateBytes(pointer, count * 64ul);
    }

    internal static unsafe BoundaryAllocator* CastToSegmentAllocator(BoundaryAllocatorBase* allocator) {
        return (BoundaryAllocator*)allocator;
    }

    /// <summary>
    /// GetMaxSegmentCount both checks the count and turns it into a byte size.
    /// </summary>
    internal static unsafe SegmentBoundary* AllocateSegmentBoundaries(BoundaryAllocator* allocator, ulong count) {
        return (SegmentBoundary*)AllocateBytes2(GetMaxSegmentCount(count));
    }

    /// <summary>
    /// Lowers the stored pointer by 24 bytes, one element of that size; stepping back past the
    /// first element is not checked.
    /// </summary>
    internal static unsafe NativeBlock8Bytes37* StepBackPointer(NativeBlock8Bytes37* iterator) {
        *(byte**)iterator -= 24;
        return iterator;
    }

    internal static unsafe PolylinePointAllocator* CastToPolylineNodeBase(PolylinePointVectorBase* points) {
        return (PolylinePointAllocator*)points;
    }

    /// <summary>
    /// Defined as the negation of IsEqual so the two comparisons always agree.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqual(PolylinePointIterator* left, PolylinePointIterator* right) {
        return !IsEqual(left, right);
    }

    internal static unsafe PolylinePointVector* ReturnSamePolyline(PolylinePointVector* points) {
        return points;
    }

    internal static unsafe PolylinePointVectorBase* ConstructPolylineNode(PolylinePointVectorBase* points, _Zero_then_variadic_args_t tag) {
        ReturnSamePolylineNodeBase((PolylinePointAllocator*)points);
        InitPolylineData((NativeBlock24Bytes112*)points);
        return points;
    }

    internal static unsafe SegmentAllocator* ReturnSameAedArg(SegmentAllocator* argument) {
        return argument;
    }

    /// <summary>
    /// Forwards the allocator argument and sets the segment data block to its empty state.
    /// </summary>
    internal static unsafe SegmentAllocatorBase* EmplaceAee(SegmentAllocatorBase* target, _One_then_variadic_args_t tag, SegmentAllocator* argument) {
        PassThroughAed(argument);
        InitSegmentData((NativeBlock24Bytes127*)target);
        return target;
    }

    /// <summary>
    /// Boundary-list counterpart of EmplaceAee, initializing the 24-byte boundary data block.
    /// </summary>
    internal static unsafe BoundaryAllocatorBase* EmplaceSegmentAllocator(BoundaryAllocatorBase* target, _One_then_variadic_args_t tag, BoundaryAllocator* argument) {
        PassThroughAef(argument);
        InitBoundaryData((NativeBlock24Bytes128*)target);
        return target;
    }

    internal static unsafe SegmentBoundary* CopySegmentBoundaryRange(BoundaryList* list, SegmentBoundary* first, SegmentBoundary* last, SegmentBoundary* destination) {
        return UninitializedMoveBoundaries(first, last, destination, GetBoundaryAllocator(list));
    }

    internal static unsafe Point2D* ReturnSamePoint(Point2D* point) {
        return point;
    }

    internal static unsafe double* ReturnSameDoublePtr(double* value) {
        return value;
    }

    internal static unsafe NativeString* ReturnSameDr(NativeString* text) {
        return text;
    }

    /// <summary>
    /// Only the right-hand allocator is passed on to PassThroughBhh; the left one is not read.
    /// </summary>
    internal static unsafe void ClearPolylineNodes(PolylinePointAllocator* left, PolylinePointAllocator* right) {
        PassThroughBhh(right);
    }

    internal static unsafe NativeBlock8Bytes69* ReturnSameBf(NativeBlock8Bytes69* iterator) {
        return iterator;
    }

    /// <summary>
    /// Forwards the map argument and builds the keyed map in its empty state; EmplaceZa does the
    /// same for the section map.
    /// </summary>
    internal static unsafe KeyedMapHolder* EmplaceYx(KeyedMapHolder* holder, _One_then_variadic_args_t tag, MapArg* argument, _Zero_then_variadic_args_t* rest) {
        PassThroughMapArg(argument);
        ConstructXw((MapCastA*)holder, *PassThroughZeroArg(rest));
        return holder;
    }

    internal static unsafe SectionMapHolder* EmplaceZa(SectionMapHolder* holder, _One_then_variadic_args_t tag, MapArg* argument, _Zero_then_variadic_args_t* rest) {
        PassThroughMapArg(argument);
        ConstructXx((MapCastB*)holder, *PassThroughZeroArg(rest));
        return holder;
    }

    internal static unsafe void ReleaseJwHandle(ArrayHolder* left, ArrayHolder* right) {
        PassThroughJw(right);
    }

    /// <summary>
    /// Counts above the threshold throw through ThrowBadArrayLength; otherwise the result is count
    /// times 192 bytes, so 3 segment boundaries need 576 bytes.
    /// </summary>
    internal static ulong GetMaxSegmentCount(ulong count) {
        if (count > 96076792050570581ul) {
            ThrowBadArrayLength();
        }
        return count * 192ul;
    }

    internal static unsafe PolylinePointAllocator* ReturnSamePolylineNodeBase(PolylinePointAllocator* allocator) {
        return allocator;
    }

    /// <summary>
    /// Initializes the keyed map's node slot to its empty state; the allocator step has no effect.
    /// </summary>
    internal static unsafe MapCastA* ConstructXw(MapCastA* map, _Zero_then_variadic_args_t tag) {
        PassThroughXu((MapAllocatorA*)map);
        InitKeyedNodeSlot((Record16Slot104*)map);
        return map;
    }

    internal static unsafe MapCastB* ConstructXx(MapCastB* map, _Zero_then_variadic_args_t tag) {
        PassThroughXv((MapAllocatorB*)map);
        InitSectionNodeSlot((Record16Slot101*)map);
        return map;
    }

    /// <summary>
    /// Each inverse field is valid only after its init method runs, and that method needs its
    /// square-root field set first; until then these static fields read 0.
    /// </summary>
    internal static double inverseSqrtTwo4;
    internal static double sqrtTwo4;
    internal static double inverseSqrtTwoLocal;
    internal static double sqrtTwoLocal;
    internal static double inverseSqrtTwoMesh;
    internal static double sqrtTwoMesh;
    internal static double inverseSqrtTwoRock;
    internal static double sqrtTwoRock;
}
