#pragma warning disable 29, 109

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the largest signed 64-bit value, 9223372036854775807, used as an upper bound by
    /// callers.
    /// </summary>
    internal static long fsw()
    {
        var t = long.MaxValue;

        return t;
    }

    internal static void ftc(std.bad_alloc* @this)
    {
        Module1.fsy((std.exception*)@this);
    }

    internal static void ftf(std.bad_array_new_length* @this)
    {
        Module1.ftc((std.bad_alloc*)@this);
    }

    internal static void* fth(ulong _Bytes)
    {
        var void1 = Module1.@new(_Bytes);

        return void1;
    }

    internal static ulong ftj(ulong _Len)
    {
        var t = (ulong)_Len;

        return t;
    }

    internal static void ftk(std._Container_base0* @this)
    {
        return;
    }

    internal static void ftl(std._Container_base0* @this, std._Container_base0* _Right)
    {
        return;
    }

    internal static void ftm(std._Container_base0* @this, std._Fake_allocator* _Unused)
    {
        return;
    }

    /// <summary>
    /// Links an iterator to its parent container by copying the container's first word. A null
    /// parent leaves the iterator unlinked, with zero stored.
    /// </summary>
    internal static void ftn(std._Iterator_base12* @this, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            var _Temp = *((long*)_Parent);
            *((long*)@this) = _Temp;
        }
        else
        {
            *((long*)@this) = 0L;
        }
    }

    internal static std._Fake_proxy_ptr_impl* fto(std._Fake_proxy_ptr_impl* @this, std._Fake_allocator* _Make_proxy, std._Container_base0* _Cont)
    {
        return @this;
    }

    internal static void ftp(std._Fake_proxy_ptr_impl* @this)
    {
        return;
    }

    internal static void ftt(std.bad_cast* @this)
    {
        Module1.fsy((std.exception*)@this);
    }

    /// <summary>
    /// Sets the constant to the square root of 2. Its companion constant must be set afterwards,
    /// because that one divides by this value.
    /// </summary>
    internal static void ftv()
    {
        sq = Module1.sqrt(2);
    }

    /// <summary>
    /// Sets the reciprocal, which is about 0.7071. The square root must already be set, or this
    /// divides by zero.
    /// </summary>
    internal static void ftw()
    {
        so = 1 / sq;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static std.bd* ftx(std.bd* @this, std.bd* _Left)
    {
        return @this;
    }

    /// <summary>
    /// Copy-assigns a shared count. The pointer is copied first, and the count is then incremented
    /// only when it is non-null, so empty counts never touch a counter.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static boost.detail.shared_count* ftz(boost.detail.shared_count* @this, boost.detail.shared_count* r)
    {
        *((long*)@this) = *((long*)r);
        if (*((long*)@this) != 0L)
        {
            Module1.fty(*((long*)@this));
        }
        return @this;
    }

    /// <summary>
    /// Builds a managed string from a zero-terminated UTF-16 buffer. A null pointer yields null.
    /// </summary>
    internal static string fua(char* str)
    {
        var t = System.Runtime.InteropServices.Marshal.PtrToStringUni(Module1.fvq(str));

        return t;
    }

    internal static string mww(char* str)
    {
        var t = Module1.fua(str);

        return t;
    }

    internal static string fub(char* str)
    {
        var t = Module1.mww(str);

        return t;
    }

    /// <summary>
    /// Returns the address of the element at the given position. The first word of the vector holds
    /// the data pointer, and each element is 8 bytes wide. No bounds check is done, so the position
    /// must be below the size.
    /// </summary>
    internal static ATL.bg* fuc(std.bh* @this, ulong _Pos)
    {
        var t = (ATL.bg*)(*((long*)@this) + (long)(_Pos * 8UL));

        return t;
    }

    internal static void fue(std.bh* @this, ATL.bg* _Val)
    {
        Module1.fuf(@this, _Val);
    }

    internal static void fuh(std.bh* @this)
    {
        Module1.fut(@this);
    }

    internal static void fuk(std.be* @this)
    {
        Module1.fuw(@this);
    }

    internal static std.bk* fum(std.bk* @this)
    {
        return @this;
    }

    internal static void fup(std.br* @this)
    {
        Module1.fuq((std.bs*)@this);
    }

    internal static void fuq(std.bs* @this)
    {
        Module1.fvc((std.bs._Bxty*)@this);
    }

    internal static std.bu* fur(std.bh* @this)
    {
        var t = Module1.fvd((std.bx*)@this);

        return t;
    }

    internal static void fus(std.bh* @this, ATL.bg* _First, ATL.bg* _Last)
    {
        return;
    }

    /// <summary>
    /// The current contents are released before the source's storage is taken over. Doing it the
    /// other way round would leak the old buffer.
    /// </summary>
    internal static void fuu(std.bh* @this, std.bh* _Right, std._Equal_allocators _Alty)
    {
        Module1.fut(@this);
        Module1.fwd(Module1.fur(@this), Module1.fur(_Right));
        Module1.fve((std.bz*)@this, (std.bz*)_Right);
    }

    internal static std.bk* fuv(std.be* @this)
    {
        var t = Module1.fvi((std.cb*)@this);

        return t;
    }

    internal static std.bk* mxa(std.be* @this)
    {
        var t = Module1.mxd((std.cb*)@this);

        return t;
    }

    internal static void fux(std.be* @this, double* _First, double* _Last)
    {
        Module1.fwe(_First, _Last, Module1.mxa(@this));
    }

    internal static std.bw* fuy(std.bc* @this)
    {
        var t = Module1.fvl((std.br*)@this);

        return t;
    }

    internal static void fvb(std.bc* @this, std.bc* _Right, std.ay _Al)
    {
        // The source is reset after its bytes are copied. Otherwise both strings would own the
        // same heap buffer.
        Module1.fvm(@this, _Right);
        Module1.fva(_Right);
    }

    internal static void fvc(std.bs._Bxty* @this)
    {
        return;
    }

    internal static std.bu* fvd(std.bx* @this)
    {
        var t = (std.bu*)@this;

        return t;
    }

    internal static void fvf(std.bh* @this, ATL.bg* _First, ATL.bg* _Last)
    {
        Module1.fwg(_First, _Last, Module1.fur(@this));
    }

    /// <summary>
    /// Releases storage. The element count is multiplied by the 8-byte element size, so it must
    /// equal the count used at allocation.
    /// </summary>
    internal static void fvg(std.bu* @this, ATL.bg* _Ptr, ulong _Count)
    {
        Module1.fwh((void*)((long)_Ptr), _Count * 8UL);
    }

    /// <summary>
    /// Returns the pointer to the larger value. When the values are equal it returns the left one.
    /// </summary>
    internal static ulong* fvh(ulong* _Left, ulong* _Right)
    {
        var t1 = *_Left < *_Right ? _Right : _Left;

        return t1;
    }

    internal static std.bk* fvi(std.cb* @this)
    {
        var t = (std.bk*)@this;

        return t;
    }

    internal static std.bk* mxd(std.cb* @this)
    {
        var t = (std.bk*)@this;

        return t;
    }

    internal static double* fvj(std.bk* @this, ulong _Count)
    {
        var t = (double*)Module1.fwi(Module1.fwl(_Count));

        return t;
    }

    internal static void fvk(std.bk* @this, double* _Ptr, ulong _Count)
    {
        Module1.fwh((void*)((long)_Ptr), _Count * 8UL);
    }

    internal static std.bw* fvl(std.br* @this)
    {
        var t = (std.bw*)@this;

        return t;
    }

    /// <summary>
    /// Copies the 32-byte string representation as raw bytes. This moves the buffer pointer or the
    /// inline characters without allocating.
    /// </summary>
    internal static void fvm(std.bc* @this, std.bc* _Right)
    {
        var _Tmp = (byte*)Module1.fwn((std.bs*)@this);
        var _Src = (byte*)Module1.fwo((std.bs*)_Right);
        Module1.memcpy(_Tmp, _Src, 32UL);
    }

    /// <summary>
    /// Releases wide-character storage at 2 bytes per character.
    /// </summary>
    internal static void fvo(std.bw* @this, char* _Ptr, ulong _Count)
    {
        Module1.fwh((void*)((long)_Ptr), _Count * 2UL);
    }

    internal static void fvp(char* _Left, char* _Right)
    {
        *((ushort*)_Left) = *((ushort*)_Right);
    }

    internal static nint fvq(char* pointer)
    {
        var t = (nint)pointer;

        return t;
    }

    internal static ATL.bg* fvs(ATL.bg* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static ATL.bg* fvt(ATL.bg* _Ptr)
    {
        var t = _Ptr;

        return t;
    }

    /// <summary>
    /// Constructs the element in place at the given slot. Placement new returns the slot itself, so
    /// nothing is allocated here.
    /// </summary>
    internal static void fvu(std.bu* __unnamed000, ATL.bg* _Ptr, ATL.bg* _Val)
    {
        Module1.jsg((ATL.bg*)Module1.@new(8UL, (void*)_Ptr), Module1.fvs(_Val));
    }

    internal static std.bh* fvw(std.bh* _Val)
    {
        var t = _Val;

        return t;
    }

    internal static std.bx* fvx(std.bx* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.fwx((std.bu*)@this);
        Module1.fwp((std.bz*)@this);
        return @this;
    }

    internal static double* fvy(double* _Ptr)
    {
        var t = _Ptr;

        return t;
    }

    internal static std.cb* fvz(std.cb* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.fum((std.bk*)@this);
        Module1.fwz((std.bv*)@this);
        return @this;
    }

    /// <summary>
    /// Returns the pointer to the smaller value. When the values are equal it returns the left one.
    /// </summary>
    internal static ulong* fwa(ulong* _Left, ulong* _Right)
    {
        var t1 = *_Right < *_Left ? _Right : _Left;

        return t1;
    }

    internal static std.bw* fwb(std.bw* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static std.br* fwc(std.br* @this, std._One_then_variadic_args_t _Front_tag, std.bw* _Val1)
    {
        Module1.fxr(_Val1);
        Module1.fxd((std.bs*)@this);
        return @this;
    }

    internal static void fwd(std.bu* _Left, std.bu* _Right)
    {
        Module1.fxs(_Right);
    }

    internal static void fwe(double* _First, double* _Last, std.bk* _Al)
    {
        return;
    }

    internal static void fwf(char** _Obj)
    {
        return;
    }

    /// <summary>
    /// Allocates raw storage for a container. Requests of 4096 bytes or more take the separate
    /// large-block path, smaller non-zero requests use plain operator new, and a zero-byte request
    /// returns null without allocating.
    /// </summary>
    internal static void* fwi(ulong _Bytes)
    {
        void* t;
        if (_Bytes >= 4096UL)
        {
            t = Module1.fxu(_Bytes);
        }
        else if (_Bytes != default)
        {
            t = Module1.fth(_Bytes);
        }
        else
        {
            t = default;
        }
        return t;
    }

    /// <summary>
    /// Converts an element count to a byte size for 24-byte elements. Counts above the limit call
    /// the length-error handler before the multiplication can overflow 64 bits, because
    /// 768614336404564650 times 24 is the largest product that still fits.
    /// </summary>
    internal static ulong fwj(ulong _Count)
    {
        if (_Count > 768614336404564650UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 24UL;

        return _Bytes;
    }

    /// <summary>
    /// The same overflow guard for 32-byte elements. The limit is 2^59 - 1, so the count times 32
    /// stays below 2^64.
    /// </summary>
    internal static ulong fwk(ulong _Count)
    {
        if (_Count > 576460752303423487UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 32UL;

        return _Bytes;
    }

    /// <summary>
    /// The same overflow guard for 8-byte elements, such as doubles and pointers. The limit is 2^61
    /// - 1.
    /// </summary>
    internal static ulong fwl(ulong _Count)
    {
        if (_Count > 2305843009213693951UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 8UL;

        return _Bytes;
    }

    /// <summary>
    /// The same overflow guard for 64-byte elements. The limit is 2^58 - 1.
    /// </summary>
    internal static ulong fwm(ulong _Count)
    {
        if (_Count > 288230376151711743UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 64UL;

        return _Bytes;
    }

    internal static std.bs* fwn(std.bs* _Val)
    {
        var t = _Val;

        return t;
    }

    internal static std.bs* fwo(std.bs* _Val)
    {
        var t = _Val;

        return t;
    }

    /// <summary>
    /// Chooses a new capacity for growth. It normally grows by half: a capacity of 10 needing 11
    /// becomes 15. It uses the requested size if that is larger, and it falls back to exactly the
    /// requested size when growing by half would pass the maximum size.
    /// </summary>
    internal static ulong fws(std.bh* @this, ulong _Newsize)
    {
        var _Oldcapacity = Module1.fxf(@this);
        // The maximum minus half the old capacity is compared first, so the sum old + old/2 is
        // never formed when it could overflow.
        ulong t = _Oldcapacity > Module1.fwv(@this) - _Oldcapacity / 2UL ? _Newsize : (_Oldcapacity + _Oldcapacity / 2UL < _Newsize ? _Newsize : _Oldcapacity + _Oldcapacity / 2UL);

        return t;
    }

    internal static ATL.bg* fwu(std.bh* @this, ATL.bg* _First, ATL.bg* _Last, ATL.bg* _Dest)
    {
        var t = Module1.fxv(_First, _Last, _Dest, Module1.fur(@this));

        return t;
    }

    internal static ATL.bg* fww(std.bu* @this, ulong _Count)
    {
        var t = (ATL.bg*)Module1.fwi(Module1.fwl(_Count));

        return t;
    }

    internal static std.bu* fwx(std.bu* @this)
    {
        return @this;
    }

    internal static void fwy(std.cg* @this)
    {
        Module1.fxi(@this);
    }

    /// <summary>
    /// The same growth rule applied to the double vector.
    /// </summary>
    internal static ulong fxb(std.be* @this, ulong _Newsize)
    {
        var _Oldcapacity = Module1.fxj(@this);
        ulong t = _Oldcapacity > Module1.fxc(@this) - _Oldcapacity / 2UL ? _Newsize : (_Oldcapacity + _Oldcapacity / 2UL < _Newsize ? _Newsize : _Oldcapacity + _Oldcapacity / 2UL);

        return t;
    }

    internal static std.bu* mwz(std.bh* @this)
    {
        var t = Module1.mxc((std.bx*)@this);

        return t;
    }

    internal static void fxe(std.bh* @this, ATL.bg* _First, ATL.bg* _Last, ATL.bg* _Dest, std.ax _Backout)
    {
        Module1.fxx(_First, _Last, _Dest, Module1.fur(@this));
    }

    /// <summary>
    /// The maximum element count for 8-byte elements. It matches the overflow limit used when
    /// computing byte sizes.
    /// </summary>
    internal static ulong fxg(std.bu* A_0)
    {
        var t = 2305843009213693951UL;

        return t;
    }

    internal static std.cj* fxh(std.cg* @this)
    {
        var t = Module1.fxm((std.ck*)@this);

        return t;
    }

    internal static std.cj* mxf(std.cg* @this)
    {
        var t = Module1.mxg((std.ck*)@this);

        return t;
    }

    /// <summary>
    /// The maximum element count for the double allocator. It matches the 8-byte overflow limit.
    /// </summary>
    internal static ulong fxk(std.bk* A_0)
    {
        var t = 2305843009213693951UL;

        return t;
    }

    internal static std.bs._Bxty* fxl(std.bs._Bxty* _Val)
    {
        var t = _Val;

        return t;
    }

    internal static std.bu* mxc(std.bx* @this)
    {
        var t = (std.bu*)@this;

        return t;
    }

    internal static std.cj* fxm(std.ck* @this)
    {
        var t = (std.cj*)@this;

        return t;
    }

    internal static std.cj* mxg(std.ck* @this)
    {
        var t = (std.cj*)@this;

        return t;
    }

    internal static void fxn(std.cg* @this, std.cm* _First, std.cm* _Last)
    {
        Module1.fxy(_First, _Last, Module1.mxf(@this));
    }

    internal static std.cm* fxo(std.cj* @this, ulong _Count)
    {
        var t = (std.cm*)Module1.fwi(Module1.fxz(_Count));

        return t;
    }

    /// <summary>
    /// Releases storage using the 16-byte element size. The count must match the allocation.
    /// </summary>
    internal static void fxp(std.cj* @this, std.cm* _Ptr, ulong _Count)
    {
        Module1.fwh((void*)((long)_Ptr), _Count * 16UL);
    }

    internal static double* fxq(double** _It)
    {
        var t = *_It;

        return t;
    }

    internal static std.bw* fxr(std.bw* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static std.bu* fxs(std.bu* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static void fxt(std.bu* __unnamed000, ATL.bg* _Ptr)
    {
        Module1.fya(_Ptr, default);
    }

    internal static ATL.bg* fxw(ATL.bg** _It)
    {
        var t = *_It;

        return t;
    }

    internal static void fxy(std.cm* _First, std.cm* _Last, std.cj* _Al)
    {
        return;
    }

    /// <summary>
    /// The same overflow guard for 16-byte elements. The limit is 2^60 - 1.
    /// </summary>
    internal static ulong fxz(ulong _Count)
    {
        if (_Count > 1152921504606846975UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 16UL;

        return _Bytes;
    }

    /// <summary>
    /// Destroys the 8-byte string object. It frees the memory only when bit 0 of the flags is set,
    /// so the same path serves both in-place destruction and delete.
    /// </summary>
    internal static void* fya(ATL.bg* @this, uint _Flags)
    {
        Module1.jsj(@this);
        if ((_Flags & 1) != default)
        {
            Module1.delete((void*)@this, 8UL);
        }

        return @this;
    }

    internal static ATL.bg* fyg(ATL.bg* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static std.cm* fyi(std.cm** _It)
    {
        var t = *_It;

        return t;
    }

    internal static ATL.bg* fyn(ATL.bg* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static void fyo(std.bu* __unnamed000, ATL.bg* _Ptr, ATL.bg* _Val)
    {
        Module1.jsg((ATL.bg*)Module1.@new(8UL, (void*)_Ptr), Module1.fyn(_Val));
    }

    internal static ATL.bg* fyp(ATL.bg* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static void fyq(std.bu* __unnamed000, ATL.bg* _Ptr, ATL.bg* _Val)
    {
        Module1.jsg((ATL.bg*)Module1.@new(8UL, (void*)_Ptr), Module1.fyp(_Val));
    }

    internal static std.cm* fyr(std.cm* _Ptr)
    {
        var t = _Ptr;

        return t;
    }

    internal static void* @new(ulong _Size, void* _Where)
    {
        var void1 = _Where;

        return void1;
    }

    internal static void delete(void* __unnamed000, void* _Ptr, e.__clr_placement_new_t _Ignored2)
    {
        return;
    }

    internal static ATL.IAtlStringMgr* fys()
    {
        var t = Module1.AfxGetStringManager();

        return t;
    }

    internal static void* @new(ulong __unnamed000, void* _Where, e.__clr_placement_new_t _Ignored2)
    {
        var void1 = _Where;

        return void1;
    }

    /// <summary>
    /// Sets the square root of 2 before the reciprocal that follows.
    /// </summary>
    internal static void fyv()
    {
        un = Module1.sqrt(2);
    }

    /// <summary>
    /// Depends on the value set just before it.
    /// </summary>
    internal static void fyw()
    {
        ul = 1 / un;
    }

    internal static void fyz()
    {
        vs = Module1.sqrt(2);
    }

    internal static void fza()
    {
        vq = 1 / vs;
    }

    internal static void fzb(std._Iterator_base0* @this, void* _Ptr)
    {
        return;
    }

    internal static void fze()
    {
        ww = Module1.sqrt(2);
    }

    internal static void fzf()
    {
        wu = 1 / ww;
    }

    internal static void fzq()
    {
        abg = Module1.sqrt(2);
    }

    internal static void fzr()
    {
        abe = 1 / abg;
    }

    /// <summary>
    /// Returns the address of the pointer at the given position, using the same unchecked 8-byte
    /// stride as the other indexers.
    /// </summary>
    internal static CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** gac(std.fc* @this, ulong _Pos)
    {
        var t = (CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt**)(*((long*)@this) + (long)(_Pos * 8UL));

        return t;
    }

    internal static void gae(std.fc* @this)
    {
        Module1.gag(@this);
    }

    internal static std.fg* gah(std.fc* @this)
    {
        var t = Module1.gak((std.fh*)@this);

        return t;
    }

    internal static void gai(std.fc* @this, CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** _First, CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** _Last)
    {
        Module1.gam(_First, _Last, Module1.gah(@this));
    }

    internal static void gaj(std.fg* @this, CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** _Ptr, ulong _Count)
    {
        Module1.fwh(_Ptr, _Count * 8UL);
    }

    internal static std.fg* gak(std.fh* @this)
    {
        var t = (std.fg*)@this;

        return t;
    }

    internal static std.fh* gal(std.fh* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.gao(Module1.gak((std.fh*)@this));
        Module1.gan((std.fi*)@this);
        return @this;
    }

    internal static void gam(CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** _First, CyvoVo.Novapoint.DomainSupport.Structure.IBaseBolt** _Last, std.fg* _Al)
    {
        return;
    }

    internal static std.fg* gao(std.fg* @this)
    {
        return @this;
    }

    internal static void gei()
    {
        ags = Module1.sqrt(2);
    }

    internal static void gej()
    {
        agq = 1 / ags;
    }

    internal static void gen()
    {
        ahx = Module1.sqrt(2);
    }

    internal static void geo()
    {
        ahv = 1 / ahx;
    }

    internal static string fub(std.bc* str)
    {
        var t = Module1.mww(Module1.gev(str));

        return t;
    }

    internal static char* ger(clr_utilities.bf* _val)
    {
        var t = *((char**)_val);

        return t;
    }

    internal static void ges(clr_utilities.bf* @this)
    {
        Module1.gew(@this, default);
    }

    internal static clr_utilities.bf* geu(clr_utilities.bf* @this, nint ptr)
    {
        *((char**)@this) = Module1.gfd(ptr);

        return @this;
    }

    internal static char* gev(std.bc* @this)
    {
        var t = Module1.gez((std.bs*)@this);

        return t;
    }

    /// <summary>
    /// Assigns from a zero-terminated wide string whose length is measured with wcslen. The pointer
    /// must therefore not be null.
    /// </summary>
    internal static std.bc* gex(std.bc* @this, char* _Ptr)
    {
        var t = Module1.gex(@this, _Ptr, Module1.ftj(Module1.gfc(_Ptr)));

        return t;
    }

    /// <summary>
    /// Returns the character data. A large-mode string stores a heap pointer in its first word,
    /// while a small string keeps its characters inline at its own address.
    /// </summary>
    internal static char* gez(std.bs* @this)
    {
        char* t = (char*)@this;
        if (Module1.fvn((std.bs*)@this))
        {
            t = Module1.gfg(*((char**)@this));
        }
        return t;
    }

    /// <summary>
    /// The same small-versus-large character lookup as the other accessor.
    /// </summary>
    internal static char* mxh(std.bs* @this)
    {
        char* t = (char*)@this;
        if (Module1.fvn((std.bs*)@this))
        {
            t = Module1.gfg(*((char**)@this));
        }
        return t;
    }

    internal static char* gfa(char* _First1, char* _First2, ulong _Count)
    {
        var _Tmp = Module1.wmemcpy(_First1, _First2, _Count);

        return _Tmp;
    }

    internal static char* gfb(char* _First1, char* _First2, ulong _Count)
    {
        var _Tmp = Module1.wmemmove(_First1, _First2, _Count);

        return _Tmp;
    }

    internal static ulong gfc(char* _First)
    {
        var t = Module1.wcslen(_First);

        return t;
    }

    internal static char* gfd(nint pointer)
    {
        var t = (char*)pointer;

        return t;
    }

    internal static std.br* gfe(std.br* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.gfk(Module1.fuy((std.bc*)@this));
        Module1.fxd((std.bs*)@this);
        return @this;
    }

    internal static char* gfg(char* _Ptr)
    {
        var t = _Ptr;

        return t;
    }

    internal static char* gfj(std.bw* @this, ulong _Count)
    {
        var t = (char*)Module1.fwi(Module1.gfn(_Count));

        return t;
    }

    internal static std.bw* gfk(std.bw* @this)
    {
        return @this;
    }

    internal static std.bw* mxb(std.bc* @this)
    {
        var t = Module1.mxe((std.br*)@this);

        return t;
    }

    /// <summary>
    /// The maximum count for wide-character storage. It matches the 2-byte overflow limit.
    /// </summary>
    internal static ulong gfl(std.bw* A_0)
    {
        var t = 9223372036854775807UL;

        return t;
    }

    internal static std.bw* mxe(std.br* @this)
    {
        var t = (std.bw*)@this;

        return t;
    }

    internal static void gfm(char** left, char** right)
    {
        *((long*)Module1.gfo(left)) = *((long*)Module1.gfp(right));
    }

    /// <summary>
    /// The same overflow guard for 2-byte wide characters. The limit is 2^63 - 1, so the count
    /// times 2 cannot wrap.
    /// </summary>
    internal static ulong gfn(ulong _Count)
    {
        if (_Count > 9223372036854775807UL)
        {
            Module1.ftg();
        }
        var _Bytes = _Count * 2UL;

        return _Bytes;
    }

    internal static char** gfo(char** _Val)
    {
        var t = _Val;

        return t;
    }

    internal static char** gfp(char** _Arg)
    {
        var t = _Arg;

        return t;
    }

    /// <summary>
    /// Counts are in characters, so they are doubled to get the byte count memmove expects.
    /// Overlapping ranges are allowed.
    /// </summary>
    internal static char* wmemmove(char* _S1, char* _S2, ulong _Size)
    {
        var t = (char*)Module1.memmove(_S1, _S2, _Size * 2UL);

        return t;
    }

    /// <summary>
    /// Converts the date to a SYSTEMTIME. It returns false when the status is non-zero or the
    /// conversion call does not report success.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool gfv(ATL.COleDateTime* @this, _SYSTEMTIME* sysTime)
    {
        var t = (Module1.ggb(@this) == 0);
        if (t)
        {
            // The conversion reports success only when it returns exactly 1, so any other value is
            // treated as failure.
            var t1 = VariantTimeToSystemTime(*((double*)@this), sysTime) == 1;
            if (t1)
            {
                t = true;
            }
            else
            {
                t = false;
            }
        }
        else
        {
            t = false;
        }

        return t;
    }

    internal static int gfy(ATL.COleDateTime* @this, _SYSTEMTIME* systimeSrc)
    {
        var t = Module1.gfx(systimeSrc, (double*)@this);

        return t;
    }

    internal static ATL.COleDateTime* gga(ATL.COleDateTime* @this, int nYear, int nMonth, int nDay, int nHour, int nMin, int nSec)
    {
        Module1.gfz(@this, nYear, nMonth, nDay, nHour, nMin, nSec);

        return @this;
    }

    /// <summary>
    /// Maps an OLE date to a value that increases monotonically with time, so two dates can be
    /// compared with a plain less-than.
    /// </summary>
    internal static double ggc(double date)
    {
        double t;
        // Values above minus half a second, written here as minus 1/172800 of a day, are passed
        // through unchanged, so dates on or after the epoch and those only slightly before it keep
        // their raw value.
        if (date > -(0.000005787037037037037))
        {
            t = date;
        }
        else
        {
            // For earlier dates the whole-day part counts backwards while the fraction of the day
            // counts forwards. Reflecting the fraction around the ceiling gives a value that
            // orders correctly: -1.25 has ceiling -1, so the result is -1 - (-0.25) = -0.75.
            var _Tmp = Module1.ceil(date);
            t = _Tmp - (date - _Tmp);
        }

        return t;
    }

    /// <summary>
    /// Less-than comparison of two dates. It yields true only when this date's status is zero, both
    /// statuses are equal, and this date's normalized value is smaller.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ggd(ATL.COleDateTime* @this, ATL.COleDateTime* date)
    {
        // A date whose status is non-zero never compares as less, whatever the other date holds.
        var t = Module1.ggb(@this) == 0;
        if (t)
        {
            var t1 = Module1.ggb(@this) == Module1.ggb(date);
            if (t1)
            {
                // Both raw doubles are normalized first. Comparing them directly would put a
                // pre-epoch time of day in the wrong order.
                var t2 = Module1.ggc(*((double*)@this)) < Module1.ggc(*((double*)date)) ? true : false;
                if (t2)
                {
                    t1 = true;
                }
                else
                {
                    t1 = false;
                }
                t = t1;
            }
            else
            {
                t = false;
            }
        }
        else
        {
            t = false;
        }

        return t;
    }

    /// <summary>
    /// The same character-to-byte conversion for memcpy. The ranges must not overlap.
    /// </summary>
    internal static char* wmemcpy(char* _S1, char* _S2, ulong _Size)
    {
        var t = (char*)Module1.memcpy(_S1, _S2, _Size * 2UL);

        return t;
    }

    /// <summary>
    /// Turns a failing HRESULT into an MFC exception. The out-of-memory code becomes a memory
    /// exception, so callers can catch allocation failures apart from other OLE errors.
    /// </summary>
    internal static void gge(int hr)
    {
        if (hr == (-2147024882))
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    /// <summary>
    /// Destroys the 40-byte code list and frees it only when bit 0 of the flags is set.
    /// </summary>
    internal static void* ggh(CyvoVo.Novapoint.DomainSupport.Structure.CBaseCodeList* @this, uint _Flags)
    {
        Module1.kai(@this);
        if ((_Flags & 1) != default)
        {
            Module1.delete((void*)@this, 40UL);
        }

        return @this;
    }

    internal static std.fj* ggi(std.fj* @this)
    {
        Module1.ggr((std.fk*)@this);

        return @this;
    }

    internal static int* ggj(std.fj* @this)
    {
        var t = Module1.ggs((std.fk*)@this);

        return t;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ggk(std.fk* @this, std.fk* _Right)
    {
        var t = !Module1.ggq(@this, _Right) ? true : false;

        return t;
    }

    internal static std.fj* ggm(std.fl* @this, std.fj* _Result)
    {
        Module1.ggp(_Result, *((int**)@this), (std._Container_base0*)Module1.gha((std.fo*)@this));

        return _Result;
    }

    internal static void ggn(std.fl* @this)
    {
        Module1.ggu(@this);
    }

    internal static std.fj* ggp(std.fj* @this, int* _Parg, std._Container_base0* _Pvector)
    {
        Module1.ggt((std.fk*)@this, _Parg, _Pvector);

        return @this;
    }

    /// <summary>
    /// Two iterators are equal when they hold the same address.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ggq(std.fk* @this, std.fk* _Right)
    {
        Module1.ggv(@this, _Right);
        var t = *((long*)@this) == *((long*)_Right) ? true : false;

        return t;
    }

    /// <summary>
    /// Advances an int iterator by one element, which is 4 bytes.
    /// </summary>
    internal static std.fk* ggr(std.fk* @this)
    {
        *((long*)@this) = *((long*)@this) + 4L;

        return @this;
    }

    internal static int* ggs(std.fk* @this)
    {
        var t = *((int**)@this);

        return t;
    }

    internal static std.fk* ggt(std.fk* @this, int* _Parg, std._Container_base0* _Pvector)
    {
        *((int**)@this) = _Parg;
        Module1.fzb((std._Iterator_base0*)@this, (void*)_Pvector);

        return @this;
    }

    internal static void ggv(std.fk* @this, std.fk* _Right)
    {
        return;
    }

    internal static std.fm* ggw(std.fl* @this)
    {
        var t = Module1.ggz((std.fn*)@this);

        return t;
    }

    internal static void ggx(std.fl* @this, int* _First, int* _Last)
    {
        Module1.ghc(_First, _Last, Module1.ggw(@this));
    }

    /// <summary>
    /// Releases storage using the 4-byte element size.
    /// </summary>
    internal static void ggy(std.fm* @this, int* _Ptr, ulong _Count)
    {
        Module1.fwh((void*)_Ptr, _Count * 4UL);
    }

    internal static std.fm* ggz(std.fn* @this)
    {
        var t = (std.fm*)@this;

        return t;
    }

    internal static std.fo* gha(std.fo* _Val)
    {
        var t = _Val;

        return t;
    }

    internal static std.fn* ghb(std.fn* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.ghe((std.fm*)@this);
        Module1.ghd((std.fo*)@this);

        return @this;
    }

    internal static void ghc(int* _First, int* _Last, std.fm* _Al)
    {
        return;
    }

    internal static std.fm* ghe(std.fm* @this)
    {
        return @this;
    }

    internal static void* @new(ulong __unnamed000, void* _Where, j.__clr_placement_new_t _Ignored2)
    {
        var void1 = _Where;

        return void1;
    }

    internal static void ghh()
    {
        ako = Module1.sqrt(2);
    }

    internal static void ghi()
    {
        akm = 1 / ako;
    }

    internal static void ghl(CMapStringToString* @this, char* key, char* newValue)
    {
        Module1.jsm(Module1.kaz(@this, key), newValue);
    }

    internal static void ghq()
    {
        anb = Module1.sqrt(2);
    }

    internal static void ghr()
    {
        amz = 1 / anb;
    }

    internal static void gkt()
    {
        arg = Module1.sqrt(2);
    }

    internal static void gku()
    {
        are = 1 / arg;
    }

    /// <summary>
    /// An unchecked element address with a 16-byte stride.
    /// </summary>
    internal static std.cm* gkx(std.cg* @this, ulong _Pos)
    {
        var t = (std.cm*)(*((long*)@this) + (long)(_Pos * 16UL));

        return t;
    }

    internal static void gkz(std.cg* @this, std.cm* _Val)
    {
        Module1.gla(@this, Module1.glg(_Val));
    }

    internal static void gle(std.cg* @this, std.cm* _First, std.cm* _Last)
    {
        return;
    }

    internal static std.cm* glg(std.cm* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static std.cm* glh(std.cm* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static std.ck* glk(std.ck* @this, std._Zero_then_variadic_args_t __unnamed000)
    {
        Module1.glr(Module1.fxh((std.cg*)@this));
        Module1.fye((std.cl*)@this);
        return @this;
    }

    /// <summary>
    /// The same growth rule applied to the vector of 16-byte elements.
    /// </summary>
    internal static ulong gln(std.cg* @this, ulong _Newsize)
    {
        var _Oldcapacity = Module1.glt(@this);
        ulong t = _Oldcapacity > Module1.glq(@this) - _Oldcapacity / 2UL ? _Newsize : (_Oldcapacity + _Oldcapacity / 2UL < _Newsize ? _Newsize : _Oldcapacity + _Oldcapacity / 2UL);

        return t;
    }

    internal static std.cm* glp(std.cg* @this, std.cm* _First, std.cm* _Last, std.cm* _Dest)
    {
        var t = Module1.glw(_First, _Last, _Dest, Module1.mxf(@this));

        return t;
    }

    internal static std.cj* glr(std.cj* @this)
    {
        return @this;
    }

    internal static void gls(std.cg* @this, std.cm* _First, std.cm* _Last, std.cm* _Dest, std.ay _Backout)
    {
        Module1.glw(_First, _Last, _Dest, Module1.mxf(@this));
    }

    /// <summary>
    /// The maximum count for 16-byte elements.
    /// </summary>
    internal static ulong glu(std.cj* A_0)
    {
        var t = 1152921504606846975UL;

        return t;
    }

    internal static double* glv(double* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static void gmd()
    {
        atp = Module1.sqrt(2);
    }

    internal static void gme()
    {
        atn = 1 / atp;
    }

    /// <summary>
    /// An unchecked double address with an 8-byte stride.
    /// </summary>
    internal static double* gmf(std.be* @this, ulong _Pos)
    {
        var t = (double*)(*((long*)@this) + (long)(_Pos * 8UL));

        return t;
    }

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool gmg(ATL.bg* str1, char* psz2)
    {
        var t = !(Module1.kcs(str1, psz2) != 0) ? true : false;

        return t;
    }

    internal static void gmh(void* p)
    {
        delete(p);
    }

    internal static void* gmi(ulong nSize)
    {
        var void1 = Module1.@new(nSize);

        return void1;
    }

    internal static void gmp()
    {
        aut = Module1.sqrt(2);
    }

    internal static void gmq()
    {
        aur = 1 / aut;
    }

    internal static void gmt(std.be* @this, std.be* _Right, std._Equal_allocators _Alty)
    {
        Module1.fuw(@this);
        Module1.gmw(Module1.mxa(@this), Module1.mxa(_Right));
        Module1.gmu((std.bv*)@this, (std.bv*)_Right);
    }

    internal static std.be* gmv(std.be* _Val)
    {
        var t = _Val;

        return t;
    }

    internal static void gmw(std.bk* _Left, std.bk* _Right)
    {
        Module1.gmx(_Right);
    }

    internal static std.bk* gmx(std.bk* _Arg)
    {
        var t = _Arg;

        return t;
    }

    internal static void gnc()
    {
        axi = Module1.sqrt(2);
    }

    internal static void gnd()
    {
        axg = 1 / axi;
    }

    internal static void gni(std.fx* @this)
    {
        Module1.gnn((std.gb*)@this);
    }

    internal static std.fy* gnj(std.fy* @this)
    {
        Module1.gnk((std.fz*)@this);

        return @this;
    }

    internal static std.fz* gnk(std.fz* @this)
    {
        Module1.gnl((std.ga*)@this);

        return @this;
    }

    /// <summary>
    /// Nulls the first pointer, leaving the object in an empty state.
    /// </summary>
    internal static std.ga* gnl(std.ga* @this)
    {
        *((long*)@this) = default;

        return @this;
    }
}
