internal partial class Module1 {
    /// <summary>
    /// Reads the pointer held in _Val, stores the new pointer (read through the untyped _New_val
    /// and reinterpreted as a NativeRecord40Id82 pointer) into the same slot, and returns the old
    /// one. Nothing is freed here, so the caller receives the previous pointer and must dispose of
    /// it or keep it. If both arguments refer to the same slot, the slot is unchanged and its
    /// current value is returned.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id82* SwapPointerValue(NativeLayout.NativeRecord40Id82** _Val, void** _New_val) {
        NativeLayout.NativeRecord40Id82* old = *_Val;
        *_Val = (NativeLayout.NativeRecord40Id82*)*_New_val;
        return old;
    }
    /// <summary>
    /// Returns its argument unchanged; it makes no copy and no check, and null passes straight
    /// through.
    /// </summary>
    internal static unsafe int* AsIntPointer(int* _Val) => _Val;
    /// <summary>
    /// The body is empty: releasing an int slot runs no teardown and frees no memory, so the
    /// storage stays owned by whoever allocated it.
    /// </summary>
    internal static unsafe void ReleaseIntSlot(NativeLayout.bul* allocator, int* _Ptr) { }
    /// <summary>
    /// Same exchange as SwapPointerValue, for NativeRecord32Id83 slots: the previous pointer is
    /// returned, the new one is written through a cast from the untyped source, and nothing is
    /// released.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord32Id83* SwapBufferPointer(NativeLayout.NativeRecord32Id83** _Val, void** _New_val) {
        NativeLayout.NativeRecord32Id83* old = *_Val;
        *_Val = (NativeLayout.NativeRecord32Id83*)*_New_val;
        return old;
    }
    /// <summary>
    /// Two reinterpretations with no offset, so the returned address equals self; the forwarding
    /// call adds no work.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot91* ToBufferBase(NativeLayout.bto* self) => ForwardAddressOf((NativeLayout.Record16Slot91*)self);
    /// <summary>
    /// Reinterprets self as bwl and hands it to CastToBoundingBox, which reinterprets again, so the
    /// result is the same address viewed as a bounding-box record.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D* ToBoundingBoxPointer(NativeLayout.bto* self) => CastToBoundingBox((NativeLayout.bwl*)self);
    /// <summary>
    /// Returns the slot address unchanged, without reading the triangle pointer stored in it.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** AsMeshTrianglePointer(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** _Val) => _Val;
    /// <summary>
    /// Reinterprets self and forwards it unchanged, so the header view starts at the same address
    /// as self.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot92* ToBufferHeader(NativeLayout.btw* self) => ForwardBukAddress((NativeLayout.Record16Slot92*)self);
    /// <summary>
    /// Goes through buv to CastToSizeHeader; both steps are plain casts, so the address does not
    /// move.
    /// </summary>
    internal static unsafe NativeLayout.ys* ToSizeBase(NativeLayout.btw* self) => CastToSizeHeader((NativeLayout.buv*)self);
    internal static unsafe int* ForwardIntPointer2(int* _Val) => _Val;
    /// <summary>
    /// Orders two graph slots by the addresses they hold, not by any graph contents, so the order
    /// depends only on where the graphs live in memory. The result crosses the boundary as a
    /// one-byte value.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLessGraphPointer(NativeLayout.bwj* self, Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** _Left, Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** _Right) => *_Left < *_Right;
    /// <summary>
    /// Two plain casts (fd to bwm, then bwm to bwj); the address is the same as self.
    /// </summary>
    internal static unsafe NativeLayout.bwj* ToIteratorBase(NativeLayout.fd* self) => CastToIteratorBase((NativeLayout.bwm*)self);
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** AsGraphPointer(Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** _Val) => _Val;
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D* CastToBoundingBox(NativeLayout.bwl* self) => (Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D*)self;
    internal static unsafe NativeLayout.ys* CastToSizeHeader(NativeLayout.buv* self) => (NativeLayout.ys*)self;
    internal static unsafe NativeLayout.bwj* CastToIteratorBase(NativeLayout.bwm* self) => (NativeLayout.bwj*)self;
    /// <summary>
    /// Requests raw memory for _Count 40-byte records through AllocateBytes2, using MaxElements40
    /// for the byte size. DeallocateTriangles releases _Count * 40 bytes, so the same _Count must
    /// be passed there; for example 3 records take 120 bytes.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id82* AllocateTriangles(NativeLayout.bvt* self, ulong _Count) => (NativeLayout.NativeRecord40Id82*)AllocateBytes2(MaxElements40(_Count));
    /// <summary>
    /// Uses the same 40-byte sizing helper as AllocateTriangles, so _Count records of
    /// NativeRecord40Id80 are requested the same way.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id80* AllocateGraphs(NativeLayout.bvv* self, ulong _Count) => (NativeLayout.NativeRecord40Id80*)AllocateBytes2(MaxElements40(_Count));
    internal static unsafe NativeLayout.NativeRecord32Id83** ForwardBufferPointer(NativeLayout.NativeRecord32Id83** _Arg) => _Arg;
    /// <summary>
    /// Placement-constructs a 4-byte int at _Ptr and stores a copy of the int that value points to,
    /// so later changes to *value do not reach the new slot.
    /// </summary>
    internal static unsafe void ConstructIntAt(NativeLayout.bul* allocator, int* _Ptr, int* value) {
        *(int*)PlacementNew(4ul, _Ptr) = *ForwardIntArg(value);
    }
    /// <summary>
    /// Writes an 8-byte pointer into the slot at _Obj; the pointer value is copied, and the record
    /// it refers to is neither copied nor owned by the slot.
    /// </summary>
    internal static unsafe void ConstructBufferPointerAt(NativeLayout.NativeRecord32Id83** _Obj, NativeLayout.NativeRecord32Id83** value) {
        *(NativeLayout.NativeRecord32Id83**)PlacementNew(8ul, IdentityBujPtr(_Obj)) = *ForwardBufferPointer(value);
    }
    internal static unsafe NativeLayout.NativeRecord32Id83** CopyBufferPointer(NativeLayout.NativeRecord32Id83** _Arg) => _Arg;
    internal static unsafe NativeLayout.NativeRecord40Id82** ForwardTreePointer(NativeLayout.NativeRecord40Id82** _Arg) => _Arg;
    /// <summary>
    /// Stores the triangle pointer read from value into the 8-byte slot at _Ptr; only the pointer
    /// is copied, the triangle is not.
    /// </summary>
    internal static unsafe void ConstructTriangleAt(NativeLayout.bvt* allocator, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** _Ptr, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** value) {
        *(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle**)PlacementNew(8ul, _Ptr) = *ForwardTriangleArg(value);
    }
    /// <summary>
    /// Copies the pointer from value into the slot at _Obj through PlacementNew; both helper calls
    /// return their arguments unchanged.
    /// </summary>
    internal static unsafe void ConstructTreePointerAt(NativeLayout.NativeRecord40Id82** _Obj, NativeLayout.NativeRecord40Id82** value) {
        *(NativeLayout.NativeRecord40Id82**)PlacementNew(8ul, AddressOfTreePointer(_Obj)) = *ForwardTreePointer(value);
    }
    internal static unsafe NativeLayout.NativeRecord40Id82** ForwardTreeNodePointer(NativeLayout.NativeRecord40Id82** _Arg) => _Arg;
    internal static unsafe NativeLayout.NativeRecord40Id80** ForwardIqPointer(NativeLayout.NativeRecord40Id80** _Arg) => _Arg;
    /// <summary>
    /// Same pattern as ConstructTriangleAt for intersection-graph pointers: one 8-byte pointer is
    /// copied into the slot at _Ptr.
    /// </summary>
    internal static unsafe void ConstructGraphAt(NativeLayout.bvv* allocator, Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** _Ptr, Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs** value) {
        *(Cyvovo.Core.Math.TIN.HalfEdge.BaseIntersectionGraphs**)PlacementNew(8ul, _Ptr) = *IdentityGraphsArg(value);
    }
    /// <summary>
    /// Copies a NativeRecord40Id80 pointer into the slot at _Obj; the address helper and the
    /// forwarding helper both return their arguments unchanged.
    /// </summary>
    internal static unsafe void ConstructIqPointerAt(NativeLayout.NativeRecord40Id80** _Obj, NativeLayout.NativeRecord40Id80** value) {
        *(NativeLayout.NativeRecord40Id80**)PlacementNew(8ul, AddressOfIqPointer(_Obj)) = *ForwardIqPointer(value);
    }
    internal static unsafe NativeLayout.NativeRecord40Id80** ForwardIqNodePointer(NativeLayout.NativeRecord40Id80** _Arg) => _Arg;
    /// <summary>
    /// Builds two default index-tag values and passes them to zhx along with both arguments. The
    /// second tag is passed before the first, so anyone changing zhx's parameter order must keep
    /// that pairing. Returns self so the call can be chained.
    /// </summary>
    internal static unsafe NativeLayout.btq* ConstructPairAt(NativeLayout.btq* self, NativeLayout.piecewise_construct_t tag, NativeLayout.bsj* _Val1, NativeLayout.ContainerCopyBase* _Val2) {
        NativeLayout.vw firstIndices = default(NativeLayout.vw);
        NativeLayout.vx secondIndices = default(NativeLayout.vx);
        zhx(self, _Val1, _Val2, secondIndices, firstIndices);
        return self;
    }
    internal static unsafe NativeLayout.NativeRecord56Id104** ForwardBubPointer(NativeLayout.NativeRecord56Id104** _Arg) => _Arg;
    /// <summary>
    /// Moves the iterator by _Off elements of 16 bytes each: _Off = 3 adds 48 bytes and _Off = -2
    /// subtracts 32. There is no bounds check, so the caller must keep the result inside the same
    /// block.
    /// </summary>
    internal static unsafe void AdvanceIterator(NativeLayout.bet** _Where, long _Off) {
        *_Where = (NativeLayout.bet*)((byte*)*_Where + _Off * 16L);
    }
    internal static unsafe NativeLayout.Record16Slot91* ForwardAddressOf(NativeLayout.Record16Slot91* _Val) => _Val;
    internal static unsafe NativeLayout.Record16Slot92* ForwardBukAddress(NativeLayout.Record16Slot92* _Val) => _Val;
    /// <summary>
    /// Releases _Count * 40 bytes at _Ptr through rgn, which matches the 40-byte sizing in
    /// AllocateTriangles. A wrong _Count gives rgn the wrong size; for example 4 records release
    /// 160 bytes.
    /// </summary>
    internal static unsafe void DeallocateTriangles(NativeLayout.bvt* allocator, NativeLayout.NativeRecord40Id82* _Ptr, ulong _Count) {
        rgn(_Ptr, _Count * 40ul);
    }
    internal static unsafe NativeLayout.NativeRecord40Id82** AddressOfTreePointer(NativeLayout.NativeRecord40Id82** _Val) => _Val;
    internal static unsafe NativeLayout.NativeRecord40Id80** AddressOfIqPointer(NativeLayout.NativeRecord40Id80** _Val) => _Val;
    /// <summary>
    /// Unlike SwapPointerValue, the new value already has the right type, so no cast is needed; the
    /// old pointer is returned and the caller keeps responsibility for it.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id82* ExchangeTreePointer(NativeLayout.NativeRecord40Id82** _Val, NativeLayout.NativeRecord40Id82** _New_val) {
        NativeLayout.NativeRecord40Id82* old = *_Val;
        *_Val = *_New_val;
        return old;
    }
    internal static unsafe NativeLayout.bet* ForwardBetPointer(NativeLayout.bet* _Arg) => _Arg;
    /// <summary>
    /// _Val1 is only forwarded and is not stored. The storage is set up by InitializeBoxStorage,
    /// using a copy of the tag read from restTag. Returns self for chaining.
    /// </summary>
    internal static unsafe NativeLayout.bwl* ConstructBoxWithValue(NativeLayout.bwl* self, NativeLayout._One_then_variadic_args_t tag, Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D* _Val1, NativeLayout._Zero_then_variadic_args_t* restTag) {
        ForwardBoundingBox(_Val1);
        InitializeBoxStorage((NativeLayout.bvz*)self, *PassThroughZeroArg(restTag));
        return self;
    }
    /// <summary>
    /// GetBaseStorage returns self and changes nothing; the actual setup is zil, run on the same
    /// address viewed as Record16Slot91.
    /// </summary>
    internal static unsafe NativeLayout.bvz* InitializeBoxStorage(NativeLayout.bvz* self, NativeLayout._Zero_then_variadic_args_t tag) {
        GetBaseStorage((NativeLayout.bvt*)self);
        zil((NativeLayout.Record16Slot91*)self);
        return self;
    }
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D* ForwardBoundingBox(Cyvovo.Novapoint.Core.Modeler.Quantity.descentMeshBoundingBoxSize2D* _Arg) => _Arg;
    /// <summary>
    /// Stores exactly the same thing as ConstructTreePointerAt: an 8-byte copy of the pointer in
    /// value, placed into the slot at _Obj.
    /// </summary>
    internal static unsafe void ConstructTreeRefAt(NativeLayout.NativeRecord40Id82** _Obj, NativeLayout.NativeRecord40Id82** value) {
        *(NativeLayout.NativeRecord40Id82**)PlacementNew(8ul, AddressOfTreePointer(_Obj)) = *ForwardTreeRef(value);
    }
    internal static unsafe NativeLayout.bvt* GetBaseStorage(NativeLayout.bvt* self) => self;
    internal static unsafe NativeLayout.NativeRecord40Id82** ForwardTreeRef(NativeLayout.NativeRecord40Id82** _Arg) => _Arg;
    /// <summary>
    /// Sets the static nhe to the square root of 2, about 1.41421356. This must run before
    /// InitInverseSqrtTwo7, which divides by nhe; if nhe were still 0, the double division would
    /// give positive infinity.
    /// </summary>
    internal static void InitSqrtTwo6() {
        nhe = sqrt(2d);
    }
    /// <summary>
    /// Derives ngy from nhe, so its value is only correct after InitSqrtTwo6 has run; with nhe =
    /// 1.41421356 the result is about 0.70710678.
    /// </summary>
    internal static void InitInverseSqrtTwo7() {
        ngy = 1d / nhe;
    }
    /// <summary>
    /// Fills a separate field, nhr, with the square root of 2; nhe is not touched, so each pair has
    /// its own setup order.
    /// </summary>
    internal static void InitSqrtTwoAlternate() {
        nhr = sqrt(2d);
    }
    /// <summary>
    /// Depends on InitSqrtTwoAlternate having set nhr first; the result is about 0.70710678.
    /// </summary>
    internal static void InitInverseSqrtTwoAlternate() {
        nhn = 1d / nhr;
    }
    /// <summary>
    /// Tests two elevations for equality through CompareNumbers with the Equal operator and a fixed
    /// tolerance of 1e-06. How that tolerance is applied is decided inside CompareNumbers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNearlyEqualElevation(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* self, double _Left, double _Right) => CompareNumbers(_Left, Quadri.Math.Numbers.CompareOperator.Equal, _Right, 1e-06);
    /// <summary>
    /// Views the storage as bxk and passes it to ClearBxkTree, which uses the same address for both
    /// head and tail.
    /// </summary>
    internal static unsafe void ClearBoxStorage(NativeLayout.bxc* self) {
        ClearBxkTree((NativeLayout.bxk*)self);
    }
    /// <summary>
    /// Picks where iteration over items starts from the index of the highest surface. The outputs
    /// are reset first, so any case not listed leaves start at -1 and the flag false. With
    /// itemMaxIndex = 5: highest -1 gives start 0; highest 0 gives start 1; highest 3 gives start
    /// 3; highest 5 sets the flag and leaves start at -1; highest 7 or -4 leaves start -1 with the
    /// flag clear.
    /// </summary>
    internal static unsafe void ComputeStartItemIndex(Cyvovo.Novapoint.Core.Modeler.Quantity.VolumePartGenerator* self, int itemMaxIndex, int highestItemIndex, int* startItemIndex, bool* isHighestSurfaceBelowInputSurfaces) {
        *startItemIndex = -1;
        *isHighestSurfaceBelowInputSurfaces = false;
        // The test for 0 comes before the range and maximum tests, so when itemMaxIndex is also 0,
        // a highest index of 0 gives start 1 instead of setting the flag.
        if (highestItemIndex == -1) {
            *startItemIndex = 0;
        } else if (highestItemIndex == 0) {
            *startItemIndex = highestItemIndex + 1;
        } else if (highestItemIndex > 0 && highestItemIndex < itemMaxIndex) {
            *startItemIndex = highestItemIndex;
        } else if (highestItemIndex == itemMaxIndex) {
            *isHighestSurfaceBelowInputSurfaces = true;
        }
    }
    /// <summary>
    /// Picks where iteration ends from the index of the lowest surface. End defaults to
    /// itemMaxIndex and the flag defaults to false. With itemMaxIndex = 5: lowest 0 sets the flag
    /// and keeps end at 5; lowest 2 gives end 2; lowest 5 gives end 5; lowest -1 or 9 keeps end 5
    /// with the flag clear.
    /// </summary>
    internal static unsafe void ComputeEndItemIndex(Cyvovo.Novapoint.Core.Modeler.Quantity.VolumePartGenerator* self, int itemMaxIndex, int lowestItemIndex, int* endItemIndex, bool* isLowestSurfaceAboveInputSurfaces) {
        *endItemIndex = itemMaxIndex;
        *isLowestSurfaceAboveInputSurfaces = false;
        // Zero is handled on its own because the range test below starts above 0; the upper bound
        // is inclusive here, unlike the strict bound in ComputeStartItemIndex.
        if (lowestItemIndex == 0) {
            *isLowestSurfaceAboveInputSurfaces = true;
        } else if (lowestItemIndex > 0 && lowestItemIndex <= itemMaxIndex) {
            *endItemIndex = lowestItemIndex;
        }
    }
    /// <summary>
    /// The negation of AreBxdEqual, so it inherits that method's node-only comparison.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualBxd(NativeLayout.bxd* self, NativeLayout.bxd* _Right) => !AreBxdEqual(self, _Right);
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualBxf(NativeLayout.bxf* self, NativeLayout.bxf* _Right) => !AreBxfEqual(self, _Right);
    /// <summary>
    /// Reads the node pointer stored in the iterator's first field and returns the address 32 bytes
    /// past it, passed through two forwarding calls.
    /// </summary>
    internal static unsafe NativeLayout.bxg* GetNodeValue(NativeLayout.bxf* self) => ReturnBxgValue(GetBxgNodeOffset(self));
    /// <summary>
    /// Does the same arithmetic as GetBxgNodeOffset on the layout that InitBxhIterator fills in:
    /// the node pointer is at offset 0 and the value starts 32 bytes into the node.
    /// </summary>
    internal static unsafe NativeLayout.bxg* GetNodeHeadOffset(NativeLayout.Record8Slot58* self) => (NativeLayout.bxg*)(*(byte**)self + 32);
    /// <summary>
    /// Reinterprets both operands as qx and lets zlg do the work; returns self so assignments can
    /// be chained.
    /// </summary>
    internal static unsafe NativeLayout.qw* AssignQw(NativeLayout.qw* self, NativeLayout.qw* _Right) {
        zlg((NativeLayout.qx*)self, (NativeLayout.qx*)_Right);
        return self;
    }
    /// <summary>
    /// The node comes from zmn, given the key, and the list is the head from GetPairHead;
    /// InsertListNode only records the two in result and links nothing itself.
    /// </summary>
    internal static unsafe NativeLayout.bxd* InsertIntoList(NativeLayout.qx* self, NativeLayout.bxd* result, uint* _Keyval) {
        InsertListNode(result, zmn(self, _Keyval), GetPairHead(self));
        return result;
    }
    /// <summary>
    /// Reads the node pointer stored in the head's first field and positions result on that node
    /// with the head as its list.
    /// </summary>
    internal static unsafe NativeLayout.bxd* CopyListNode(NativeLayout.qx* self, NativeLayout.bxd* result) {
        NativeLayout.Record16Slot130* head = GetPairHead(self);
        InsertListNode(result, *(NativeLayout.NativeRecord32Id121**)head, head);
        return result;
    }
    /// <summary>
    /// Passes the pointer stored in self's first field, together with the value, to zmo; self is
    /// not changed here beyond what zmo does.
    /// </summary>
    internal static unsafe void SetVolumeTypeStatus(NativeLayout.bxi* self, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Val) {
        zmo(self, *(NativeLayout.bxs**)self, _Val);
    }
    internal static unsafe void ClearBxi(NativeLayout.bxi* self) {
        ClearBxiContainer(self);
    }
    /// <summary>
    /// Same shape as SetVolumeTypeStatus, but calls zmq and routes the value through
    /// ForwardVolumeStatus first.
    /// </summary>
    internal static unsafe void SetVolumeStatusRange(NativeLayout.bxi* self, Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Val) {
        zmq(self, *(NativeLayout.bxs**)self, ForwardVolumeStatus(_Val));
    }
    /// <summary>
    /// Sets up empty storage with the allocator taken from _Right, then calls zli and then zll, all
    /// on self. Only zll receives _Right itself, so the storage must be built before its contents
    /// are copied in.
    /// </summary>
    internal static unsafe NativeLayout.bxi* AssignFromList(NativeLayout.bxi* self, NativeLayout.bxi* _Right) {
        ConstructBxwFromBxp((NativeLayout.bxw*)self, default(NativeLayout._One_then_variadic_args_t), ForwardBxp(GetBxpAllocator(_Right)));
        zli(self);
        zll(self, _Right);
        return self;
    }
    /// <summary>
    /// Builds the storage with a default allocator view, then runs zli; no source list is involved.
    /// </summary>
    internal static unsafe NativeLayout.bxi* ClearList(NativeLayout.bxi* self) {
        ConstructBxwEmpty((NativeLayout.bxw*)self, default(NativeLayout._Zero_then_variadic_args_t));
        zli(self);
        return self;
    }
    internal static unsafe void SetIntValue(NativeLayout.bxj* self, int* _Val) {
        zmu(self, *(NativeLayout.bxy**)self, _Val);
    }
    internal static unsafe void ClearBxj(NativeLayout.bxj* self) {
        ClearBxjContainer(self);
    }
    /// <summary>
    /// Mirrors AssignFromList for bxj: storage is built with _Right's allocator, then zln runs,
    /// then zlp receives _Right.
    /// </summary>
    internal static unsafe NativeLayout.bxj* AssignFromIntList(NativeLayout.bxj* self, NativeLayout.bxj* _Right) {
        ConstructBxxFromBxq((NativeLayout.bxx*)self, default(NativeLayout._One_then_variadic_args_t), ForwardBxq(GetBxqAllocator(_Right)));
        zln(self);
        zlp(self, _Right);
        return self;
    }
    /// <summary>
    /// Mirrors ClearList: storage is built with the zero-argument tag, then zln runs.
    /// </summary>
    internal static unsafe NativeLayout.bxj* ClearIntList(NativeLayout.bxj* self) {
        ConstructBxxEmpty((NativeLayout.bxx*)self, default(NativeLayout._Zero_then_variadic_args_t));
        zln(self);
        return self;
    }
    /// <summary>
    /// Passes self and the forwarded _Right, both viewed as bxk, to zlt, and returns self.
    /// </summary>
    internal static unsafe NativeLayout.bxc* AssignBxc(NativeLayout.bxc* self, NativeLayout.bxc* _Right) {
        zlt((NativeLayout.bxk*)self, (NativeLayout.bxk*)ForwardBxc(_Right));
        return self;
    }
    internal static unsafe NativeLayout.bxf* CopyBxfNode(NativeLayout.bxk* self, NativeLayout.bxf* result) {
        InsertBxfNode(self, result);
        return result;
    }
    /// <summary>
    /// Unlike CopyBxfNode, this delegates to zks rather than InsertBxfNode; result is returned as
    /// zks leaves it.
    /// </summary>
    internal static unsafe NativeLayout.bxf* MoveBxfNode(NativeLayout.bxk* self, NativeLayout.bxf* result) {
        zks(self, result);
        return result;
    }
    /// <summary>
    /// Reads the node pointer from the head's first field and positions result on it; no node is
    /// created or linked here.
    /// </summary>
    internal static unsafe NativeLayout.bxf* InsertBxfNode(NativeLayout.bxk* self, NativeLayout.bxf* result) {
        NativeLayout.Record16Slot99* head = GetBxmBase(self);
        LinkBxfNode(result, *(NativeLayout.NativeRecord48Id90**)head, head);
        return result;
    }
    /// <summary>
    /// GetBxmHead and GetBxrTail are both plain casts of self, so zmz receives the same address
    /// under two views.
    /// </summary>
    internal static unsafe void ClearBxkTree(NativeLayout.bxk* self) {
        NativeLayout.Record16Slot99* head = GetBxmHead(self);
        zmz(head, GetBxrTail(self));
    }
    internal static unsafe NativeLayout.bxd* InsertListNode(NativeLayout.bxd* self, NativeLayout.NativeRecord32Id121* node, NativeLayout.Record16Slot130* list) {
        InitIterator((NativeLayout.Record8Slot84*)self, node, list);
        return self;
    }
    internal static unsafe NativeLayout.bxf* LinkBxfNode(NativeLayout.bxf* self, NativeLayout.NativeRecord48Id90* node, NativeLayout.Record16Slot99* list) {
        InitBxhIterator((NativeLayout.Record8Slot58*)self, node, list);
        return self;
    }
    internal static unsafe NativeLayout.bxg* ReturnBxgValue(NativeLayout.bxg* _Val) => ForwardBxg(_Val);
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreBxdEqual(NativeLayout.bxd* self, NativeLayout.bxd* _Right) => *(void**)self == *(void**)_Right;
    /// <summary>
    /// Stores the node pointer at offset 0 before calling SetIteratorContainer, which keeps the
    /// layout that AreBxdEqual reads.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot84* InitIterator(NativeLayout.Record8Slot84* self, NativeLayout.NativeRecord32Id121* _Pnode, NativeLayout.Record16Slot130* _Plist) {
        *(NativeLayout.NativeRecord32Id121**)self = _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Plist);
        return self;
    }
    internal static unsafe NativeLayout.bxa* ClearBxa(NativeLayout.bxa* self) {
        zlw((NativeLayout.bxu*)self);
        return self;
    }
    /// <summary>
    /// Views the storage as bxu; GetVolumeStatusPointer then reads the status 16 bytes into the
    /// node.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* GetVolumeStatus(NativeLayout.bxa* self) => GetVolumeStatusPointer((NativeLayout.bxu*)self);
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreBxfEqual(NativeLayout.bxf* self, NativeLayout.bxf* _Right) => *(void**)self == *(void**)_Right;
    internal static unsafe NativeLayout.bxf* ResetBxf(NativeLayout.bxf* self) {
        zjy((NativeLayout.Record8Slot58*)self);
        return self;
    }
    /// <summary>
    /// If the stored node pointer is 0x1000, the result is 0x1020. Nothing is checked, so a null
    /// node gives an address 32 bytes above zero.
    /// </summary>
    internal static unsafe NativeLayout.bxg* GetBxgNodeOffset(NativeLayout.bxf* self) => (NativeLayout.bxg*)(*(byte**)self + 32);
    /// <summary>
    /// Same two steps as InitIterator, for 48-byte nodes: the node pointer is written first, then
    /// the container is set.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot58* InitBxhIterator(NativeLayout.Record8Slot58* self, NativeLayout.NativeRecord48Id90* _Pnode, NativeLayout.Record16Slot99* _Plist) {
        *(NativeLayout.NativeRecord48Id90**)self = _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Plist);
        return self;
    }
    /// <summary>
    /// The body is empty: destroying this node kind runs no work and frees no memory.
    /// </summary>
    internal static unsafe void NoOpDestroyQz(NativeLayout.Record16Slot130* self, NativeLayout.NativeRecord32Id121* _Ptr) { }
    internal static unsafe NativeLayout.bxp* GetBxpAllocator(NativeLayout.bxi* self) => CastToBxp((NativeLayout.bxw*)self);
    /// <summary>
    /// Resets the container base first, then calls zne and znf, each with the allocator and the
    /// node pointer from the container's first field.
    /// </summary>
    internal static unsafe void ClearBxiContainer(NativeLayout.bxi* self) {
        NativeLayout.bxp* allocator = GetBxpAllocator(self);
        NativeLayout.bxt* container = (NativeLayout.bxt*)self;
        ResetContainerBase((NativeLayout._Container_base0*)container);
        zne(allocator, *(NativeLayout.bxs**)container);
        znf(allocator, *(NativeLayout.bxs**)container);
    }
    /// <summary>
    /// Positions result on the node pointer stored in self's first field, with self viewed as bxt
    /// serving as the list.
    /// </summary>
    internal static unsafe NativeLayout.bxa* CopyBxaFromBxi(NativeLayout.bxi* self, NativeLayout.bxa* result) {
        LinkBxaNode(result, *(NativeLayout.bxs**)self, ForwardBxt((NativeLayout.bxt*)self));
        return result;
    }
    internal static unsafe NativeLayout.bxq* GetBxqAllocator(NativeLayout.bxj* self) => CastToBxq((NativeLayout.bxx*)self);
    /// <summary>
    /// Same order as ClearBxiContainer, using znj and znk on the bxy node pointer.
    /// </summary>
    internal static unsafe void ClearBxjContainer(NativeLayout.bxj* self) {
        NativeLayout.bxq* allocator = GetBxqAllocator(self);
        NativeLayout.byi* container = (NativeLayout.byi*)self;
        ResetContainerBase((NativeLayout._Container_base0*)container);
        znj(allocator, *(NativeLayout.bxy**)container);
        znk(allocator, *(NativeLayout.bxy**)container);
    }
    internal static unsafe NativeLayout.Record16Slot99* GetBxmBase(NativeLayout.bxk* self) => ForwardBxmBase((NativeLayout.Record16Slot99*)self);
    internal static unsafe NativeLayout.Record16Slot99* GetBxmHead(NativeLayout.bxk* self) => ForwardBxmHead((NativeLayout.Record16Slot99*)self);
    /// <summary>
    /// A single cast of self through bxz, so the tail view shares self's address.
    /// </summary>
    internal static unsafe NativeLayout.bxr* GetBxrTail(NativeLayout.bxk* self) => CastToBxr((NativeLayout.bxz*)self);
    internal static unsafe NativeLayout.bxa* LinkBxaNode(NativeLayout.bxa* self, NativeLayout.bxs* node, NativeLayout.bxt* list) {
        LinkBxuNode((NativeLayout.bxu*)self, node, list);
        return self;
    }
    internal static unsafe NativeLayout.bxu* LinkBxuNode(NativeLayout.bxu* self, NativeLayout.bxs* node, NativeLayout.bxt* list) {
        InitBxvIterator((NativeLayout.bxv*)self, node, list);
        return self;
    }
    /// <summary>
    /// The status is read 16 bytes past the node pointer held in the iterator; for a node at 0x2000
    /// the result is 0x2010.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* GetVolumeStatusPointer(NativeLayout.bxu* self) => (Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus*)(*(byte**)self + 16);
    internal static unsafe NativeLayout.bxv* InitBxvIterator(NativeLayout.bxv* self, NativeLayout.bxs* _Pnode, NativeLayout.bxt* _Plist) {
        *(NativeLayout.bxs**)self = _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Plist);
        return self;
    }
    /// <summary>
    /// Calls zkc on self, then two cast helpers whose results are discarded, then NoOpRa, which has
    /// an empty body. The copy itself is done by zns, given a default copy tag.
    /// </summary>
    internal static unsafe void CopyQxTree(NativeLayout.qx* self, NativeLayout.qx* _Right, NativeLayout.AllocatorTagMove tag) {
        zkc(self);
        CastToBezFromQx(_Right);
        CastToBezBaseFromQx(self);
        NoOpRa(GetPairAllocator(self), GetRaFromQx(_Right));
        NativeLayout.qx._Copy_tag copyTag = default(NativeLayout.qx._Copy_tag);
        zns(self, _Right, copyTag);
    }
    internal static unsafe NativeLayout.bxp* CastToBxp(NativeLayout.bxw* self) => (NativeLayout.bxp*)self;
    /// <summary>
    /// Sizes the request with MaxElements24; the matching release methods free _Count * 24 bytes.
    /// </summary>
    internal static unsafe NativeLayout.bxs* AllocateBxs(NativeLayout.bxp* self, ulong _Count) => (NativeLayout.bxs*)AllocateBytes2(MaxElements24(_Count));
    internal static unsafe NativeLayout.bxq* CastToBxq(NativeLayout.bxx* self) => (NativeLayout.bxq*)self;
    internal static unsafe NativeLayout.bxy* AllocateBxy(NativeLayout.bxq* self, ulong _Count) => (NativeLayout.bxy*)AllocateBytes2(MaxElements24(_Count));
    internal static unsafe NativeLayout.bxr* CastToBxr(NativeLayout.bxz* self) => (NativeLayout.bxr*)self;
    /// <summary>
    /// Calls GetHigherElevationFromBxk and discards its result; result is returned exactly as
    /// passed in.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* CopyHigherElevation(NativeLayout.bxk* self, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* result) {
        GetHigherElevationFromBxk(self);
        return result;
    }
    internal static unsafe NativeLayout.ra* GetRaFromQx(NativeLayout.qx* self) => CastToRa((NativeLayout.rb*)self);
    internal static unsafe NativeLayout.bez* CastToBezFromQx(NativeLayout.qx* self) => CastToBez((NativeLayout.bfh*)self);
    internal static unsafe NativeLayout.bez* CastToBezBaseFromQx(NativeLayout.qx* self) => CastToBezBase((NativeLayout.bfh*)self);
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* GetHigherElevationFromBxk(NativeLayout.bxk* self) => CastToHigherElevation((NativeLayout.bya*)self);
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* GetHigherElevationBase(NativeLayout.bxk* self) => CastToHigherElevationBase((NativeLayout.bya*)self);
    internal static unsafe NativeLayout.bez* CastToBez(NativeLayout.bfh* self) => (NativeLayout.bez*)self;
    internal static unsafe NativeLayout.bez* CastToBezBase(NativeLayout.bfh* self) => (NativeLayout.bez*)self;
    internal static unsafe NativeLayout.ra* CastToRa(NativeLayout.rb* self) => (NativeLayout.ra*)self;
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* CastToHigherElevation(NativeLayout.bya* self) => (Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation*)self;
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* CastToHigherElevationBase(NativeLayout.bya* self) => (Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation*)self;
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* ForwardVolumeStatus(Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Arg) => _Arg;
    internal static unsafe NativeLayout.bxp* ForwardBxp(NativeLayout.bxp* _Arg) => _Arg;
    /// <summary>
    /// _Val1 is only forwarded and is not stored; zod sets up the bxt view of self.
    /// </summary>
    internal static unsafe NativeLayout.bxw* ConstructBxwFromBxp(NativeLayout.bxw* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.bxp* _Val1) {
        ForwardBxpArg(_Val1);
        zod((NativeLayout.bxt*)self);
        return self;
    }
    /// <summary>
    /// The zero-argument tag leads to a self-view allocator; zod then runs as in
    /// ConstructBxwFromBxp.
    /// </summary>
    internal static unsafe NativeLayout.bxw* ConstructBxwEmpty(NativeLayout.bxw* self, NativeLayout._Zero_then_variadic_args_t tag) {
        ForwardBxpBase((NativeLayout.bxp*)self);
        zod((NativeLayout.bxt*)self);
        return self;
    }
    internal static unsafe NativeLayout.bxq* ForwardBxq(NativeLayout.bxq* _Arg) => _Arg;
    /// <summary>
    /// Same as ConstructBxwFromBxp but for bxx, with zoh doing the setup.
    /// </summary>
    internal static unsafe NativeLayout.bxx* ConstructBxxFromBxq(NativeLayout.bxx* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.bxq* _Val1) {
        ForwardBxqArg(_Val1);
        zoh((NativeLayout.byi*)self);
        return self;
    }
    internal static unsafe NativeLayout.bxx* ConstructBxxEmpty(NativeLayout.bxx* self, NativeLayout._Zero_then_variadic_args_t tag) {
        ForwardBxqBase((NativeLayout.bxq*)self);
        zoh((NativeLayout.byi*)self);
        return self;
    }
    internal static unsafe NativeLayout.bxc* ForwardBxc(NativeLayout.bxc* _Arg) => _Arg;
    internal static unsafe NativeLayout.bxg* ForwardBxg(NativeLayout.bxg* _Val) => _Val;
    internal static unsafe NativeLayout.bxa* ForwardBxa(NativeLayout.bxa* _Arg) => _Arg;
    internal static unsafe NativeLayout.qx* ForwardQx(NativeLayout.qx* _Val) => _Val;
    /// <summary>
    /// Copies one 8-byte bxs pointer into the slot at _Obj; the node it points to is shared, not
    /// copied.
    /// </summary>
    internal static unsafe void CopyBxsPointer(NativeLayout.bxs** _Obj, NativeLayout.bxs** value) {
        *(NativeLayout.bxs**)PlacementNew(8ul, ForwardBxsPointer(_Obj)) = *ForwardBxsArg(value);
    }
    internal static unsafe NativeLayout.bxt* ForwardBxt(NativeLayout.bxt* _Val) => _Val;
    /// <summary>
    /// zos receives both slot addresses; this method adds nothing.
    /// </summary>
    internal static unsafe void SwapBxsPointers(NativeLayout.bxs** _Left, NativeLayout.bxs** _Right) {
        zos(_Left, _Right);
    }
    /// <summary>
    /// Same as CopyBxsPointer, for bxy slots.
    /// </summary>
    internal static unsafe void CopyBxyPointer(NativeLayout.bxy** _Obj, NativeLayout.bxy** value) {
        *(NativeLayout.bxy**)PlacementNew(8ul, ForwardBxyPointer(_Obj)) = *ForwardBxyArg(value);
    }
    internal static unsafe void SwapBxyPointers(NativeLayout.bxy** _Left, NativeLayout.bxy** _Right) {
        zot(_Left, _Right);
    }
    internal static unsafe NativeLayout.Record16Slot99* ForwardBxmBase(NativeLayout.Record16Slot99* _Val) => _Val;
    internal static unsafe NativeLayout.Record16Slot99* ForwardBxmHead(NativeLayout.Record16Slot99* _Val) => _Val;
    internal static unsafe NativeLayout.bxr* ForwardBxr(NativeLayout.bxr* _Arg) => _Arg;
    /// <summary>
    /// _Val1 is forwarded and dropped; the bxz part is built from rest, using a copy of the tag
    /// read from restTag.
    /// </summary>
    internal static unsafe NativeLayout.bya* ConstructHigherElevationFromBxr(NativeLayout.bya* self, NativeLayout._One_then_variadic_args_t tag, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Val1, NativeLayout._One_then_variadic_args_t* restTag, NativeLayout.bxr* rest) {
        ForwardElevationPointer(_Val1);
        ConstructBxzFromBxr((NativeLayout.bxz*)self, *PassThroughVariadicArgsPointer(restTag), ForwardBxr(rest));
        return self;
    }
    /// <summary>
    /// Same as ConstructHigherElevationFromBxr, but the bxz part is built without a source.
    /// </summary>
    internal static unsafe NativeLayout.bya* ConstructHigherElevationEmpty(NativeLayout.bya* self, NativeLayout._One_then_variadic_args_t tag, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Val1, NativeLayout._Zero_then_variadic_args_t* restTag) {
        ForwardElevationHandle(_Val1);
        ConstructBxzEmpty((NativeLayout.bxz*)self, *PassThroughZeroArg(restTag));
        return self;
    }
    /// <summary>
    /// The body is empty; CopyQxTree calls it, and it changes neither allocator.
    /// </summary>
    internal static unsafe void NoOpRa(NativeLayout.ra* _Left, NativeLayout.ra* _Right) { }
    internal static unsafe void SwapHigherElevations(Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Left, Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle.higherElevation* _Right) {
        zow(_Left, _Right);
    }
    internal static unsafe void SwapBxlPointers(NativeLayout.NativeRecord48Id90** _Left, NativeLayout.NativeRecord48Id90** _Right) {
        zox(_Left, _Right);
    }
    /// <summary>
    /// Reuses LinkBxfNode by viewing self as bxf, so both share one layout: node pointer first,
    /// then container.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id55* ConstructBycFromBxl(NativeLayout.NativeRecord8Id55* self, NativeLayout.NativeRecord48Id90* node, NativeLayout.Record16Slot99* list) {
        LinkBxfNode((NativeLayout.bxf*)self, node, list);
        return self;
    }
    internal static unsafe NativeLayout.Record16Slot130* ToQzBase(NativeLayout.qx* self) => ForwardQzPointer((NativeLayout.Record16Slot130*)self);
    /// <summary>
    /// Frees _Count * 24 bytes, matching AllocateBxs; for example 10 elements free 240 bytes.
    /// </summary>
    internal static unsafe void ReleaseBxsStorage(NativeLayout.bxp* allocator, NativeLayout.bxs* _Ptr, ulong _Count) {
        rgn(_Ptr, _Count * 24ul);
    }
    internal static unsafe NativeLayout.bxp* ForwardBxpBase(NativeLayout.bxp* self) => self;
    internal static unsafe void ReleaseBxyStorage(NativeLayout.bxq* allocator, NativeLayout.bxy* _Ptr, ulong _Count) {
        rgn(_Ptr, _Count * 24ul);
    }
    internal static unsafe NativeLayout.bxq* ForwardBxqBase(NativeLayout.bxq* self) => self;
    /// <summary>
    /// Sizes the request with CheckedSizeYt rather than the 24- or 40-byte helpers used elsewhere.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord48Id90* AllocateBxl(NativeLayout.bxr* self, ulong _Count) => (NativeLayout.NativeRecord48Id90*)AllocateBytes2(CheckedSizeYt(_Count));
    internal static unsafe NativeLayout.bxp* GetBxpFromBxi(NativeLayout.bxi* self) => CastToBxpAllocator((NativeLayout.bxw*)self);
    /// <summary>
    /// The constant is ulong.MaxValue divided by 24, rounded down (24 × 768614336404564650 =
    /// 18446744073709551600), which lines up with the 24-byte elements released by
    /// ReleaseBxpStorage.
    /// </summary>
    internal static unsafe ulong MaxBxpSize(NativeLayout.bxp* allocator) => 768614336404564650ul;
    internal static unsafe NativeLayout.bxq* GetBxqFromBxj(NativeLayout.bxj* self) => CastToBxqAllocator((NativeLayout.bxx*)self);
    /// <summary>
    /// Same bound as MaxBxpSize, since bxy storage is also released at 24 bytes per element.
    /// </summary>
    internal static unsafe ulong MaxBxqSize(NativeLayout.bxq* allocator) => 768614336404564650ul;
    internal static unsafe NativeLayout.bxp* CastToBxpAllocator(NativeLayout.bxw* self) => (NativeLayout.bxp*)self;
    /// <summary>
    /// Same arithmetic as ReleaseBxsStorage, reached through the allocator accessor; _Count must
    /// match the allocation.
    /// </summary>
    internal static unsafe void ReleaseBxpStorage(NativeLayout.bxp* self, NativeLayout.bxs* _Ptr, ulong _Count) {
        rgn(_Ptr, _Count * 24ul);
    }
    internal static unsafe NativeLayout.bxq* CastToBxqAllocator(NativeLayout.bxx* self) => (NativeLayout.bxq*)self;
    /// <summary>
    /// Frees _Count * 24 bytes of bxy storage; for example 2 elements free 48 bytes.
    /// </summary>
    internal static unsafe void ReleaseBxqStorage(NativeLayout.bxq* self, NativeLayout.bxy* _Ptr, ulong _Count) {
        rgn(_Ptr, _Count * 24ul);
    }
    /// <summary>
    /// _Val1 is only forwarded and not stored; zqp sets up self viewed as Record16Slot99.
    /// </summary>
    internal static unsafe NativeLayout.bxz* ConstructBxzFromBxr(NativeLayout.bxz* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.bxr* _Val1) {
        ForwardBxr(_Val1);
        zqp((NativeLayout.Record16Slot99*)self);
        return self;
    }
    /// <summary>
    /// Same setup through zqp, reached through the zero-argument tag.
    /// </summary>
    internal static unsafe NativeLayout.bxz* ConstructBxzEmpty(NativeLayout.bxz* self, NativeLayout._Zero_then_variadic_args_t tag) {
        ForwardBxrHandle((NativeLayout.bxr*)self);
        zqp((NativeLayout.Record16Slot99*)self);
        return self;
    }
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* ForwardVolumeStatusA(Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Arg) => _Arg;
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* ForwardVolumeStatusB(Cyvovo.Core.Math.TIN.HalfEdge.VolumeTypeStatus* _Arg) => _Arg;
    internal static unsafe NativeLayout.bxp* ForwardBxpArg(NativeLayout.bxp* _Arg) => _Arg;
    internal static unsafe NativeLayout.bxq* ForwardBxqArg(NativeLayout.bxq* _Arg) => _Arg;
    internal static unsafe NativeLayout.bxs** ForwardBxsPointer(NativeLayout.bxs** _Val) => _Val;
    internal static unsafe NativeLayout.bxs** ForwardBxsArg(NativeLayout.bxs** _Arg) => _Arg;
    /// <summary>
    /// The body is empty: releasing a bxs pointer slot leaves the node it points to untouched.
    /// </summary>
    internal static unsafe void NoOpReleaseBxs(NativeLayout.bxs** _Obj) { }
    internal static unsafe NativeLayout.bxy** ForwardBxyPointer(NativeLayout.bxy** _Val) => _Val;
    internal static unsafe NativeLayout.bxy** ForwardBxyArg(NativeLayout.bxy** _Arg) => _Arg;
    /// <summary>
    /// The body is empty, like NoOpReleaseBxs; nothing that the bxy slot points to is freed.
    /// </summary>
    internal static unsafe void NoOpReleaseBxy(NativeLayout.bxy** _Obj) { }
}
