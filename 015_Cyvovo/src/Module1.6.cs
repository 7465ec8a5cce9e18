/*
 * Helpers that work over native memory by reading, writing, stepping and comparing raw 8-byte
 * addresses, and by building objects in place through PlacementNew at fixed byte sizes.
 * Vector-like storage for cross sections, mesh data and 2D points is handled through thin wrappers
 * that cast the storage block and forward to other members for copying, moving, assigning and
 * clearing. Iterators here are one stored address paired with a container pointer; they advance 8
 * bytes per step and compare by address alone. Three growth helpers share one rule: grow by half
 * of the current amount unless that passes a limit or falls short of the request. Several pairs of
 * static initializers store the square root of two and then its reciprocal, so the first of each
 * pair has to run before the second. Many members return their argument unchanged, so typed
 * pointers pass through call sites without conversion.
 */
using System;
using System.Runtime.InteropServices;
using Quadri.Alignment;
using Quadri.Math;
using Cyvovo.Core.Math.TIN.HalfEdge;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;
using Cyvovo.Novapoint.Core.Modeler.Sections;
using Cyvovo.Novapoint.Core.Modeler.TinSurfaceService;

internal partial class Module1
{
    /// <summary>
    /// Creates two default index tags, forwards the target and both value pointers to vxv with
    /// them, and returns self so the caller can keep using the built object. The piecewise tag
    /// argument only selects this overload.
    /// </summary>
    internal unsafe static NativeLayout.MeshEdgeIterator* BuildPiecewisePairAiq(NativeLayout.MeshEdgeIterator* self, NativeLayout.piecewise_construct_t tag, NativeLayout.aro* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw secondIndices = default(NativeLayout.vw);
        NativeLayout.vx firstIndices = default(NativeLayout.vx);
        vxv(self, _Val1, _Val2, firstIndices, secondIndices);
        return self;
    }

