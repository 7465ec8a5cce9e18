/*
 * Static helpers on Module1 that work on native objects through raw pointers, reading and writing
 * fields at fixed byte offsets. They cover several jobs: teardown chains for exception types,
 * iterators that keep a node pointer in their first word, views that reinterpret a container
 * address as its allocator, allocate and deallocate pairs sized by element width, and string
 * helpers over NativeString. Many methods take their target as r and return it, so calls can be
 * chained. BuildCutFillVolume feeds both volume parts and intersection graphs into one result.
 * ComputeInverseSqrtTwo depends on ComputeSqrtTwo having run first.
 */
using NativeLayout;
using Quadri.Math;
using Cyvovo.Novapoint.Core.Modeler.Quantity;

internal partial class Module1
{
    /// <summary>
    /// Allocates nothing and ignores _Size, so _Where comes back unchanged. The caller must already
    /// own storage at _Where that is large enough.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where)
    {
        void* _Ptr = _Where;
        return _Ptr;
    }

    /// <summary>
    /// Returns 9223372036854775807, the largest signed 64-bit value.
    /// </summary>
    internal static long GetLongMax()
    {
        long _Ret = long.MaxValue;
        return _Ret;
    }

    /// <summary>
    /// Reinterprets the bad_alloc as its exception base and hands it to qso.
    /// DestroyBadArrayNewLength also ends here.
    /// </summary>
    internal static unsafe void DestroyBadAlloc(bad_alloc* r)
    {
        qso((exception*)r);
    }

    /// <summary>
    /// Chains from bad_array_new_length to bad_alloc and then to qso.
    /// </summary>
    internal static unsafe void DestroyBadArrayNewLength(bad_array_new_length* r)
    {
        DestroyBadAlloc((bad_alloc*)r);
    }

    internal static unsafe void DestroyExceptionPtr(exception_ptr* r)
    {
        __ExceptionPtrDestroy(r);
    }

