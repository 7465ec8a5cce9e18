/*
 * Static helpers that let managed code work with native memory through raw pointers. The main
 * groups are: array allocation with an overflow guard, reads and writes of the pointer-sized slot
 * at offset 0 of a block, construct and destroy wrappers that cast their pointer and forward to
 * other members, storage of a GCHandle inside a native slot, and a recursive cleanup of ".shm"
 * cache files. Every allocator turns a count into a byte size and sends sizes of 4096 bytes or
 * more to dgf and smaller nonzero sizes to @new. Several pairs depend on each other: InitSqrtTwo
 * must run before InitInverseSqrtTwo, and FreeGCHandle zeroes the slot that GetGCHandleTarget
 * reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using log4net;

// これらはC/C++リソースをC#フレームワークで使用するのに必要なメソッドの実装です。
internal unsafe partial class Module1
{
    /// <summary>
    /// Does nothing: neither the visitor nor the surface set is read or changed.
    /// </summary>
    internal static void ResetDrawTextState(nvdb.util.DrawTextNVDBVisitor* visitor, nvdb.SurfaceSet* surfaces)
    {
    }

    /// <summary>
    /// Hands the block pointer to dvq as it is, with no null check at this level.
    /// </summary>
    internal static void ReleaseBuffer(NativeLayouts.NativeBlock48* buffer)
    {
        dvq(buffer);
    }

    /// <summary>
    /// Frees the pointer held in the first slot of the buffer, but only when that pointer is
    /// nonzero. The slot is left holding the old address afterwards.
    /// </summary>
    internal static void ReleaseIfAllocated(NativeLayouts.im* buffer)
    {
        ulong address;

        // The first 8 bytes of the buffer are read as the address of the owned memory.
        address = (ulong)*(long*)buffer; // [+0]
        // A zero address means nothing was allocated, so dvq is skipped. This makes a call on an
        // empty buffer a no-op.
        if (address != 0)
        {
            dvq(address);
        }
    }

    /// <summary>
    /// Returns uninitialized storage for _Count 32-byte elements; the allocator argument is never
    /// read. The same pattern appears in every Allocate*Array method, with only the element size
    /// and the count limit changing.
    /// </summary>
    internal static NativeLayouts.PathName* AllocateNodeArray(NativeLayouts.io* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        // 576460752303423487 is 2^59-1, the largest count whose size times 32 still fits in a
        // ulong (2^64-32). Any larger count goes to deh before the multiplication could wrap.
        if (_Count > 576460752303423487ul)
        {
            deh();
        }
        // Example: _Count 3 gives 96 bytes, and _Count 200 gives 6400 bytes.
        size = _Count * 32ul; // 32==0x20
        // Sizes of 4096 bytes or more go to dgf, so 6400 goes there; smaller nonzero sizes go to
        // @new, so 96 goes there. A count of 0 allocates nothing and returns null.
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.PathName*)memory;
    }

    /// <summary>
    /// Returns _Where unchanged and ignores _Size. The caller's memory serves as the target, and
    /// nothing is allocated.
    /// </summary>
    internal static void* ForwardPointer(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Always returns null, whatever iterator is passed.
    /// </summary>
    internal static NativeLayouts._Container_base0* NullContainer(NativeLayouts._Iterator_base0* iterator)
    {
        return null;
    }

    /// <summary>
    /// Clears the first 8 bytes of the container and returns the same pointer, so the call can be
    /// chained.
    /// </summary>
    internal static NativeLayouts._Container_base12* ResetContainer(NativeLayouts._Container_base12* container)
    {
        *(long*)container = 0;

        return container;
    }

    /// <summary>
    /// DisposeIterator and DisposeContainer below both have empty bodies and touch no memory.
    /// </summary>
    internal static void DisposeIterator(NativeLayouts._Iterator_base12* iterator)
    {
    }

    internal static void DisposeContainer(NativeLayouts._Container_base12* container)
    {
    }

    /// <summary>
    /// Stores √2 (about 1.4142) in the shared field bip, which InitInverseSqrtTwo reads.
    /// </summary>
    internal static void InitSqrtTwo()
    {
        bip = Math.Sqrt(2.0);
    }

    /// <summary>
    /// The order of calls matters here. bbc becomes 1/√2 (about 0.7071) only if InitSqrtTwo has
    /// already stored √2 in bip; otherwise it is derived from whatever bip holds.
    /// </summary>
    internal static void InitInverseSqrtTwo()
    {
        bbc = 1 / bip;
    }

    /* キャッシュファイルを削除 */
    internal static void deleteShmFiles(string cachePath)
    {
        // This outer try covers listing the directories. A missing or unreadable cachePath is
        // logged and ends this level only; deeper levels have their own try.
        try
        {
            foreach (var directory in Directory.GetDirectories(cachePath))
            {
                foreach (var file in Directory.GetFiles(directory))
                {
                    // A name like "tile.shm.version" matches the second test; "tile.shm.bak"
                    // matches neither test and is kept.
                    if (file.EndsWith(".shm") || file.EndsWith(".shm.version"))
                    {
                        // A failure on one file is logged by its message and the loop moves on, so
                        // a single locked file does not stop the rest of the cleanup.
                        try
                        {
                            File.Delete(file);
                        }
                        catch (System.Exception ex)
                        {
                            LogManager.GetLogger("RenderPlugin::TerrainModel").Error(ex.Message);
                        }
                    }
                }
                // Recurses after the files of the current directory are handled. Each nested call
                // has its own try, so a failure deep down does not end this level's loop over the
                // remaining siblings.
                deleteShmFiles(directory);
            }
        }
        catch (System.Exception ex)
        {
            // Only ex.Message is logged, under the same logger name as the per-file errors; the
            // stack trace is not recorded.
            LogManager.GetLogger("RenderPlugin::TerrainModel").Error(ex.Message);
        }
    }

    [SecuritySafeCritical]
    internal static object GetGCHandleTarget(kd* holder)
    {
        // The holder's first 8 bytes store a GCHandle as its IntPtr form; that form is turned back
        // into a handle here.
        IntPtr ptr = new IntPtr(*(long*)holder); // [+0]
        GCHandle handle = (GCHandle)ptr;
        // Returns the object the handle refers to. The handle stays allocated, so FreeGCHandle
        // must still be called to release it.
        object value = handle.Target;

        return value;
    }

    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static void FreeGCHandle(kd* holder)
    {
        // Reads the same 8-byte slot that GetGCHandleTarget uses.
        IntPtr ptr = new IntPtr(*(long*)holder);
        GCHandle handle = (GCHandle)ptr;
        // After the handle is freed, the slot is set to 0 so the stored IntPtr no longer refers to
        // the released handle.
        handle.Free();
        *(long*)holder = 0;
    }

    /// <summary>
    /// Keeps only the low 8 bits of the int and reads them as signed. For example, 65 gives 65, 200
    /// gives -56 and 0x1FF gives -1.
    /// </summary>
    internal static sbyte ReadSByte(int* _Meta)
    {
        sbyte value = (sbyte)(*_Meta);
        return value;
    }

    /// <summary>
    /// DestroyBlock04, DestroyBlock03, DestroyLg, DestroyLh and DestroyLj each reinterpret the
    /// block as another layout type and forward it to a matching member (gdl, gdh, gdg, gdf, gdk).
    /// </summary>
    internal static void DestroyBlock04(NativeLayouts.NativeBlock04* block)
    {
        gdl((NativeLayouts.ms*)block);
    }

    internal static void DestroyBlock03(NativeLayouts.NativeBlock03* block)
    {
        gdh((NativeLayouts.mi*)block);
    }

    internal static void DestroyLg(NativeLayouts.lg* block)
    {
        gdg((NativeLayouts.mh*)block);
    }

    internal static void DestroyLh(NativeLayouts.lh* block)
    {
        gdf((NativeLayouts.mg*)block);
    }

    internal static void DestroyLj(NativeLayouts.lj* block)
    {
        gdk((NativeLayouts.mo*)block);
    }

    /// <summary>
    /// Returns _Val unchanged. This method and the many Unwrap, Forward, Pass and Return methods
    /// below are identity functions that only pass a pointer through.
    /// </summary>
    internal static sbyte* UnwrapCharPointer(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Indexes an array of 40-byte elements whose base address is stored in the block's first 8
    /// bytes. For example, a base of 0x1000 and _Pos 3 give 0x1000 + 120 = 0x1078. No bounds check
    /// is made, so the caller must keep _Pos inside the array.
    /// </summary>
    internal static mwCore.ma* GetMaAt(NativeLayouts.NativeBlock47* block, ulong _Pos)
    {
        return (mwCore.ma*)(*(long*)block + (long)(_Pos * 40ul)); // 40==0x28
    }

    /// <summary>
    /// ReleaseBlock47, 45, 46, 44 and 43 pass the whole block pointer to ebf, ebi, ebl, ebn and ebu
    /// in turn.
    /// </summary>
    internal static void ReleaseBlock47(NativeLayouts.NativeBlock47* block)
    {
        ebf(block);
    }

    internal static void ReleaseBlock45(NativeLayouts.NativeBlock45* block)
    {
        ebi(block);
    }

    internal static void ReleaseBlock46(NativeLayouts.NativeBlock46* block)
    {
        ebl(block);
    }

    internal static void ReleaseBlock44(NativeLayouts.NativeBlock44* block)
    {
        ebn(block);
    }

    /// <summary>
    /// Uses the same arithmetic as GetMaAt, also with 40-byte elements: base at offset 0 plus _Pos
    /// × 40.
    /// </summary>
    internal static mwCache.jc.CacheNode* GetCacheNodeAt(NativeLayouts.NativeBlock43* block, ulong _Pos)
    {
        return (mwCache.jc.CacheNode*)(*(long*)block + (long)(_Pos * 40ul)); // 40==0x28
    }

    internal static void ReleaseBlock43(NativeLayouts.NativeBlock43* block)
    {
        ebu(block);
    }

    internal static NativeLayouts.mq* UnwrapMq(NativeLayouts.mq* value)
    {
        return value;
    }

    /// <summary>
    /// Returns -1, the sentinel value that NormalizeIndex maps to 0.
    /// </summary>
    internal static int GetNoPosition()
    {
        return -1;
    }

    /// <summary>
    /// Maps the sentinel -1 to 0 and passes every other value through unchanged. For example, -1
    /// gives 0, 5 gives 5 and -2 gives -2.
    /// </summary>
    internal static int NormalizeIndex(int* _Meta)
    {
        int value = *_Meta;
        int num;

        if (value == -1)
        {
            num = 0;
        }
        else
        {
            num = value;
        }

        return num;
    }

    /// <summary>
    /// Compares the two ints the pointers refer to, not the pointers themselves. The result is
    /// marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IntEquals(int* _Left, int* _Right)
    {
        bool value;

        value = *_Left == *_Right;

        return value;
    }

    /// <summary>
    /// Converts through byte, so negative chars map to 128 to 255. For example, -1 gives 255 and 65
    /// gives 65.
    /// </summary>
    internal static int ToByte(sbyte* _Ch)
    {
        return (byte)*_Ch;
    }

    /// <summary>
    /// Compares the two pointed-to chars by their signed values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CharEquals(sbyte* _Left, sbyte* _Right)
    {
        return (*_Left == *_Right);
    }

    internal static void DisposeMu(NativeLayouts.mu* pFirst)
    {
    }

    /// <summary>
    /// Reinterprets mv as ne and calls gdp on it.
    /// </summary>
    internal static void DestroyMv(mwCore.mv* value)
    {
        gdp((mwCore.ne*)value);
    }

    /// <summary>
    /// Fills target by passing it to gdv as an nr with both parts, then returns target. ConstructRs
    /// further down uses the same gdv call.
    /// </summary>
    internal static NativeLayouts.lr* ConstructLr(NativeLayouts.lr* target, NativeLayouts.mw* first, NativeLayouts.mx* second)
    {
        gdv((NativeLayouts.nr*)target, first, second);
        return target;
    }

    /// <summary>
    /// Reinterprets the value as a Designation for gfx. DestroyLu does the same with an lu pointer.
    /// </summary>
    internal static void DestroyMy(NativeLayouts.my* value)
    {
        gfx((mwGIS.Designation*)value);
    }

    /// <summary>
    /// Always runs gdw on the object first. It frees the 0x28 (40) bytes only when bit 0 of flags
    /// is set: flags 1 or 3 free the memory, while flags 0 or 2 do not.
    /// </summary>
    internal static void* DeleteLz(mwCore.lz* value, uint flags)
    {
        gdw(value);

        if ((flags & 0x1) == 1)
        {
            delete((void*)value, 0x28);
        }

        // Returns the original pointer in both cases.
        return value;
    }

    internal static void DisposeMz(NativeLayouts.mz* value)
    {
    }

    internal static NativeLayouts.ly* UnwrapLy(NativeLayouts.ly* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.lu* UnwrapLu(NativeLayouts.lu* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.li* UnwrapLi(NativeLayouts.li* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Allocates 56-byte elements. 329406144173384850 is floor((2^64-1)/56), the largest count
    /// whose byte size does not wrap. MaxNodeCount reports this same limit for the nv allocator.
    /// </summary>
    internal static NativeLayouts.md* AllocateMdArray(NativeLayouts.nv* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 329406144173384850ul)
        {
            deh();
        }
        size = _Count * 56ul; // 56==0x38
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.md*)memory;
    }

    internal static NativeLayouts.nw* UnwrapNw(NativeLayouts.nw* value)
    {
        return value;
    }

    /// <summary>
    /// Copies the 8-byte value at offset 0 from source into target; source is left unchanged.
    /// MoveBlock44 below does the same.
    /// </summary>
    internal static NativeLayouts.nx* MoveBlock45(NativeLayouts.NativeBlock45* source, NativeLayouts.nx* target)
    {
        *(long*)target = *(long*)source; // [+0]

        return target;
    }

    internal static NativeLayouts.oh* MoveBlock44(NativeLayouts.NativeBlock44* source, NativeLayouts.oh* target)
    {
        *(long*)target = *(long*)source; // [+0]

        return target;
    }

    internal static NativeLayouts.ol* UnwrapOl(NativeLayouts.ol* value)
    {
        return value;
    }

    /// <summary>
    /// Follows the same pattern as DeleteLz with a 0x80 (128-byte) object: ged runs first, and the
    /// memory is freed only when bit 0 of flags is set.
    /// </summary>
    internal static void* DeleteCacheInfo(mwCache.jc.CacheInfo* info, uint flags)
    {
        ged(info);

        if ((flags & 0x1) == 1)
        {
            delete((void*)info, 0x80);
        }

        return info;
    }

    /// <summary>
    /// ConstructLt, Nb, Lx, Nk and Na each cast target to another layout, pass it with both
    /// arguments to one member (gee, geb, gef, gec, gea), and return target.
    /// </summary>
    internal static NativeLayouts.lt* ConstructLt(NativeLayouts.lt* target, NativeLayouts.ou* first, NativeLayouts.ov* second)
    {
        gee((NativeLayouts.pj*)target, first, second);
        return target;
    }

    internal static NativeLayouts.nb* ConstructNb(NativeLayouts.nb* target, NativeLayouts.ow* first, NativeLayouts.ob* second)
    {
        geb((NativeLayouts.pb*)target, first, second);
        return target;
    }

    internal static NativeLayouts.lx* ConstructLx(NativeLayouts.lx* target, NativeLayouts.oj* first, NativeLayouts.ox* second)
    {
        gef((NativeLayouts.pl*)target, first, second);
        return target;
    }

    internal static NativeLayouts.nk* ConstructNk(NativeLayouts.nk* target, NativeLayouts.oy* first, NativeLayouts.op* second)
    {
        gec((NativeLayouts.pe*)target, first, second);
        return target;
    }

    internal static NativeLayouts.na* ConstructNa(NativeLayouts.na* target, NativeLayouts.ot* first, NativeLayouts.os* second)
    {
        gea((NativeLayouts.pa*)target, first, second);
        return target;
    }

    internal static NativeLayouts.nn* UnwrapNn(NativeLayouts.nn* _Val)
    {
        return _Val;
    }

    internal static mwCache.jw* UnwrapCacheEntry(mwCache.jw* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Steps the stored address forward by 0x20 (32) bytes, one 32-byte jw entry, the same size
    /// AllocateCacheEntries uses. For example, 0x2000 becomes 0x2020.
    /// </summary>
    internal static NativeLayouts.oh* AdvanceOh(NativeLayouts.oh* iterator)
    {
        *(long*)iterator = *(long*)iterator + 0x20;
        return iterator;
    }

    /// <summary>
    /// Reads the address stored in the iterator. PeekCacheEntry below reads exactly the same slot.
    /// </summary>
    internal static mwCache.jw* ReadCacheEntry(NativeLayouts.oh* iterator)
    {
        mwCache.jw* value = (mwCache.jw*)*(long*)iterator; // [+0]
        return value;
    }

    internal static mwCache.jw* PeekCacheEntry(NativeLayouts.oh* iterator)
    {
        mwCache.jw* value = (mwCache.jw*)*(long*)iterator; // [+0]
        return value;
    }

    /// <summary>
    /// Compares the 8-byte values stored at offset 0 of each operand, not the operand pointers
    /// themselves; the result is true when they differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NotEqualPointers(NativeLayouts.pd* _Left, NativeLayouts.pd* _Right)
    {
        bool value;
        value = (*(long*)_Left != *(long*)_Right) != false; // [+0]
        return value;
    }

    internal static NativeLayouts.pf* UnwrapPf(NativeLayouts.pf* value)
    {
        return value;
    }

    internal static NativeLayouts.pk* UnwrapPk(NativeLayouts.pk* value)
    {
        return value;
    }

    internal static NativeLayouts.nv* ToNv(NativeLayouts.pm* value)
    {
        return (NativeLayouts.nv*)value;
    }

    internal static NativeLayouts.nz* ToNz(NativeLayouts.pn* value)
    {
        return (NativeLayouts.nz*)value;
    }

    internal static NativeLayouts.oc* ToOc(NativeLayouts.po* value)
    {
        return (NativeLayouts.oc*)value;
    }

    internal static NativeLayouts.of* ToOf(NativeLayouts.pp* value)
    {
        return (NativeLayouts.of*)value;
    }

    internal static NativeLayouts.pr* ToPr(NativeLayouts.NativeBlock44* value)
    {
        return (NativeLayouts.pr*)value;
    }

    /// <summary>
    /// Returns the same limit that AllocateCacheEntries checks for this allocator type, 2^59-1
    /// entries of 32 bytes.
    /// </summary>
    internal static ulong MaxProxyCount(NativeLayouts.pr* _Al)
    {
        return 576460752303423487ul;
    }

    /// <summary>
    /// Allocates room for 32-byte jw entries, the step size used by AdvanceOh. A count above 2^59-1
    /// goes to deh.
    /// </summary>
    internal static mwCache.jw* AllocateCacheEntries(NativeLayouts.pr* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 576460752303423487ul)
        {
            deh();
        }
        size = _Count * 32ul; // 32==0x20
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (mwCache.jw*)memory;
    }

    internal static NativeLayouts.pt* ToPt(NativeLayouts.ps* value)
    {
        return (NativeLayouts.pt*)value;
    }

    internal static NativeLayouts.om* ToOm(NativeLayouts.pv* value)
    {
        return (NativeLayouts.om*)value;
    }

    internal static NativeLayouts.oq* ToOq(NativeLayouts.pw* value)
    {
        return (NativeLayouts.oq*)value;
    }

    /// <summary>
    /// ConstructNm and ConstructQd both call gej with a qa view of target.
    /// </summary>
    internal static NativeLayouts.nm* ConstructNm(NativeLayouts.nm* target, NativeLayouts.np* first, NativeLayouts.pg* second)
    {
        gej((NativeLayouts.qa*)target, first, second);
        return target;
    }

    /// <summary>
    /// Passes the offset and container straight to gei with target viewed as pz. ConstructMu does
    /// the same with ecf and an mz view.
    /// </summary>
    internal static NativeLayouts.jo* ConstructJo(NativeLayouts.jo* target, ulong offset, NativeLayouts._Container_base12* container)
    {
        gei((NativeLayouts.pz*)target, offset, container);
        return target;
    }

    internal static NativeLayouts.mu* ConstructMu(NativeLayouts.mu* target, ulong offset, NativeLayouts._Container_base12* container)
    {
        ecf((NativeLayouts.mz*)target, offset, container);
        return target;
    }

    internal static NativeLayouts.ok* ConstructOk(NativeLayouts.ok* target, NativeLayouts.oj* first, NativeLayouts.ox* second)
    {
        gef((NativeLayouts.pl*)target, first, second);
        return target;
    }

    internal static NativeLayouts.qc* ToQc(NativeLayouts.qb* value)
    {
        return (NativeLayouts.qc*)value;
    }

    internal static NativeLayouts.ph* ToPh(NativeLayouts.qe* value)
    {
        return (NativeLayouts.ph*)value;
    }

    internal static NativeLayouts.qg* ToQg(NativeLayouts.qf* value)
    {
        return (NativeLayouts.qg*)value;
    }

    internal static NativeLayouts.pr* ToPrFromQj(NativeLayouts.qj* value)
    {
        return (NativeLayouts.pr*)value;
    }

    /// <summary>
    /// Allocates 8-byte slots. 2305843009213693951 is 2^61-1, the largest count that fits in a
    /// ulong after being multiplied by 8. MaxPtCount reports this limit.
    /// </summary>
    internal static NativeLayouts.ok* AllocateOkArray(NativeLayouts.pt* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 2305843009213693951ul)
        {
            deh();
        }
        size = _Count * 8ul; // 8==0x8
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.ok*)memory;
    }

    internal static NativeLayouts.pu* ToPu(NativeLayouts.ql* value)
    {
        return (NativeLayouts.pu*)value;
    }

    internal static NativeLayouts.qd* ConstructQd(NativeLayouts.qd* target, NativeLayouts.np* first, NativeLayouts.pg* second)
    {
        gej((NativeLayouts.qa*)target, first, second);
        return target;
    }

    internal static NativeLayouts.qh* ConstructQh(NativeLayouts.qh* target, NativeLayouts.ou* first, NativeLayouts.ov* second)
    {
        gee((NativeLayouts.pj*)target, first, second);
        return target;
    }

    /// <summary>
    /// AllocateQdArray and AllocateQhArray use the same 8-byte element size and the same limit as
    /// AllocateOkArray.
    /// </summary>
    internal static NativeLayouts.qd* AllocateQdArray(NativeLayouts.qc* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 2305843009213693951ul)
        {
            deh();
        }
        size = _Count * 8ul; // 8==0x8
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.qd*)memory;
    }

    internal static NativeLayouts.qh* AllocateQhArray(NativeLayouts.qg* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 2305843009213693951ul)
        {
            deh();
        }
        size = _Count * 8ul; // 8==0x8
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.qh*)memory;
    }

    internal static NativeLayouts.qi* ToQi(NativeLayouts.qm* value)
    {
        return (NativeLayouts.qi*)value;
    }

    internal static NativeLayouts.oj* AllocateOjArray(NativeLayouts.pu* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 209622091746699450ul)
        {
            deh();
        }
        size = _Count * 88ul; // 88==0x58
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.oj*)memory;
    }

    /// <summary>
    /// AllocateNpArray and AllocateOuArray repeat the 32-byte rule; MaxPhCount and MaxQiCount
    /// report their limit.
    /// </summary>
    internal static NativeLayouts.np* AllocateNpArray(NativeLayouts.ph* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 576460752303423487ul)
        {
            deh();
        }
        size = _Count * 32ul; // 32==0x20
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.np*)memory;
    }

    internal static NativeLayouts.ou* AllocateOuArray(NativeLayouts.qi* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 576460752303423487ul)
        {
            deh();
        }
        size = _Count * 32ul; // 32==0x20
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.ou*)memory;
    }

    /// <summary>
    /// Returns whatever hzr returns for the stream and the PathName it reads into.
    /// </summary>
    internal static NativeLayouts.da* ExtractPathName(NativeLayouts.da* _Istr, NativeLayouts.PathName* _Str)
    {
        return hzr(_Istr, _Str);
    }

    internal static mwGIS.ju* UnwrapJu(mwGIS.ju* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The tag parameter is never read; only target, viewed as nu, reaches gfa.
    /// </summary>
    internal static NativeLayouts.pm* ConstructPm(NativeLayouts.pm* target, NativeLayouts._Zero_then_variadic_args_t tag)
    {
        gfa((NativeLayouts.nu*)target);
        return target;
    }

    /// <summary>
    /// Returns the char pointer stored in the iterator's first 8 bytes.
    /// </summary>
    internal static sbyte* DereferenceMt(NativeLayouts.mt* _It)
    {
        return (sbyte*)*(long*)_It; // [+0]
    }

    /// <summary>
    /// Returns the slot that holds the larger address, comparing the addresses as unsigned numbers.
    /// On a tie it returns _Left.
    /// </summary>
    internal static sbyte** MaxPointer(sbyte** _Left, sbyte** _Right)
    {
        return ((ulong)*(long*)_Left >= (ulong)*(long*)_Right) ? _Left : _Right;
    }

    internal static NativeLayouts.kv* UnwrapKv(NativeLayouts.kv* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies one pointer-sized value from source into _Obj. The Copy*Pointer and Assign*Pointer
    /// methods all follow this pattern.
    /// </summary>
    internal static void CopyMdPointer(NativeLayouts.md** _Obj, NativeLayouts.md** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static mwGIS.Designation* UnwrapDesignation(mwGIS.Designation* _Arg)
    {
        return _Arg;
    }

    internal static mwCore.ml* DereferenceNx(NativeLayouts.nx* _It)
    {
        mwCore.ml* value = (mwCore.ml*)*(long*)_It; // [+0]
        return value;
    }

    internal static NativeLayouts.de* UnwrapDe(NativeLayouts.de* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.ly* ForwardLy(NativeLayouts.ly* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.lu* ForwardLu(NativeLayouts.lu* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.li* ForwardLi(NativeLayouts.li* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.ov* ForwardOv(NativeLayouts.ov* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.lb* ForwardLb(NativeLayouts.lb* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.ny* ForwardNy(NativeLayouts.ny* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// ConstructQs, Qt, Qu, Qy and Rd read *args into a local that is never used and do not touch
    /// _Val1. Only target, cast to another layout, reaches the forwarded call.
    /// </summary>
    internal static NativeLayouts.qs* ConstructQs(NativeLayouts.qs* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.oa* _Val1, NativeLayouts._Zero_then_variadic_args_t* args)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        gfi((NativeLayouts.ny*)target);
        return target;
    }

    internal static NativeLayouts.ob* ForwardOb(NativeLayouts.ob* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.qt* ConstructQt(NativeLayouts.qt* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.od* _Val1, NativeLayouts._Zero_then_variadic_args_t* args)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        gfj((NativeLayouts.ob*)target);
        return target;
    }

    internal static NativeLayouts.oe* ForwardOe(NativeLayouts.oe* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.qu* ConstructQu(NativeLayouts.qu* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.og* _Val1, NativeLayouts._Zero_then_variadic_args_t* args)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        gfk((NativeLayouts.oe*)target);
        return target;
    }

    internal static mwCache.jw* ForwardCacheEntry(mwCache.jw* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns target unchanged; source is never read. RebindQk behaves the same way.
    /// </summary>
    internal static NativeLayouts.qv* RebindQv(NativeLayouts.qv* target, NativeLayouts.pr* source)
    {
        return target;
    }

    /// <summary>
    /// Stores the new pointer in *_Val and returns the pointer it replaced, so the caller receives
    /// the old proxy. ExchangeMwPointer does the same for mw.
    /// </summary>
    internal static NativeLayouts._Container_proxy* ExchangeProxy(NativeLayouts._Container_proxy** _Val, void** _New_val)
    {
        long old = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;

        return (NativeLayouts._Container_proxy*)old;
    }

    /// <summary>
    /// Frees one 16-byte proxy, the element size AllocateContainerProxies uses; the allocator
    /// argument is not read.
    /// </summary>
    internal static void DeallocateProxy(NativeLayouts.qv* _Al, NativeLayouts._Container_proxy* _Ptr)
    {
        ulong size = 16;
        delete(_Ptr, size);
    }

    /// <summary>
    /// Calls gfb with target viewed as pq; the tag is not read.
    /// </summary>
    internal static NativeLayouts.qj* ConstructQj(NativeLayouts.qj* target, NativeLayouts._Zero_then_variadic_args_t tag)
    {
        gfb((NativeLayouts.pq*)target);
        return target;
    }

    /// <summary>
    /// The argument order is reversed from the method's parameters: _It comes first and target
    /// second in the call to gev.
    /// </summary>
    internal static NativeLayouts.jo* InitJoFromMu(NativeLayouts.jo* target, NativeLayouts.mu* _It)
    {
        gev(_It, target);
        return target;
    }

    /// <summary>
    /// The Destroy*Range methods with empty bodies, such as this one, walk no elements and free
    /// nothing.
    /// </summary>
    internal static void DestroyOkRange(NativeLayouts.ok* _First, NativeLayouts.ok* _Last)
    {
    }

    internal static NativeLayouts.ox* ForwardOx(NativeLayouts.ox* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the float into the first 4 bytes of target. ConstructQz and ConstructRa do the same;
    /// args is read and discarded.
    /// </summary>
    internal static NativeLayouts.qx* ConstructQx(NativeLayouts.qx* target, NativeLayouts._Zero_then_variadic_args_t tag, NativeLayouts._Zero_then_variadic_args_t* args, float* value)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        *(float*)target = *value;
        return target;
    }

    internal static NativeLayouts.mx* ForwardMx(NativeLayouts.mx* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.qy* ConstructQy(NativeLayouts.qy* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.oo* _Val1, NativeLayouts._Zero_then_variadic_args_t* args)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        gfl((NativeLayouts.mx*)target);
        return target;
    }

    internal static NativeLayouts.op* ForwardOp(NativeLayouts.op* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.os* ForwardOs(NativeLayouts.os* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.nn* ForwardNn(NativeLayouts.nn* _Val)
    {
        return _Val;
    }

    internal static void DestroyQdRange(NativeLayouts.qd* _First, NativeLayouts.qd* _Last)
    {
    }

    internal static NativeLayouts.pg* ForwardPg(NativeLayouts.pg* _Val)
    {
        return _Val;
    }

    internal static NativeLayouts.qz* ConstructQz(NativeLayouts.qz* target, NativeLayouts._Zero_then_variadic_args_t tag, NativeLayouts._Zero_then_variadic_args_t* args, float* value)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        *(float*)target = *value;
        return target;
    }

    internal static void DestroyQhRange(NativeLayouts.qh* _First, NativeLayouts.qh* _Last)
    {
    }

    internal static NativeLayouts.ra* ConstructRa(NativeLayouts.ra* target, NativeLayouts._Zero_then_variadic_args_t tag, NativeLayouts._Zero_then_variadic_args_t* args, float* value)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        *(float*)target = *value;
        return target;
    }

    internal static NativeLayouts.qk* RebindQk(NativeLayouts.qk* target, NativeLayouts.pr* source)
    {
        return target;
    }

    internal static void ReleaseCacheEntryPointer(mwCache.jw** _Obj)
    {
    }

    internal static NativeLayouts.pq* ForwardPq(NativeLayouts.pq* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// ConstructQl, Qe and Qm ignore _Val1 and pass only the cast target to gfc, gex or gez.
    /// </summary>
    internal static NativeLayouts.ql* ConstructQl(NativeLayouts.ql* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.ol* _Val1)
    {
        gfc((NativeLayouts.ox*)target);
        return target;
    }

    internal static NativeLayouts.rd* ConstructRd(NativeLayouts.rd* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.px* _Val1, NativeLayouts._Zero_then_variadic_args_t* args)
    {
        NativeLayouts._Zero_then_variadic_args_t _discard = *args;
        gfm((NativeLayouts.op*)target);
        return target;
    }

    internal static NativeLayouts.qe* ConstructQe(NativeLayouts.qe* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.pf* _Val1)
    {
        gex((NativeLayouts.pg*)target);
        return target;
    }

    internal static NativeLayouts.qm* ConstructQm(NativeLayouts.qm* target, NativeLayouts._One_then_variadic_args_t tag, NativeLayouts.pk* _Val1)
    {
        gez((NativeLayouts.ov*)target);
        return target;
    }

    internal static NativeLayouts.pq* PassPq(NativeLayouts.pq* _Val)
    {
        return _Val;
    }

    internal static void CopyOjPointer(NativeLayouts.oj** _Obj, NativeLayouts.oj** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void CopyNpPointer(NativeLayouts.np** _Obj, NativeLayouts.np** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void CopyOuPointer(NativeLayouts.ou** _Obj, NativeLayouts.ou** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    /// <summary>
    /// Destroys the sentry through its _Sentry_base view using erh.
    /// </summary>
    internal static void DestroySentry(NativeLayouts.da.sentry* sentry)
    {
        erh((NativeLayouts.da._Sentry_base*)sentry);
    }

    /// <summary>
    /// DestroyRf, DestroyRg and DestroyRi have empty bodies and change nothing.
    /// </summary>
    internal static void DestroyRf(NativeLayouts.rf* value)
    {
    }

    internal static void DestroyRg(NativeLayouts.rg* value)
    {
    }

    internal static void DestroyRi(NativeLayouts.ri* value)
    {
    }

    /// <summary>
    /// Passes the stored address, not the block pointer, to ebf, and only when that address is
    /// nonzero. The slot itself is not cleared.
    /// </summary>
    internal static void FreeBlockIfAllocated(NativeLayouts.rk* block)
    {
        ulong address;

        address = (ulong)(*(long*)block); // [+0]
        if (address != 0)
        {
            ebf(address);
        }
    }

    /// <summary>
    /// Follows the same nonzero test, but hands the stored address to ebu.
    /// </summary>
    internal static void FreeChunkIfAllocated(NativeLayouts.rl* block)
    {
        ulong address;

        address = (ulong)(*(long*)block); // [+0]
        if (address != 0)
        {
            ebu(address);
        }
    }

    /// <summary>
    /// Moves ownership out of the holder: it reads the facet pointer, clears the slot, then returns
    /// the pointer. A second call therefore returns null.
    /// </summary>
    internal static NativeLayouts._Facet_base* TakeFacetPointer(NativeLayouts.NativeBlock22* holder)
    {
        long _Ptr;
        _Ptr = *(long*)holder;
        *(long*)holder = 0;

        return (NativeLayouts._Facet_base*)_Ptr;
    }

    /// <summary>
    /// Allocates 16-byte proxies. 1152921504606846975 is 2^60-1, the largest count whose size times
    /// 16 fits in a ulong.
    /// </summary>
    internal static NativeLayouts._Container_proxy* AllocateContainerProxies(NativeLayouts.qv* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 1152921504606846975ul)
        {
            deh();
        }
        size = _Count * 16ul;
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts._Container_proxy*)memory;
    }

    internal static NativeLayouts.rq* ToRq(NativeLayouts.qz* value)
    {
        return (NativeLayouts.rq*)value;
    }

    internal static NativeLayouts.jt* ToJt(NativeLayouts.ra* value)
    {
        return (NativeLayouts.jt*)value;
    }

    /// <summary>
    /// AllocateRbArray and AllocateOwArray reuse the 56-byte rule and limit from AllocateMdArray.
    /// </summary>
    internal static NativeLayouts.rb* AllocateRbArray(NativeLayouts.nz* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 329406144173384850ul)
        {
            deh();
        }
        size = _Count * 56ul; // 56==0x38
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.rb*)memory;
    }

    internal static NativeLayouts.ow* AllocateOwArray(NativeLayouts.oc* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 329406144173384850ul)
        {
            deh();
        }
        size = _Count * 56ul; // 56==0x38
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.ow*)memory;
    }

    internal static NativeLayouts.rc* AllocateRcArray(NativeLayouts.of* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 256204778801521550ul)
        {
            deh();
        }
        size = _Count * 72ul; // 72==0x48
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.rc*)memory;
    }

    internal static NativeLayouts.ru* ToRu(NativeLayouts.qx* value)
    {
        return (NativeLayouts.ru*)value;
    }

    /// <summary>
    /// Allocates 80-byte elements, with floor((2^64-1)/80) as the count limit.
    /// </summary>
    internal static NativeLayouts.mw* AllocateMwArray(NativeLayouts.om* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 230584300921369395ul)
        {
            deh();
        }
        size = _Count * 80ul; // 80==0x50
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.mw*)memory;
    }

    /// <summary>
    /// Allocates 40-byte elements, with floor((2^64-1)/40) as the count limit. AllocateMaArray and
    /// AllocateCacheNodes use the same rule.
    /// </summary>
    internal static NativeLayouts.oy* AllocateOyArray(NativeLayouts.oq* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 461168601842738790ul)
        {
            deh();
        }
        size = _Count * 40ul; // 40==0x28
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (NativeLayouts.oy*)memory;
    }

    /// <summary>
    /// DestroyRm and DestroyPc both reinterpret their argument as kw and call gcs.
    /// </summary>
    internal static void DestroyRm(mwCore.rm* value)
    {
        gcs((mwCore._private.kw*)value);
    }

    internal static void DestroyPc(mwCore.pc* value)
    {
        gcs((mwCore._private.kw*)value);
    }

    internal static NativeLayouts.rs* ConstructRs(NativeLayouts.rs* target, NativeLayouts.mw* first, NativeLayouts.mx* second)
    {
        gdv((NativeLayouts.nr*)target, first, second);
        return target;
    }

    /// <summary>
    /// Matches the count limit that AllocateMdArray checks for the same nv allocator type.
    /// </summary>
    internal static ulong MaxNodeCount(NativeLayouts.nv* allocator)
    {
        return 329406144173384850ul;
    }

    /// <summary>
    /// Allocates arrays of 8-byte jw pointers under the 2^61-1 count limit.
    /// </summary>
    internal static mwCache.jw** AllocateCacheEntryPointers(NativeLayouts.qk* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 2305843009213693951ul)
        {
            deh();
        }
        size = _Count * 8ul; // 8==0x8
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (mwCache.jw**)memory;
    }

    internal static ulong MaxPhCount(NativeLayouts.ph* allocator)
    {
        return 576460752303423487ul;
    }

    internal static ulong MaxQiCount(NativeLayouts.qi* allocator)
    {
        return 576460752303423487ul;
    }

    internal static NativeLayouts.nv* AsNv(NativeLayouts.pm* value)
    {
        return (NativeLayouts.nv*)value;
    }

    internal static mwCore.ma* AllocateMaArray(NativeLayouts.nw* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 461168601842738790ul)
        {
            deh();
        }
        size = _Count * 40ul; // 40==0x28
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (mwCore.ma*)memory;
    }

    /// <summary>
    /// Matches the 88-byte limit checked by AllocateOjArray for the pu allocator.
    /// </summary>
    internal static ulong MaxEntryCount(NativeLayouts.pu* allocator)
    {
        return 209622091746699450ul;
    }

    internal static mwCache.jc.CacheNode* AllocateCacheNodes(NativeLayouts.mq* allocator, ulong _Count)
    {
        void* memory;
        ulong size;

        if (_Count > 461168601842738790ul)
        {
            deh();
        }
        size = _Count * 40ul; // 40==0x28
        memory = (size >= 4096ul) ? (dgf(size)) : (size != 0 ? @new(size) : null);
        return (mwCache.jc.CacheNode*)memory;
    }

    internal static NativeLayouts.qc* AsQc(NativeLayouts.qb* value)
    {
        return (NativeLayouts.qc*)value;
    }

    /// <summary>
    /// Matches the 8-byte limit used by AllocateQdArray for qc.
    /// </summary>
    internal static ulong MaxByteCount(NativeLayouts.qc* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static NativeLayouts.ph* AsPh(NativeLayouts.qe* value)
    {
        return (NativeLayouts.ph*)value;
    }

    internal static NativeLayouts.qg* AsQg(NativeLayouts.qf* value)
    {
        return (NativeLayouts.qg*)value;
    }

    /// <summary>
    /// Matches the 8-byte limit used by AllocateQhArray for qg.
    /// </summary>
    internal static ulong MaxQgCount(NativeLayouts.qg* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static NativeLayouts.qi* AsQi(NativeLayouts.qm* value)
    {
        return (NativeLayouts.qi*)value;
    }

    internal static NativeLayouts.pr* AsPr(NativeLayouts.qj* value)
    {
        return (NativeLayouts.pr*)value;
    }

    internal static NativeLayouts.pt* AsPt(NativeLayouts.ps* value)
    {
        return (NativeLayouts.pt*)value;
    }

    internal static ulong MaxPtCount(NativeLayouts.pt* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static NativeLayouts.pu* AsPu(NativeLayouts.ql* value)
    {
        return (NativeLayouts.pu*)value;
    }

    /// <summary>
    /// Overwrites the holder's slot with _Ptr without reading the old value first. TakeFacetPointer
    /// is the matching read-and-clear method.
    /// </summary>
    internal static NativeLayouts.NativeBlock22* SetFacetPointer(NativeLayouts.NativeBlock22* holder, NativeLayouts._Facet_base* _Ptr)
    {
        *(long*)holder = (long)_Ptr; // [+0]

        return holder;
    }

    internal static mwGIS.ju* ForwardJu(mwGIS.ju* _Arg)
    {
        return _Arg;
    }

    internal static mwGIS.ju* PassJu(mwGIS.ju* _Arg)
    {
        return _Arg;
    }

    internal static void DestroyMtRange(NativeLayouts.mt* _First, NativeLayouts.mt* _Last)
    {
    }

    internal static NativeLayouts.li* PassLi(NativeLayouts.li* _Arg)
    {
        return _Arg;
    }

    internal static mwGIS.Designation* ForwardDesignation(mwGIS.Designation* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseMdPointer(NativeLayouts.md** _Obj)
    {
    }

    internal static mwGIS.ju* ReturnJu(mwGIS.ju* _Val)
    {
        return _Val;
    }

    internal static void DestroyNxRange(NativeLayouts.nx* _First, NativeLayouts.nx* _Last)
    {
    }

    /// <summary>
    /// Swaps in the new mw pointer and returns the old one, which the caller then owns.
    /// </summary>
    internal static NativeLayouts.mw* ExchangeMwPointer(NativeLayouts.mw** _Val, NativeLayouts.mw** _New_val)
    {
        long old = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;

        return (NativeLayouts.mw*)old;
    }

    internal static NativeLayouts.my* PassMy(NativeLayouts.my* _Arg)
    {
        return _Arg;
    }

    internal static void DestroyMuRange(NativeLayouts.mu* _First, NativeLayouts.mu* _Last)
    {
    }

    /// <summary>
    /// Forwards to gfh with _It viewed as mz and _UIt viewed as pz; no other work is done here.
    /// </summary>
    internal static void AssignMuFromJo(NativeLayouts.mu* _It, NativeLayouts.jo* _UIt)
    {
        gfh((NativeLayouts.mz*)_It, (NativeLayouts.pz*)_UIt);
    }

    internal static mwCache.jw* PassCacheEntry(mwCache.jw* _Arg)
    {
        return _Arg;
    }

    internal static mwDataAccess.mwDACache.RasterPagerSortRequestFunctor PassSortFunctor(mwDataAccess.mwDACache.RasterPagerSortRequestFunctor _Val)
    {
        return _Val;
    }

    internal static mwGIS.RasterLayer** PassRasterLayers(mwGIS.RasterLayer** _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.ol* PassOl(NativeLayouts.ol* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseOjPointer(NativeLayouts.oj** _Obj)
    {
    }

    /// <summary>
    /// The allocator is never read; elt receives the pointer with 0 as its second argument.
    /// </summary>
    internal static void DestroyLy(NativeLayouts.pu* allocator, NativeLayouts.ly* _Ptr)
    {
        elt(_Ptr, 0u);
    }

    internal static NativeLayouts.pf* PassPf(NativeLayouts.pf* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseNpPointer(NativeLayouts.np** _Obj)
    {
    }

    internal static NativeLayouts.pk* PassPk(NativeLayouts.pk* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseOuPointer(NativeLayouts.ou** _Obj)
    {
    }

    /// <summary>
    /// Ignores the allocator and destroys the element through the same gfx call that DestroyMy
    /// uses.
    /// </summary>
    internal static void DestroyLu(NativeLayouts.qi* allocator, NativeLayouts.lu* _Ptr)
    {
        gfx((mwGIS.Designation*)_Ptr);
    }

    internal static void CopyRbPointer(NativeLayouts.rb** _Obj, NativeLayouts.rb** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void CopyOwPointer(NativeLayouts.ow** _Obj, NativeLayouts.ow** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void CopyRcPointer(NativeLayouts.rc** _Obj, NativeLayouts.rc** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static mwCache.jw* ReturnCacheEntry(mwCache.jw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Ignores the allocator and hands the half-open range [_Ptr, _Last) of jw entries to gdy.
    /// </summary>
    internal static void DestroyCacheEntryRange(NativeLayouts.pr* allocator, mwCache.jw* _Ptr, mwCache.jw* _Last)
    {
        gdy(_Ptr, _Last);
    }

    internal static void CopyMwPointer(NativeLayouts.mw** _Obj, NativeLayouts.mw** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void CopyOyPointer(NativeLayouts.oy** _Obj, NativeLayouts.oy** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void AssignMdPointer(NativeLayouts.md** _Obj, NativeLayouts.md** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    internal static void AssignNpPointer(NativeLayouts.np** _Obj, NativeLayouts.np** source)
    {
        *(long*)_Obj = *(long*)source; // [+0]
    }

    /// <summary>
    /// Returns _Val unchanged, like ForwardPg.
    /// </summary>
    internal static NativeLayouts.pg* PassPg(NativeLayouts.pg* _Val)
    {
        return _Val;
    }
}
