/*
 * Helpers in Module1 that work directly on native memory. They size, free, build and tear down
 * fixed-size records and pointer arrays, and they build and compare iterators over pointer arrays
 * and linked node lists. Smaller groups handle wide-character strings and station values:
 * interpolation, min/max choice, tolerance checks, and scaling to integer keys. Every iterator
 * keeps its current element or node address in its first 8 bytes, so equality tests compare only
 * that word and stepping moves it by 8 bytes. The Copy* and Insert* builders write that word and
 * then link the iterator to its container through SetIteratorContainer. InitSqrtTwo2 must run
 * before InitInverseSqrtTwo3, because the second reads the value the first stores.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the byte count for _Count records of 136 (0x88) bytes each. For example, 3 records
    /// give 408 bytes. A count above the bound below calls qsz before the multiply.
    /// </summary>
    internal static unsafe ulong ComputeBlockBytes(ulong _Count)
    {
        ulong r;
        ulong s;

        s = 135637824071393761UL;
        // Any count larger than this constant goes to qsz first. Counts up to the bound go
        // straight to the multiply.
        if (_Count > 135637824071393761UL)
            qsz();

        // The multiply is unsigned and unchecked, so the result wraps around rather than throwing.
        // The check above is the only guard on the size of _Count.
        r = _Count * 0x88UL;

        return r;
    }

    /// <summary>
    /// Builds the object at r from an allocator argument. The allocator is only passed through and
    /// its result is ignored. rxg then initialises r as a ConstructBase. The same r is returned so
    /// calls can be chained.
    /// </summary>
    internal static unsafe NativeLayout.ConstructResultPointer* ConstructFromValue(NativeLayout.ConstructResultPointer* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.AllocatorBase2* _Val1)
    {
        PassThroughAllocatorBase(_Val1);
        rxg((NativeLayout.ConstructBase*)r);

        return r;
    }

    /// <summary>
    /// Destroys an 88-byte NurbsHolder record. Bit 0 of A_0 decides whether its memory is also
    /// released. With A_0 = 1 the record is destroyed and 88 bytes are freed. With A_0 = 0 it is
    /// only destroyed and the memory stays with the caller. In both cases the original address is
    /// returned.
    /// </summary>
    internal static unsafe void* ReleaseRecordA88(NativeLayout.NurbsHolder* r, uint A_0)
    {
        void* s;


        // Teardown must come before delete, because the record's contents are still read while it
        // is destroyed. Freeing first would leave DestroyNurbs3D working on released memory.
        DestroyNurbs3D(r);
        // Only bit 0 counts here. For example, A_0 = 3 frees the memory, while A_0 = 2 does not.
        if ((A_0 & 1) != 0) {
            delete((void*)r, 88UL);
        }

        s = (void*)r;
        return s;
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern as ReleaseRecordA88, but for 136-byte LineStringElement
    /// records torn down by DestroySf. The size given to delete must match the size that was
    /// allocated.
    /// </summary>
    internal static unsafe void* ReleaseRecordB136(NativeLayout.LineStringElement* r, uint A_0)
    {
        void* s;


        DestroySf(r);
        if ((A_0 & 1) != 0) {
            delete((void*)r, 136UL);
        }

        s = (void*)r;
        return s;
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern for 16-byte PointList records, which DisposePointList
    /// tears down. If bit 0 of A_0 is clear, the caller still owns the storage.
    /// </summary>
    internal static unsafe void* ReleaseRecordC16(NativeLayout.PointList* r, uint A_0)
    {
        void* s;


        DisposePointList(r);
        if ((A_0 & 1) != 0) {
            delete((void*)r, 16UL);
        }

        s = (void*)r;
        return s;
    }

    /// <summary>
    /// Returns the node pointer unchanged, routed through PassThroughNodePointer. No node data is
    /// read or copied.
    /// </summary>
    internal static unsafe NativeLayout.NodePointer2* CopyNodePointer(NativeLayout.NodePointer2* _Val)
    {
        NativeLayout.NodePointer2* r;


        r = PassThroughNodePointer(_Val);

        return r;
    }

    internal static unsafe uint* PassThroughUIntPointer(uint* _Val)
    {
        uint* r;


        r = _Val;

        return r;
    }

    /// <summary>
    /// Has an empty body, so nothing is done to the uint element at _Ptr. A plain 4-byte value
    /// needs no teardown.
    /// </summary>
    internal static unsafe void NoOpAllocatorUInt(NativeLayout.AllocatorBase2* __unnamed000, uint* _Ptr)
    {


    }

    internal static unsafe NativeLayout.NurbsHolder* PassThroughRecordA(NativeLayout.NurbsHolder* _Ptr)
    {
        NativeLayout.NurbsHolder* r;


        r = _Ptr;

        return r;
    }

    internal static unsafe float* PassThroughFloatPointer(float* _Ptr)
    {
        float* r;


        r = _Ptr;

        return r;
    }

    internal static unsafe Quadri.Math.RingCurve3D** PassThroughCurvePointer(Quadri.Math.RingCurve3D** _Ptr)
    {
        Quadri.Math.RingCurve3D** r;


        r = _Ptr;

        return r;
    }

    internal static unsafe NativeLayout.PointList* PassThroughRecordC(NativeLayout.PointList* _Ptr)
    {
        NativeLayout.PointList* r;


        r = _Ptr;

        return r;
    }

    internal static unsafe NativeLayout.ValueBlock* PassThroughValueBlock(NativeLayout.ValueBlock* _Ptr)
    {
        NativeLayout.ValueBlock* r;


        r = _Ptr;

        return r;
    }

    internal static unsafe NativeLayout.LineStringElement* PassThroughRecordB(NativeLayout.LineStringElement* _Ptr)
    {
        NativeLayout.LineStringElement* r;


        r = _Ptr;

        return r;
    }

    internal static unsafe NativeLayout.AllocatorBase2* PassThroughAllocatorBase(NativeLayout.AllocatorBase2* _Arg)
    {
        NativeLayout.AllocatorBase2* r;


        r = _Arg;

        return r;
    }

    internal static unsafe Quadri.Math.LineString2D* PassThroughLineString(Quadri.Math.LineString2D* _Arg)
    {
        Quadri.Math.LineString2D* r;


        r = _Arg;

        return r;
    }

    /// <summary>
    /// Reserves the 8-byte slot at _Obj through PlacementNew and writes into it the 8-byte pointer
    /// value stored at r. After the call, *_Obj holds the same address as *r. Only that address is
    /// copied, not the object it points to.
    /// </summary>
    internal static unsafe void StoreAllocatedPointer(NativeLayout.NodePointer2** _Obj, void** r)
    {

        *(long*)PlacementNew(8UL, (void*)IdentityNodePointerPointer(_Obj)) = *(long*)PassThroughVoidPtr(r);
    }

    /// <summary>
    /// Exchanges a pointer slot. The method reads the old 8-byte value at _Val, overwrites it with
    /// the value at _New_val, and returns the old value. The read must come before the write,
    /// otherwise the old pointer would be lost. After the call, _Val and _New_val hold the same
    /// address.
    /// </summary>
    internal static unsafe NativeLayout.NodePointer2* ExchangeNodePointer(NativeLayout.NodePointer2** _Val, NativeLayout.NodePointer2** _New_val)
    {
        NativeLayout.NodePointer2* r;
        NativeLayout.NodePointer2* s;


        s = (NativeLayout.NodePointer2*)*(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        r = s;

        return r;
    }

    internal static unsafe NativeLayout.NodePointer2* PassThroughNodePointer(NativeLayout.NodePointer2* _Val)
    {
        NativeLayout.NodePointer2* r;


        r = _Val;

        return r;
    }

    /// <summary>
    /// Returns the negation of IsEqualRawIterator. Two iterators differ exactly when their stored
    /// node addresses differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualRawIterator(NativeLayout.NodeIterator2* r, NativeLayout.NodeIterator2* _Right)
    {
        bool s;
        int t;


        if (!IsEqualRawIterator(r, _Right)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns the address 16 bytes past the start of the node the iterator points to. That is
    /// where the uint payload of a NodeIterator2 node is taken from. For example, a node at 0x1000
    /// gives 0x1010. The iterator must point to a real node, not an empty one.
    /// </summary>
    internal static unsafe uint* GetDataAt16(NativeLayout.NodeIterator2* r)
    {
        uint* s;


        s = (uint*)(*(long*)r + 16L);
        return s;
    }

    /// <summary>
    /// Two iterators are equal when the first 8 bytes of each match, meaning they hold the same
    /// node address. Any other fields of the iterator are not compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualRawIterator(NativeLayout.NodeIterator2* r, NativeLayout.NodeIterator2* _Right)
    {
        bool s;
        int t;


        if (*(long*)r == *(long*)_Right) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Frees an array of 24-byte nodes by passing rgn the byte size, _Count × 24. For example, 4
    /// nodes free 96 bytes. The count must match the one used when the array was allocated.
    /// </summary>
    internal static unsafe void FreeNodeArray24(NativeLayout.AllocatorBase2* r, NativeLayout.NodePointer2* _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 0x18UL);
    }

    /// <summary>
    /// Copies the int at _Arg into the first 4 bytes of r and returns r for chaining. Any other
    /// fields of r are left unchanged.
    /// </summary>
    internal static unsafe NativeLayout.Record4Slot134* AssignIntFromPointer(NativeLayout.Record4Slot134* r, int* _Arg)
    {

        *(int*)r = *IdentityIntPointer2(_Arg);

        return r;
    }

    internal static unsafe NativeLayout.NurbsHolder* PassThroughRecordA2(NativeLayout.NurbsHolder* _Arg)
    {
        NativeLayout.NurbsHolder* r;


        r = _Arg;

        return r;
    }

    /// <summary>
    /// Builds a copy of record r inside the 88-byte slot at _Ptr. PlacementNew reserves the slot
    /// without allocating new memory, and sct fills it from the source record. _Ptr must already
    /// point to at least 88 bytes of writable storage.
    /// </summary>
    internal static unsafe void ConstructCopyRecordA88(NativeLayout.CopyTargetA* __unnamed000, NativeLayout.NurbsHolder* _Ptr, NativeLayout.NurbsHolder* r)
    {

        sct((NativeLayout.NurbsHolder*)PlacementNew(88UL, (void*)_Ptr), PassThroughRecordA2(r));
    }

    internal static unsafe Quadri.Math.Matrix3D* PassThroughMatrix3D(Quadri.Math.Matrix3D* _Arg)
    {
        Quadri.Math.Matrix3D* r;


        r = _Arg;

        return r;
    }

    internal static unsafe NativeLayout.PointList* PassThroughRecordC2(NativeLayout.PointList* _Arg)
    {
        NativeLayout.PointList* r;


        r = _Arg;

        return r;
    }

    /// <summary>
    /// Builds a copy of a 16-byte PointList in the slot at _Ptr, using PlacementNew and then rxh.
    /// The first argument is not used by this method.
    /// </summary>
    internal static unsafe void ConstructCopyRecordC16(NativeLayout.CopyTargetB* __unnamed000, NativeLayout.PointList* _Ptr, NativeLayout.PointList* r)
    {

        rxh((NativeLayout.PointList*)PlacementNew(16UL, (void*)_Ptr), PassThroughRecordC2(r));
    }

    internal static unsafe NativeLayout.ValueBlock* PassThroughValueBlock2(NativeLayout.ValueBlock* _Arg)
    {
        NativeLayout.ValueBlock* r;


        r = _Arg;

        return r;
    }

    /// <summary>
    /// Copies a 4-byte value from r into the slot at _Ptr. PlacementNew only reserves the slot, and
    /// no memory is allocated.
    /// </summary>
    internal static unsafe void ConstructIntCopy(NativeLayout.AllocatorBase2* __unnamed000, uint* _Ptr, uint* r)
    {

        *(int*)PlacementNew(4UL, (void*)_Ptr) = *(int*)IdentityUintPointer(r);
    }

    internal static unsafe Quadri.Math.LineString2D* PassThroughLineString2(Quadri.Math.LineString2D* _Arg)
    {
        Quadri.Math.LineString2D* r;


        r = _Arg;

        return r;
    }

    internal static unsafe NativeLayout.LineStringElement* PassThroughRecordB2(NativeLayout.LineStringElement* _Arg)
    {
        NativeLayout.LineStringElement* r;


        r = _Arg;

        return r;
    }

    /// <summary>
    /// Builds a copy of a 136-byte LineStringElement in the slot at _Ptr, using PlacementNew and
    /// then rwu. The slot size must match the 136 bytes freed by ReleaseRecordB136.
    /// </summary>
    internal static unsafe void ConstructCopyRecordB136(NativeLayout.CopyTargetC* __unnamed000, NativeLayout.LineStringElement* _Ptr, NativeLayout.LineStringElement* r)
    {

        rwu((NativeLayout.LineStringElement*)PlacementNew(136UL, (void*)_Ptr), PassThroughRecordB2(r));
    }

    /// <summary>
    /// Same exchange as ExchangeNodePointer, but the new value is read from an untyped pointer
    /// slot. The old address is returned, and both slots hold the new address afterwards.
    /// </summary>
    internal static unsafe NativeLayout.NodePointer2* ExchangeNodePointerFromVoid(NativeLayout.NodePointer2** _Val, void** _New_val)
    {
        NativeLayout.NodePointer2* r;
        NativeLayout.NodePointer2* s;


        s = (NativeLayout.NodePointer2*)*(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        r = s;

        return r;
    }

    /// <summary>
    /// Copy-assigns a ContainerCopy in two steps on the same pair of objects. AssignDq first
    /// handles the ContainerCopyBase view, then CopyAssignLineString handles the Record128Slot131
    /// view. Both views start at the same address as the object. The destination r is returned so
    /// assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe NativeLayout.ContainerCopy* CopyAssignPairBase(NativeLayout.ContainerCopy* r, NativeLayout.ContainerCopy* A_0)
    {

        AssignDq((NativeLayout.ContainerCopyBase*)r, (NativeLayout.ContainerCopyBase*)A_0);
        CopyAssignLineString((NativeLayout.Record128Slot131*)r, (NativeLayout.Record128Slot131*)A_0);

        return r;
    }

    /// <summary>
    /// Treats both records as LineString2D values and hands them to ConcatLineString2D with r as
    /// the target. It then returns r for chaining.
    /// </summary>
    [SpecialName]
    internal static unsafe NativeLayout.Record128Slot131* CopyAssignLineString(NativeLayout.Record128Slot131* r, NativeLayout.Record128Slot131* A_0)
    {

        ConcatLineString2D((Quadri.Math.LineString2D*)r, (Quadri.Math.LineString2D*)A_0);

        return r;
    }

    /// <summary>
    /// Returns r unchanged. The _Exact_args_t tag is only used to pick this overload and does no
    /// work.
    /// </summary>
    internal static unsafe NativeLayout.ContainerCopyBase* ConstructExactArgs(NativeLayout.ContainerCopyBase* r, NativeLayout._Exact_args_t A_0)
    {
        return r;
    }

    /// <summary>
    /// Treats r as a LineString2D and passes it, together with _Arg, to ConcatLineString2D. r is
    /// the target and is returned for chaining.
    /// </summary>
    internal static unsafe NativeLayout.Record128Slot131* AssignLineStringFromPointer(NativeLayout.Record128Slot131* r, Quadri.Math.LineString2D* _Arg)
    {

        ConcatLineString2D((Quadri.Math.LineString2D*)r, PassThroughLineString2DArg(_Arg));

        return r;
    }

    /// <summary>
    /// Copies _N wide characters, which is _N × 2 bytes, using memcpy. For example, _N = 5 copies
    /// 10 bytes. It returns _S1, which is memcpy's return value. The source and destination ranges
    /// must not overlap, because memcpy does not handle overlapping ranges.
    /// </summary>
    internal static unsafe char* CopyWideChars(char* _S1, char* _S2, ulong _N)
    {
        char* r;


        r = (char*)memcpy((void*)_S1, (void*)_S2, _N * 2UL);
        return r;
    }

    /// <summary>
    /// Stores √2 (about 1.41421) in eja. InitInverseSqrtTwo3 reads this value, so this method has
    /// to run first.
    /// </summary>
    internal static void InitSqrtTwo2()
    {
        eja = Math.Sqrt(2.0d);
    }

    /// <summary>
    /// Stores 1/eja in eiy, which is about 0.70711 once eja holds √2. If it ran before
    /// InitSqrtTwo2, eja would still be 0.0 and eiy would become positive infinity.
    /// </summary>
    internal static void InitInverseSqrtTwo3()
    {
        eiy = 1.0d / eja;
    }

    internal static unsafe NativeLayout.ContainerCopyBase* PassThroughExactArgs(NativeLayout.ContainerCopyBase* r)
    {
        return r;
    }

    /// <summary>
    /// Finds the y value at offsetX on the straight line through (x1, y1) and (x2, y2). For
    /// example, x1 = 0, x2 = 10, y1 = 2, y2 = 4 and offsetX = 5 give 5/10 × 2 + 2 = 3. The result
    /// is not clamped, so an offsetX outside [x1, x2] gives a value beyond the end points. The
    /// boundary argument r is not read.
    /// </summary>
    internal static unsafe double InterpolateStationOffset(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.ModelBoundary* r, double x1, double x2, double y1, double y2, double offsetX)
    {
        double s;
        double t;

        t = x2 - x1;
        // When the two x values are exactly equal the span is zero and the slope cannot be
        // computed, so y1 is returned instead of dividing by zero. Spans that are only close to
        // zero are not caught and still divide.
        if (t == 0.0d) {
            s = y1;
        }
        else {
            s = (offsetX - x1) / t * (y2 - y1) + y1;
        }

        return s;
    }

    /// <summary>
    /// Returns the smaller of the two values when isMinCompared is true, and the larger when it is
    /// false. On a tie, both branches return *value2. If either value is NaN, every comparison is
    /// false, so *value2 is returned in both modes. For example, 3 and 7 give 3 in min mode and 7
    /// in max mode.
    /// </summary>
    internal static unsafe double PickMinOrMax(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.ModelBoundary* r, double* value1, double* value2, [MarshalAs(UnmanagedType.U1)] bool isMinCompared)
    {
        double s;
        double t;

        if (!isMinCompared) {
            if (*value1 > *value2) {
                s = *value1;
            }
            else {
                s = *value2;
            }
            t = s;
        }
        else {
            s = *value1 < *value2 ? *value1 : *value2;
            t = s;
        }

        return t;
    }

    /// <summary>
    /// Returns true when station lies in the closed range [from, to], with a tolerance of 0.0001
    /// passed to CompareNumbers for each end. For example, station 10.00005 with to = 10 can still
    /// count as inside. The lower end is checked first and the upper end is only checked if it
    /// passes. For a true result, from should not be greater than to.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStationInRange(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.ModelBoundary* r, double station, double from, double to)
    {
        bool s;
        int t;

        if (CompareNumbers(station, Quadri.Math.Numbers.CompareOperator.GreaterOrEqual, from, 0.0001d) && CompareNumbers(station, Quadri.Math.Numbers.CompareOperator.LessOrEqual, to, 0.0001d)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns true only when both the section's min and max compare equal to 0.0 within a
    /// tolerance of 0.005. A section with min 0.003 and max -0.004 passes. A section with min 0 and
    /// max 0.01 does not. The max check is skipped when the min check fails.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSectionZeroOffset(Cyvovo.Beldalio.Core.Modeler.Quantity.Engine.ModelBoundary* r, NpDesignModel.CRResultSection* section)
    {
        bool s;
        int t;

        if (CompareNumbers(GetResultSectionMin(section), Quadri.Math.Numbers.CompareOperator.Equal, 0.0d, 0.005d) && CompareNumbers(GetResultSectionMax(section), Quadri.Math.Numbers.CompareOperator.Equal, 0.0d, 0.005d)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns the element address held by the range's iterator word, which is the start of the
    /// trench-layer pointer array. The value is read through the 8-byte iterator view.
    /// </summary>
    internal static unsafe NpDesignModel.CRTrenchLayer** GetTrenchLayerStart(NativeLayout.NativeBlock8Bytes65* r)
    {
        NpDesignModel.CRTrenchLayer** s;


        s = GetTrenchLayerPointer((NativeLayout.NativeBlock8Bytes33*)r);
        return s;
    }

    /// <summary>
    /// Returns the negation of CompareTrenchIterators. Any check done by ValidateIteratorPair still
    /// runs before the addresses are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualTrenchIterator(NativeLayout.NativeBlock8Bytes33* r, NativeLayout.NativeBlock8Bytes33* _Right)
    {
        bool s;
        int t;


        if (!CompareTrenchIterators(r, _Right)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Builds a begin iterator in s for the trench-layer container r. The container's first 8 bytes
    /// hold the address of its first element. That address becomes the iterator's position, and the
    /// container itself is linked as its owner. s is returned.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes65* CopyTrenchLayers(NativeLayout.TrenchLayerContainer* r, NativeLayout.NativeBlock8Bytes65* s)
    {
        NativeLayout.NativeBlock24Bytes96* t;
        NativeLayout.NativeBlock8Bytes65* @as;


        t = (NativeLayout.NativeBlock24Bytes96*)r;
        InitTrenchLayerRange(s, (NpDesignModel.CRTrenchLayer**)*(long*)t, (NativeLayout._Container_base0*)PassThroughMapIteratorA(t));

        @as = s;
        return @as;
    }

    /// <summary>
    /// Hands the trench-layer container to sfs. The container's state afterwards depends on sfs.
    /// </summary>
    internal static unsafe void ClearTrenchLayers(NativeLayout.TrenchLayerContainer* r)
    {

        sfs(r);
    }

    internal static unsafe NpDesignModel.CRPoint** GetPointStart(NativeLayout.NativeBlock8Bytes63* r)
    {
        NpDesignModel.CRPoint** s;


        s = GetPointPointer((NativeLayout.NativeBlock8Bytes31*)r);
        return s;
    }

    internal static unsafe NpDesignModel.CRSurfacePoint** GetSurfacePointStart(NativeLayout.NativeBlock8Bytes64* r)
    {
        NpDesignModel.CRSurfacePoint** s;


        s = GetSurfacePointPointer((NativeLayout.NativeBlock8Bytes32*)r);
        return s;
    }

    /// <summary>
    /// Builds a begin iterator in s for the point container r. It takes the first element address
    /// from the container's first 8 bytes and links r as the owner.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes63* CopyPoints(NativeLayout.PointContainer2* r, NativeLayout.NativeBlock8Bytes63* s)
    {
        NativeLayout.NativeBlock24Bytes93* t;
        NativeLayout.NativeBlock8Bytes63* @as;


        t = (NativeLayout.NativeBlock24Bytes93*)r;
        InitPointRange(s, (NpDesignModel.CRPoint**)*(long*)t, (NativeLayout._Container_base0*)PassThroughMapIteratorB(t));

        @as = s;
        return @as;
    }

    internal static unsafe void ClearPoints(NativeLayout.PointContainer2* r)
    {

        sgb(r);
    }

    /// <summary>
    /// Builds a begin iterator in s for the surface-point container. It follows the same steps as
    /// CopyPoints: read the element address at offset 0, then link the container as the owner.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes64* CopySurfacePoints(NativeLayout.SurfacePointContainer* r, NativeLayout.NativeBlock8Bytes64* s)
    {
        NativeLayout.NativeBlock24Bytes95* t;
        NativeLayout.NativeBlock8Bytes64* @as;


        t = (NativeLayout.NativeBlock24Bytes95*)r;
        InitSurfacePointRange(s, (NpDesignModel.CRSurfacePoint**)*(long*)t, (NativeLayout._Container_base0*)PassThroughMapIteratorC(t));

        @as = s;
        return @as;
    }

    internal static unsafe void ClearSurfacePoints(NativeLayout.SurfacePointContainer* r)
    {

        sgd(r);
    }

    /// <summary>
    /// Returns true when the two section iterators hold different node addresses. This is the
    /// negation of IsEqualSectionIterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualSectionIterator(NativeLayout.SectionIterator* r, NativeLayout.SectionIterator* _Right)
    {
        bool s;
        int t;


        if (!IsEqualSectionIterator(r, _Right)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns the address 32 bytes past the start of the current section node, where the node's
    /// KeyedNodeHead part begins. For example, a node at 0x2000 gives 0x2020. The iterator must
    /// point to a real node.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHead* GetSectionEnd(NativeLayout.SectionIterator* r)
    {
        NativeLayout.KeyedNodeHead* s;


        s = (NativeLayout.KeyedNodeHead*)(*(long*)r + 32L);
        return s;
    }

    /// <summary>
    /// Returns the address of slot _Pos in the section pointer array whose base address is stored
    /// in the container's first 8 bytes. For example, _Pos = 3 gives base + 24. The index is not
    /// checked, so the caller must keep _Pos below the element count.
    /// </summary>
    internal static unsafe NpDesignModel.CRResultSection** GetSectionAt(NativeLayout.SectionContainer* r, ulong _Pos)
    {
        NpDesignModel.CRResultSection** s;
        NativeLayout.NativeBlock24Bytes94* t;


        t = (NativeLayout.NativeBlock24Bytes94*)r;
        s = (NpDesignModel.CRResultSection**)(*(long*)t + (long)(_Pos * 8UL));

        return s;
    }

    internal static unsafe void ClearSections(NativeLayout.SectionContainer* r)
    {

        sgh(r);
    }

    /// <summary>
    /// Reads the first 8 bytes of the range as a ValueBlock address and returns it. No data is
    /// copied.
    /// </summary>
    internal static unsafe NativeLayout.ValueBlock* GetSdFirst(NativeLayout.SdRange* r)
    {
        NativeLayout.ValueBlock* s;


        s = (NativeLayout.ValueBlock*)*(long*)r;

        return s;
    }

    /// <summary>
    /// Hands the range and the new value to sfc. How the value is stored is decided by sfc.
    /// </summary>
    internal static unsafe void SetSdValue(NativeLayout.SdRange* r, NativeLayout.ValueBlock* _Val)
    {

        sfc(r, _Val);
    }

    /// <summary>
    /// Builds an iterator in s from the section container's node list. The first 8 bytes of the
    /// list give the node the iterator starts on, and the list itself is linked as the owner.
    /// </summary>
    internal static unsafe NativeLayout.SectionIterator* CopySectionIterator(NativeLayout.SectionMapContainer* r, NativeLayout.SectionIterator* s)
    {
        NativeLayout.Record16Slot101* t;
        NativeLayout.SectionIterator* @as;


        t = GetSectionListNode(r);
        InitSectionRange(s, (NativeLayout.NativeRecord64Id92*)*(long*)t, t);

        @as = s;
        return @as;
    }

    /// <summary>
    /// Sets the trench iterator's position to A_0 and links it to container A_1, then returns r. It
    /// works through the 8-byte iterator view.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes65* InitTrenchLayerRange(NativeLayout.NativeBlock8Bytes65* r, NpDesignModel.CRTrenchLayer** A_0, NativeLayout._Container_base0* A_1)
    {

        SetTrenchRangeStart((NativeLayout.NativeBlock8Bytes33*)r, A_0, A_1);
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes63* InitPointRange(NativeLayout.NativeBlock8Bytes63* r, NpDesignModel.CRPoint** A_0, NativeLayout._Container_base0* A_1)
    {

        SetPointRangeStart((NativeLayout.NativeBlock8Bytes31*)r, A_0, A_1);
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes64* InitSurfacePointRange(NativeLayout.NativeBlock8Bytes64* r, NpDesignModel.CRSurfacePoint** A_0, NativeLayout._Container_base0* A_1)
    {

        SetSurfaceRangeStart((NativeLayout.NativeBlock8Bytes32*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// Sets the section iterator's node to A_0 and links it to the node list A_1 through
    /// SetSectionNodeRange.
    /// </summary>
    internal static unsafe NativeLayout.SectionIterator* InitSectionRange(NativeLayout.SectionIterator* r, NativeLayout.NativeRecord64Id92* A_0, NativeLayout.Record16Slot101* A_1)
    {

        SetSectionNodeRange((NativeLayout.Record8Slot60*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// Destroys the string by destroying its header view. That step ends in NoOpBxtyHeader, which
    /// does nothing, so no character buffer is freed by this path.
    /// </summary>
    internal static unsafe void DestroyStringBaseA(NativeLayout.StringBaseA* r)
    {

        DestroyStringHeader((NativeLayout.StringHeader*)r);
    }

    internal static unsafe void DestroyStringHeader(NativeLayout.StringHeader* r)
    {

        NoOpBxtyHeader((NativeLayout.StringHeader.StringHeaderBase*)r);
    }

    /// <summary>
    /// Runs ValidateIteratorPair first (its body is empty), then compares the two element addresses
    /// stored in the iterators' first 8 bytes. Equal addresses give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareTrenchIterators(NativeLayout.NativeBlock8Bytes33* r, NativeLayout.NativeBlock8Bytes33* _Right)
    {
        bool s;
        int t;


        ValidateIteratorPair(r, _Right);
        if (*(long*)r == *(long*)_Right) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Moves the iterator forward by one element by adding 8 bytes, the size of one pointer, to its
    /// stored address. It returns the same iterator for chaining. No check against the container's
    /// end is made.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes33* AdvanceTrenchIterator(NativeLayout.NativeBlock8Bytes33* r)
    {

        *(long*)r = *(long*)r + 8L;
        NativeLayout.NativeBlock8Bytes33* s = r;
        return s;
    }

    internal static unsafe NpDesignModel.CRTrenchLayer** GetTrenchLayerPointer(NativeLayout.NativeBlock8Bytes33* r)
    {
        NpDesignModel.CRTrenchLayer** s;


        s = (NpDesignModel.CRTrenchLayer**)*(long*)r;
        return s;
    }

    /// <summary>
    /// Writes _Parg as the iterator's current element address, then records _Pvector as its owning
    /// container. The position is written first, and the owner link is added afterwards.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes33* SetTrenchRangeStart(NativeLayout.NativeBlock8Bytes33* r, NpDesignModel.CRTrenchLayer** _Parg, NativeLayout._Container_base0* _Pvector)
    {

        *(long*)r = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);

        return r;
    }

    /// <summary>
    /// Moves the point iterator back by one element through StepBackPoint. There is no check
    /// against the start of the array, so the caller must not step back past the first element.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes63* RetreatPointIterator(NativeLayout.NativeBlock8Bytes63* r)
    {

        StepBackPoint((NativeLayout.NativeBlock8Bytes31*)r);
        NativeLayout.NativeBlock8Bytes63* s = r;
        return s;
    }

    internal static unsafe NpDesignModel.CRPoint** GetPointPointer(NativeLayout.NativeBlock8Bytes31* r)
    {
        NpDesignModel.CRPoint** s;


        s = (NpDesignModel.CRPoint**)*(long*)r;
        return s;
    }

    /// <summary>
    /// Sets the point iterator's position to _Parg and links it to _Pvector, in the same way as
    /// SetTrenchRangeStart.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes31* SetPointRangeStart(NativeLayout.NativeBlock8Bytes31* r, NpDesignModel.CRPoint** _Parg, NativeLayout._Container_base0* _Pvector)
    {

        *(long*)r = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);

        return r;
    }

    /// <summary>
    /// Moves the surface-point iterator back by one 8-byte slot through StepBackSurfacePoint. The
    /// start of the array is not checked.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes64* RetreatSurfaceIterator(NativeLayout.NativeBlock8Bytes64* r)
    {

        StepBackSurfacePoint((NativeLayout.NativeBlock8Bytes32*)r);
        NativeLayout.NativeBlock8Bytes64* s = r;
        return s;
    }

    internal static unsafe NpDesignModel.CRSurfacePoint** GetSurfacePointPointer(NativeLayout.NativeBlock8Bytes32* r)
    {
        NpDesignModel.CRSurfacePoint** s;


        s = (NpDesignModel.CRSurfacePoint**)*(long*)r;
        return s;
    }

    /// <summary>
    /// Sets the surface-point iterator's position to _Parg and links it to _Pvector.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes32* SetSurfaceRangeStart(NativeLayout.NativeBlock8Bytes32* r, NpDesignModel.CRSurfacePoint** _Parg, NativeLayout._Container_base0* _Pvector)
    {

        *(long*)r = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);

        return r;
    }

    /// <summary>
    /// Two section iterators are equal when their stored node addresses match. Only the first 8
    /// bytes are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualSectionIterator(NativeLayout.SectionIterator* r, NativeLayout.SectionIterator* _Right)
    {
        bool s;
        int t;


        if (*(long*)r == *(long*)_Right) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Hands the iterator to shd through its 8-byte record view and returns the same iterator. How
    /// the position changes depends on shd.
    /// </summary>
    internal static unsafe NativeLayout.SectionIterator* ResetSectionIterator(NativeLayout.SectionIterator* r)
    {

        shd((NativeLayout.Record8Slot60*)r);
        NativeLayout.SectionIterator* s = r;
        return s;
    }

    /// <summary>
    /// Writes the node address into the iterator's first 8 bytes, then links the iterator to the
    /// list _Plist.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot60* SetSectionNodeRange(NativeLayout.Record8Slot60* r, NativeLayout.NativeRecord64Id92* _Pnode, NativeLayout.Record16Slot101* _Plist)
    {

        *(long*)r = (long)_Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Plist);

        return r;
    }

    /// <summary>
    /// Passes both ranges to shh through the ContainerHelperUk view. The allocator tag is only used
    /// to pick this overload.
    /// </summary>
    internal static unsafe void CopySdRange(NativeLayout.SdRange* r, NativeLayout.SdRange* _Right, NativeLayout.AllocatorTag __unnamed001)
    {

        shh((NativeLayout.ContainerHelperUk*)r, (NativeLayout.ContainerHelperUk*)_Right);
    }

    internal static unsafe NativeLayout.Record16Slot101* GetSectionListNode(NativeLayout.SectionMapContainer* r)
    {
        NativeLayout.Record16Slot101* s;


        s = PassThroughSectionNodeList((NativeLayout.Record16Slot101*)r);
        return s;
    }

    internal static unsafe NativeLayout.StringAllocator* GetStringBaseB(NativeLayout.StringBaseB* r)
    {
        NativeLayout.StringAllocator* s;


        s = CastToStringAllocator((NativeLayout.StringBaseA*)r);
        return s;
    }

    internal static unsafe NativeLayout.StringAllocator* GetStringBaseAlt(NativeLayout.StringBaseB* r)
    {
        NativeLayout.StringAllocator* s;


        s = CastToStringAllocatorAlt((NativeLayout.StringBaseA*)r);
        return s;
    }

    internal static unsafe void NoOpBxtyHeader(NativeLayout.StringHeader.StringHeaderBase* r)
    {


    }

    /// <summary>
    /// Finds where the string's characters are stored. When shk reports true, the first 8 bytes of
    /// the header hold a pointer to a separate buffer, and that pointer is returned. Otherwise the
    /// characters are stored inside the header itself, so the header's own address is returned.
    /// </summary>
    internal static unsafe char* GetStringData(NativeLayout.StringHeader* r)
    {
        char* s;


        s = (char*)r;
        if (shk(r)) {
            s = PassThroughChar((char*)*(long*)r);
        }

        return s;
    }

    internal static unsafe NativeLayout.StringAllocator* PassThroughStringAllocator(NativeLayout.StringAllocator* r, NativeLayout.StringAllocator* _Al)
    {
        return r;
    }

    /// <summary>
    /// Copies _Count characters through CopyWideChars, so _Count × 2 bytes are moved. The ranges
    /// must not overlap.
    /// </summary>
    internal static unsafe char* CopyCharRange(char* _First1, char* _First2, ulong _Count)
    {
        char* r;


        r = CopyWideChars(_First1, _First2, _Count);
        return r;
    }

    internal static unsafe void ValidateIteratorPair(NativeLayout.NativeBlock8Bytes33* r, NativeLayout.NativeBlock8Bytes33* _Right)
    {


    }

    /// <summary>
    /// Returns the allocator view of the trench-layer container. It is the same address as the
    /// container, reinterpreted as a different type.
    /// </summary>
    internal static unsafe NativeLayout.TrenchLayerAllocator* GetTrenchAllocator(NativeLayout.TrenchLayerContainer* r)
    {
        NativeLayout.TrenchLayerAllocator* s;


        s = CastToTrenchAllocator((NativeLayout.TrenchLayerAllocatorCast*)r);
        return s;
    }

    /// <summary>
    /// Gets the container's allocator and hands [_First, _Last) to DestroyTrenchRange. That method
    /// has an empty body, so the pointer elements are left as they are and the objects they point
    /// to are not freed by this call.
    /// </summary>
    internal static unsafe void ClearTrenchRange(NativeLayout.TrenchLayerContainer* r, NpDesignModel.CRTrenchLayer** _First, NpDesignModel.CRTrenchLayer** _Last)
    {
        NativeLayout.TrenchLayerAllocator* s;


        s = GetTrenchAllocator(r);
        DestroyTrenchRange(_First, _Last, s);
    }

    /// <summary>
    /// Frees a trench-layer pointer array of _Count × 8 bytes through rgn. For example, 10 entries
    /// free 80 bytes.
    /// </summary>
    internal static unsafe void FreeTrenchLayerArray(NativeLayout.TrenchLayerAllocator* r, NpDesignModel.CRTrenchLayer** _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 0x08UL);
    }

    /// <summary>
    /// Subtracts 8 bytes from the stored address, stepping back one pointer-sized element. It
    /// returns the same iterator.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes31* StepBackPoint(NativeLayout.NativeBlock8Bytes31* r)
    {

        *(long*)r = *(long*)r - 8L;
        NativeLayout.NativeBlock8Bytes31* s = r;
        return s;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes32* StepBackSurfacePoint(NativeLayout.NativeBlock8Bytes32* r)
    {

        *(long*)r = *(long*)r - 8L;
        NativeLayout.NativeBlock8Bytes32* s = r;
        return s;
    }

    internal static unsafe NativeLayout.PointAllocator* GetPointAllocator(NativeLayout.PointContainer2* r)
    {
        NativeLayout.PointAllocator* s;


        s = CastToPointAllocator((NativeLayout.PointAllocatorCast*)r);
        return s;
    }

    /// <summary>
    /// Destroys the pointer range [_First, _Last) through the point allocator. DestroyPointRange
    /// does nothing, so the pointed-to points are not freed here.
    /// </summary>
    internal static unsafe void ClearPointRange(NativeLayout.PointContainer2* r, NpDesignModel.CRPoint** _First, NpDesignModel.CRPoint** _Last)
    {
        NativeLayout.PointAllocator* s;


        s = GetPointAllocator(r);
        DestroyPointRange(_First, _Last, s);
    }

    /// <summary>
    /// Frees _Count × 8 bytes of point pointers through rgn. The count must match the one used when
    /// the array was allocated.
    /// </summary>
    internal static unsafe void FreePointArray(NativeLayout.PointAllocator* r, NpDesignModel.CRPoint** _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 0x08UL);
    }

    internal static unsafe NativeLayout.SurfacePointAllocator* GetSurfacePointAllocator(NativeLayout.SurfacePointContainer* r)
    {
        NativeLayout.SurfacePointAllocator* s;


        s = CastToSurfaceAllocator((NativeLayout.SurfaceAllocatorCast*)r);
        return s;
    }

    /// <summary>
    /// Destroys the range [_First, _Last) through the surface-point allocator. Like the other
    /// pointer ranges, no element work is done.
    /// </summary>
    internal static unsafe void ClearSurfacePointRange(NativeLayout.SurfacePointContainer* r, NpDesignModel.CRSurfacePoint** _First, NpDesignModel.CRSurfacePoint** _Last)
    {
        NativeLayout.SurfacePointAllocator* s;


        s = GetSurfacePointAllocator(r);
        DestroySurfacePointRange(_First, _Last, s);
    }

    internal static unsafe void FreeSurfacePointArray(NativeLayout.SurfacePointAllocator* r, NpDesignModel.CRSurfacePoint** _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 0x08UL);
    }

    internal static unsafe NativeLayout.SectionAllocator* GetSectionAllocator(NativeLayout.SectionContainer* r)
    {
        NativeLayout.SectionAllocator* s;


        s = CastToSectionAllocator((NativeLayout.SectionAllocatorCast*)r);
        return s;
    }

    /// <summary>
    /// Destroys the range [_First, _Last) through the section allocator. DestroySectionRange has an
    /// empty body, so the section objects remain untouched.
    /// </summary>
    internal static unsafe void ClearSectionRange(NativeLayout.SectionContainer* r, NpDesignModel.CRResultSection** _First, NpDesignModel.CRResultSection** _Last)
    {
        NativeLayout.SectionAllocator* s;


        s = GetSectionAllocator(r);
        DestroySectionRange(_First, _Last, s);
    }

    /// <summary>
    /// Frees a section pointer array of _Count × 8 bytes through rgn.
    /// </summary>
    internal static unsafe void FreeSectionArray(NativeLayout.SectionAllocator* r, NpDesignModel.CRResultSection** _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 0x08UL);
    }

    internal static unsafe NativeLayout.StringAllocator* CastToStringAllocator(NativeLayout.StringBaseA* r)
    {
        NativeLayout.StringAllocator* s;


        s = (NativeLayout.StringAllocator*)r;
        return s;
    }

    internal static unsafe NativeLayout.StringAllocator* CastToStringAllocatorAlt(NativeLayout.StringBaseA* r)
    {
        NativeLayout.StringAllocator* s;


        s = (NativeLayout.StringAllocator*)r;
        return s;
    }

    /// <summary>
    /// Allocates space for _Count wide characters. ComputeCharBytes turns the count into bytes
    /// (_Count × 2), and AllocateBytes2 does the allocation. For example, 6 characters request 12
    /// bytes.
    /// </summary>
    internal static unsafe char* AllocateChars(NativeLayout.StringAllocator* r, ulong _Count)
    {
        char* s;


        s = (char*)AllocateBytes2(ComputeCharBytes(_Count));
        return s;
    }

    /// <summary>
    /// Frees a character buffer of _Count × 2 bytes. The count should match the one given to
    /// AllocateChars so that rgn receives the same size.
    /// </summary>
    internal static unsafe void FreeChars(NativeLayout.StringAllocator* r, char* _Ptr, ulong _Count)
    {

        rgn((void*)_Ptr, _Count * 2UL);
    }

    /// <summary>
    /// Copies one wide character from _Right to _Left as a raw 16-bit value.
    /// </summary>
    internal static unsafe void CopyChar(char* _Left, char* _Right)
    {

        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal static unsafe NativeLayout.TrenchLayerAllocator* CastToTrenchAllocator(NativeLayout.TrenchLayerAllocatorCast* r)
    {
        NativeLayout.TrenchLayerAllocator* s;


        s = (NativeLayout.TrenchLayerAllocator*)r;
        return s;
    }

    internal static unsafe NativeLayout.PointAllocator* CastToPointAllocator(NativeLayout.PointAllocatorCast* r)
    {
        NativeLayout.PointAllocator* s;


        s = (NativeLayout.PointAllocator*)r;
        return s;
    }

    internal static unsafe NativeLayout.SurfacePointAllocator* CastToSurfaceAllocator(NativeLayout.SurfaceAllocatorCast* r)
    {
        NativeLayout.SurfacePointAllocator* s;


        s = (NativeLayout.SurfacePointAllocator*)r;
        return s;
    }

    internal static unsafe NativeLayout.SectionAllocator* CastToSectionAllocator(NativeLayout.SectionAllocatorCast* r)
    {
        NativeLayout.SectionAllocator* s;


        s = (NativeLayout.SectionAllocator*)r;
        return s;
    }

    /// <summary>
    /// Always returns 0x7FFFFFFFFFFFFFFF as the largest allowed string size, whatever allocator is
    /// passed.
    /// </summary>
    internal static unsafe ulong GetMaxStringSize(NativeLayout.StringAllocator* A_0)
    {
        ulong r;


        r = 0x7FFFFFFFFFFFFFFFUL;
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes96* PassThroughMapIteratorA(NativeLayout.NativeBlock24Bytes96* _Val)
    {
        NativeLayout.NativeBlock24Bytes96* r;


        r = _Val;
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes93* PassThroughMapIteratorB(NativeLayout.NativeBlock24Bytes93* _Val)
    {
        NativeLayout.NativeBlock24Bytes93* r;


        r = _Val;
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes95* PassThroughMapIteratorC(NativeLayout.NativeBlock24Bytes95* _Val)
    {
        NativeLayout.NativeBlock24Bytes95* r;


        r = _Val;
        return r;
    }

    internal static unsafe NativeLayout.ValueBlock* PassThroughValueBlock3(NativeLayout.ValueBlock* _Arg)
    {
        NativeLayout.ValueBlock* r;


        r = _Arg;
        return r;
    }

    internal static unsafe NativeLayout.ArgPassThrough* PassThroughArgTag(NativeLayout.ArgPassThrough* _Arg)
    {
        NativeLayout.ArgPassThrough* r;


        r = _Arg;
        return r;
    }

    /// <summary>
    /// Passes the allocator argument through without using its result, then has ska initialise the
    /// header view of r. It returns r.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseA* ConstructStringFromValue(NativeLayout.StringBaseA* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.StringAllocator* _Val1)
    {

        PassThroughStringAllocator2(_Val1);
        ska((NativeLayout.StringHeader*)r);

        return r;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes63* PassThroughPointRange(NativeLayout.NativeBlock8Bytes63* _Arg)
    {
        NativeLayout.NativeBlock8Bytes63* r;


        r = _Arg;
        return r;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes64* PassThroughSurfacePointRange(NativeLayout.NativeBlock8Bytes64* _Arg)
    {
        NativeLayout.NativeBlock8Bytes64* r;


        r = _Arg;
        return r;
    }

    internal static unsafe NativeLayout.Record16Slot101* PassThroughSectionNodeList(NativeLayout.Record16Slot101* _Val)
    {
        NativeLayout.Record16Slot101* r;


        r = _Val;
        return r;
    }

    internal static unsafe void NoOpCharPointer(char** _Obj)
    {


    }

    /// <summary>
    /// Reserves the 8-byte slot at _Obj and copies into it the character pointer stored at r. Only
    /// the address is copied, so both slots then refer to the same characters.
    /// </summary>
    internal static unsafe void StoreCharPointer(char** _Obj, char** r)
    {

        *(long*)PlacementNew(8UL, (void*)PassThroughCharPointer(_Obj)) = *(long*)PassThroughCharPointerAlt(r);
    }

    internal static unsafe char* PassThroughChar(char* _Ptr)
    {
        char* r;


        r = _Ptr;
        return r;
    }

    /// <summary>
    /// Has an empty body. The elements are raw pointers, so nothing is destroyed or freed for
    /// [_First, _Last).
    /// </summary>
    internal static unsafe void DestroyTrenchRange(NpDesignModel.CRTrenchLayer** _First, NpDesignModel.CRTrenchLayer** _Last, NativeLayout.TrenchLayerAllocator* _Al)
    {
    }

    internal static unsafe void DestroyPointRange(NpDesignModel.CRPoint** _First, NpDesignModel.CRPoint** _Last, NativeLayout.PointAllocator* _Al)
    {
    }

    internal static unsafe void DestroySurfacePointRange(NpDesignModel.CRSurfacePoint** _First, NpDesignModel.CRSurfacePoint** _Last, NativeLayout.SurfacePointAllocator* _Al)
    {
    }

    internal static unsafe void DestroySectionRange(NpDesignModel.CRResultSection** _First, NpDesignModel.CRResultSection** _Last, NativeLayout.SectionAllocator* _Al)
    {
    }

    /// <summary>
    /// Converts a count of wide characters to bytes by multiplying by 2. For example, 7 gives 14.
    /// Counts above 0x7FFFFFFFFFFFFFFF go to qsz first, because doubling them would go past the
    /// ulong range.
    /// </summary>
    internal static ulong ComputeCharBytes(ulong _Count)
    {
        ulong r;
        ulong s;

        s = 0x7FFFFFFFFFFFFFFFUL;
        if (_Count > 0x7FFFFFFFFFFFFFFFUL)
            qsz();

        r = _Count * 0x02UL;

        return r;
    }

    /// <summary>
    /// Returns the payload address of the node held by a keyed-map iterator. That is the node
    /// address plus 28 bytes, found through GetKeyedNodeValueOffset, then passed through unchanged.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeOffset* GetKeyedAllocatorNode(NativeLayout.NativeRecord8Id60* r)
    {
        NativeLayout.KeyedNodeOffset* s;


        s = CreateKeyedNodeOffset(GetKeyedNodeOffset(r));
        return s;
    }

    /// <summary>
    /// Returns true when the two keyed iterators hold different node addresses. It works by
    /// negating IsEqualKeyedIteratorA.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualKeyedIteratorA(NativeLayout.KeyedNodeIteratorA* r, NativeLayout.KeyedNodeIteratorA* _Right)
    {
        bool s;
        int t;


        if (!IsEqualKeyedIteratorA(r, _Right)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns the payload address of the node held by an int-keyed iterator. That is the node
    /// address plus 32 bytes, found through GetIntNodeValueOffset.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHeadB* GetIntMapHead(NativeLayout.NativeRecord8Id61* r)
    {
        NativeLayout.KeyedNodeHeadB* s;


        s = CreateKeyedNodeHeadB(GetIntNodeHead(r));
        return s;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualKeyedIteratorB(NativeLayout.KeyedNodeIteratorB* r, NativeLayout.KeyedNodeIteratorB* _Right)
    {
        bool s;
        int t;


        if (!IsEqualKeyedIteratorB(r, _Right)) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Returns the address 32 bytes into the current section-map node, found through GetSectionEnd.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHead* GetSectionMapHead(NativeLayout.NativeRecord8Id57* r)
    {
        NativeLayout.KeyedNodeHead* s;


        s = CreateKeyedNodeHead(GetSectionNodeHead(r));
        return s;
    }

    /// <summary>
    /// Gives the key to sls together with map r, and uses the returned node to set up iterator s,
    /// linked to the map's node list. s is returned. What sls does with the key is decided by sls.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id60* InsertKeyedEntry(NativeLayout.KeyedMapA* r, NativeLayout.NativeRecord8Id60* s, int* _Keyval)
    {
        NativeLayout.NativeRecord8Id60* t;


        InitKeyedNodeRange(s, sls(r, _Keyval), GetKeyedNodeList(r));

        t = s;

        return t;
    }

    /// <summary>
    /// Returns true exactly when skt reports a count of zero for the map.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyedMapEmpty(NativeLayout.KeyedMapA* r)
    {
        bool s;
        int t;


        if (skt(r) == 0UL) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Builds a begin iterator in s. It reads the first node address from the first 8 bytes of the
    /// map's node list and links the list as the owner.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id60* CopyKeyedMapEntries(NativeLayout.KeyedMapA* r, NativeLayout.NativeRecord8Id60* s)
    {
        NativeLayout.Record16Slot104* t;
        NativeLayout.NativeRecord8Id60* @as;


        t = GetKeyedNodeList(r);
        InitKeyedNodeRange(s, (NativeLayout.NativeRecord40Id95*)*(long*)t, t);

        @as = s;

        return @as;
    }

    /// <summary>
    /// Gives the key to slx and sets up iterator s on the returned node, linked to the int map's
    /// node list.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id61* InsertIntKeyedEntry(NativeLayout.KeyedMapB* r, NativeLayout.NativeRecord8Id61* s, int* _Keyval)
    {
        NativeLayout.NativeRecord8Id61* t;


        InitIntNodeRange(s, slx(r, _Keyval), GetIntMapNodeList(r));

        t = s;

        return t;
    }

    /// <summary>
    /// Builds an iterator in s on the node stored in the first 8 bytes of the int map's node list,
    /// linked to that list.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id61* CopyIntKeyedMap(NativeLayout.KeyedMapB* r, NativeLayout.NativeRecord8Id61* s)
    {
        NativeLayout.Record16Slot105* t;
        NativeLayout.NativeRecord8Id61* @as;


        t = GetIntMapNodeList(r);
        InitIntNodeRange(s, (NativeLayout.NativeRecord48Id96*)*(long*)t, t);

        @as = s;

        return @as;
    }

    /// <summary>
    /// Gives the key to smb and sets up iterator s on the returned section node, linked to the
    /// section node list.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id57* InsertSectionKeyedEntry(NativeLayout.SectionMapContainer* r, NativeLayout.NativeRecord8Id57* s, int* _Keyval)
    {
        NativeLayout.NativeRecord8Id57* t;


        InitSectionMapRange(s, smb(r, _Keyval), GetSectionNodeList(r));

        t = s;

        return t;
    }

    /// <summary>
    /// Builds an iterator in s on the node address read from the first 8 bytes of the section node
    /// list, linked to that list.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id57* CopySectionKeyedMap(NativeLayout.SectionMapContainer* r, NativeLayout.NativeRecord8Id57* s)
    {
        NativeLayout.Record16Slot101* t;
        NativeLayout.NativeRecord8Id57* @as;


        t = GetSectionNodeList(r);
        InitSectionMapRange(s, (NativeLayout.NativeRecord64Id92*)*(long*)t, t);

        @as = s;

        return @as;
    }

    /// <summary>
    /// Wraps InitKeyedIteratorRange so the iterator record r gets node A_0 and owner list A_1. It
    /// returns r.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id60* InitKeyedNodeRange(NativeLayout.NativeRecord8Id60* r, NativeLayout.NativeRecord40Id95* A_0, NativeLayout.Record16Slot104* A_1)
    {


        InitKeyedIteratorRange((NativeLayout.KeyedNodeIteratorA*)r, A_0, A_1);

        return r;
    }

    internal static unsafe NativeLayout.NativeRecord8Id61* InitIntNodeRange(NativeLayout.NativeRecord8Id61* r, NativeLayout.NativeRecord48Id96* A_0, NativeLayout.Record16Slot105* A_1)
    {


        InitIntIteratorRange((NativeLayout.KeyedNodeIteratorB*)r, A_0, A_1);

        return r;
    }

    internal static unsafe NativeLayout.NativeRecord8Id57* InitSectionMapRange(NativeLayout.NativeRecord8Id57* r, NativeLayout.NativeRecord64Id92* A_0, NativeLayout.Record16Slot101* A_1)
    {


        InitSectionRange((NativeLayout.SectionIterator*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// Stores the node address and links the list through SetKeyedNodeRange on the 8-byte iterator
    /// view.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeIteratorA* InitKeyedIteratorRange(NativeLayout.KeyedNodeIteratorA* r, NativeLayout.NativeRecord40Id95* A_0, NativeLayout.Record16Slot104* A_1)
    {


        SetKeyedNodeRange((NativeLayout.Record8Slot63*)r, A_0, A_1);
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeIteratorB* InitIntIteratorRange(NativeLayout.KeyedNodeIteratorB* r, NativeLayout.NativeRecord48Id96* A_0, NativeLayout.Record16Slot105* A_1)
    {


        SetIntNodeRange((NativeLayout.Record8Slot64*)r, A_0, A_1);
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHead* CreateKeyedNodeHead(NativeLayout.KeyedNodeHead* _Val)
    {
        NativeLayout.KeyedNodeHead* r;


        r = PassThroughKeyedNodeHead(_Val);
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHeadB* CreateKeyedNodeHeadB(NativeLayout.KeyedNodeHeadB* _Val)
    {
        NativeLayout.KeyedNodeHeadB* r;


        r = PassThroughKeyedNodeHeadB(_Val);
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeOffset* CreateKeyedNodeOffset(NativeLayout.KeyedNodeOffset* _Val)
    {
        NativeLayout.KeyedNodeOffset* r;


        r = PassThroughXf(_Val);
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeOffset* GetKeyedNodeOffset(NativeLayout.NativeRecord8Id60* r)
    {
        NativeLayout.KeyedNodeOffset* s;


        s = GetKeyedNodeValueOffset((NativeLayout.KeyedNodeIteratorA*)r);
        return s;
    }

    /// <summary>
    /// Two keyed iterators are equal when the first 8 bytes of each, their node addresses, match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualKeyedIteratorA(NativeLayout.KeyedNodeIteratorA* r, NativeLayout.KeyedNodeIteratorA* _Right)
    {
        bool s;
        int t;


        if (*(long*)r == *(long*)_Right) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Writes _Pnode into the iterator's first 8 bytes, then records _Plist as its owner.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot63* SetKeyedNodeRange(NativeLayout.Record8Slot63* r, NativeLayout.NativeRecord40Id95* _Pnode, NativeLayout.Record16Slot104* _Plist)
    {

        *(long*)r = (long)_Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Plist);

        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHeadB* GetIntNodeHead(NativeLayout.NativeRecord8Id61* r)
    {
        NativeLayout.KeyedNodeHeadB* s;


        s = GetIntNodeValueOffset((NativeLayout.KeyedNodeIteratorB*)r);
        return s;
    }

    /// <summary>
    /// Two int-keyed iterators are equal when their stored node addresses match.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualKeyedIteratorB(NativeLayout.KeyedNodeIteratorB* r, NativeLayout.KeyedNodeIteratorB* _Right)
    {
        bool s;
        int t;


        if (*(long*)r == *(long*)_Right) {
            t = 1;
        }
        else {
            t = 0;
        }
        s = t != 0;
        return s;
    }

    /// <summary>
    /// Writes _Pnode into the iterator's first 8 bytes, then records _Plist as its owner.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot64* SetIntNodeRange(NativeLayout.Record8Slot64* r, NativeLayout.NativeRecord48Id96* _Pnode, NativeLayout.Record16Slot105* _Plist)
    {

        *(long*)r = (long)_Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Plist);

        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHead* GetSectionNodeHead(NativeLayout.NativeRecord8Id57* r)
    {
        NativeLayout.KeyedNodeHead* s;


        s = GetSectionEnd((NativeLayout.SectionIterator*)r);
        return s;
    }

    /// <summary>
    /// Has an empty body. The node _Ptr is left untouched and nothing is freed.
    /// </summary>
    internal static unsafe void NoOpKeyedNodeList(NativeLayout.Record16Slot104* r, NativeLayout.NativeRecord40Id95* _Ptr)
    {


    }

    /// <summary>
    /// Returns the node-list view of the keyed map. It is the same address as the map, passed
    /// through PassThroughXo.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot104* GetKeyedNodeList(NativeLayout.KeyedMapA* r)
    {
        NativeLayout.Record16Slot104* s;


        s = PassThroughXo((NativeLayout.Record16Slot104*)r);
        return s;
    }

    internal static unsafe NativeLayout.MapAllocatorA* GetKeyedMapAllocator(NativeLayout.KeyedMapA* r)
    {
        NativeLayout.MapAllocatorA* s;


        s = CastToMapAllocatorA((NativeLayout.MapCastA*)r);
        return s;
    }

    internal static unsafe NativeLayout.Record16Slot105* GetIntMapNodeList(NativeLayout.KeyedMapB* r)
    {
        NativeLayout.Record16Slot105* s;


        s = PassThroughXq((NativeLayout.Record16Slot105*)r);
        return s;
    }

    /// <summary>
    /// Has an empty body, so the section node _Ptr is not touched.
    /// </summary>
    internal static unsafe void NoOpSectionNodeList(NativeLayout.Record16Slot101* r, NativeLayout.NativeRecord64Id92* _Ptr)
    {


    }

    internal static unsafe NativeLayout.Record16Slot101* GetSectionNodeList(NativeLayout.SectionMapContainer* r)
    {
        NativeLayout.Record16Slot101* s;


        s = PassThroughWm((NativeLayout.Record16Slot101*)r);
        return s;
    }

    internal static unsafe NativeLayout.MapAllocatorB* GetSectionMapAllocator(NativeLayout.SectionMapContainer* r)
    {
        NativeLayout.MapAllocatorB* s;


        s = CastToMapAllocatorB((NativeLayout.MapCastB*)r);
        return s;
    }

    internal static unsafe NativeLayout.StringHeader.StringHeaderBase* PassThroughBxtyHeader(NativeLayout.StringHeader.StringHeaderBase* r)
    {
        return r;
    }

    /// <summary>
    /// Returns the node address plus 28 bytes, where this node type's payload starts. For example,
    /// a node at 0x3000 gives 0x301C.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeOffset* GetKeyedNodeValueOffset(NativeLayout.KeyedNodeIteratorA* r)
    {
        NativeLayout.KeyedNodeOffset* s;


        s = (NativeLayout.KeyedNodeOffset*)(*(long*)r + 28L);
        return s;
    }

    /// <summary>
    /// Returns the node address plus 32 bytes. Here the offset is 32 rather than the 28 used for
    /// keyed nodes of type A.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHeadB* GetIntNodeValueOffset(NativeLayout.KeyedNodeIteratorB* r)
    {
        NativeLayout.KeyedNodeHeadB* s;


        s = (NativeLayout.KeyedNodeHeadB*)(*(long*)r + 32L);
        return s;
    }

    internal static unsafe NativeLayout.MapAllocatorA* CastToMapAllocatorA(NativeLayout.MapCastA* r)
    {
        NativeLayout.MapAllocatorA* s;


        s = (NativeLayout.MapAllocatorA*)r;
        return s;
    }

    internal static unsafe NativeLayout.Record16Slot104* GetKeyedNodeListAlt(NativeLayout.KeyedMapA* r)
    {
        NativeLayout.Record16Slot104* s;


        s = PassThroughXoAlt((NativeLayout.Record16Slot104*)r);
        return s;
    }

    internal static unsafe NativeLayout.MapAllocatorB* CastToMapAllocatorB(NativeLayout.MapCastB* r)
    {
        NativeLayout.MapAllocatorB* s;


        s = (NativeLayout.MapAllocatorB*)r;
        return s;
    }

    /// <summary>
    /// Scales a station by 10000 and truncates toward zero to get an int key. For example, 12.34567
    /// gives 123456, and -1.23456 gives -12345. A scaled value outside the int range, meaning a
    /// magnitude above about 214748.3647, gives an unspecified result.
    /// </summary>
    internal static unsafe int StationToKeyA(StationKeyA* r, double* station)
    {
        int s;


        s = (int)(*station * 10000.0);
        return s;
    }

    /// <summary>
    /// Turns a key back into a station by dividing by 10000. For example, 123456 gives 12.3456. A
    /// round trip through StationToKeyA drops any digits beyond the fourth decimal place.
    /// </summary>
    internal static unsafe double KeyToStationA(StationKeyA* r, int* key)
    {
        double s;


        s = *key / 10000.0;
        return s;
    }

    /// <summary>
    /// Same scaling as StationToKeyA: multiply by 10000 and truncate. For example, 0.00009 gives
    /// key 0.
    /// </summary>
    internal static unsafe int StationToKeyB(StationKeyB* r, double* station)
    {
        int s;


        s = (int)(*station * 10000.0);
        return s;
    }

    /// <summary>
    /// Divides the key by 10000. For example, key -12345 gives -1.2345.
    /// </summary>
    internal static unsafe double KeyToStationB(StationKeyB* r, int* key)
    {
        double s;


        s = *key / 10000.0;
        return s;
    }

    /// <summary>
    /// Same ×10000 truncating scale as the other StationToKey methods. Keys from all three
    /// therefore line up for equal stations.
    /// </summary>
    internal static unsafe int StationToKeyC(StationKeyC* r, double* station)
    {
        int s;


        s = (int)(*station * 10000.0);
        return s;
    }

    /// <summary>
    /// Divides the key by 10000, the inverse of StationToKeyC up to the truncated digits.
    /// </summary>
    internal static unsafe double KeyToStationC(StationKeyC* r, int* key)
    {
        double s;


        s = *key / 10000.0;
        return s;
    }

    internal static unsafe int* PassThroughIntPointer(int* _Arg)
    {
        int* r;


        r = _Arg;
        return r;
    }

    internal static unsafe NativeLayout.StringAllocator* PassThroughStringAllocator2(NativeLayout.StringAllocator* _Arg)
    {
        NativeLayout.StringAllocator* r;


        r = _Arg;
        return r;
    }

    internal static unsafe char** PassThroughCharPointer(char** _Val)
    {
        char** r;


        r = _Val;
        return r;
    }

    internal static unsafe char** PassThroughCharPointerAlt(char** _Arg)
    {
        char** r;


        r = _Arg;
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHead* PassThroughKeyedNodeHead(NativeLayout.KeyedNodeHead* _Val)
    {
        NativeLayout.KeyedNodeHead* r;


        r = _Val;
        return r;
    }

    internal static unsafe NativeLayout.KeyedNodeHeadB* PassThroughKeyedNodeHeadB(NativeLayout.KeyedNodeHeadB* _Val)
    {
        NativeLayout.KeyedNodeHeadB* r;


        r = _Val;
        return r;
    }
}