    /// <summary>
    /// Copies _Rhs into r through __ExceptionPtrCopy and returns r, so the call can be used as the
    /// value of an assignment.
    /// </summary>
    internal static unsafe exception_ptr* AssignExceptionPtr(exception_ptr* r, exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(r, _Rhs);
        return r;
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Returns its input unchanged. AppendCString and AssignCStringNullTerminated pass the strlen
    /// result through it.
    /// </summary>
    internal static ulong GetIdentityLength(ulong _Len)
    {
        return _Len;
    }

    /// <summary>
    /// The body is empty, so this call has no effect on the object.
    /// </summary>
    internal static unsafe void ResetContainerBase(_Container_base0* r)
    {
    }

    internal static unsafe void InitContainerBase(_Container_base0* r, _Fake_allocator* _Alloc)
    {
    }

    /// <summary>
    /// The body is empty. Every iterator initializer below calls it, so their container argument is
    /// dropped and only the node pointer is stored.
    /// </summary>
    internal static unsafe void SetIteratorContainer(_Iterator_base0* r, void* _Container)
    {
    }

    /// <summary>
    /// Reads the proxy pointer from the first word of _Parent and stores it in the first word of
    /// the iterator. A null _Parent stores null.
    /// </summary>
    internal static unsafe void BindIteratorToProxy(_Iterator_base12* r, _Container_base12* _Parent)
    {
        *(_Container_proxy**)r = _Parent != null ? *(_Container_proxy**)_Parent : null;
    }

    /// <summary>
    /// Returns r without reading or writing either argument.
    /// </summary>
    internal static unsafe _Fake_proxy_ptr_impl* InitFakeProxyPtr(_Fake_proxy_ptr_impl* r, _Fake_allocator* _Alloc, _Container_base0* _Container)
    {
        return r;
    }

    internal static unsafe void ResetFakeProxyPtr(_Fake_proxy_ptr_impl* r)
    {
    }

    /// <summary>
    /// Stores the square root of 2, about 1.41421356, in crj.
    /// </summary>
    internal static void ComputeSqrtTwo()
    {
        crj = sqrt(2d);
    }

    /// <summary>
    /// Reads crj, so ComputeSqrtTwo must run first. With crj at 1.41421356 this gives about
    /// 0.70710678. If crj still holds 0, cpk becomes positive infinity.
    /// </summary>
    internal static void ComputeInverseSqrtTwo()
    {
        cpk = 1d / crj;
    }

    /// <summary>
    /// Returns r without copying anything from _Right.
    /// </summary>
    internal static unsafe ContainerCopyBase* AssignDq(ContainerCopyBase* r, ContainerCopyBase* _Right)
    {
        return r;
    }

    /// <summary>
    /// runtime_error teardown ends in qso through the exception base. range_error, _System_error,
    /// system_error and ios_base.failure all chain down to this method.
    /// </summary>
    internal static unsafe void DestroyRuntimeError(runtime_error* r)
    {
        qso((exception*)r);
    }

    internal static unsafe void DestroyRangeError(range_error* r)
    {
        DestroyRuntimeError((runtime_error*)r);
    }

    internal static unsafe void DestroySystemBase(_System_error* r)
    {
        DestroyRuntimeError((runtime_error*)r);
    }

    internal static unsafe void DestroySystemError(system_error* r)
    {
        DestroySystemBase((_System_error*)r);
    }

    internal static unsafe void DestroyBadCast(bad_cast* r)
    {
        qso((exception*)r);
    }

    internal static unsafe void DestroyBadWeakPtr(bad_weak_ptr* r)
    {
        qso((exception*)r);
    }

    /// <summary>
    /// The chain runs failure, then system_error, then _System_error, then runtime_error, then qso.
    /// </summary>
    internal static unsafe void DestroyIosFailure(ios_base.failure* r)
    {
        DestroySystemError((system_error*)r);
    }

    /// <summary>
    /// Reads the first 4 bytes of the record as an int and casts it to the Level enum.
    /// </summary>
    internal static unsafe LogInformation.Level GetLogLevel(LogInformation* r)
    {
        return (LogInformation.Level)(*(int*)r);
    }

    /// <summary>
    /// Creates one result through xru. qvt runs twice on that same result, first with the volume
    /// parts and then with the intersection graphs, so both inputs add to a single result. That
    /// result is returned as its VolumeResult base.
    /// </summary>
    internal static unsafe VolumeResult* BuildCutFillVolume(CutFillFeatureVolumeOutputGenerator* r, es* volumeParts, et* intersectionGraphs, QuantityCallbacks* callbacks)
    {
        FeatureVolumeResult* result = xru();
        qvt(r, volumeParts, result, callbacks);
        qvt(r, intersectionGraphs, result, callbacks);
        return (VolumeResult*)result;
    }

    internal static unsafe void DestroyEventBase(ev* r)
    {
        DestroyListBase((ex*)r);
    }

    /// <summary>
    /// Follows the pointer in r's first word and returns the address 32 bytes past it. A node at
    /// address N gives N + 32.
    /// </summary>
    internal static unsafe NodeListPointer** GetEntryListSlot(Record8Slot56* r)
    {
        return (NodeListPointer**)(*(byte**)r + 32);
    }

    /// <summary>
    /// Head and allocator are both views of the same object r. Both are passed to rdy.
    /// </summary>
    internal static unsafe void DestroyListBase(ex* r)
    {
        Record16Slot94* _Head = GetListHead(r);
        rdy(_Head, GetListAllocator(r));
    }

    /// <summary>
    /// Uses the same offset rule as GetEntryListSlot: the node pointer in the first word plus 32
    /// bytes.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** GetGraphsSlot(Record8Slot52* r)
    {
        return (Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs**)(*(byte**)r + 32);
    }

    /// <summary>
    /// Passes r to qzb as its fb view and returns r for chaining.
    /// </summary>
    internal static unsafe ez* ResetBaseNode(ez* r)
    {
        qzb((fb*)r);
        return r;
    }

    /// <summary>
    /// Returns the address 16 bytes past the node pointer held in the first word.
    /// </summary>
    internal static unsafe HashNode* GetBaseNodeSlot(ez* r)
    {
        return GetBaseNodeSlotRef((fb*)r);
    }

    /// <summary>
    /// CompareBaseNodes checks only whether both first words hold the same node pointer. This
    /// method inverts that result.
    /// </summary>
    internal static unsafe bool IsBaseNodeNotEqual(fb* r, fb* _Right)
    {
        return !CompareBaseNodes(r, _Right);
    }

    /// <summary>
    /// CompareVolumeIters first calls ValidateVolumeIters, which is empty, and then compares the
    /// stored element pointers.
    /// </summary>
    internal static unsafe bool IsVolumeIterNotEqual(NativeBlock8Bytes43* r, NativeBlock8Bytes43* _Right)
    {
        return !CompareVolumeIters(r, _Right);
    }

    /// <summary>
    /// Moves the stored pointer forward by 8 bytes, which is one pointer-sized element of the
    /// BaseVolumePart* array.
    /// </summary>
    internal static unsafe NativeBlock8Bytes43* AdvanceVolumeIter(NativeBlock8Bytes43* r)
    {
        *(byte**)r += 8;
        return r;
    }

    /// <summary>
    /// Returns the stored pointer itself, that is, the address of the current array slot, not the
    /// part it points to.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart** GetVolumeIterCurrent(NativeBlock8Bytes43* r)
    {
        return *(Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart***)r;
    }

    /// <summary>
    /// Reads the first word of the vector data, its start pointer, and points the iterator s there.
    /// Registering the container does nothing.
    /// </summary>
    internal static unsafe NativeBlock8Bytes43* BeginVolumeIter(es* r, NativeBlock8Bytes43* s)
    {
        NativeBlock24Bytes116* _Data = (NativeBlock24Bytes116*)r;
        InitVolumeIter(s, *(Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart***)_Data, (_Container_base0*)ReturnLiSelf(_Data));
        return s;
    }

    /// <summary>
    /// Transfers ownership: ReleaseFe returns other's pointer and nulls other's field, and that
    /// pointer is written into r's first word.
    /// </summary>
    internal static unsafe Cyvovo.Core.ClrUtilities.fe* AssignFe(Cyvovo.Core.ClrUtilities.fe* r, Cyvovo.Core.ClrUtilities.fe* other)
    {
        *(char**)r = ReleaseFe(other);
        return r;
    }

    /// <summary>
    /// Does the same transfer as AssignFe, but for an sbyte buffer.
    /// </summary>
    internal static unsafe Cyvovo.Core.ClrUtilities.ff* AssignFf(Cyvovo.Core.ClrUtilities.ff* r, Cyvovo.Core.ClrUtilities.ff* other)
    {
        *(sbyte**)r = ReleaseFf(other);
        return r;
    }

    /// <summary>
    /// Hands the held pointer to the caller and nulls the field, so the holder no longer references
    /// the buffer.
    /// </summary>
    internal static unsafe sbyte* ReleaseBuffer(msclr.interop.details.fg* r)
    {
        sbyte* _Ptr = *(sbyte**)r;
        *(sbyte**)r = null;
        return _Ptr;
    }

    internal static unsafe sbyte* GetBufferPointer(msclr.interop.details.fg* r)
    {
        return *(sbyte**)r;
    }

    /// <summary>
    /// Passes the held pointer to ReleaseMemory. The field itself is not changed.
    /// </summary>
    internal static unsafe void FreeBuffer(msclr.interop.details.fg* r)
    {
        ReleaseMemory(*(void**)r);
    }

    /// <summary>
    /// Stores the new block from AllocateMemory in the first word and returns the holder.
    /// </summary>
    internal static unsafe msclr.interop.details.fg* AllocateBuffer(msclr.interop.details.fg* r, ulong _size)
    {
        *(sbyte**)r = (sbyte*)AllocateMemory(_size);
        return r;
    }

    /// <summary>
    /// Builds a base-node iterator in s from the node pointer in r's first word, with no owning
    /// list.
    /// </summary>
    internal static unsafe ez* InitBaseNodeFromList(fi* r, ez* s)
    {
        InitBaseNodeWithList(s, *(NodeHolder**)r, null);
        return s;
    }

    internal static unsafe void ClearContainerStorage(fn* r)
    {
        ClearContainerAndDetach(r);
    }

    /// <summary>
    /// Order matters: ConstructKkZero sets up the allocator and data parts first, and only then
    /// does qzn run on the whole container.
    /// </summary>
    internal static unsafe fn* InitContainerWithZeroArgs(fn* r)
    {
        ConstructKkZero((kk*)r, default(_Zero_then_variadic_args_t));
        qzn(r);
        return r;
    }

    internal static unsafe bool IsCoordIterNotEqual(fq* r, fq* _Right)
    {
        return !CompareCoordIters(r, _Right);
    }

    /// <summary>
    /// Returns the address 16 bytes past the node pointer in the first word.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.Coordinate** GetCoordinateSlot(fq* r)
    {
        return (Cyvovo.Core.Math.TIN.HalfEdge.Coordinate**)(*(byte**)r + 16);
    }

    /// <summary>
    /// Starts s at the node pointer stored in r's first word, with no list.
    /// </summary>
    internal static unsafe fq* BeginCoordinateIter(NodeListPointer* r, fq* s)
    {
        InitCoordIter(s, *(hk**)r, null);
        return s;
    }

    /// <summary>
    /// The Destroy…Container methods from here to DestroyEgContainer each forward r to their own
    /// helper without checking for null.
    /// </summary>
    internal static unsafe void DestroyFuContainer(fu* r)
    {
        qzt(r);
    }

    internal static unsafe void DestroyFvContainer(GeometryProxy* r)
    {
        qzy(r);
    }

    internal static unsafe void DestroyFxContainer(LineProxy2D* r)
    {
        rad(r);
    }

    internal static unsafe void DestroyFyContainer(LineProxy3D* r)
    {
        rai(r);
    }

    internal static unsafe void DestroyFzContainer(UIntProxy* r)
    {
        ran(r);
    }

    internal static unsafe void DestroyEiContainer(PointProxy3D* r)
    {
        ras(r);
    }

    internal static unsafe void DestroyGeContainer(ge* r)
    {
        raw(r);
    }

    internal static unsafe void DestroyEhContainer(PointContainer* r)
    {
        ray(r);
    }

    internal static unsafe void DestroyEgContainer(DoubleNode* r)
    {
        rbd(r);
    }

    internal static unsafe DoubleAllocator* ReturnGiSelf(DoubleAllocator* r)
    {
        return r;
    }

    /// <summary>
    /// Compares the target size with the current size from qyd. Example: current 5, new 8 calls
    /// qyf(r, 3, _Ch) to append three copies of _Ch. New 3 calls rbl(r, 3). An equal size also
    /// takes the rbl branch.
    /// </summary>
    internal static unsafe void ResizeStringFill(NativeString* r, ulong _Newsize, sbyte _Ch)
    {
        ulong _Oldsize = qyd(r);
        if (_Newsize <= _Oldsize)
        {
            rbl(r, _Newsize);
        }
        else
        {
            qyf(r, _Newsize - _Oldsize, _Ch);
        }
    }

    /// <summary>
    /// _Ptr must be null-terminated, because its length comes from strlen. That length and the
    /// pointer are passed to qyf to append.
    /// </summary>
    internal static unsafe NativeString* AppendCString(NativeString* r, sbyte* _Ptr)
    {
        return qyf(r, _Ptr, GetIdentityLength(GetCStringLength(_Ptr)));
    }

    internal static unsafe NativeString* AssignFromCString(NativeString* r, sbyte* _Ptr)
    {
        return AssignCStringNullTerminated(r, _Ptr);
    }

    internal static unsafe ez* InitBaseNodeWithList(ez* r, NodeHolder* _Pnode, hj* _Plist)
    {
        InitBaseNodeIter((fb*)r, _Pnode, _Plist);
        return r;
    }

    /// <summary>
    /// Reaches ResetBxty through DestroyHzBase. ResetBxty is empty, so this teardown changes
    /// nothing.
    /// </summary>
    internal static unsafe void DestroyHvBase(ArrayHandle* r)
    {
        DestroyHzBase((ArrayBase*)r);
    }

    internal static unsafe void DestroyHzBase(ArrayBase* r)
    {
        ResetBxty((ArrayBase.ArrayBaseTypes*)r);
    }

    /// <summary>
    /// Runs rbd only when the held pointer is non-null, so an empty holder is skipped. The pointer
    /// is not cleared afterward. The other Release…Node methods follow the same pattern.
    /// </summary>
    internal static unsafe void ReleaseIbNode(ib* r)
    {
        if (*(DoubleNode**)r != null)
        {
            rbd(*(DoubleNode**)r);
        }
    }

    /// <summary>
    /// Skips null and otherwise passes the PointContainer to ray.
    /// </summary>
    internal static unsafe void ReleaseIcNode(ic* r)
    {
        if (*(PointContainer**)r != null)
        {
            ray(*(PointContainer**)r);
        }
    }

    internal static unsafe void ReleaseIeNode(ie* r)
    {
        if (*(PointProxy3D**)r != null)
        {
            ras(*(PointProxy3D**)r);
        }
    }

    /// <summary>
    /// Skips null and otherwise passes the UIntProxy to ran.
    /// </summary>
    internal static unsafe void ReleaseIgNode(ig* r)
    {
        if (*(UIntProxy**)r != null)
        {
            ran(*(UIntProxy**)r);
        }
    }

    internal static unsafe void ReleaseIhNode(ih* r)
    {
        if (*(LineProxy3D**)r != null)
        {
            rai(*(LineProxy3D**)r);
        }
    }

    internal static unsafe void ReleaseIiNode(ii* r)
    {
        if (*(LineProxy2D**)r != null)
        {
            rad(*(LineProxy2D**)r);
        }
    }

    internal static unsafe void ReleaseIjNode(ij* r)
    {
        if (*(GeometryProxy**)r != null)
        {
            qzy(*(GeometryProxy**)r);
        }
    }

    /// <summary>
    /// Skips null and otherwise passes the fu to qzt.
    /// </summary>
    internal static unsafe void ReleaseIkNode(ik* r)
    {
        if (*(fu**)r != null)
        {
            qzt(*(fu**)r);
        }
    }

    /// <summary>
    /// Stores the node pointer in the first word. The list argument goes to the no-op
    /// SetIteratorContainer.
    /// </summary>
    internal static unsafe Record8Slot56* InitEwIterator(Record8Slot56* r, NativeRecord40Id85* _Pnode, Record16Slot94* _Plist)
    {
        *(NativeRecord40Id85**)r = _Pnode;
        SetIteratorContainer((_Iterator_base0*)r, _Plist);
        return r;
    }

    /// <summary>
    /// Reinterprets the list object as its head record and passes it through PassThroughIm.
    /// </summary>
    internal static unsafe Record16Slot94* GetListHead(ex* r)
    {
        return PassThroughIm((Record16Slot94*)r);
    }

    internal static unsafe AllocatorBase* GetListAllocator(ex* r)
    {
        return CastKaToIo((MapBase*)r);
    }

    /// <summary>
    /// Uses the same layout as InitEwIterator: node pointer in the first word, list argument
    /// unused.
    /// </summary>
    internal static unsafe Record8Slot52* InitEyIterator(Record8Slot52* r, NativeRecord40Id80* _Pnode, Record16Slot89* _Plist)
    {
        *(NativeRecord40Id80**)r = _Pnode;
        SetIteratorContainer((_Iterator_base0*)r, _Plist);
        return r;
    }

    /// <summary>
    /// Two iterators are equal exactly when their first words point to the same node.
    /// </summary>
    internal static unsafe bool CompareBaseNodes(fb* r, fb* _Right)
    {
        return *(void**)r == *(void**)_Right;
    }

    /// <summary>
    /// Returns the address 16 bytes past the node pointer held in the first word.
    /// </summary>
    internal static unsafe HashNode* GetBaseNodeSlotRef(fb* r)
    {
        return (HashNode*)(*(byte**)r + 16);
    }

    internal static unsafe fb* InitBaseNodeIter(fb* r, NodeHolder* _Pnode, hj* _Plist)
    {
        *(NodeHolder**)r = _Pnode;
        SetIteratorContainer((_Iterator_base0*)r, _Plist);
        return r;
    }

    internal static unsafe bool CompareVolumeIters(NativeBlock8Bytes43* r, NativeBlock8Bytes43* _Right)
    {
        ValidateVolumeIters(r, _Right);
        return *(void**)r == *(void**)_Right;
    }

    /// <summary>
    /// Stores the element pointer. Together with AdvanceVolumeIter and GetVolumeIterCurrent, this
    /// gives a pointer-stepping iterator over BaseVolumePart* slots.
    /// </summary>
    internal static unsafe NativeBlock8Bytes43* InitVolumeIter(NativeBlock8Bytes43* r, Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart** _Parg, _Container_base0* _Pvector)
    {
        *(Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart***)r = _Parg;
        SetIteratorContainer((_Iterator_base0*)r, _Pvector);
        return r;
    }

    internal static unsafe Record16Slot89* GetIrPointer(fd* r)
    {
        return PassThroughIr((Record16Slot89*)r);
    }

    /// <summary>
    /// Returns the held pointer and nulls the field, so the caller becomes the owner.
    /// </summary>
    internal static unsafe char* ReleaseFe(Cyvovo.Core.ClrUtilities.fe* r)
    {
        char* _Ptr = *(char**)r;
        *(char**)r = null;
        return _Ptr;
    }

    internal static unsafe sbyte* ReleaseFf(Cyvovo.Core.ClrUtilities.ff* r)
    {
        sbyte* _Ptr = *(sbyte**)r;
        *(sbyte**)r = null;
        return _Ptr;
    }

    internal static unsafe void ResetHj(hj* r)
    {
    }

    internal static unsafe Allocator* GetItView(fi* r)
    {
        return CastKbToIt((kb*)r);
    }

    internal static unsafe ListAllocator* GetJeFromContainer(fn* r)
    {
        return CastKkToJe((kk*)r);
    }

    /// <summary>
    /// Order matters. The base reset is a no-op, then the head pointer read from the data goes
    /// first to reb and then to rfs, both with the same allocator view.
    /// </summary>
    internal static unsafe void ClearContainerAndDetach(fn* r)
    {
        ListAllocator* _Al = GetJeFromContainer(r);
        DataHolder* _Data = (DataHolder*)r;
        ResetContainerBase((_Container_base0*)_Data);
        reb(_Al, *(NodePointer**)_Data);
        rfs(_Al, *(NodePointer**)_Data);
    }

    /// <summary>
    /// Compares only the stored node pointers.
    /// </summary>
    internal static unsafe bool CompareCoordIters(fq* r, fq* _Right)
    {
        return *(void**)r == *(void**)_Right;
    }

    internal static unsafe fq* InitCoordIter(fq* r, hk* _Pnode, hl* _Plist)
    {
        *(hk**)r = _Pnode;
        SetIteratorContainer((_Iterator_base0*)r, _Plist);
        return r;
    }

    /// <summary>
    /// GetJhFromFu and GetJhStorage both return the same address as r, cast to the allocator type.
    /// </summary>
    internal static unsafe GeometryAllocator* GetJhFromFu(fu* r)
    {
        return CastKqToJh((kq*)r);
    }

    internal static unsafe GeometryAllocator* GetJhStorage(fu* r)
    {
        return GetJhStorageRef((kq*)r);
    }

    /// <summary>
    /// Passes the range and the allocator view of r to FreeRingCurveRange. _First and _Last must
    /// bound one range.
    /// </summary>
    internal static unsafe void DestroyRingCurveRange(fu* r, RingCurve2D** _First, RingCurve2D** _Last)
    {
        FreeRingCurveRange(_First, _Last, GetJhStorage(r));
    }

    internal static unsafe GeometryAllocator* ReturnJhSelf(GeometryAllocator* r, GeometryAllocator* _Al)
    {
        return r;
    }

    internal static unsafe GeometryAllocatorAlt* GetJjFromFv(GeometryProxy* r)
    {
        return CastKrToJj((kr*)r);
    }

    /// <summary>
    /// Passes the IGeometry* range and the allocator view to FreeGeometryRange.
    /// </summary>
    internal static unsafe void DestroyGeometryRange(GeometryProxy* r, IGeometry** _First, IGeometry** _Last)
    {
        FreeGeometryRange(_First, _Last, GetJjStorage(r));
    }

    internal static unsafe GeometryAllocatorAlt* ReturnJjSelf(GeometryAllocatorAlt* r, GeometryAllocatorAlt* _Al)
    {
        return r;
    }

    internal static unsafe NodeRef* GetJlFromFx(LineProxy2D* r)
    {
        return CastKsToJl((ListNode*)r);
    }

    internal static unsafe NodeRef* GetJlStorage(LineProxy2D* r)
    {
        return GetJlStorageRef((ListNode*)r);
    }

    /// <summary>
    /// Passes the LineString2D range and the allocator view to rfx.
    /// </summary>
    internal static unsafe void DestroyLineString2DRange(LineProxy2D* r, LineString2D* _First, LineString2D* _Last)
    {
        rfx(_First, _Last, GetJlStorage(r));
    }

    internal static unsafe NodeRef* ReturnJlSelf(NodeRef* r, NodeRef* _Al)
    {
        return r;
    }

    internal static unsafe ValueHolderAlt* GetJnFromFy(LineProxy3D* r)
    {
        return CastKtToJn((ListHandle*)r);
    }

    internal static unsafe ValueHolderAlt* GetJnStorage(LineProxy3D* r)
    {
        return GetJnStorageRef((ListHandle*)r);
    }

    /// <summary>
    /// Passes the LineString3D range and the allocator view to rfy.
    /// </summary>
    internal static unsafe void DestroyLineString3DRange(LineProxy3D* r, LineString3D* _First, LineString3D* _Last)
    {
        rfy(_First, _Last, GetJnStorage(r));
    }

    internal static unsafe ValueHolderAlt* ReturnJnSelf(ValueHolderAlt* r, ValueHolderAlt* _Al)
    {
        return r;
    }

    internal static unsafe UIntAllocator* GetJpFromFz(UIntProxy* r)
    {
        return CastKuToJp((VectorProxy*)r);
    }

    internal static unsafe UIntAllocator* GetJpStorage(UIntProxy* r)
    {
        return GetJpStorageRef((VectorProxy*)r);
    }

    /// <summary>
    /// Passes the uint range and the allocator view to FreeUIntRange.
    /// </summary>
    internal static unsafe void DestroyUintRange(UIntProxy* r, uint* _First, uint* _Last)
    {
        FreeUIntRange(_First, _Last, GetJpStorage(r));
    }

    internal static unsafe UIntAllocator* ReturnJpSelf(UIntAllocator* r, UIntAllocator* _Al)
    {
        return r;
    }

    internal static unsafe ValueProxy* GetGcFromEi(PointProxy3D* r)
    {
        return CastKvToGc((DequeProxy*)r);
    }

    internal static unsafe ValueProxy* GetGcStorage(PointProxy3D* r)
    {
        return GetGcStorageRef((DequeProxy*)r);
    }

    /// <summary>
    /// Passes the Point3D range and the allocator view to rga.
    /// </summary>
    internal static unsafe void DestroyPoint3DRange(PointProxy3D* r, Point3D* _First, Point3D* _Last)
    {
        rga(_First, _Last, GetGcStorage(r));
    }

    internal static unsafe ValueProxy* ReturnGcSelf(ValueProxy* r, ValueProxy* _Al)
    {
        return r;
    }

    internal static unsafe ValueProxyAlt* GetGfFromEh(PointContainer* r)
    {
        return CastKxToGf((SetNode*)r);
    }

    internal static unsafe ValueProxyAlt* GetGfStorage(PointContainer* r)
    {
        return GetGfStorageRef((SetNode*)r);
    }

    /// <summary>
    /// Passes the Point2D range and the allocator view to rgb.
    /// </summary>
    internal static unsafe void DestroyPoint2DRange(PointContainer* r, Point2D* _First, Point2D* _Last)
    {
        rgb(_First, _Last, GetGfStorage(r));
    }

    internal static unsafe ValueProxyAlt* ReturnGfSelf(ValueProxyAlt* r, ValueProxyAlt* _Al)
    {
        return r;
    }

    internal static unsafe DoubleAllocator* GetGiFromEg(DoubleNode* r)
    {
        return CastKyToGi((TreeNode*)r);
    }

    internal static unsafe DoubleAllocator* GetGiStorage(DoubleNode* r)
    {
        return GetGiStorageRef((TreeNode*)r);
    }

    /// <summary>
    /// Passes the double range and the allocator view to FreeDoubleRange.
    /// </summary>
    internal static unsafe void DestroyDoubleRange(DoubleNode* r, double* _First, double* _Last)
    {
        FreeDoubleRange(_First, _Last, GetGiStorage(r));
    }

    internal static unsafe DoubleAllocator* ReturnGiSelfAlloc(DoubleAllocator* r, DoubleAllocator* _Al)
    {
        return r;
    }

    internal static unsafe ArrayHolder* GetJwFromDr(NativeString* r)
    {
        return CastHvToJw((ArrayHandle*)r);
    }

    internal static unsafe ArrayHolder* GetJwStorage(NativeString* r)
    {
        return GetJwStorageRef((ArrayHandle*)r);
    }

    /// <summary>
    /// Returns the pointer to the larger value. On a tie it returns _Left, for example 3 and 3
    /// gives _Left.
    /// </summary>
    internal static unsafe ulong* MaxULongPointer(ulong* _Left, ulong* _Right)
    {
        return *_Left < *_Right ? _Right : _Left;
    }

    /// <summary>
    /// _Ptr must be null-terminated. Its strlen length and the pointer go to rbp.
    /// </summary>
    internal static unsafe NativeString* AssignCStringNullTerminated(NativeString* r, sbyte* _Ptr)
    {
        return rbp(r, _Ptr, GetIdentityLength(GetCStringLength(_Ptr)));
    }

    internal static unsafe NativeString* AssignFromDr(NativeString* r, NativeString* _Right)
    {
        return qyf(r, _Right);
    }

    /// <summary>
    /// Copies the 32 raw bytes of _Right into r, then hands _Right to rbk. _Tag is not used.
    /// </summary>
    internal static unsafe void MoveAssignDr(NativeString* r, NativeString* _Right, AllocatorTag _Tag)
    {
        CopyDrContents(r, _Right);
        rbk(_Right);
    }

    internal static unsafe void ResetBxty(ArrayBase.ArrayBaseTypes* r)
    {
    }

    /// <summary>
    /// When rby reports true, the string pointer is read from the first word. Otherwise the
    /// object's own address is returned, meaning the characters are stored inside it.
    /// </summary>
    internal static unsafe sbyte* GetHzCString(ArrayBase* r)
    {
        sbyte* _Ptr = (sbyte*)r;
        if (rby(r))
        {
            _Ptr = PassThroughSByte(*(sbyte**)r);
        }
        return _Ptr;
    }

    /// <summary>
    /// Follows the same two-way rule as GetHzCString.
    /// </summary>
    internal static unsafe sbyte* GetHzStorage(ArrayBase* r)
    {
        sbyte* _Ptr = (sbyte*)r;
        if (rby(r))
        {
            _Ptr = PassThroughSByte(*(sbyte**)r);
        }
        return _Ptr;
    }

    internal static unsafe ArrayHolder* ReturnJwSelf(ArrayHolder* r, ArrayHolder* _Al)
    {
        return r;
    }

    /// <summary>
    /// Limits the count through ClampCount before allocating. r is not used. Elements are single
    /// bytes, so the count equals the byte size.
    /// </summary>
    internal static unsafe sbyte* AllocateJwBuffer(ArrayHolder* r, ulong _Count)
    {
        return (sbyte*)AllocateBytes2(ClampCount(_Count));
    }

    /// <summary>
    /// Passes _Count directly to rgn as the byte size, because each element is one byte.
    /// </summary>
    internal static unsafe void DeallocateJwBuffer(ArrayHolder* r, sbyte* _Ptr, ulong _Count)
    {
        rgn(_Ptr, _Count);
    }

    /// <summary>
    /// Uses memcpy, so the two ranges must not overlap. MoveBytes uses memmove when they might.
    /// </summary>
    internal static unsafe sbyte* CopyBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return (sbyte*)memcpy(_First1, _First2, _Count);
    }

