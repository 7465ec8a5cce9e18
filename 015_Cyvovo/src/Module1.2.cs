/*
 * Provides low-level helpers for natively laid-out containers of geometry values, pointers,
 * numbers and strings, all working on raw pointers into memory the callers own. Most routines do
 * one of three things: return their argument unchanged, construct a base block in place at self
 * after forwarding a value, or hand a range copy to an UncheckedCopy routine together with storage
 * read from the container. The MaxElements family checks an element count before turning it into a
 * byte size, and AllocateBytes2 picks an allocator by that size; the deallocation helpers multiply
 * by the same element sizes, so a block must be freed with the count it was allocated with.
 * Destroy routines run the element's release step first and free its memory only when bit 0 of
 * their flag is set. The square-root globals must be set before their reciprocals.
 */
using Quadri.Math;
using Quadri.Math.Numbers;

unsafe internal partial class Module1
{
    /// <summary>
    /// Copies the IGeometry pointers from _First up to _Last into _Dest via UncheckedCopyGeometry,
    /// passing the storage GetJjStorage reads from self; the return value is whatever that copy
    /// returns, and _Dest must have room for the whole range.
    /// </summary>
    internal static IGeometry** CopyGeometryRange(NativeLayout.GeometryProxy* self, IGeometry** _First, IGeometry** _Last, IGeometry** _Dest)
    {
        IGeometry** result;

        result = UncheckedCopyGeometry(_First, _Last, _Dest, GetJjStorage(self));
        return result;
    }
    /// <summary>
    /// Returns _Ptr exactly as given, with no null check, so a null input comes back as null.
    /// </summary>
    internal static LineString2D* PassThroughLineString2D(LineString2D* _Ptr)
    {
        LineString2D* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// PassThroughJl's result is discarded, so _Val1 does not influence what is written; only the
    /// block constructed in place at self changes memory. Returning self lets callers chain the
    /// call.
    /// </summary>
    internal static NativeLayout.ListNode* InitWithValue(NativeLayout.ListNode* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.NodeRef* _Val1)
    {
        PassThroughJl(_Val1);
        ConstructBlock104((NativeLayout.NativeBlock24Bytes104*)self);
        return self;
    }
    /// <summary>
    /// Same pattern as CopyGeometryRange for LineString2D elements, with the storage taken from
    /// GetJlStorage(self).
    /// </summary>
    internal static LineString2D* CopyLineString2DRange(NativeLayout.LineProxy2D* self, LineString2D* _First, LineString2D* _Last, LineString2D* _Dest)
    {
        LineString2D* result;

        result = UncheckedCopyLineString2D(_First, _Last, _Dest, GetJlStorage(self));
        return result;
    }
    internal static LineString3D* PassThroughLineString3D(LineString3D* _Ptr)
    {
        LineString3D* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// _Val1 is forwarded and its result dropped; the only effect is constructing Block105 over the
    /// memory at self.
    /// </summary>
    internal static NativeLayout.ListHandle* InitWithValueKt(NativeLayout.ListHandle* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ValueHolderAlt* _Val1)
    {
        PassThroughJn(_Val1);
        ConstructBlock105((NativeLayout.NativeBlock24Bytes105*)self);
        return self;
    }
    /// <summary>
    /// Range copy for LineString3D elements; the storage argument comes from GetJnStorage(self),
    /// and the result is UncheckedCopyLineString3D's return value.
    /// </summary>
    internal static LineString3D* CopyLineString3DRange(NativeLayout.LineProxy3D* self, LineString3D* _First, LineString3D* _Last, LineString3D* _Dest)
    {
        LineString3D* result;

        result = UncheckedCopyLineString3D(_First, _Last, _Dest, GetJnStorage(self));
        return result;
    }
    internal static uint* PassThroughUInt(uint* _Ptr)
    {
        uint* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// Reinterprets self as a VectorBase and constructs that base in place; the allocator in _Val1
    /// is forwarded through PassThroughJp and not stored by this code.
    /// </summary>
    internal static NativeLayout.VectorProxy* InitWithValueKu(NativeLayout.VectorProxy* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.UIntAllocator* _Val1)
    {
        PassThroughJp(_Val1);
        ConstructVectorBase((NativeLayout.VectorBase*)self);
        return self;
    }
    /// <summary>
    /// Range copy for uint elements, using the storage GetJpStorage reads from self.
    /// </summary>
    internal static uint* CopyUIntRange(NativeLayout.UIntProxy* self, uint* _First, uint* _Last, uint* _Dest)
    {
        uint* result;

        result = UncheckedCopyUInt(_First, _Last, _Dest, GetJpStorage(self));
        return result;
    }
    internal static Point3D* PassThroughPoint3D(Point3D* _Ptr)
    {
        Point3D* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// Constructs Block108 at self after forwarding _Val1, whose result is unused.
    /// </summary>
    internal static NativeLayout.DequeProxy* InitWithValueKv(NativeLayout.DequeProxy* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ValueProxy* _Val1)
    {
        PassThroughGc(_Val1);
        ConstructBlock108((NativeLayout.NativeBlock24Bytes108*)self);
        return self;
    }
    /// <summary>
    /// Range copy for Point3D elements, with storage from GetGcStorage(self).
    /// </summary>
    internal static Point3D* CopyPoint3DRange(NativeLayout.PointProxy3D* self, Point3D* _First, Point3D* _Last, Point3D* _Dest)
    {
        Point3D* result;

        result = UncheckedCopyPoint3D(_First, _Last, _Dest, GetGcStorage(self));
        return result;
    }
    /// <summary>
    /// The zero-argument tag selects this reset form: self is first viewed as a NodeBase
    /// (forwarded, result unused), then Block103 is constructed over the same address.
    /// </summary>
    internal static NativeLayout.ResettableBase* ResetBothBases(NativeLayout.ResettableBase* self, NativeLayout._Zero_then_variadic_args_t _)
    {
        PassThroughKw((NativeLayout.NodeBase*)self);
        ConstructBlock103((NativeLayout.NativeBlock24Bytes103*)self);
        return self;
    }
    internal static Point2D* PassThroughPoint2D(Point2D* _Ptr)
    {
        Point2D* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// Constructs Block107 at self; _Val1 only passes through PassThroughGf, whose result is
    /// dropped.
    /// </summary>
    internal static NativeLayout.SetNode* InitWithValueKx(NativeLayout.SetNode* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ValueProxyAlt* _Val1)
    {
        PassThroughGf(_Val1);
        ConstructBlock107((NativeLayout.NativeBlock24Bytes107*)self);
        return self;
    }
    /// <summary>
    /// Range copy for Point2D elements, with storage from GetGfStorage(self).
    /// </summary>
    internal static Point2D* CopyPoint2DRange(NativeLayout.PointContainer* self, Point2D* _First, Point2D* _Last, Point2D* _Dest)
    {
        Point2D* result;

        result = UncheckedCopyPoint2D(_First, _Last, _Dest, GetGfStorage(self));
        return result;
    }
    internal static NativeLayout.DoubleNode* PassThroughEg(NativeLayout.DoubleNode* _Val)
    {
        NativeLayout.DoubleNode* result;

        result = _Val;
        return result;
    }
    internal static double* PassThroughDouble(double* _Ptr)
    {
        double* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// Constructs Block131 at self after forwarding the double allocator, which is not stored here.
    /// </summary>
    internal static NativeLayout.TreeNode* InitWithValueKy(NativeLayout.TreeNode* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.DoubleAllocator* _Val1)
    {
        PassThroughGi(_Val1);
        ConstructBlock131((NativeLayout.NativeBlock24Bytes131*)self);
        return self;
    }
    /// <summary>
    /// Range copy for double elements, with storage from GetGiStorage(self).
    /// </summary>
    internal static double* CopyDoubleRange(NativeLayout.DoubleNode* self, double* _First, double* _Last, double* _Dest)
    {
        double* result;

        result = UncheckedCopyDouble(_First, _Last, _Dest, GetGiStorage(self));
        return result;
    }
    /// <summary>
    /// The zero-argument form of InitWithValueKy: self is seen as a DoubleAllocator by
    /// ReturnGiSelf, whose result is unused, before Block131 is built at the same address.
    /// </summary>
    internal static NativeLayout.TreeNode* ResetKy(NativeLayout.TreeNode* self, NativeLayout._Zero_then_variadic_args_t _)
    {
        ReturnGiSelf((NativeLayout.DoubleAllocator*)self);
        ConstructBlock131((NativeLayout.NativeBlock24Bytes131*)self);
        return self;
    }
    internal static NativeLayout.NativeString* PassThroughDr(NativeLayout.NativeString* _Arg)
    {
        NativeLayout.NativeString* result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// Reads the 64-bit value behind each pointer and returns the pointer (not the value) whose
    /// value is smaller; ties return _Left. For example, left 7 and right 3 return _Right, while 5
    /// and 5 return _Left. Both pointers must be readable.
    /// </summary>
    internal static ulong* MinPointer(ulong* _Left, ulong* _Right)
    {
        ulong* result;

        // Casting through long to ulong keeps the bits, so a stored value with its top bit set
        // compares as large rather than negative.
        if ((ulong)(*(long*)_Right) < (ulong)(*(long*)_Left))
        {
            result = _Right;
        }
        else
        {
            result = _Left;
        }

        return result;
    }
    internal static sbyte* PassThroughSByte(sbyte* _Ptr)
    {
        sbyte* result;

        result = _Ptr;
        return result;
    }
    internal static NativeLayout.NativeString* PassThroughDrValue(NativeLayout.NativeString* _Val)
    {
        NativeLayout.NativeString* result;

        result = _Val;
        return result;
    }
    internal static NativeLayout.ArrayHolder* PassThroughJw(NativeLayout.ArrayHolder* _Arg)
    {
        NativeLayout.ArrayHolder* result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// _Val1 is forwarded and its result dropped; the only write is constructing ArrayBase at self.
    /// </summary>
    internal static NativeLayout.ArrayHandle* InitWithValueHv(NativeLayout.ArrayHandle* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ArrayHolder* _Val1)
    {
        PassThroughJwArg(_Val1);
        ConstructArrayBase((NativeLayout.ArrayBase*)self);
        return self;
    }
    /// <summary>
    /// Reset form of InitWithValueHv: self is seen as an ArrayHolder, then ArrayBase is constructed
    /// over the same memory.
    /// </summary>
    internal static NativeLayout.ArrayHandle* ResetHv(NativeLayout.ArrayHandle* self, NativeLayout._Zero_then_variadic_args_t _)
    {
        PassThroughJwRef((NativeLayout.ArrayHolder*)self);
        ConstructArrayBase((NativeLayout.ArrayBase*)self);
        return self;
    }
    internal static NativeLayout.Record16Slot94* PassThroughIm(NativeLayout.Record16Slot94* _Val)
    {
        NativeLayout.Record16Slot94* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// _Val1 passes through PassThroughIp unused; the work is ResetKa on the MapBase view of self,
    /// which receives the tag read from _, so _ must point to a valid tag.
    /// </summary>
    internal static NativeLayout.ValueAssignBase* InitWithValueLp(NativeLayout.ValueAssignBase* self, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ZeroArgBase* _Val1, NativeLayout._Zero_then_variadic_args_t* _)
    {
        PassThroughIp(_Val1);
        ResetKa((NativeLayout.MapBase*)self, *PassThroughZeroArg(_));
        return self;
    }
    internal static NativeLayout.Record16Slot89* PassThroughIr(NativeLayout.Record16Slot89* _Val)
    {
        NativeLayout.Record16Slot89* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// PlacementNew over the 8-byte slot at _Obj returns that slot, and the pointer stored at
    /// _Other is written into it; _Other is only read.
    /// </summary>
    internal static void AssignPointerIndirect(NativeLayout.NodePointer** _Obj, NativeLayout.NodePointer** _Other)
    {
        *(NativeLayout.NodePointer**)PlacementNew(8ul, PassThroughKlPtrPtr(_Obj)) = *PassThroughKlPtrArg(_Other);
    }
    /// <summary>
    /// The body is empty, so neither allocator changes.
    /// </summary>
    internal static void NoOpMoveJe(NativeLayout.ListAllocator* _Left, NativeLayout.ListAllocator* _Right)
    {
    }
    /// <summary>
    /// The body is empty, so neither the range nor the allocator is touched, for any range
    /// including an empty one.
    /// </summary>
    internal static void FreeRingCurveRange(RingCurve2D** _First, RingCurve2D** _Last, NativeLayout.GeometryAllocator* _Al)
    {
    }
    /// <summary>
    /// Empty body; the pointers in the range and the allocator are left as they are.
    /// </summary>
    internal static void FreeGeometryRange(IGeometry** _First, IGeometry** _Last, NativeLayout.GeometryAllocatorAlt* _Al)
    {
    }
    /// <summary>
    /// Empty body; the uint range is left untouched.
    /// </summary>
    internal static void FreeUIntRange(uint* _First, uint* _Last, NativeLayout.UIntAllocator* _Al)
    {
    }
    /// <summary>
    /// Empty body; the double range is left untouched.
    /// </summary>
    internal static void FreeDoubleRange(double* _First, double* _Last, NativeLayout.DoubleAllocator* _Al)
    {
    }
    internal static void NoOpSwapGi(NativeLayout.DoubleAllocator* _Left, NativeLayout.DoubleAllocator* _Right)
    {
    }
    internal static void NoOpSByteRef(sbyte** _Obj)
    {
    }
    internal static void NoOpSwapJw(NativeLayout.ArrayHolder* _Left, NativeLayout.ArrayHolder* _Right)
    {
    }
    /// <summary>
    /// Constructs the 8-byte slot at _Obj in place and stores the sbyte pointer read from _Other
    /// into it.
    /// </summary>
    internal static void AssignSBytePointer(sbyte** _Obj, sbyte** _Other)
    {
        *(sbyte**)PlacementNew(8ul, PassThroughSBytePtrPtr(_Obj)) = *PassThroughSBytePtrArg(_Other);
    }
    /// <summary>
    /// Returns _Count unchanged; no upper limit is applied.
    /// </summary>
    internal static ulong ClampCount(ulong _Count)
    {
        ulong _Size;

        _Size = _Count;
        return _Size;
    }
    /// <summary>
    /// Chooses the allocator by size: requests of 4096 bytes or more go to AllocateAligned, smaller
    /// nonzero requests go to AllocateBytes, and 0 returns null without calling either. For
    /// example, 40 bytes goes to AllocateBytes and 8192 goes to AllocateAligned.
    /// </summary>
    internal static void* AllocateBytes2(ulong _Bytes)
    {
        void* result;

        if (_Bytes >= 4096)
        {
            result = AllocateAligned(_Bytes);
        }
        else if (_Bytes != 0)
        {
            result = AllocateBytes(_Bytes);
        }
        else
        {
            // A zero-byte request allocates nothing, so callers must accept null here.
            result = null;
        }

        return result;
    }
    /// <summary>
    /// Turns a count of 32-byte elements into bytes, first rejecting counts whose product would
    /// wrap a ulong: 576460752303423487 * 32 = 18446744073709551584 still fits, but one more
    /// element would overflow. For example, 10 gives 320.
    /// </summary>
    internal static ulong MaxElements32(ulong _Count)
    {
        ulong _Size;

        if (_Count > 576460752303423487ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 32;
        return _Size;
    }
    /// <summary>
    /// The bound is ulong.MaxValue / 144 rounded down, so _Count * 144 cannot wrap once the check
    /// passes; for example, 3 gives 432.
    /// </summary>
    internal static ulong MaxElements144(ulong _Count)
    {
        ulong _Size;

        if (_Count > 128102389400760775ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 144;
        return _Size;
    }
    /// <summary>
    /// The bound is ulong.MaxValue / 24 rounded down; for example, 100 gives 2400.
    /// </summary>
    internal static ulong MaxElements24(ulong _Count)
    {
        ulong _Size;

        if (_Count > 768614336404564650ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 24;
        return _Size;
    }
    /// <summary>
    /// The bound is 2^61 - 1, the largest count whose product with 8 fits in a ulong; for example,
    /// 4 gives 32.
    /// </summary>
    internal static ulong MaxElements8(ulong _Count)
    {
        ulong _Size;

        if (_Count > 2305843009213693951ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 8;
        return _Size;
    }
    /// <summary>
    /// The bound is 2^57 - 1, so _Count * 128 stays within a ulong; for example, 2 gives 256.
    /// </summary>
    internal static ulong MaxElements128(ulong _Count)
    {
        ulong _Size;

        if (_Count > 144115188075855871ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 128;
        return _Size;
    }
    /// <summary>
    /// The bound is ulong.MaxValue / 168 rounded down: 109802048057794950 * 168 =
    /// 18446744073709551600, just below the maximum. For example, 2 gives 336.
    /// </summary>
    internal static ulong MaxElements168(ulong _Count)
    {
        ulong _Size;

        if (_Count > 109802048057794950ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 168;
        return _Size;
    }
    /// <summary>
    /// The bound is 2^62 - 1, so _Count * 4 fits in a ulong; for example, 5 gives 20.
    /// </summary>
    internal static ulong MaxElements4(ulong _Count)
    {
        ulong _Size;

        if (_Count > 4611686018427387903ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 4;
        return _Size;
    }
    internal static NativeLayout.ArrayBase* PassThroughHz(NativeLayout.ArrayBase* _Val)
    {
        NativeLayout.ArrayBase* result;

        result = _Val;
        return result;
    }
    internal static NativeLayout.ArrayBase* PassThroughHzAlt(NativeLayout.ArrayBase* _Val)
    {
        NativeLayout.ArrayBase* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// Sizes the request with MaxElements40, so an overflowing count reaches ThrowBadArrayLength
    /// before any allocation, and a zero count yields null through AllocateBytes2; blocks from here
    /// are released with FreeIl40Range and the same count.
    /// </summary>
    internal static NativeLayout.NativeRecord40Id85* AllocateNodes(NativeLayout.AllocatorBase* self, ulong _Count)
    {
        NativeLayout.NativeRecord40Id85* result;

        result = (NativeLayout.NativeRecord40Id85*)AllocateBytes2(MaxElements40(_Count));
        return result;
    }
    /// <summary>
    /// Frees _Count * 144 bytes starting at _First, with no overflow check of its own, so the count
    /// must match the allocation. For example, 2 frees 288 bytes. The allocator argument is not
    /// read.
    /// </summary>
    internal static void DeallocateNodes144(NativeLayout.ListAllocator* _, NativeLayout.NodePointer* _First, ulong _Count)
    {
        DeallocateBytes((void*)_First, _Count * 144);
    }
    internal static NativeLayout.ListAllocator* PassThroughJe(NativeLayout.ListAllocator* _Val)
    {
        return _Val;
    }
    internal static NativeLayout.NodeBase* PassThroughKw(NativeLayout.NodeBase* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Picks a new capacity of one and a half times the current one, or _Newsize if that is larger.
    /// For example, capacity 10 with request 12 gives 15, and with request 20 gives 20.
    /// </summary>
    internal static ulong GrowCapacity(NativeLayout.DoubleNode* self, ulong _Newsize)
    {
        ulong result;

        ulong _Ideal;
        _Ideal = GetCapacity(self);
        // Testing _Ideal against max minus half of _Ideal avoids computing _Ideal + _Ideal / 2
        // when that sum would exceed the maximum; in that case only the requested size is
        // returned.
        if (_Ideal > GetMaxSize(self) - _Ideal / 2)
        {
            result = _Newsize;
        }
        else
        {
            ulong _Geometric;
            _Geometric = _Ideal + _Ideal / 2;
            if (_Geometric < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = _Geometric;
            }
        }

        return result;
    }
    /// <summary>
    /// Copies _Old_size + 1 bytes so the byte just past the last character moves too; for example,
    /// an old size of 5 copies 6 bytes. _Proxy is not read, and _New_ptr must hold at least that
    /// many bytes.
    /// </summary>
    internal static void MoveStringBuffer(NativeLayout.StringHolder* _Proxy, sbyte* _New_ptr, sbyte* _Old_ptr, ulong _Old_size)
    {
        CopyBytes(_New_ptr, _Old_ptr, _Old_size + 1);
    }
    /// <summary>
    /// Measures _Ptr with GetCStringLength, passes the length through GetIdentityLength, and hands
    /// it to the four-argument overload, so _Ptr must be a terminated string.
    /// </summary>
    internal static NativeLayout.NativeString* EraseRangeAt(NativeLayout.NativeString* self, ulong _Off, sbyte* _Ptr)
    {
        NativeLayout.NativeString* result;

        result = EraseRangeAt(self, _Off, _Ptr, GetIdentityLength(GetCStringLength(_Ptr)));
        return result;
    }
    /// <summary>
    /// Forwards self and _Ptr to AppendCString and returns its result.
    /// </summary>
    internal static NativeLayout.NativeString* EraseAt(NativeLayout.NativeString* self, sbyte* _Ptr)
    {
        NativeLayout.NativeString* result;

        result = AppendCString(self, _Ptr);
        return result;
    }
    internal static NativeLayout.ArrayHolder* PassThroughJwRef(NativeLayout.ArrayHolder* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Returns a fixed limit equal to the bound in MaxElements8, so any count up to it converts to
    /// a byte size for 8-byte elements without wrapping; the allocator argument is not read.
    /// </summary>
    internal static ulong MaxSizeGi(NativeLayout.DoubleAllocator* _Al)
    {
        ulong _Result;
        const ulong _Max_integral_value = 2305843009213693951ul;

        _Result = _Max_integral_value;
        return _Result;
    }
    internal static NativeLayout.ArrayBase.ArrayBaseTypes* PassThroughBxty(NativeLayout.ArrayBase.ArrayBaseTypes* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Views self as an AllocatorBase (forwarded, result unused), then constructs Record16Slot94
    /// over the same address and returns self.
    /// </summary>
    internal static NativeLayout.MapBase* ResetKa(NativeLayout.MapBase* self, NativeLayout._Zero_then_variadic_args_t _)
    {
        PassThroughIo((NativeLayout.AllocatorBase*)self);
        ConstructRecord16Slot94((NativeLayout.Record16Slot94*)self);
        return self;
    }
    internal static NativeLayout.GeometryAllocator* PassThroughJh(NativeLayout.GeometryAllocator* _Arg)
    {
        NativeLayout.GeometryAllocator* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.GeometryAllocatorAlt* PassThroughJj(NativeLayout.GeometryAllocatorAlt* _Arg)
    {
        NativeLayout.GeometryAllocatorAlt* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.NodeRef* PassThroughJl(NativeLayout.NodeRef* _Arg)
    {
        NativeLayout.NodeRef* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.ValueHolderAlt* PassThroughJn(NativeLayout.ValueHolderAlt* _Arg)
    {
        NativeLayout.ValueHolderAlt* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.UIntAllocator* PassThroughJp(NativeLayout.UIntAllocator* _Arg)
    {
        NativeLayout.UIntAllocator* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.ValueProxy* PassThroughGc(NativeLayout.ValueProxy* _Arg)
    {
        NativeLayout.ValueProxy* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.ValueProxyAlt* PassThroughGf(NativeLayout.ValueProxyAlt* _Arg)
    {
        NativeLayout.ValueProxyAlt* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.DoubleAllocator* PassThroughGi(NativeLayout.DoubleAllocator* _Arg)
    {
        NativeLayout.DoubleAllocator* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.ArrayHolder* PassThroughJwArg(NativeLayout.ArrayHolder* _Arg)
    {
        NativeLayout.ArrayHolder* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.ZeroArgBase* PassThroughIp(NativeLayout.ZeroArgBase* _Arg)
    {
        NativeLayout.ZeroArgBase* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout._Zero_then_variadic_args_t* PassThroughZeroArg(NativeLayout._Zero_then_variadic_args_t* _Arg)
    {
        NativeLayout._Zero_then_variadic_args_t* result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.NodePointer** PassThroughKlPtrPtr(NativeLayout.NodePointer** _Val)
    {
        NativeLayout.NodePointer** result;

        result = _Val;
        return result;
    }
    internal static NativeLayout.NodePointer** PassThroughKlPtrArg(NativeLayout.NodePointer** _Arg)
    {
        NativeLayout.NodePointer** result;

        result = _Arg;
        return result;
    }
    internal static void NoOpKlPtr(NativeLayout.NodePointer** _Obj)
    {
    }
    internal static NativeLayout.IteratorBase* PassThroughCa(NativeLayout.IteratorBase* _It)
    {
        NativeLayout.IteratorBase* result;

        result = _It;
        return result;
    }
    internal static LineString2D* PassThroughLineString2DPtr(LineString2D* _Ptr)
    {
        LineString2D* result;

        result = _Ptr;
        return result;
    }
    internal static LineString3D* PassThroughLineString3DPtr(LineString3D* _Ptr)
    {
        LineString3D* result;

        result = _Ptr;
        return result;
    }
    internal static uint* PassThroughUIntPtr(uint* _Ptr)
    {
        uint* result;

        result = _Ptr;
        return result;
    }
    internal static Point3D* PassThroughPoint3DPtr(Point3D* _Ptr)
    {
        Point3D* result;

        result = _Ptr;
        return result;
    }
    internal static Point2D* PassThroughPoint2DPtr(Point2D* _Ptr)
    {
        Point2D* result;

        result = _Ptr;
        return result;
    }
    internal static void NoOpDoublePtrRange(double** _First, double** _Last)
    {
    }
    internal static double* PassThroughDoublePtr(double* _Ptr)
    {
        double* result;

        result = _Ptr;
        return result;
    }
    internal static sbyte** PassThroughSBytePtrPtr(sbyte** _Val)
    {
        sbyte** result;

        result = _Val;
        return result;
    }
    internal static sbyte** PassThroughSBytePtrArg(sbyte** _Arg)
    {
        sbyte** result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// Constructs the 8-byte slot at _Obj in place and stores the record pointer read from _Other
    /// into it.
    /// </summary>
    internal static void AssignIlPointer(NativeLayout.NativeRecord40Id85** _Obj, NativeLayout.NativeRecord40Id85** _Other)
    {
        *(NativeLayout.NativeRecord40Id85**)PlacementNew(8ul, PassThroughIlPtrPtr(_Obj)) = *PassThroughIlPtrArg(_Other);
    }
    internal static Line2D* PassThroughLine2D(Line2D* _Ptr)
    {
        Line2D* result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// The bound is ulong.MaxValue / 40 rounded down; for example, 5 gives 200. AllocateNodes sizes
    /// its requests with this method.
    /// </summary>
    internal static ulong MaxElements40(ulong _Count)
    {
        ulong _Size;

        if (_Count > 461168601842738790ul)
        {
            ThrowBadArrayLength();
        }
        _Size = _Count * 40;
        return _Size;
    }

    /// <summary>
    /// Compares only the first 8 bytes of each iterator as 64-bit integers, that is, the stored
    /// positions; no other field takes part.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool PointersEqual(NativeLayout.IteratorBase* self, NativeLayout.IteratorBase* _Right)
    {
        bool result;

        result = *(long*)self == *(long*)_Right ? true : false;
        return result;
    }
    /// <summary>
    /// Reads the stored position and adds 16 as a byte offset, not an element offset; for example,
    /// a stored 0x1000 gives 0x1010.
    /// </summary>
    internal static NativeLayout.NodeBlock* OffsetPointer16(NativeLayout.IteratorBase* self)
    {
        NativeLayout.NodeBlock* result;

        result = (NativeLayout.NodeBlock*)((*(long*)self) + (16));
        return result;
    }
    /// <summary>
    /// Frees _Count * 40 bytes from _First, mirroring AllocateNodes; for example, 3 frees 120
    /// bytes.
    /// </summary>
    internal static void FreeIl40Range(NativeLayout.AllocatorBase* __unnamed000, NativeLayout.NativeRecord40Id85* _First, ulong _Count)
    {
        DeallocateBytes((void*)_First, _Count * 40);
    }
    internal static NativeLayout.AllocatorBase* PassThroughIo(NativeLayout.AllocatorBase* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Returns _Val through PassThroughKlPtr, unchanged.
    /// </summary>
    internal static NativeLayout.NodePointer* PassThroughKlValue(NativeLayout.NodePointer* _Val)
    {
        NativeLayout.NodePointer* result;

        result = PassThroughKlPtr(_Val);
        return result;
    }
    /// <summary>
    /// Stores *_New_val into *_Val and returns the previous *_Val, leaving *_New_val as it was. For
    /// example, with *_Val = A and *_New_val = B, the result is A and both slots then hold B.
    /// </summary>
    internal static NativeLayout.NativeRecord40Id85* SwapIlPointer(NativeLayout.NativeRecord40Id85** _Val, NativeLayout.NativeRecord40Id85** _New_val)
    {
        NativeLayout.NativeRecord40Id85* _Result;
        // The old value must be read before the write below overwrites it.
        NativeLayout.NativeRecord40Id85* _Temp = *_Val;
        *(long*)_Val = *(long*)_New_val;
        _Result = _Temp;
        return _Result;
    }
    internal static void NoOpIlPtr(NativeLayout.NativeRecord40Id85** _Obj)
    {
    }
    internal static NativeLayout.HashNode* PassThroughFa(NativeLayout.HashNode* _Val)
    {
        NativeLayout.HashNode* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// Flag 0 runs the node's release step but leaves its 64 bytes allocated.
    /// </summary>
    internal static void DestroyFa(NativeLayout.Allocator* __unnamed000, NativeLayout.HashNode* _First)
    {
        DestroyFaWithFlag(_First, 0);
    }
    internal static NativeLayout.NodeBlock* PassThroughNb(NativeLayout.NodeBlock* _Val)
    {
        NativeLayout.NodeBlock* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// Flag 0 releases the node block's contents without freeing its 128 bytes.
    /// </summary>
    internal static void DestroyNb(NativeLayout.ListAllocator* _, NativeLayout.NodeBlock* _First)
    {
        DestroyNbWithFlag(_First, 0);
    }
    internal static RingCurve2D** PassThroughRingCurvePtr(RingCurve2D** _Ptr)
    {
        RingCurve2D** result;

        result = _Ptr;
        return result;
    }
    internal static IGeometry** PassThroughGeometryPtr(IGeometry** _Ptr)
    {
        IGeometry** result;

        result = _Ptr;
        return result;
    }
    internal static IGeometry** PassThroughGeometryPtrAlt(IGeometry** _Ptr)
    {
        IGeometry** result;

        result = _Ptr;
        return result;
    }
    /// <summary>
    /// Passes the first 8 bytes of _My_data, read as a long, to AssignMyData together with both
    /// pointers.
    /// </summary>
    internal static void SetMyData(NativeLayout.ContainerData* self, NativeLayout.DataHolder* _My_data)
    {
        AssignMyData(self, _My_data, *(long*)_My_data);
    }
    internal static double* PassThroughDoubleRef(double* _Ptr)
    {
        double* result;

        result = _Ptr;
        return result;
    }
    internal static NativeLayout.NativeRecord40Id85** PassThroughIlPtrPtr(NativeLayout.NativeRecord40Id85** _Val)
    {
        NativeLayout.NativeRecord40Id85** result;

        result = _Val;
        return result;
    }
    internal static NativeLayout.NativeRecord40Id85** PassThroughIlPtrArg(NativeLayout.NativeRecord40Id85** _Arg)
    {
        NativeLayout.NativeRecord40Id85** result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// Reads the void pointer at _Other, reinterprets it as a NodePointer, and stores it into the
    /// slot constructed at _Obj.
    /// </summary>
    internal static void AssignVoidPointer(NativeLayout.NodePointer** _Obj, void** _Other)
    {
        *(NativeLayout.NodePointer**)PlacementNew(8ul, PassThroughKlPtrPtr(_Obj)) = (NativeLayout.NodePointer*)*PassThroughVoidPtr(_Other);
    }
    /// <summary>
    /// Same one-way exchange as SwapIlPointer: *_Val takes *_New_val, and the old *_Val is
    /// returned.
    /// </summary>
    internal static NativeLayout.NodePointer* SwapKlPointer(NativeLayout.NodePointer** _Val, NativeLayout.NodePointer** _New_val)
    {
        NativeLayout.NodePointer* _Result;
        NativeLayout.NodePointer* _Temp = *_Val;
        *(long*)_Val = *(long*)_New_val;
        _Result = _Temp;
        return _Result;
    }
    internal static NativeLayout.NodePointer* PassThroughKlPtr(NativeLayout.NodePointer* _Val)
    {
        NativeLayout.NodePointer* result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// Runs DestroyHashNode, then frees 64 bytes at self only if bit 0 of _Ulength is set; for
    /// example, 1 or 3 frees, while 0 or 2 does not. It returns self either way, so after a free
    /// the result must not be dereferenced.
    /// </summary>
    internal static void* DestroyFaWithFlag(NativeLayout.HashNode* self, uint _Ulength)
    {
        DestroyHashNode(self);
        if ((_Ulength & 1) != 0)
        {
            delete((void*)self, 64ul);
        }

        return self;
    }
    /// <summary>
    /// Releases the polygon held in the block, then frees 128 bytes only when bit 0 of _Ulength is
    /// set; the returned self must not be used after a free.
    /// </summary>
    internal static void* DestroyNbWithFlag(NativeLayout.NodeBlock* self, uint _Ulength)
    {
        DestroyPolygonNb(self);
        if ((_Ulength & 1) != 0)
        {
            delete((void*)self, 128ul);
        }

        return self;
    }
    /// <summary>
    /// Treats the start of the node block as a Polygon2D and releases it; the block's own memory is
    /// not freed here.
    /// </summary>
    internal static void DestroyPolygonNb(NativeLayout.NodeBlock* _This)
    {
        ReleasePolygon2D((Polygon2D*)_This);
    }

    /// <summary>
    /// Negation of PointersEqual, so it too looks only at the stored positions.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool PointersNotEqual(NativeLayout.IteratorBase* self, NativeLayout.IteratorBase* _Right)
    {
        bool result;

        result = !PointersEqual(self, _Right) ? true : false;
        return result;
    }
    /// <summary>
    /// Frees _Count * 80 bytes from _First; for example, 4 frees 320 bytes.
    /// </summary>
    internal static void FreeHiRange(NativeLayout.Allocator* __unnamed000, NativeLayout.NodeHolder* _First, ulong _Count)
    {
        DeallocateBytes((void*)_First, _Count * 80);
    }
    /// <summary>
    /// Frees _Count * 144 bytes, the same arithmetic as DeallocateNodes144; self is not read.
    /// </summary>
    internal static void DeallocateKl144(NativeLayout.ListAllocator* self, NativeLayout.NodePointer* _First, ulong _Count)
    {
        DeallocateBytes((void*)_First, _Count * 144);
    }
    internal static NativeLayout.NodeListPointer** PassThroughEuPtr(NativeLayout.NodeListPointer** _Val)
    {
        NativeLayout.NodeListPointer** result;

        result = _Val;
        return result;
    }
    /// <summary>
    /// Empty body; the pointer slot is left as it is.
    /// </summary>
    internal static void NoOpEuPtr(NativeLayout.AllocatorBase* __unnamed000, NativeLayout.NodeListPointer** _First)
    {
    }
    internal static void NoOpHiPtr(NativeLayout.NodeHolder** _Obj)
    {
    }
    internal static LineString2D* PassThroughLineString2DArg(LineString2D* _Arg)
    {
        LineString2D* result;

        result = _Arg;
        return result;
    }
    internal static LineString3D* PassThroughLineString3DArg(LineString3D* _Arg)
    {
        LineString3D* result;

        result = _Arg;
        return result;
    }
    internal static Point3D* PassThroughPoint3DArg(Point3D* _Arg)
    {
        Point3D* result;

        result = _Arg;
        return result;
    }
    internal static Point2D* PassThroughPoint2DArg(Point2D* _Arg)
    {
        Point2D* result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// PlacementNew over 128 bytes at _First gives the target, which is then copy-constructed from
    /// _Ptr; _First must have that room and _Ptr is only read.
    /// </summary>
    internal static void ConstructNb(NativeLayout.ListAllocator* __unnamed000, NativeLayout.NodeBlock* _First, NativeLayout.NodeBlock* _Ptr)
    {
        CopyConstructNodeBlock((NativeLayout.NodeBlock*)PlacementNew(128ul, (void*)_First), PassThroughNbArg(_Ptr));
    }
    internal static void** PassThroughVoidPtr(void** _Arg)
    {
        void** result;

        result = _Arg;
        return result;
    }
    internal static NativeLayout.NodeBlock* PassThroughNbArg(NativeLayout.NodeBlock* _Arg)
    {
        NativeLayout.NodeBlock* result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// One-way exchange on a 64-bit value: *_Val takes *_New_val, and the old *_Val is returned.
    /// </summary>
    internal static ulong SwapUlongPointer(ulong* _Val, ulong* _New_val)
    {
        ulong _Result;
        ulong _Temp = (ulong)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        _Result = _Temp;
        return _Result;
    }
    /// <summary>
    /// Constructs the 8-byte slot at _Obj in place and writes the pointer read from _Other into it.
    /// </summary>
    internal static void AssignKlPointer(NativeLayout.NodePointer** _Obj, NativeLayout.NodePointer** _Other)
    {
        *(NativeLayout.NodePointer**)PlacementNew(8ul, PassThroughKlPtrPtr(_Obj)) = *PassThroughKlArg(_Other);
    }
    internal static NativeLayout.NodePointer** PassThroughKlArg(NativeLayout.NodePointer** _Arg)
    {
        NativeLayout.NodePointer** result;

        result = _Arg;
        return result;
    }
    /// <summary>
    /// Must run before InitInverseSqrtTwo2, which divides by gSqrt2.
    /// </summary>
    internal static void InitSqrtTwo()
    {
        gSqrt2 = sqrt(2.0);
    }
    internal static void InitInverseSqrtTwo2()
    {
        // Valid only after InitSqrtTwo has set gSqrt2; the result is about 0.7071.
        gSqrtBy2 = 1.0 / gSqrt2;
    }
    /// <summary>
    /// Reinterprets the address as a FeatureSet pointer without reading memory; an address of 0
    /// gives null.
    /// </summary>
    internal static nvdb.FeatureSet* PointerToFeatureSet(nint pointer)
    {
        nvdb.FeatureSet* result;

        result = (nvdb.FeatureSet*)(void*)pointer;
        return result;
    }
    internal static void NoOpContainerBase(NativeLayout._Container_base0* _Param_hidden, NativeLayout._Container_base0* _Param_hidden2)
    {
    }
    /// <summary>
    /// Sets the separate gSqrt2Alt global; it must run before InitInverseSqrtTwoAlt.
    /// </summary>
    internal static void InitSqrtTwoAlt()
    {
        gSqrt2Alt = sqrt(2.0);
    }
    internal static void InitInverseSqrtTwoAlt()
    {
        // Depends on gSqrt2Alt having been set by InitSqrtTwoAlt.
        gSqrtBy2Alt = 1.0 / gSqrt2Alt;
    }

    /// <summary>
    /// Returns self; _Other is never read, so no state is copied.
    /// </summary>
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolver* PassThroughCrossingSolver(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolver* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolver* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolver* result;

        result = self;
        return result;
    }
    /// <summary>
    /// Disposes the solver, then frees 8 bytes at self only if bit 0 of _Ulength is set; the
    /// returned self is not usable after a free.
    /// </summary>
    internal static void* DestroyCrossingSolver(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolver* self, uint _Ulength)
    {
        DisposeCrossingLineSolver(self);
        if ((_Ulength & 1) != 0)
        {
            delete((void*)self, 8ul);
        }

        return self;
    }
    /// <summary>
    /// Returns self without reading _Other.
    /// </summary>
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* PassThroughCrossingSolverFactory(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* PassThroughCrossingSolverFactoryAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverFactor* result;

        result = self;
        return result;
    }
    /// <summary>
    /// Reinterprets the holder as a Nurbs3D and releases it; the holder's memory stays allocated.
    /// </summary>
    internal static void DestroyNurbs3D(NativeLayout.NurbsHolder* self)
    {
        ReleaseNurbs3D((Nurbs3D*)self);
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolume* PassThroughCorridorVolume(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolume* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolume* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolume* result;

        result = self;
        return result;
    }
    /// <summary>
    /// Disposes the volume, then frees 8 bytes when bit 0 of _Ulength is set, returning self either
    /// way.
    /// </summary>
    internal static void* DestroyCorridorVolume(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolume* self, uint _Ulength)
    {
        DisposeCorridorVolume(self);
        if ((_Ulength & 1) != 0)
        {
            delete((void*)self, 8ul);
        }

        return self;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* PassThroughCorridorVolumeFactory(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* PassThroughCorridorVolumeFactoryAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CorridorVolumeFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliter* PassThroughRockCutSpliter(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliter* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliter* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliter* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* PassThroughRockCutSpliterFactory(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* PassThroughRockCutSpliterFactoryAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.RockCutSpliterFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumper* PassThroughDXFDumper(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumper* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumper* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumper* result;

        result = self;
        return result;
    }
    /// <summary>
    /// Disposes the dumper, then frees 8 bytes only when bit 0 of _Ulength is set.
    /// </summary>
    internal static void* DestroyDXFDumper(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumper* self, uint _Ulength)
    {
        DisposeDXFDumper(self);
        if ((_Ulength & 1) != 0)
        {
            delete((void*)self, 8ul);
        }

        return self;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* PassThroughDXFDumperFactory(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* PassThroughDXFDumperFactoryAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperFactory* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* PassThroughDXFDumperManager(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* result;

        result = self;
        return result;
    }
    internal static Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* PassThroughDXFDumperManagerAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* self, Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* _Other)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.DXFDumperManager* result;

        result = self;
        return result;
    }
    /// <summary>
    /// Each step reinterprets the same address, ending in ReleaseLineString2D, so the element's
    /// first bytes must hold a LineString2D.
    /// </summary>
    internal static void DestroySf(NativeLayout.LineStringElement* self)
    {
        DestroySg((NativeLayout.ContainerCopy*)self);
    }
    internal static void DestroySg(NativeLayout.ContainerCopy* self)
    {
        DestroySh((NativeLayout.Record128Slot131*)self);
    }
    internal static void DestroySh(NativeLayout.Record128Slot131* self)
    {
        ReleaseLineString2D((LineString2D*)self);
    }
    /// <summary>
    /// Empty body: the lines and the orientation flag are ignored, and the solver is unchanged.
    /// </summary>
    internal static void NoOpAddLines(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverImpl* self, NativeLayout.LineSet* lines, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isCounterClockWise)
    {
    }
    /// <summary>
    /// True when current is at or below from, or at or above to, each compared by CompareNumbers
    /// with tolerance 0.005. For example, with from 0 and to 10, current 5 gives false and current
    /// 0 gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNearBoundary(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.CrossingLineSolverImpl* self, double current, double from, double to)
    {
        bool result;

        result = CompareNumbers(current, CompareOperator.LE, from, 0.005) || CompareNumbers(current, CompareOperator.GE, to, 0.005) ? true : false;
        return result;
    }
    /// <summary>
    /// Reads the element through the segment cursor view of self's memory.
    /// </summary>
    internal static NativeLayout.LineStringElement* ConvertSjToSf(NativeLayout.NativeBlock8Bytes91* self)
    {
        NativeLayout.LineStringElement* result;

        result = ReadSegmentCursor((NativeLayout.NativeBlock8Bytes61*)self);
        return result;
    }

    /// <summary>
    /// Negation of SegmentCursorEquals on the two cursors.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool SjNotEqual(NativeLayout.NativeBlock8Bytes61* self, NativeLayout.NativeBlock8Bytes61* _Right)
    {
        bool result;

        result = !SegmentCursorEquals(self, _Right) ? true : false;
        return result;
    }
    /// <summary>
    /// Takes the first pointer-sized field of self as the starting element, plus the container base
    /// from ForwardVectorBase, and constructs the segment iterator in _Dest, which is returned.
    /// </summary>
    internal static NativeLayout.NativeBlock8Bytes91* CopyConstructSi(NativeLayout.LineSet* self, NativeLayout.NativeBlock8Bytes91* _Dest)
    {
        NativeLayout.SetIteratorBase2* vectorBase = (NativeLayout.SetIteratorBase2*)self;

        ConstructSegmentIterator(_Dest, *(NativeLayout.LineStringElement**)vectorBase, (NativeLayout._Container_base0*)ForwardVectorBase(vectorBase));
        return _Dest;
    }
    /// <summary>
    /// Forwards _Val through ForwardSegmentArg into AssignLineElement on self.
    /// </summary>
    internal static void AssignSfValue(NativeLayout.LineSet* self, NativeLayout.LineStringElement* _Val)
    {
        AssignLineElement(self, ForwardSegmentArg(_Val));
    }
}
