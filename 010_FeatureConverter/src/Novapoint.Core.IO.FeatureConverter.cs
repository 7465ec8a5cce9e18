/*
 * Gathers low-level helpers that work on native memory through raw pointers. Many of them read the
 * address kept in the first 8 bytes of an iterator-like struct and then compare it, offset it,
 * index from it, or pass it on to another routine. The Alloc helpers turn an element count into a
 * byte size and then choose between hty, @new or a null pointer. Several pairs of static
 * initializers store √2 in one field and its reciprocal in a second field, so each reciprocal
 * initializer needs its partner to have run first. A GCHandle pair stores a managed object's
 * handle as a raw 64-bit value and later reads a log object back from it. The last three methods
 * decode dates and times packed as decimal integers.
 */
using System;
using System.Diagnostics;
using Geodata;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;

internal partial class Module1 {
    /// <summary>
    /// Reads each iterator's first 8 bytes as an address. The inner test gives 1 when the two
    /// addresses match, and the outer flip turns that into 0. The result is therefore true only
    /// when the two stored addresses differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualPointer(NativeInterop.awz* self, NativeInterop.awz* _Right) {
        return (byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Passes two things to AssignAvgPointer, which fills result: the address held in the first 8
    /// bytes of self, and self reinterpreted as the owning block. Returning result lets calls
    /// chain.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8Slot06* InitFromPointer(NativeInterop.avb* self, NativeInterop.NativeBlock8Slot06* result) {
        AssignAvgPointer(result, *(long*)self, (NativeInterop.NativeLong16Block067*)self);
        return result;
    }