    /// <summary>
    /// _First must point to a null-terminated byte string.
    /// </summary>
    internal static unsafe ulong GetCStringLength(sbyte* _First)
    {
        return strlen(_First);
    }

    internal static unsafe AllocatorBase* CastKaToIo(MapBase* r)
    {
        return (AllocatorBase*)r;
    }

    internal static unsafe void ValidateVolumeIters(NativeBlock8Bytes43* r, NativeBlock8Bytes43* _Right)
    {
    }

    internal static unsafe Allocator* CastKbToIt(kb* r)
    {
        return (Allocator*)r;
    }

    internal static unsafe ListAllocator* CastKkToJe(kk* r)
    {
        return (ListAllocator*)r;
    }

    internal static unsafe ListAllocator* GetJeStorage(fn* r)
    {
        return GetJeStorageRef((kk*)r);
    }

    internal static unsafe IteratorBase* InitCaFromContainer(fn* r, IteratorBase* s)
    {
        InitCaWithNode(s, *(NodePointer**)r, null);
        return s;
    }

    /// <summary>
    /// The element count goes through MaxElements144 before allocation.
    /// </summary>
    internal static unsafe NodePointer* AllocateKl(ListAllocator* r, ulong _Count)
    {
        return (NodePointer*)AllocateBytes2(MaxElements144(_Count));
    }