    internal unsafe static NativeLayout.NativeRecord88Id115** PassThroughAkmPointer(NativeLayout.NativeRecord88Id115** _Arg)
    {
        NativeLayout.NativeRecord88Id115** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same pattern as BuildPiecewisePairAiq for a different target type: default index tags go to
    /// vxx, and self comes back.
    /// </summary>
    internal unsafe static NativeLayout.KeyedNodeHeadB* BuildPiecewisePairXh(NativeLayout.KeyedNodeHeadB* self, NativeLayout.piecewise_construct_t tag, NativeLayout.arz* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw secondIndices = default(NativeLayout.vw);
        NativeLayout.vx firstIndices = default(NativeLayout.vx);
        vxx(self, _Val1, _Val2, firstIndices, secondIndices);
        return self;
    }

    /// <summary>
    /// Same piecewise pattern, forwarded to vxy; the target pointer is returned as given.
    /// </summary>
    internal unsafe static NativeLayout.asf* BuildPiecewisePairAsf(NativeLayout.asf* self, NativeLayout.piecewise_construct_t tag, NativeLayout.arz* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw secondIndices = default(NativeLayout.vw);
        NativeLayout.vx firstIndices = default(NativeLayout.vx);
        vxy(self, _Val1, _Val2, firstIndices, secondIndices);
        return self;
    }

    internal unsafe static NativeLayout.NativeRecord64Id98** PassThroughAkoPointer(NativeLayout.NativeRecord64Id98** _Arg)
    {
        NativeLayout.NativeRecord64Id98** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same piecewise pattern, forwarded to vxz; returns self.
    /// </summary>
    internal unsafe static NativeLayout.ase* BuildPiecewisePairAse(NativeLayout.ase* self, NativeLayout.piecewise_construct_t tag, NativeLayout.arz* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw secondIndices = default(NativeLayout.vw);
        NativeLayout.vx firstIndices = default(NativeLayout.vx);
        vxz(self, _Val1, _Val2, firstIndices, secondIndices);
        return self;
    }

    internal unsafe static NativeLayout.NativeRecord40Id97** PassThroughAkqPointer(NativeLayout.NativeRecord40Id97** _Arg)
    {
        NativeLayout.NativeRecord40Id97** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same piecewise pattern, forwarded to vya; returns self.
    /// </summary>
    internal unsafe static NativeLayout.asd* BuildPiecewisePairAsd(NativeLayout.asd* self, NativeLayout.piecewise_construct_t tag, NativeLayout.arz* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw secondIndices = default(NativeLayout.vw);
        NativeLayout.vx firstIndices = default(NativeLayout.vx);
        vya(self, _Val1, _Val2, firstIndices, secondIndices);
        return self;
    }

    internal unsafe static NativeLayout.NativeRecord64Id99** PassThroughAksPointer(NativeLayout.NativeRecord64Id99** _Arg)
    {
        NativeLayout.NativeRecord64Id99** result = _Arg;
        return result;
    }

    /// <summary>
    /// Changes the caller's pointer in place by adding _Off times 32 bytes to the address it holds.
    /// For example, with _Off = 3 the stored address grows by 96 bytes, and a negative _Off moves
    /// it back. The raw long arithmetic means there is no range check against any buffer end.
    /// </summary>
    internal unsafe static void AdvancePoint3DPointer(Quadri.Math.Point3D** _Where, long _Off)
    {
        *(long*)_Where = *(long*)_Where + _Off * 32L;
    }

    internal unsafe static Quadri.Math.Polygon3D* PassThroughPolygon3DPointer2(Quadri.Math.Polygon3D* _Arg)
    {
        Quadri.Math.Polygon3D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.TinSurfacePatch3D* PassThroughTinPatchPointer(Quadri.Math.TinSurfacePatch3D* _Arg)
    {
        Quadri.Math.TinSurfacePatch3D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.LineString3D* PassThroughLineStringPointer(Quadri.Math.LineString3D* _Arg)
    {
        Quadri.Math.LineString3D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.Line2D* PassThroughLine2DPointer2(Quadri.Math.Line2D* _Arg)
    {
        Quadri.Math.Line2D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.Polygon3D* PassThroughPolygon3DPointerCopy(Quadri.Math.Polygon3D* _Arg)
    {
        Quadri.Math.Polygon3D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.TinSurfacePatch3D* PassThroughTinPatchPointerCopy(Quadri.Math.TinSurfacePatch3D* _Arg)
    {
        Quadri.Math.TinSurfacePatch3D* result = _Arg;
        return result;
    }

    internal unsafe static Quadri.Math.Line2D* PassThroughLine2DPointerCopy(Quadri.Math.Line2D* _Arg)
    {
        Quadri.Math.Line2D* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.alj* PassThroughAljPointer(NativeLayout.alj* _Arg)
    {
        NativeLayout.alj* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.aln* PassThroughAlnPointer(NativeLayout.aln* _Arg)
    {
        NativeLayout.aln* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.alo* PassThroughAloPointer(NativeLayout.alo* _Arg)
    {
        NativeLayout.alo* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.alr* PassThroughAlrPointer(NativeLayout.alr* _Arg)
    {
        NativeLayout.alr* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.alt* PassThroughAltPointer(NativeLayout.alt* _Arg)
    {
        NativeLayout.alt* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.aly* PassThroughAlyPointer(NativeLayout.aly* _Arg)
    {
        NativeLayout.aly* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NodeBase* PassThroughKwPointer(NativeLayout.NodeBase* _Arg)
    {
        NativeLayout.NodeBase* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.ys* PassThroughYsPointer(NativeLayout.ys* _Arg)
    {
        NativeLayout.ys* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout._One_then_variadic_args_t* PassThroughVariadicArgsPointer(NativeLayout._One_then_variadic_args_t* _Arg)
    {
        NativeLayout._One_then_variadic_args_t* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.yt* PassThroughYtPointer(NativeLayout.yt* _Arg)
    {
        NativeLayout.yt* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.aml* PassThroughAmlPointer(NativeLayout.aml* _Arg)
    {
        NativeLayout.aml* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.amm* PassThroughAmmPointer(NativeLayout.amm* _Arg)
    {
        NativeLayout.amm* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.amn* PassThroughAmnPointer(NativeLayout.amn* _Arg)
    {
        NativeLayout.amn* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the value at _New_val into *_Val and returns the value that was there before, so the
    /// caller keeps the old pointer and can release or reuse it.
    /// </summary>
    internal unsafe static NativeLayout.NativeRecord72Id106* SwapAjuPointer(NativeLayout.NativeRecord72Id106** _Val, void** _New_val)
    {
        // The old value is read first, since the next line overwrites that same slot.
        NativeLayout.NativeRecord72Id106* @object = *_Val;
        *(long*)_Val = *(long*)_New_val;
        NativeLayout.NativeRecord72Id106* result = @object;
        return result;
    }

    /// <summary>
    /// Runs the base release on the object, then frees its 40-byte block only when bit 0 of flags
    /// is set. For example, flags = 1 or 3 frees the block and flags = 0 or 2 does not. The same
    /// address comes back either way, so after a freeing call the caller must not dereference it.
    /// </summary>
    internal unsafe static void* ReleaseAivBlock(NativeLayout.RegionIterator* self, uint flags)
    {
        ReleaseAivBase(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 40UL);
        }
        void* result = (void*)self;
        return result;
    }

    /// <summary>
    /// Releases the object by treating its start as a NativeString and passing it to qyh.
    /// </summary>
    internal unsafe static void ReleaseAivBase(NativeLayout.RegionIterator* self)
    {
        qyh((NativeLayout.NativeString*)self);
    }

    internal unsafe static NativeLayout.ys* PassThroughYsPointerCopy(NativeLayout.ys* _Arg)
    {
        NativeLayout.ys* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NativeRecord48Id96** PassThroughXpPointerPointer(NativeLayout.NativeRecord48Id96** _Arg)
    {
        NativeLayout.NativeRecord48Id96** result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NativeRecord64Id98** PassThroughAkoPointerPointer2(NativeLayout.NativeRecord64Id98** _Arg)
    {
        NativeLayout.NativeRecord64Id98** result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NativeRecord40Id97** PassThroughAkqPointerPointer2(NativeLayout.NativeRecord40Id97** _Arg)
    {
        NativeLayout.NativeRecord40Id97** result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NativeRecord64Id99** PassThroughAksPointerPointer2(NativeLayout.NativeRecord64Id99** _Arg)
    {
        NativeLayout.NativeRecord64Id99** result = _Arg;
        return result;
    }

    /// <summary>
    /// Builds a 32-byte object in place at _Ptr with PlacementNew, then hands it to vyb together
    /// with the value run through usj. No new memory is obtained; _Ptr must already point at enough
    /// room.
    /// </summary>
    internal unsafe static void InsertAsdNode(NativeLayout.amn* allocator, NativeLayout.asd* _Ptr, NativeLayout.afv* value)
    {
        vyb((NativeLayout.asd*)PlacementNew(32UL, (void*)_Ptr), usj(value));
    }

    /// <summary>
    /// Same in-place pattern with an 8-byte size: vyc fills the block from the value passed through
    /// uso.
    /// </summary>
    internal unsafe static void InsertAseNode(NativeLayout.amm* allocator, NativeLayout.ase* _Ptr, NativeLayout.ank* value)
    {
        vyc((NativeLayout.ase*)PlacementNew(8UL, (void*)_Ptr), uso(value));
    }

    /// <summary>
    /// Same in-place pattern with a 32-byte size, filled by vyd from the value passed through uss.
    /// </summary>
    internal unsafe static void InsertAsfNode(NativeLayout.aml* allocator, NativeLayout.asf* _Ptr, NativeLayout.afw* value)
    {
        vyd((NativeLayout.asf*)PlacementNew(32UL, (void*)_Ptr), uss(value));
    }

    /// <summary>
    /// Same in-place pattern with a 16-byte size, filled by vye from the value passed through usv.
    /// </summary>
    internal unsafe static void InsertXhNode(NativeLayout.yt* allocator, NativeLayout.KeyedNodeHeadB* _Ptr, NativeLayout.xz* value)
    {
        vye((NativeLayout.KeyedNodeHeadB*)PlacementNew(16UL, (void*)_Ptr), usv(value));
    }

    internal unsafe static NativeLayout.NativeRecord72Id106** PassThroughAjuPointerPointer(NativeLayout.NativeRecord72Id106** _Arg)
    {
        NativeLayout.NativeRecord72Id106** result = _Arg;
        return result;
    }

    /// <summary>
    /// Same in-place pattern with a 40-byte size, filled by vyf from the value passed through usz;
    /// this matches the 40 bytes that ReleaseAivBlock frees.
    /// </summary>
    internal unsafe static void InsertAivNode(NativeLayout.amb* allocator, NativeLayout.RegionIterator* _Ptr, NativeLayout.StringNodeHead* value)
    {
        vyf((NativeLayout.RegionIterator*)PlacementNew(40UL, (void*)_Ptr), usz(value));
    }

    /// <summary>
    /// Copies the 8-byte pointer held in *value into the slot at _Obj, with that slot first
    /// prepared by PlacementNew at 8 bytes. The handle itself is copied, so both slots end up
    /// pointing at the same record.
    /// </summary>
    internal unsafe static void AssignAjuPointer(NativeLayout.NativeRecord72Id106** _Obj, NativeLayout.NativeRecord72Id106** value)
    {
        *(long*)PlacementNew(8uL, (void*)PassThroughAjuHandleValue(_Obj)) = *(long*)PassThroughAjuPointerPointer(value);
    }

    internal unsafe static NativeLayout.NativeRecord72Id106** PassThroughAjuPointerPointerCopy(NativeLayout.NativeRecord72Id106** _Arg)
    {
        NativeLayout.NativeRecord72Id106** result = _Arg;
        return result;
    }

    internal unsafe static void InsertAiqNode(NativeLayout.amk* allocator, NativeLayout.MeshEdgeIterator* _Ptr, NativeLayout.agj* value)
    {
        vyg((NativeLayout.MeshEdgeIterator*)PlacementNew(56UL, (void*)_Ptr), utd(value));
    }

    internal unsafe static void InsertAilNode(NativeLayout.amj* allocator, NativeLayout.RangeIterator* _Ptr, NativeLayout.agk* value)
    {
        vyh((NativeLayout.RangeIterator*)PlacementNew(56UL, (void*)_Ptr), uth(value));
    }

    internal unsafe static void InsertAiiNode(NativeLayout.amg* allocator, NativeLayout.BufferIterator* _Ptr, NativeLayout.agl* value)
    {
        vyi((NativeLayout.BufferIterator*)PlacementNew(56UL, (void*)_Ptr), utl(value));
    }

    internal unsafe static void InsertAicNode(NativeLayout.ami* allocator, NativeLayout.ForwardIterator* _Ptr, NativeLayout.agn* value)
    {
        vyj((NativeLayout.ForwardIterator*)PlacementNew(56UL, (void*)_Ptr), utp(value));
    }

    internal unsafe static void InsertAhzNode(NativeLayout.amf* allocator, NativeLayout.ListIterator* _Ptr, NativeLayout.ago* value)
    {
        vyk((NativeLayout.ListIterator*)PlacementNew(56UL, (void*)_Ptr), utt(value));
    }

    internal unsafe static void InsertAhwNode(NativeLayout.amh* allocator, NativeLayout.Polygon3DListIterator* _Ptr, NativeLayout.agp* value)
    {
        vyl((NativeLayout.Polygon3DListIterator*)PlacementNew(56UL, (void*)_Ptr), utx(value));
    }

    internal unsafe static void InsertAhsNode(NativeLayout.ame* allocator, NativeLayout.SetIterator* _Ptr, NativeLayout.agq* value)
    {
        vym((NativeLayout.SetIterator*)PlacementNew(56UL, (void*)_Ptr), uub(value));
    }

    internal unsafe static void InsertAhpNode(NativeLayout.amd* allocator, NativeLayout.MapIterator* _Ptr, NativeLayout.agr* value)
    {
        vyn((NativeLayout.MapIterator*)PlacementNew(56UL, (void*)_Ptr), uuf(value));
    }

    internal unsafe static void InsertAhmNode(NativeLayout.amc* allocator, NativeLayout.ahm* _Ptr, NativeLayout.ags* value)
    {
        vyo((NativeLayout.ahm*)PlacementNew(56UL, (void*)_Ptr), uuj(value));
    }

    /// <summary>
    /// The largest in-place block in this group: 96 bytes at _Ptr, filled by vyp from the value
    /// passed through uup.
    /// </summary>
    internal unsafe static void InsertAsgNode(NativeLayout.alz* allocator, NativeLayout.asg* _Ptr, NativeLayout.agt* value)
    {
        vyp((NativeLayout.asg*)PlacementNew(96UL, (void*)_Ptr), uup(value));
    }

    /// <summary>
    /// Writes the address returned by uul for _Arg into the first 8 bytes of self and returns self,
    /// so the block ends up holding one pointer.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes02* AssignTokenFromDr(NativeLayout.NativeBlock8Bytes02* self, NativeLayout.NativeString* _Arg)
    {
        *(long*)self = (long)uul(_Arg);
        NativeLayout.NativeBlock8Bytes02* result = self;
        return result;
    }

    /// <summary>
    /// Same as AssignTokenFromDr, but the pointer stored in self comes from ForwardIntArg applied
    /// to the int pointer.
    /// </summary>
    internal unsafe static NativeLayout.Record8Slot133* AssignTokenFromInt(NativeLayout.Record8Slot133* self, int* _Arg)
    {
        *(long*)self = (long)ForwardIntArg(_Arg);
        NativeLayout.Record8Slot133* result = self;
        return result;
    }

    internal unsafe static NativeLayout.aro* PassThroughAroPointer(NativeLayout.aro* _Arg)
    {
        NativeLayout.aro* result = _Arg;
        return result;
    }

    /// <summary>
    /// The tuple's first 8 bytes hold a pointer; this reads them and returns that pointer as a
    /// NativeString address.
    /// </summary>
    internal unsafe static NativeLayout.NativeString* ReadTupleDr(NativeLayout.aro* _Tuple)
    {
        NativeLayout.NativeString* @object = (NativeLayout.NativeString*)(*(long*)_Tuple);
        NativeLayout.NativeString* result = @object;
        return result;
    }

    internal unsafe static NativeLayout.arz* PassThroughArzPointer(NativeLayout.arz* _Arg)
    {
        NativeLayout.arz* result = _Arg;
        return result;
    }

    /// <summary>
    /// Reads the tuple's first 8 bytes as a pointer to an int and returns it; nothing is
    /// dereferenced beyond that slot.
    /// </summary>
    internal unsafe static int* ReadTupleInt(NativeLayout.arz* _Tuple)
    {
        int* @object = (int*)(*(long*)_Tuple);
        int* result = @object;
        return result;
    }

    /// <summary>
    /// Moves by viewing both proxies as 24-byte blocks and passing them to vyv; the allocator tag
    /// only selects this overload.
    /// </summary>
    internal unsafe static void MoveEi(NativeLayout.PointProxy3D* self, NativeLayout.PointProxy3D* _Right, NativeLayout.AllocatorTag tag)
    {
        vyv((NativeLayout.NativeBlock24Bytes108*)self, (NativeLayout.NativeBlock24Bytes108*)_Right);
    }

    internal unsafe static NativeLayout.PointProxy3D* PassThroughEiPointer(NativeLayout.PointProxy3D* _Arg)
    {
        NativeLayout.PointProxy3D* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.NativeString* PassThroughDrPointer(NativeLayout.NativeString* _Arg)
    {
        NativeLayout.NativeString* result = _Arg;
        return result;
    }

    internal unsafe static NativeLayout.ValueProxy* PassThroughGcPointer(NativeLayout.ValueProxy* _Arg)
    {
        NativeLayout.ValueProxy* result = _Arg;
        return result;
    }

    /// <summary>
    /// Stores the square root of two, about 1.41421356, in jav. InitInverseSqrtTwoForMeshing reads
    /// jav, so this must run first.
    /// </summary>
    internal static void InitSqrtTwoForMeshing()
    {
        jav = sqrt(2.0);
    }

    /// <summary>
    /// Stores the reciprocal of jav, about 0.70710678 once jav holds the root of two. If it ran
    /// before InitSqrtTwoForMeshing it would divide by whatever jav held at that moment.
    /// </summary>
    internal static void InitInverseSqrtTwoForMeshing()
    {
        jap = 1.0 / jav;
    }

    /// <summary>
    /// Views the 8-byte block as a cross-section iterator and returns the address it currently
    /// holds.
    /// </summary>
    internal unsafe static ICrossSection** GetCrossSectionIterator(NativeLayout.NativeBlock8Bytes85* self)
    {
        ICrossSection** result = ReadCrossSectionIterator((NativeLayout.NativeBlock8Bytes55*)self);
        return result;
    }

    /// <summary>
    /// Returns the inverse of CompareCrossSectionIterators: true when the two stored addresses
    /// differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CompareCrossSectionIteratorsNotEqual(NativeLayout.NativeBlock8Bytes55* self, NativeLayout.NativeBlock8Bytes55* _Right)
    {
        byte result;
        if (!CompareCrossSectionIterators(self, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Reads the first 8 bytes of the vector storage as the address of its first element, then
    /// builds an iterator there tagged with the same storage block as its container. The result is
    /// the begin position, written into the caller's iterator and returned.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes85* CopyCrossSectionVector(NativeLayout.aap* self, NativeLayout.NativeBlock8Bytes85* iterator)
    {
        NativeLayout.NativeBlock24Bytes129* @object = (NativeLayout.NativeBlock24Bytes129*)self;
        InitCrossSectionVector(iterator, (ICrossSection**)(*(long*)@object), (NativeLayout._Container_base0*)PassThroughAbaPointer(@object));
        NativeLayout.NativeBlock8Bytes85* result = iterator;
        return result;
    }

    /// <summary>
    /// Hands the whole assignment to vzo, which receives the vector and the source pointer
    /// unchanged.
    /// </summary>
    internal unsafe static void AssignCrossSectionRange(NativeLayout.aap* self, ICrossSection** _Val)
    {
        vzo(self, _Val);
    }

    /// <summary>
    /// Thin wrapper that builds the narrower 8-byte iterator view at the same address and returns
    /// the wider view.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes85* InitCrossSectionVector(NativeLayout.NativeBlock8Bytes85* self, ICrossSection** first, NativeLayout._Container_base0* container)
    {
        InitCrossSectionIterator((NativeLayout.NativeBlock8Bytes55*)self, first, container);
        return self;
    }

    /// <summary>
    /// Equality is decided by the raw addresses alone, after CheckCrossSectionIterators is called
    /// on the pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CompareCrossSectionIterators(NativeLayout.NativeBlock8Bytes55* self, NativeLayout.NativeBlock8Bytes55* _Right)
    {
        CheckCrossSectionIterators(self, _Right);
        byte result;
        if (*(long*)self == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Steps forward one 8-byte pointer slot, so an iterator at address 1000 moves to 1008. No end
    /// check is made.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes55* IncrementCrossSectionIterator(NativeLayout.NativeBlock8Bytes55* self)
    {
        *(long*)self += 8L;
        NativeLayout.NativeBlock8Bytes55* result = self;
        return result;
    }

    internal unsafe static ICrossSection** ReadCrossSectionIterator(NativeLayout.NativeBlock8Bytes55* self)
    {
        ICrossSection** @object = (ICrossSection**)(*(long*)self);
        ICrossSection** result = @object;
        return result;
    }

    /// <summary>
    /// Stores the element address first and then records the owning container through
    /// SetIteratorContainer; both halves of the iterator are set up by this call.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes55* InitCrossSectionIterator(NativeLayout.NativeBlock8Bytes55* self, ICrossSection** _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    internal unsafe static void ClearCrossSectionRange2(NativeLayout.aap* self, ICrossSection** _First, ICrossSection** _Last)
    {
    }

    /// <summary>
    /// Moves by viewing both vectors as 24-byte blocks and passing them to waa.
    /// </summary>
    internal unsafe static void MoveCrossSectionVector(NativeLayout.aap* self, NativeLayout.aap* _Right, NativeLayout.AllocatorTag tag)
    {
        waa((NativeLayout.NativeBlock24Bytes129*)self, (NativeLayout.NativeBlock24Bytes129*)_Right);
    }

    internal unsafe static void CheckCrossSectionIterators(NativeLayout.NativeBlock8Bytes55* self, NativeLayout.NativeBlock8Bytes55* _Right)
    {
    }

    internal unsafe static IAlignmentInfo* ToAlignmentInfoPointer(IntPtr pointer)
    {
        IAlignmentInfo* result = (IAlignmentInfo*)(void*)pointer;
        return result;
    }

    internal unsafe static NativeLayout.NativeBlock24Bytes129* PassThroughAbaPointer(NativeLayout.NativeBlock24Bytes129* _Val)
    {
        NativeLayout.NativeBlock24Bytes129* result = _Val;
        return result;
    }

    internal unsafe static ICrossSection** PassThroughCrossSectionPointer(ICrossSection** _Arg)
    {
        ICrossSection** result = _Arg;
        return result;
    }

    internal unsafe static ICrossSection** PassThroughCrossSectionPointerCopy(ICrossSection** _Ptr)
    {
        ICrossSection** result = _Ptr;
        return result;
    }

    internal unsafe static void InsertCrossSectionNode(NativeLayout.aar* allocator, ICrossSection** _Ptr, ICrossSection** value)
    {
        *(long*)PlacementNew(8uL, (void*)_Ptr) = *(long*)PassThroughCrossSectionPointer(value);
    }

    internal unsafe static NativeLayout.aar* PassThroughAarPointer(NativeLayout.aar* _Arg)
    {
        NativeLayout.aar* result = _Arg;
        return result;
    }

    /// <summary>
    /// Passes the given allocator through, then sets up the 24-byte storage with wak; the allocator
    /// value is not written into self here.
    /// </summary>
    internal unsafe static NativeLayout.aas* BuildSingleCrossSectionVector(NativeLayout.aas* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.aar* _Val1)
    {
        PassThroughAarArgument(_Val1);
        wak((NativeLayout.NativeBlock24Bytes129*)self);
        return self;
    }

    /// <summary>
    /// Same as BuildSingleCrossSectionVector but with no allocator argument: self is viewed as the
    /// allocator and the storage is set up with wak.
    /// </summary>
    internal unsafe static NativeLayout.aas* BuildEmptyCrossSectionVector(NativeLayout.aas* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        PassThroughAarBase((NativeLayout.aar*)self);
        wak((NativeLayout.NativeBlock24Bytes129*)self);
        return self;
    }

    /// <summary>
    /// Picks a new capacity from old = wau(self) and limit = waq(self). If old exceeds limit minus
    /// old/2, a further half-step would pass the limit, so the requested size is returned as it is.
    /// Otherwise the candidate is old + old/2, and the larger of the candidate and the request
    /// wins. For example, old = 10 gives candidate 15: a request of 12 yields 15, while a request
    /// of 20 yields 20. With old = 0 the candidate is 0, so the request is returned.
    /// </summary>
    internal unsafe static ulong GrowCrossSectionCapacity(NativeLayout.aap* self, ulong _Newsize)
    {
        ulong result;
        ulong num = wau(self);
        // Written as old > limit - old/2 rather than old + old/2 > limit so that the sum is never
        // formed and cannot wrap around 64 bits.
        if (num > waq(self) - num / 2uL)
        {
            result = _Newsize;
        }
        else
        {
            ulong num2 = num + num / 2uL;
            if (num2 < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = num2;
            }
        }
        return result;
    }

    /// <summary>
    /// Copies the pointer range [_First, _Last) to _Dest through wax with this vector's allocator,
    /// and returns what wax returns.
    /// </summary>
    internal unsafe static ICrossSection** CopyCrossSectionRange(NativeLayout.aap* self, ICrossSection** _First, ICrossSection** _Last, ICrossSection** _Dest)
    {
        ICrossSection** result = wax(_First, _Last, _Dest, GetCrossSectionAllocator(self));
        return result;
    }

    /// <summary>
    /// Requests MaxElements8(_Count) bytes from AllocateBytes2 and treats the block as an array of
    /// cross-section pointers.
    /// </summary>
    internal unsafe static ICrossSection** AllocateCrossSectionArray(NativeLayout.aar* self, ulong _Count)
    {
        ICrossSection** result = (ICrossSection**)AllocateBytes2(MaxElements8(_Count));
        return result;
    }

    internal unsafe static NativeLayout.aar* PassThroughAarBase(NativeLayout.aar* self)
    {
        NativeLayout.aar* result = self;
        return result;
    }

    internal unsafe static NativeLayout.aar* GetCrossSectionVectorData(NativeLayout.aap* self)
    {
        NativeLayout.aar* result = CastToCrossSectionData((NativeLayout.aas*)self);
        return result;
    }

    /// <summary>
    /// Uses the same wax call as CopyCrossSectionRange, but with the tag overload and the result
    /// dropped.
    /// </summary>
    internal unsafe static void MoveCrossSectionRange(NativeLayout.aap* self, ICrossSection** _First, ICrossSection** _Last, ICrossSection** _Dest, NativeLayout.AllocatorTag tag)
    {
        wax(_First, _Last, _Dest, GetCrossSectionAllocator(self));
    }

    /// <summary>
    /// A fixed limit that does not read the allocator. Since 2305843009213693951 times 8 is
    /// 18446744073709551608, a full array of 8-byte pointers still has a byte size that fits in 64
    /// bits.
    /// </summary>
    internal unsafe static ulong GetCrossSectionMaxSize(NativeLayout.aar* allocator)
    {
        ulong result = 2305843009213693951uL;
        return result;
    }

    internal unsafe static NativeLayout.aar* CastToCrossSectionData(NativeLayout.aas* self)
    {
        NativeLayout.aar* result = (NativeLayout.aar*)self;
        return result;
    }

    internal unsafe static NativeLayout.aar* PassThroughAarArgument(NativeLayout.aar* _Arg)
    {
        NativeLayout.aar* result = _Arg;
        return result;
    }

    internal unsafe static ICrossSection** PassThroughCrossSectionPointerArg(ICrossSection** _Ptr)
    {
        ICrossSection** result = _Ptr;
        return result;
    }

    /// <summary>
    /// Second copy of the square-root setup for jdi; it must run before
    /// InitInverseSqrtTwoForMeshingB.
    /// </summary>
    internal static void InitSqrtTwoForMeshingB()
    {
        jdi = sqrt(2.0);
    }

    /// <summary>
    /// Stores 1 / jdi in jdb, about 0.70710678 when jdi already holds the root of two.
    /// </summary>
    internal static void InitInverseSqrtTwoForMeshingB()
    {
        jdb = 1.0 / jdi;
    }

    /// <summary>
    /// Views the block as a mesh-data iterator and returns the address it currently holds.
    /// </summary>
    internal unsafe static IMeshData** GetMeshDataIterator(NativeLayout.NativeBlock8Bytes76* self)
    {
        IMeshData** result = ReadMeshDataIterator((NativeLayout.NativeBlock8Bytes44*)self);
        return result;
    }

    /// <summary>
    /// True exactly when CompareMeshDataIterators finds different addresses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CompareMeshDataIteratorsNotEqual(NativeLayout.NativeBlock8Bytes44* self, NativeLayout.NativeBlock8Bytes44* _Right)
    {
        byte result;
        if (!CompareMeshDataIterators(self, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Adds _Pos times 8 bytes to the base address held in the list's first 8 bytes. For example,
    /// _Pos = 3 gives base + 24. No range check is made, so the caller must keep _Pos below the
    /// element count.
    /// </summary>
    internal unsafe static ITinSurface** GetTinSurfaceAt2(NativeLayout.TinSurfaceList* self, ulong _Pos)
    {
        ITinSurface** result;
        NativeLayout.NativeBlock24Bytes130* @object = (NativeLayout.NativeBlock24Bytes130*)self;
        result = (ITinSurface**)(*(long*)@object + (long)(_Pos * 8uL));
        return result;
    }

    /// <summary>
    /// Reads the first element's address from the storage block and builds a begin iterator there,
    /// tagged with the same block as its container.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes76* CopyMeshDataVector(NativeLayout.auw* self, NativeLayout.NativeBlock8Bytes76* iterator)
    {
        NativeLayout.NativeBlock24Bytes117* @object = (NativeLayout.NativeBlock24Bytes117*)self;
        InitMeshDataVector(iterator, (IMeshData**)(*(long*)@object), (NativeLayout._Container_base0*)PassThroughAvdPointer(@object));
        NativeLayout.NativeBlock8Bytes76* result = iterator;
        return result;
    }

    /// <summary>
    /// Forwards the assignment to wch with the source pointer passed through unchanged.
    /// </summary>
    internal unsafe static void AssignMeshDataRange(NativeLayout.auw* self, IMeshData** _Val)
    {
        wch(self, PassThroughMeshDataPointer(_Val));
    }

    /// <summary>
    /// Clears the whole vector by calling wct on it.
    /// </summary>
    internal unsafe static void ClearMeshDataVector(NativeLayout.auw* self)
    {
        wct(self);
    }

    /// <summary>
    /// Reads the first 8 bytes of the storage as a Polygon2D pointer and writes an iterator at that
    /// position into the caller's block through SetPolygonIter.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes39* GetPolygonVector(NativeLayout.ft* self, NativeLayout.NativeBlock8Bytes39* iterator)
    {
        NativeLayout.NativeBlock24Bytes110* @object = (NativeLayout.NativeBlock24Bytes110*)self;
        SetPolygonIter(iterator, (Polygon2D*)(*(long*)@object), (NativeLayout._Container_base0*)PassThroughLjPointer(@object));
        NativeLayout.NativeBlock8Bytes39* result = iterator;
        return result;
    }

    internal unsafe static NativeLayout.NativeBlock8Bytes76* InitMeshDataVector(NativeLayout.NativeBlock8Bytes76* self, IMeshData** first, NativeLayout._Container_base0* container)
    {
        InitMeshDataIterator((NativeLayout.NativeBlock8Bytes44*)self, first, container);
        return self;
    }

    /// <summary>
    /// The first 8 bytes hold a pointer to a vector; wct runs on it only when that pointer is
    /// non-zero, so an empty holder is left alone.
    /// </summary>
    internal unsafe static void ReleaseMeshDataBuffer(NativeLayout.auz* self)
    {
        if (*(long*)self != 0L)
        {
            wct((NativeLayout.auw*)(*(long*)self));
        }
    }

    /// <summary>
    /// Equality is decided by the raw stored addresses alone, after CheckMeshDataIterators is
    /// called on the pair.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CompareMeshDataIterators(NativeLayout.NativeBlock8Bytes44* self, NativeLayout.NativeBlock8Bytes44* _Right)
    {
        CheckMeshDataIterators(self, _Right);
        byte result;
        if (*(long*)self == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Steps forward one 8-byte pointer slot with no end check.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes44* IncrementMeshDataIterator(NativeLayout.NativeBlock8Bytes44* self)
    {
        *(long*)self += 8L;
        NativeLayout.NativeBlock8Bytes44* result = self;
        return result;
    }

    internal unsafe static IMeshData** ReadMeshDataIterator(NativeLayout.NativeBlock8Bytes44* self)
    {
        IMeshData** @object = (IMeshData**)(*(long*)self);
        IMeshData** result = @object;
        return result;
    }

    /// <summary>
    /// Stores the element address and then registers the owning container; both steps are needed
    /// for a complete iterator.
    /// </summary>
    internal unsafe static NativeLayout.NativeBlock8Bytes44* InitMeshDataIterator(NativeLayout.NativeBlock8Bytes44* self, IMeshData** _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    /// <summary>
    /// Both allocator getters return the vector's own address under the allocator type; no separate
    /// allocator object is read.
    /// </summary>
    internal unsafe static NativeLayout.ava* GetMeshDataAllocator(NativeLayout.auw* self)
    {
        NativeLayout.ava* result = CastToMeshAllocator((NativeLayout.avc*)self);
        return result;
    }

    internal unsafe static NativeLayout.ava* GetMeshDataAllocatorCopy(NativeLayout.auw* self)
    {
        NativeLayout.ava* result = CastToMeshAllocatorCopy((NativeLayout.avc*)self);
        return result;
    }

    internal unsafe static void ClearMeshDataRange(NativeLayout.auw* self, IMeshData** _First, IMeshData** _Last)
    {
    }

    /// <summary>
    /// Passes the range [_First, _Last) with the vector's allocator to DestroyMeshDataIterators.
    /// </summary>
    internal unsafe static void DestroyMeshDataRange(NativeLayout.auw* self, IMeshData** _First, IMeshData** _Last)
    {
        DestroyMeshDataIterators(_First, _Last, GetMeshDataAllocatorCopy(self));
    }

    /// <summary>
    /// Moves by viewing both vectors as 24-byte blocks and passing them to wda.
    /// </summary>
    internal unsafe static void MoveMeshDataVector(NativeLayout.auw* self, NativeLayout.auw* _Right, NativeLayout.AllocatorTag tag)
    {
        wda((NativeLayout.NativeBlock24Bytes117*)self, (NativeLayout.NativeBlock24Bytes117*)_Right);
    }

    internal unsafe static NativeLayout.ava* PassThroughMeshAllocator(NativeLayout.ava* self, NativeLayout.ava* _Al)
    {
        NativeLayout.ava* result = self;
        return result;
    }

    internal unsafe static void CheckMeshDataIterators(NativeLayout.NativeBlock8Bytes44* self, NativeLayout.NativeBlock8Bytes44* _Right)
    {
    }

    internal unsafe static NativeLayout.ava* CastToMeshAllocator(NativeLayout.avc* self)
    {
        NativeLayout.ava* result = (NativeLayout.ava*)self;
        return result;
    }

    internal unsafe static NativeLayout.ava* CastToMeshAllocatorCopy(NativeLayout.avc* self)
    {
        NativeLayout.ava* result = (NativeLayout.ava*)self;
        return result;
    }

    /// <summary>
    /// Requests MaxElements8(_Count) bytes from AllocateBytes2 and treats the block as an array of
    /// mesh-data pointers.
    /// </summary>
    internal unsafe static IMeshData** AllocateMeshDataArray(NativeLayout.ava* self, ulong _Count)
    {
        IMeshData** result = (IMeshData**)AllocateBytes2(MaxElements8(_Count));
        return result;
    }

    /// <summary>
    /// Frees _Count times 8 bytes at _Ptr through rgn, so 5 entries release 40 bytes. _Count must
    /// match the count the array was allocated with.
    /// </summary>
    internal unsafe static void DeallocateMeshDataArray(NativeLayout.ava* self, IMeshData** _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 8uL);
    }

    internal unsafe static NativeLayout.NativeBlock24Bytes117* PassThroughAvdPointer(NativeLayout.NativeBlock24Bytes117* _Val)
    {
        NativeLayout.NativeBlock24Bytes117* result = _Val;
        return result;
    }

    internal unsafe static IMeshData** PassThroughMeshDataPointer(IMeshData** _Arg)
    {
        IMeshData** result = _Arg;
        return result;
    }

    internal unsafe static IMeshData** PassThroughMeshDataPointerCopy(IMeshData** _Arg)
    {
        IMeshData** result = _Arg;
        return result;
    }

    internal unsafe static IMeshData** PassThroughMeshDataPointerArg(IMeshData** _Ptr)
    {
        IMeshData** result = _Ptr;
        return result;
    }

    /// <summary>
    /// Writes the 8-byte pointer held in *value into the slot at _Ptr, which PlacementNew first
    /// prepares at 8 bytes.
    /// </summary>
    internal unsafe static void InsertMeshDataNode(NativeLayout.ava* allocator, IMeshData** _Ptr, IMeshData** value)
    {
        *(long*)PlacementNew(8uL, (void*)_Ptr) = *(long*)PassThroughMeshDataPointerCopy(value);
    }

    internal unsafe static NativeLayout.ava* PassThroughAvaPointer(NativeLayout.ava* _Arg)
    {
        NativeLayout.ava* result = _Arg;
        return result;
    }

    /// <summary>
    /// Passes the allocator argument through and sets up the 24-byte storage with wdp.
    /// </summary>
    internal unsafe static NativeLayout.avc* BuildSingleMeshDataVector(NativeLayout.avc* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.ava* _Val1)
    {
        PassThroughAvaArgument(_Val1);
        wdp((NativeLayout.NativeBlock24Bytes117*)self);
        return self;
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest through web and returns its result.
    /// </summary>
    internal unsafe static IMeshData** CopyMeshDataRange(NativeLayout.auw* self, IMeshData** _First, IMeshData** _Last, IMeshData** _Dest)
    {
        IMeshData** result = web(_First, _Last, _Dest, GetMeshDataAllocatorCopy(self));
        return result;
    }

    /// <summary>
    /// Views self as the allocator, then sets up the 24-byte storage with wdp.
    /// </summary>
    internal unsafe static NativeLayout.avc* BuildEmptyMeshDataVector(NativeLayout.avc* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        PassThroughAvaBase((NativeLayout.ava*)self);
        wdp((NativeLayout.NativeBlock24Bytes117*)self);
        return self;
    }

    internal unsafe static NativeLayout.NativeBlock24Bytes110* PassThroughLjPointer(NativeLayout.NativeBlock24Bytes110* _Val)
    {
        NativeLayout.NativeBlock24Bytes110* result = _Val;
        return result;
    }

    internal unsafe static void DestroyMeshDataIterators(IMeshData** _First, IMeshData** _Last, NativeLayout.ava* _Al)
    {
    }

    /// <summary>
    /// Same growth rule as GrowCrossSectionCapacity, with old = wdy(self) and limit = wdv(self).
    /// For example, old = 8 gives candidate 12, so a request of 9 yields 12 and a request of 30
    /// yields 30.
    /// </summary>
    internal unsafe static ulong GrowMeshDataCapacity(NativeLayout.auw* self, ulong _Newsize)
    {
        ulong result;
        ulong num = wdy(self);
        if (num > wdv(self) - num / 2uL)
        {
            result = _Newsize;
        }
        else
        {
            ulong num2 = num + num / 2uL;
            if (num2 < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = num2;
            }
        }
        return result;
    }

    /// <summary>
    /// Moves [_First, _Last) to _Dest through wec and returns its result;
    /// MoveMeshDataRangeWithAllocator makes the same call but drops the result.
    /// </summary>
    internal unsafe static IMeshData** MoveMeshDataRange(NativeLayout.auw* self, IMeshData** _First, IMeshData** _Last, IMeshData** _Dest)
    {
        IMeshData** result = wec(_First, _Last, _Dest, GetMeshDataAllocatorCopy(self));
        return result;
    }

    internal unsafe static NativeLayout.ava* PassThroughAvaBase(NativeLayout.ava* self)
    {
        NativeLayout.ava* result = self;
        return result;
    }

    internal unsafe static void MoveMeshDataRangeWithAllocator(NativeLayout.auw* self, IMeshData** _First, IMeshData** _Last, IMeshData** _Dest, NativeLayout.AllocatorTag tag)
    {
        wec(_First, _Last, _Dest, GetMeshDataAllocatorCopy(self));
    }

    /// <summary>
    /// The same fixed pointer-array limit as GetCrossSectionMaxSize, returned without reading the
    /// allocator.
    /// </summary>
    internal unsafe static ulong GetMeshDataMaxSize(NativeLayout.ava* allocator)
    {
        ulong result = 2305843009213693951uL;
        return result;
    }

    internal unsafe static NativeLayout.ava* PassThroughAvaArgument(NativeLayout.ava* _Arg)
    {
        NativeLayout.ava* result = _Arg;
        return result;
    }

    internal unsafe static IMeshData** PassThroughMeshDataPointerIndex(IMeshData** _Ptr)
    {
        IMeshData** result = _Ptr;
        return result;
    }

    /// <summary>
    /// Square-root setup for jhq; it must run before InitInverseSqrtTwoForCurves.
    /// </summary>
    internal static void InitSqrtTwoForCurves()
    {
        jhq = sqrt(2.0);
    }

    /// <summary>
    /// Stores 1 / jhq in jho.
    /// </summary>
    internal static void InitInverseSqrtTwoForCurves()
    {
        jho = 1.0 / jhq;
    }

    /// <summary>
    /// Forwards the point pointer unchanged to wem together with the container.
    /// </summary>
    internal unsafe static void InsertPoint2DValue(NativeLayout.PointContainer* self, Point2D* _Val)
    {
        wem(self, PassThroughPoint2DPointer(_Val));
    }

    internal unsafe static NativeLayout.ValueProxyAlt* PassThroughGfPointer(NativeLayout.ValueProxyAlt* self)
    {
        NativeLayout.ValueProxyAlt* result = self;
        return result;
    }

    internal unsafe static void ClearPoint2DRange(NativeLayout.PointContainer* self, Point2D* _First, Point2D* _Last)
    {
    }

    internal unsafe static Point2D* PassThroughPoint2DPointer(Point2D* _Arg)
    {
        Point2D* result = _Arg;
        return result;
    }

    internal unsafe static Point2D* PassThroughPoint2DPointerCopy(Point2D* _Arg)
    {
        Point2D* result = _Arg;
        return result;
    }

    /// <summary>
    /// Views self as the allocator proxy, sets up the 24-byte storage with rhl, and returns self.
    /// </summary>
    internal unsafe static NativeLayout.SetNode* BuildEmptyPoint2DVector(NativeLayout.SetNode* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        PassThroughGfPointer((NativeLayout.ValueProxyAlt*)self);
        rhl((NativeLayout.NativeBlock24Bytes107*)self);
        return self;
    }

    /// <summary>
    /// Same growth rule once more, with old = wfc(self) and limit = wfa(self). For example, old = 1
    /// gives candidate 1, because 1/2 is 0 in integer division, so any request of 2 or more is
    /// returned as it is.
    /// </summary>
    internal unsafe static ulong GrowPoint2DCapacity(NativeLayout.PointContainer* self, ulong _Newsize)
    {
        ulong result;
        ulong num = wfc(self);
        if (num > wfa(self) - num / 2uL)
        {
            result = _Newsize;
        }
        else
        {
            ulong num2 = num + num / 2uL;
            if (num2 < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = num2;
            }
        }
        return result;
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest through wfe with the container's storage and returns wfe's
    /// result.
    /// </summary>
    internal unsafe static Point2D* CopyPoint2DRange2(NativeLayout.PointContainer* self, Point2D* _First, Point2D* _Last, Point2D* _Dest)
    {
        Point2D* result = wfe(_First, _Last, _Dest, GetGfStorage(self));
        return result;
    }

    /// <summary>
    /// Moves the range through rit rather than the wfe call used for copying; the move tag selects
    /// this overload.
    /// </summary>
    internal unsafe static void MovePoint2DRange(NativeLayout.PointContainer* self, Point2D* _First, Point2D* _Last, Point2D* _Dest, NativeLayout.AllocatorTagMove tag)
    {
        rit(_First, _Last, _Dest, GetGfStorage(self));
    }

    /// <summary>
    /// A fixed element limit for the point container, returned without reading the allocator.
    /// </summary>
    internal unsafe static ulong GetPoint2DMaxSize(NativeLayout.ValueProxyAlt* allocator)
    {
        ulong result = 768614336404564650uL;
        return result;
    }

    /// <summary>
    /// Square-root setup for jix; it must run before InitInverseSqrtTwoForSections.
    /// </summary>
    internal static void InitSqrtTwoForSections()
    {
        jix = sqrt(2.0);
    }

    /// <summary>
    /// Stores 1 / jix in jit.
    /// </summary>
    internal static void InitInverseSqrtTwoForSections()
    {
        jit = 1.0 / jix;
    }

    /// <summary>
    /// The four area helpers that follow all call wfo and differ only in whether a boundary polygon
    /// is passed and in the boolean flag; this one passes no boundary and true.
    /// </summary>
    internal unsafe static double ComputeTriangleArea(MeshTriangle* meshTriangle)
    {
        double result = wfo(meshTriangle, true);
        return result;
    }

    /// <summary>
    /// Passes the boundary polygon to wfo with the flag set to true.
    /// </summary>
    internal unsafe static double ComputeTriangleAreaWithinBoundary(MeshTriangle* meshTriangle, Polygon2D* boundary)
    {
        double result = wfo(meshTriangle, boundary, true);
        return result;
    }

    /// <summary>
    /// Calls wfo with no boundary and the flag set to false.
    /// </summary>
    internal unsafe static double ComputeTriangleAreaOutside(MeshTriangle* meshTriangle)
    {
        double result = wfo(meshTriangle, false);
        return result;
    }

    /// <summary>
    /// Calls wfo with the boundary polygon and the flag set to false.
    /// </summary>
    internal unsafe static double ComputeTriangleAreaOutsideBoundary(MeshTriangle* meshTriangle, Polygon2D* boundary)
    {
        double result = wfo(meshTriangle, boundary, false);
        return result;
    }

    /// <summary>
    /// Reads the list's first 8 bytes as the address of a TIN patch and returns it without
    /// dereferencing.
    /// </summary>
    internal unsafe static TinSurfacePatch3D* GetTinPatchFromAig(NativeLayout.TinPatchList* self)
    {
        TinSurfacePatch3D* @object = (TinSurfacePatch3D*)(*(long*)self);
        TinSurfacePatch3D* result = @object;
        return result;
    }

    /// <summary>
    /// Adds _Pos times 4 bytes to the base address in the first 8 bytes, so _Pos = 5 gives base +
    /// 20. There is no range check.
    /// </summary>
    internal unsafe static uint* GetFloatPointerAtOffset(NativeLayout.UIntProxy* self, ulong _Pos)
    {
        uint* result;
        NativeLayout.VectorBase* @object = (NativeLayout.VectorBase*)self;
        result = (uint*)(*(long*)@object + (long)(_Pos * 4uL));
        return result;
    }

    /// <summary>
    /// Square-root setup for jkb; it must run before InitInverseSqrtTwoForRoads.
    /// </summary>
    internal static void InitSqrtTwoForRoads()
    {
        jkb = sqrt(2.0);
    }

    /// <summary>
    /// Stores 1 / jkb in jju.
    /// </summary>
    internal static void InitInverseSqrtTwoForRoads()
    {
        jju = 1.0 / jkb;
    }

    /// <summary>
    /// Returns self as given; the second pointer has no effect on the result.
    /// </summary>
    internal unsafe static RoadBedSpliter* PassThroughRoadBedSpliterPointer(RoadBedSpliter* self, RoadBedSpliter* other)
    {
        RoadBedSpliter* result = self;
        return result;
    }
}
