/*
 * Supplies low-level pointer helpers for the native volume-calculation containers. Identity
 * forwarders hand a typed pointer back unchanged. Assign and Exchange routines copy 8-byte or
 * 4-byte slot values. Iterator routines store an element pointer, register the owning container
 * through SetIteratorContainer, and step by a fixed byte width. Iterator equality compares only
 * the stored pointer. The Release and Deallocate routines pass rgn a byte count equal to element
 * count times element size (8, 32, 48 or 120), and the 8 and 120 sizes match the matching iterator
 * steps. A few routines fill shared static values (square root of two and its inverse) that must
 * be set in order.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;
using Cyvovo.Core.Math;
using Cyvovo.Core.Math.TIN;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns its argument unchanged without reading the pointee. Like the other Forward routines
    /// here it does no null check, so a null input comes back as null.
    /// </summary>
    internal static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* ForwardElevationPointer(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Arg)
    {
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* r = _Arg;
        return r;
    }

    /// <summary>
    /// Identity on a bxr pointer. ForwardBxrHandle gives the same result with a single return
    /// statement.
    /// </summary>
    internal static NativeLayout.bxr* ForwardBxrPointer(NativeLayout.bxr* _Arg)
    {
        NativeLayout.bxr* r = _Arg;
        return r;
    }

    /// <summary>
    /// Behaves exactly like ForwardElevationPointer and ForwardElevationRef. None of the three
    /// touches the pointee, so any of them can be used where an elevation pointer is passed
    /// through.
    /// </summary>
    internal static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* ForwardElevationHandle(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Arg)
    {
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* r = _Arg;
        return r;
    }

    /// <summary>
    /// Copies the 8-byte value stored at r into the slot at _Obj. The destination address goes
    /// through PlacementNew with size 8, and the source is read as one long, so both slots must
    /// hold at least 8 accessible bytes. The source is not cleared, so afterwards both slots hold
    /// the same pointer.
    /// </summary>
    internal static void AssignBxlHandle(NativeLayout.NativeRecord48Id90** _Obj, NativeLayout.NativeRecord48Id90** r)
    {
        *((long*)PlacementNew(8ul, (void*)ForwardBxlSlot(_Obj))) = *((long*)ForwardBxlArg(r));
    }

    /// <summary>
    /// Same 8-byte slot copy as AssignBxlHandle, for bxy handles. The value moves bit for bit as a
    /// long, and this method touches nothing beyond those 8 bytes.
    /// </summary>
    internal static void AssignBxyHandle(NativeLayout.bxy** _Obj, NativeLayout.bxy** r)
    {
        *((long*)PlacementNew(8ul, (void*)ForwardBxyPointer(_Obj))) = *((long*)ForwardBxyArg2(r));
    }

    /// <summary>
    /// Identity on an int pointer, used where a caller expects an int slot to be forwarded as is.
    /// </summary>
    internal static int* ForwardIntPointer3(int* _Val)
    {
        int* r = _Val;
        return r;
    }

    /// <summary>
    /// The body is empty. The int at _Ptr is left as it is and no memory is handed back.
    /// </summary>
    internal static void ReleaseBxqInt(NativeLayout.bxq* __unnamed000, int* _Ptr)
    {
    }

    /// <summary>
    /// Same 8-byte slot copy as AssignBxlHandle, for bxs handles. The source slot keeps its value.
    /// </summary>
    internal static void AssignBxsHandle(NativeLayout.bxs** _Obj, NativeLayout.bxs** r)
    {
        *((long*)PlacementNew(8ul, (void*)ForwardBxsPointer(_Obj))) = *((long*)ForwardBxsArg2(r));
    }

    /// <summary>
    /// Identity on a VolumeTypeStatus pointer. The status value itself is not read or copied.
    /// </summary>
    internal static Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* ForwardVolumeTypeStatus(Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Val)
    {
        Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* r = _Val;
        return r;
    }

    /// <summary>
    /// The body is empty, so the status at _Ptr keeps its value and nothing is released.
    /// </summary>
    internal static void ReleaseBxpVolumeStatus(NativeLayout.bxp* __unnamed000, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Ptr)
    {
    }

    /// <summary>
    /// Identity on a Record16Slot130 pointer.
    /// </summary>
    internal static NativeLayout.Record16Slot130* ForwardQzPointer(NativeLayout.Record16Slot130* _Val)
    {
        NativeLayout.Record16Slot130* r = _Val;
        return r;
    }

    /// <summary>
    /// Returns _Val. The int pointer argument is ignored, so any value, including null, may be
    /// passed for it.
    /// </summary>
    internal static double* ForwardDoublePointer(double* _Val, int* __unnamed001)
    {
        double* r = _Val;
        return r;
    }

    /// <summary>
    /// Compares the two 32-bit values as unsigned. The round trip through int and back to uint
    /// keeps the bit pattern, and the bez argument is not used.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessUnsigned(NativeLayout.bez* r, uint* _Left, uint* _Right)
    {
        // Example: with *_Left = 0xFFFFFFFF and *_Right = 1, the test is 4294967295 < 1, which is
        // false. A signed comparison would have read -1 < 1 and returned true.
        bool s = (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
        return s;
    }

    internal static uint* ForwardUIntPointer(uint* _Val)
    {
        uint* r = _Val;
        return r;
    }

    /// <summary>
    /// Passes the buffer and its size in bytes to rgn, at 48 bytes per NativeRecord48Id90. For
    /// example, 3 elements give 144 bytes. The bxr argument is not used, and _Count must be the
    /// count the buffer was sized for, or the byte total will not match.
    /// </summary>
    internal static void ReleaseBxrBuffer(NativeLayout.bxr* __unnamed000, NativeLayout.NativeRecord48Id90* _Ptr, ulong _Count)
    {
        rgn((void*)(_Ptr), (ulong)(_Count) * 48);
    }

    internal static NativeLayout.bxr* ForwardBxrHandle(NativeLayout.bxr* r)
    {
        return r;
    }

    /// <summary>
    /// Reinterprets the Record16Slot27 pointer as byq and hands the same address to zqu. No
    /// conversion or copy takes place.
    /// </summary>
    internal static void ReleaseByuHandle(NativeLayout.Record16Slot27* r)
    {
        zqu((NativeLayout.byq*)r);
    }

    /// <summary>
    /// Two pointer casts, bxk to bxz and then bxz to bxr through CastBxzToBxr, so the returned
    /// address equals the input.
    /// </summary>
    internal static NativeLayout.bxr* ConvertBxkToBxr(NativeLayout.bxk* r)
    {
        NativeLayout.bxr* s = CastBxzToBxr((NativeLayout.bxz*)r);
        return s;
    }

    /// <summary>
    /// Returns a fixed upper bound on the element count, whatever A_0 holds. 384307168202282325 ×
    /// 48 = 18446744073709551600, which is within the unsigned 64-bit range, so a count up to this
    /// bound times the 48-byte size used by ReleaseBxrBuffer and DeallocateBxrElements cannot
    /// overflow.
    /// </summary>
    internal static ulong MaxBxrSize(NativeLayout.bxr* A_0)
    {
        ulong result = 384307168202282325UL;
        return result;
    }

    /// <summary>
    /// Same byte computation as ReleaseBxrBuffer, _Count × 48, passed to rgn. The bxr pointer is
    /// not read.
    /// </summary>
    internal static void DeallocateBxrElements(NativeLayout.bxr* r, NativeLayout.NativeRecord48Id90* _Ptr, ulong _Count)
    {
        rgn((void*)(_Ptr), (ulong)(_Count) * 48);
    }

    /// <summary>
    /// Reinterprets the address only. The bytes at r are not examined.
    /// </summary>
    internal static NativeLayout.bxr* CastBxzToBxr(NativeLayout.bxz* r)
    {
        NativeLayout.bxr* s = (NativeLayout.bxr*)r;
        return s;
    }

    /// <summary>
    /// Identity on a bxs handle slot, used in the same forwarding chain as ForwardBxsArg2.
    /// </summary>
    internal static NativeLayout.bxs** ForwardBxsHandle(NativeLayout.bxs** _Arg)
    {
        NativeLayout.bxs** r = _Arg;
        return r;
    }

    internal static NativeLayout.bxy** ForwardBxyHandle(NativeLayout.bxy** _Arg)
    {
        NativeLayout.bxy** r = _Arg;
        return r;
    }

    internal static Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* ForwardElevationRef(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Arg)
    {
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* r = _Arg;
        return r;
    }

    internal static NativeLayout.NativeRecord48Id90** ForwardBxlHandle(NativeLayout.NativeRecord48Id90** _Arg)
    {
        NativeLayout.NativeRecord48Id90** r = _Arg;
        return r;
    }

    internal static NativeLayout.NativeRecord8Id55* ForwardBycPointer(NativeLayout.NativeRecord8Id55* _Arg)
    {
        NativeLayout.NativeRecord8Id55* r = _Arg;
        return r;
    }

    /// <summary>
    /// Copies the 4-byte status value from r into the slot at _Ptr, treating both as int, so the
    /// enum's bit pattern is kept exactly. The bxp argument is not used.
    /// </summary>
    internal static void AssignVolumeStatusFromPointer(NativeLayout.bxp* __unnamed000, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Ptr, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* r)
    {
        *((int*)PlacementNew(4ul, (void*)_Ptr)) = *(int*)ForwardVolumeStatusA(r);
    }

    /// <summary>
    /// Same 4-byte copy as AssignVolumeStatusFromPointer, but the source is routed through
    /// ForwardVolumeStatusB instead of ForwardVolumeStatusA.
    /// </summary>
    internal static void AssignVolumeStatusFromAlt(NativeLayout.bxp* __unnamed000, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Ptr, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* r)
    {
        *((int*)PlacementNew(4ul, (void*)_Ptr)) = *(int*)ForwardVolumeStatusB(r);
    }

    /// <summary>
    /// Writes the int that PassThroughIntPointer3 yields for r into the 4-byte slot at _Ptr. The
    /// bxq argument is not used.
    /// </summary>
    internal static void AssignIntFromXsm(NativeLayout.bxq* __unnamed000, int* _Ptr, int* r)
    {
        *((int*)PlacementNew(4ul, (void*)_Ptr)) = *PassThroughIntPointer3(r);
    }

    /// <summary>
    /// Reads the old pointer before overwriting it, so the caller receives the previous value. For
    /// example, if *_Val holds P and *_New_val holds Q, then *_Val becomes Q and P is returned.
    /// _New_val is left unchanged.
    /// </summary>
    internal static NativeLayout.NativeRecord48Id90* ExchangeBxlHandle(NativeLayout.NativeRecord48Id90** _Val, NativeLayout.NativeRecord48Id90** _New_val)
    {
        NativeLayout.NativeRecord48Id90* r = _Val[0];
        _Val[0] = _New_val[0];
        return r;
    }

    /// <summary>
    /// The body is empty. The slot at _Obj keeps its pointer and nothing is freed.
    /// </summary>
    internal static void ReleaseBxlHandle(NativeLayout.NativeRecord48Id90** _Obj)
    {
    }

    /// <summary>
    /// The copy tag and allocator tag carry no data and are ignored. The result is exactly what
    /// CreateQxRange returns for r and _Val.
    /// </summary>
    internal static NativeLayout.NativeRecord32Id121* CreateQxCopy(NativeLayout.qx* r, uint* _Val, NativeLayout.qx._Copy_tag __unnamed001, NativeLayout.AllocatorTag __unnamed002)
    {
        NativeLayout.NativeRecord32Id121* result = CreateQxRange(r, _Val);
        return result;
    }

    /// <summary>
    /// Returns the slot address unchanged. It is used by AssignBxlHandle and AssignBxlTarget as the
    /// destination.
    /// </summary>
    internal static NativeLayout.NativeRecord48Id90** ForwardBxlSlot(NativeLayout.NativeRecord48Id90** _Val)
    {
        return _Val;
    }

    internal static NativeLayout.NativeRecord48Id90** ForwardBxlArg(NativeLayout.NativeRecord48Id90** _Arg)
    {
        NativeLayout.NativeRecord48Id90** r = _Arg;
        return r;
    }

    internal static NativeLayout.bxy** ForwardBxyArg2(NativeLayout.bxy** _Arg)
    {
        NativeLayout.bxy** r = _Arg;
        return r;
    }

    internal static NativeLayout.bxs** ForwardBxsArg2(NativeLayout.bxs** _Arg)
    {
        NativeLayout.bxs** r = _Arg;
        return r;
    }

    internal static NativeLayout.bxg* ForwardBxgPointer(NativeLayout.bxg* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The body is empty, so the 16-byte bxg at _Ptr is not torn down here.
    /// </summary>
    internal static void ReleaseBxgSlot(NativeLayout.bxr* __unnamed000, NativeLayout.bxg* _Ptr)
    {
    }

    /// <summary>
    /// Exchange like ExchangeBxlHandle, but the new value comes from an untyped slot and is cast to
    /// NativeRecord48Id90*. The old pointer is read first and returned.
    /// </summary>
    internal static NativeLayout.NativeRecord48Id90* ExchangeBxlWithVoid(NativeLayout.NativeRecord48Id90** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord48Id90* r = _Val[0];
        _Val[0] = (NativeLayout.NativeRecord48Id90*)_New_val[0];
        return r;
    }

    /// <summary>
    /// Treats the first bytes of the bxg as a double. The address is unchanged, so writing through
    /// the result modifies the bxg in place.
    /// </summary>
    internal static double* ReinterpretBxgAsDouble(NativeLayout.bxg* _Val)
    {
        double* r = (double*)_Val;
        return r;
    }

    internal static NativeLayout.NativeRecord48Id90** ForwardBxlTarget(NativeLayout.NativeRecord48Id90** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Prepares a 16-byte bxg at _Ptr through PlacementNew, then passes it to zsi together with the
    /// double and int pointers forwarded unchanged. The bxr argument is not used.
    /// </summary>
    internal static void InitBxgWithDouble(NativeLayout.bxr* __unnamed000, NativeLayout.bxg* _Ptr, double* r, int* s)
    {
        zsi((NativeLayout.bxg*)PlacementNew(16ul, (void*)_Ptr), ReturnSameDoublePtr(r), PassThroughIntPointer3(s));
    }

    /// <summary>
    /// Same 8-byte slot copy as AssignBxlHandle, with the source routed through ForwardBxlTarget
    /// instead of ForwardBxlArg.
    /// </summary>
    internal static void AssignBxlTarget(NativeLayout.NativeRecord48Id90** _Obj, NativeLayout.NativeRecord48Id90** r)
    {
        *((long*)PlacementNew(8ul, (void*)ForwardBxlSlot(_Obj))) = *((long*)ForwardBxlTarget(r));
    }

    internal static NativeLayout.NativeRecord48Id90** ForwardBxlSource(NativeLayout.NativeRecord48Id90** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the first pointer field of the head returned by GetPairHead and passes it to zsk,
    /// along with the allocator from GetPairAllocator and the key pointer s. The head is read
    /// before the call, so its value at that moment is what zsk receives.
    /// </summary>
    internal static NativeLayout.NativeRecord32Id121* CreateQxRange(NativeLayout.qx* r, uint* s)
    {
        NativeLayout.NativeRecord32Id121* result = zsk(GetPairAllocator(r), *(NativeLayout.NativeRecord32Id121**)GetPairHead(r), ForwardUIntArg(s));
        return result;
    }

    /// <summary>
    /// Identity on a uint pointer. It is used by CreateQxRange and AssignUIntToRa.
    /// </summary>
    internal static uint* ForwardUIntArg(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes _Count × 32 bytes to rgn, 32 being the size of NativeRecord32Id121. For example, 4
    /// nodes give 128 bytes. The ra argument is not used.
    /// </summary>
    internal static void ReleaseRgRange(NativeLayout.ra* r, NativeLayout.NativeRecord32Id121* _Ptr, ulong _Count)
    {
        rgn((void*)(_Ptr), (ulong)(_Count) * 32);
    }

    /// <summary>
    /// Copies the 32-bit value as an int, so the unsigned bit pattern is kept without conversion.
    /// For example, 0xFFFFFFFF stays 0xFFFFFFFF.
    /// </summary>
    internal static void AssignUIntToRa(NativeLayout.ra* __unnamed000, uint* _Ptr, uint* r)
    {
        *((int*)PlacementNew(4ul, (void*)_Ptr)) = *(int*)ForwardUIntArg(r);
    }

    /// <summary>
    /// 8-byte slot copy for NativeRecord32Id121 handles, with the destination routed through
    /// ReturnSameRecordHolder. The source slot keeps its value.
    /// </summary>
    internal static void AssignRgHandle(NativeLayout.NativeRecord32Id121** _Obj, NativeLayout.NativeRecord32Id121** r)
    {
        *((long*)PlacementNew(8ul, (void*)ReturnSameRecordHolder(_Obj))) = *((long*)ForwardRgHandle(r));
    }

    /// <summary>
    /// Exchange for NativeRecord32Id121 slots. The old value is read and returned, then replaced by
    /// the untyped new value.
    /// </summary>
    internal static NativeLayout.NativeRecord32Id121* ExchangeRgWithVoid(NativeLayout.NativeRecord32Id121** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord32Id121* r = _Val[0];
        _Val[0] = (NativeLayout.NativeRecord32Id121*)_New_val[0];
        return r;
    }

    internal static NativeLayout.NativeRecord32Id121** ForwardRgHandle(NativeLayout.NativeRecord32Id121** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores √2 (about 1.41421) in the shared static nsr.
    /// </summary>
    internal static void InitSqrtTwo7()
    {
        nsr = sqrt(2);
    }

    /// <summary>
    /// Must run after InitSqrtTwo7, because it divides by the current nsr. Once nsr holds √2, nsl
    /// becomes about 0.70711.
    /// </summary>
    internal static void InitInverseSqrtTwo8()
    {
        nsl = 1 / nsr;
    }

    /// <summary>
    /// Returns r. The second pointer is ignored, so nothing is copied from A_0 into r.
    /// </summary>
    internal static VolumeToolConfiguration* ForwardVolumeToolConfig(VolumeToolConfiguration* r, VolumeToolConfiguration* A_0)
    {
        VolumeToolConfiguration* s = r;
        return s;
    }

    /// <summary>
    /// Always runs zta on r first. Only if bit 0 of A_0 is set does it then pass r to delete with
    /// size 8. For example, A_0 = 1 or 3 frees the memory, while 0 or 2 leaves it allocated. The
    /// address is returned in either case, so after a delete it must not be dereferenced.
    /// </summary>
    internal static void* DestroyVolumeToolConfig(VolumeToolConfiguration* r, uint A_0)
    {
        zta(r);
        if ((A_0 & 1) != 0)
        {
            delete((void*)r, 8);
        }

        void* s = (void*)r;
        return s;
    }

    /// <summary>
    /// Returns r and ignores A_0. ForwardVolumeToolFactoryCopy behaves the same way.
    /// </summary>
    internal static VolumeToolConfigurationFactory* ForwardVolumeToolFactory(VolumeToolConfigurationFactory* r, VolumeToolConfigurationFactory* A_0)
    {
        VolumeToolConfigurationFactory* s = r;
        return s;
    }

    internal static VolumeToolConfigurationFactory* ForwardVolumeToolFactoryCopy(VolumeToolConfigurationFactory* r, VolumeToolConfigurationFactory* A_0)
    {
        VolumeToolConfigurationFactory* s = r;
        return s;
    }

    /// <summary>
    /// Returns r without reading A_0. ForwardVolumePartsServiceCopy is identical.
    /// </summary>
    internal static VolumePartsService* ForwardVolumePartsService(VolumePartsService* r, VolumePartsService* A_0)
    {
        VolumePartsService* s = r;
        return s;
    }

    internal static VolumePartsService* ForwardVolumePartsServiceCopy(VolumePartsService* r, VolumePartsService* A_0)
    {
        VolumePartsService* s = r;
        return s;
    }

    /// <summary>
    /// Calls VolumeManager.DeleteInstance with no arguments.
    /// </summary>
    internal static void ReleaseVolumeManager()
    {
        VolumeManager.DeleteInstance();
    }

    /// <summary>
    /// Reads the data pointer stored in the first 8 bytes of the list and advances it by _Pos ints.
    /// _Pos is not compared with any size here, so the caller must keep it within the stored
    /// elements.
    /// </summary>
    internal static int* ElementAddress(NativeLayout.IntList* r, ulong _Pos)
    {
        // Example: if the data pointer is 0x1000 and _Pos is 3, the result is 0x1000 + 3 × 4 =
        // 0x100C.
        int* s = *(int**)(NativeLayout.NativeBlock24Bytes134*)r + _Pos;
        return s;
    }

    /// <summary>
    /// Returns the same address as ElementAddress(r, 0): the first pointer field of the list.
    /// </summary>
    internal static int* FirstElementAddress(NativeLayout.IntList* r)
    {
        int* s = *(int**)r;
        return s;
    }

    /// <summary>
    /// Reads the first 8 bytes of r as a bet pointer and returns it.
    /// </summary>
    internal static NativeLayout.bet* BaseIteratorTarget(NativeLayout.rw* r)
    {
        NativeLayout.bet* s = *(NativeLayout.bet**)(NativeLayout.bfl*)r;
        return s;
    }

    /// <summary>
    /// Builds the node iterator s from the node that zmn returns for _Keyval and the container head
    /// from ToQzBase. The filled s is returned.
    /// </summary>
    internal static NativeLayout.bxd* InsertQxKeyed(NativeLayout.qx* r, NativeLayout.bxd* s, uint* _Keyval)
    {
        InsertListNode(s, zmn(r, _Keyval), ToQzBase(r));
        return s;
    }

    /// <summary>
    /// Uses the pointer stored at the start of the container head as the node, so the iterator
    /// refers to whatever node that head field names.
    /// </summary>
    internal static NativeLayout.bxd* InsertQxEnd(NativeLayout.qx* r, NativeLayout.bxd* s)
    {
        NativeLayout.Record16Slot130* rhs = ToQzBase(r);
        InsertListNode(s, *(NativeLayout.NativeRecord32Id121**)rhs, rhs);
        return s;
    }

    /// <summary>
    /// Stores √2 in nwr, independently of nsr.
    /// </summary>
    internal static void InitSqrtTwoCache()
    {
        nwr = sqrt(2.0);
    }

    /// <summary>
    /// Depends on InitSqrtTwoCache having run. If it has, nvu = 1.0 / √2, about 0.70711.
    /// </summary>
    internal static void InitInverseSqrtTwoCache()
    {
        nvu = 1.0 / nwr;
    }

    /// <summary>
    /// Passes the ordered-surfaces definition to zud as a NativeVolumeDefinition at the same
    /// address.
    /// </summary>
    internal static void DisposeOrderedSurfaceVolume(NativeOrderedSurfacesVolumeDefinition* r)
    {
        zud((NativeVolumeDefinition*)r);
    }

    /// <summary>
    /// Clears by treating the bzr as a bzn and calling ClearBznContainer.
    /// </summary>
    internal static void ClearBzrContainer(NativeLayout.bzr* r)
    {
        ClearBznContainer((NativeLayout.bzn*)r);
    }

    /// <summary>
    /// First registers the context as the IProgressCallback, then makes seven more calls. Each
    /// passes callbacks and one value taken from the context by yiq through yiw. Every call reads
    /// reportProgressContext, so it must stay valid for the whole sequence.
    /// </summary>
    internal static void BindProgressCallbacks(QuantityCallbacks* callbacks, ProgressCallback* reportProgressContext)
    {
        quv(callbacks, (IProgressCallback*)reportProgressContext);
        quw(callbacks, yiq(reportProgressContext));
        qux(callbacks, yir(reportProgressContext));
        quy(callbacks, yis(reportProgressContext));
        quz(callbacks, yit(reportProgressContext));
        qva(callbacks, yiu(reportProgressContext));
        qvb(callbacks, yiv(reportProgressContext));
        qvc(callbacks, yiw(reportProgressContext));
    }

    /// <summary>
    /// Maps the managed selection to the native one by name.
    /// </summary>
    internal static NativeVolumeDefinition.SurfaceSelection ConvertSurfaceSelection(VolumeDefinition.SurfaceSelection selection)
    {
        NativeVolumeDefinition.SurfaceSelection result;
        if (selection == VolumeDefinition.SurfaceSelection.Last)
        {
            result = NativeVolumeDefinition.SurfaceSelection.Last;
        }
        else if (selection == VolumeDefinition.SurfaceSelection.First)
        {
            result = NativeVolumeDefinition.SurfaceSelection.First;
        }
        else
        {
            // Any value other than Last or First, including an out-of-range enum value, becomes
            // None. For example, (SurfaceSelection)42 maps to None.
            result = NativeVolumeDefinition.SurfaceSelection.None;
        }

        return result;
    }

    /// <summary>
    /// Negation of EqualBzu, which compares the stored node pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualBzu(NativeLayout.bzu* _Left, NativeLayout.bzu* _Right)
    {
        return !EqualBzu(_Left, _Right);
    }

    /// <summary>
    /// Dereferences r to get a byte pointer, then returns the address 28 bytes past it as an int
    /// pointer. r must hold a non-null pointer to a block of at least 32 bytes.
    /// </summary>
    internal static int* BzuOffsetPointer(NativeLayout.bzu* r)
    {
        int* s = (int*)(*(byte**)r + 28);
        return s;
    }

    /// <summary>
    /// Treats the iterator as NativeBlock8Bytes53 and returns its stored element address through
    /// DereferenceBzwIterator.
    /// </summary>
    internal static NativeVolumeDefinition** ForwardNativeVolumeDefinitionHandle(NativeLayout.NativeBlock8Bytes83* r)
    {
        NativeVolumeDefinition** s = DereferenceBzwIterator((NativeLayout.NativeBlock8Bytes53*)r);
        return s;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualBzw(NativeLayout.NativeBlock8Bytes53* _Left, NativeLayout.NativeBlock8Bytes53* _Right)
    {
        return !EqualBzw(_Left, _Right);
    }

    /// <summary>
    /// Builds an iterator at the container's first element. The start pointer is read from the
    /// first 8 bytes of the 24-byte block, and the owning container comes from aaam.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes83* CopyBzqToBzv(NativeLayout.bzq* r, NativeLayout.NativeBlock8Bytes83* s)
    {
        NativeLayout.NativeBlock24Bytes126* rhs = (NativeLayout.NativeBlock24Bytes126*)r;
        InitVolumeDefinitionIterator(s, *(NativeVolumeDefinition***)rhs, (NativeLayout._Container_base0*)aaam(rhs));
        return s;
    }

    /// <summary>
    /// Forwards the append to zvf, passing the address of the pointer to add.
    /// </summary>
    internal static void AppendVolumeDefinition(NativeLayout.bzq* r, NativeVolumeDefinition** _Val)
    {
        zvf(r, _Val);
    }

    /// <summary>
    /// Forwards to zxt with the same container pointer.
    /// </summary>
    internal static void ClearBzqContainer(NativeLayout.bzq* r)
    {
        zxt(r);
    }

    /// <summary>
    /// Equal only when both stored 8-byte values match. No other iterator state is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualBzx(NativeLayout.bzx* _Left, NativeLayout.bzx* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualBzy(NativeLayout.NativeBlock8Bytes52* _Left, NativeLayout.NativeBlock8Bytes52* _Right)
    {
        return !EqualBzy(_Left, _Right);
    }

    /// <summary>
    /// Returns the NativeVolume pointer held in the iterator's first 8 bytes.
    /// </summary>
    internal static NativeVolume* ForwardNativeVolumePointer(NativeLayout.NativeBlock8Bytes52* r)
    {
        NativeVolume* s = *(NativeVolume**)r;
        return s;
    }

    /// <summary>
    /// Passes both containers to zyb as bzn, with _Right routed through aaat, and returns r so
    /// assignments can be chained.
    /// </summary>
    internal static NativeLayout.bzr* AssignBzrContainer(NativeLayout.bzr* r, NativeLayout.bzr* _Right)
    {
        zyb((NativeLayout.bzn*)r, (NativeLayout.bzn*)aaat(_Right));
        return r;
    }

    /// <summary>
    /// Fills s with the node that aaav returns for _Keyval and the container head from
    /// GetBznContainer, then returns s.
    /// </summary>
    internal static NativeLayout.NativeRecord8Id66* InsertBznKeyed(NativeLayout.bzn* r, NativeLayout.NativeRecord8Id66* s, int* _Keyval)
    {
        InitBzzIterator(s, aaav(r, _Keyval), GetBznContainer(r));
        return s;
    }

    /// <summary>
    /// Uses the pointer stored at the start of the container head as the node for the iterator
    /// written to s.
    /// </summary>
    internal static NativeLayout.NativeRecord8Id66* InsertBznEnd(NativeLayout.bzn* r, NativeLayout.NativeRecord8Id66* s)
    {
        NativeLayout.Record16Slot112* head = GetBznContainer(r);
        InitBzzIterator(s, *(NativeLayout.NativeRecord72Id103**)head, head);
        return s;
    }

    /// <summary>
    /// Passes the container head and the address from GetBznNodeEnd, which is r itself cast to cav,
    /// to aaax.
    /// </summary>
    internal static void ClearBznContainer(NativeLayout.bzn* r)
    {
        NativeLayout.Record16Slot112* s = GetBznContainer(r);
        aaax(s, GetBznNodeEnd(r));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualCaa(NativeLayout.NativeBlock8Bytes49* _Left, NativeLayout.NativeBlock8Bytes49* _Right)
    {
        return !EqualCaa(_Left, _Right);
    }

    /// <summary>
    /// Returns the NativeSegmentVolume pointer stored in the iterator.
    /// ForwardNativeSegmentVolumeAlt gives the same result.
    /// </summary>
    internal static NativeSegmentVolume* ForwardNativeSegmentVolumePointer(NativeLayout.NativeBlock8Bytes49* r)
    {
        NativeSegmentVolume* s = *(NativeSegmentVolume**)r;
        return s;
    }

    internal static NativeSegmentVolume* ForwardNativeSegmentVolumeAlt(NativeLayout.NativeBlock8Bytes49* r)
    {
        NativeSegmentVolume* s = *(NativeSegmentVolume**)r;
        return s;
    }

    /// <summary>
    /// Builds an iterator at the first segment volume. The start pointer is read from the 24-byte
    /// block, and the container comes from aaay.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes49* CopySegmentVolumeContainer(NativeLayout.bzp* r, NativeLayout.NativeBlock8Bytes49* s)
    {
        NativeLayout.NativeBlock24Bytes122* rhs = (NativeLayout.NativeBlock24Bytes122*)r;
        InitCaaIterator(s, *(NativeSegmentVolume**)rhs, (NativeLayout._Container_base0*)aaay(rhs));
        return s;
    }

    internal static void ClearBzpContainer(NativeLayout.bzp* r)
    {
        zyf(r);
    }

    internal static void ClearBzsContainer(NativeLayout.bzs* r)
    {
        zyh(r);
    }

    /// <summary>
    /// Builds a list iterator from the node pointer at the start of the head that GetCahContainer
    /// returns, with that head as the owning list.
    /// </summary>
    internal static NativeLayout.bzu* CopyCahToBzu(NativeLayout.cah* r, NativeLayout.bzu* s)
    {
        NativeLayout.Record16Slot93* rhs = GetCahContainer(r);
        InitBzuIterator(s, *(NativeLayout.NativeRecord32Id84**)rhs, rhs);
        return s;
    }

    /// <summary>
    /// Builds a NativeVolume iterator from the start pointer of the 24-byte block, with the
    /// container from aabc.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes52* CopyCaiToBzy(NativeLayout.cai* r, NativeLayout.NativeBlock8Bytes52* s)
    {
        NativeLayout.NativeBlock24Bytes125* rhs = (NativeLayout.NativeBlock24Bytes125*)r;
        InitBzyIterator(s, *(NativeVolume**)rhs, (NativeLayout._Container_base0*)aabc(rhs));
        return s;
    }

    internal static NativeSurfaceDefinition** ForwardSurfaceDefinitionHandle(NativeLayout.NativeBlock8Bytes82* r)
    {
        return DereferenceBkuIterator((NativeLayout.NativeBlock8Bytes51*)r);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualBku(NativeLayout.NativeBlock8Bytes51* _Left, NativeLayout.NativeBlock8Bytes51* _Right)
    {
        return !EqualBku(_Left, _Right);
    }

    /// <summary>
    /// Builds a surface-definition iterator from the start pointer of the 24-byte block, with the
    /// container from aabd.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes82* CopyBkvToBkt(NativeLayout.bkv* r, NativeLayout.NativeBlock8Bytes82* s)
    {
        NativeLayout.NativeBlock24Bytes124* rhs = (NativeLayout.NativeBlock24Bytes124*)r;
        InitSurfaceDefinitionIterator(s, *(NativeSurfaceDefinition***)rhs, (NativeLayout._Container_base0*)aabd(rhs));
        return s;
    }

    internal static void AppendSurfaceDefinition(NativeLayout.bkv* r, NativeSurfaceDefinition** _Val)
    {
        zwr(r, _Val);
    }

    internal static void ClearBkvContainer(NativeLayout.bkv* r)
    {
        zys(r);
    }

    /// <summary>
    /// Fills r through InitBzwIterator at the same address and returns r.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes83* InitVolumeDefinitionIterator(NativeLayout.NativeBlock8Bytes83* r, NativeVolumeDefinition** A_0, NativeLayout._Container_base0* A_1)
    {
        InitBzwIterator((NativeLayout.NativeBlock8Bytes53*)r, A_0, A_1);
        return r;
    }

    internal static NativeLayout.NativeRecord8Id66* InitBzzIterator(NativeLayout.NativeRecord8Id66* r, NativeLayout.NativeRecord72Id103* A_0, NativeLayout.Record16Slot112* A_1)
    {
        InitBzxIterator((NativeLayout.bzx*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// Passes the same address to zwf as cag.
    /// </summary>
    internal static void ReleaseCafHandle(caf* r)
    {
        zwf((NativeLayout.cag*)r);
    }

    internal static NativeLayout.bzu* InitBzuIterator(NativeLayout.bzu* r, NativeLayout.NativeRecord32Id84* A_0, NativeLayout.Record16Slot93* A_1)
    {
        InitCasIterator((NativeLayout.Record8Slot55*)r, A_0, A_1);
        return r;
    }

    internal static NativeLayout.NativeBlock8Bytes82* InitSurfaceDefinitionIterator(NativeLayout.NativeBlock8Bytes82* r, NativeSurfaceDefinition** A_0, NativeLayout._Container_base0* A_1)
    {
        InitBkuIterator((NativeLayout.NativeBlock8Bytes51*)r, A_0, A_1);
        return r;
    }

    internal static NativeLayout.bzx* InitBzxIterator(NativeLayout.bzx* r, NativeLayout.NativeRecord72Id103* A_0, NativeLayout.Record16Slot112* A_1)
    {
        InitCauIterator((NativeLayout.Record8Slot69*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// Reads the stored bzs pointer and calls zyh only when it is non-zero, so a slot holding null
    /// is skipped.
    /// </summary>
    internal static void ReleaseCarHandle(NativeLayout.car* r)
    {
        if (*(long*)r != 0)
        {
            zyh(*(NativeLayout.bzs**)r);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualBzu(NativeLayout.bzu* _Left, NativeLayout.bzu* _Right)
    {
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Hands r to zyv and returns r.
    /// </summary>
    internal static NativeLayout.bzu* ClearBzuContainer(NativeLayout.bzu* r)
    {
        zyv((NativeLayout.Record8Slot55*)r);
        return r;
    }

    /// <summary>
    /// Stores the node pointer in the iterator's first 8 bytes before SetIteratorContainer records
    /// the list. The Equal routines and dereferences read that same first field.
    /// </summary>
    internal static NativeLayout.Record8Slot55* InitCasIterator(NativeLayout.Record8Slot55* r, NativeLayout.NativeRecord32Id84* _Pnode, NativeLayout.Record16Slot93* _Plist)
    {
        *(NativeLayout.NativeRecord32Id84**)r = _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Plist);
        return r;
    }

    /// <summary>
    /// ValidateBzwRange runs first. The result then depends only on the two stored element
    /// pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualBzw(NativeLayout.NativeBlock8Bytes53* _Left, NativeLayout.NativeBlock8Bytes53* _Right)
    {
        ValidateBzwRange(_Left, _Right);
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Advances by 8 bytes, one NativeVolumeDefinition* slot. For example, 0x2000 becomes 0x2008.
    /// No end check is made.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes53* IncrementBzwIterator(NativeLayout.NativeBlock8Bytes53* r)
    {
        *(long*)r = *(long*)r + 8L;
        return r;
    }

    /// <summary>
    /// Returns the stored element address, not the NativeVolumeDefinition* it points to.
    /// </summary>
    internal static NativeVolumeDefinition** DereferenceBzwIterator(NativeLayout.NativeBlock8Bytes53* r)
    {
        NativeVolumeDefinition** s = *(NativeVolumeDefinition***)r;
        return s;
    }

    internal static NativeLayout.NativeBlock8Bytes53* InitBzwIterator(NativeLayout.NativeBlock8Bytes53* r, NativeVolumeDefinition** _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(NativeVolumeDefinition***)r = _Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);
        return r;
    }

    internal static NativeLayout.cat* GetBzqContainerStart(NativeLayout.bzq* r)
    {
        NativeLayout.cat* result = CastCbaToCat((NativeLayout.cba*)r);
        return result;
    }

    /// <summary>
    /// The body is empty, so the range from _First to _Last is left as it is.
    /// </summary>
    internal static void EraseVolumeDefinitionRange(NativeLayout.bzq* r, NativeVolumeDefinition** _First, NativeVolumeDefinition** _Last)
    {
    }

    /// <summary>
    /// Passes the range and the container start from GetBzqContainerStart to aabj.
    /// </summary>
    internal static void ReleaseVolumeDefinitionRange(NativeLayout.bzq* r, NativeVolumeDefinition** _First, NativeVolumeDefinition** _Last)
    {
        aabj(_First, _Last, GetBzqContainerStart(r));
    }

    internal static NativeLayout.Record8Slot69* InitCauIterator(NativeLayout.Record8Slot69* r, NativeLayout.NativeRecord72Id103* _Pnode, NativeLayout.Record16Slot112* _Plist)
    {
        *(NativeLayout.NativeRecord72Id103**)r = _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Plist);
        return r;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualBzy(NativeLayout.NativeBlock8Bytes52* _Left, NativeLayout.NativeBlock8Bytes52* _Right)
    {
        ValidateBzyRange(_Left, _Right);
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Advances by 16 bytes per NativeVolume. For example, 0x3000 becomes 0x3010.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes52* IncrementBzyIterator(NativeLayout.NativeBlock8Bytes52* r)
    {
        *(long*)r = *(long*)r + 16L;
        return r;
    }

    internal static NativeLayout.NativeBlock8Bytes52* InitBzyIterator(NativeLayout.NativeBlock8Bytes52* r, NativeVolume* _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(NativeVolume**)r = _Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);
        return r;
    }

    /// <summary>
    /// The body is empty, so the node at _Ptr is not destroyed here.
    /// </summary>
    internal static void DestroyCalNode(NativeLayout.Record16Slot112* r, NativeLayout.NativeRecord72Id103* _Ptr)
    {
    }

    internal static NativeLayout.Record16Slot112* GetBznContainer(NativeLayout.bzn* r)
    {
        NativeLayout.Record16Slot112* s = aabk((NativeLayout.Record16Slot112*)r);
        return s;
    }

    /// <summary>
    /// Both node-begin and node-end helpers return r itself cast to cav, so they yield the same
    /// address.
    /// </summary>
    internal static NativeLayout.cav* GetBznNodeBegin(NativeLayout.bzn* r)
    {
        return CastCbbToCav((NativeLayout.cbb*)r);
    }

    internal static NativeLayout.cav* GetBznNodeEnd(NativeLayout.bzn* r)
    {
        NativeLayout.cav* s = CastCbbToCavAlt((NativeLayout.cbb*)r);
        return s;
    }

    internal static NativeLayout.cav* ForwardCavAlloc(NativeLayout.cav* r, NativeLayout.cav* _Al)
    {
        NativeLayout.cav* s = r;
        return s;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualCaa(NativeLayout.NativeBlock8Bytes49* _Left, NativeLayout.NativeBlock8Bytes49* _Right)
    {
        ValidateCaaRange(_Left, _Right);
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Advances by 120 bytes, the same per-element size DeallocateSegmentVolumes uses. For example,
    /// 0x4000 becomes 0x4078.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes49* IncrementCaaIterator(NativeLayout.NativeBlock8Bytes49* r)
    {
        *(long*)r = *(long*)r + 120L;
        return r;
    }

    internal static NativeLayout.NativeBlock8Bytes49* InitCaaIterator(NativeLayout.NativeBlock8Bytes49* r, NativeSegmentVolume* _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(NativeSegmentVolume**)r = _Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);
        return r;
    }

    /// <summary>
    /// Returns r cast to cax, so the address is unchanged. GetBzsContainerAlt instead obtains it
    /// through agll.
    /// </summary>
    internal static NativeLayout.cax* GetBzsContainer(NativeLayout.bzs* r)
    {
        return CastCbdToCax((NativeLayout.cbd*)r);
    }

    internal static NativeLayout.cax* ForwardCaxAlloc(NativeLayout.cax* r, NativeLayout.cax* _Al)
    {
        NativeLayout.cax* s = r;
        return s;
    }

    internal static NativeLayout.Record16Slot93* GetCahContainer(NativeLayout.cah* r)
    {
        NativeLayout.Record16Slot93* s = aabo((NativeLayout.Record16Slot93*)r);
        return s;
    }

    /// <summary>
    /// Passes both iterators to zzm before comparing their stored 8-byte pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EqualBku(NativeLayout.NativeBlock8Bytes51* _Left, NativeLayout.NativeBlock8Bytes51* _Right)
    {
        zzm(_Left, _Right);
        return *(long*)_Left == *(long*)_Right;
    }

    /// <summary>
    /// Steps by 8 bytes, one NativeSurfaceDefinition* slot.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes51* IncrementBkuIterator(NativeLayout.NativeBlock8Bytes51* r)
    {
        *(long*)r = *(long*)r + 8L;
        return r;
    }

    internal static NativeSurfaceDefinition** DereferenceBkuIterator(NativeLayout.NativeBlock8Bytes51* r)
    {
        NativeSurfaceDefinition** s = *(NativeSurfaceDefinition***)r;
        return s;
    }

    internal static NativeLayout.NativeBlock8Bytes51* InitBkuIterator(NativeLayout.NativeBlock8Bytes51* r, NativeSurfaceDefinition** _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(NativeSurfaceDefinition***)r = _Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);
        return r;
    }

    internal static NativeLayout.blz* GetBkvContainer(NativeLayout.bkv* r)
    {
        return zzn((NativeLayout.bmi*)r);
    }

    /// <summary>
    /// The body is empty, so the range is not touched.
    /// </summary>
    internal static void EraseSurfaceDefinitionRange(NativeLayout.bkv* r, NativeSurfaceDefinition** _First, NativeSurfaceDefinition** _Last)
    {
    }

    /// <summary>
    /// Passes the range and the container from GetBkvContainer to aabp.
    /// </summary>
    internal static void ReleaseSurfaceDefinitionRange(NativeLayout.bkv* r, NativeSurfaceDefinition** _First, NativeSurfaceDefinition** _Last)
    {
        aabp(_First, _Last, GetBkvContainer(r));
    }

    internal static void ValidateBzwRange(NativeLayout.NativeBlock8Bytes53* r, NativeLayout.NativeBlock8Bytes53* _Right)
    {
    }

    internal static NativeLayout.cat* CastCbaToCat(NativeLayout.cba* r)
    {
        NativeLayout.cat* s = (NativeLayout.cat*)r;
        return s;
    }

    /// <summary>
    /// Passes _Count × 8 bytes to rgn, one pointer per element. For example, 5 definitions give 40
    /// bytes.
    /// </summary>
    internal static void DeallocateVolumeDefinitions(NativeLayout.cat* r, NativeVolumeDefinition** _Ptr, ulong _Count)
    {
        rgn((void*)(_Ptr), (ulong)(_Count) * 8);
    }

    internal static void ValidateBzyRange(NativeLayout.NativeBlock8Bytes52* r, NativeLayout.NativeBlock8Bytes52* _Right)
    {
    }

    internal static NativeLayout.cav* CastCbbToCav(NativeLayout.cbb* r)
    {
        NativeLayout.cav* s = (NativeLayout.cav*)r;
        return s;
    }

    internal static NativeLayout.cav* CastCbbToCavAlt(NativeLayout.cbb* r)
    {
        NativeLayout.cav* s = (NativeLayout.cav*)r;
        return s;
    }

    /// <summary>
    /// Calls zzq on r and returns s without writing to it.
    /// </summary>
    internal static NativeLayout.iw* CopyBznToIw(NativeLayout.bzn* r, NativeLayout.iw* s)
    {
        zzq(r);
        return s;
    }

    internal static void ValidateCaaRange(NativeLayout.NativeBlock8Bytes49* _Left, NativeLayout.NativeBlock8Bytes49* _Right)
    {
    }

    internal static NativeLayout.cbc* GetBzpContainer(NativeLayout.bzp* r)
    {
        return zzr((NativeLayout.cbe*)r);
    }

    /// <summary>
    /// Passes the segment range and the container from GetBzpContainer to aabt.
    /// </summary>
    internal static void ReleaseSegmentVolumeRange(NativeLayout.bzp* r, NativeSegmentVolume* _First, NativeSegmentVolume* _Last)
    {
        aabt(_First, _Last, GetBzpContainer(r));
    }

    /// <summary>
    /// Passes _Count × 120 bytes to rgn. For example, 2 segment volumes give 240 bytes. This must
    /// agree with the 120-byte step in IncrementCaaIterator.
    /// </summary>
    internal static void DeallocateSegmentVolumes(NativeLayout.cbc* r, NativeSegmentVolume* _Ptr, ulong _Count)
    {
        rgn((void*)(_Ptr), (ulong)(_Count) * 120);
    }

    internal static NativeLayout.cax* CastCbdToCax(NativeLayout.cbd* r)
    {
        return (NativeLayout.cax*)r;
    }

    internal static NativeLayout.cax* GetBzsContainerAlt(NativeLayout.bzs* r)
    {
        NativeLayout.cax* s = agll((NativeLayout.cbd*)r);
        return s;
    }
}