    internal static unsafe GeometryAllocator* CastKqToJh(kq* r)
    {
        return (GeometryAllocator*)r;
    }

    internal static unsafe GeometryAllocator* GetJhStorageRef(kq* r)
    {
        return (GeometryAllocator*)r;
    }

    /// <summary>
    /// The typed Allocate and Deallocate pairs below use one shared rule. Allocation converts the
    /// count through MaxElementsN, and release passes count times N bytes to rgn. N is 8 for
    /// RingCurve2D*.
    /// </summary>
    internal static unsafe RingCurve2D** AllocateRingCurves(GeometryAllocator* r, ulong _Count)
    {
        return (RingCurve2D**)AllocateBytes2(MaxElements8(_Count));
    }

    internal static unsafe void DeallocateRingCurves(GeometryAllocator* r, RingCurve2D** _Ptr, ulong _Count)
    {
        // Example: 4 ring-curve pointers release 4 × 8 = 32 bytes.
        rgn(_Ptr, _Count * 8ul);
    }

    internal static unsafe GeometryAllocatorAlt* CastKrToJj(kr* r)
    {
        return (GeometryAllocatorAlt*)r;
    }

    internal static unsafe GeometryAllocatorAlt* GetJjStorage(GeometryProxy* r)
    {
        return GetJjStorageRef((kr*)r);
    }

