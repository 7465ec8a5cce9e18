/*
 * Provides the low-level helpers behind the converter's native data structures. Typed allocators
 * turn an element count into a byte size and choose an allocation routine. Teardown routines pass
 * a structure's stored pointer to a helper and then free it. Node-slot setters write a pointer
 * into the first 8 bytes of a position object. GCHandle wrappers let native memory hold managed
 * objects such as a log4net logger. Radius comparison classifies design curve segments as
 * straight, arc or clothoid. jfk builds objects from type codes 1, 2 and 3, and jfr, jfu and iwe
 * return the same codes, so the two must stay in step. Each SqrtTwoN initializer has to run before
 * its InverseSqrtTwoN partner.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using Quadri.Math.Numbers;

internal partial class Module1
{
    [SuppressUnmanagedCodeSecurity(), DllImport("", EntryPoint="??3@YAXPEAX_K@Z", ExactSpelling=false, CharSet=CharSet.Ansi, SetLastError=true), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), CLSCompliant(false)]
    internal static extern unsafe void delete(void* p0, ulong p1);
    /// <summary>
    /// Native tolerance-aware comparison: value p0, operator p1, value p2 and tolerance p3. The
    /// bool comes back as a single byte (U1), so the marshalled result must stay one byte wide. jlc
    /// uses it for every radius test.
    /// </summary>
    [SuppressUnmanagedCodeSecurity(), DllImport("", EntryPoint="?nzo@MinusZeroWrapper@catl@quadri@@SA_NNW4CompareOperator@Numbers@math@5@1N@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CompareDoubles(double p0, CompareOperator p1, double p2, double p3);
    /// <summary>
    /// Native stream flag setter; it receives the stream, a flag value and a mask. jkh is the only
    /// caller shown.
    /// </summary>
    [SuppressUnmanagedCodeSecurity(), DllImport("", EntryPoint="?ocr@std@@YAAEAVios_base@1@AEAV21@_JH@Z", SetLastError=true, CallingConvention=CallingConvention.Cdecl), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), CLSCompliant(false)]
    internal static extern unsafe int SetStreamFlags(NativeInterop.ios_base* p0, int p1, int p2);
    /// <summary>
    /// Each ish overload returns 1 for its value type and does not read d or val.
    /// </summary>
    internal static unsafe int ish(Cyvovo.Novapoint.Core.IO.FeatureConverter.ShapeAttributeVisitor* d, Geodata.AsymmetricHeightAccuracyValue* val)
    {
      return 1;
    }
    internal static unsafe int ish(Cyvovo.Novapoint.Core.IO.FeatureConverter.ShapeAttributeVisitor* d, Geodata.FirstCaptureDateValue* val)
    {
      return 1;
    }
    internal static unsafe int ish(Cyvovo.Novapoint.Core.IO.FeatureConverter.ShapeAttributeVisitor* d, Geodata.ReferenceGeometryValue* val)
    {
      return 1;
    }
    /// <summary>
    /// Reads a GCHandle stored as a 64-bit integer in the first 8 bytes of d and returns its target
    /// as an ILog. The slot must hold a live handle created by GCHandle.Alloc; the handle is not
    /// freed here, so ownership stays with the structure.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe log4net.ILog isi(zb* d)
    {
        // The raw slot value is rebuilt into an IntPtr so that it can be cast back to the GCHandle
        // it was created from.
        IntPtr tmpHandleIntPtr = new IntPtr(*((long*)d));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)tmpHandleIntPtr);
        return ((log4net.ILog)handle.Target);
    }
    /// <summary>
    /// Sets SqrtTwo1 to about 1.41421356. isl divides by this field, so isk must run first.
    /// </summary>
    internal static void isk()
    {
    Module1.SqrtTwo1 = System.Math.Sqrt(2);
    }

    /// <summary>
    /// Gives about 0.70710678 once isk has run. If this ran first, the division would use whatever
    /// SqrtTwo1 held before.
    /// </summary>
    internal static void isl()
    {
    Module1.InverseSqrtTwo1 = 1 / Module1.SqrtTwo1;
    }

    /// <summary>
    /// Treats the extended table as its base table and hands it to mbk. This relies on the base
    /// part starting at the same address.
    /// </summary>
    internal static unsafe void isq(Cyvovo.Novapoint.Core.IO.FeatureConverter.LocationalAttributeConversionTableEx* d)
    {
      mbk(((Cyvovo.Novapoint.Core.IO.FeatureConverter.LocationalAttributeConversionTable*)d));
    }
    internal static void isr()
    {
    Module1.SqrtTwo2 = System.Math.Sqrt(2);
    }

    internal static void iss()
    {
    Module1.InverseSqrtTwo2 = 1 / Module1.SqrtTwo2;
    }
    internal static unsafe void ita(NativeInterop.zn* d)
    {
      itf(d);
    }
    internal static unsafe void itb(NativeInterop.zo* d)
    {
      ith(d);
    }
    internal static unsafe void itc(NativeInterop.zs* d)
    {
      itj(d);
    }
    internal static unsafe void itd(NativeInterop.zt* d)
    {
      itl(d);
    }
    internal static unsafe void ite(NativeInterop.NativeBlock21* d)
    {
      itm(d);
    }
    /// <summary>
    /// Writes 0.0 as a float into the first 4 bytes of d and returns d so that the call can be
    /// chained. The rest of the block is left as it was.
    /// </summary>
    internal static unsafe NativeInterop.NativeInt4Block114* iti(NativeInterop.NativeInt4Block114* d)
    {
      *((float*)d) = 0F;
      return d;
    }
    /// <summary>
    /// Stores the node pointer in the first 8 bytes of d. _Plist is accepted but never read, so the
    /// result records only the node.
    /// </summary>
    internal static unsafe NativeInterop.aab* itn(NativeInterop.aab* d, NativeInterop.zx* _Pnode, NativeInterop.zy* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    internal static unsafe NativeInterop.zq* itp(NativeInterop.zq* d, NativeInterop.zz* _Pnode, NativeInterop.aaa* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    internal static unsafe void itr(NativeInterop.NativeBlock21* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject** _First, Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject** _Last)
    {
    }
    internal static unsafe NativeInterop.ze* itt(NativeInterop.aac* d, ulong _Count)
    {
      // 2305843009213693951 is the largest count whose size times 8 still fits in 64 bits, since
      // it times 8 is 2^64 − 8. Larger counts reach htx before the multiplication is done.
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      // The 0x1000 (4096-byte) threshold sends large blocks to hty and smaller ones to @new.
      // Memory must later be released in a way that matches the routine chosen here.
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        // A size of zero needs no memory, so callers must accept a null result when the count is
        // 0.
        block = null;
      }
      return ((NativeInterop.ze*)block);
    }
    /// <summary>
    /// Same scheme as itt for 8-byte elements, with a different result type.
    /// </summary>
    internal static unsafe NativeInterop.zf* itv(NativeInterop.aae* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.zf*)block);
    }
    /// <summary>
    /// 80-byte elements. The limit 230584300921369395 times 80 is 18446744073709551600, just under
    /// 2^64, so no larger count fits.
    /// </summary>
    internal static unsafe NativeInterop.zx* itx(NativeInterop.aad* d, ulong _Count)
    {
      if (_Count > 230584300921369395L)
      {
        htx();
      }
      ulong size = (_Count * 80);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.zx*)block);
    }
    /// <summary>
    /// 48-byte elements. The limit 384307168202282325 is the largest count whose size times 48 fits
    /// in 64 bits. Example: a count of 100 gives 4800 bytes and goes to hty.
    /// </summary>
    internal static unsafe NativeInterop.zz* ity(NativeInterop.aaf* d, ulong _Count)
    {
      if (_Count > 384307168202282325L)
      {
        htx();
      }
      ulong size = (_Count * 48);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.zz*)block);
    }
    internal static unsafe void iuf(NativeInterop.NativeLong16Block129* d)
    {
    }
    internal static unsafe void iug(NativeInterop.NativeLong16Block133* d)
    {
    }
    internal static unsafe void iup(NativeInterop.NativeBlock01* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject** _First, Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject** _Last)
    {
    }
    /// <summary>
    /// Array of CommonIdKilometricObject pointers, each 8 bytes. The guard, the 4096-byte split and
    /// the null result for zero are the same as in itt.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject** iuq(NativeInterop.zr* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject**)block);
    }
    /// <summary>
    /// The guard's first 8 bytes hold a node pointer. The node is handed to ive only when it is
    /// nonzero, so a guard holding 0 does nothing.
    /// </summary>
    internal static unsafe void ivb(NativeInterop.zj._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        ive(node);
      }
    }
    internal static unsafe void ivc(NativeInterop.zk._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        ivd(node);
      }
    }
    internal static void iwa()
    {
    Module1.SqrtTwo3 = System.Math.Sqrt(2);
    }

    internal static void iwb()
    {
    Module1.InverseSqrtTwo3 = 1 / Module1.SqrtTwo3;
    }
    /// <summary>
    /// Returns 3, the code jfk uses to create a CommonIdKilometricObject. The two values must
    /// match.
    /// </summary>
    internal static unsafe int iwe(Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject* d)
    {
      return 3;
    }
    internal static unsafe void iwq(NativeInterop.aaw.sentry* d)
    {
      iws(((NativeInterop.aaw._Sentry_base*)d));
    }
    /// <summary>
    /// Passes the character to ico and returns d for chaining.
    /// </summary>
    internal static unsafe NativeInterop.MaxSizeBq* iwt(NativeInterop.MaxSizeBq* d, sbyte _Ch)
    {
      Module1.ico(d, _Ch);
      return d;
    }
    internal static void iwu()
    {
    Module1.SqrtTwo4 = System.Math.Sqrt(2);
    }

    internal static void iwv()
    {
    Module1.InverseSqrtTwo4 = 1 / Module1.SqrtTwo4;
    }
    internal static unsafe void ixx(NativeInterop.dq* d)
    {
      iyg(d);
    }
    /// <summary>
    /// Finds an entry by key in two steps: ivs computes the bucket from the key, then jao searches
    /// using the key and that bucket.
    /// </summary>
    internal static unsafe NativeInterop.abh* ixz(NativeInterop.cf* d, NativeInterop.abh* result, NativeInterop.MaxSizeBx* _Keyval)
    {
      // The bucket must be computed from the same key that is later passed to jao. A mismatch
      // would send the lookup to the wrong bucket.
      ulong bucket = ivs(((NativeInterop.aaq*)d), _Keyval);
      *((long*)result) = jao(d, _Keyval, bucket);
      return result;
    }
    internal static unsafe void iya(NativeInterop.dr* d)
    {
      iyi(d);
    }
    internal static unsafe void iyb(NativeInterop.ds* d)
    {
      iyj(d);
    }
    internal static unsafe void iyd(NativeInterop.dt* d)
    {
      iym(d);
    }
    internal static unsafe void iye(NativeInterop.dv* d)
    {
      iyn(d);
    }
    internal static unsafe void iyf(NativeInterop.dw* d)
    {
      iyo(d);
    }
    /// <summary>
    /// Teardown in two steps. First izj receives d and the pointer held in d's first 8 bytes. Then
    /// that pointer is freed as a 0x20-byte block.
    /// </summary>
    internal static unsafe void iym(NativeInterop.dt* d)
    {
      // This runs while the block is still allocated. Freeing first would hand izj a released
      // pointer.
      izj(((NativeInterop.gu*)d), *((long*)d));
      // d's slot keeps the old pointer value after the free, so d must not be used again without
      // reinitializing it.
      delete((void*)(*((long*)d)), 0x20);
    }
    internal static unsafe NativeInterop.abn* iyr(NativeInterop.abn* d, NativeInterop.iv* _Pnode, NativeInterop.pa* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    internal static unsafe NativeInterop.abo* iys(NativeInterop.abo* d, NativeInterop.iw* _Pnode, NativeInterop.oz* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    internal static unsafe NativeInterop.dp* iyt(NativeInterop.dp* d, NativeInterop.fl* _Pnode, NativeInterop.gd* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    /// <summary>
    /// 8-byte elements, same limits as itt.
    /// </summary>
    internal static unsafe NativeInterop.gr* iyw(NativeInterop.gq* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.gr*)block);
    }
    internal static unsafe NativeInterop.dn* iyy(NativeInterop.gt* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.dn*)block);
    }
    internal static unsafe NativeInterop.iv* iza(NativeInterop.gs* d, ulong _Count)
    {
      if (_Count > 329406144173384850L)
      {
        htx();
      }
      ulong size = (_Count * 56);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.iv*)block);
    }
    /// <summary>
    /// 32-byte elements. The limit 576460752303423487 is 2^59 − 1, and times 32 gives 2^64 − 32.
    /// </summary>
    internal static unsafe NativeInterop.fl* izb(NativeInterop.gu* d, ulong _Count)
    {
      if (_Count > 576460752303423487L)
      {
        htx();
      }
      ulong size = (_Count * 32);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.fl*)block);
    }
    internal static unsafe void izm(NativeInterop.NativeLong16Block124* d)
    {
    }
    internal static unsafe void izn(NativeInterop.NativeLong16Block134* d)
    {
    }
    internal static unsafe void izo(NativeInterop.abt* d)
    {
      jaa(((NativeInterop.AbstractUnit*)d));
    }
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject** izz(NativeInterop.du* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject**)block);
    }
    /// <summary>
    /// Releases the guarded node through iyc only when the stored pointer is nonzero.
    /// </summary>
    internal static unsafe void jag(NativeInterop.ce._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        iyc(node);
      }
    }
    /// <summary>
    /// Same guard pattern, releasing through jai.
    /// </summary>
    internal static unsafe void jah(NativeInterop.cf._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        jai(node);
      }
    }
    /// <summary>
    /// SqrtTwo6 must be set here before jaw divides by it.
    /// </summary>
    internal static void jav()
    {
    Module1.SqrtTwo6 = System.Math.Sqrt(2);
    }

    internal static void jaw()
    {
    Module1.InverseSqrtTwo6 = 1 / Module1.SqrtTwo6;
    }
    internal static unsafe void jcl(NativeInterop.acj* d)
    {
      jct(d);
    }
    internal static unsafe void jcm(NativeInterop.ack* d)
    {
      jcv(d);
    }
    internal static unsafe void jcn(NativeInterop.NativeBlock15* d)
    {
      jcx(d);
    }
    internal static unsafe void jco(NativeInterop.NativeBlock41* d)
    {
      jcz(d);
    }
    internal static unsafe void jcp(NativeInterop.NativeBlock16* d)
    {
      jdb(d);
    }
    /// <summary>
    /// Returns the int pointer stored in the first 8 bytes of d, without copying the data it points
    /// to.
    /// </summary>
    internal static unsafe int* jcr(NativeInterop.NativeBlock31* d)
    {
      return *((int**)d);
    }
    /// <summary>
    /// Same two-step teardown as iym: jds receives the stored pointer first, then that pointer is
    /// freed as 0x20 bytes.
    /// </summary>
    internal static unsafe void jcv(NativeInterop.ack* d)
    {
      jds(((NativeInterop.acu*)d), *((long*)d));
      delete((void*)(*((long*)d)), 0x20);
    }
    internal static unsafe NativeInterop.NativeInt4Block109* jcw(NativeInterop.NativeInt4Block109* d)
    {
      *((float*)d) = 0F;
      return d;
    }
    internal static unsafe void jcy(NativeInterop.NativeBlock15* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElement2FeatureEntry** _First, Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElement2FeatureEntry** _Last)
    {
    }
    internal static unsafe void jda(NativeInterop.NativeBlock41* d, NativeInterop.acn* _First, NativeInterop.acn* _Last)
    {
    }
    internal static unsafe void jdc(NativeInterop.NativeBlock16* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementAttribute** _First, Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementAttribute** _Last)
    {
    }
    internal static unsafe NativeInterop.aci* jdd(NativeInterop.aci* d, NativeInterop.acr* _Pnode, NativeInterop.acs* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    internal static unsafe NativeInterop.aca* jdi(NativeInterop.act* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.aca*)block);
    }
    internal static unsafe NativeInterop.acr* jdk(NativeInterop.acu* d, ulong _Count)
    {
      if (_Count > 576460752303423487L)
      {
        htx();
      }
      ulong size = (_Count * 32);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.acr*)block);
    }
    internal static unsafe void jdu(NativeInterop.NativeLong16Block119* d)
    {
    }
    internal static unsafe void jdv(NativeInterop.acx* d)
    {
      jem(((NativeInterop.AccessCoordinate*)d));
    }
    /// <summary>
    /// 8-byte pointer elements, same limits as itt.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElement2FeatureEntry** jec(NativeInterop.acl* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElement2FeatureEntry**)block);
    }
    /// <summary>
    /// 16-byte elements. The limit 1152921504606846975 is 2^60 − 1, so the largest allowed size is
    /// 2^64 − 16.
    /// </summary>
    internal static unsafe NativeInterop.acn* jeg(NativeInterop.acm* d, ulong _Count)
    {
      if (_Count > 1152921504606846975L)
      {
        htx();
      }
      ulong size = (_Count * 16);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.acn*)block);
    }
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementAttribute** jek(NativeInterop.aco* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementAttribute**)block);
    }
    internal static unsafe void jep(NativeInterop.acc._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        jeq(node);
      }
    }
    internal static unsafe void jex(NativeInterop.ade* d)
    {
    }
    internal static void jey()
    {
    Module1.SqrtTwo7 = System.Math.Sqrt(2);
    }

    internal static void jez()
    {
    Module1.InverseSqrtTwo7 = 1 / Module1.SqrtTwo7;
    }
    /// <summary>
    /// Creates an object for a type code: 1 gives a 0x38-byte SimpleGeometry, 2 gives a 120-byte
    /// AlignmentRelatedObject, and 3 gives a 0x60-byte CommonIdKilometricObject. Each result is
    /// returned as a SimpleObject pointer. Any other code returns null and allocates nothing.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject* jfk(int objectType)
    {
        switch (objectType)
        {
        case 1:
        {
            // Raw memory is obtained first and then initialized by gwp, so the block and its
            // construction are tracked separately below.
            Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleGeometry* geom = (Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleGeometry*)Module1.@new(0x38);
            // Set only after gwp returns. If gwp throws, the flag stays false and the finally
            // block frees the raw memory, so nothing leaks.
            bool geomConstructed = false;
            Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject* createdGeom;
            try
            {
                // A null block skips construction and returns null; the flag is still set, so
                // delete is not called on null.
                if (geom != null)
                {
                    createdGeom = (Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject*)gwp(geom);
                }
                else
                {
                    createdGeom = null;
                }
                geomConstructed = true;
            }
            finally
            {
                // delete must use the same 0x38 size that was allocated above; changing one size
                // without the other breaks the pair.
                if (!geomConstructed)
                {
                    delete(geom, 0x38);
                }
            }
            return createdGeom;
        }
        case 2:
        {
            // Same allocate, construct and release-on-failure pattern as case 1, using 120 bytes
            // and gws.
            Cyvovo.Novapoint.Core.IO.FeatureConverter.AlignmentRelatedObject* assocFeature = (Cyvovo.Novapoint.Core.IO.FeatureConverter.AlignmentRelatedObject*)Module1.@new(120);
            bool assocConstructed = false;
            Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject* createdAssoc;
            try
            {
                if (assocFeature != null)
                {
                    createdAssoc = (Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject*)gws(assocFeature);
                }
                else
                {
                    createdAssoc = null;
                }
                assocConstructed = true;
            }
            finally
            {
                if (!assocConstructed)
                {
                    delete(assocFeature, 120);
                }
            }
            return createdAssoc;
        }
        case 3:
        {
            // Same pattern again with 0x60 bytes and gxk. The size passed to delete below must
            // match.
            Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject* r = (Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonIdKilometricObject*)Module1.@new(0x60);
            bool kilometricConstructed = false;
            Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject* createdKilometric;
            try
            {
                if (r != null)
                {
                    createdKilometric = (Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleObject*)gxk(r);
                }
                else
                {
                    createdKilometric = null;
                }
                kilometricConstructed = true;
            }
            finally
            {
                if (!kilometricConstructed)
                {
                    delete(r, 0x60);
                }
            }
            return createdKilometric;
        }
        // Codes other than 1, 2 and 3, including 0 and negative values, give null, so callers must
        // check the result.
        default:
            return null;
        }
    }
    /// <summary>
    /// Returns 1, matching case 1 in jfk.
    /// </summary>
    internal static unsafe int jfr(Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleGeometry* d)
    {
      return 1;
    }
    /// <summary>
    /// Returns 2, matching case 2 in jfk.
    /// </summary>
    internal static unsafe int jfu(Cyvovo.Novapoint.Core.IO.FeatureConverter.AlignmentRelatedObject* d)
    {
      return 2;
    }
    internal static unsafe void jfz(Cyvovo.Novapoint.Core.IO.FeatureConverter.adh* d)
    {
      jkg(((NativeInterop.abc*)d));
    }
    /// <summary>
    /// Returns the constant 0x2E whatever d holds.
    /// </summary>
    internal static unsafe sbyte jgi(Cyvovo.Novapoint.Core.IO.FeatureConverter.adh* d)
    {
      return 0x2E;
    }
    internal static unsafe void jhb(NativeInterop.adk* d)
    {
      jhr(d);
    }
    internal static unsafe void jhf(NativeInterop.ec* d)
    {
      jhv(d);
    }
    internal static unsafe NativeInterop.NativeInt4Block110* jht(NativeInterop.NativeInt4Block110* d)
    {
      *((float*)d) = 0F;
      return d;
    }
    internal static unsafe NativeInterop.bd* jhu(NativeInterop.bd* d, NativeInterop.eq* _Pnode, NativeInterop.er* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    /// <summary>
    /// Same teardown as iym but with a 0x18-byte block: jik runs first, then the pointer stored in
    /// d is freed.
    /// </summary>
    internal static unsafe void jhv(NativeInterop.ec* d)
    {
      jik(((NativeInterop.ado*)d), *((long*)d));
      delete((void*)(*((long*)d)), 0x18);
    }
    internal static unsafe NativeInterop.bd* jhz(NativeInterop.adn* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.bd*)block);
    }
    /// <summary>
    /// 24-byte elements. The limit 768614336404564650 times 24 is 18446744073709551600.
    /// </summary>
    internal static unsafe NativeInterop.eq* jib(NativeInterop.ado* d, ulong _Count)
    {
      if (_Count > 768614336404564650L)
      {
        htx();
      }
      ulong size = (_Count * 24);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.eq*)block);
    }
    /// <summary>
    /// hoa receives the arguments in reversed order, right then left, so the meaning of the result
    /// depends on that order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareKeys(sbyte* _Left, NativeInterop.MaxSizeBq* _Right)
    {
      return Module1.hoa(_Right, _Left);
    }
    internal static unsafe void jim(NativeInterop.NativeLong16Block115* d)
    {
    }
    internal static unsafe void jin(NativeInterop.ads* d)
    {
      jje(((NativeInterop.AttributeDescriptor*)d));
    }
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleGeometry* jiv(NativeInterop.adj* d, ulong _Count)
    {
      if (_Count > 329406144173384850L)
      {
        htx();
      }
      ulong size = (_Count * 56);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.SimpleGeometry*)block);
    }
    internal static unsafe void jjh(NativeInterop.adg._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        jji(node);
      }
    }
    internal static unsafe void* jjv(NativeInterop._Ref_count_base* d, type_info* A_0)
    {
      return null;
    }
    internal static unsafe void jjw(NativeInterop._Ref_count_base* d)
    {
    }
    /// <summary>
    /// Calls SetStreamFlags with value 0x2000 and mask 0x3000, then returns the same stream so that
    /// calls can be chained.
    /// </summary>
    internal static unsafe NativeInterop.ios_base* jkh(NativeInterop.ios_base* _Iosbase)
    {
      Module1.SetStreamFlags(_Iosbase, 0x2000, 0x3000);
      return _Iosbase;
    }
    internal static void jki()
    {
    Module1.SqrtTwo5 = System.Math.Sqrt(2);
    }

    internal static void jkj()
    {
    Module1.InverseSqrtTwo5 = 1 / Module1.SqrtTwo5;
    }
    /// <summary>
    /// Always returns true; d is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool jkp(Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry* d)
    {
      return true;
    }
    /// <summary>
    /// Three-way comparison of two radii, giving −1, 0 or 1, where a zero radius is first replaced
    /// by a value beyond the other radius on the same side. Examples: (0, 100) makes radius1 101
    /// and returns 1; (0, −100) makes radius1 −101 and returns −1; (0, 0) returns 0.
    /// </summary>
    internal static unsafe int jlc(Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry* d, double radius1, double radius2, double tolerrant)
    {
        bool radius1IsZero;
        bool radius2IsZero;
        // Zero is detected through CompareDoubles with the tolerance, so how near zero a radius
        // must be is decided by that native routine.
        if (Module1.CompareDoubles(radius1, CompareOperator.ExactEqual, 0, tolerrant))
        {
            radius1IsZero = true;
        }
        else
        {
            radius1IsZero = false;
        }
        if (Module1.CompareDoubles(radius2, CompareOperator.ExactEqual, 0, tolerrant))
        {
            radius2IsZero = true;
        }
        else
        {
            radius2IsZero = false;
        }
        // When both radii are zero they count as equal, and the later comparisons are skipped.
        if (radius1IsZero == true)
        {
            if (radius2IsZero == true)
            {
                return 0;
            }
            // radius1 becomes one unit farther from zero than radius2, with the same sign. The
            // zero radius therefore always compares as larger in magnitude.
            if (radius2 > 0)
            {
                radius1 = radius2 + 1;
            }
            else if (radius2 < 0)
            {
                radius1 = radius2 - 1;
            }
        }
        else if (radius2IsZero == true)
        {
            // The mirror case: a zero radius2 becomes radius1 moved one unit away from zero. For
            // (200, 0), radius2 becomes 201, and the result is −1.
            if (radius1 > 0)
            {
                radius2 = radius1 + 1;
            }
            else if (radius1 < 0)
            {
                radius2 = radius1 - 1;
            }
        }
        // Less is tested before ExactEqual and Greater, so if CompareDoubles reports more than one
        // of them true, Less wins.
        if (Module1.CompareDoubles(radius1, CompareOperator.Less, radius2, tolerrant))
        {
            return -1;
        }
        if (Module1.CompareDoubles(radius1, CompareOperator.ExactEqual, radius2, tolerrant))
        {
            return 0;
        }
        int comparison;
        if (Module1.CompareDoubles(radius1, CompareOperator.Greater, radius2, tolerrant))
        {
            comparison = 1;
        }
        else
        {
            // If none of the three comparisons holds, the result falls back to 0.
            comparison = 0;
        }
        return comparison;
    }
    /// <summary>
    /// Classifies a segment from its start and end radii with tolerance 0.001. Equal radii give Arc
    /// if nonzero and Straight if zero; different radii give Clothoid. Examples: (0, 0) gives
    /// Straight, (500, 500) gives Arc, and (0, 300) gives Clothoid.
    /// </summary>
    internal static unsafe Geodata.DesignCurveSegmentType jld(Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry* d, double startRadius, double endRadius)
    {
      if (Module1.jlc(d, startRadius, endRadius, 0.001) == 0)
      {
        Geodata.DesignCurveSegmentType segmentType;
        // Comparing with 0 goes through jlc's zero handling: for 500 against 0, the 0 becomes 501,
        // jlc returns −1, and the segment is an Arc.
        if (Module1.jlc(d, startRadius, 0, 0.001) != 0)
        {
          segmentType = Geodata.DesignCurveSegmentType.Arc;
        }
        else
        {
          segmentType = Geodata.DesignCurveSegmentType.Straight;
        }
        return segmentType;
      }
      return Geodata.DesignCurveSegmentType.Clothoid;
    }
    /// <summary>
    /// Passes the same address to jnk as two different structure views, so both views must start at
    /// offset 0 of d.
    /// </summary>
    internal static unsafe void jlk(NativeInterop.ady* d)
    {
      jnk(((NativeInterop.NativeLong16Block059*)d), ((NativeInterop.ael*)d));
    }
    internal static unsafe void jme(NativeInterop.OpaqueRecord126* d)
    {
      jmk(d);
    }
    internal static unsafe void jmf(NativeInterop.OpaqueRecord123* d)
    {
      jml(d);
    }
    internal static unsafe void jmh(NativeInterop.OpaqueRecord122* d)
    {
      jmm(d);
    }
    internal static unsafe void jmi(NativeInterop.kc* d)
    {
      jmo(d);
    }
    internal static unsafe void jmj(NativeInterop.fm* d)
    {
      jmq(d);
    }
    internal static unsafe void jmr(NativeInterop.OpaqueRecord126* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry.VerAlignmentPIDataEx* _First, Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry.VerAlignmentPIDataEx* _Last)
    {
    }
    internal static unsafe void jmt(NativeInterop.OpaqueRecord123* d, Quadri.Alignment.VerAlignmentPIData* _First, Quadri.Alignment.VerAlignmentPIData* _Last)
    {
    }
    internal static unsafe void jmv(NativeInterop.OpaqueRecord122* d, Quadri.Alignment.HorAlignmentElementData* _First, Quadri.Alignment.HorAlignmentElementData* _Last)
    {
    }
    internal static unsafe NativeInterop.gy* jmx(NativeInterop.gy* _Left, NativeInterop.ge* _Pnode, NativeInterop.gf* _Plist)
    {
      *((long*)_Left) = (long)_Pnode;
      return _Left;
    }
    internal static unsafe NativeInterop.bg* jmz(NativeInterop.kd* d, ulong _Count)
    {
      if (_Count > 2305843009213693951L)
      {
        htx();
      }
      ulong size = (_Count * 8);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.bg*)block);
    }
    internal static unsafe NativeInterop.ge* jnb(NativeInterop.jz* d, ulong _Count)
    {
      if (_Count > 209622091746699450L)
      {
        htx();
      }
      ulong size = (_Count * 88);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.ge*)block);
    }
    internal static unsafe void jnn(NativeInterop.NativeLong16Block126* d)
    {
    }
    internal static unsafe void jno(NativeInterop.aep* d)
    {
      iky(((NativeInterop.XmlDocumentRef*)d));
    }
    /// <summary>
    /// 48-byte elements, same limit as ity.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry.VerAlignmentPIDataEx* jnt(NativeInterop.aed* d, ulong _Count)
    {
      if (_Count > 384307168202282325L)
      {
        htx();
      }
      ulong size = (_Count * 48);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.Alignment2SimpleAttributesEntry.VerAlignmentPIDataEx*)block);
    }
    /// <summary>
    /// 24-byte elements, same limit as jib.
    /// </summary>
    internal static unsafe Quadri.Alignment.VerAlignmentPIData* joa(NativeInterop.aef* d, ulong _Count)
    {
      if (_Count > 768614336404564650L)
      {
        htx();
      }
      ulong size = (_Count * 24);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Quadri.Alignment.VerAlignmentPIData*)block);
    }
    /// <summary>
    /// 80-byte elements, same limit as itx.
    /// </summary>
    internal static unsafe Quadri.Alignment.HorAlignmentElementData* joe(NativeInterop.aeg* d, ulong _Count)
    {
      if (_Count > 230584300921369395L)
      {
        htx();
      }
      ulong size = (_Count * 80);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Quadri.Alignment.HorAlignmentElementData*)block);
    }
    internal static unsafe NativeInterop.NativeBlock48Slot01* jof(NativeInterop.ael* d, ulong _Count)
    {
      if (_Count > 384307168202282325L)
      {
        htx();
      }
      ulong size = (_Count * 48);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((NativeInterop.NativeBlock48Slot01*)block);
    }
    internal static unsafe void joo(NativeInterop.dz._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        jor(node);
      }
    }
    internal static unsafe void jop(NativeInterop.abk._Clear_guard* d)
    {
      ulong node = (ulong)(*((long*)d));
      if (node != 0L)
      {
        joq(node);
      }
    }
    /// <summary>
    /// jpi and jpk both treat their argument as an AnchorEntry and release it through jpl.
    /// </summary>
    internal static unsafe void jpi(NativeInterop.aes* d)
    {
      jpl(((NativeInterop.AnchorEntry*)d));
    }
    internal static unsafe void jpk(NativeInterop.aeu* d)
    {
      jpl(((NativeInterop.AnchorEntry*)d));
    }
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementConverter* jpu(Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementConverter* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.NetElementConverter* source)
    {
      return d;
    }
    /// <summary>
    /// Frees the GCHandle whose integer value sits in the first 8 bytes of d, then writes 0 back
    /// into the slot. Calling this twice on the same slot would try to turn 0 back into a handle.
    /// </summary>
    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void jpw(aew* d)
    {
        IntPtr tmpHandleIntPtr = new IntPtr(*((long*)d));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)tmpHandleIntPtr);
        handle.Free();
        *((long*)d) = 0;
    }

    /// <summary>
    /// Copy step: it reads the target of the handle in _Right and allocates a new handle for that
    /// target in _Ty. Both slots then own separate handles, and each must be freed on its own with
    /// jpw.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe aew* jpx(aew* _Ty, aew* _Right)
    {
        IntPtr tmpHandleIntPtr;
        IntPtr tmpHandleIntPtr2 = new IntPtr(*((long*)_Right));
        System.Runtime.InteropServices.GCHandle handle2 = ((System.Runtime.InteropServices.GCHandle)tmpHandleIntPtr2);
        // GCHandle.Alloc creates a normal (strong) handle, so the target stays reachable until
        // this new handle is freed.
        tmpHandleIntPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(handle2.Target);
        *((long*)_Ty) = (long)tmpHandleIntPtr;
        return _Ty;
    }
    /// <summary>
    /// Same release as jpw for a UserLogHandle slot: it frees the handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void jpy(UserLogHandle* d)
    {
        IntPtr tmpHandleIntPtr = new IntPtr(*((long*)d));
        System.Runtime.InteropServices.GCHandle handle = ((System.Runtime.InteropServices.GCHandle)tmpHandleIntPtr);
        handle.Free();
        *((long*)d) = 0;
    }
    /// <summary>
    /// Same copy as jpx: _Ty gets its own new handle to _Right's target, and both must be freed
    /// separately with jpy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe UserLogHandle* AllocUserLogHandle(UserLogHandle* _Ty, UserLogHandle* _Right)
    {
        IntPtr tmpHandleIntPtr;
        IntPtr tmpHandleIntPtr2 = new IntPtr(*((long*)_Right));
        System.Runtime.InteropServices.GCHandle handle2 = ((System.Runtime.InteropServices.GCHandle)tmpHandleIntPtr2);
        tmpHandleIntPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(handle2.Target);
        *((long*)_Ty) = (long)tmpHandleIntPtr;
        return _Ty;
    }
    /// <summary>
    /// SqrtTwo8 must be set before jqb computes its reciprocal.
    /// </summary>
    internal static void jqa()
    {
    Module1.SqrtTwo8 = System.Math.Sqrt(2);
    }

    internal static void jqb()
    {
    Module1.InverseSqrtTwo8 = 1 / Module1.SqrtTwo8;
    }
    internal static unsafe void jqf(NativeInterop.uw* d)
    {
      jqw(((NativeInterop.NativeLong16Block083*)d), ((NativeInterop.NodeVq*)d));
    }
    internal static unsafe void jqg(NativeInterop.us* d)
    {
      jqt(((NativeInterop.NativeLong16Block082*)d), ((NativeInterop.NodeVo*)d));
    }
    internal static unsafe void jqm(Cyvovo.Novapoint.Core.IO.FeatureConverter.AssociateFeatureTable* d)
    {
      ihn(((NativeInterop.CopyableNodeTu*)d));
    }
    /// <summary>
    /// Offsets the stored int pointer by _Pos elements of 4 bytes; _Pos 3 moves 12 bytes. No range
    /// check is made, so _Pos must lie within the data.
    /// </summary>
    internal static unsafe int* jqo(NativeInterop.NativeBlock31* d, ulong _Pos)
    {
      return *((int**)d) + _Pos;
    }
    internal static unsafe NativeInterop.NativeLong8Block031* jqq(NativeInterop.NativeLong8Block031* d, NativeInterop.FortyByteNodeWp* _Pnode, NativeInterop.NativeLong16Block083* _Plist)
    {
      *((long*)d) = (long)_Pnode;
      return d;
    }
    /// <summary>
    /// jqy reads d before its result overwrites d's first 8 bytes, so the old slot value is
    /// replaced by the value derived from it.
    /// </summary>
    internal static unsafe void jqr(NativeInterop.CopyableNodeTu* d)
    {
      *((long*)d) = jqy(((NativeInterop.NodeVq*)d));
    }
    internal static unsafe void jqz(NativeInterop.aff* d)
    {
      iov(((NativeInterop.XvView*)d));
    }
    internal static unsafe void jrc(NativeInterop.afg* d)
    {
      iov(((NativeInterop.XvView*)d));
    }
    internal static unsafe sbyte* jrl(sbyte* _Val)
    {
      return _Val;
    }
    internal static unsafe void jrm(NativeInterop.afk* d)
    {
      iox(((NativeInterop.XxCell*)d));
    }
    internal static unsafe void jro(NativeInterop.afl* d)
    {
      iox(((NativeInterop.XxCell*)d));
    }
    internal static unsafe void jry(NativeInterop.OpaqueRecord127* d)
    {
      jrz(d);
    }
    internal static unsafe Cyvovo.Novapoint.Core.IO.FeatureConverter.AssocInfoCommonKeyValue.KeyValueInfo* jsg(NativeInterop.afn* d, ulong _Count)
    {
      if (_Count > 144115188075855871L)
      {
        htx();
      }
      ulong size = (_Count * 128);
      void* block;
      if (size >= 0x1000L)
      {
        block = Module1.hty(size);
      }
      else if (size != 0L)
      {
        block = Module1.@new(size);
      }
      else
      {
        block = null;
      }
      return ((Cyvovo.Novapoint.Core.IO.FeatureConverter.AssocInfoCommonKeyValue.KeyValueInfo*)block);
    }
    /// <summary>
    /// SqrtTwo9 must be set before jsl divides by it.
    /// </summary>
    internal static void jsk()
    {
    Module1.SqrtTwo9 = System.Math.Sqrt(2);
    }

    internal static void jsl()
    {
    Module1.InverseSqrtTwo9 = 1 / Module1.SqrtTwo9;
    }
    /// <summary>
    /// Hands d to juq as two structure views at the same address.
    /// </summary>
    internal static unsafe void jtw(NativeInterop.afr* d)
    {
      juq(((NativeInterop.NativeLong16Block065*)d), ((NativeInterop.aga*)d));
    }
    internal static unsafe void jub(Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonValueForUnconvertedParent* d, Cyvovo.Novapoint.Core.IO.FeatureConverter.ConversionEntity* entity, Geodata.Value** proVal)
    {
    }
    internal static unsafe void juc(Cyvovo.Novapoint.Core.IO.FeatureConverter.CommonValueForUnconvertedParent* d, Geodata.Value* proVal)
    {
    }
}
