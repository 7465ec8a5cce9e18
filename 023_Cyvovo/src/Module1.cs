/*
 * Low-level helpers for native memory held through raw pointers. They size and allocate typed
 * arrays of geometry values, PRC attributes, doubles, uints, pointers and proxies; they release or
 * reset single-word owning slots, move owned addresses between slots, and forward teardown to one
 * helper per type. Nearly every handle is read or written as one 64-bit word through a long cast,
 * so a slot holds an address and zero means empty. Allocation follows one pattern: check a
 * per-type count bound, compute the byte count, then call esf for 4096 bytes or more, @new for
 * smaller nonzero sizes, and return null for zero. Many methods only reinterpret or return their
 * argument, and several release methods have empty bodies. The Init methods fill static math
 * constants, and each inverse-square-root method reads a value that its square-root method must
 * have set first.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

using Cyvovo.Core.ClrUtilities;
using msclr;
using Cyvovo.Core;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns _Where unchanged and ignores _Size. Nothing is allocated, so the caller must supply
    /// storage large enough for the object.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where)
    {
        return _Where;
    }
    internal static long MaxLongValue()
    {
        return long.MaxValue;
    }
    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* instance)
    {
        __ExceptionPtrDestroy((void*)instance);
    }
    /// <summary>
    /// Copies _Rhs into instance through __ExceptionPtrCopy and returns the destination, so calls
    /// can chain. The destination comes first in both the parameters and the helper call.
    /// </summary>
    internal static unsafe std.exception_ptr* AssignExceptionPtr(std.exception_ptr* instance, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy((void*)instance, (void*)_Rhs);
        return instance;
    }
    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        return Module1.@new(_Bytes);
    }
    internal static ulong PassThroughLength(ulong _Len)
    {
        return _Len;
    }
    /// <summary>
    /// Empty body: calling it leaves the container base untouched. The other empty Release, Destroy
    /// and Init methods below behave the same way.
    /// </summary>
    internal static unsafe void ReleaseContainerBase(std._Container_base0* instance)
    {
    }
    internal static unsafe void InitContainerBase(std._Container_base0* instance, std._Fake_allocator* allocator)
    {
    }
    /// <summary>
    /// Writes zero into the first 8 bytes so the base's only word reads as empty, then returns the
    /// same pointer.
    /// </summary>
    internal static unsafe std._Container_base12* ResetContainer(std._Container_base12* instance)
    {
        *(long*)instance = 0L;
        return instance;
    }
    internal static unsafe void ReleaseIteratorBase(std._Iterator_base12* instance)
    {
    }
    /// <summary>
    /// Copies the parent's first 8-byte word into the iterator's first word. A null parent is never
    /// dereferenced; the iterator's word is set to zero instead.
    /// </summary>
    internal static unsafe void BindIteratorToContainer(std._Iterator_base12* instance, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(long*)instance = *(long*)_Parent;
        }
        else
        {
            *(long*)instance = 0L;
        }
    }
    internal static unsafe void DestroyContainerBase(std._Container_base12* instance)
    {
    }
    /// <summary>
    /// Returns instance and leaves it unwritten; allocator and container are not read.
    /// </summary>
    internal static unsafe std._Fake_proxy_ptr_impl* InitFakeProxyPtr(std._Fake_proxy_ptr_impl* instance, std._Fake_allocator* allocator, std._Container_base0* container)
    {
        return instance;
    }
    internal static unsafe void DestroyFakeProxyPtr(std._Fake_proxy_ptr_impl* instance)
    {
    }
    /// <summary>
    /// Zeroes only the first 8-byte word of the proxy pointer.
    /// </summary>
    internal static unsafe void ResetContainerProxyPtr(std._Basic_container_proxy_ptr12* instance)
    {
        *(long*)instance = 0L;
    }
    internal static unsafe std.ed* AssignSourceRef(std.ed* instance, std.ed* source)
    {
        return instance;
    }
    /// <summary>
    /// Math.Acos(-1.0) evaluates to pi (about 3.14159) and stores it in arl.
    /// </summary>
    internal static void InitPiConstant()
    {
        Module1.arl = Math.Acos(-1.0);
    }
    internal static unsafe void ReleaseStateBlock(std.fo* instance)
    {
    }
    internal static void InitSqrtTwoConstant()
    {
        Module1.atl = Math.Sqrt(2.0);
    }
    /// <summary>
    /// Reads atl, so InitSqrtTwoConstant must run first. If atl still held its default 0.0, the
    /// division would store positive infinity (1.0 / 0.0) in arq.
    /// </summary>
    internal static void InitInverseSqrtTwoConstant()
    {
        Module1.arq = 1.0 / Module1.atl;
    }
    /// <summary>
    /// Each Destroy*Base method forwards to exactly one helper: ekx, elc, elh, ell or eln. The
    /// Release*Storage methods further down reach the same helpers through a stored address.
    /// </summary>
    internal static unsafe void DestroyLineString2DBase(std.NativeBlock24T* instance)
    {
        Module1.ekx(instance);
    }
    internal static unsafe void DestroyLineString3DBase(std.NativeBlock24U* instance)
    {
        Module1.elc(instance);
    }
    internal static unsafe void DestroyPoint3DBase(std.NativeBlock24X* instance)
    {
        Module1.elh(instance);
    }
    internal static unsafe void DestroyPairBase(std.NativeBlock24S* instance)
    {
        Module1.ell(instance);
    }
    internal static unsafe void DestroyPoint2DBase(std.NativeBlock24W* instance)
    {
        Module1.eln(instance);
    }
    /// <summary>
    /// Returns the pointer to the smaller of the two pointed-to values, and _Left on a tie. With
    /// *_Left = 5 and *_Right = 3 it returns _Right; with both equal to 4 it returns _Left.
    /// </summary>
    internal static unsafe ulong* MaxPointer(ulong* _Left, ulong* _Right)
    {
        return (*_Right >= *_Left) ? _Left : _Right;
    }
    internal static unsafe void ReleaseSequenceBase(std.NativeBlock24AI* instance)
    {
        Module1.els(instance);
    }
    internal static unsafe void ReleaseDoubleBase(std.NativeBlock24AC* instance)
    {
        Module1.elw(instance);
    }
    internal static unsafe std.je* PassThroughDoubleAllocator(std.je* instance)
    {
        return instance;
    }
    /// <summary>
    /// Passes the slot to emg first, then frees the address the slot holds. The order matters
    /// because the address is read only after emg returns.
    /// </summary>
    internal static unsafe void ReleaseContainerProxy(std.jg* instance)
    {
        Module1.emg(instance);
        // The address is taken after emg has run, so whatever emg leaves in the slot is what gets
        // freed.
        std._Container_proxy* ptr = (std._Container_proxy*)(*(long*)instance);
        *(long*)instance = 0L;
        // The slot was zeroed before this 16-byte delete, so the slot never holds an address that
        // has already been freed.
        Module1.delete((void*)ptr, 16ul);
    }
    /// <summary>
    /// Moves ownership: reads other's address, zeroes other, then stores the address in instance.
    /// Because the read happens before the zeroing, passing the same slot as both arguments keeps
    /// the address rather than losing it.
    /// </summary>
    internal static unsafe jh* TransferCharPointer(jh* instance, jh* other)
    {
        char* intPtr = (char*)(*(long*)other);
        *(long*)other = 0L;
        *(long*)instance = (long)intPtr;
        return instance;
    }
    /// <summary>
    /// Same three-step move as TransferCharPointer, applied to an sbyte address; the same-slot case
    /// is handled the same way.
    /// </summary>
    internal static unsafe ji* TransferSbytePointer(ji* instance, ji* other)
    {
        sbyte* intPtr = (sbyte*)(*(long*)other);
        *(long*)other = 0L;
        *(long*)instance = (long)intPtr;
        return instance;
    }
    /// <summary>
    /// Returns the stored address and zeroes the slot, so the slot no longer holds it and the
    /// caller receives it.
    /// </summary>
    internal static unsafe sbyte* DetachSbytePointer(msclr.interop.details.jj* instance)
    {
        long result = *(long*)instance;
        *(long*)instance = 0L;
        return (sbyte*)result;
    }
    /// <summary>
    /// Reads the stored address without clearing it, so the slot still holds it afterwards.
    /// </summary>
    internal static unsafe sbyte* PeekSbytePointer(msclr.interop.details.jj* instance)
    {
        return (sbyte*)(*(long*)instance);
    }
    /// <summary>
    /// Hands the stored address to ReleasePointer but does not zero the slot, so the slot keeps
    /// that address after the call.
    /// </summary>
    internal static unsafe void FreeSbytePointer(msclr.interop.details.jj* instance)
    {
        Module1.ReleasePointer((void*)(*(long*)instance));
    }
    /// <summary>
    /// Overwrites the slot with the address returned by AllocateRaw. Any address already stored
    /// there is not released first.
    /// </summary>
    internal static unsafe msclr.interop.details.jj* AllocateSbytePointer(msclr.interop.details.jj* instance, ulong _size)
    {
        *(long*)instance = (long)Module1.AllocateRaw(_size);
        return instance;
    }
    internal static unsafe void ReleaseOsBase(std.kv* instance)
    {
    }
    internal static unsafe void ReleaseBxtyBase(std.kz* instance)
    {
    }
    /// <summary>
    /// Treats the slot's 8-byte word as an address and calls els only when it is nonzero, so an
    /// empty slot is skipped. The slot itself is not cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseSequenceStorage(std.lb* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.els((std.NativeBlock24AI*)stored);
        }
    }
    /// <summary>
    /// Same nonzero guard as ReleaseSequenceStorage, dispatching to eln. The helpers used by the
    /// following methods (elh, elc, ekx) match the Destroy*Base methods.
    /// </summary>
    internal static unsafe void ReleaseWideStorage(std.ld* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.eln((std.NativeBlock24W*)stored);
        }
    }
    internal static unsafe void ReleasePoint3DStorage(std.le* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.elh((std.NativeBlock24X*)stored);
        }
    }
    internal static unsafe void ReleaseLineString3DStorage(std.lf* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.elc((std.NativeBlock24U*)stored);
        }
    }
    internal static unsafe void ReleaseLineString2DStorage(std.lg* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.ekx((std.NativeBlock24T*)stored);
        }
    }
    internal static unsafe std.lh* AsLineString2DAllocator(std.NativeBlock24T* instance)
    {
        return (std.lh*)instance;
    }
    internal static unsafe std.lh* ViewAsLineString2DAllocator(std.NativeBlock24T* instance)
    {
        return (std.lh*)instance;
    }
    /// <summary>
    /// Returns instance and ignores _Al. The other PassThrough*Allocator methods do the same.
    /// </summary>
    internal static unsafe std.lh* PassThroughLineString2DAllocator(std.lh* instance, std.lh* _Al)
    {
        return instance;
    }
    internal static unsafe std.lj* AsLineString3DAllocator(std.NativeBlock24U* instance)
    {
        return (std.lj*)instance;
    }
    internal static unsafe std.lj* ViewAsLineString3DAllocator(std.NativeBlock24U* instance)
    {
        return (std.lj*)instance;
    }
    internal static unsafe std.lj* PassThroughLineString3DAllocator(std.lj* instance, std.lj* _Al)
    {
        return instance;
    }
    internal static unsafe std.gp* AsPoint3DAllocator(std.NativeBlock24X* instance)
    {
        return (std.gp*)instance;
    }
    internal static unsafe std.gp* ViewAsPoint3DAllocator(std.NativeBlock24X* instance)
    {
        return (std.gp*)instance;
    }
    internal static unsafe std.gp* PassThroughPoint3DAllocator(std.gp* instance, std.gp* _Al)
    {
        return instance;
    }
    internal static unsafe std.gs* AsPoint2DAllocator(std.NativeBlock24W* instance)
    {
        return (std.gs*)instance;
    }
    internal static unsafe std.gs* ViewAsPoint2DAllocator(std.NativeBlock24W* instance)
    {
        return (std.gs*)instance;
    }
    internal static unsafe std.gs* PassThroughPoint2DAllocator(std.gs* instance, std.gs* _Al)
    {
        return instance;
    }
    internal static unsafe std.of* AsUintAllocator(std.NativeBlock24AI* instance)
    {
        return (std.of*)instance;
    }
    /// <summary>
    /// Empty body: the range _First.._Last is not read and nothing is stored into instance.
    /// </summary>
    internal static unsafe void ConstructUintRange(std.NativeBlock24AI* instance, uint* _First, uint* _Last)
    {
    }
    internal static unsafe std.of* PassThroughUintAllocator(std.of* instance, std.of* _Al)
    {
        return instance;
    }
    internal static unsafe std.oh* AsContainerProxyAllocator(std.jg* instance)
    {
        return (std.oh*)instance;
    }
    internal static unsafe std.oi* AsProxyStorageAllocator(std.jg* instance)
    {
        return (std.oi*)instance;
    }
    internal static unsafe void ReleaseContainerProxyAllocator(std.jg* instance)
    {
    }
    internal static unsafe PRCSingleAttribute* AllocatePrcSingleAttributes(std.oi* instance, ulong _Count)
    {
        // 192153584101141162 is the largest count whose product with 96 still fits in 64 bits. Any
        // larger count is passed to eho before the multiply.
        if (_Count > 192153584101141162ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count * 96ul;
        void* result;
        // Worked split: 40 items is 3840 bytes and goes to @new; 43 items is 4128 bytes and goes
        // to esf; 0 items yields null.
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (PRCSingleAttribute*)result;
    }
    /// <summary>
    /// Returns the pointer to the larger value, and _Left on a tie. This is the opposite choice
    /// from MaxPointer.
    /// </summary>
    internal static unsafe ulong* MaxPointerOfPair(ulong* _Left, ulong* _Right)
    {
        return (*_Left >= *_Right) ? _Left : _Right;
    }
    internal static unsafe char* DetachCharPointer(jh* instance)
    {
        char* result = (char*)(*(long*)instance);
        *(long*)instance = 0L;
        return result;
    }
    internal static unsafe sbyte* DetachSbytePointerJi(ji* instance)
    {
        long result = *(long*)instance;
        *(long*)instance = 0L;
        return (sbyte*)result;
    }
    internal static unsafe std.ArgumentHolder* AsOsAllocator(std.DataHolder* instance)
    {
        return (std.ArgumentHolder*)instance;
    }
    internal static unsafe std.ArgumentHolder* ViewAsOsAllocator(std.DataHolder* instance)
    {
        return (std.ArgumentHolder*)instance;
    }
    /// <summary>
    /// Returns long.MaxValue whatever instance points to.
    /// </summary>
    internal static unsafe ulong MaxSizeOfDu(std.DataHolder* instance)
    {
        return 9223372036854775807ul;
    }
    internal static unsafe void ReleaseBxtyStorage(std.kz._Bxty* instance)
    {
    }
    internal static unsafe std.ArgumentHolder* PassThroughOsAllocator(std.ArgumentHolder* instance, std.ArgumentHolder* _Al)
    {
        return instance;
    }
    internal static unsafe sbyte* AllocateSbytes(std.ArgumentHolder* instance, ulong _Count)
    {
        void* result;
        if (_Count >= 4096ul)
        {
            result = Module1.esf(_Count);
        }
        else if (_Count != 0ul)
        {
            result = Module1.@new(_Count);
        }
        else
        {
            result = null;
        }
        return (sbyte*)result;
    }
    internal static unsafe std.lh* AsLineString2DAllocatorFromOw(std.ow* instance)
    {
        return (std.lh*)instance;
    }
    internal static unsafe std.lh* ViewAsLineString2DAllocatorFromOw(std.ow* instance)
    {
        return (std.lh*)instance;
    }
    internal static unsafe Quadri.Math.LineString2D* AllocateLineString2Ds(std.lh* _Al, ulong _Count)
    {
        // 144115188075855871 is 2^57 - 1, the largest count that survives the shift by 7 (multiply
        // by 128) without overflow.
        if (_Count > 144115188075855871ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 7;
        void* result;
        // Worked split: 31 items is 3968 bytes and goes to @new; 32 items is exactly 4096 bytes
        // and goes to esf.
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (Quadri.Math.LineString2D*)result;
    }
    internal static unsafe std.lj* AsLineString3DAllocatorFromOx(std.ox* instance)
    {
        return (std.lj*)instance;
    }
    internal static unsafe std.lj* ViewAsLineString3DAllocatorFromOx(std.ox* instance)
    {
        return (std.lj*)instance;
    }
    internal static unsafe Quadri.Math.LineString3D* AllocateLineString3Ds(std.lj* _Al, ulong _Count)
    {
        // 109802048057794950 is the floor of (2^64 - 1) / 168. Worked split: 24 items is 4032
        // bytes via @new; 25 items is 4200 bytes via esf.
        if (_Count > 109802048057794950ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count * 168ul;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (Quadri.Math.LineString3D*)result;
    }
    internal static unsafe std.gp* AsPoint3DAllocatorFromOy(std.oy* instance)
    {
        return (std.gp*)instance;
    }
    internal static unsafe std.gp* ViewAsPoint3DAllocatorFromOy(std.oy* instance)
    {
        return (std.gp*)instance;
    }
    internal static unsafe Quadri.Math.Point3D* AllocatePoint3Ds(std.gp* _Al, ulong _Count)
    {
        // 576460752303423487 is 2^59 - 1, the bound for a shift by 5 (multiply by 32). Worked
        // split: 127 items is 4064 bytes via @new; 128 items is 4096 bytes via esf.
        if (_Count > 576460752303423487ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 5;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (Quadri.Math.Point3D*)result;
    }
    internal static unsafe std.oz* AsOzFromGr(std.NativeBlock24S* instance)
    {
        return (std.oz*)instance;
    }
    internal static unsafe std.gs* AsPoint2DAllocatorFromPa(std.pa* instance)
    {
        return (std.gs*)instance;
    }
    internal static unsafe std.gs* ViewAsPoint2DAllocatorFromPa(std.pa* instance)
    {
        return (std.gs*)instance;
    }
    internal static unsafe Quadri.Math.Point2D* AllocatePoint2Ds(std.gs* _Al, ulong _Count)
    {
        // 768614336404564650 is the floor of (2^64 - 1) / 24. Worked split: 170 items is 4080
        // bytes via @new; 171 items is 4104 bytes via esf.
        if (_Count > 768614336404564650ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count * 24ul;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (Quadri.Math.Point2D*)result;
    }
    internal static unsafe std.of* AsUintAllocatorFromRl(std.rl* instance)
    {
        return (std.of*)instance;
    }
    internal static unsafe std.of* ViewAsUintAllocatorFromJb(std.NativeBlock24AI* instance)
    {
        return (std.of*)instance;
    }
    internal static unsafe uint* AllocateUints(std.of* _Al, ulong _Count)
    {
        // 4611686018427387903 is 2^62 - 1, the bound for a shift by 2 (multiply by 4). Worked
        // split: 1023 uints is 4092 bytes via @new; 1024 uints is 4096 bytes via esf.
        if (_Count > 4611686018427387903ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 2;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (uint*)result;
    }
    internal static unsafe std.je* AsDoubleAllocatorFromGi(std.NativeBlock24AC* instance)
    {
        return (std.je*)instance;
    }
    internal static unsafe std.je* ViewAsDoubleAllocatorFromGi(std.NativeBlock24AC* instance)
    {
        return (std.je*)instance;
    }
    /// <summary>
    /// Empty body: the double range is neither read nor copied into instance.
    /// </summary>
    internal static unsafe void ConstructDoubleRange(std.NativeBlock24AC* instance, double* _First, double* _Last)
    {
    }
    internal static unsafe std.oi* AsPrcAllocatorFromRp(std.rp* instance)
    {
        return (std.oi*)instance;
    }
    internal static unsafe std.oh* ViewAsContainerProxyAllocator(std.jg* instance)
    {
        return (std.oh*)instance;
    }
    /// <summary>
    /// Returns the same bound AllocatePrcSingleAttributes and MaxPrcCount use. It is not the
    /// 1152921504606846975 bound that AllocateContainerProxies applies to 16-byte proxies.
    /// </summary>
    internal static unsafe ulong MaxCountOfContainerProxy(std.jg* instance)
    {
        return 192153584101141162ul;
    }
    internal static unsafe PRCSingleAttribute** AllocatePrcSingleAttributePointers(std.rq* instance, ulong _Count)
    {
        // 2305843009213693951 is 2^61 - 1, the bound for a shift by 3 (multiply by 8). Worked
        // split: 511 pointers is 4088 bytes via @new; 512 pointers is 4096 bytes via esf.
        if (_Count > 2305843009213693951ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 3;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (PRCSingleAttribute**)result;
    }
    internal static unsafe std.ArgumentHolder* AsOsAllocatorFromKv(std.kv* instance)
    {
        return (std.ArgumentHolder*)instance;
    }
    internal static unsafe std.ArgumentHolder* ViewAsOsAllocatorFromKv(std.kv* instance)
    {
        return (std.ArgumentHolder*)instance;
    }
    /// <summary>
    /// Returns ulong.MaxValue; AllocateSbytes applies no count bound of its own either.
    /// </summary>
    internal static unsafe ulong MaxOsCount(std.ArgumentHolder* allocator)
    {
        return 18446744073709551615ul;
    }
    /// <summary>
    /// Copies one byte from _Right into _Left.
    /// </summary>
    internal static unsafe void CopySbyteValue(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }
    internal static unsafe std.oz* AsOzFromSa(std.sa* instance)
    {
        return (std.oz*)instance;
    }
    internal static unsafe std.of* ViewAsUintAllocatorFromRl(std.rl* instance)
    {
        return (std.of*)instance;
    }
    internal static unsafe std.je* AsDoubleAllocatorFromSp(std.sp* instance)
    {
        return (std.je*)instance;
    }
    internal static unsafe std.je* ViewAsDoubleAllocatorFromSp(std.sp* instance)
    {
        return (std.je*)instance;
    }
    internal static unsafe std.oi* AsPrcAllocatorFromJg(std.jg* instance)
    {
        return (std.oi*)instance;
    }
    internal static unsafe ulong MaxPrcCount(std.oi* allocator)
    {
        return 192153584101141162ul;
    }
    internal static unsafe std.oi* ViewAsPrcAllocatorFromRp(std.rp* instance)
    {
        return (std.oi*)instance;
    }
    internal static unsafe Quadri.Math.LineString2D* IdentityLineString2DPointer(Quadri.Math.LineString2D* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Forwards the range and destination to ere, with instance reinterpreted as the lh allocator
    /// view, and returns whatever ere returns. MoveLineString3DRange, MovePoint3DRange and
    /// MovePoint2DRange do the same through erg, eri and erk.
    /// </summary>
    internal static unsafe Quadri.Math.LineString2D* MoveLineString2DRange(std.NativeBlock24T* instance, Quadri.Math.LineString2D* _First, Quadri.Math.LineString2D* _Last, Quadri.Math.LineString2D* _Dest)
    {
        return Module1.ere(_First, _Last, _Dest, (std.lh*)instance);
    }
    internal static unsafe Quadri.Math.LineString3D* IdentityLineString3DPointer(Quadri.Math.LineString3D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.LineString3D* MoveLineString3DRange(std.NativeBlock24U* instance, Quadri.Math.LineString3D* _First, Quadri.Math.LineString3D* _Last, Quadri.Math.LineString3D* _Dest)
    {
        return Module1.erg(_First, _Last, _Dest, (std.lj*)instance);
    }
    internal static unsafe Quadri.Math.Point3D* IdentityPoint3DPointer(Quadri.Math.Point3D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.Point3D* MovePoint3DRange(std.NativeBlock24X* instance, Quadri.Math.Point3D* _First, Quadri.Math.Point3D* _Last, Quadri.Math.Point3D* _Dest)
    {
        return Module1.eri(_First, _Last, _Dest, (std.gp*)instance);
    }
    internal static unsafe Quadri.Math.Point2D* IdentityPoint2DPointer(Quadri.Math.Point2D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.Point2D* MovePoint2DRange(std.NativeBlock24W* instance, Quadri.Math.Point2D* _First, Quadri.Math.Point2D* _Last, Quadri.Math.Point2D* _Dest)
    {
        return Module1.erk(_First, _Last, _Dest, (std.gs*)instance);
    }
    /// <summary>
    /// Stores *_New_val into *_Val and returns the value *_Val held before. The caller therefore
    /// receives the old proxy address instead of losing it.
    /// </summary>
    internal static unsafe std._Container_proxy* SwapContainerProxyPointer(std._Container_proxy** _Val, void** _New_val)
    {
        long previous = *(long*)_Val;
        *(long*)_Val = (long)(*(long*)_New_val);
        return (std._Container_proxy*)previous;
    }
    /// <summary>
    /// Frees _Ptr as a 16-byte block and ignores _Al. The 16 bytes match the per-proxy size used in
    /// AllocateContainerProxies.
    /// </summary>
    internal static unsafe void DestroyProxyPointer(std.AllocatorBase* _Al, std._Container_proxy* _Ptr)
    {
        Module1.delete((void*)_Ptr, 16ul);
    }
    internal static unsafe std.NativeBlock24AC* IdentityDoubleAllocatorRef(std.NativeBlock24AC* _Val)
    {
        return _Val;
    }
    internal static unsafe PRCSingleAttribute* IdentityPrcPointer(PRCSingleAttribute* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe std.AllocatorBase* AssignAllocatorFromOi(std.AllocatorBase* instance, std.oi* allocator)
    {
        return instance;
    }
    internal static unsafe sbyte* IdentitySbytePointer(sbyte* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void DestroyUintRange(uint* _First, uint* _Last, std.of* _Al)
    {
    }
    internal static unsafe void SwapDoubleAllocators(std.je* _Left, std.je* _Right)
    {
    }
    /// <summary>
    /// Passes an empty forward_iterator_tag local to ery, together with instance and the unchanged
    /// range.
    /// </summary>
    internal static unsafe void ConstructDoubleRangeTagged(std.NativeBlock24AC* instance, double* _First, double* _Last)
    {
        std.forward_iterator_tag forward_iterator_tag;
        Module1.ery(instance, _First, _Last, forward_iterator_tag);
    }
    internal static unsafe std.rq* AssignRqAllocator(std.rq* instance, std.oi* allocator)
    {
        return instance;
    }
    internal static unsafe void DestroyPrcPointer(PRCSingleAttribute** _Obj)
    {
    }
    /// <summary>
    /// Subtracts the addresses held by the two iterators and shifts right by 3 to count 8-byte
    /// pointers. Addresses 0x1040 and 0x1000 differ by 64 bytes, giving 8; the arithmetic shift
    /// keeps a reversed range negative, so -64 gives -8.
    /// </summary>
    internal static unsafe long PrcPointerDistance(PRCSingleAttribute*** _First, PRCSingleAttribute*** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }
    internal static unsafe void DestroyPrcPointerRange(PRCSingleAttribute** _First, PRCSingleAttribute** _Last)
    {
    }
    /// <summary>
    /// Calls eqk on _Ptr with flags 0; the allocator argument is not used.
    /// </summary>
    internal static unsafe void ReleasePrcAt(std.oi* allocator, PRCSingleAttribute* _Ptr)
    {
        Module1.eqk(_Ptr, 0u);
    }
    /// <summary>
    /// Applies the same bound and 96-byte size as AllocatePrcSingleAttributes but allocates
    /// nothing. A size computed here therefore equals what that method would request.
    /// </summary>
    internal static ulong ComputePrcBytes(ulong _Count)
    {
        if (_Count > 192153584101141162ul)
        {
            Module1.eho();
        }
        return _Count * 96ul;
    }
    internal static unsafe void* AllocateRawBytes(ulong _Bytes)
    {
        if (_Bytes >= 4096ul)
        {
            return Module1.esf(_Bytes);
        }
        if (_Bytes != 0ul)
        {
            return Module1.@new(_Bytes);
        }
        return null;
    }
    internal static unsafe void DestroySbytePointer(sbyte** _Obj)
    {
    }
    /// <summary>
    /// Copies the address held in source into _Obj; afterwards both locations hold the same
    /// address.
    /// </summary>
    internal static unsafe void AssignSbytePointer(sbyte** _Obj, sbyte** source)
    {
        *(long*)_Obj = *(long*)source;
    }
    internal static ulong PassThroughCount(ulong _Count)
    {
        return _Count;
    }
    /// <summary>
    /// Each Compute*Bytes method repeats the bound and multiplier of the matching Allocate* method
    /// without allocating. ComputeLineString2DBytes uses 128 bytes per item, so 3 items is 384
    /// bytes.
    /// </summary>
    internal static ulong ComputeLineString2DBytes(ulong _Count)
    {
        if (_Count > 144115188075855871ul)
        {
            Module1.eho();
        }
        return _Count * 128ul;
    }
    internal static ulong ComputeLineString3DBytes(ulong _Count)
    {
        if (_Count > 109802048057794950ul)
        {
            Module1.eho();
        }
        return _Count * 168ul;
    }
    internal static ulong ComputePoint3DBytes(ulong _Count)
    {
        if (_Count > 576460752303423487ul)
        {
            Module1.eho();
        }
        return _Count * 32ul;
    }
    internal static ulong ComputePoint2DBytes(ulong _Count)
    {
        if (_Count > 768614336404564650ul)
        {
            Module1.eho();
        }
        return _Count * 24ul;
    }
    internal static ulong ComputeUintBytes(ulong _Count)
    {
        if (_Count > 4611686018427387903ul)
        {
            Module1.eho();
        }
        return _Count << 2;
    }
    internal static unsafe void ConstructDoubleRangeAlloc(double* _First, double* _Last, std.je* _Al)
    {
    }
    /// <summary>
    /// Shares AllocateDoubles' and AllocatePrcSingleAttributePointers' bound of 2^61 - 1 and the
    /// 8-byte element size.
    /// </summary>
    internal static ulong ComputePointerBytes(ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
        {
            Module1.eho();
        }
        return _Count << 3;
    }
    internal static unsafe std._Container_proxy* AllocateContainerProxies(std.AllocatorBase* _Al, ulong _Count)
    {
        // 1152921504606846975 is 2^60 - 1, the bound for a shift by 4 (multiply by 16).
        if (_Count > 1152921504606846975ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 4;
        void* result;
        // Worked split: 255 proxies is 4080 bytes via @new; 256 proxies is 4096 bytes via esf.
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (std._Container_proxy*)result;
    }
    internal static unsafe std.oz* IdentityOz(std.oz* instance)
    {
        return instance;
    }
    /// <summary>
    /// Same 2^61 - 1 bound as MaxCountOfJe and AllocateDoubles.
    /// </summary>
    internal static unsafe ulong MaxCountOfGi(std.NativeBlock24AC* allocator)
    {
        return 2305843009213693951ul;
    }
    internal static unsafe std.kz._Bxty* IdentityBxty(std.kz._Bxty* instance)
    {
        return instance;
    }
    internal static unsafe ulong MaxCountOfJe(std.je* allocator)
    {
        return 2305843009213693951ul;
    }
    internal static unsafe double* AllocateDoubles(std.je* _Al, ulong _Count)
    {
        // 2^61 - 1 bounds the shift by 3 for 8-byte doubles. Worked split: 511 doubles is 4088
        // bytes via @new; 512 doubles is 4096 bytes via esf.
        if (_Count > 2305843009213693951ul)
        {
            Module1.eho();
        }
        ulong bytes = _Count << 3;
        void* result;
        if (bytes >= 4096ul)
        {
            result = Module1.esf(bytes);
        }
        else if (bytes != 0ul)
        {
            result = Module1.@new(bytes);
        }
        else
        {
            result = null;
        }
        return (double*)result;
    }
    internal static unsafe std.lh* IdentityLineString2DArg(std.lh* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.lj* IdentityLineString3DArg(std.lj* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.gp* IdentityPoint3DArg(std.gp* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.gs* IdentityPoint2DArg(std.gs* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same 16-byte delete as DestroyProxyPointer; _Al is ignored.
    /// </summary>
    internal static unsafe void ReleaseContainerProxyAt(std.AllocatorBase* _Al, std._Container_proxy* _Ptr)
    {
        Module1.delete((void*)_Ptr, 16ul);
    }
    internal static unsafe std._Container_proxy* IdentityContainerProxy(std._Container_proxy* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe std.of* IdentityOf(std.of* _Arg)
    {
        return _Arg;
    }
    internal static unsafe PRCSingleAttribute* IdentityPrc(PRCSingleAttribute* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Hands the destination and source to esm; the allocator argument is not used.
    /// </summary>
    internal static unsafe void ConstructPrcAt(std.oi* allocator, PRCSingleAttribute* _Ptr, PRCSingleAttribute* _Arg2)
    {
        Module1.esm(_Ptr, _Arg2);
    }
    internal static unsafe std.ArgumentHolder* IdentityOs(std.ArgumentHolder* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Quadri.Math.Point3D* IdentityPoint3DPtr(Quadri.Math.Point3D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void DestroyDoubleRange(double** _First, double** _Last)
    {
    }
    internal static unsafe double* IdentityDoublePtr(double* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void DestroyPrcRange(PRCSingleAttribute*** _First, PRCSingleAttribute*** _Last)
    {
    }
    internal static unsafe PRCSingleAttribute** IdentityPrcPtr(PRCSingleAttribute** _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Returns _Src unchanged; offset is ignored.
    /// </summary>
    internal static unsafe PRCSingleAttribute** IdentityPrcPtrSource(PRCSingleAttribute** _Src, long offset)
    {
        return _Src;
    }
    /// <summary>
    /// Replaces the address the iterator holds with _UIt.
    /// </summary>
    internal static unsafe void AssignPrcIterator(PRCSingleAttribute*** _It, PRCSingleAttribute** _UIt)
    {
        *(long*)_It = (long)_UIt;
    }
    internal static unsafe sbyte** IdentitySbytePtrValue(sbyte** _Val)
    {
        return _Val;
    }
    internal static unsafe sbyte** IdentitySbytePtrArgument(sbyte** _Arg)
    {
        return _Arg;
    }
    internal static unsafe Quadri.Math.Line2D* IdentityLine2D(Quadri.Math.Line2D* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Bound and size mirror AllocateContainerProxies: 16 bytes per proxy, so 3 proxies is 48
    /// bytes.
    /// </summary>
    internal static ulong ComputeProxyBytes(ulong _Count)
    {
        if (_Count > 1152921504606846975ul)
        {
            Module1.eho();
        }
        return _Count << 4;
    }
    internal static unsafe uint* IdentityUintPtr(uint* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.LineString2D* IdentityLineString2DPtr(Quadri.Math.LineString2D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.LineString3D* IdentityLineString3DPtr(Quadri.Math.LineString3D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Quadri.Math.Point2D* IdentityPoint2DPtr(Quadri.Math.Point2D* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe std._Container_proxy* IdentityContainerProxyValue(std._Container_proxy* _Val)
    {
        return _Val;
    }
    internal static unsafe std._Container_base12** IdentityContainerBasePtr(std._Container_base12** _Arg)
    {
        return _Arg;
    }
    internal static unsafe uint* IdentityUintPtrArgument(uint* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe double* IdentityDoublePointer(double* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe double* IdentityDoublePointerAlt(double* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Frees the stored address as a 16-byte block only when it is nonzero. The slot is not cleared
    /// afterwards.
    /// </summary>
    internal static unsafe void FreeXdStorage(std.xd* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            ulong size = 16ul;
            Module1.delete((void*)stored, size);
        }
    }
    internal static unsafe std.oi* PassThroughOiAllocator(std.oi* instance, std.oi* _Al)
    {
        return instance;
    }
    internal static unsafe Quadri.Math.LineString2D* IdentityLineString2DArgument(Quadri.Math.LineString2D* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Quadri.Math.LineString3D* IdentityLineString3DArgument(Quadri.Math.LineString3D* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Quadri.Math.Point3D* IdentityPoint3DArgument(Quadri.Math.Point3D* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Quadri.Math.Point2D* IdentityPoint2DArgument(Quadri.Math.Point2D* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std._Container_base12* IdentityContainerBaseValue(std._Container_base12* _Val)
    {
        return _Val;
    }
    internal static unsafe std.oh* IdentityOhValue(std.oh* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Passes a nonzero stored address to emg, but frees nothing. ReleaseContainerProxy, by
    /// contrast, also deletes the block after calling emg.
    /// </summary>
    internal static unsafe void FreeXqStorage(std.xq* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (stored != 0ul)
        {
            Module1.emg((std.jg*)stored);
        }
    }
    internal static unsafe std.oi* IdentityOiArgument(std.oi* _Arg)
    {
        return _Arg;
    }
    internal static unsafe void CopyContainerBase(std._Container_base0* instance, std._Container_base0* source)
    {
    }
    internal static unsafe void CopyIteratorBase(std._Iterator_base0* instance, void* container)
    {
    }
    /// <summary>
    /// Reads one byte from the file. _Byte is written only on success, so on false the caller's
    /// value stays as it was.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadByteFromFile(sbyte* _Byte, _iobuf* _File)
    {
        // fgetc returns -1 (EOF) on end of file or error. Any other result lies in 0..255 and
        // narrows to sbyte, so 200 becomes -56.
        int read = Module1.fgetc(_File);
        if (read == -1)
        {
            return false;
        }
        *_Byte = (sbyte)read;
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WriteByteToFile(sbyte _Byte, _iobuf* _File)
    {
        // Success means fputc did not return -1.
        return Module1.fputc(_Byte, _File) != -1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UngetByteFromFile(sbyte* _Byte, _iobuf* _File)
    {
        // The cast to byte maps a negative sbyte into 0..255 before widening, so -1 becomes 255.
        // The pushed-back value therefore never equals -1, which ungetc rejects.
        return Module1.ungetc((byte)(*_Byte), _File) != -1;
    }
    /// <summary>
    /// Stores a second copy of pi in bkm, separate from arl.
    /// </summary>
    internal static void InitPiAlternate()
    {
        Module1.bkm = Math.Acos(-1.0);
    }
    /// <summary>
    /// Passes the attributes to flm under the OccurrenceVector pointer type.
    /// </summary>
    internal static unsafe void ReleasePrcAttributes(PRCAttributes* instance)
    {
        Module1.flm((std.OccurrenceVector*)instance);
    }
    internal static unsafe void ReleaseEjState(std.RepresentationRoot* instance)
    {
    }
    internal static unsafe void ReleaseEkState(std.RepresentationList* instance)
    {
    }
    internal static unsafe void ReleaseEtState(std.BodyRoot* instance)
    {
    }
    internal static unsafe void ReleaseEuState(std.BodyList* instance)
    {
    }
    /// <summary>
    /// Passes the same address twice under two pointer types; fxj receives it as both arguments.
    /// The Destroy*Pair methods below follow the same pattern.
    /// </summary>
    internal static unsafe void ReleaseEvPair(std.ev* instance)
    {
        Module1.fxj((std.nl*)instance, (std.nm*)instance);
    }
    internal static unsafe void ReleaseEwPair(std.ew* instance)
    {
        Module1.fxh((std.ni*)instance, (std.nj*)instance);
    }
    internal static unsafe void ReleaseExState(std.UncompressedFileHandle* instance)
    {
    }
    internal static unsafe void ReleaseEyState(std.TextureHandle* instance)
    {
    }
    internal static unsafe void ReleaseEzState(std.MaterialHandle* instance)
    {
    }
    internal static unsafe void ReleaseFaState(std.StyleHandle* instance)
    {
    }
    internal static unsafe void ReleaseFbState(std.TopoContextHandle* instance)
    {
    }
    /// <summary>
    /// Calls evr on the object first; bit 0 of flags then decides whether its 168 bytes are freed.
    /// The same address is returned either way, so with flags 0 the memory stays allocated.
    /// </summary>
    internal static unsafe void* DeleteTopoContext(PRCTopoContext* instance, uint flags)
    {
        Module1.evr(instance);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)instance, 168ul);
        }
        return (void*)instance;
    }
    internal static unsafe void ReleaseFcState(std.TessHandle* instance)
    {
    }
    internal static unsafe void ReleaseFdState(std.PartDefinitionHandle* instance)
    {
    }
    /// <summary>
    /// Same flag rule as DeleteTopoContext, using evz and a 176-byte block.
    /// </summary>
    internal static unsafe void* DeletePartDefinition(PRCPartDefinition* instance, uint flags)
    {
        Module1.evz(instance);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)instance, 176ul);
        }
        return (void*)instance;
    }
    internal static unsafe void ReleaseFeState(std.ProductOccurrenceHandle* instance)
    {
    }
    /// <summary>
    /// Same flag rule, using evx and a 208-byte block.
    /// </summary>
    internal static unsafe void* DeleteProductOccurrence(PRCProductOccurrence* instance, uint flags)
    {
        Module1.evx(instance);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)instance, 208ul);
        }
        return (void*)instance;
    }
    internal static unsafe void ReleaseFfState(std.CoordinateSystemHandle* instance)
    {
    }
    internal static unsafe void ReleaseFgState(std.fg* instance)
    {
    }
    internal static unsafe void ReleaseFhState(std.fh* instance)
    {
    }
    internal static unsafe void ReleaseFiState(std.fi* instance)
    {
    }
    internal static unsafe void ReleaseFjState(std.fj* instance)
    {
    }
    internal static unsafe void ReleaseFkState(std.fk* instance)
    {
    }
    internal static unsafe void ReleaseFlState(std.fl* instance)
    {
    }
    internal static unsafe void ReleaseFmState(std.fm* instance)
    {
    }
    internal static unsafe void ReleaseFnState(std.fn* instance)
    {
    }
    internal static unsafe void DestroyFpPair(std.fp* instance)
    {
        Module1.fvz((std.mn*)instance, (std.mo*)instance);
    }
    internal static unsafe void DestroyFqPair(std.fq* instance)
    {
        Module1.fvy((std.mk*)instance, (std.ml*)instance);
    }
    internal static unsafe void DestroyFrPair(std.fr* instance)
    {
        Module1.fvx((std.mh*)instance, (std.mi*)instance);
    }
    internal static unsafe void DestroyFsPair(std.fs* instance)
    {
        Module1.fvw((std.me*)instance, (std.mf*)instance);
    }
    internal static unsafe void DestroyFtPair(std.ft* instance)
    {
        Module1.fvv((std.mb*)instance, (std.mc*)instance);
    }
    internal static unsafe void DestroyFuPair(std.fu* instance)
    {
        Module1.fvu((std.ly*)instance, (std.lz*)instance);
    }
    internal static unsafe void DestroyFvPair(std.fv* instance)
    {
        Module1.fvt((std.lv*)instance, (std.lw*)instance);
    }
    internal static unsafe void DestroyFwPair(std.fw* instance)
    {
        Module1.fvs((std.ListLink*)instance, (std.lt*)instance);
    }
    internal static unsafe void DestroyGaPair(std.ga* instance)
    {
        Module1.fvr((std.lq*)instance, (std.lr*)instance);
    }
    /// <summary>
    /// Calls ezf and returns instance so the call can chain. DestroyGbStorage calls eze instead and
    /// returns nothing.
    /// </summary>
    internal static unsafe std.NativeBlock40* ReleaseGbStorageRef(std.NativeBlock40* instance)
    {
        Module1.ezf((std.GroupStorage*)instance);
        return instance;
    }
    internal static unsafe void DestroyGbStorage(std.NativeBlock40* instance)
    {
        Module1.eze((std.GroupStorage*)instance);
    }
    /// <summary>
    /// Same flag rule, using ewg and a 760-byte block.
    /// </summary>
    internal static unsafe void* DeleteFileStructure(PRCFileStructure* instance, uint flags)
    {
        Module1.ewg(instance);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)instance, 760ul);
        }
        return (void*)instance;
    }
    internal static void InitSqrtTwoAlternate()
    {
        Module1.blj = Math.Sqrt(2.0);
    }
    /// <summary>
    /// Reads blj, so InitSqrtTwoAlternate must run first; otherwise the stored value would be 1.0 /
    /// 0.0, which is positive infinity.
    /// </summary>
    internal static void InitInverseSqrtTwoAlternate()
    {
        Module1.bko = 1.0 / Module1.blj;
    }
    /// <summary>
    /// Same flag rule and 760-byte size as DeleteFileStructure, but teardown goes through exi.
    /// </summary>
    internal static unsafe void* DeleteFileObject(oPRCFile* instance, uint flags)
    {
        Module1.exi(instance);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)instance, 760ul);
        }
        return (void*)instance;
    }
    internal static unsafe sbyte* GetSbyteFromJi(ji* instance)
    {
        return (sbyte*)(*(long*)instance);
    }
    /// <summary>
    /// Frees with Marshal.FreeHGlobal only when the slot is nonzero, then zeroes the slot
    /// unconditionally. A second call therefore finds zero and frees nothing.
    /// </summary>
    internal static unsafe void FreeHGlobalSbyte(ji* instance)
    {
        ulong stored = (ulong)(*(long*)instance);
        if (0ul != stored)
        {
            Marshal.FreeHGlobal((IntPtr)((long)stored));
        }
        *(long*)instance = 0L;
    }
    /// <summary>
    /// Stores ptr directly into the slot. An address already held there is not freed first.
    /// </summary>
    internal static unsafe ji* SetSbyteFromNative(ji* instance, IntPtr ptr)
    {
        *(long*)instance = (long)ptr;
        return instance;
    }
    internal static unsafe std.IteratorBase* FinalizeGxState(std.IteratorBase* instance)
    {
        // Calls fmi on the same address under the NodeIterator type, then returns instance.
        Module1.fmi((std.NodeIterator*)instance);
        return instance;
    }
    internal static unsafe std.ValueRef* GetGyOffset(std.IteratorBase* instance)
    {
        // Reads the address held in the iterator's first word and adds 32 bytes, so a stored
        // 0x2000 yields 0x2020.
        return (std.ValueRef*)(*(long*)instance + 32L);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsGzEqual(std.IteratorRef* instance, std.IteratorRef* _Right)
    {
        // Returns true when the two first words differ and false when they match. The inner
        // comparison yields 1 for equal words, and the == 0 test inverts it.
        return ((*(long*)instance == *(long*)_Right) ? 1 : 0) == 0;
    }
    internal static unsafe sbyte ConvertMetaToByte(int* _Meta)
    {
        // Keeps only the low 8 bits as a signed value: 300 becomes 44, and 200 becomes -56.
        return (sbyte)(*_Meta);
    }
    internal static unsafe void SetGbGroup(std.NativeBlock40* instance, PRCgroup* _Val)
    {
        // Passes the block to fyg under the GroupStorage type, together with the group pointer.
        Module1.fyg((std.GroupStorage*)instance, _Val);
    }
}
