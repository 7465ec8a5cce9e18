/*
 * Thin interop helpers on Module1. Most methods cast an unmanaged pointer to another layout type,
 * pass it to a Module1 routine, and return the same pointer so calls can be chained. The
 * dispose-style methods always run a release routine, but free the block only when bit 0 of their
 * flag is set. Each clear-guard pair stores a target pointer when armed and passes it on at
 * release only if it is still nonzero. Paired setters fill static fields with the square root of
 * two and its reciprocal, and each reciprocal setter reads the field its partner writes. A few
 * managed helpers resolve GCHandle slots, read UTF-16 strings, and compare positions, side codes
 * and doubles.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using NativeLayouts;

internal partial class Module1
{
    /// <summary>
    /// Reinterprets a as the adw layout and passes it, with both arguments, to mbj. Returning a
    /// lets the caller chain the result.
    /// </summary>
    internal static unsafe aqu* ForwardAquInit(aqu* a, ald* A0, ale* A1)
    {
        mbj((adw*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// Follows the same path as ForwardAquInit, but aqv goes to mbk as adv instead of to mbj.
    /// </summary>
    internal static unsafe aqv* ForwardAqvInit(aqv* a, alb* A0, alc* A1)
    {
        mbk((adv*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// Goes through mbj as adw, exactly like ForwardAquInit, so aqu and aqw both rely on an
    /// adw-compatible layout at their start.
    /// </summary>
    internal static unsafe aqw* ForwardAqwInit(aqw* a, ald* A0, ale* A1)
    {
        mbj((adw*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// lqa always runs. The 32-byte block is freed only when bit 0 of A0 is set: A0 = 1 or 3 frees
    /// it, A0 = 0 or 2 does not. The pointer is returned either way, so after a freeing call the
    /// caller must not read through it.
    /// </summary>
    internal static unsafe void* DisposeCcOptionally(cc* a, uint A0)
    {
        lqa(a);
        if ((A0 & 1u) != 0u)
        {
            delete((void*)a, 32ul);
        }
        return (void*)a;
    }

    /// <summary>
    /// Only reinterprets the address; no characters are read or copied.
    /// </summary>
    internal static unsafe nint CharPtrToIntPtr(char* pointer)
    {
        return (IntPtr)(void*)pointer;
    }

    /// <summary>
    /// PtrToStringUni reads UTF-16 units up to the first null character and returns null for a null
    /// pointer.
    /// </summary>
    internal static unsafe string ReadUnicodeString(char* str)
    {
        return Marshal.PtrToStringUni((IntPtr)(void*)str);
    }

    /// <summary>
    /// Behaves the same as ReadUnicodeString, including returning null for a null pointer.
    /// </summary>
    internal static unsafe string ReadUnicodeStringAlt(char* str)
    {
        return Marshal.PtrToStringUni((IntPtr)(void*)str);
    }

    /// <summary>
    /// The character pointer comes from moe(str), so the string ends at the first null character
    /// after whatever address moe returns.
    /// </summary>
    internal static unsafe string ReadUnicodeStringFromCr(cr* str)
    {
        return Marshal.PtrToStringUni((IntPtr)(void*)moe(str));
    }

    /// <summary>
    /// Each setter pair fills two static fields. The reciprocal setter divides by the field its
    /// partner writes, so SetSqrtTwoNN must run before SetReciprocalSqrtTwoNN.
    /// </summary>
    internal static void SetSqrtTwo01() { fon = Math.Sqrt(2.0); }
    /// <summary>
    /// Example: after SetSqrtTwo01, fon is about 1.4142135623730951 and this leaves fol at about
    /// 0.7071067811865475. If fon still held 0, double division would give positive infinity rather
    /// than throw.
    /// </summary>
    internal static void SetReciprocalSqrtTwo01() { fol = 1.0 / fon; }
    internal static void SetSqrtTwo02() { fou = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo02() { fos = 1.0 / fou; }
    internal static void SetSqrtTwo03() { fpa = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo03() { foy = 1.0 / fpa; }
    internal static void SetSqrtTwo04() { fpg = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo04() { fpe = 1.0 / fpg; }
    internal static void SetSqrtTwo05() { fpm = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo05() { fpk = 1.0 / fpm; }
    internal static void SetSqrtTwo06() { fps = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo06() { fpq = 1.0 / fps; }
    internal static void SetSqrtTwo07() { fpy = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo07() { fpw = 1.0 / fpy; }
    internal static void SetSqrtTwo08() { fqu = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo08() { fqs = 1.0 / fqu; }

    /// <summary>
    /// Ignores both pointers and always returns false. The U1 attribute marshals the result as a
    /// single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DraggerHandleMotion(osgManipulator.DraggerCallback* a, osgManipulator.MotionCommand* A0)
    {
        return false;
    }

    /// <summary>
    /// Empty body, so releasing through this entry has no effect.
    /// </summary>
    internal static unsafe void DraggerReleaseEmpty(osgManipulator.DraggerCallback* a)
    {
    }

    /// <summary>
    /// Passes a to mpd as asq and returns a unchanged.
    /// </summary>
    internal static unsafe asd* ReleaseAsdBase(asd* a)
    {
        mpd((asq*)a);
        return a;
    }

    /// <summary>
    /// Runs mph on a viewed as OpaqueRecord18 and frees nothing.
    /// </summary>
    internal static unsafe void ReleaseAseBase(ase* a)
    {
        mph((OpaqueRecord18*)a);
    }

    /// <summary>
    /// Same mph call as ReleaseAseBase, followed by the optional free of a 48-byte block when bit 0
    /// of A0 is set.
    /// </summary>
    internal static unsafe void* DisposeAse(ase* a, uint A0)
    {
        mph((OpaqueRecord18*)a);
        if ((A0 & 1u) != 0u)
        {
            delete((void*)a, 48ul);
        }
        return (void*)a;
    }

    /// <summary>
    /// The same dependency holds from here on: fsb reads fsd, fsk reads fsn, fsu reads fsw, and so
    /// on for every later pair.
    /// </summary>
    internal static void SetSqrtTwo09() { fsd = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo09() { fsb = 1.0 / fsd; }
    internal static void SetSqrtTwo10() { fsn = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo10() { fsk = 1.0 / fsn; }
    internal static void SetSqrtTwo11() { fsw = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo11() { fsu = 1.0 / fsw; }
    internal static void SetSqrtTwo12() { ftd = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo12() { ftb = 1.0 / ftd; }
    internal static void SetSqrtTwo13() { ftt = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo13() { ftr = 1.0 / ftt; }

    /// <summary>
    /// Duplicates a GCHandle-backed reference: r's slot is read and a new handle to the same object
    /// is written into a's slot.
    /// </summary>
    [SpecialName]
    internal static unsafe awd* CopyGcHandleRef(awd* a, awd* r)
    {
        // The first 8 bytes of r hold a GCHandle value stored as a 64-bit integer.
        nint target = new IntPtr(*(long*)r);
        GCHandle gCHandle = (GCHandle)target;
        // A new handle is allocated rather than the old value copied. a and r therefore each hold
        // their own handle to the same object, and each must be freed separately; freeing one
        // leaves the other usable.
        IntPtr copy = (IntPtr)GCHandle.Alloc(gCHandle.Target);
        *(long*)a = (long)copy.ToPointer();
        return a;
    }

    internal static void SetSqrtTwo14() { fus = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo14() { fuq = 1.0 / fus; }
    internal static void SetSqrtTwo15() { fuz = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo15() { fux = 1.0 / fuz; }
    internal static void SetSqrtTwo16() { fvw = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo16() { fvu = 1.0 / fvw; }
    internal static void SetSqrtTwo17() { fws = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo17() { fwq = 1.0 / fws; }
    internal static void SetSqrtTwo18() { fwy = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo18() { fww = 1.0 / fwy; }
    internal static void SetSqrtTwo19() { fxe = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo19() { fxc = 1.0 / fxe; }
    internal static void SetSqrtTwo20() { fxk = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo20() { fxi = 1.0 / fxk; }
    internal static void SetSqrtTwo21() { fxq = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo21() { fxo = 1.0 / fxq; }
    internal static void SetSqrtTwo22() { fxw = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo22() { fxu = 1.0 / fxw; }
    internal static void SetSqrtTwo23() { fyc = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo23() { fya = 1.0 / fyc; }
    internal static void SetSqrtTwo24() { fyo = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo24() { fym = 1.0 / fyo; }

    /// <summary>
    /// Hands ayb to mqs viewed as Quadri.Math.Nurbs3D and frees nothing.
    /// </summary>
    internal static unsafe void ReleaseNurbsStruct(ayb* a)
    {
        mqs((Quadri.Math.Nurbs3D*)a);
    }

    /// <summary>
    /// Performs no check: zero yields a null pointer, and any other value is taken as an
    /// nvdb.RefLinkPartSet address.
    /// </summary>
    internal static unsafe nvdb.RefLinkPartSet* NativeRefLinkPartSetFromPointer(nint pointer)
    {
        return (nvdb.RefLinkPartSet*)(void*)(IntPtr)pointer;
    }

    /// <summary>
    /// Runs the same mqs step as ReleaseNurbsStruct, then frees 88 bytes only when bit 0 of A0 is
    /// set.
    /// </summary>
    internal static unsafe void* DisposeNurbsStruct(ayb* a, uint A0)
    {
        mqs((Quadri.Math.Nurbs3D*)a);
        if ((A0 & 1u) != 0u)
        {
            delete((void*)a, 88ul);
        }
        return (void*)a;
    }

    /// <summary>
    /// mqr always runs; the 16-byte block is freed only when bit 0 of A0 is set.
    /// </summary>
    internal static unsafe void* DisposeAyi(ayi* a, uint A0)
    {
        mqr(a);
        if ((A0 & 1u) != 0u)
        {
            delete((void*)a, 16ul);
        }
        return (void*)a;
    }

    internal static void SetSqrtTwo25() { fzc = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo25() { fza = 1.0 / fzc; }
    internal static void SetSqrtTwo26() { fzi = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo26() { fzg = 1.0 / fzi; }

    /// <summary>
    /// Like the other FromPointer helpers, this only reinterprets the integer as an address.
    /// </summary>
    internal static unsafe nvdb.NetElementSet* NativeNetElementSetFromPointer(nint pointer)
    {
        return (nvdb.NetElementSet*)(void*)(IntPtr)pointer;
    }

    internal static void SetSqrtTwo27() { fzq = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo27() { fzo = 1.0 / fzq; }
    internal static void SetSqrtTwo28() { gam = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo28() { gak = 1.0 / gam; }
    internal static void SetSqrtTwo29() { gas = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo29() { gaq = 1.0 / gas; }
    internal static void SetSqrtTwo30() { gay = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo30() { gaw = 1.0 / gay; }
    internal static void SetSqrtTwo31() { gbe = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo31() { gbc = 1.0 / gbe; }
    internal static void SetSqrtTwo32() { gbk = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo32() { gbi = 1.0 / gbk; }
    internal static void SetSqrtTwo33() { gbq = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo33() { gbo = 1.0 / gbq; }
    internal static void SetSqrtTwo34() { gbw = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo34() { gbu = 1.0 / gbw; }
    internal static void SetSqrtTwo35() { gcc = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo35() { gca = 1.0 / gcc; }
    internal static void SetSqrtTwo36() { gcj = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo36() { gch = 1.0 / gcj; }
    internal static void SetSqrtTwo37() { gdf = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo37() { gdd = 1.0 / gdf; }
    internal static void SetSqrtTwo38() { gdl = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo38() { gdj = 1.0 / gdl; }
    internal static void SetSqrtTwo39() { gdr = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo39() { gdp = 1.0 / gdr; }
    internal static void SetSqrtTwo40() { gdx = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo40() { gdv = 1.0 / gdx; }
    internal static void SetSqrtTwo41() { gef = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo41() { ged = 1.0 / gef; }

    /// <summary>
    /// Forwards straight to kff with no cast.
    /// </summary>
    internal static unsafe void DestroyBbq(bbq* a)
    {
        kff(a);
    }

    /// <summary>
    /// bbg, bbm and bbn are all initialised by mrv as bbo, so these three types share that layout
    /// at their start.
    /// </summary>
    internal static unsafe bbg* ConstructBbgFromRange(bbg* a, bbx* A0, bby* A1)
    {
        mrv((bbo*)a, A0, A1);
        return a;
    }

    internal static unsafe bbm* ConstructBbmFromRange(bbm* a, bbx* A0, bby* A1)
    {
        mrv((bbo*)a, A0, A1);
        return a;
    }

    internal static unsafe bbn* ConstructBbnFromRange(bbn* a, bbx* A0, bby* A1)
    {
        mrv((bbo*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// Reinterprets the start of bbk as a float, without copying.
    /// </summary>
    internal static unsafe float* AsFloatPtrBbk(bbk* a)
    {
        return (float*)a;
    }

    /// <summary>
    /// Reads the first 4 bytes of bbk as a float.
    /// </summary>
    internal static unsafe float ReadFloatBbk(bbk* a)
    {
        return *(float*)a;
    }

    /// <summary>
    /// Release half of the guard. kge receives the stored target only when the slot is nonzero, so
    /// zeroing the slot first turns the release into a no-op.
    /// </summary>
    internal static unsafe void ReleaseClearGuardBbk(bbk._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kge((ulong)(*(long*)a));
        }
    }

    /// <summary>
    /// Arms the guard by writing the target address into its first 8 bytes. ReleaseClearGuardBbk
    /// later reads that slot.
    /// </summary>
    internal static unsafe bbk._Clear_guard* ArmClearGuardBbk(bbk._Clear_guard* a, bbk* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe float* BbkFloatPointer(bbk* a)
    {
        return (float*)a;
    }

    /// <summary>
    /// Reinterprets the bbl storage as an int pointer, without reading or copying.
    /// </summary>
    internal static unsafe int* BblIntPointer(bbl* _Val)
    {
        return (int*)_Val;
    }

    internal static void SetSqrtTwo42() { ggi = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo42() { ggg = 1.0 / ggi; }
    internal static void SetSqrtTwo43() { ggo = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo43() { ggm = 1.0 / ggo; }
    internal static void SetSqrtTwo44() { ggu = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo44() { ggs = 1.0 / ggu; }
    internal static void SetSqrtTwo45() { gha = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo45() { ggy = 1.0 / gha; }
    internal static void SetSqrtTwo46() { ghg = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo46() { ghe = 1.0 / ghg; }
    internal static void SetSqrtTwo47() { ghm = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo47() { ghk = 1.0 / ghm; }
    internal static void SetSqrtTwo48() { ghs = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo48() { ghq = 1.0 / ghs; }
    internal static void SetSqrtTwo49() { ghz = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo49() { ghx = 1.0 / ghz; }
    internal static void SetSqrtTwo50() { gif = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo50() { gid = 1.0 / gif; }
    internal static void SetSqrtTwo51() { gil = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo51() { gij = 1.0 / gil; }
    internal static void SetSqrtTwo52() { gir = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo52() { gip = 1.0 / gir; }
    internal static void SetSqrtTwo53() { gix = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo53() { giv = 1.0 / gix; }
    internal static void SetSqrtTwo54() { gjd = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo54() { gjb = 1.0 / gjd; }
    internal static void SetSqrtTwo55() { gjj = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo55() { gjh = 1.0 / gjj; }
    internal static void SetSqrtTwo56() { gjp = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo56() { gjn = 1.0 / gjp; }
    internal static void SetSqrtTwo57() { gjv = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo57() { gjt = 1.0 / gjv; }
    internal static void SetSqrtTwo58() { gkb = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo58() { gjz = 1.0 / gkb; }
    internal static void SetSqrtTwo59() { gkh = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo59() { gkf = 1.0 / gkh; }
    internal static void SetSqrtTwo60() { gkn = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo60() { gkl = 1.0 / gkn; }
    internal static void SetSqrtTwo61() { gkt = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo61() { gkr = 1.0 / gkt; }
    internal static void SetSqrtTwo62() { gkz = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo62() { gkx = 1.0 / gkz; }
    internal static void SetSqrtTwo63() { glr = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo63() { glp = 1.0 / glr; }

    /// <summary>
    /// Tells whether the list stored under refLinkID has any entry accepted by PositionMatcher for
    /// this position. A missing key or an empty list both give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasViaAtPosition(Dictionary<int, List<double>> viaPositions, int refLinkID, double position)
    {
        // Checking the key first keeps the indexer below from throwing KeyNotFoundException for
        // unknown links.
        if (viaPositions.ContainsKey(refLinkID))
        {
            Predicate<double> match = new Cyvovo.Novapoint.Core.Network.PositionMatcher(position).Match;
            // FindIndex returns -1 when no element matches, so any other index means a match
            // exists.
            return viaPositions[refLinkID].FindIndex(match) != -1;
        }
        return false;
    }

    /// <summary>
    /// The test is inclusive and symmetric. Example: r1 = 1.0 and r2 = 1.0 + 1e-11 differ by 1e-11,
    /// which is within the bound, so the result is true; a difference of 1e-9 exceeds it, so the
    /// result is false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ApproxDoubleEqual(double r1, double r2)
    {
        return Math.Abs(r1 - r2) <= Math.Abs(1.1102230246251565E-10);
    }

    /// <summary>
    /// Reinterprets the integer as an nvdb.FeatureSet address without any check.
    /// </summary>
    internal static unsafe nvdb.FeatureSet* NativeFeatureSetFromPointer(nint pointer)
    {
        return (nvdb.FeatureSet*)(void*)(IntPtr)pointer;
    }

    internal static void SetSqrtTwo64() { gmr = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo64() { gmp = 1.0 / gmr; }

    /// <summary>
    /// Ignores both pointers and always returns false, so no intersection is rejected through this
    /// entry.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FilterFeatureRejectsIntersection(Cyvovo.Novapoint.Core.Network.FilterFeature* a, osgUtil.PolytopeIntersectorExt.Intersection* geomIntersection)
    {
        return false;
    }

    /// <summary>
    /// Hands the feature to mtk viewed as IPickFilter.
    /// </summary>
    internal static unsafe void ReleaseFilterFeature(Cyvovo.Novapoint.Core.Network.FilterFeature* a)
    {
        mtk((Cyvovo.Novapoint.Core.UI.OSG.IPickFilter*)a);
    }

    /// <summary>
    /// Hands beu to mtq viewed as NativeBlock16_44.
    /// </summary>
    internal static unsafe void ReleaseBeu(beu* a)
    {
        mtq((NativeBlock16_44*)a);
    }

    /// <summary>
    /// Returns the managed object behind the GCHandle stored in the first 8 bytes of a. The handle
    /// is neither freed nor changed.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Cyvovo.Core.Model.IObjectItem ResolveObjectItem(awd* a)
    {
        nint target = new IntPtr(*(long*)a);
        GCHandle gCHandle = (GCHandle)target;
        // A null target gives null. A target that does not implement IObjectItem makes this cast
        // throw InvalidCastException.
        return (Cyvovo.Core.Model.IObjectItem)gCHandle.Target;
    }

    /// <summary>
    /// Initialises a through mtr viewed as NativeRecord8Item14 and returns a for chaining.
    /// </summary>
    internal static unsafe NativeRecord8Item38* ConstructBesFromRange(NativeRecord8Item38* a, osg.sb* A0, _Container_base0* A1)
    {
        mtr((NativeRecord8Item14*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// mtu always runs; the 8-byte block is freed only when bit 0 of A0 is set.
    /// </summary>
    internal static unsafe void* DisposeSb(osg.sb* a, uint A0)
    {
        mtu(a);
        if ((A0 & 1u) != 0u)
        {
            delete((void*)a, 8ul);
        }
        return (void*)a;
    }

    internal static void SetSqrtTwo65() { goe = Math.Sqrt(2.0); }
    internal static void SetReciprocalSqrtTwo65() { goc = 1.0 / goe; }

    /// <summary>
    /// Reinterprets the integer as an nvdb.Project address without any check.
    /// </summary>
    internal static unsafe nvdb.Project* NativeProjectFromPointer(nint pointer)
    {
        return (nvdb.Project*)(void*)(IntPtr)pointer;
    }

    /// <summary>
    /// other passes through ndu twice before kqt receives it, whereas CopyExtentCodeDirect hands
    /// other to kqs untouched.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* CopyExtentCodeFromOther(Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* a, Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* other)
    {
        aek* source = ndu((aek*)other);
        kqt((aem*)a, (aem*)ndu(source));
        return a;
    }

    /// <summary>
    /// Copies through kqs, with both records viewed as aem.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* CopyExtentCodeDirect(Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* a, Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* other)
    {
        kqs((aem*)a, (aem*)other);
        return a;
    }

    internal static unsafe void ReleaseBgj(bgj* a)
    {
        myg((NativeBlock16_02*)a);
    }

    internal static unsafe void ReleaseBgk(bgk* a)
    {
        mxz((NativeBlock16_03*)a);
    }

    /// <summary>
    /// Resolves name to a numeric id with mny and treats 0 as no match, returning InvalidAttribute.
    /// Any other id goes to the overload that takes the id, together with the other arguments
    /// unchanged.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Network.NativeCoClass.ErrorCode AssignParentCode(nvdb.FeatureSet* childFeature, int parentCodeId, cr* parentCode, cc* name, [MarshalAs(UnmanagedType.U1)] bool overrideExisting)
    {
        int num = mny(childFeature, name);
        if (0 != num)
        {
            return AssignParentCode(childFeature, parentCodeId, parentCode, num, overrideExisting);
        }
        return Cyvovo.Novapoint.Core.Network.NativeCoClass.ErrorCode.InvalidAttribute;
    }

    /// <summary>
    /// Uses the same mny lookup as AssignParentCode. An id of 0 returns false without calling the
    /// id-based overload.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasChildNamedCode(nvdb.FeatureSet* childFeature, cc* name)
    {
        int num = mny(childFeature, name);
        if (0 != num)
        {
            return HasChildNamedCode(childFeature, num);
        }
        return false;
    }

    /// <summary>
    /// Values 0 and 3, 1 and 6, and 2 and 7 are treated as pairs that match each other, and the
    /// result is symmetric. Example: l = 3, r = 0 gives true, while l = 3, r = 1 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SidePositionsMatch(nvdb.SidePosition l, nvdb.SidePosition r)
    {
        switch (l)
        {
            case (nvdb.SidePosition)0:
            case (nvdb.SidePosition)3:
                return r == (nvdb.SidePosition)0 || r == (nvdb.SidePosition)3;
            case (nvdb.SidePosition)1:
            case (nvdb.SidePosition)6:
                return r == (nvdb.SidePosition)1 || r == (nvdb.SidePosition)6;
            case (nvdb.SidePosition)2:
            case (nvdb.SidePosition)7:
                return r == (nvdb.SidePosition)2 || r == (nvdb.SidePosition)7;
            // Any value outside the three pairs matches only itself; for example, l = 4 with r = 4
            // is true and l = 4 with r = 5 is false.
            default:
                return l == r;
        }
    }

    internal static unsafe void ReleaseBgw(bgw* a)
    {
        mww((NativeBlock16_09*)a);
    }

    /// <summary>
    /// Ignores a and copies through kln, with the destination argument first.
    /// </summary>
    internal static unsafe void CopyExtentCodeInfo(Cyvovo.Novapoint.Core.Network.i.__l2.bft* a, Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* des, Cyvovo.Novapoint.Core.Network.NativeValidateCoClassFeature.ExtentCodeInfo* src)
    {
        kln(des, src);
    }

    /// <summary>
    /// Ignores the comparer a. Equality depends only on whether mol returns the same value for both
    /// extents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LinkExtentsEqual(Cyvovo.Novapoint.Core.Network.i.__l2.bfu* a, bhd* l, bhd* r)
    {
        return mol((Cyvovo.Core.LinkExtent*)l) == mol((Cyvovo.Core.LinkExtent*)r);
    }

    /// <summary>
    /// This group of release helpers each forwards to its own routine without casting: kqi, kqk,
    /// kqm and kqo.
    /// </summary>
    internal static unsafe void ReleaseBhp(bhp* a)
    {
        kqi(a);
    }

    internal static unsafe void ReleaseBhz(bhz* a)
    {
        kqk(a);
    }

    internal static unsafe void ReleaseBib(bib* a)
    {
        kqm(a);
    }

    internal static unsafe void ReleaseBie(bie* a)
    {
        kqo(a);
    }

    /// <summary>
    /// Always returns 0, whatever the state of a.
    /// </summary>
    internal static unsafe int CodecEncodingStateZero(bin* a)
    {
        return 0;
    }

    /// <summary>
    /// Reports a fixed maximum length of 6.
    /// </summary>
    internal static unsafe int CodecGetMaxLength(bin* a)
    {
        return 6;
    }

    /// <summary>
    /// Always reports false for this codec.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CodecIsAlwaysNoConv(bin* a)
    {
        return false;
    }

    /// <summary>
    /// Passes every argument unchanged to neb and returns its result.
    /// </summary>
    internal static unsafe int CodecConvertInPlace(bin* a, _Mbstatet* _State, sbyte* _First1, sbyte* _Last1, ulong _Count)
    {
        return neb(a, _State, _First1, _Last1, _Count);
    }

    /// <summary>
    /// Sets the output midpoint to the start of the buffer, so nothing is written, and returns 3.
    /// </summary>
    internal static unsafe int CodecUnshiftMid(bin* a, _Mbstatet* __unnamed000, sbyte* _First2, sbyte* __unnamed002, sbyte** _Mid2)
    {
        *(long*)_Mid2 = (long)_First2;
        return 3;
    }

    /// <summary>
    /// Assigns through kqt after passing _Right through ndu once.
    /// </summary>
    internal static unsafe aek* AssignExtentCodeFromRight(aek* a, aek* _Right)
    {
        kqt((aem*)a, (aem*)ndu(_Right));
        return a;
    }

    /// <summary>
    /// Assigns through kqs, with both sides viewed as aem.
    /// </summary>
    internal static unsafe aek* AssignExtentCodeCopy(aek* a, aek* _Right)
    {
        kqs((aem*)a, (aem*)_Right);
        return a;
    }

    /// <summary>
    /// Assigns through jgv after passing _Right through mef.
    /// </summary>
    internal static unsafe aeh* AssignAehCopy(aeh* a, aeh* _Right)
    {
        jgv((aei*)a, (aei*)mef(_Right));
        return a;
    }

    /// <summary>
    /// Each ConstructXFromRange helper runs one initialiser on a base view of a and returns a for
    /// chaining. Types that share an initialiser share that base layout.
    /// </summary>
    internal static unsafe NativeRecord8Item47* ConstructBhaFromRange(NativeRecord8Item47* a, bhb* A0, _Container_base0* A1)
    {
        nat((NativeRecord8Item24*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeBlock8_104* ConstructBhjFromRange(NativeBlock8_104* a, bjb* A0, NativeBlock16_133* A1)
    {
        nay((NativeBlock8_80*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeRecord8Item49* ConstructAfsFromRange(NativeRecord8Item49* a, afr* A0, _Container_base0* A1)
    {
        ncc((NativeRecord8Item26*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeRecord8Item45* ConstructBfrFromRange(NativeRecord8Item45* a, aeg* A0, _Container_base0* A1)
    {
        nba((NativeRecord8Item22*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// lxo as aez initialises both bfs and bhg.
    /// </summary>
    internal static unsafe bfs* ConstructBfsFromRange(bfs* a, ahp* A0, ahq* A1)
    {
        lxo((aez*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// ncu as bhu also builds bmg and bof.
    /// </summary>
    internal static unsafe bfx* ConstructBfxFromRange(bfx* a, bkj* A0, bkk* A1)
    {
        ncu((bhu*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// ncv as blc also initialises bhy and bfy.
    /// </summary>
    internal static unsafe bhw* ConstructBhwFromRange(bhw* a, bkl* A0, bkm* A1)
    {
        ncv((blc*)a, A0, A1);
        return a;
    }

    internal static unsafe bfz* ConstructBfzFromRange(bfz* a, bkn* A0, bko* A1)
    {
        nct((bhs*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeBlock8_28* ConstructBigFromRange(NativeBlock8_28* a, bkp* A0, NativeBlock16_127* A1)
    {
        ndj((NativeBlock8_75*)a, A0, A1);
        return a;
    }

    internal static unsafe bip* ConstructBipFromRange(bip* a, bkq* A0, bkr* A1)
    {
        ndk((bir*)a, A0, A1);
        return a;
    }

    internal static unsafe bit* ConstructBitFromRange(bit* a, bks* A0, bkt* A1)
    {
        ndl((biv*)a, A0, A1);
        return a;
    }

    internal static unsafe bhg* ConstructBhgFromRange(bhg* a, ahp* A0, ahq* A1)
    {
        lxo((aez*)a, A0, A1);
        return a;
    }

    internal static unsafe bhy* ConstructBhyFromRange(bhy* a, bkl* A0, bkm* A1)
    {
        ncv((blc*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// The AsFloatPtr helpers only reinterpret the start of each record as a float pointer; nothing
    /// is read.
    /// </summary>
    internal static unsafe float* AsFloatPtrAew(aew* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrBgu(bgu* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrBgr(bgr* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrBgq(bgq* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrBgp(bgp* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrAem(aem* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrAee(aee* a)
    {
        return (float*)a;
    }

    internal static unsafe float* AsFloatPtrAed(aed* a)
    {
        return (float*)a;
    }

    /// <summary>
    /// ndo as bfw also initialises bnw and boe.
    /// </summary>
    internal static unsafe bla* ConstructBlaFromRange(bla* a, blv* A0, blw* A1)
    {
        ndo((bfw*)a, A0, A1);
        return a;
    }

    internal static unsafe bfy* ConstructBfyFromRange(bfy* a, bkl* A0, bkm* A1)
    {
        ncv((blc*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// nbp as NativeBlock8_74 initialises both bmt and the NativeBlock8_27 built for bmu.
    /// </summary>
    internal static unsafe bmt* ConstructBmtFromRange(bmt* a, bkd* A0, NativeBlock16_126* A1)
    {
        nbp((NativeBlock8_74*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeBlock8_27* ConstructBmuFromRange(NativeBlock8_27* a, bkd* A0, NativeBlock16_126* A1)
    {
        nbp((NativeBlock8_74*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// Ignores the comparer a. The ordering is whatever nli returns for the two extents.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LinkExtentOrdered(Cyvovo.Core.g.__l2.bge* a, bhd* l, bhd* r)
    {
        return nli((Cyvovo.Core.LinkExtent*)l, (Cyvovo.Core.LinkExtent*)r);
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe cr* PassThroughCr(cr* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Initialises a through nhf viewed as NativeRecord8Item04 and returns a.
    /// </summary>
    internal static unsafe NativeRecord8Item30* ConstructBgaFromLinkPos(NativeRecord8Item30* a, Cyvovo.Core.LinkPos* A0, _Container_base0* A1)
    {
        nhf((NativeRecord8Item04*)a, A0, A1);
        return a;
    }

    internal static unsafe NativeRecord8Item46* ConstructBgdFromRange(NativeRecord8Item46* a, bhd* A0, _Container_base0* A1)
    {
        nhg((NativeRecord8Item23*)a, A0, A1);
        return a;
    }

    internal static unsafe bnw* ConstructBnwFromRange(bnw* a, blv* A0, blw* A1)
    {
        ndo((bfw*)a, A0, A1);
        return a;
    }

    internal static unsafe bmg* ConstructBmgFromRange(bmg* a, bkj* A0, bkk* A1)
    {
        ncu((bhu*)a, A0, A1);
        return a;
    }

    internal static unsafe boe* ConstructBoeFromRange(boe* a, blv* A0, blw* A1)
    {
        ndo((bfw*)a, A0, A1);
        return a;
    }

    internal static unsafe bof* ConstructBofFromRange(bof* a, bkj* A0, bkk* A1)
    {
        ncu((bhu*)a, A0, A1);
        return a;
    }

    /// <summary>
    /// The ReadFloat helpers each return the first 4 bytes of their record as a float.
    /// </summary>
    internal static unsafe float ReadFloatAew(aew* a)
    {
        return *(float*)a;
    }

    internal static unsafe float ReadFloatBgu(bgu* a)
    {
        return *(float*)a;
    }

    internal static unsafe float ReadFloatBhv(bhv* a)
    {
        return *(float*)a;
    }

    internal static unsafe float ReadFloatBgr(bgr* a)
    {
        return *(float*)a;
    }

    internal static unsafe float ReadFloatBgq(bgq* a)
    {
        return *(float*)a;
    }

    internal static unsafe float ReadFloatBgp(bgp* a)
    {
        return *(float*)a;
    }

    /// <summary>
    /// Each guard type has its own release routine: kxm for bgp, kxl for bgq, kxk for bgr, kxj for
    /// bhv, kxi for bgu and kxh for aew. Each routine is skipped when the slot is zero.
    /// </summary>
    internal static unsafe void ReleaseClearGuardBgp(bgp._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxm((ulong)(*(long*)a));
        }
    }

    /// <summary>
    /// Arming only stores the address; the matching release above consumes it.
    /// </summary>
    internal static unsafe bgp._Clear_guard* ArmClearGuardBgp(bgp._Clear_guard* a, bgp* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe void ReleaseClearGuardBgq(bgq._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxl((ulong)(*(long*)a));
        }
    }

    internal static unsafe bgq._Clear_guard* ArmClearGuardBgq(bgq._Clear_guard* a, bgq* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe void ReleaseClearGuardBgr(bgr._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxk((ulong)(*(long*)a));
        }
    }

    internal static unsafe bgr._Clear_guard* ArmClearGuardBgr(bgr._Clear_guard* a, bgr* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe void ReleaseClearGuardBhv(bhv._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxj((ulong)(*(long*)a));
        }
    }

    internal static unsafe bhv._Clear_guard* ArmClearGuardBhv(bhv._Clear_guard* a, bhv* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe void ReleaseClearGuardBgu(bgu._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxi((ulong)(*(long*)a));
        }
    }

    internal static unsafe bgu._Clear_guard* ArmClearGuardBgu(bgu._Clear_guard* a, bgu* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    internal static unsafe void ReleaseClearGuardAew(aew._Clear_guard* a)
    {
        if (*(long*)a != 0)
        {
            kxh((ulong)(*(long*)a));
        }
    }

    internal static unsafe aew._Clear_guard* ArmClearGuardAew(aew._Clear_guard* a, aew* _Target_)
    {
        *(long*)a = (long)_Target_;
        return a;
    }

    /// <summary>
    /// Returns the same reinterpreted address as the matching AsFloatPtr helper.
    /// </summary>
    internal static unsafe float* FloatPtrOfAew(aew* a)
    {
        return (float*)a;
    }

    internal static unsafe float* FloatPtrOfBgu(bgu* a)
    {
        return (float*)a;
    }

    internal static unsafe float* FloatPtrOfBhv(bhv* a)
    {
        return (float*)a;
    }

    internal static unsafe float* FloatPtrOfBgr(bgr* a)
    {
        return (float*)a;
    }

    internal static unsafe float* FloatPtrOfBgq(bgq* a)
    {
        return (float*)a;
    }

    internal static unsafe float* FloatPtrOfBgp(bgp* a)
    {
        return (float*)a;
    }

    /// <summary>
    /// Reinterprets bhx storage as an int pointer.
    /// </summary>
    internal static unsafe int* IntPtrBhx(bhx* _Val)
    {
        return (int*)_Val;
    }

    /// <summary>
    /// Reinterprets bht as cr. CrPtrBhtAlt returns the same address.
    /// </summary>
    internal static unsafe cr* CrPtrBht(bht* _Val)
    {
        return (cr*)_Val;
    }

    internal static unsafe cr* CrPtrAey(aey* _Val)
    {
        return (cr*)_Val;
    }

    internal static unsafe cr* CrPtrBhtAlt(bht* _Val)
    {
        return (cr*)_Val;
    }
}