    internal static unsafe IGeometry** AllocateGeometries(GeometryAllocatorAlt* r, ulong _Count)
    {
        return (IGeometry**)AllocateBytes2(MaxElements8(_Count));
    }

    internal static unsafe void DeallocateGeometries(GeometryAllocatorAlt* r, IGeometry** _Ptr, ulong _Count)
    {
        rgn(_Ptr, _Count * 8ul);
    }

    internal static unsafe NodeRef* CastKsToJl(ListNode* r)
    {
        return (NodeRef*)r;
    }

    internal static unsafe NodeRef* GetJlStorageRef(ListNode* r)
    {
        return (NodeRef*)r;
    }

    internal static unsafe LineString2D* AllocateLineString2Ds(NodeRef* r, ulong _Count)
    {
        return (LineString2D*)AllocateBytes2(MaxElements128(_Count));
    }

    internal static unsafe void DeallocateLineString2Ds(NodeRef* r, LineString2D* _Ptr, ulong _Count)
    {
        // Each LineString2D takes 128 bytes, so 3 of them release 384 bytes.
        rgn(_Ptr, _Count * 128ul);
    }

    internal static unsafe ValueHolderAlt* CastKtToJn(ListHandle* r)
    {
        return (ValueHolderAlt*)r;
    }

    internal static unsafe ValueHolderAlt* GetJnStorageRef(ListHandle* r)
    {
        return (ValueHolderAlt*)r;
    }

