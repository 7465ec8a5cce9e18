/*
 * Low-level helpers for several native containers: volume parts, volume and surface definition
 * pointers, a node-based tree, record lists, polyline points, segments, polygons and boundaries.
 * Many methods only return their argument or reinterpret a container's own address as its
 * allocator, because allocator and data start at the same address. Allocation and release turn
 * element counts into byte counts with fixed strides: 240 per VolumePart, 8 per definition
 * pointer, 72 per tree node, 16 per NativeVolume and 32 per record. The Destroy helpers call the
 * Delete methods with a zero flag, so objects are torn down in place while their storage stays
 * allocated. The growth calculators, indexed accessors and point-iterator helpers hold the real
 * arithmetic.
 */
using a;
using NativeLayout;
using System.Runtime.InteropServices;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using nvdb;
using Quadri.Math.Polyline2D;
using Cyvovo.Core.Math.TIN.HalfEdge;

internal partial class Module1
{
    /// <summary>
    /// The return is marshaled as a one-byte boolean. It is true only for Surface and MultiSurface,
    /// so every other spatial type, including any that might hold surfaces indirectly, gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSurfaceType(nvdb.SpatialType type)
    {
        return type == SpatialType.MultiSurface || type == SpatialType.Surface;
    }

    internal unsafe static void DestroyVolumeParts(bzs* r, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _First, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Last)
    {
        // Passes the range [_First, _Last) and the container obtained from GetBzsContainerAlt on
        // to aabu; an empty range has _First equal to _Last.
        aabu(_First, _Last, GetBzsContainerAlt(r));
    }

    internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* AllocateVolumeParts(cax* r, ulong _Count)
    {
        // The byte count goes through GetVolumePartByteCount, which checks for overflow before
        // multiplying by 240; for example, 3 parts request 720 bytes.
        return (Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart*)AllocateBytes2(GetVolumePartByteCount(_Count));
    }

    internal unsafe static void DeallocateVolumeParts(cax* r, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Ptr, ulong _Count)
    {
        // Recomputes the size as _Count * 240 without the overflow check, so _Count must be the
        // same count that was passed to AllocateVolumeParts for this block.
        rgn(_Ptr, _Count * 240uL);
    }

    internal unsafe static void SwapContainerProxy(NativeBlock8Bytes51* r, NativeBlock8Bytes51* _Right)
    {
    }

    internal unsafe static blz* GetSurfaceDefinitionAllocator(bmi* r)
    {
        // The allocator is taken to sit at offset zero of the pair, so the same address is
        // returned under another type.
        return (blz*)r;
    }

    internal unsafe static void DeallocateSurfaceDefinitions(blz* r, Cyvovo.Beldalio.Core.Modeler.Quantity.NativeSurfaceDefinition** _Ptr, ulong _Count)
    {
        // Each element is one 8-byte pointer, so 4 pointers release 32 bytes; the pointed-to
        // definitions are not touched here.
        rgn(_Ptr, _Count * 8uL);
    }

    internal unsafe static iw* GetTreeComparator(bzn* r)
    {
        return GetComparatorFromPair((cbf*)r);
    }

    internal unsafe static iw* GetTreeComparatorAlt(bzn* r)
    {
        return GetComparatorFromPairAlt((cbf*)r);
    }

    internal unsafe static cbc* GetSegmentVolumeAllocator(cbe* r)
    {
        return (cbc*)r;
    }

    internal unsafe static cax* GetVolumePartAllocator(cbd* r)
    {
        return (cax*)r;
    }

    internal unsafe static void ReleaseOwnedPointer(mq* r)
    {
        // A zero value means nothing is owned, so zyu is called only when the stored 8-byte value
        // is non-zero; the slot itself is not cleared afterwards.
        if (*(long*)r != 0L)
        {
            zyu(*(long*)r);
        }
    }

    internal unsafe static iw* GetComparatorFromPair(cbf* r)
    {
        return (iw*)r;
    }

    internal unsafe static iw* GetComparatorFromPairAlt(cbf* r)
    {
        return (iw*)r;
    }

    internal unsafe static cbg* InsertValue(bzr* r, cbg* s, bzt* _Val)
    {
        // The tree at r receives the value through aadv together with the position s, and s is
        // handed back unchanged rather than a new position.
        aadv((bzn*)r, s, ForwardTreeInsertValue(_Val));
        return s;
    }

