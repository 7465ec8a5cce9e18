/*
 * Bridges native memory layouts and managed objects for the drawing and NVDB visitor code. It
 * allocates typed native arrays with byte sizes guarded against ulong overflow, and it releases
 * buffers by reading the pointer stored in a block's first eight bytes. It keeps managed Pen,
 * Graphics and attribute objects reachable from native structs through GCHandle slots; these
 * follow an allocate, then set or get, then free order, and freeing nulls the slot. Many members
 * are thin forwarders that cast a visitor or block pointer and hand it to another routine. Paired
 * init methods fill static fields with the square root of two and its reciprocal, and each
 * reciprocal init divides by the field its partner sets, so the square-root init must run first.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using nvdb.util;
using Quadri.Math;

internal partial class Module1
{

/// <summary>
/// Ignores opaque and passes items and size straight to calloc, so the block is zero-filled and its
/// byte size is items times size.
/// </summary>
internal static unsafe void* zcalloc(void* opaque, uint items, uint size)
{
    return calloc(items, size);
}

/// <summary>
/// Ignores opaque and hands ptr to free, which matches zcalloc because its blocks come from calloc.
/// </summary>
internal static unsafe void FreeBuffer(void* opaque, void* ptr)
{
    free(ptr);
}

/// <summary>
/// Opens through OpenZipInternal with the name pointer, the flags 0u and 2u, and the password. It
/// writes the returned handle into the first eight bytes of b so later calls on b find it, and
/// returns the same pointer. A null result is stored unchanged.
/// </summary>
internal static unsafe ZipHandle* OpenZipHandle(CvNovaUnZip* b, char* fn, sbyte* password)
{
    ZipHandle* z = OpenZipInternal((void*)fn, 0u, 2u, password);
    *(long*)b = (long)z;
    return z;
}

/// <summary>
/// Zeroes the eight bytes that OpenZipHandle fills without closing anything, and returns b so calls
/// can be chained.
/// </summary>
internal static unsafe CvNovaUnZip* ResetZipHandle(CvNovaUnZip* b)
{
    *(long*)b = 0;
    return b;
}

internal static unsafe void ReleaseZipHandle(CvNovaUnZip* b)
{
}

/// <summary>
/// Returns Int64.MaxValue, 9223372036854775807, as the size limit.
/// </summary>
internal static long MaxSize()
{
    return Int64.MaxValue;
}

internal static unsafe void ReleaseContainerBase(NativeLayouts._Container_base0* _Container)
{
}

internal static unsafe void ReleaseContainerWithAllocator(NativeLayouts._Container_base0* _Container, NativeLayouts._Fake_allocator* A_0)
{
}

/// <summary>
/// Copies the first eight bytes of the parent container into the iterator. With no parent it writes
/// zero, so a null parent leaves the iterator cleared instead of being dereferenced.
/// </summary>
internal static unsafe void AssignIteratorFromContainer(NativeLayouts._Iterator_base12* _Iter, NativeLayouts._Container_base12* _Parent)
{
    if (_Parent != null)
    {
        *(long*)_Iter = *(long*)_Parent;
    }
    else
    {
        *(long*)_Iter = 0;
    }
}

/// <summary>
/// Returns a0 unchanged and does not read the allocator or container arguments.
/// </summary>
internal static unsafe NativeLayouts._Fake_proxy_ptr_impl* ConstructProxyPtr(NativeLayouts._Fake_proxy_ptr_impl* a0, NativeLayouts._Fake_allocator* A_0, NativeLayouts._Container_base0* A_1)
{
    return a0;
}

internal static unsafe void DestroyProxyPtr(NativeLayouts._Fake_proxy_ptr_impl* p)
{
}

internal static double AnyStringToDouble(string str)
{
    if (str.Contains(","))
        str = str.Replace(",", ".");
    
    return Convert.ToDouble(str, CultureInfo.InvariantCulture);
}

/// <summary>
/// Stores the square root of two, about 1.41421356, in acd. The value 2f is exact, so the cast to
/// double changes nothing. This must run before InitReciprocalSqrtTwoScale1.
/// </summary>
internal static void InitSqrtTwoScale1()
{
    acd = Math.Sqrt((double)(2f));
}

/// <summary>
/// Derives abi as 1 / acd, about 0.70710678, so it depends on InitSqrtTwoScale1 having run. If acd
/// still holds its default of zero, the division gives positive infinity rather than an exception.
/// </summary>
internal static void InitReciprocalSqrtTwoScale1()
{
    abi = 1d / acd;
}

[System.Runtime.CompilerServices.SpecialName]
internal static unsafe NativeLayouts.CopyHelper* CopyRangeOperator(NativeLayouts.CopyHelper* b, NativeLayouts.CopyHelper* A_0)
{
    return b;
}

internal static unsafe void ClearStringBuffer(NativeLayouts.NativeBlock29* A_0)
{
    dfg(A_0);
}

internal static unsafe void ClearVectorBuffer(NativeLayouts.NativeBlock32* A_0)
{
    dfh(A_0);
}

internal static unsafe void ClearDoubleVector(NativeLayouts.NativeBlock40* A_0)
{
    dfk(A_0);
}

internal static unsafe void ReleasePairBase(NativeLayouts.PairBase* A_0)
{
}

/// <summary>
/// Reads the buffer pointer stored in the block's first eight bytes and hands it to dfh only when
/// it is nonzero, so an empty block is skipped. The slot itself is left unchanged.
/// </summary>
internal static unsafe void FreeListBuffer(NativeLayouts.ListBuffer* A_0)
{
    ulong p = (ulong)(*(long*)A_0);

    if ((ulong)0 != p)
    {
        dfh((void*)p);
    }
}

/// <summary>
/// Returns 9223372036854775807, the largest Int64 value, without reading the argument.
/// </summary>
internal static unsafe ulong MaxPathLength(NativeLayouts.PathName* A_0)
{
    return 9223372036854775807;
}

/// <summary>
/// Compares the pointed-to values and returns the pointer to the larger one. On a tie the left
/// pointer wins, so for 5 and 5 the caller gets _Left back.
/// </summary>
internal static unsafe ulong* MaxPointer(ulong* _Left, ulong* _Right)
{
    ulong* z;
    if (*_Left >= *_Right)
    {
        z = _Left;
    }
    else
    {
        z = _Right;
    }

    return z;
}


internal static unsafe void ReleaseBitBase(NativeLayouts.BitBase._Bxty* a0)
{
}

internal static unsafe sbyte* AllocateCharBuffer(NativeLayouts.CharBuffer* a0, ulong _Count)
{
    sbyte* z;
    if (_Count >= 4096)
    {
        z = (sbyte*)dgf(_Count);
    }
    else
    {
        if (_Count != 0)
        {
            z = (sbyte*)@new(_Count);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static unsafe Point2D* AllocatePoint2DVector(NativeLayouts.Point2DVector* a0, ulong _Count)
{
    if (_Count > 768614336404564650)
    {
        deh();
    }

    ulong _Size = _Count * 24;
    Point2D* z;
    if (_Size >= 4096)
    {
        z = (Point2D*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (Point2D*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static unsafe void ReleaseDoubleRange(NativeLayouts.NativeBlock40* a0, double* _First, double* _Last)
{
}

/// <summary>
/// Returns the pointer to the smaller value. The test is *_Right &gt;= *_Left, so a tie also
/// returns _Left, the same tie rule as MaxPointer.
/// </summary>
internal static unsafe ulong* MinPointer(ulong* _Left, ulong* _Right)
{
    ulong* z;
    if (*_Right >= *_Left)
    {
        z = _Left;
    }
    else
    {
        z = _Right;
    }

    return z;
}


internal static unsafe sbyte* ReturnSBytePointer(sbyte* _Ptr)
{
    return _Ptr;
}

internal static unsafe double* AllocateDoubleArray(NativeLayouts.DoubleArray* a0, ulong _Count)
{
    if (_Count > 2305843009213693951)
    {
        deh();
    }

    ulong _Size = _Count * 8;
    double* z;
    if (_Size >= 4096)
    {
        z = (double*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (double*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}


/// <summary>
/// Each following InitSqrtTwoScaleN and InitReciprocalSqrtTwoScaleN pair repeats the first pair
/// with its own two fields. The same ordering rule holds: the reciprocal init divides by the field
/// its partner sets.
/// </summary>
internal static void InitSqrtTwoScale2()
{
    aed = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale2()
{
    aeb = 1d / aed;
}

internal static void InitSqrtTwoScale3()
{
    aej = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale3()
{
    aeh = 1d / aej;
}

internal static void InitSqrtTwoScale4()
{
    aep = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale4()
{
    aen = 1d / aep;
}

internal static void InitSqrtTwoScale5()
{
    aev = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale5()
{
    aet = 1d / aev;
}

internal static void InitSqrtTwoScale6()
{
    afb = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale6()
{
    aez = 1d / afb;
}

internal static void InitSqrtTwoScale7()
{
    afh = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale7()
{
    aff = 1d / afh;
}

internal static void InitSqrtTwoScale8()
{
    afn = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale8()
{
    afl = 1d / afn;
}

internal static void InitSqrtTwoScale9()
{
    aft = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale9()
{
    afr = 1d / aft;
}

internal static void InitSqrtTwoScale10()
{
    afz = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale10()
{
    afx = 1d / afz;
}

internal static void InitSqrtTwoScale11()
{
    agf = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale11()
{
    agd = 1d / agf;
}

internal static void InitSqrtTwoScale12()
{
    ahe = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale12()
{
    ago = 1d / ahe;
}

/// <summary>
/// Reads the value stored in the block's first eight bytes and passes it to fql without modifying
/// the block.
/// </summary>
internal static unsafe void ReleaseMarshalBlock(MarshalBlock* A_0)
{
    fql(*(long*)A_0);
}

internal static unsafe void ClearUintVectorBuffer(NativeLayouts.NativeBlock31* A_0)
{
    dij(A_0);
}

internal static unsafe void ClearUintVector(NativeLayouts.NativeBlock53* A_0)
{
    dil(A_0);
}

internal static unsafe void ClearPoint3DVector(NativeLayouts.NativeBlock33* A_0)
{
    dip(A_0);
}

/// <summary>
/// Uses the same guarded release as FreeListBuffer, except that the nonzero stored pointer goes to
/// dip.
/// </summary>
internal static unsafe void ReleasePoint3DVectorBase(NativeLayouts.Point3DVectorBase* A_0)
{
    ulong p = (ulong)(*(long*)A_0);

    if ((ulong)0 != p)
    {
        dip((void*)p);
    }
}

/// <summary>
/// Uses the same guarded release as FreeListBuffer, except that the nonzero stored pointer goes to
/// dil; the slot is not cleared.
/// </summary>
internal static unsafe void ReleaseUintBlock(NativeLayouts.UintBlock* A_0)
{
    ulong p = (ulong)(*(long*)A_0);

    if ((ulong)0 != p)
    {
        dil((void*)p);
    }
}

/// <summary>
/// Reinterprets the block pointer as a LineStringBuffer pointer with no conversion or check, so
/// callers rely on the two layouts matching.
/// </summary>
internal static unsafe NativeLayouts.LineStringBuffer* CastToUintVectorBuffer(NativeLayouts.NativeBlock31* A_0)
{
    return (NativeLayouts.LineStringBuffer*)A_0;
}

internal static unsafe void ReleaseUintRange(NativeLayouts.NativeBlock53* A_0, uint* _First, uint* _Last)
{
}

internal static unsafe NativeLayouts.Point3DBuffer* CastToPoint3DBuffer(NativeLayouts.NativeBlock33* A_0)
{
    return (NativeLayouts.Point3DBuffer*)A_0;
}

internal static unsafe LineString3D* AllocateLineString3D(NativeLayouts.LineStringBuffer* a0, ulong _Count)
{
    if (_Count > 109802048057794950)
    {
        deh();
    }

    ulong _Size = _Count * 168;
    LineString3D* z;
    if (_Size >= 4096)
    {
        z = (LineString3D*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (LineString3D*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static unsafe uint* AllocateUintArray(NativeLayouts.UintArray* a0, ulong _Count)
{
    if (_Count > 4611686018427387903)
    {
        deh();
    }

    ulong _Size = _Count * 4;
    uint* z;
    if (_Size >= 4096)
    {
        z = (uint*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (uint*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static unsafe Point3D* AllocatePoint3D(NativeLayouts.Point3DBuffer* a0, ulong _Count)
{
    if (_Count > 576460752303423487)
    {
        deh();
    }

    ulong _Size = _Count * 32;
    Point3D* z;
    if (_Size >= 4096)
    {
        z = (Point3D*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (Point3D*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static void InitSqrtTwoScale13()
{
    ahw = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale13()
{
    ahu = 1d / ahw;
}

internal static void InitSqrtTwoScale14()
{
    aic = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale14()
{
    aia = 1d / aic;
}

internal static unsafe void ReleaseIteratorBase(NativeLayouts._Iterator_base0* A_0, void* A_1)
{
}

internal static void InitSqrtTwoScale15()
{
    aii = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale15()
{
    aig = 1d / aii;
}

internal static unsafe uint* ReturnUintPointer(uint* _Arg)
{
    return _Arg;
}

internal static void InitSqrtTwoScale16()
{
    aiq = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale16()
{
    aio = 1d / aiq;
}

internal static void InitSqrtTwoScale17()
{
    aiw = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale17()
{
    aiu = 1d / aiw;
}

internal static void InitSqrtTwoScale18()
{
    ajc = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale18()
{
    aja = 1d / ajc;
}

internal static void InitSqrtTwoScale19()
{
    aji = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale19()
{
    ajg = 1d / aji;
}

internal static void InitSqrtTwoScale20()
{
    ajo = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale20()
{
    ajm = 1d / ajo;
}

/// <summary>
/// Frees the HGlobal block whose address sits in the first eight bytes when that address is
/// nonzero. It then zeroes the slot in every case, so a repeated call finds zero and does nothing.
/// </summary>
internal static unsafe void FreeGlobalHandle(Cyvovo.Core.ClrUtilities.fm* A_0)
{
    ulong p = (ulong)(*(long*)A_0);
    if (0L != p)
    {
        IntPtr hGlobal = (IntPtr)(long)p;
        Marshal.FreeHGlobal(hGlobal);
    }
    *(long*)A_0 = 0;
}

internal static void InitSqrtTwoScale21()
{
    aju = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale21()
{
    ajs = 1d / aju;
}

internal static void InitSqrtTwoScale22()
{
    aka = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale22()
{
    ajy = 1d / aka;
}

internal static void InitSqrtTwoScale23()
{
    akg = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale23()
{
    ake = 1d / akg;
}

internal static void InitSqrtTwoScale24()
{
    akm = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale24()
{
    akk = 1d / akm;
}

internal static void InitSqrtTwoScale25()
{
    aks = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale25()
{
    akq = 1d / aks;
}

internal static void InitSqrtTwoScale26()
{
    aky = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale26()
{
    akw = 1d / aky;
}

internal static void InitSqrtTwoScale27()
{
    ale = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale27()
{
    alc = 1d / ale;
}

internal static void InitSqrtTwoScale28()
{
    alk = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale28()
{
    ali = 1d / alk;
}

/// <summary>
/// Returns one more than the number of UTF-16 units needed for the first _count bytes of _str
/// decoded as UTF-8, code page 65001. A null output buffer with size 0 makes MultiByteToWideChar
/// only report the length. Counts above Int32.MaxValue are rejected first because the API takes an
/// int length. A zero result for nonempty input throws ArgumentException. For example, "abc" (3
/// bytes) needs 3 units and returns 4, while empty input returns 1.
/// </summary>
internal static unsafe ulong ConvertMultiByteToWideCharLength(sbyte* _str, ulong _count)
{
    if (_count > Int32.MaxValue)
    {
        throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }

    ulong ulWideLen = (ulong)MultiByteToWideChar((uint)65001, (uint)0,
                                                 _str, (int)_count, null, (int)0);

    if (0 == ulWideLen && 0 != _count)
    {
        throw new System.ArgumentException(
            "Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
    }

    return ulWideLen + 1;
}

/// <summary>
/// Does the same as ReleaseMarshalBlock for the other block type: the first eight bytes go to fql.
/// </summary>
internal static unsafe void ReleaseMarshalBlockAlt(msclr.interop.details.fp* A_0)
{
    fql(*(long*)A_0);
}

internal static void InitSqrtTwoScale29()
{
    alu = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale29()
{
    alq = 1d / alu;
}

internal static unsafe void DrawSymbolItem(GDIDrawStyle* A_0, Cyvovo.Novapoint.Core.UI.CadStyles.SymbolItem* sym, double* x, double* y, double* rot, bool* cancel)
{
}

/// <summary>
/// Casts the GDI style to a DrawStyle pointer and forwards every segment argument to fwb. The
/// index, remaining-length and cancel values are passed by pointer, so any change fwb makes is
/// visible to the caller.
/// </summary>
internal static unsafe void DrawLineStyleSegment(GDIDrawStyle* A_0, Cyvovo.Novapoint.Core.UI.CadStyles.LineStyle* plineStyle, double* x1, double* y1, double* x2, double* y2, int* pindex, double* premain_len, bool* cancel)
{
    fwb((Cyvovo.Novapoint.Core.UI.CadStyles.DrawStyle*)A_0, plineStyle, x1, y1, x2, y2, pindex, premain_len, cancel);
}

/// <summary>
/// Forwards the block and the point pointer to dmu.
/// </summary>
internal static unsafe void PushPoint2D(NativeLayouts.NativeBlock32* A_0, Point2D* _Val)
{
    dmu(A_0, _Val);
}


/// <summary>
/// Turns the pointer stored in the slot back into a GCHandle and casts its Target to Pen, returning
/// null for a null target. A slot holding null makes the GCHandle conversion throw
/// InvalidOperationException. A target of another type makes the cast throw InvalidCastException.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe System.Drawing.Pen GetPenFromHandle(PenHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    return (System.Drawing.Pen)h.Target;
}

/// <summary>
/// Has the same body as GetPenFromHandle, and likewise reads the handle without changing it.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe System.Drawing.Pen GetPenFromHandleChecked(PenHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    return (System.Drawing.Pen)h.Target;
}

/// <summary>
/// Points the existing handle at t, so the slot must already hold a handle from AllocatePenHandle.
/// No new handle is created, and the previous target is simply no longer referenced by it.
/// </summary>
[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe PenHandle* SetPenHandle(PenHandle* A_0, System.Drawing.Pen t)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    h.Target = t;
    return A_0;
}

/// <summary>
/// Frees the GCHandle and nulls the slot, so the Pen is no longer kept alive through it. A second
/// call finds a null slot, and the conversion throws.
/// </summary>
[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreePenHandle(PenHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    h.Free();
    *(void**)A_0 = null;
}

/// <summary>
/// Allocates a normal GCHandle with no target and stores its IntPtr in the slot. SetPenHandle fills
/// in the Pen later, and the handle stays allocated until FreePenHandle releases it.
/// </summary>
[System.Security.SecuritySafeCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe PenHandle* AllocatePenHandle(PenHandle* A_0)
{
    void* h = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(void**)A_0 = h;
    return A_0;
}

/// <summary>
/// Works like GetPenFromHandle for Graphics, with the same exceptions for a null slot or a target
/// of the wrong type.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe System.Drawing.Graphics GetGraphicsFromHandle(GraphicsHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    return (System.Drawing.Graphics)h.Target;
}

/// <summary>
/// Retargets the handle already in the slot to t, so AllocateGraphicsHandle must have run first.
/// </summary>
[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe GraphicsHandle* SetGraphicsHandle(GraphicsHandle* A_0, System.Drawing.Graphics t)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    h.Target = t;
    return A_0;
}

/// <summary>
/// Frees the handle and nulls the slot, following the same rule as FreePenHandle.
/// </summary>
[System.Security.SecurityCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeGraphicsHandle(GraphicsHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    h.Free();
    *(void**)A_0 = null;
}

/// <summary>
/// Creates the handle with a null target, which SetGraphicsHandle fills in afterwards.
/// </summary>
[System.Security.SecuritySafeCritical]
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe GraphicsHandle* AllocateGraphicsHandle(GraphicsHandle* A_0)
{
    void* h = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(void**)A_0 = h;
    return A_0;
}

internal static void InitSqrtTwoScale30()
{
    amp = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale30()
{
    amn = 1d / amp;
}

internal static void InitSqrtTwoScale31()
{
    amz = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale31()
{
    amu = 1d / amz;
}

internal static unsafe PrimitiveCallback* ReturnPrimitiveCallback(PrimitiveCallback* c1, PrimitiveCallback* A_0)
{
    return c1;
}

/// <summary>
/// Casts the drawing visitor to its NVDBVisitor base and forwards the name and the value set to
/// fwd.
/// </summary>
internal static unsafe void DrawEnumValueSet(DrawNVDBVisitorBase* A_0, NativeLayouts.PathName* name, nvdb.EnumValueSet* enumValueSet)
{
    fwd((NVDBVisitor*)A_0, name, enumValueSet);
}

/// <summary>
/// Each DrawNvdbElement overload casts the visitor to NVDBVisitor and forwards to the fwc overload
/// chosen by the element's static pointer type. None of them adds drawing of its own.
/// </summary>
internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.FeatureSet* featureSet)
{
    fwc((NVDBVisitor*)A_0, featureSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.NetElementSet* featureSet)
{
    fwc((NVDBVisitor*)A_0, featureSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, Point2D* point)
{
    fwc((NVDBVisitor*)A_0, point);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, Point3D* point)
{
    fwc((NVDBVisitor*)A_0, point);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, Polygon2D* polygon)
{
    fwc((NVDBVisitor*)A_0, polygon);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, Polygon3D* polygon)
{
    fwc((NVDBVisitor*)A_0, polygon);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.PointSet* pointSet)
{
    fwc((NVDBVisitor*)A_0, pointSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.MultiPointSet* pointSet)
{
    fwc((NVDBVisitor*)A_0, pointSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.CurveSet* curveSet)
{
    fwc((NVDBVisitor*)A_0, curveSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.MultiCurveSet* curveSet)
{
    fwc((NVDBVisitor*)A_0, curveSet);
}

/// <summary>
/// The traversePatches flag is marshalled as a one-byte value, UnmanagedType.U1, and passed on
/// unchanged.
/// </summary>
internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.SurfaceSet* surfaceSet, [MarshalAs(UnmanagedType.U1)] bool traversePatches)
{
    fwc((NVDBVisitor*)A_0, surfaceSet, traversePatches);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.SolidPartSet* surfaceSet)
{
    fwc((NVDBVisitor*)A_0, surfaceSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.Extrusion* extrusion)
{
    fwc((NVDBVisitor*)A_0, extrusion);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.SolidVolumeSet* solidVolumeSet)
{
    fwc((NVDBVisitor*)A_0, solidVolumeSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.SolidShellSet* solidShellSet)
{
    fwc((NVDBVisitor*)A_0, solidShellSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.ShellElementSet* shellElementSet)
{
    fwc((NVDBVisitor*)A_0, shellElementSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.MultiSurfaceSet* surfaceSet)
{
    fwc((NVDBVisitor*)A_0, surfaceSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.ArcSet* arcSet)
{
    fwc((NVDBVisitor*)A_0, arcSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.RefLinkPartSet* refLinkParts)
{
    fwc((NVDBVisitor*)A_0, refLinkParts);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.DesignCurve* designCurve)
{
    fwc((NVDBVisitor*)A_0, designCurve);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.CompositeSet* compositeSet)
{
    fwc((NVDBVisitor*)A_0, compositeSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.LocationalAttributeSet* locationalAttributeSet)
{
    fwc((NVDBVisitor*)A_0, locationalAttributeSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.SurfacePatchSet* surfacePathSet)
{
    fwc((NVDBVisitor*)A_0, surfacePathSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.TextureSet* textureSet)
{
    fwc((NVDBVisitor*)A_0, textureSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.TIN* tin)
{
    fwc((NVDBVisitor*)A_0, tin);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.Grid* grid)
{
    fwc((NVDBVisitor*)A_0, grid);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.Circle* circle)
{
    fwc((NVDBVisitor*)A_0, circle);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.PointCloud* pointCloud)
{
    fwc((NVDBVisitor*)A_0, pointCloud);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.RepresentationPoint* representationPoint)
{
    fwc((NVDBVisitor*)A_0, representationPoint);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.Annotation* annotation)
{
    fwc((NVDBVisitor*)A_0, annotation);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.Clothoid* clothoid)
{
    fwc((NVDBVisitor*)A_0, clothoid);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.NURBSSurface* nurbs)
{
    fwc((NVDBVisitor*)A_0, nurbs);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.NURBSCurve* nurbs)
{
    fwc((NVDBVisitor*)A_0, nurbs);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.IsometricDelineationSet* isometricDelineationSet)
{
    fwc((NVDBVisitor*)A_0, isometricDelineationSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.IsometricDelineationSegmentSet* isometricDelineationSegmentSet)
{
    fwc((NVDBVisitor*)A_0, isometricDelineationSegmentSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.AttributeSet* attributeSet)
{
    fwc((NVDBVisitor*)A_0, attributeSet);
}

internal static unsafe void DrawNvdbElement(DrawNVDBVisitorBase* A_0, nvdb.FiniteElementBrick* finiteElementSet)
{
    fwc((NVDBVisitor*)A_0, finiteElementSet);
}

/// <summary>
/// Passes the same block address to doi twice, viewed once as a PointerBlock and once as a
/// PointerBuffer.
/// </summary>
internal static unsafe void ReleasePrimaryBuffer(NativeLayouts.NativeBlock02* A_0)
{
    doi((NativeLayouts.PointerBlock*)A_0, (NativeLayouts.PointerBuffer*)A_0);
}

/// <summary>
/// Reads the texture pointer stored in the block and, when it is nonzero, runs dnw on it first and
/// then passes it to delete with the size 184. The slot still holds the old address afterwards.
/// </summary>
internal static unsafe void ReleaseTextureBuffer(NativeLayouts.NativeBlock21* A_0)
{
    Cyvovo.Novapoint.Core.UI.FeatureBuiltinTexture* pFeatureBuiltinTexture;
    ulong p = (ulong)(*(long*)A_0);

    if ((ulong)0 != p)
    {
        pFeatureBuiltinTexture = (Cyvovo.Novapoint.Core.UI.FeatureBuiltinTexture*)p;
        dnw(pFeatureBuiltinTexture);
        delete(pFeatureBuiltinTexture, unchecked((ulong)184));
    }
}

internal static void InitSqrtTwoScale32()
{
    apx = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale32()
{
    apk = 1d / apx;
}

/// <summary>
/// Both dispose methods pass the visitor on as its DrawNVDBVisitorBase to dod, so the points and
/// text visitors share one call.
/// </summary>
internal static unsafe void DisposeDrawPointsVisitor(DrawPointsNVDBVisitor* A_0)
{
    dod((DrawNVDBVisitorBase*)A_0);
}

internal static unsafe void DisposeDrawTextVisitor(DrawTextNVDBVisitor* A_0)
{
    dod((DrawNVDBVisitorBase*)A_0);
}

/// <summary>
/// Frees the GCHandle kept in the slot and nulls it, as FreePenHandle does.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecurityCritical]
internal static unsafe void FreeHandleHolder(NativeHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    h.Free();
    *(void**)A_0 = null;
}

/// <summary>
/// Copies by allocating a second GCHandle to the same Target rather than sharing the source handle,
/// so c1 and A_0 must each be freed on their own. The source slot must hold a live handle, or the
/// conversion throws.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
internal static unsafe NativeHandle* CopyHandle(NativeHandle* c1, NativeHandle* A_0)
{
    GCHandle h;
    IntPtr p;
    h = (GCHandle)(IntPtr)(*(void**)A_0);
    p = (IntPtr)GCHandle.Alloc(h.Target);
    *(void**)c1 = p.ToPointer();
    return c1;
}

/// <summary>
/// Starts the slot with a normal handle to null, so a fresh slot reads back as null from
/// GetDesignCurveAttribute.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[System.Security.SecuritySafeCritical]
internal static unsafe NativeHandle* AllocateNullHandle(NativeHandle* A_0)
{
    void* p = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(null));
    *(void**)A_0 = p;
    return A_0;
}

/// <summary>
/// Casts the handle's Target to QuadriDesignCurve3DAttribute. A null target yields null, and a
/// target of another type throws InvalidCastException.
/// </summary>
[System.Security.SecuritySafeCritical]
internal static unsafe Cyvovo.Novapoint.Core.QuadriDesignCurve3DAttribute GetDesignCurveAttribute(NativeHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    return (Cyvovo.Novapoint.Core.QuadriDesignCurve3DAttribute)h.Target;
}

/// <summary>
/// Both clear methods reinterpret their argument as a PointerSet and forward it to dps.
/// </summary>
internal static unsafe void ClearPointerSet(NativeLayouts.PointerVectorBase* A_0)
{
    dps((NativeLayouts.PointerSet*)A_0);
}

internal static unsafe void ClearPointerVector(NativeLayouts.PointerVector* A_0)
{
    dps((NativeLayouts.PointerSet*)A_0);
}

/// <summary>
/// Follows the same 32-byte rule as AllocatePoint3D with the limit 576460752303423487, so 128
/// entries reach the dgf path at 4096 bytes.
/// </summary>
internal static unsafe NativeLayouts.PointerArray* AllocatePointerArray(NativeLayouts.PointerBuffer* a0, ulong _Count)
{
    if (_Count > 576460752303423487)
    {
        deh();
    }

    ulong _Size = _Count * 32;
    NativeLayouts.PointerArray* z;
    if (_Size >= 4096)
    {
        z = (NativeLayouts.PointerArray*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (NativeLayouts.PointerArray*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static void InitSqrtTwoScale33()
{
    aro = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale33()
{
    arm = 1d / aro;
}

internal static unsafe void ClearHandleVector(NativeLayouts.NativeBlock36* A_0)
{
    dqo(A_0);
}

[System.Security.SecuritySafeCritical]
internal static unsafe Cyvovo.Novapoint.Core.QuadriDesignCurve3DAttribute GetDesignCurveAttributeChecked(NativeHandle* A_0)
{
    GCHandle h = (GCHandle)(IntPtr)(*(void**)A_0);
    return (Cyvovo.Novapoint.Core.QuadriDesignCurve3DAttribute)h.Target;
}

internal static unsafe void ResetBaseObject(NativeLayouts.ResetBase* A_0)
{
}

internal static unsafe void ReleaseBxtyBase(NativeLayouts.BxtyBase._Bxty* A_0)
{
}

/// <summary>
/// Returns 9223372036854775806, one below Int64.MaxValue.
/// </summary>
internal static unsafe ulong MaxSizeMinusOne(NativeLayouts.MaxSizeBase* A_0)
{
    return 9223372036854775806;
}

internal static unsafe char* AllocateWideCharBuffer(NativeLayouts.WideCharBuffer* a0, ulong _Count)
{
    if (_Count > 9223372036854775807)
    {
        deh();
    }

    ulong _Size = _Count * 2;
    char* z;
    if (_Size >= 4096)
    {
        z = (char*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (char*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static void InitSqrtTwoScale34()
{
    ary = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale34()
{
    arw = 1d / ary;
}

/// <summary>
/// Copies the first eight bytes of the vector block into the iterator and returns the iterator.
/// </summary>
internal static unsafe NativeLayouts.FirstVectorIterator* CopyUintVectorIterator(NativeLayouts.NativeBlock53* a0, NativeLayouts.FirstVectorIterator* A_0)
{
    *(long*)A_0 = *(long*)a0;
    return A_0;
}

/// <summary>
/// Stores _Parg as the iterator's first field and does not read _Pvector.
/// </summary>
internal static unsafe NativeLayouts.PargVector* InitPargVector(NativeLayouts.PargVector* b, uint* _Parg, NativeLayouts._Container_base0* _Pvector)
{
    *(long*)b = (long)_Parg;
    return (NativeLayouts.PargVector*)b;
}

internal static void InitSqrtTwoScale35()
{
    asu = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale35()
{
    aso = 1d / asu;
}

internal static unsafe void ReleaseRefCount(NativeLayouts._Ref_count_base* A_0)
{
}

/// <summary>
/// Returns null for any requested type_info.
/// </summary>
internal static unsafe void* GetRefCountTypeInfo(NativeLayouts._Ref_count_base* A_0, type_info* A_1)
{
    return null;
}

internal static void InitSqrtTwoScale36()
{
    atp = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale36()
{
    atn = 1d / atp;
}

internal static void InitSqrtTwoScale37()
{
    atx = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale37()
{
    atv = 1d / atx;
}

internal static unsafe void DrawPolygonElement(DrawPolygonNVDBVisitor* A_0, nvdb.NURBSSurface* nurbs)
{
}

internal static unsafe void DrawPolygonElement(DrawPolygonNVDBVisitor* A_0, nvdb.PointCloud* pointCloud)
{
}

internal static unsafe void PushPoint3D(NativeLayouts.NativeBlock33* A_0, Point3D* _Val)
{
    dsy(A_0, _Val);
}

internal static unsafe void ReleasePoint3DRange(NativeLayouts.NativeBlock33* A_0, Point3D* _First, Point3D* _Last)
{
}

/// <summary>
/// Passes the range and destination to dtg together with the block viewed as a Point3DBuffer, and
/// returns dtg's result.
/// </summary>
internal static unsafe Point3D* CopyPoint3DRange(NativeLayouts.NativeBlock33* A_0, Point3D* _First, Point3D* _Last, Point3D* _Dest)
{
    return dtg(_First, _Last, _Dest, (NativeLayouts.Point3DBuffer*)A_0);
}

internal static void InitSqrtTwoScale38()
{
    auy = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale38()
{
    aut = 1d / auy;
}

internal static unsafe void ClearErrorBuffer(NativeLayouts.NativeBlock49* A_0)
{
    due(A_0);
}

internal static unsafe NativeLayouts.FirstIterator* CopyPoint3DIterator(NativeLayouts.NativeBlock33* a0, NativeLayouts.FirstIterator* A_0)
{
    *(long*)A_0 = *(long*)a0;
    return A_0;
}

/// <summary>
/// Stores the new pointer before destroying the old object, so during dnw and delete the block
/// already refers to _Ptr. A null old pointer is skipped. Passing null as _Ptr clears the slot and
/// destroys what it held.
/// </summary>
internal static unsafe void ReplaceTextureBuffer(NativeLayouts.NativeBlock21* A_0, Cyvovo.Novapoint.Core.UI.FeatureBuiltinTexture* _Ptr)
{
    Cyvovo.Novapoint.Core.UI.FeatureBuiltinTexture* _Ptr_0 = (Cyvovo.Novapoint.Core.UI.FeatureBuiltinTexture*)(*(long*)A_0);
    *(long*)A_0 = (long)_Ptr;
    if (_Ptr_0 != null)
    {
        dnw(_Ptr_0);
        delete(_Ptr_0, unchecked((ulong)184));
    }
}

/// <summary>
/// Works like InitPargVector for Point3D: the element pointer goes into the first field and
/// _Pvector is not read.
/// </summary>
internal static unsafe NativeLayouts.PointerIterator* InitPointerIterator(NativeLayouts.PointerIterator* b, Point3D* _Parg, NativeLayouts._Container_base0* _Pvector)
{
    *(long*)b = (long)_Parg;
    return b;
}

internal static unsafe NativeLayouts.ContainerGroupBuffer* AllocateContainerGroup(NativeLayouts.ContainerGroup* a0, ulong _Count)
{
    if (_Count > 121360158379668102)
    {
        deh();
    }

    ulong _Size = _Count * 152;
    NativeLayouts.ContainerGroupBuffer* z;
    if (_Size >= 4096)
    {
        z = (NativeLayouts.ContainerGroupBuffer*)dgf(_Size);
    }
    else
    {
        if (_Size != 0)
        {
            z = (NativeLayouts.ContainerGroupBuffer*)@new(_Size);
        }
        else
        {
            z = null;
        }
    }
    return z;
}

internal static unsafe NativeLayouts.CharBuffer* ReturnCharBuffer(NativeLayouts.CharBuffer* b)
{
    return b;
}

/// <summary>
/// Sets the root for the last pair in the series: awk receives it here, and
/// InitReciprocalSqrtTwoScale39 must follow to derive awg.
/// </summary>
internal static void InitSqrtTwoScale39()
{
    awk = Math.Sqrt((double)(2f));
}

internal static void InitReciprocalSqrtTwoScale39()
{
    awg = 1d / awk;
}
}