    internal static unsafe LineString3D* AllocateLineString3Ds(ValueHolderAlt* r, ulong _Count)
    {
        return (LineString3D*)AllocateBytes2(MaxElements168(_Count));
    }

    internal static unsafe void DeallocateLineString3Ds(ValueHolderAlt* r, LineString3D* _Ptr, ulong _Count)
    {
        // Each LineString3D takes 168 bytes, so 2 of them release 336 bytes.
        rgn(_Ptr, _Count * 168ul);
    }

    internal static unsafe UIntAllocator* CastKuToJp(VectorProxy* r)
    {
        return (UIntAllocator*)r;
    }

    internal static unsafe UIntAllocator* GetJpStorageRef(VectorProxy* r)
    {
        return (UIntAllocator*)r;
    }

    internal static unsafe uint* AllocateUints(UIntAllocator* r, ulong _Count)
    {
        return (uint*)AllocateBytes2(MaxElements4(_Count));
    }

    internal static unsafe void DeallocateUints(UIntAllocator* r, uint* _Ptr, ulong _Count)
    {
        // Each uint takes 4 bytes, so 10 of them release 40 bytes.
        rgn(_Ptr, _Count * 4ul);
    }

    internal static unsafe ValueProxy* CastKvToGc(DequeProxy* r)
    {
        return (ValueProxy*)r;
    }

