/*
 * Gathers small unsafe helpers for a native-style object model: pointer pass-throughs and casts
 * between layout types, comparers, exchange and copy routines, typed allocators, and destroy
 * routines that forward to other routines. Every allocator follows one pattern. It checks the
 * count against the largest value whose byte size fits in a ulong, then uses dgf for blocks of
 * 4096 bytes or more, @new for smaller ones, and null for zero. Managed objects are reached
 * through slots that store a GCHandle as a 64-bit integer; for the texture, text and basic
 * primitive slots, a slot is allocated with a null target, filled by a setter, read by a getter,
 * and freed, which zeroes it. Paired initializers set one static field to the square root of 2 and
 * another to its reciprocal; each reciprocal divides by its partner, so it must run second.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Cyvovo.Beldalio.Core.UI;

internal partial class Module1
{

    /// <summary>
    /// Copies the pointer stored at source into _Obj; only the pointer moves, so both slots then
    /// refer to the same object.
    /// </summary>
    internal unsafe static void CopyPointerValue(NativeLayouts.ou** _Obj, NativeLayouts.ou** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Returns its argument unchanged; the other PassThrough members below follow the same form for
    /// other layout types.
    /// </summary>
    internal unsafe static NativeLayouts.ov* PassThroughOv(NativeLayouts.ov* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeLayouts.ob* PassThroughOb(NativeLayouts.ob* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyJwRange(mwCache.jw** _First, mwCache.jw** _Last)
    {
    }

    /// <summary>
    /// Same pointer copy as CopyPointerValue, for the oj layout.
    /// </summary>
    internal unsafe static void CopyPointerOj(NativeLayouts.oj** _Obj, NativeLayouts.oj** source)
    {
        *_Obj = *source;
    }

    internal unsafe static NativeLayouts.ox* PassThroughOx(NativeLayouts.ox* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeLayouts.mx* PassThroughMx(NativeLayouts.mx* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeLayouts.op* PassThroughOp(NativeLayouts.op* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Saving *_Left first is required because it is overwritten before *_Right receives the old
    /// value; if both pointers name the same byte, its value is unchanged.
    /// </summary>
    internal unsafe static void SwapSbytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Reinterprets the lu block as a Designation and hands it to gfx; no data is converted, so gfx
    /// reads the lu bytes directly in the Designation shape.
    /// </summary>
    internal unsafe static void ConvertToDesignation(NativeLayouts.lu* designation)
    {
        gfx((mwGIS.Designation*)designation);
    }

    /// <summary>
    /// Pointer cast only: returns the same address typed as Designation.
    /// </summary>
    internal unsafe static mwGIS.Designation* CastToDesignation(NativeLayouts.my* _Val)
    {
        return (mwGIS.Designation*)_Val;
    }

    internal unsafe static mwGIS.RasterLayer** PassThroughRasterLayer(mwGIS.RasterLayer** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets li as a pointer to a RasterLayer pointer without changing the address.
    /// </summary>
    internal unsafe static mwGIS.RasterLayer** CastToRasterLayerPointer(NativeLayouts.li* _Val)
    {
        return (mwGIS.RasterLayer**)_Val;
    }

    /// <summary>
    /// Comparer casts like this one retype the same address, so CastToSk(p) and p refer to the same
    /// bytes.
    /// </summary>
    internal unsafe static NativeLayouts.sk* CastToSk(NativeLayouts.ry* comparer)
    {
        return (NativeLayouts.sk*)comparer;
    }

    /// <summary>
    /// Compares the two uint values pointed to; the comparer argument is not read, and the bool is
    /// marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreUintsEqual(NativeLayouts.sk* comparer, uint* _Left, uint* _Right)
    {
        return *_Left == *_Right;
    }

    internal unsafe static NativeLayouts.sl* CastToSl(NativeLayouts.rz* comparer)
    {
        return (NativeLayouts.sl*)comparer;
    }

    /// <summary>
    /// Equality for designations is delegated to gfy with both pointers; the comparer is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreDesignationsEqual(NativeLayouts.sl* comparer, mwGIS.Designation* _Left, mwGIS.Designation* _Right)
    {
        return gfy(_Left, _Right);
    }

    /// <summary>
    /// Strict less-than on the pointed-to values: for 3 and 3 it returns false, so equal keys never
    /// order before each other.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsUintLess(NativeLayouts.od* comparer, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    internal unsafe static NativeLayouts.sm* CastToSm(NativeLayouts.rx* comparer)
    {
        return (NativeLayouts.sm*)comparer;
    }

    /// <summary>
    /// Compares the RasterLayer addresses held in the two slots, not the layers' contents, so two
    /// distinct layers with identical data are unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreRasterLayersEqual(NativeLayouts.sm* comparer, mwGIS.RasterLayer** _Left, mwGIS.RasterLayer** _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Orders by the numeric address held in each slot; IsRasterLayerLessPx below applies the same
    /// rule for a px comparer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRasterLayerLess(NativeLayouts.oo* comparer, mwGIS.RasterLayer** _Left, mwGIS.RasterLayer** _Right)
    {
        return *_Left < *_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRasterLayerLessPx(NativeLayouts.px* comparer, mwGIS.RasterLayer** _Left, mwGIS.RasterLayer** _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// Retypes the holder as si and forwards it to ene; ReleaseSo does the same with sj and enf.
    /// </summary>
    internal unsafe static void ReleaseSn(NativeLayouts.sn* holder)
    {
        ene((NativeLayouts.si*)holder);
    }

    internal unsafe static void ReleaseSo(NativeLayouts.so* holder)
    {
        enf((NativeLayouts.sj*)holder);
    }

    /// <summary>
    /// CastToOd, CastToOo and CastToPx retype comparer layouts to the parameter types taken by
    /// IsUintLess, IsRasterLayerLess and IsRasterLayerLessPx.
    /// </summary>
    internal unsafe static NativeLayouts.od* CastToOd(NativeLayouts.qt* comparer)
    {
        return (NativeLayouts.od*)comparer;
    }

    internal unsafe static NativeLayouts.oo* CastToOo(NativeLayouts.qy* comparer)
    {
        return (NativeLayouts.oo*)comparer;
    }

    internal unsafe static NativeLayouts.px* CastToPx(NativeLayouts.rd* comparer)
    {
        return (NativeLayouts.px*)comparer;
    }

    /// <summary>
    /// Returns a fixed count regardless of the allocator, which is not read.
    /// </summary>
    internal unsafe static ulong MaxCountOm(NativeLayouts.om* allocator)
    {
        return 230584300921369395UL;
    }

    /// <summary>
    /// Returns the same constant that AllocateVu and AllocateXo use as their upper count bound.
    /// </summary>
    internal unsafe static ulong MaxCountOq(NativeLayouts.oq* allocator)
    {
        return 461168601842738790UL;
    }

    /// <summary>
    /// Retypes a pv allocator as om without moving the address; CastToOq does the same from pw to
    /// oq.
    /// </summary>
    internal unsafe static NativeLayouts.om* CastToOm(NativeLayouts.pv* allocator)
    {
        return (NativeLayouts.om*)allocator;
    }

    internal unsafe static NativeLayouts.oq* CastToOq(NativeLayouts.pw* allocator)
    {
        return (NativeLayouts.oq*)allocator;
    }

    /// <summary>
    /// ForwardAssignJu and ForwardAssignJuCopy both hand _Ptr and source to gcq unchanged; the
    /// allocator is not read.
    /// </summary>
    internal unsafe static void ForwardAssignJu(NativeLayouts.nv* allocator, mwGIS.ju* _Ptr, mwGIS.ju* source)
    {
        gcq(_Ptr, source);
    }

    internal unsafe static void ForwardAssignJuCopy(NativeLayouts.nv* allocator, mwGIS.ju* _Ptr, mwGIS.ju* source)
    {
        gcq(_Ptr, source);
    }

    internal unsafe static NativeLayouts.li* PassThroughLi(NativeLayouts.li* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.piecewise_construct_t* PassThroughPiecewise(NativeLayouts.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.NativeBlock13* PassThroughSc(NativeLayouts.NativeBlock13* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.CopyHelper* PassThroughCp(NativeLayouts.CopyHelper* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.NativeBlock11* PassThroughSd(NativeLayouts.NativeBlock11* _Arg)
    {
        return _Arg;
    }

    internal unsafe static mwGIS.RasterLayer** PassThroughRasterLayerArg(mwGIS.RasterLayer** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores *_New_val into *_Val and returns the previous *_Val, leaving *_New_val as it was, so
    /// both slots then hold the new pointer. Example: with slot A and new value B, *_Val becomes B
    /// and A is returned. ExchangeOw, ExchangeRc and ExchangeOy work the same way.
    /// </summary>
    internal unsafe static NativeLayouts.rb* ExchangeRb(NativeLayouts.rb** _Val, NativeLayouts.rb** _New_val)
    {
        NativeLayouts.rb* oldValue = *_Val;
        *_Val = *_New_val;
        return oldValue;
    }

    internal unsafe static void ReleaseRb(NativeLayouts.rb** _Obj)
    {
    }

    internal unsafe static NativeLayouts.ow* ExchangeOw(NativeLayouts.ow** _Val, NativeLayouts.ow** _New_val)
    {
        NativeLayouts.ow* oldValue = *_Val;
        *_Val = *_New_val;
        return oldValue;
    }

    internal unsafe static void ReleaseOw(NativeLayouts.ow** _Obj)
    {
    }

    internal unsafe static NativeLayouts.rc* ExchangeRc(NativeLayouts.rc** _Val, NativeLayouts.rc** _New_val)
    {
        NativeLayouts.rc* oldValue = *_Val;
        *_Val = *_New_val;
        return oldValue;
    }

    internal unsafe static void ReleaseRc(NativeLayouts.rc** _Obj)
    {
    }

    internal unsafe static void ReleaseMw(NativeLayouts.mw** _Obj)
    {
    }

    internal unsafe static NativeLayouts.oy* ExchangeOy(NativeLayouts.oy** _Val, NativeLayouts.oy** _New_val)
    {
        NativeLayouts.oy* oldValue = *_Val;
        *_Val = *_New_val;
        return oldValue;
    }

    internal unsafe static void ReleaseOy(NativeLayouts.oy** _Obj)
    {
    }

    internal unsafe static NativeLayouts.NativeBlock12* PassThroughSf(NativeLayouts.NativeBlock12* _Arg)
    {
        return _Arg;
    }

    internal unsafe static mwGIS.RasterLayer** PassThroughRasterLayerVal(mwGIS.RasterLayer** _Val)
    {
        return _Val;
    }

    internal unsafe static void ReleaseOqRange(NativeLayouts.oq* allocator, mwGIS.RasterLayer** _Ptr)
    {
    }

    internal unsafe static void CopyMw(NativeLayouts.mw** _Obj, NativeLayouts.mw** source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Copies the RasterLayer pointer from source into _Ptr; the allocator is not read.
    /// </summary>
    internal unsafe static void CopyOqRasterLayer(NativeLayouts.oq* allocator, mwGIS.RasterLayer** _Ptr, mwGIS.RasterLayer** source)
    {
        *_Ptr = *source;
    }

    internal unsafe static void CopyOy(NativeLayouts.oy** _Obj, NativeLayouts.oy** source)
    {
        *_Obj = *source;
    }

    internal unsafe static NativeLayouts.sq* PassThroughSq(NativeLayouts.sq* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroySqRange(NativeLayouts.nz* allocator, NativeLayouts.sq* _Ptr)
    {
    }

    internal unsafe static NativeLayouts.nc* PassThroughNc(NativeLayouts.nc* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyNcRange(NativeLayouts.oc* allocator, NativeLayouts.nc* _Ptr)
    {
    }

    internal unsafe static mwCore.py* PassThroughPy(mwCore.py* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeLayouts.NativeBlock13* PassThroughScArg(NativeLayouts.NativeBlock13* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.NativeBlock11* PassThroughSdArg(NativeLayouts.NativeBlock11* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NativeLayouts.NativeBlock12* PassThroughSfArg(NativeLayouts.NativeBlock12* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Sets chz to the square root of 2, about 1.41421; InitializeChxInverse divides by chz, so
    /// this must run first.
    /// </summary>
    internal static void InitializeChz()
    {
        chz = Math.Sqrt(2);
    }

    /// <summary>
    /// Gives about 0.70711 once chz holds the root; with chz still at 0, the division would yield
    /// infinity rather than throw.
    /// </summary>
    internal static void InitializeChxInverse()
    {
        chx = 1 / chz;
    }

    /// <summary>
    /// Same root and reciprocal pairing for cif and cid, and likewise for each later pair (ciq/cio,
    /// ckj/cjn, cmk/cmg, cmw/cmr and so on); each inverse must follow its root.
    /// </summary>
    internal static void InitializeCifSqrt()
    {
        cif = Math.Sqrt(2);
    }

    internal static void InitializeCidInverse()
    {
        cid = 1 / cif;
    }

    /// <summary>
    /// Forwards the value to era; DestroyNt does the same through erb.
    /// </summary>
    internal unsafe static void DestroyNq(NativeLayouts.nq* value)
    {
        era(value);
    }

    internal unsafe static void DestroyNt(NativeLayouts.nt* value)
    {
        erb(value);
    }

    internal static void InitializeCiqSqrt()
    {
        ciq = Math.Sqrt(2);
    }

    internal static void InitializeCioInverse()
    {
        cio = 1 / ciq;
    }

    internal static void InitializeCkjSqrt()
    {
        ckj = Math.Sqrt(2);
    }

    internal static void InitializeCjnInverse()
    {
        cjn = 1 / ckj;
    }

    internal unsafe static void SetPrimitivePoint(MyPrimitiveCallback* callback, double x, double y)
    {
    }

    internal unsafe static void SetPrimitiveRect(MyPrimitiveCallback* callback, double x, double y, double z, double w)
    {
    }

    internal unsafe static void SetPrimitiveTexture(MyPrimitiveCallback* callback, NativeLayouts.NativeBlock21* texture)
    {
    }

    internal unsafe static void ResetPrimitive(MyPrimitiveCallback* callback)
    {
    }

    internal unsafe static void SetPrimitiveText(MyPrimitiveCallback* callback, NativeLayouts.MaxSizeBase* text)
    {
    }

    internal unsafe static void SetPrimitiveRotation(MyPrimitiveCallback* callback, double rotation)
    {
    }

    internal unsafe static void SetPrimitiveHeight(MyPrimitiveCallback* callback, double height)
    {
    }

    internal unsafe static void SetPrimitiveFont(MyPrimitiveCallback* callback, NativeLayouts.PathName* font)
    {
    }

    internal unsafe static void SetPrimitiveAlignment(MyPrimitiveCallback* callback, nvdb.util.PrimitiveCallback.HorizontalAlignment horizontalAlignment, nvdb.util.PrimitiveCallback.VerticalAlignment verticalAlignment, double relativeHOffset, double relativeVOffset)
    {
    }

    /// <summary>
    /// Retypes the visitor as DrawPolygonNVDBVisitor and passes it with surfaceSet to
    /// DrawPolygonElement, which reads the visitor's memory in that layout.
    /// </summary>
    internal unsafe static void DrawPolygonSurfaces(my_draw_polygon_visitor_reject_lines_and_points* visitor, nvdb.SurfaceSet* surfaceSet)
    {
        DrawPolygonElement((nvdb.util.DrawPolygonNVDBVisitor*)visitor, surfaceSet);
    }

    /// <summary>
    /// Destroys the list by retyping it as vl and running DisposeVl.
    /// </summary>
    internal unsafe static void DestroyVc(NativeLayouts.NativeBlock10* list)
    {
        DisposeVl((NativeLayouts.vl*)list);
    }

    /// <summary>
    /// Passes the same list address to ewd twice, typed once as vv and once as vz.
    /// </summary>
    internal unsafe static void ReleaseVb(NativeLayouts.NativeBlock05* list)
    {
        ewd((NativeLayouts.vv*)list, (NativeLayouts.vz*)list);
    }

    /// <summary>
    /// Retypes value as Point3D and forwards it to fwh.
    /// </summary>
    internal unsafe static void ReleasePoint3DExt(Quadri.Math.IntersectionExt.ve* value)
    {
        fwh((Quadri.Math.Point3D*)value);
    }

    internal unsafe static void DestroyUu(NativeLayouts.NativeBlock37* value)
    {
        euc(value);
    }

    /// <summary>
    /// Forwards to DestroyVgStorage, which frees the block referenced by the first field.
    /// </summary>
    internal unsafe static void DestroyVg(NativeLayouts.vg* value)
    {
        DestroyVgStorage(value);
    }

    internal unsafe static void DestroyVd(NativeLayouts.NativeBlock34* value)
    {
        eug(value);
    }

    internal unsafe static void DestroyVk(NativeLayouts.vk* value)
    {
        eui(value);
    }

    /// <summary>
    /// Tears down in a fixed order: euj runs first while the list is intact, then the proxy pointer
    /// in the first 8 bytes is read and that field is set to 0, and only then are the proxy's 16
    /// bytes released.
    /// </summary>
    internal unsafe static void DisposeVl(NativeLayouts.vl* list)
    {
        euj(list);
        // The proxy pointer is read after euj so it is still stored; zeroing the field before
        // delete leaves the list with no pointer to the released block.
        NativeLayouts._Container_proxy* proxy = *(NativeLayouts._Container_proxy**)list;
        *(long*)list = 0;
        delete((void*)proxy, 16);
    }

    internal unsafe static void DestroyVo(NativeLayouts.NativeBlock50* value)
    {
        eur(value);
    }

    /// <summary>
    /// Forwards target and _Val to etr.
    /// </summary>
    internal unsafe static void SetPolygonValue(NativeLayouts.NativeBlock35* target, Quadri.Math.Polygon2D* _Val)
    {
        etr(target, _Val);
    }

    internal unsafe static void DestroyFr(NativeLayouts.NativeBlock35* value)
    {
        euu(value);
    }

    internal unsafe static void DestroyVq(NativeLayouts.NativeBlock52* value)
    {
        eva(value);
    }

    /// <summary>
    /// Writes _Pnode into the first pointer-sized field of iterator and returns iterator itself;
    /// InitUyNode does the same with vu nodes.
    /// </summary>
    internal unsafe static NativeLayouts.vx* InitNodeList(NativeLayouts.vx* iterator, NativeLayouts.vr* _Pnode, NativeLayouts.vs* _Plist)
    {
        *(NativeLayouts.vr**)iterator = _Pnode;
        return iterator;
    }

    /// <summary>
    /// Passes the storage and the node pointer held in its first field to ewj, then releases that
    /// pointer's block with size 24, the same element size AllocateVr uses.
    /// </summary>
    internal unsafe static void DestroyVgStorage(NativeLayouts.vg* storage)
    {
        ewj((NativeLayouts.wf*)storage, *(NativeLayouts.vr**)storage);
        delete(*(void**)storage, 24);
    }

    internal unsafe static NativeLayouts.uy* InitUyNode(NativeLayouts.uy* iterator, NativeLayouts.vu* _Pnode, NativeLayouts.vv* _Plist)
    {
        *(NativeLayouts.vu**)iterator = _Pnode;
        return iterator;
    }

    internal unsafe static NativeLayouts.vz* CastToVz(NativeLayouts.va* allocator)
    {
        return (NativeLayouts.vz*)allocator;
    }

    internal unsafe static void RangeInitFt(NativeLayouts.NativeBlock31* buffer, Quadri.Math.LineString3D* _First, Quadri.Math.LineString3D* _Last)
    {
    }

    /// <summary>
    /// Returns storage for _Count elements of 24 bytes; the other Allocate members below repeat
    /// these steps with their own element size and bound.
    /// </summary>
    internal unsafe static NativeLayouts.vr* AllocateVr(NativeLayouts.wf* allocator, ulong _Count)
    {
        // 768614336404564650 is the largest count whose product with 24 fits in a ulong (2^64 / 24
        // ≈ 768614336404564650.7), so no count that passes can wrap at the multiplication below;
        // larger counts go to deh.
        if (_Count > 768614336404564650)
        {
            deh();
        }
        // Example: _Count 100 gives 2400 bytes and takes the @new path, while _Count 200 gives
        // 4800 bytes and takes dgf.
        ulong byteCount = _Count * 24;
        void* block;
        // Blocks of 4096 bytes or more go through dgf, and smaller non-zero sizes go through @new.
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            // A zero count yields null without calling either allocator, so callers receive null
            // for empty requests.
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.vr*)block;
    }

    internal unsafe static void RangeInitVd(NativeLayouts.NativeBlock34* buffer, Quadri.Math.Polygon2D** _First, Quadri.Math.Polygon2D** _Last)
    {
    }

    internal unsafe static NativeLayouts.vt* AllocateVt(NativeLayouts.wg* allocator, ulong _Count)
    {
        // 576460752303423487 is 2^59 − 1, the largest count for which _Count * 32 stays within a
        // ulong.
        if (_Count > 576460752303423487)
        {
            deh();
        }
        ulong byteCount = _Count * 32;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.vt*)block;
    }

    internal unsafe static void RangeInitVq(NativeLayouts.NativeBlock52* buffer, ulong* _First, ulong* _Last)
    {
    }

    internal unsafe static Quadri.Math.Triangle3D* AllocateTriangle3D(NativeLayouts.vw* allocator, ulong _Count)
    {
        // This is the bound for 104-byte Triangle3D elements: 2^64 / 104 ≈ 177372539170284150.2,
        // and 177372539170284150 * 104 still fits below 2^64.
        if (_Count > 177372539170284150)
        {
            deh();
        }
        // Example: 40 triangles need 4160 bytes, which crosses 4096 and goes to dgf; 39 need 4056
        // bytes and go to @new.
        ulong byteCount = _Count * 104;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (Quadri.Math.Triangle3D*)block;
    }

    internal unsafe static Quadri.Math.Polygon2D** AllocatePolygon2DPtr(NativeLayouts.vj* allocator, ulong _Count)
    {
        // 2305843009213693951 is 2^61 − 1, the largest count of 8-byte elements whose byte size
        // fits in a ulong; the other 8-byte allocators below share it.
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (Quadri.Math.Polygon2D**)block;
    }

    internal unsafe static NativeLayouts.vu* AllocateVu(NativeLayouts.vz* allocator, ulong _Count)
    {
        // This is the largest count of 40-byte elements whose size fits a ulong (2^64 / 40 ≈
        // 461168601842738790.4); AllocateXo uses the same bound.
        if (_Count > 461168601842738790)
        {
            deh();
        }
        // Example: 102 elements need 4080 bytes and go to @new, while 103 need 4120 bytes and go
        // to dgf.
        ulong byteCount = _Count * 40;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.vu*)block;
    }

    internal unsafe static my_draw_polygon_visitor_reject_lines_and_points.GridNode* AllocateGridNode(NativeLayouts.vy* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (my_draw_polygon_visitor_reject_lines_and_points.GridNode*)block;
    }

    internal unsafe static NativeLayouts.NativeBlock18* AllocateVn(NativeLayouts.wc* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.NativeBlock18*)block;
    }

    internal unsafe static Quadri.Math.Polygon2D* AllocatePolygon2D(NativeLayouts.gb* allocator, ulong _Count)
    {
        // This is the bound for 120-byte Polygon2D elements (2^64 / 120 ≈ 153722867280912930.1).
        if (_Count > 153722867280912930)
        {
            deh();
        }
        // Example: 34 polygons need 4080 bytes and use @new; 35 need 4200 bytes and use dgf.
        ulong byteCount = _Count * 120;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (Quadri.Math.Polygon2D*)block;
    }

    /// <summary>
    /// Forwards the range copy to eyh, with buffer retyped as LineStringBuffer, and returns eyh's
    /// result.
    /// </summary>
    internal unsafe static Quadri.Math.LineString3D* CopyLineStringRange(NativeLayouts.NativeBlock31* buffer, Quadri.Math.LineString3D* _First, Quadri.Math.LineString3D* _Last, Quadri.Math.LineString3D* _Dest)
    {
        return eyh(_First, _Last, _Dest, (NativeLayouts.LineStringBuffer*)buffer);
    }

    /// <summary>
    /// The allocator is not read; 512 ulongs need exactly 4096 bytes, which already takes dgf
    /// because the test below is &gt;=.
    /// </summary>
    internal unsafe static ulong* AllocateUlong(NativeLayouts.wd* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (ulong*)block;
    }

    internal unsafe static my_draw_polygon_visitor_reject_lines_and_points.GridNode** AllocateGridNodePtr(NativeLayouts.wh* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (my_draw_polygon_visitor_reject_lines_and_points.GridNode**)block;
    }

    /// <summary>
    /// DestroyWt and DestroyWv both retype their value as wu and forward it to eyr.
    /// </summary>
    internal unsafe static void DestroyWt(NativeLayouts.wt* value)
    {
        eyr((NativeLayouts.wu*)value);
    }

    internal unsafe static void DestroyWv(NativeLayouts.wv* value)
    {
        eyr((NativeLayouts.wu*)value);
    }

    internal static void InitializeCmkSqrt()
    {
        cmk = Math.Sqrt(2);
    }

    internal static void InitializeCmgInverse()
    {
        cmg = 1 / cmk;
    }

    /// <summary>
    /// Releases the block whose address sits in the first field of storage, passing size 8; when
    /// that field is null, delete is skipped.
    /// </summary>
    internal unsafe static void FreeUnsignedPointer(NativeLayouts.NativeBlock20* storage)
    {
        void* block = *(void**)storage;
        if (block != null)
        {
            delete(block, 8);
        }
    }

    internal unsafe static void RangeInitSr(NativeLayouts.NativeBlock42* buffer, int* _First, int* _Last)
    {
    }

    /// <summary>
    /// Uses 8-byte elements and the same bound as the other pointer-sized allocators.
    /// </summary>
    internal unsafe static NativeLayouts.NativeBlock20* AllocateXa(NativeLayouts.xb* allocator, ulong _Count)
    {
        if (_Count > 2305843009213693951)
        {
            deh();
        }
        ulong byteCount = _Count * 8;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.NativeBlock20*)block;
    }

    internal static void InitializeCmwSqrt()
    {
        cmw = Math.Sqrt(2);
    }

    internal static void InitializeCmrInverse()
    {
        cmr = 1 / cmw;
    }

    /// <summary>
    /// Turns the 64-bit value in the slot back into a GCHandle and returns its target as
    /// IDrawPrimitive. A null target returns null, and a target of another type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static IDrawPrimitive GetDrawPrimitive(xd* slot)
    {
        // The slot stores the handle's IntPtr as a long; a zeroed slot, as left by the Free
        // methods, makes this conversion throw InvalidOperationException.
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (IDrawPrimitive)handle.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeDrawPrimitiveHandle(xd* slot)
    {
        // Freeing releases the handle's hold on its target; zeroing the slot afterwards makes a
        // later read fail at conversion instead of using a released handle.
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static IDrawTexture GetDrawTexture(xf* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (IDrawTexture)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place, so the slot keeps the same handle
    /// value; the method returns the slot.
    /// </summary>
    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static xf* SetDrawTexture(xf* slot, IDrawTexture t)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Target = t;
        return slot;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeDrawTextureHandle(xf* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    /// <summary>
    /// Creates a normal handle with a null target and stores it in the slot, so GetDrawTexture
    /// returns null until SetDrawTexture runs. The handle must later be released with
    /// FreeDrawTextureHandle, or it is never freed.
    /// </summary>
    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static xf* AllocateDrawTextureHandle(xf* slot)
    {
        GCHandle handle = GCHandle.Alloc(null);
        *(long*)slot = ((IntPtr)handle).ToInt64();
        return slot;
    }

    /// <summary>
    /// Same slot protocol as the texture slot, for IDrawTextPrimitive.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static IDrawTextPrimitive GetDrawTextPrimitive(xg* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (IDrawTextPrimitive)handle.Target;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static xg* SetDrawTextPrimitive(xg* slot, IDrawTextPrimitive t)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Target = t;
        return slot;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeDrawTextPrimitiveHandle(xg* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static xg* AllocateDrawTextPrimitiveHandle(xg* slot)
    {
        GCHandle handle = GCHandle.Alloc(null);
        *(long*)slot = ((IntPtr)handle).ToInt64();
        return slot;
    }

    /// <summary>
    /// Same slot protocol for IDrawBasicPrimitive through GcHandleSlot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static IDrawBasicPrimitive GetDrawBasicPrimitive(GcHandleSlot* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (IDrawBasicPrimitive)handle.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static GcHandleSlot* SetDrawBasicPrimitive(GcHandleSlot* slot, IDrawBasicPrimitive t)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Target = t;
        return slot;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeDrawBasicPrimitiveHandle(GcHandleSlot* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static GcHandleSlot* AllocateDrawBasicPrimitiveHandle(GcHandleSlot* slot)
    {
        GCHandle handle = GCHandle.Alloc(null);
        *(long*)slot = ((IntPtr)handle).ToInt64();
        return slot;
    }

    /// <summary>
    /// Allocates a second, independent handle to the source's target instead of copying the handle
    /// value, so freeing either slot leaves the other usable; the source slot is unchanged.
    /// </summary>
    [SpecialName]
    internal unsafe static xd* CopyGcHandle(xd* slot, xd* source)
    {
        GCHandle sourceHandle = (GCHandle)((IntPtr)(*(long*)source));
        GCHandle copiedHandle = GCHandle.Alloc(sourceHandle.Target);
        *(long*)slot = ((IntPtr)copiedHandle).ToInt64();
        return slot;
    }

    internal static void InitializeCoaSqrt()
    {
        coa = Math.Sqrt(2);
    }

    internal static void InitializeCnyInverse()
    {
        cny = 1 / coa;
    }

    internal static void InitializeCokSqrt()
    {
        cok = Math.Sqrt(2);
    }

    internal static void InitializeCofInverse()
    {
        cof = 1 / cok;
    }

    internal static void InitializeCorSqrt()
    {
        cor = Math.Sqrt(2);
    }

    internal static void InitializeCopInverse()
    {
        cop = 1 / cor;
    }

    /// <summary>
    /// Passes the same address to fcp twice, typed once as xn and once as xp.
    /// </summary>
    internal unsafe static void DestroyXk(NativeLayouts.xk* value)
    {
        fcp((NativeLayouts.xn*)value, (NativeLayouts.xp*)value);
    }

    /// <summary>
    /// DestroyXs and DestroyXu both retype their value as xt and forward it to fdb.
    /// </summary>
    internal unsafe static void DestroyXs(NativeLayouts.xs* value)
    {
        fdb((NativeLayouts.xt*)value);
    }

    internal unsafe static NativeLayouts.xo* AllocateXo(NativeLayouts.xp* allocator, ulong _Count)
    {
        if (_Count > 461168601842738790)
        {
            deh();
        }
        ulong byteCount = _Count * 40;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (NativeLayouts.xo*)block;
    }

    /// <summary>
    /// For 4-byte int elements, 4611686018427387903 is 2^62 − 1; 1024 ints need exactly 4096 bytes
    /// and take dgf.
    /// </summary>
    internal unsafe static int* AllocateIntArray(NativeLayouts.ss* allocator, ulong _Count)
    {
        if (_Count > 4611686018427387903)
        {
            deh();
        }
        ulong byteCount = _Count * 4;
        void* block;
        if (byteCount >= 4096)
        {
            block = dgf(byteCount);
        }
        else
        {
            if (byteCount == 0)
            {
                block = null;
            }
            else
            {
                block = @new(byteCount);
            }
        }
        return (int*)block;
    }

    internal unsafe static void DestroyXu(NativeLayouts.xu* value)
    {
        fdb((NativeLayouts.xt*)value);
    }

    internal static void InitializeCoySqrt()
    {
        coy = Math.Sqrt(2);
    }

    internal static void InitializeCowInverse()
    {
        cow = 1 / coy;
    }

    internal static void InitializeCpiSqrt()
    {
        cpi = Math.Sqrt(2);
    }

    internal static void InitializeCpdInverse()
    {
        cpd = 1 / cpi;
    }

    /// <summary>
    /// Reads the slot's handle target as AlignmentAnnotationsDrawingInfo; it is paired with
    /// FreeAlignmentDrawingInfoHandle, which frees and zeroes the slot.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static AlignmentAnnotationsDrawingInfo GetAlignmentDrawingInfo(xw* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (AlignmentAnnotationsDrawingInfo)handle.Target;
    }

    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeAlignmentDrawingInfoHandle(xw* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    /// <summary>
    /// Passes the stream base to gju with two fixed values and returns the same pointer it
    /// received.
    /// </summary>
    internal unsafe static NativeLayouts.ios_base* ConfigureStreamFlags(NativeLayouts.ios_base* _Iosbase)
    {
        gju(_Iosbase, 8192, 12288);
        return _Iosbase;
    }

    internal static void InitializeCqqSqrt()
    {
        cqq = Math.Sqrt(2);
    }

    internal static void InitializeCqiInverse()
    {
        cqi = 1 / cqq;
    }

    /// <summary>
    /// Retypes the alignment visitor as NVDBVisitor and forwards it, with the attribute set, to
    /// fwc.
    /// </summary>
    internal unsafe static void ApplyVisitorSpatialAttributes(MyAlignmentVisitor* visitor, nvdb.SpatialAttributeSet* spatialAttrs)
    {
        fwc((nvdb.util.NVDBVisitor*)visitor, spatialAttrs);
    }

    internal unsafe static void DestroyXy(NativeLayouts.NativeBlock27* value)
    {
        few(value);
    }

    internal unsafe static void DestroyXz(NativeLayouts.NativeBlock26* value)
    {
        fex(value);
    }

    /// <summary>
    /// Uses the same get and free slot pair for AlignmentRenderHandlerBase; GetLineRenderHandler
    /// and FreeLineRenderHandler follow the same form.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static AlignmentRenderHandlerBase GetAlignmentRenderHandler(ya* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (AlignmentRenderHandlerBase)handle.Target;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeAlignmentRenderHandler(ya* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static LineRenderHandlerBase GetLineRenderHandler(yb* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        return (LineRenderHandlerBase)handle.Target;
    }

    [DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void FreeLineRenderHandler(yb* slot)
    {
        GCHandle handle = (GCHandle)((IntPtr)(*(long*)slot));
        handle.Free();
        *(long*)slot = 0;
    }

    /// <summary>
    /// Builds a flag set from _Mode bit by bit; bits of _Mode other than 1, 2, 4 and 8 are ignored.
    /// </summary>
    internal static int ComputeOpenModeFlags(int _Mode)
    {
        // The result starts at 0 when bit 1 is set, and at 4 otherwise.
        int flags = (_Mode & 1) != 0 ? 0 : 4;
        // A clear bit 2 adds 2. Example: _Mode 1 gives 0 | 2 = 2, _Mode 2 gives 4, and _Mode 3
        // gives 0.
        if ((_Mode & 2) == 0)
        {
            flags = flags | 2;
        }
        // Bit 8 maps to the same value 8, while bit 4 below maps to 16. Example: _Mode 12 gives 4
        // | 2 | 8 | 16 = 30.
        if ((_Mode & 8) != 0)
        {
            flags = flags | 8;
        }
        if ((_Mode & 4) != 0)
        {
            flags = flags | 16;
        }
        return flags;
    }

    internal static void InitializeCshSqrt()
    {
        csh = Math.Sqrt(2);
    }

    internal static void InitializeCsbInverse()
    {
        csb = 1 / csh;
    }

    internal static void InitializeCsxSqrt()
    {
        csx = Math.Sqrt(2);
    }

    internal static void InitializeCsrInverse()
    {
        csr = 1 / csx;
    }

    internal static void InitializeCteSqrt()
    {
        cte = Math.Sqrt(2);
    }

    internal static void InitializeCtcInverse()
    {
        ctc = 1 / cte;
    }

    internal static void InitializeCtkSqrt()
    {
        ctk = Math.Sqrt(2);
    }

    internal static void InitializeCtiInverse()
    {
        cti = 1 / ctk;
    }

    internal static void InitializeCtqSqrt()
    {
        ctq = Math.Sqrt(2);
    }

    internal static void InitializeCtoInverse()
    {
        cto = 1 / ctq;
    }

    /// <summary>
    /// Sets cty to the square root of 2, about 1.41421.
    /// </summary>
    internal static void InitializeCtySqrt()
    {
        cty = Math.Sqrt(2);
    }
}