    internal unsafe static NativeBlock24Bytes126* ReturnBlock126(NativeBlock24Bytes126* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeVolumeDefinition** ForwardVolumeDefinitionPointer(NativeVolumeDefinition** _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeVolumeDefinition** UnfancyVolumeDefinitionPointer(NativeVolumeDefinition** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Writes the 8-byte pointer value held at r into the slot at _Ptr by placement construction; r
    /// is the source and _Ptr the destination, and A_0 plays no part.
    /// </summary>
    internal unsafe static void ConstructVolumeDefinitionPointer(cat* A_0, NativeVolumeDefinition** _Ptr, NativeVolumeDefinition** r)
    {
        *(long*)PlacementNew(8uL, _Ptr) = *(long*)ForwardVolumeDefinitionPointer(r);
    }

    /// <summary>
    /// The allocator step has no effect of its own; aace then initializes the 24-byte block that
    /// shares the address r.
    /// </summary>
    internal unsafe static cba* InitVolumeDefinitionPair(cba* r, _Zero_then_variadic_args_t A_0)
    {
        ReturnVolumeDefinitionAllocator((cat*)r);
        aace((NativeBlock24Bytes126*)r);
        return r;
    }

    internal unsafe static bzr* ForwardVolumeMap(bzr* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeBlock24Bytes122* ReturnBlock122(NativeBlock24Bytes122* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// As with the volume definition pair, aacq initializes the 24-byte block at r, and r is
    /// returned for chaining.
    /// </summary>
    internal unsafe static cbe* InitSegmentVolumePair(cbe* r, _Zero_then_variadic_args_t A_0)
    {
        ReturnSegmentVolumeAllocator((cbc*)r);
        aacq((NativeBlock24Bytes122*)r);
        return r;
    }

    /// <summary>
    /// _Val1 is only passed through and is not stored in the pair; aacs initializes the 24-byte
    /// block at r.
    /// </summary>
    internal unsafe static cbd* InitVolumePartPair(cbd* r, _One_then_variadic_args_t A_0, cax* _Val1)
    {
        ForwardVolumePartAllocator(_Val1);
        aacs((NativeBlock24Bytes119*)r);
        return r;
    }

    internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* MoveVolumeParts(
        bzs* r,
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _First,
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Last,
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Dest)
    {
        // Passes [_First, _Last) and _Dest to aaeu along with the container from
        // GetBzsContainerAlt, and returns whatever position aaeu reports.
        return aaeu(_First, _Last, _Dest, GetBzsContainerAlt(r));
    }

    internal unsafe static NativeBlock24Bytes125* ReturnBlock125(NativeBlock24Bytes125* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeBlock24Bytes124* ReturnBlock124(NativeBlock24Bytes124* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeSurfaceDefinition** ForwardSurfaceDefinitionPointer(NativeSurfaceDefinition** _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeSurfaceDefinition** UnfancySurfaceDefinitionPointer(NativeSurfaceDefinition** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies the 8-byte pointer held at r into the slot at _Ptr by placement construction, the
    /// same pattern as ConstructVolumeDefinitionPointer.
    /// </summary>
    internal unsafe static void ConstructSurfaceDefinitionPointer(blz* A_0, NativeSurfaceDefinition** _Ptr, NativeSurfaceDefinition** r)
    {
        *(long*)PlacementNew(8uL, _Ptr) = *(long*)ForwardSurfaceDefinitionPointer(r);
    }

    /// <summary>
    /// Initializes the 24-byte block at r through aact; the allocator lookup returns r itself and
    /// changes nothing.
    /// </summary>
    internal unsafe static bmi* InitSurfaceDefinitionPair(bmi* r, _Zero_then_variadic_args_t A_0)
    {
        ReturnSurfaceDefinitionAllocator((blz*)r);
        aact((NativeBlock24Bytes124*)r);
        return r;
    }

    /// <summary>
    /// The range holds bare pointers, which need no per-element teardown, so this does nothing and
    /// the definitions they point to stay alive.
    /// </summary>
    internal unsafe static void DestroyVolumeDefinitionPointers(NativeVolumeDefinition** _First, NativeVolumeDefinition** _Last, cat* _Al)
    {
    }

    internal unsafe static Record16Slot112* ReturnTreeValueSlot(Record16Slot112* _Val)
    {
        return _Val;
    }

    internal unsafe static cav* ForwardTreeNodeAllocator(cav* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds the tree's comparator-and-node pair at r. The comparator part has no state to set, so
    /// the work goes to InitTreeNodePairWithAllocator using the tag read through s and the
    /// allocator t.
    /// </summary>
    internal unsafe static cbf* InitTreeComparePairWithAllocator(cbf* r, _One_then_variadic_args_t A_0, iw* _Val1, _One_then_variadic_args_t* s, cav* t)
    {
        ForwardComparator(_Val1);
        InitTreeNodePairWithAllocator((cbb*)r, *PassThroughVariadicArgsPointer(s), ForwardTreeNodeAllocatorRef(t));
        return r;
    }

    /// <summary>
    /// Same as InitTreeComparePair's allocator overload, but the node part is built with the
    /// zero-argument tag, so no allocator is taken from the caller.
    /// </summary>
    internal unsafe static cbf* InitTreeComparePair(cbf* r, _One_then_variadic_args_t A_0, iw* _Val1, _Zero_then_variadic_args_t* s)
    {
        ReturnIwArg(_Val1);
        InitTreeNodePair((cbb*)r, *PassThroughZeroArg(s));
        return r;
    }

    internal unsafe static Record16Slot93* ReturnRecordSlot93(Record16Slot93* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Like DestroyVolumeDefinitionPointers, elements are bare pointers, so there is nothing to
    /// tear down per element.
    /// </summary>
    internal unsafe static void DestroySurfaceDefinitionPointers(NativeSurfaceDefinition** _First, NativeSurfaceDefinition** _Last, blz* _Al)
    {
    }

    internal unsafe static void SwapComparators(iw* _Left, iw* _Right)
    {
        aadr(_Left, _Right);
    }

    internal unsafe static void SwapTreeNodePointers(NativeRecord72Id103** _Left, NativeRecord72Id103** _Right)
    {
        aads(_Left, _Right);
    }

    /// <summary>
    /// Returns the byte size of _Count VolumeParts at 240 bytes each.
    /// </summary>
    internal static ulong GetVolumePartByteCount(ulong _Count)
    {
        // The bound is ulong.MaxValue / 240, so any larger _Count would wrap when multiplied; such
        // counts call qsz before the product is formed.
        if (_Count > 18446744073709551615uL / 240uL)
        {
            qsz();
        }
        return _Count * 240uL;
    }

    /// <summary>
    /// Returns _Byte as it is; A_1 and A_2 do not change the result.
    /// </summary>
    internal unsafe static sbyte ConvertChar(sbyte _Byte, sbyte* A_1, _Cvtvec* A_2)
    {
        return _Byte;
    }

    /// <summary>
    /// Chooses a new element count for the volume definition storage: 1.5 times the value from
    /// aadf, or _Newsize if that is larger.
    /// </summary>
    internal unsafe static ulong CalculateVolumeDefinitionGrowth(bzq* r, ulong _Newsize)
    {
        ulong num = aadf(r);
        // The test is written as num > limit - num/2 so that num + num/2 is never computed when it
        // would go past the limit from aack; in that case _Newsize is returned as given.
        if (num > aack(r) - num / 2uL)
        {
            return _Newsize;
        }
        // Example: num 10 and _Newsize 11 give 15; num 10 and _Newsize 20 give 20, because the 1.5
        // growth step is too small.
        ulong num2 = num + num / 2uL;
        return (num2 >= _Newsize) ? num2 : _Newsize;
    }

    internal unsafe static NativeVolumeDefinition** MoveVolumeDefinitions(
        bzq* r,
        NativeVolumeDefinition** _First,
        NativeVolumeDefinition** _Last,
        NativeVolumeDefinition** _Dest)
    {
        return aaff(_First, _Last, _Dest, GetBzqContainerStart(r));
    }

    internal unsafe static NativeVolumeDefinition** AllocateVolumeDefinitionPointers(cat* r, ulong _Count)
    {
        // MaxElements8 converts the count into a byte size for 8-byte pointer slots before
        // AllocateBytes2 is called.
        return (NativeVolumeDefinition**)AllocateBytes2(MaxElements8(_Count));
    }

    internal unsafe static cat* ReturnVolumeDefinitionAllocator(cat* r)
    {
        return r;
    }

    internal unsafe static Record16Slot112* GetTreeValueSlot(bzn* r)
    {
        return AddressOfTreeValueSlot((Record16Slot112*)r);
    }

    internal unsafe static NativeRecord72Id103* AllocateTreeNodes(cav* r, ulong _Count)
    {
        // vbl turns the node count into a byte size; DeallocateTreeNodes and FreeTreeNodes release
        // the same nodes at 72 bytes each.
        return (NativeRecord72Id103*)AllocateBytes2(vbl(_Count));
    }

    internal unsafe static cbc* ReturnSegmentVolumeAllocator(cbc* r)
    {
        return r;
    }

    /// <summary>
    /// Same rule as CalculateVolumeDefinitionGrowth, using aadl for the current value and aacz for
    /// the limit: 1.5 times growth, and a fall back to _Newsize when growth would pass the limit or
    /// falls short.
    /// </summary>
    internal unsafe static ulong CalculateSurfaceDefinitionGrowth(bkv* r, ulong _Newsize)
    {
        ulong num = aadl(r);
        if (num > aacz(r) - num / 2uL)
        {
            return _Newsize;
        }
        ulong num2 = num + num / 2uL;
        return (num2 >= _Newsize) ? num2 : _Newsize;
    }

    internal unsafe static NativeSurfaceDefinition** MoveSurfaceDefinitions(
        bkv* r,
        NativeSurfaceDefinition** _First,
        NativeSurfaceDefinition** _Last,
        NativeSurfaceDefinition** _Dest)
    {
        // Passes the source range, the destination and the container from GetBkvContainer to aafh,
        // and returns its result.
        return aafh(_First, _Last, _Dest, GetBkvContainer(r));
    }

    internal unsafe static NativeSurfaceDefinition** AllocateSurfaceDefinitionPointers(
        blz* r,
        ulong _Count)
    {
        return (NativeSurfaceDefinition**)AllocateBytes2(MaxElements8(_Count));
    }

    internal unsafe static blz* ReturnSurfaceDefinitionAllocator(blz* r)
    {
        return r;
    }

    internal unsafe static void ReleaseRecordSlot38(Record16Slot38* r)
    {
        aadd((cbs*)r);
    }

    internal unsafe static cat* GetVolumeDefinitionAllocator(bzq* r)
    {
        return GetVolumeDefinitionAllocatorFromPair((cba*)r);
    }

    /// <summary>
    /// Does the same move as MoveVolumeDefinitions, but the result of aaff is dropped; A_4 only
    /// picks this overload.
    /// </summary>
    internal unsafe static void MoveVolumeDefinitionsTagged(bzq* r, NativeVolumeDefinition** _First, NativeVolumeDefinition** _Last, NativeVolumeDefinition** _Dest, AllocatorTag A_4)
    {
        aaff(_First, _Last, _Dest, GetBzqContainerStart(r));
    }

    internal unsafe static ulong GetMaxVolumeDefinitionCount(cat* A_0)
    {
        // The value equals ulong.MaxValue / 8 rounded down, the largest count of 8-byte pointers
        // whose byte size fits in a ulong.
        return 2305843009213693951uL;
    }

    internal unsafe static blz* GetSurfaceDefinitionAllocatorFromVector(bkv* r)
    {
        return GetSurfaceDefinitionAllocatorFromPair((bmi*)r);
    }

    internal unsafe static void MoveSurfaceDefinitionsTagged(bkv* r, NativeSurfaceDefinition** _First, NativeSurfaceDefinition** _Last, NativeSurfaceDefinition** _Dest, AllocatorTag A_4)
    {
        aafh(_First, _Last, _Dest, GetBkvContainer(r));
    }

    internal unsafe static ulong GetMaxSurfaceDefinitionCount(blz* A_0)
    {
        // The same limit as for volume definitions, ulong.MaxValue / 8, since surface definitions
        // are stored as 8-byte pointers too.
        return 2305843009213693951uL;
    }

    internal unsafe static cat* GetVolumeDefinitionAllocatorFromPair(cba* r)
    {
        return (cat*)r;
    }

    internal unsafe static ulong GetMaxTreeNodeCount(cav* A_0)
    {
        // The value equals ulong.MaxValue / 72 rounded down, matching the 72-byte node size used
        // when tree nodes are released.
        return 256204778801521550uL;
    }

    internal unsafe static void DeallocateTreeNodes(cav* r, NativeRecord72Id103* _Ptr, ulong _Count)
    {
        // Uses the 72-byte node stride; _Count must match the count used when the nodes were
        // allocated.
        rgn(_Ptr, _Count * 72uL);
    }

    internal unsafe static blz* GetSurfaceDefinitionAllocatorFromPair(bmi* r)
    {
        return (blz*)r;
    }

    /// <summary>
    /// The allocator is only passed through and the node part at r is initialized by aafv, so both
    /// tree-pair constructors end in the same initialization.
    /// </summary>
    internal unsafe static cbb* InitTreeNodePairWithAllocator(cbb* r, _One_then_variadic_args_t A_0, cav* _Val1)
    {
        ForwardTreeNodeAllocatorRef(_Val1);
        aafv((Record16Slot112*)r);
        return r;
    }

    internal unsafe static cbb* InitTreeNodePair(cbb* r, _Zero_then_variadic_args_t A_0)
    {
        ReturnTreeNodeAllocator((cav*)r);
        aafv((Record16Slot112*)r);
        return r;
    }

    internal unsafe static bp* ForwardArgument(bp* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bzt* ForwardTreeInsertValue(bzt* _Arg)
    {
        return _Arg;
    }

    internal unsafe static afe* ForwardArgument(afe* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ac* ForwardArgument(ac* _Arg)
    {
        return _Arg;
    }

    internal unsafe static aq* ForwardArgument(aq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ad* ForwardArgument(ad* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ah* ForwardArgument(ah* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ab* ForwardArgument(ab* _Arg)
    {
        return _Arg;
    }

    internal unsafe static am* ForwardArgument(am* _Arg)
    {
        return _Arg;
    }

    internal unsafe static al* ForwardArgument(al* _Arg)
    {
        return _Arg;
    }

    internal unsafe static aev* ForwardArgument(aev* _Arg)
    {
        return _Arg;
    }

    internal unsafe static afa* ForwardArgument(afa* _Arg)
    {
        return _Arg;
    }

    internal unsafe static aa* ForwardArgument(aa* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bq* ForwardArgument(bq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static z* ForwardArgument(z* _Arg)
    {
        return _Arg;
    }

    internal unsafe static cav* ForwardTreeNodeAllocatorRef(cav* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the pointer from _New_val into _Val and returns the pointer that was there before;
    /// for example, with _Val holding A and _New_val holding B, _Val ends up holding B and A is
    /// returned.
    /// </summary>
    internal unsafe static NativeRecord72Id103* ExchangeTreeNode(NativeRecord72Id103** _Val, NativeRecord72Id103** _New_val)
    {
        NativeRecord72Id103* result = (NativeRecord72Id103*)*(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return result;
    }

    internal unsafe static cax* ForwardVolumePartAllocator(cax* _Arg)
    {
        return _Arg;
    }

    internal unsafe static iw* ForwardComparator(iw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Placement-constructs an 8-byte slot at _Obj and copies into it the node pointer stored at
    /// A_1.
    /// </summary>
    internal unsafe static void ConstructTreeNodePointer(NativeRecord72Id103** _Obj, NativeRecord72Id103** A_1)
    {
        *(long*)PlacementNew(8uL, AddressOfTreeNodePointer(_Obj)) = *(long*)ForwardTreeNodePointerCopy(A_1);
    }

    internal unsafe static NativeSegmentVolume* UnfancySegmentVolume(NativeSegmentVolume* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void DestroySegmentVolume(cbc* A_0, NativeSegmentVolume* _Ptr)
    {
        // Flag 0 leaves bit 0 clear, so DeleteSegmentVolume runs aafl on the object but does not
        // free its 120 bytes; the storage is released through the allocator instead.
        DeleteSegmentVolume(_Ptr, 0u);
    }

    internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* UnfancyVolumePart(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void DestroyVolumePart(cax* A_0, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Ptr)
    {
        // Flag 0 leaves the 240-byte storage allocated after aafm runs; freeing it is left to
        // DeallocateVolumeParts.
        DeleteVolumePart(_Ptr, 0u);
    }

    internal unsafe static void DestroyTreeNodePointer(NativeRecord72Id103** _Obj)
    {
    }

    internal unsafe static cbz* ReturnTreeValue(cbz* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyTreeValue(cav* A_0, cbz* _Ptr)
    {
        // The value is torn down in place through DeleteTreeValue with flag 0, so its 40 bytes
        // remain part of the tree node.
        DeleteTreeValue(_Ptr, 0u);
    }

    /// <summary>
    /// Same exchange as ExchangeTreeNode, except the new value is read from an untyped pointer
    /// slot.
    /// </summary>
    internal unsafe static NativeRecord72Id103* ExchangeTreeNodeWithRaw(NativeRecord72Id103** _Val, void** _New_val)
    {
        NativeRecord72Id103* result = (NativeRecord72Id103*)*(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return result;
    }

    internal unsafe static Record16Slot112* AddressOfTreeValueSlot(Record16Slot112* _Val)
    {
        return _Val;
    }

    internal unsafe static void* DeleteSegmentVolume(NativeSegmentVolume* r, uint A_1)
    {
        // aafl always runs first; bit 0 of A_1 then decides whether the 120-byte block is also
        // handed to delete. The original pointer is returned in either case.
        aafl(r);
        if ((A_1 & 1) != 0)
        {
            delete(r, 120uL);
        }
        return r;
    }

    internal unsafe static void* DeleteVolumePart(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* r, uint A_1)
    {
        // aafm tears the part down; the 240-byte block is freed only when bit 0 of A_1 is set, so
        // flag 1 frees it and flag 0 does not.
        aafm(r);
        if ((A_1 & 1) != 0)
        {
            delete(r, 240uL);
        }
        return r;
    }

    internal unsafe static void* DeleteTreeValue(cbz* r, uint A_1)
    {
        // aafn tears the value down; the 40-byte block is freed only when bit 0 of A_1 is set.
        aafn(r);
        if ((A_1 & 1) != 0)
        {
            delete(r, 40uL);
        }
        return r;
    }

    internal unsafe static void ReleaseRecordListOwner(cca* r)
    {
        TidyRecordList((cah*)r);
    }

    internal unsafe static void FreeTreeNodes(cav* A_0, NativeRecord72Id103* _Ptr, ulong _Count)
    {
        rgn(_Ptr, _Count * 72uL);
    }

    internal unsafe static cav* ReturnTreeNodeAllocator(cav* r)
    {
        return r;
    }

    internal unsafe static void TidyRecordList(cah* r)
    {
        // The record slot and the 32-byte-record allocator both sit at address r; they are fetched
        // separately and handed together to aaha.
        Record16Slot93* val1 = GetRecordSlot93(r);
        aaha(val1, GetRecord32Allocator(r));
    }

    internal unsafe static void ReleaseNativeVolumes(cai* r)
    {
        aagd(r);
    }

    internal unsafe static Record16Slot93* GetRecordSlot93(cah* r)
    {
        return AddressOfRecordSlot93((Record16Slot93*)r);
    }

    internal unsafe static ccd* GetRecord32Allocator(cah* r)
    {
        return GetRecord32AllocatorFromPair((cce*)r);
    }

    internal unsafe static ccd* GetRecord32AllocatorFromPair(cce* r)
    {
        return (ccd*)r;
    }

    internal unsafe static ccf* GetNativeVolumeAllocator(cai* r)
    {
        return GetNativeVolumeAllocatorFromPair((ccg*)r);
    }

    internal unsafe static void DestroyNativeVolumes(cai* r, NativeVolume* _First, NativeVolume* _Last)
    {
        // The range and the allocator go to DestroyNativeVolumeRange, whose body is empty, so the
        // elements are left untouched.
        DestroyNativeVolumeRange(_First, _Last, GetNativeVolumeAllocator(r));
    }

    internal unsafe static void DeallocateNativeVolumes(ccf* r, NativeVolume* _Ptr, ulong _Count)
    {
        // NativeVolume elements use a 16-byte stride.
        rgn(_Ptr, _Count * 16uL);
    }

    internal unsafe static ccf* GetNativeVolumeAllocatorFromPair(ccg* r)
    {
        return (ccf*)r;
    }

    internal unsafe static iw* ForwardComparatorRef(iw* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeRecord72Id103** ForwardTreeNodePointer(NativeRecord72Id103** _Arg)
    {
        return _Arg;
    }

    internal unsafe static int* GetTreeValueKey(cbz* _Val)
    {
        // Returns the value's own address as int*, so the int read through it is the first four
        // bytes of the tree value.
        return (int*)_Val;
    }

    internal unsafe static NativeRecord72Id103** ForwardTreeNodePointerCopy(NativeRecord72Id103** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as ConstructTreeNodePointer, except the source goes through the const forwarder; the
    /// stored value is still the 8-byte node pointer at A_1.
    /// </summary>
    internal unsafe static void ConstructTreeNodePointerMoved(NativeRecord72Id103** _Obj, NativeRecord72Id103** A_1)
    {
        *(long*)PlacementNew(8uL, AddressOfTreeNodePointer(_Obj)) = *(long*)ForwardTreeNodePointerConst(A_1);
    }

    internal unsafe static NativeRecord72Id103** ForwardTreeNodePointerMove(NativeRecord72Id103** _Arg)
    {
        return _Arg;
    }

    internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* ReturnVolumePart(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static NativeRecord72Id103** AddressOfTreeNodePointer(NativeRecord72Id103** _Val)
    {
        return _Val;
    }

    internal unsafe static NativeVolumeDefinition** AddressOfVolumeDefinitionPointer(NativeVolumeDefinition** _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static NativeSurfaceDefinition** AddressOfSurfaceDefinitionPointer(NativeSurfaceDefinition** _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static Record16Slot93* AddressOfRecordSlot93(Record16Slot93* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyNativeVolumeRange(NativeVolume* A_0, NativeVolume* A_1, ccf* A_2)
    {
    }

    internal unsafe static int* GetInsertValueKey(bzt* _Val)
    {
        // Like GetTreeValueKey, this exposes the leading int of the value being inserted, at
        // offset zero.
        return (int*)_Val;
    }

    internal unsafe static NativeRecord8Id66* ForwardRecord66(NativeRecord8Id66* _Arg)
    {
        return _Arg;
    }

    internal unsafe static cbz* ConstructTreeValuePiecewise(
        cbz* r,
        piecewise_construct_t A_1,
        bsj* _Val1,
        ContainerCopyBase* _Val2)
    {
        // Fresh locals of type vw and vx stand for the argument and index lists that aahr uses to
        // build the value at r from _Val1 and _Val2.
        vw args;
        vx idx;
        aahr(r, _Val1, _Val2, idx, args);
        return r;
    }

    internal unsafe static NativeRecord72Id103** ForwardTreeNodePointerConst(NativeRecord72Id103** _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeRecord72Id103* CopyTreeNode(bzn* r, cbz* _Val, bzn._Copy_tag A_2, AllocatorTagMove A_3)
    {
        // The copy and allocator tags only select this overload; the node is always built through
        // BuildTreeNode.
        return BuildTreeNode(r, _Val);
    }

    internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* ForwardVolumePart(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructVolumePart(cax* A_0, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* _Ptr, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart* r)
    {
        // Reserves the 240-byte VolumePart slot at _Ptr and has qvm build the part there from the
        // part at r.
        qvm((Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.VolumePart*)PlacementNew(240uL, _Ptr), ForwardVolumePart(r));
    }

    internal unsafe static void DeallocateRecords32(ccd* A_0, NativeRecord32Id84* _Ptr, ulong _Count)
    {
        // Releases _Count records at 32 bytes each.
        rgn(_Ptr, _Count * 32uL);
    }

    internal unsafe static void ConstructTreeValueFromInsert(cav* A_0, cbz* _Ptr, bzt* r)
    {
        // Builds a 40-byte tree value in place at _Ptr from the insert value r through aahw.
        aahw((cbz*)PlacementNew(40uL, _Ptr), ForwardTreeInsertValue(r));
    }

    internal unsafe static NativeRecord72Id103* BuildTreeNode(bzn* r, cbz* s)
    {
        // aahy receives the node end position, the first 8 bytes of the tree container and the
        // value, and the new node pointer it returns is passed back.
        return aahy(GetBznNodeEnd(r), *(long*)GetBznContainer(r), ForwardTreeValue(s));
    }

    internal unsafe static NativeRecord32Id84* ExchangeRecord32(NativeRecord32Id84** _Val, NativeRecord32Id84** _New_val)
    {
        NativeRecord32Id84* result = (NativeRecord32Id84*)*(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return result;
    }

    internal unsafe static void DestroyRecord32Pointer(NativeRecord32Id84** A_0)
    {
    }

    internal unsafe static cbz* ForwardTreeValue(cbz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void DestroyInt(ccd* A_0, int* _Ptr)
    {
    }

    internal unsafe static void ConstructTreeValueCopy(cav* A_0, cbz* _Ptr, cbz* r)
    {
        // Copy-builds a 40-byte tree value at _Ptr from r through aaib; the allocator argument is
        // not consulted.
        aaib((cbz*)PlacementNew(40uL, _Ptr), ForwardTreeValue(r));
    }

    internal static void InitializeSquareRootOfTwo()
    {
        // Must run before InitializeInverseSquareRootOfTwo, which divides by the value stored
        // here.
        omz = sqrt(2.0);
    }

    internal static void InitializeInverseSquareRootOfTwo()
    {
        // Depends on omz already holding the square root of two; called earlier, it would divide
        // by whatever omz held at that point.
        omv = 1.0 / omz;
    }

    internal unsafe static void PushBackBoundary(BoundaryList* r, SegmentBoundary* _Val)
    {
        aaiy(r, _Val);
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* DereferenceReversePointIterator(NativeBlock8Bytes73* _Target, AllocatorTagMove A_1)
    {
        // aajy is applied to the reverse iterator first, and the point pointer is then read from
        // the iterator it returns.
        return GetIteratorPointer(aajy(_Target));
    }

    internal unsafe static Cyvovo.Beldalio.Core.Modeler.Quantity.Segment* GetSegmentAt(SegmentVector* r, ulong _Pos)
    {
        // The first 8 bytes of r hold the base address of the segment storage, and each segment
        // takes 24 bytes, so position 2 sits 48 bytes in. _Pos must stay below the element count,
        // because the index is not checked here.
        return (Cyvovo.Beldalio.Core.Modeler.Quantity.Segment*)(*(long*)(NativeBlock24Bytes127*)r + (long)(_Pos * 24uL));
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* GetPolylinePointAt(bhd* r, ulong _Pos)
    {
        // Polyline points take 64 bytes, so _Pos 3 lies 192 bytes past the base address read from
        // the first 8 bytes of r; _Pos must be a valid index.
        return (Quadri.Math.Polyline2D.PolylinePoint*)(*(long*)(NativeBlock24Bytes112*)r + (long)(_Pos * 64uL));
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* GetPolylinePointAtConst(bhd* r, ulong _Pos)
    {
        // Computes the same address as GetPolylinePointAt; only the name differs.
        return (Quadri.Math.Polyline2D.PolylinePoint*)(*(long*)(NativeBlock24Bytes112*)r + (long)(_Pos * 64uL));
    }

    internal unsafe static void PushBackPolylinePoint(bhd* r, Quadri.Math.Polyline2D.PolylinePoint* _Val)
    {
        aaji(r, ReturnPolylineArg(_Val));
    }

    internal unsafe static Quadri.Math.Polygon2D* GetPolygonAt(ft* r, ulong _Pos)
    {
        // Each Polygon2D takes 120 bytes from the base address at the start of r, so _Pos 1 lies
        // 120 bytes in.
        return (Quadri.Math.Polygon2D*)(*(long*)(NativeBlock24Bytes110*)r + (long)(_Pos * 120uL));
    }

    internal unsafe static void DestroyBoundaryRange(BoundaryList* r, SegmentBoundary* _First, SegmentBoundary* _Last)
    {
    }

    internal unsafe static NativeBlock8Bytes73* DecrementPointIterator(NativeBlock8Bytes73* r)
    {
        DecrementPointIteratorBase((NativeBlock8Bytes41*)r);
        return r;
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* GetIteratorPointer(NativeBlock8Bytes73* r)
    {
        return UnfancyPolylinePoint(GetIteratorBasePointer((NativeBlock8Bytes41*)r));
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* UnfancyPolylinePoint(Quadri.Math.Polyline2D.PolylinePoint* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void MoveAssignPolylinePoints(bhd* r, bhd* _Right, AllocatorTag A_2)
    {
        // The move is done by xeu on the two 24-byte storage blocks; the allocator tag only picks
        // the overload.
        xeu((NativeBlock24Bytes112*)r, (NativeBlock24Bytes112*)_Right);
    }

    internal unsafe static NativeBlock8Bytes73* InitPointIterator(NativeBlock8Bytes73* r, Quadri.Math.Polyline2D.PolylinePoint* A_1, _Container_base0* A_2)
    {
        InitPointIteratorBase((NativeBlock8Bytes41*)r, A_1, A_2);
        return r;
    }

    internal unsafe static NativeBlock8Bytes41* DecrementPointIteratorBase(NativeBlock8Bytes41* r)
    {
        *(long*)r -= 64L;
        return r;
    }

    internal unsafe static Quadri.Math.Polyline2D.PolylinePoint* GetIteratorBasePointer(NativeBlock8Bytes41* r)
    {
        // The iterator's first 8 bytes hold the current point address.
        return (Quadri.Math.Polyline2D.PolylinePoint*)*(long*)r;
    }

    internal unsafe static NativeBlock8Bytes41* InitPointIteratorBase(NativeBlock8Bytes41* r, Quadri.Math.Polyline2D.PolylinePoint* _Parg, _Container_base0* _Pvector)
    {
        *(long*)r = (long)_Parg;
        SetIteratorContainer((_Iterator_base0*)r, _Pvector);
        return r;
    }

    internal unsafe static SegmentBoundary* ForwardBoundary(SegmentBoundary* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void ConstructBoundary(BoundaryAllocator* A_0, SegmentBoundary* _Ptr, SegmentBoundary* r)
    {
        // Reserves a 192-byte SegmentBoundary slot at _Ptr and has xio build it there from the
        // boundary at r.
        xio((SegmentBoundary*)PlacementNew(192uL, _Ptr), ForwardBoundary(r));
    }
}