    internal static unsafe ValueProxy* GetGcStorageRef(DequeProxy* r)
    {
        return (ValueProxy*)r;
    }

    internal static unsafe Point3D* AllocatePoint3Ds(ValueProxy* r, ulong _Count)
    {
        return (Point3D*)AllocateBytes2(MaxElements32(_Count));
    }

    internal static unsafe void DeallocatePoint3Ds(ValueProxy* r, Point3D* _Ptr, ulong _Count)
    {
        // Each Point3D takes 32 bytes, so 10 of them release 320 bytes.
        rgn(_Ptr, _Count * 32ul);
    }

    internal static unsafe NodeBase* GetKwFromGe(ge* r)
    {
        return CastLfToKw((ResettableBase*)r);
    }

    internal static unsafe void DestroyLine2DRange(ge* r, Line2D* _First, Line2D* _Last)
    {
        rgw(_First, _Last, GetKwFromGe(r));
    }

    internal static unsafe void DeallocateLine2Ds(NodeBase* r, Line2D* _Ptr, ulong _Count)
    {
        // Each Line2D takes 56 bytes, so 5 of them release 280 bytes.
        rgn(_Ptr, _Count * 56ul);
    }

    internal static unsafe ValueProxyAlt* CastKxToGf(SetNode* r)
    {
        return (ValueProxyAlt*)r;
    }