    /// <summary>
    /// Looks the key up through loa first, then builds the result iterator from the node address
    /// loa returns and from self as the container. Result therefore describes wherever loa lands
    /// for _Keyval.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8Slot35* EmplaceWithKey(NativeInterop.avc* self, NativeInterop.NativeBlock8Slot35* result, NativeInterop.MaxSizeBq* _Keyval) {
        oia(result, loa(self, _Keyval), (NativeInterop.NativeLong16Block100*)self);
        return result;
    }

    /// <summary>
    /// Built the same way as EmplaceWithKey but without the lookup: the stored head address in the
    /// first 8 bytes of self goes straight to oia.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8Slot35* EmplaceFromNode(NativeInterop.avc* self, NativeInterop.NativeBlock8Slot35* result) {
        oia(result, *(long*)self, (NativeInterop.NativeLong16Block100*)self);
        return result;
    }

    /// <summary>
    /// Writes only the node address into the first 8 bytes of self. _Plist is accepted but not
    /// stored, so the resulting iterator holds no reference to its list.
    /// </summary>
    internal static unsafe NativeInterop.NativeLong8Block045* AssignNode(NativeInterop.NativeLong8Block045* self, NativeInterop.awc* _Pnode, NativeInterop.NativeLong16Block100* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Forwards to oic with self reinterpreted as axi; no work happens here itself.
    /// </summary>
    internal static unsafe void DestroyIterator(NativeInterop.axh* self) {
        oic((NativeInterop.axi*)self);
    }

    /// <summary>
    /// Reads the first 4 bytes of the element as a signed int, so the index field must sit at
    /// offset 0 of SrcToDesFeatureMappingElement.
    /// </summary>
    internal static unsafe int ReadMappingIndex(SrcToDesFeatureMappingElement* self) {
        return *(int*)self;
    }

    /// <summary>
    /// Sets evm to √2, about 1.41421356. InitScaleInvSqrtTwo reads evm, so this method has to run
    /// before it.
    /// </summary>
    internal static void InitScaleSqrtTwo() {
        evm = Math.Sqrt(2d);
    }

    /// <summary>
    /// Divides 1 by evm. Once InitScaleSqrtTwo has stored √2 there, this gives about 0.70710678.
    /// </summary>
    internal static void InitScaleInvSqrtTwo() {
        evk = 1d / evm;
    }

    /// <summary>
    /// Passes the same address twice to lqx, once viewed as the list block and once as its node
    /// allocator.
    /// </summary>
    internal static unsafe void ClearIteratorRange(NativeInterop.axl* self) {
        lqx((NativeInterop.NativeLong16Block080*)self, (NativeInterop.ayc*)self);
    }

    internal static unsafe void ClearNodeRange(NativeInterop.up* self) {
        lqs((NativeInterop.NativeLong16Block076*)self, (NativeInterop.NodeVl*)self);
    }

    /// <summary>
    /// Adds _Pos × 8 to the base pointer stored in the first 8 bytes, because each slot holds one
    /// pointer; for example, _Pos 3 yields base + 24. No bounds check is made, so _Pos must be
    /// below the element count.
    /// </summary>
    internal static unsafe SrcToDesFeatureMappingElement** ElementAtPointer(NativeInterop.NativeBlock25* self, ulong _Pos) {
        return (SrcToDesFeatureMappingElement**)((long)(_Pos * 8uL) + *(long*)self);
    }

    /// <summary>
    /// Delegates entirely to lpz with the same pointer.
    /// </summary>
    internal static unsafe void DestroyIteratorRange(NativeInterop.NativeBlock26* self) {
        lpz(self);
    }

    /// <summary>
    /// Delegates entirely to lqc.
    /// </summary>
    internal static unsafe void ResetHeadNode(NativeInterop.NativeBlock18* self) {
        lqc(self);
    }

    internal static unsafe void ResetTailNode(NativeInterop.NativeBlock17* self) {
        lqe(self);
    }

    /// <summary>
    /// Delegates entirely to lqg.
    /// </summary>
    internal static unsafe void ResetSizeCounter(NativeInterop.NativeBlock38* self) {
        lqg(self);
    }

    /// <summary>
    /// Works like AssignNode: only _Pnode is written into the first 8 bytes, and the list pointer
    /// is ignored.
    /// </summary>
    internal static unsafe NativeInterop.NativeLong8Block026* AssignListNode(NativeInterop.NativeLong8Block026* self, NativeInterop.FortyEightByteNodeWf* _Pnode, NativeInterop.NativeLong16Block076* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// The body is empty, so every element pointer in [_First, _Last) is left exactly as it was.
    /// </summary>
    internal static unsafe void ClearAssocSameNetRange(NativeInterop.NativeBlock18* self, ParrentChildAssocEntry.ParrentChildAssocInfoSameNetElement** _First,
        ParrentChildAssocEntry.ParrentChildAssocInfoSameNetElement** _Last) {
    }

    internal static unsafe void ClearAssocInfoRange(NativeInterop.NativeBlock17* self, ParrentChildAssocEntry.ParrentChildAssocInfo** _First,
        ParrentChildAssocEntry.ParrentChildAssocInfo** _Last) {
    }

    /// <summary>
    /// Also empty; the axw range is not touched.
    /// </summary>
    internal static unsafe void ClearPairRange(NativeInterop.NativeBlock38* self, NativeInterop.axw* _First, NativeInterop.axw* _Last) {
    }

    /// <summary>
    /// A pure reinterpretation that returns the same address as ayd*. AllocValueConverterArray
    /// takes that type as its self argument.
    /// </summary>
    internal static unsafe NativeInterop.ayd* CastToNodeBase(NativeInterop.NativeBlock26* self) {
        return (NativeInterop.ayd*)self;
    }

    /// <summary>
    /// Hands self to lrp viewed as AyiIndex.
    /// </summary>
    internal static unsafe void FreeNodeBuffer(NativeInterop.ayh* self) {
        lrp((NativeInterop.AyiIndex*)self);
    }

    /// <summary>
    /// Hands self to ioz viewed as XzStream.
    /// </summary>
    internal static unsafe void FreeHeapBlock(NativeInterop.ayj* self) {
        ioz((NativeInterop.XzStream*)self);
    }

    internal static unsafe ParrentChildAssocEntry.ParrentChildAssocInfoSameNetElement** AllocAssocSameNetArray(
        NativeInterop.aya* self, ulong _Count) {
        // 2305843009213693951 is 2^61 − 1, the largest count whose byte size (count × 8, at most
        // 2^64 − 8) still fits in a ulong. Counts above it reach htx before the multiplication.
        if (_Count > 2305843009213693951uL) {
            htx();
        }

        ulong size = _Count * 8uL;
        void* memory;
        // Sizes of 4096 bytes or more go to hty, and smaller nonzero sizes go to @new. For
        // example, 512 entries give 4096 bytes and take hty, while 511 entries give 4088 bytes and
        // take @new.
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (ParrentChildAssocEntry.ParrentChildAssocInfoSameNetElement**)memory;
    }

    internal static unsafe ParrentChildAssocEntry.ParrentChildAssocInfo** AllocAssocInfoArray(NativeInterop.ayb* self, ulong _Count) {
        if (_Count > 2305843009213693951uL) {
            htx();
        }

        ulong size = _Count * 8uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (ParrentChildAssocEntry.ParrentChildAssocInfo**)memory;
    }

    internal static unsafe NativeInterop.axx* AllocNodeArray48(NativeInterop.ayc* self, ulong _Count) {
        // 384307168202282325 is ⌊(2^64 − 1) / 48⌋, the largest count of 48-byte elements whose
        // total size fits in a ulong.
        if (_Count > 384307168202282325uL) {
            htx();
        }

        ulong size = _Count * 48uL;
        void* memory;
        // 86 elements × 48 = 4128 bytes and reach hty; 85 × 48 = 4080 bytes and stay with @new.
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.axx*)memory;
    }

    /// <summary>
    /// Same forwarding to lrp as FreeNodeBuffer, but for the ayn layout.
    /// </summary>
    internal static unsafe void FreeNodeStorage(NativeInterop.ayn* self) {
        lrp((NativeInterop.AyiIndex*)self);
    }

    internal static unsafe void FreeHeapRegion(NativeInterop.ayo* self) {
        ioz((NativeInterop.XzStream*)self);
    }

    internal static unsafe ValueConverter* AllocValueConverterArray(NativeInterop.ayd* self, ulong _Count) {
        // 576460752303423487 is 2^59 − 1, the limit for 32-byte ValueConverter slots.
        if (_Count > 576460752303423487uL) {
            htx();
        }

        ulong size = _Count * 32uL;
        void* memory;
        // 128 slots are exactly 4096 bytes and go to hty; 127 slots are 4064 bytes and go to @new.
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (ValueConverter*)memory;
    }

    /// <summary>
    /// Stores √2 in ewf, which InitScaleInvSqrtTwoAlt reads.
    /// </summary>
    internal static void InitScaleSqrtTwoAlt() {
        ewf = Math.Sqrt(2d);
    }

    /// <summary>
    /// Gives about 0.70710678 once ewf holds √2.
    /// </summary>
    internal static void InitScaleInvSqrtTwoAlt() {
        ewd = 1d / ewf;
    }

    internal static unsafe void DestroyBlockRange(NativeInterop.OpaqueRecord129* self) {
        lte(self);
    }

    /// <summary>
    /// Stores √2 in ewx for InitScaleInvSqrtTwoCursor.
    /// </summary>
    internal static void InitScaleSqrtTwoCursor() {
        ewx = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoCursor() {
        ewv = 1d / ewx;
    }

    /// <summary>
    /// Offsets the address stored in self by 28 bytes, not self itself; the returned pointer lands
    /// 28 bytes into the node that self refers to.
    /// </summary>
    internal static unsafe NativeInterop.ayy* GetOffset28(NativeInterop.NativeBlock8Slot03* self) {
        return (NativeInterop.ayy*)(*(long*)self + 28L);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualPointer(NativeInterop.ayz* self, NativeInterop.ayz* _Right) {
        // True only when both first 8-byte fields hold the same address, which is the opposite of
        // IsNotEqualPointer's test.
        return (byte)(*(long*)self == *(long*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Uses the same lookup-then-wrap pattern as EmplaceWithKey: lus finds the node for _Keyval,
    /// and ois builds result from that address and the container.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8Slot03* InsertWithValue(NativeInterop.aza* self, NativeInterop.NativeBlock8Slot03* result, ShapeAttributeType* _Keyval) {
        ois(result, lus(self, _Keyval), (NativeInterop.NativeLong16Block062*)self);
        return result;
    }

    internal static unsafe NativeInterop.NativeBlock8Slot03* InsertFromNode(NativeInterop.aza* self, NativeInterop.NativeBlock8Slot03* result) {
        ois(result, *(long*)self, (NativeInterop.NativeLong16Block062*)self);
        return result;
    }

    /// <summary>
    /// Passes self to lut as both the list block and its azh allocator view.
    /// </summary>
    internal static unsafe void ResetMapNode(NativeInterop.aza* self) {
        lut((NativeInterop.NativeLong16Block062*)self, (NativeInterop.azh*)self);
    }

    /// <summary>
    /// Adds 32 bytes to the stored node address.
    /// </summary>
    internal static unsafe NativeInterop.xn* GetOffset32(NativeInterop.NativeBlock8Slot32* self) {
        return (NativeInterop.xn*)(*(long*)self + 32L);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualIterator(NativeInterop.azc* self, NativeInterop.azc* _Right) {
        // Compares the stored addresses of two azc iterators; the result is true when they differ.
        return (byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Uses the same +32 offset as GetOffset32, applied to an azc iterator of the kind
    /// IsNotEqualIterator compares.
    /// </summary>
    internal static unsafe NativeInterop.xn* GetEndOffset(NativeInterop.azc* self) {
        return (NativeInterop.xn*)(*(long*)self + 32L);
    }

    /// <summary>
    /// luv resolves _Keyval to a node address, which oit then wraps together with the container.
    /// </summary>
    internal static unsafe NativeInterop.azc* InsertWithIndex(NativeInterop.CopyableNodeTt* self, NativeInterop.azc* result, int* _Keyval) {
        oit(result, luv(self, _Keyval), (NativeInterop.NativeLong16Block096*)self);
        return result;
    }

    /// <summary>
    /// Skips the lookup and wraps the head address stored in self.
    /// </summary>
    internal static unsafe NativeInterop.azc* LinkHeadIterator(NativeInterop.CopyableNodeTt* self, NativeInterop.azc* result) {
        oit(result, *(long*)self, (NativeInterop.NativeLong16Block096*)self);
        return result;
    }

    /// <summary>
    /// This overload chooses oiu instead of oit because the caller wants a NativeBlock8Slot32
    /// result; the head address is the same.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock8Slot32* LinkHeadIterator(NativeInterop.CopyableNodeTt* self, NativeInterop.NativeBlock8Slot32* result) {
        oiu(result, *(long*)self, (NativeInterop.NativeLong16Block096*)self);
        return result;
    }

    internal static unsafe void ResetHeadLink(NativeInterop.CopyableNodeTt* self) {
        luw((NativeInterop.NativeLong16Block096*)self, (NativeInterop.NodeVp*)self);
    }

    /// <summary>
    /// Uses the same indexing as ElementAtPointer; _Pos 0 gives the same pointer as
    /// GetShapeValueBegin.
    /// </summary>
    internal static unsafe ShapeValue** ElementPointerAt(NativeInterop.ShapeValueList* self, ulong _Pos) {
        return (ShapeValue**)((long)(_Pos * 8uL) + *(long*)self);
    }

    internal static unsafe ShapeValue** ElementPointerAtIndex(NativeInterop.ShapeValueList* self, ulong _Pos) {
        return (ShapeValue**)((long)(_Pos * 8uL) + *(long*)self);
    }

    /// <summary>
    /// Copies only the first 8 bytes, the begin address, into result.
    /// </summary>
    internal static unsafe NativeInterop.ayt* CopyPointerValue(NativeInterop.ShapeValueList* self, NativeInterop.ayt* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Passes the element pointer on to luj together with the list.
    /// </summary>
    internal static unsafe void AssignElementAt(NativeInterop.ShapeValueList* self, ShapeValue** _Val) {
        luj(self, _Val);
    }

    internal static unsafe NativeInterop.NativeLong8Block014* BindNodeToList(NativeInterop.NativeLong8Block014* self, NativeInterop.NativeBlock40Slot02* _Pnode, NativeInterop.NativeLong16Block062* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Stores only _Parg; the vector pointer is not kept.
    /// </summary>
    internal static unsafe NativeInterop.ayt* BindArgToVector(NativeInterop.ayt* self, ShapeValue** _Parg, NativeInterop._Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe NativeInterop.NativeLong8Block042* BindNodeToMap(NativeInterop.NativeLong8Block042* self, NativeInterop.SixtyFourByteNodeWn* _Pnode, NativeInterop.NativeLong16Block096* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe void DestroyOrderedNode(NativeInterop.azn* self) {
        oix((NativeInterop.azq*)self);
    }

    /// <summary>
    /// 461168601842738790 is ⌊2^64 / 40⌋. For example, 103 × 40 = 4120 bytes reach hty, while 102 ×
    /// 40 = 4080 bytes do not.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock40Slot02* AllocNode40Array(NativeInterop.azh* self, ulong _Count) {
        if (_Count > 461168601842738790uL) {
            htx();
        }

        ulong size = _Count * 40uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.NativeBlock40Slot02*)memory;
    }

    /// <summary>
    /// Adds 16 bytes to the stored address.
    /// </summary>
    internal static unsafe NativeInterop.ie* GetOffset16(NativeInterop.azv* self) {
        return (NativeInterop.ie*)(*(long*)self + 16L);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualCursor(NativeInterop.azw* self, NativeInterop.azw* _Right) {
        return (byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualCursor(NativeInterop.azw* self, NativeInterop.azw* _Right) {
        // True only when the two cursors store the same address.
        return (byte)(*(long*)self == *(long*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Reinterprets the stored 8-byte value as the element pointer.
    /// </summary>
    internal static unsafe EqAttributeTypeIdWithValueExp** GetFirstPointer(NativeInterop.azx* self) {
        return (EqAttributeTypeIdWithValueExp**)*(long*)self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualRange(NativeInterop.azy* self, NativeInterop.azy* _Right) {
        return (byte)((byte)(*(long*)self == *(long*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    internal static unsafe EqAttributeTypeIdWithValueExp** GetLastPointer(NativeInterop.azy* self) {
        return (EqAttributeTypeIdWithValueExp**)*(long*)self;
    }

    internal static unsafe void ClearBucketRange(NativeInterop.ij* self) {
        lww(self);
    }

    internal static unsafe void FreeBucketStorage(NativeInterop.hl* self) {
        // Delegates to FreeEntryBlock below.
        FreeEntryBlock(self);
    }

    internal static unsafe EqAttributeTypeIdWithValueExp** GetBeginPointer(NativeInterop.NativeBlock05* self) {
        return (EqAttributeTypeIdWithValueExp**)*(long*)self;
    }

    /// <summary>
    /// Computes begin + _Pos × 8 without a bounds check; for example, _Pos 2 gives begin + 16.
    /// </summary>
    internal static unsafe EqAttributeTypeIdWithValueExp** ElementAtOffset(NativeInterop.NativeBlock05* self, ulong _Pos) {
        return (EqAttributeTypeIdWithValueExp**)((long)(_Pos * 8uL) + *(long*)self);
    }

    internal static unsafe EqAttributeTypeIdWithValueExp** GetBaseBegin(NativeInterop.NativeBlock05* self) {
        return (EqAttributeTypeIdWithValueExp**)*(long*)self;
    }

    /// <summary>
    /// oja receives the stored begin address and the list viewed as its container base.
    /// </summary>
    internal static unsafe NativeInterop.azx* EmplaceRangeEntry(NativeInterop.NativeBlock05* self, NativeInterop.azx* result) {
        oja(result, *(long*)self, (NativeInterop._Container_base0*)self);
        return result;
    }

    internal static unsafe void AssignRangeElement(NativeInterop.NativeBlock05* self, EqAttributeTypeIdWithValueExp** _Val) {
        // lwp receives the list and the element pointer.
        lwp(self, _Val);
    }

    /// <summary>
    /// Allocates a GCHandle whose target is null and stores its IntPtr value as 64 bits in self.
    /// GetLogFromHandle later converts that stored value back to a GCHandle, so the slot must hold
    /// the same value between the two calls.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe GcHandleRef* AllocGcHandle(GcHandleRef* self) {
        IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(long*)self = (long)handle.ToPointer();
        return self;
    }

    internal static unsafe NativeInterop.azy* BindPointerToVector(NativeInterop.azy* self, EqAttributeTypeIdWithValueExp** _Parg, 
        NativeInterop._Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// hjt receives the stored address first, and only then does delete receive that same address
    /// with size 32, so hjt never sees the block after delete has been handed it.
    /// </summary>
    internal static unsafe void FreeEntryBlock(NativeInterop.hl* self) {
        hjt((NativeInterop.HmBlockHy*)self, *(long*)self);
        ulong size = 32uL;
        delete(*(long*)self, 32uL);
    }

    /// <summary>
    /// Writes 0f into the first 4 bytes and returns self.
    /// </summary>
    internal static unsafe NativeInterop.NativeInt4Block111* ZeroFloatValue(NativeInterop.NativeInt4Block111* self) {
        *(float*)self = 0f;
        return self;
    }

    /// <summary>
    /// Both overloads pass the MaxSizeBq operand to hoa first, so the result does not depend on
    /// which side the caller puts it. The result is true when hoa returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualText(sbyte* _Left, NativeInterop.MaxSizeBq* _Right) {
        return (byte)(!hoa(_Right, _Left) ? 1 : 0) != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualText(NativeInterop.MaxSizeBq* _Left, sbyte* _Right) {
        return (byte)(!hoa(_Left, _Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores the container's address in the first 8 bytes.
    /// </summary>
    internal static unsafe NativeInterop.azu* BindContainer(NativeInterop.azu* self, NativeInterop.NativeBlock05* _Cont) {
        *(long*)self = (long)_Cont;
        return self;
    }

    internal static unsafe void DestroyKeyNode(NativeInterop.bab* self) {
        hnf((NativeInterop.KeyMap*)self);
    }

    internal static void InitScaleSqrtTwoKey() {
        faj = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoKey() {
        fah = 1d / faj;
    }

    internal static unsafe void ClearSortedRange(NativeInterop.baf* self) {
        maa((NativeInterop.NativeLong16Block092*)self, (NativeInterop.ban*)self);
    }

    /// <summary>
    /// Only first is stored; second is not read.
    /// </summary>
    internal static unsafe NativeInterop.atv* AssignFromPair(NativeInterop.atv* self, NativeInterop.hi* first, NativeInterop.hj* second) {
        *(long*)self = (long)first;
        return self;
    }

    internal static unsafe NativeInterop.bak* AllocBlock112(NativeInterop.ban* self, ulong _Count) {
        if (_Count > 164703072086692425uL) {
            htx();
        }

        ulong size = _Count * 112uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.bak*)memory;
    }

    internal static unsafe void ClearBlockBuffer(NativeInterop.bar* self) {
        mah((NativeInterop.BaqQuota*)self);
    }

    internal static void InitScaleSqrtTwoPlain() {
        fcj = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoPlain() {
        fch = 1d / fcj;
    }

    internal static void InitScaleSqrtTwoWide() {
        fee = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoWide() {
        fec = 1d / fee;
    }

    /// <summary>
    /// Uses the same 28-byte offset as GetOffset28, typed as the attribute destination field.
    /// </summary>
    internal static unsafe AttributeConversionDestinationType* GetAttributeDestinationPointer(NativeInterop.NativeLong8Block010* self) {
        return (AttributeConversionDestinationType*)(*(long*)self + 28L);
    }

    internal static unsafe void ClearConversionRange(NativeInterop.bbb* self) {
        mcq((NativeInterop.NativeLong16Block055*)self, (NativeInterop.bbe*)self);
    }

    /// <summary>
    /// Returns the begin pointer, which equals ElementPointerAt with _Pos 0.
    /// </summary>
    internal static unsafe ShapeValue** GetShapeValueBegin(NativeInterop.ShapeValueList* self) {
        return (ShapeValue**)*(long*)self;
    }

    internal static unsafe NativeInterop.NativeLong8Block010* BindNodeToDestList(NativeInterop.NativeLong8Block010* self, NativeInterop.NativeBlock32Slot01* _Pnode, NativeInterop.NativeLong16Block055* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Uses the same 32-byte limit as AllocValueConverterArray. For example, 200 entries make 6400
    /// bytes and take hty.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock32Slot01* AllocBridgeArray(NativeInterop.bbe* self, ulong _Count) {
        if (_Count > 576460752303423487uL) {
            htx();
        }

        ulong size = _Count * 32uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.NativeBlock32Slot01*)memory;
    }

    internal static unsafe void DestroyBridgeNode(NativeInterop.bbj* self) {
        oji((NativeInterop.bbl*)self);
    }

    internal static void InitScaleSqrtTwoSpan() {
        fij = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoSpan() {
        fih = 1d / fij;
    }

    internal static void InitScaleSqrtTwoGrid() {
        fiu = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoGrid() {
        fis = 1d / fiu;
    }

    internal static unsafe void ClearQuadRange(NativeInterop.qf* self) {
        mec((NativeInterop.NativeLong16Block087*)self, (NativeInterop.FiftySixByteElement*)self);
    }

    internal static unsafe void DestroyQuadIterator(NativeInterop.NativeBlock23* self) {
        mdx(self);
    }

    internal static unsafe NativeInterop.NativeLong8Block032* BindRwNode(NativeInterop.NativeLong8Block032* self, NativeInterop.RawBlockRw* _Pnode, NativeInterop.NativeLong16Block085* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe NativeInterop.NativeLong8Block034* BindQvNode(NativeInterop.NativeLong8Block034* self, NativeInterop.FiftySixByteBlock* _Pnode, NativeInterop.NativeLong16Block087* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// iaa reads the same memory and finishes before its result overwrites the first 8 bytes of
    /// self.
    /// </summary>
    internal static unsafe void AssignFromStorage(NativeInterop.RawBlockQb* self) {
        *(long*)self = iaa((NativeInterop.FortyEightByteBlock*)self);
    }

    internal static unsafe void DestroySgNode(NativeInterop.bbw* self) {
        iaf((NativeInterop.SignalGate*)self);
    }

    /// <summary>
    /// Performs the same iaf call as DestroySgNode, but for the bbx layout.
    /// </summary>
    internal static unsafe void DestroyBbxNode(NativeInterop.bbx* self) {
        iaf((NativeInterop.SignalGate*)self);
    }

    internal static unsafe void DestroyRyNode(NativeInterop.bcc* self) {
        hzh((NativeInterop.RyRelay*)self);
    }

    internal static void InitScaleSqrtTwoSlice() {
        fjb = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoSlice() {
        fiz = 1d / fjb;
    }

    /// <summary>
    /// Forwards every argument in order to mfl and returns its result; copyShape crosses as a
    /// single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConvertSurfaceFeature(SurfaceSet* srcSurface, SurfaceSet* desSurface, SurfaceTypeSet* desTypes,
        FeatureSet* desFeature, ObjectPool* pool, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool copyShape, 
        void* conversionEntry, int spatialTypeId, Project* desProject) 
        => mfl(srcSurface, desSurface, desTypes, desFeature, pool, copyShape, conversionEntry, spatialTypeId, desProject);

    internal static unsafe void ClearBcnRange(NativeInterop.bcf* self) {
        mhg((NativeInterop.NativeLong16Block064*)self, (NativeInterop.bcn*)self);
    }

    /// <summary>
    /// Returns true for any pair, including null pointers, because neither argument is read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ParabolaEquivalent(DesignParabola* src, DesignParabola* des) {
        return true;
    }

    /// <summary>
    /// Forwards all arguments to riw; is3D and copyShape are each marshalled as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ConvertSurfaceCurve(SurfaceSet* srcSurface, CurveSet* desCurve, CurveTypeSet* desTypes, 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
        bool is3D, FeatureSet* desFeature, ObjectPool* pool, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool copyShape, void* conversionEntry, int spatialTypeId, Project* desProject) 
        => riw(srcSurface, desCurve, desTypes, is3D, desFeature, pool, copyShape, conversionEntry, spatialTypeId, desProject);

    /// <summary>
    /// The explicit IntPtr-to-GCHandle conversion throws InvalidOperationException when the stored
    /// value is zero. The cast throws InvalidCastException if the target is not an ILog. A handle
    /// from AllocGcHandle whose target is still null yields null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe log4net.ILog GetLogFromHandle(zb* self) {
        IntPtr pointer = new IntPtr(*(long*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (log4net.ILog)handle.Target;
    }

    internal static unsafe NativeInterop.NativeLong8Block015* BindBckNode(NativeInterop.NativeLong8Block015* self, NativeInterop.NativeBlock40Slot03* _Pnode, NativeInterop.NativeLong16Block064* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Uses the 40-byte limit of AllocNode40Array. For example, 1000 elements make 40000 bytes and
    /// take hty.
    /// </summary>
    internal static unsafe NativeInterop.NativeBlock40Slot03* AllocBcpArray(NativeInterop.bcn* self, ulong _Count) {
        if (_Count > 461168601842738790uL) {
            htx();
        }

        ulong size = _Count * 40uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.NativeBlock40Slot03*)memory;
    }

    internal static unsafe void ClearBcwNode(NativeInterop.bcw* self) {
        mhr((NativeInterop.BlockCursorX*)self);
    }

    internal static unsafe void ClearBcyNode(NativeInterop.bcy* self) {
        mhr((NativeInterop.BlockCursorX*)self);
    }

    /// <summary>
    /// Returns null whatever wrapper and pool are given, so every caller has to handle a null set.
    /// </summary>
    internal static unsafe MultiPointSet* GetMultiPointSet(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    internal static unsafe MultiCurveSet* GetMultiCurveSet(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    internal static unsafe MultiSurfaceSet* GetMultiSurfaceSet(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    internal static unsafe DesignPointSet* GetDesignPointSet(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    internal static unsafe DesignCurve* GetDesignCurve(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    internal static unsafe CompositeSet* GetCompositeSet(CompositeWrapper* self, ObjectPool* localPool) {
        return null;
    }

    /// <summary>
    /// Also returns null for any input.
    /// </summary>
    internal static unsafe PointSet* GetPointSetStub(CompositeWrapper* self, ObjectPool* objectPool) {
        return null;
    }

    internal static void InitScaleSqrtTwoRing() {
        fnp = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoRing() {
        fnn = 1d / fnp;
    }

    internal static unsafe void ClearBdnRange(NativeInterop.bdd* self) {
        mkv((NativeInterop.NativeLong16Block063*)self, (NativeInterop.bdp*)self);
    }

    internal static unsafe void DestroyUmNode(NativeInterop.NativeBlock24* self) {
        mke(self);
    }

    internal static unsafe void DestroyBdjNode(NativeInterop.bdj* self) {
        mkg(self);
    }

    internal static unsafe void DestroyBdkNode(NativeInterop.bdk* self) {
        FreeBdkStorage(self);
    }

    /// <summary>
    /// Empty: the SpatialSwitcherCase pointers in the range are left unchanged.
    /// </summary>
    internal static unsafe void ClearSwitcherCaseRange(NativeInterop.NativeBlock24* self, SpatialSwitcherCase** _First, SpatialSwitcherCase** _Last) {
    }

    /// <summary>
    /// mkw receives the stored address before delete receives it with size 32, the same order
    /// FreeEntryBlock uses.
    /// </summary>
    internal static unsafe void FreeBdkStorage(NativeInterop.bdk* self) {
        mkw((NativeInterop.bdu*)self, *(long*)self);
        ulong size = 32uL;
        delete(*(long*)self, 32uL);
    }

    internal static unsafe NativeInterop.bds* BindBdsNode(NativeInterop.bds* self, NativeInterop.bdq* _Pnode, NativeInterop.bdr* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe NativeInterop.bdb* AllocPointerArray(NativeInterop.bdt* self, ulong _Count) {
        if (_Count > 2305843009213693951uL) {
            htx();
        }

        ulong size = _Count * 8uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.bdb*)memory;
    }

    internal static unsafe NativeInterop.bdq* AllocSwitcherEntryArray(NativeInterop.bdu* self, ulong _Count) {
        if (_Count > 576460752303423487uL) {
            htx();
        }

        // 32 entries × 32 = 1024 bytes stay with @new; 128 entries reach hty.
        ulong size = _Count * 32uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.bdq*)memory;
    }

    /// <summary>
    /// The body is empty, so calling it changes nothing.
    /// </summary>
    internal static unsafe void ResetBdxState(NativeInterop.NativeLong16Block123* self) {
    }

    internal static unsafe void ClearBdyNode(NativeInterop.bdy* self) {
        mlm((NativeInterop.BidirectionalZone*)self);
    }

    internal static unsafe void ClearBebNode(NativeInterop.bea* self) {
        mln((NativeInterop.BlendEntry*)self);
    }

    internal static unsafe SpatialSwitcherCase** AllocSwitcherCaseArray(NativeInterop.bdi* self, ulong _Count) {
        if (_Count > 2305843009213693951uL) {
            htx();
        }

        // 600 pointers × 8 = 4800 bytes go to hty.
        ulong size = _Count * 8uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (SpatialSwitcherCase**)memory;
    }

    internal static unsafe NativeInterop.NativeBlock48Slot02* AllocBdmArray(NativeInterop.bdp* self, ulong _Count) {
        if (_Count > 384307168202282325uL) {
            htx();
        }

        // 10 elements × 48 = 480 bytes go to @new.
        ulong size = _Count * 48uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.NativeBlock48Slot02*)memory;
    }

    internal static unsafe void ClearBeeNode(NativeInterop.bee* self) {
        mlm((NativeInterop.BidirectionalZone*)self);
    }

    internal static unsafe void ReleaseClearGuard(NativeInterop.bdf._Clear_guard* self) {
        ulong pointer = (ulong)(*(long*)self);
        // A zero stored address is skipped, so mlt is called only for a nonzero pointer.
        if (pointer != 0uL) {
            mlt(pointer);
        }
    }

    internal static void InitScaleSqrtTwoLayer() {
        foi = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoLayer() {
        fog = 1d / foi;
    }

    internal static unsafe void ClearUaNode(NativeInterop.NativeBlock04* self) {
        mmu(self);
    }

    internal static unsafe void ClearTzNode(NativeInterop.NativeBlock30* self) {
        mmv(self);
    }

    internal static unsafe void ClearTyNode(NativeInterop.NativeBlock28* self) {
        mmw(self);
    }

    internal static unsafe void ClearSpatialTypeRange(NativeInterop.NativeBlock28* self, SpatialSwitcherCase.SpatialType* _First, SpatialSwitcherCase.SpatialType* _Last) {
    }

    internal static unsafe SpatialSwitcherCase.SpatialType* AllocSpatialTypeArray(NativeInterop.bei* self, ulong _Count) {
        // 4611686018427387903 is 2^62 − 1, the limit for 4-byte SpatialType values. 1024 values
        // make exactly 4096 bytes and take hty.
        if (_Count > 4611686018427387903uL) {
            htx();
        }

        ulong size = _Count * 4uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (SpatialSwitcherCase.SpatialType*)memory;
    }

    internal static unsafe void ClearUrNode(NativeInterop.ur* self) {
        mnt((NativeInterop.NativeLong16Block097*)self, (NativeInterop.NodeVn*)self);
    }

    internal static unsafe NativeInterop.bep* AllocBepArray(NativeInterop.bes* self, ulong _Count) {
        // 288230376151711743 is 2^58 − 1, the limit for 64-byte elements. 64 elements make 4096
        // bytes, and 63 elements make 4032 bytes and use @new.
        if (_Count > 288230376151711743uL) {
            htx();
        }

        ulong size = _Count * 64uL;
        void* memory;
        if (size >= 4096uL) {
            memory = hty(size);
        }
        else if (size != 0uL) {
            memory = @new(size);
        }
        else {
            memory = null;
        }

        return (NativeInterop.bep*)memory;
    }

    internal static unsafe void ClearBeyNode(NativeInterop.bey* self) {
        moj((NativeInterop.BewWidget*)self);
    }

    internal static unsafe void FreeBezNode(NativeInterop.bez* self) {
        ioy((NativeInterop.XyYard*)self);
    }

    internal static void InitScaleSqrtTwoBand() {
        fpt = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoBand() {
        fpr = 1d / fpt;
    }

    /// <summary>
    /// Writes a zero address into the iterator and returns it.
    /// </summary>
    internal static unsafe NativeInterop.IteratorSk* ZeroPointer(NativeInterop.IteratorSk* self) {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe sbyte* IdentityCharPointer(sbyte* _Ptr) {
        return _Ptr;
    }

    internal static unsafe void CopyIfDifferent(NativeInterop.NativeBlock37* self, NativeInterop.NativeBlock37* _Right) {
        // The two addresses are compared first, so copying a block onto itself never reaches mrk.
        if ((nint)self != (nint)_Right) {
            mrk((NativeInterop.hd*)self, (NativeInterop.hd*)_Right);
        }
    }

    internal static unsafe void FreeBftBuffer(NativeInterop.bft* self) {
        ulong pointer = (ulong)(*(long*)self);
        // hdv is called only for a nonzero stored address.
        if (pointer != 0uL) {
            hdv(pointer);
        }
    }

    internal static NativeInterop.bfs PassThroughValue(NativeInterop.bfs _Val) {
        return _Val;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessSbyte(NativeInterop.bfs* self, sbyte* _Left, sbyte* _Right) {
        // Compares the values as signed bytes, so -128 orders below 127 and -1 below 0; self is
        // not read.
        return (byte)(*_Left < *_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Swaps through a temporary; if both pointers are the same, the value stays as it was.
    /// </summary>
    internal static unsafe void SwapSbytes(sbyte* _Left, sbyte* _Right) {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessSbyteRef(NativeInterop.bfs* self, sbyte* _Left, sbyte* _Right) {
        return (byte)(*_Left < *_Right ? 1 : 0) != 0;
    }

    internal static unsafe long DiffPointers(NativeInterop.IteratorSk* self, NativeInterop.IteratorSk* _Right) {
        // Returns the difference of the two stored addresses in bytes; it is negative when self's
        // address is lower.
        return *(long*)self - *(long*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSortedRange(NativeInterop.IteratorSk _First1, NativeInterop.IteratorSk _Last1, NativeInterop.IteratorSk _First2) {
        // Passes the three iterators to msb together with a bfm value and returns msb's answer.
        NativeInterop.bfm predicate;
        return msb(_First1, _Last1, _First2, predicate);
    }

    internal static unsafe sbyte* IdentitySbytePointer(sbyte* _Ptr) {
        return _Ptr;
    }

    internal static unsafe void ClearSbyteRange(sbyte** _First, sbyte** _Last) {
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSbyteInRange(sbyte* unused, sbyte* _Val) {
        int inRange;
        sbyte value;
        NativeInterop._Unused_parameter unusedFirst, unusedSecond;
        unusedFirst = unusedSecond;
        value = *_Val;
        // Every sbyte lies within -128..127, so this test holds for any value and the method
        // returns true whenever _Val can be read.
        if (-128 <= value && value <= 127) {
            inRange = 1;
        }
        else {
            inRange = 0;
        }

        return (byte)inRange != 0;
    }

    internal static unsafe void ReleaseAssociationValue(ValueConverter.AssociationValue* self) {
        // Passes the association value to oln viewed as Geodata.Value.
        oln((Geodata.Value*)self);
    }

    internal static void InitScaleSqrtTwoStep() {
        fyk = Math.Sqrt(2d);
    }

    internal static void InitScaleInvSqrtTwoStep() {
        fyi = 1d / fyk;
    }

    /// <summary>
    /// val packs year × 10000 + month × 100 + day. Adding year × -10000 removes the year and leaves
    /// month × 100 + day; the last two digits are the day. DateTime throws
    /// ArgumentOutOfRangeException for a zero year, a month outside 1–12, an invalid day or
    /// negative input.
    /// </summary>
    internal static DateTime ParseDateYmd(int val) {
        int month;
        int year = val / 10000;
        DateTime result;
        int yearValue = year;
        val = val + year * -10000;
        month = val / 100;
        result = new DateTime(yearValue, month, val - month * 100);
        return result;
    }

    /// <summary>
    /// 134502 gives hour 13 and leaves 4502; that gives minute 45 and second 2, on the first day of
    /// year 1. Values of 240000 or more make the hour 24 or higher, and the constructor throws.
    /// </summary>
    internal static DateTime ParseTimeHms(int val) {
        int minute;
        int hour = val / 10000;
        DateTime result;
        int hourValue = hour;
        val = val + hour * -10000;
        minute = val / 100;
        result = new DateTime(1, 1, 1, hourValue, minute, val - minute * 100);
        return result;
    }

    /// <summary>
    /// Decodes the date as ParseDateYmd does and the time as ParseTimeHms does; for example, time
    /// 90005 becomes 9:00:05. An invalid part in either value makes the constructor throw.
    /// </summary>
    internal static DateTime ParseDateTimePair(int date, int time) {
        int month, minute, hour;
        int year = date / 10000;
        DateTime result;
        int hourValue;
        int yearValue = year;
        date = date + year * -10000;
        hour = time / 10000;
        hourValue = hour;
        time = time + hour * -10000;
        minute = time / 100;
        month = date / 100;
        result = new DateTime(yearValue, month, date - month * 100, hourValue, minute, time - minute * 100);
        return result;
    }
}