    internal static unsafe ValueProxyAlt* GetGfStorageRef(SetNode* r)
    {
        return (ValueProxyAlt*)r;
    }

    internal static unsafe Point2D* AllocatePoint2Ds(ValueProxyAlt* r, ulong _Count)
    {
        return (Point2D*)AllocateBytes2(MaxElements24(_Count));
    }

    internal static unsafe void DeallocatePoint2Ds(ValueProxyAlt* r, Point2D* _Ptr, ulong _Count)
    {
        // Each Point2D takes 24 bytes, so 6 of them release 144 bytes.
        rgn(_Ptr, _Count * 24ul);
    }

    internal static unsafe DoubleAllocator* CastKyToGi(TreeNode* r)
    {
        return (DoubleAllocator*)r;
    }

    internal static unsafe DoubleAllocator* GetGiStorageRef(TreeNode* r)
    {
        return (DoubleAllocator*)r;
    }

    internal static unsafe double* AllocateDoubles(DoubleAllocator* r, ulong _Count)
    {
        return (double*)AllocateBytes2(MaxElements8(_Count));
    }

    internal static unsafe void DeallocateDoubles(DoubleAllocator* r, double* _Ptr, ulong _Count)
    {
        // Each double takes 8 bytes.
        rgn(_Ptr, _Count * 8ul);
    }

    internal static unsafe ArrayHolder* CastHvToJw(ArrayHandle* r)
    {
        return (ArrayHolder*)r;
    }

    internal static unsafe ArrayHolder* GetJwStorageRef(ArrayHandle* r)
    {
        return (ArrayHolder*)r;
    }

    /// <summary>
    /// Copies exactly the first 32 bytes of _Right's storage over r's. Any separately held buffer
    /// is shared, not duplicated.
    /// </summary>
    internal static unsafe void CopyDrContents(NativeString* r, NativeString* _Right)
    {
        byte* _Dest = (byte*)PassThroughHz((ArrayBase*)r);
        byte* _Src = (byte*)PassThroughHzAlt((ArrayBase*)_Right);
        memcpy(_Dest, _Src, 32ul);
    }

    /// <summary>
    /// Returns ulong.MaxValue whatever the allocator is.
    /// </summary>
    internal static unsafe ulong GetJwMaxSize(ArrayHolder* _Al)
    {
        return ulong.MaxValue;
    }

    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// memset writes _Ch into _Count bytes starting at _First and returns _First.
    /// </summary>
    internal static unsafe sbyte* FillCharRange(sbyte* _First, ulong _Count, sbyte _Ch)
    {
        return (sbyte*)memset(_First, _Ch, _Count);
    }

    /// <summary>
    /// memmove allows the source and destination ranges to overlap.
    /// </summary>
    internal static unsafe sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    /// <summary>
    /// Stores the node pointer in the first word. _Plist goes to the no-op SetIteratorContainer.
    /// </summary>
    internal static unsafe IteratorBase* InitCaWithNode(IteratorBase* r, NodePointer* _Pnode, DataHolder* _Plist)
    {
        *(NodePointer**)r = _Pnode;
        SetIteratorContainer((_Iterator_base0*)r, _Plist);
        return r;
    }

    internal static unsafe ListAllocator* GetJeStorageRef(kk* r)
    {
        return (ListAllocator*)r;
    }

    internal static unsafe GeometryAllocatorAlt* GetJjStorageRef(kr* r)
    {
        return (GeometryAllocatorAlt*)r;
    }

    internal static unsafe NodeBase* CastLfToKw(ResettableBase* r)
    {
        return (NodeBase*)r;
    }

    internal static unsafe NativeBlock24Bytes116* ReturnLiSelf(NativeBlock24Bytes116* _Val)
    {
        return _Val;
    }

    internal static unsafe fn* ReturnFnSelf(fn* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes the allocator view to PassThroughJe, then initializes the data part through rha. _Tag
    /// only selects this overload.
    /// </summary>
    internal static unsafe kk* ConstructKkZero(kk* r, _Zero_then_variadic_args_t _Tag)
    {
        PassThroughJe((ListAllocator*)r);
        rha((DataHolder*)r);
        return r;
    }

    internal static unsafe RingCurve2D** ReturnRingCurvePtr(RingCurve2D** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes _Val1 to PassThroughJh and then initializes r's data block through rhd. _Tag only
    /// selects this overload.
    /// </summary>
    internal static unsafe kq* ConstructKqOne(kq* r, _One_then_variadic_args_t _Tag, GeometryAllocator* _Val1)
    {
        PassThroughJh(_Val1);
        rhd((NativeBlock24Bytes113*)r);
        return r;
    }

    /// <summary>
    /// Passes the source range, the destination and the allocator view to rih, and returns rih's
    /// result.
    /// </summary>
    internal static unsafe RingCurve2D** CopyRingCurveRange(fu* r, RingCurve2D** _First, RingCurve2D** _Last, RingCurve2D** _Dest)
    {
        return rih(_First, _Last, _Dest, GetJhStorage(r));
    }

    /// <summary>
    /// Passes _Val1 to PassThroughJj and then initializes r's data block through rhe.
    /// </summary>
    internal static unsafe kr* ConstructKrOne(kr* r, _One_then_variadic_args_t _Tag, GeometryAllocatorAlt* _Val1)
    {
        PassThroughJj(_Val1);
        rhe((NativeBlock24Bytes98*)r);
        return r;
    }
}
