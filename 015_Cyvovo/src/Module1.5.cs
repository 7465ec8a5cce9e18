/*
 * Bridges managed geometry and native container memory. GetMinMaxZ scans every surface polygon of
 * a QuadriSolid for its lowest and highest Z values. The rest are thin wrappers over native
 * containers. An iterator's first eight bytes hold its current element pointer, and iterator
 * equality compares only those bytes. Boundary elements occupy 192 bytes and segment elements 24,
 * and that stride appears both in iterator stepping and in the deallocation byte counts.
 * Begin-style helpers write a cursor into caller-supplied storage and return that same pointer, so
 * the caller owns the cursor's memory.
 */
using System.Runtime.InteropServices;
using NativeLayout;
using Cyvovo.Core.Math;
using Cyvovo.Core.Math.TIN.HalfEdge;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
using Cyvovo.Beldalio.Core.Modeler.TinSurfaceService;
using Segment = Cyvovo.Beldalio.Core.Modeler.Quantity.Segment;
using SegmentBoundary = Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentBoundary;

internal partial class Module1
{
	/// <summary>
	/// Scans solid part i, shell j, surface k, then point l, and writes the lowest and highest Z
	/// seen through the two out pointers. It returns true once at least one point has been read. If
	/// no surface yields a line string of three or more points, it returns false and the outputs
	/// keep their sentinels, double.MaxValue and double.MinValue. Callers must check the result
	/// before using them.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetMinMaxZ(double* minZ, double* maxZ, QuadriSolid solid)
	{
		QuadriSurfaceSet quadriSurfaceSet = null;
		LineString3D lineString3D = null;
		bool flag = false;
		*minZ = double.MaxValue;
		*maxZ = double.MinValue;
		for (int i = 0; i < solid.GetSolidPartCount(); i++)
		{
			int shellCount = solid.GetShellCount(i);
			for (int j = 0; j < shellCount; j++)
			{
				quadriSurfaceSet = solid.GetSurfaceAt(i, j);
				for (int k = 0; k < quadriSurfaceSet.Count; k++)
				{
					QuadriSurface surfaceAt = quadriSurfaceSet.GetSurfaceAt(k);
					lineString3D = surfaceAt.GetPolygonAsLineString3D();
					// Null line strings and ones with two or fewer points (degenerate polygons)
					// are skipped entirely, so their Z values never affect the range or the
					// returned flag.
					if (lineString3D != null && lineString3D.Count > 2)
					{
						for (int l = 0; l < lineString3D.Count; l++)
						{
							Point3D point3D = lineString3D[l];
							double z = point3D.Z;
							// The two tests are independent rather than else-if, so the first
							// point sets both bounds. For Z values 3, -1 and 5, min goes 3 then
							// -1, and max goes 3 then 5.
							if (z > *maxZ)
							{
								*maxZ = z;
							}
							if (z < *minZ)
							{
								*minZ = z;
							}
							flag = true;
						}
					}
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// Treats the 84-sized cursor block as the 54-sized iterator block and reads the
	/// SegmentBoundary pointer stored in its first eight bytes.
	/// </summary>
	internal unsafe static SegmentBoundary* ToBoundaryPointer(NativeBlock8Bytes84* r)
	{
		return Module1.PassBoundaryPointer(Module1.IteratorToBoundary((NativeBlock8Bytes54*)r));
	}

	internal unsafe static SegmentBoundary* PassBoundaryPointer(SegmentBoundary* _Ptr)
	{
		return _Ptr;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualIterator(NativeBlock8Bytes54* r, NativeBlock8Bytes54* _Right)
	{
		return !Module1.EqualIterator(r, _Right);
	}

	internal unsafe static void PushBackSegment(SegmentVector* r, Segment* _Val)
	{
		Module1.EmplaceBackSegment(r, _Val);
	}

	internal unsafe static void ReleaseSegments(SegmentVector* r)
	{
		Module1.TidySegments(r);
	}

	/// <summary>
	/// Builds a cursor at the list's first element. It reads the list's first pointer-sized field
	/// as the element address and records the list itself as the owning container. The cursor is
	/// written into the caller's storage s, which is also returned.
	/// </summary>
	internal unsafe static NativeBlock8Bytes84* BeginBoundaryIterator(BoundaryList* r, NativeBlock8Bytes84* s)
	{
		NativeBlock24Bytes128* listBase = (NativeBlock24Bytes128*)r;
		Module1.ConstructBoundaryCursor(s, *(SegmentBoundary**)listBase, (_Container_base0*)Module1.PassBoundaryListBase(listBase));
		return s;
	}

	internal unsafe static void DestroyBoundaryList(BoundaryList* r)
	{
		Module1.TidyBoundaries(r);
	}

	internal unsafe static NativeBlock8Bytes84* ConstructBoundaryCursor(NativeBlock8Bytes84* r, SegmentBoundary* _Parg, _Container_base0* _Pvector)
	{
		Module1.InitIterator((NativeBlock8Bytes54*)r, _Parg, _Pvector);
		return r;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualIterator(NativeBlock8Bytes54* r, NativeBlock8Bytes54* _Right)
	{
		Module1.CopyIteratorState(r, _Right);
		return *(long*)r == *(long*)_Right;
	}

	/// <summary>
	/// Steps one SegmentBoundary forward by adding 192 bytes to the stored pointer. This stride
	/// must stay equal to the per-element size that DeallocateBoundaries and ReleaseBoundaryMemory
	/// use, or iteration would land mid-element.
	/// </summary>
	internal unsafe static NativeBlock8Bytes54* AdvanceIterator(NativeBlock8Bytes54* r)
	{
		*(long*)r = *(long*)r + 192L;
		return r;
	}

	internal unsafe static SegmentBoundary* IteratorToBoundary(NativeBlock8Bytes54* r)
	{
		return *(SegmentBoundary**)r;
	}

	/// <summary>
	/// Stores the element pointer in the first eight bytes, where IteratorToBoundary and
	/// EqualIterator read it, and then records the container through SetIteratorContainer.
	/// </summary>
	internal unsafe static NativeBlock8Bytes54* InitIterator(NativeBlock8Bytes54* r, SegmentBoundary* _Parg, _Container_base0* _Pvector)
	{
		*(SegmentBoundary**)r = _Parg;
		Module1.SetIteratorContainer((_Iterator_base0*)r, (void*)_Pvector);
		return r;
	}

	internal unsafe static SegmentAllocator* GetSegmentAllocator(SegmentVector* r)
	{
		return Module1.CastToAllocator((SegmentAllocatorBase*)r);
	}

	internal unsafe static void ClearSegmentRange(SegmentVector* r, Segment* _First, Segment* _Last)
	{
	}

	internal unsafe static void CopyIteratorState(NativeBlock8Bytes54* r, NativeBlock8Bytes54* _Right)
	{
	}

	internal unsafe static SegmentAllocator* CastToAllocator(SegmentAllocatorBase* r)
	{
		return (SegmentAllocator*)r;
	}

	internal unsafe static void DestroySegmentRange(SegmentVector* r, Segment* _First, Segment* _Last)
	{
		Module1.DestroySegmentRangeWith(_First, _Last, Module1.GetSegmentAllocator(r));
	}

	/// <summary>
	/// Frees _Count elements at 24 bytes each. For example, 10 segments release 240 bytes, so
	/// _Count must be the same count the block was allocated with.
	/// </summary>
	internal unsafe static void DeallocateSegments(SegmentAllocator* r, Segment* _Ptr, ulong _Count)
	{
		Module1.DeallocateBytes((void*)_Ptr, _Count * 24ul);
	}

	internal unsafe static BoundaryAllocator* GetBoundaryAllocator(BoundaryList* r)
	{
		return Module1.CastToBoundaryAllocator((BoundaryAllocatorBase*)r);
	}

	internal unsafe static void DestroyBoundaryRange(BoundaryList* r, SegmentBoundary* _First, SegmentBoundary* _Last)
	{
		Module1.DestroyBoundaryRangeWith(_First, _Last, Module1.GetBoundaryAllocator(r));
	}

	/// <summary>
	/// Frees _Count boundaries at 192 bytes each. For example, 4 boundaries release 768 bytes, and
	/// this stride matches AdvanceIterator's step.
	/// </summary>
	internal unsafe static void DeallocateBoundaries(BoundaryAllocator* r, SegmentBoundary* _Ptr, ulong _Count)
	{
		Module1.DeallocateBytes((void*)_Ptr, _Count * 192ul);
	}

	internal unsafe static BoundaryAllocator* CastToBoundaryAllocator(BoundaryAllocatorBase* r)
	{
		return (BoundaryAllocator*)r;
	}

	internal unsafe static Segment* PassSegmentPointer(Segment* _Arg)
	{
		return _Arg;
	}

	internal unsafe static Segment* ReturnSegmentPointer(Segment* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static SegmentAllocatorBase* InitAllocatorZeroed(SegmentAllocatorBase* r, _Zero_then_variadic_args_t zeroTag)
	{
		Module1.PassSegmentAllocator((SegmentAllocator*)r);
		Module1.InitSegmentVectorStorage((NativeBlock24Bytes127*)r);
		return r;
	}

	internal unsafe static NativeBlock24Bytes128* PassBoundaryListBase(NativeBlock24Bytes128* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Treats the allocator base as the start of the list's storage block and initializes that
	/// block through InitBoundaryListStorage. It mirrors InitAllocatorZeroed for the segment
	/// vector.
	/// </summary>
	internal unsafe static BoundaryAllocatorBase* InitBoundaryAllocatorZeroed(BoundaryAllocatorBase* r, _Zero_then_variadic_args_t zeroTag)
	{
		Module1.PassBoundaryAllocator((BoundaryAllocator*)r);
		Module1.InitBoundaryListStorage((NativeBlock24Bytes128*)r);
		return r;
	}

	internal unsafe static void DestroySegmentRangeWith(Segment* _First, Segment* _Last, SegmentAllocator* _Al)
	{
	}

	/// <summary>
	/// Picks a new capacity of at least _Newsize, normally growing the current capacity by half.
	/// With capacity 10 and request 12, 10 + 5 = 15 is returned. With capacity 4 and request 10, 4
	/// + 2 = 6 is too small, so 10 is returned.
	/// </summary>
	internal unsafe static ulong ComputeGrowthCapacity(SegmentVector* r, ulong _Newsize)
	{
		ulong num;
		ulong num1 = Module1.GetSegmentCapacity(r);
		// Checks whether adding half the capacity would exceed the maximum vector size; in that
		// case the exact requested size is used instead of the grown value.
		if (num1 > Module1.GetMaxSegmentVectorSize(r) - num1 / 2ul)
		{
			num = _Newsize;
		}
		else
		{
			ulong num2 = num1 + num1 / 2ul;
			num = (num2 < _Newsize ? _Newsize : num2);
		}
		return num;
	}

	internal unsafe static Segment* UninitializedCopySegments(SegmentVector* r, Segment* _First, Segment* _Last, Segment* _Dest)
	{
		return Module1.UninitializedCopySegmentsWith(_First, _Last, _Dest, Module1.GetSegmentAllocator(r));
	}

	/// <summary>
	/// The request size comes from MaxElements24(_Count), while DeallocateSegments later frees
	/// _Count * 24 bytes. The count given here and the one given there must be the same. The
	/// allocator argument r is not consulted.
	/// </summary>
	internal unsafe static Segment* AllocateSegments(SegmentAllocator* r, ulong _Count)
	{
		return (Segment*)Module1.AllocateBytes2(Module1.MaxElements24(_Count));
	}

	internal unsafe static SegmentAllocator* PassSegmentAllocator(SegmentAllocator* r)
	{
		return r;
	}

	internal unsafe static BoundaryAllocator* PassBoundaryAllocator(BoundaryAllocator* r)
	{
		return r;
	}

	internal unsafe static SegmentAllocator* GetSegmentAllocatorView(SegmentVector* r)
	{
		return Module1.CastAllocatorView((SegmentAllocatorBase*)r);
	}

	internal unsafe static void CopySegmentsWithAllocator(SegmentVector* r, Segment* _First, Segment* _Last, Segment* _Dest, AllocatorTag allocatorTag)
	{
		Module1.UninitializedCopySegmentsWith(_First, _Last, _Dest, Module1.GetSegmentAllocator(r));
	}

	internal unsafe static ulong MaxSegmentCount(SegmentAllocator* allocator)
	{
		return 768614336404564650ul;
	}

	internal unsafe static SegmentAllocator* CastAllocatorView(SegmentAllocatorBase* r)
	{
		return (SegmentAllocator*)r;
	}

	internal unsafe static SegmentBoundary* ReturnBoundaryAddress(SegmentBoundary* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Passes flag 0, so the boundary is destructed in place but its memory is not freed; that
	/// memory stays part of the list's buffer.
	/// </summary>
	internal unsafe static void DestroyBoundary(BoundaryAllocator* allocator, SegmentBoundary* _Ptr)
	{
		Module1.ReleaseBoundaryMemory(_Ptr, 0u);
	}

	/// <summary>
	/// Always runs the boundary's destructor. The 192-byte block itself is deleted only when bit 1
	/// of flags is set. The same address is returned either way, so with the bit set the result no
	/// longer points to live memory.
	/// </summary>
	internal unsafe static void* ReleaseBoundaryMemory(SegmentBoundary* r, uint flags)
	{
		Module1.DestructBoundary(r);
		if ((flags & 1u) != 0u)
		{
			Module1.delete((void*)r, 192ul);
		}
		return (void*)r;
	}

	internal unsafe static Segment* ReturnSegmentAddress(Segment* _Ptr)
	{
		return _Ptr;
	}

	internal static void InitSqrtTwo3()
	{
		Module1.sqrtTwo = Module1.sqrt(2d);
	}

	/// <summary>
	/// Divides by Module1.sqrtTwo, so InitSqrtTwo3 must run first; otherwise inverseSqrtTwo is
	/// computed from whatever value that field holds at the time.
	/// </summary>
	internal static void InitInverseSqrtTwo4()
	{
		Module1.inverseSqrtTwo = 1d / Module1.sqrtTwo;
	}

	/// <summary>
	/// Creates the dumper on the first call and returns that same instance on every later call, so
	/// all callers share one DXFDumper.
	/// </summary>
	internal unsafe static DXFDumper* GetDumper()
	{
		if (Module1.dumper == null)
		{
			Module1.dumper = Module1.CreateDumper();
		}
		return Module1.dumper;
	}

	/// <summary>
	/// Each Release*Nodes method in this run reinterprets its head pointer as the matching
	/// implementation type and forwards to one release routine. ReleaseBufferNodes and
	/// ReleaseStringNodes instead clear a map node list and destroy a native string.
	/// </summary>
	internal unsafe static void ReleaseListNodes(ListNodeHead* r)
	{
		Module1.ReleaseItem((ListNodeImpl*)r);
	}

	internal unsafe static void ReleaseSetNodes(SetNodeHead* r)
	{
		Module1.ReleaseToken((SetNodeImpl*)r);
	}

	internal unsafe static void ReleaseMapNodes(MapNodeHead* r)
	{
		Module1.ReleaseRecord((MapNodeImpl*)r);
	}

	internal unsafe static void ReleaseHashNodes(HashNodeHead* r)
	{
		Module1.ReleaseCell((HashNodeImpl*)r);
	}

	internal unsafe static void ReleaseHashSetNodes(HashSetNodeHead* r)
	{
		Module1.ReleaseBucket((HashSetNodeImpl*)r);
	}

	internal unsafe static void ReleaseTreeNodes(TreeNodeHead* r)
	{
		Module1.ReleaseSlot((TreeNodeImpl*)r);
	}

	internal unsafe static void ReleaseTreeSetNodes(TreeSetNodeHead* r)
	{
		Module1.ReleaseEntry((TreeSetNodeImpl*)r);
	}

	internal unsafe static void ReleaseDequeNodes(DequeNodeHead* r)
	{
		Module1.ReleaseNode((DequeNodeImpl*)r);
	}

	internal unsafe static void ReleaseStackNodes(StackNodeHead* r)
	{
		Module1.ReleaseLinkNode((StackNodeImpl*)r);
	}

	internal unsafe static void ReleaseQueueNodes(QueueNodeHead* r)
	{
		Module1.ReleaseHeadNode((QueueNodeImpl*)r);
	}

	internal unsafe static void ReleaseBufferNodes(BufferNodeHead* r)
	{
		Module1.ClearMapNodes((MapNodeList*)r);
	}

	internal unsafe static void ReleaseStringNodes(StringNodeHead* r)
	{
		Module1.DestroyNativeString((NativeString*)r);
	}

	internal unsafe static void ReleaseVectorNodes(VectorNodeHead* r)
	{
		Module1.ReleaseSegment((VectorNodeImpl*)r);
	}

	internal unsafe static void ReleaseArrayNodes(ArrayNodeHead* r)
	{
		Module1.ReleasePort((ArrayNodeImpl*)r);
	}

	internal unsafe static void ReleaseTableNodes(TableNodeHead* r)
	{
		Module1.ReleaseIntNode((TableNodeImpl*)r);
	}

	internal unsafe static void ReleaseStreamNodes(StreamBase* r)
	{
		Module1.ReleaseRootNode((KeyedMapB*)r);
	}

	internal unsafe static int* GetIntPointer(NativeBlock8Bytes88* r)
	{
		return Module1.GetIntIteratorTarget((NativeBlock8Bytes58*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualIntIterator(NativeBlock8Bytes58* r, NativeBlock8Bytes58* _Right)
	{
		return !Module1.IsIntIteratorEqual(r, _Right);
	}

	/// <summary>
	/// Converts the native string to the stream-buffer form that the other OpenStream overload
	/// accepts, passing mode and protection through unchanged.
	/// </summary>
	internal unsafe static void OpenStream(StreamBuffer* r, NativeString* _Str, int _Mode, int _Prot)
	{
		Module1.OpenStream(r, Module1.GetStreamBuffer(_Str), _Mode, _Prot);
	}

	internal unsafe static Quadri.Math.Polygon3D* GetPolygon3DPointer(NativeBlock8Bytes72* r)
	{
		return Module1.GetPolygonTarget((NativeBlock8Bytes40*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualPolygon3DIterator(NativeBlock8Bytes40* r, NativeBlock8Bytes40* _Right)
	{
		return !Module1.IsPolygonIteratorEqual(r, _Right);
	}

	internal unsafe static Quadri.Math.TinSurfacePatch3D* GetTinPatchPointer(NativeBlock8Bytes74* r)
	{
		return Module1.GetTinPatchTarget((NativeBlock8Bytes42*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualTinPatchIterator(NativeBlock8Bytes42* r, NativeBlock8Bytes42* _Right)
	{
		return !Module1.IsTinPatchIteratorEqual(r, _Right);
	}

	internal unsafe static Quadri.Math.LineString3D* GetLineStringPointer(NativeBlock8Bytes68* r)
	{
		return Module1.GetLineStringTarget((NativeBlock8Bytes36*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualLineStringIterator(NativeBlock8Bytes36* r, NativeBlock8Bytes36* _Right)
	{
		return !Module1.IsLineStringIteratorEqual(r, _Right);
	}

	internal unsafe static Quadri.Math.Line2D* GetLine2DPointer(NativeBlock8Bytes66* r)
	{
		return Module1.GetLine2DTarget((NativeBlock8Bytes34*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualLine2DIterator(NativeBlock8Bytes34* r, NativeBlock8Bytes34* _Right)
	{
		return !Module1.IsLine2DIteratorEqual(r, _Right);
	}

	internal unsafe static Quadri.Math.Polygon2D* GetPolygon2DPointer(NativeBlock8Bytes71* r)
	{
		return Module1.GetPolygon2DPointer((NativeBlock8Bytes39*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualPairIterator(PairIterator* r, PairIterator* _Right)
	{
		return !Module1.EqualPairIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualPairIterator(PairIterator* r, PairIterator* _Right)
	{
		// Compares only the first eight bytes of each pair iterator. The other Equal*Iterator
		// methods below follow the same rule for their own iterator types.
		return *(long*)r == *(long*)_Right;
	}

	/// <summary>
	/// Resolves the iterator's link pointer first and then maps it to the PairNode through
	/// ResolveAhmValue. The other Get*Pointer methods on NativeRecord types follow this same
	/// two-step pattern.
	/// </summary>
	internal unsafe static PairNode* GetPairPointer(NativeRecord8Id70* r)
	{
		return Module1.ResolveAhmValue(Module1.GetLinkIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualNodeIterator(NodeIterator* r, NodeIterator* _Right)
	{
		return !Module1.EqualNodeIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualNodeIterator(NodeIterator* r, NodeIterator* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static MapIterator* GetMapIteratorPointer(NativeRecord8Id72* r)
	{
		return Module1.ResolveAhpValue(Module1.GetNodeIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualMapIterator(MapIteratorBase* r, MapIteratorBase* _Right)
	{
		return !Module1.EqualMapIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualMapIterator(MapIteratorBase* r, MapIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static SetIterator* GetSetIteratorPointer(NativeRecord8Id71* r)
	{
		return Module1.ResolveAhsValue(Module1.GetEntryIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualSetIterator(SetIteratorBase* r, SetIteratorBase* _Right)
	{
		return !Module1.EqualSetIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualSetIterator(SetIteratorBase* r, SetIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	/// <summary>
	/// Despite its name, it does not copy elements. It writes into s an iterator positioned at the
	/// vector's first Polygon3D, read from the vector's first pointer field, with the vector as
	/// container. The other Copy*Vector methods follow the same pattern.
	/// </summary>
	internal unsafe static NativeBlock8Bytes72* CopyPolygon3DVector(Polygon3DList* r, NativeBlock8Bytes72* s)
	{
		NativeBlock24Bytes111* vectorBase = (NativeBlock24Bytes111*)r;
		Module1.InitPolygonIterator(s, *(Quadri.Math.Polygon3D**)vectorBase, (_Container_base0*)Module1.ForwardAnyPointer(vectorBase));
		return s;
	}

	internal unsafe static void PushPolygon3D(Polygon3DList* r, Quadri.Math.Polygon3D* _Val)
	{
		Module1.EmplaceBackPolygon3D(r, _Val);
	}

	internal unsafe static void ClearPolygon3DList(Polygon3DList* r)
	{
		Module1.TidyPolygon3DList(r);
	}

	internal unsafe static Polygon3DListIterator* GetPolygon3DListHeadPointer(NativeRecord8Id74* r)
	{
		return Module1.ResolveAhwValue(Module1.GetBucketIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualDequeIterator(DequeIterator* r, DequeIterator* _Right)
	{
		return !Module1.EqualDequeIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualDequeIterator(DequeIterator* r, DequeIterator* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static ListIterator* GetListIteratorPointer(NativeRecord8Id73* r)
	{
		return Module1.ResolveAhzValue(Module1.GetCellIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualListIterator(ListIteratorBase* r, ListIteratorBase* _Right)
	{
		return !Module1.EqualListIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualListIterator(ListIteratorBase* r, ListIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static ForwardIterator* GetForwardIteratorPointer(NativeRecord8Id77* r)
	{
		return Module1.ResolveAicValue(Module1.GetRecordIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualForwardIterator(ForwardIteratorBase* r, ForwardIteratorBase* _Right)
	{
		return !Module1.EqualForwardIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualForwardIterator(ForwardIteratorBase* r, ForwardIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static CorridorMeshSolid** GetCorridorMeshPointer(NativeBlock8Bytes80* r)
	{
		return Module1.GetCorridorTarget((NativeBlock8Bytes48*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualCorridorMeshIterator(NativeBlock8Bytes48* r, NativeBlock8Bytes48* _Right)
	{
		return !Module1.IsCorridorIteratorEqual(r, _Right);
	}

	/// <summary>
	/// Builds a cursor over a vector whose elements are CorridorMeshSolid pointers, so the stored
	/// element address is a pointer-to-pointer.
	/// </summary>
	internal unsafe static NativeBlock8Bytes80* CopyCorridorMeshVector(CorridorMeshList* r, NativeBlock8Bytes80* s)
	{
		NativeBlock24Bytes121* vectorBase = (NativeBlock24Bytes121*)r;
		Module1.InitCorridorIterator(s, *(CorridorMeshSolid***)vectorBase, (_Container_base0*)Module1.ForwardAoaPointer(vectorBase));
		return s;
	}

	internal unsafe static void PushCorridorMeshSolid(CorridorMeshList* r, CorridorMeshSolid** _Val)
	{
		Module1.EmplaceBackCorridorMeshSolid(r, _Val);
	}

	internal unsafe static void ClearCorridorMeshSolids(CorridorMeshList* r)
	{
		Module1.TidyCorridorMeshSolids(r);
	}

	internal unsafe static NativeBlock8Bytes74* CopyTinPatchVector(TinPatchList* r, NativeBlock8Bytes74* s)
	{
		NativeBlock24Bytes115* vectorBase = (NativeBlock24Bytes115*)r;
		Module1.InitTinPatchIterator(s, *(Quadri.Math.TinSurfacePatch3D**)vectorBase, (_Container_base0*)Module1.ForwardAocPointer(vectorBase));
		return s;
	}

	internal unsafe static void PushTinPatch(TinPatchList* r, Quadri.Math.TinSurfacePatch3D* _Val)
	{
		Module1.EmplaceBackTinPatch(r, _Val);
	}

	internal unsafe static void ClearTinPatches(TinPatchList* r)
	{
		Module1.TidyTinPatches(r);
	}

	internal unsafe static BufferIterator* GetBufferVectorPointer(NativeRecord8Id75* r)
	{
		return Module1.ResolveAiiValue(Module1.GetSurfaceIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualBufferIterator(BufferIteratorBase* r, BufferIteratorBase* _Right)
	{
		return !Module1.EqualBufferIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualBufferIterator(BufferIteratorBase* r, BufferIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static RangeIterator* GetRangeVectorPointer(NativeRecord8Id76* r)
	{
		return Module1.ResolveAilValue(Module1.GetTokenIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualRangeIterator(RangeIteratorBase* r, RangeIteratorBase* _Right)
	{
		return !Module1.EqualRangeIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualRangeIterator(RangeIteratorBase* r, RangeIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static MeshTriangle** GetMeshTrianglePointer(NativeBlock8Bytes77* r)
	{
		return Module1.GetMeshTriangleTarget((NativeBlock8Bytes45*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualMeshTriangleIterator(NativeBlock8Bytes45* r, NativeBlock8Bytes45* _Right)
	{
		return !Module1.IsMeshIteratorEqual(r, _Right);
	}

	/// <summary>
	/// Like the other begin-style builders, it writes the cursor into s and returns s, so s must
	/// outlive every use of the result.
	/// </summary>
	internal unsafe static NativeBlock8Bytes77* CopyMeshTriangleVector(MeshTriangleList* r, NativeBlock8Bytes77* s)
	{
		NativeBlock24Bytes118* vectorBase = (NativeBlock24Bytes118*)r;
		Module1.InitMeshTriangleIterator(s, *(MeshTriangle***)vectorBase, (_Container_base0*)Module1.ForwardAoePointer(vectorBase));
		return s;
	}

	internal unsafe static void PushMeshTriangle(MeshTriangleList* r, MeshTriangle** _Val)
	{
		Module1.EmplaceBackMeshTriangle(r, _Val);
	}

	internal unsafe static void ClearMeshTriangles(MeshTriangleList* r)
	{
		Module1.TidyMeshTriangles(r);
	}

	internal unsafe static MeshEdgeIterator* GetMeshEdgeVectorPointer(NativeRecord8Id78* r)
	{
		return Module1.ResolveAiqValue(Module1.GetItemIteratorPointer(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualMeshEdgeIterator(MeshEdgeIteratorBase* r, MeshEdgeIteratorBase* _Right)
	{
		return !Module1.EqualMeshEdgeIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualMeshEdgeIterator(MeshEdgeIteratorBase* r, MeshEdgeIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	internal unsafe static ITinSurface** GetTinSurfacePointer(NativeBlock8Bytes86* r)
	{
		return Module1.ReadSurfacePointer((NativeBlock8Bytes56*)r);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualTinSurfaceIterator(NativeBlock8Bytes56* r, NativeBlock8Bytes56* _Right)
	{
		return !Module1.AreIteratorsEqual(r, _Right);
	}

	internal unsafe static NativeBlock8Bytes86* CopyTinSurfaceVector(TinSurfaceList* r, NativeBlock8Bytes86* s)
	{
		NativeBlock24Bytes130* vectorBase = (NativeBlock24Bytes130*)r;
		Module1.InitTinSurfaceIterator(s, *(ITinSurface***)vectorBase, (_Container_base0*)Module1.ForwardAogPointer(vectorBase));
		return s;
	}

	internal unsafe static void PushTinSurface(TinSurfaceList* r, ITinSurface** _Val)
	{
		Module1.EmplaceBackTinSurface(r, _Val);
	}

	internal unsafe static void ClearTinSurfaces(TinSurfaceList* r)
	{
		Module1.TidyTinSurfaces(r);
	}

	internal unsafe static RegionIterator* GetRegionVectorPointer(NativeRecord8Id69* r)
	{
		return Module1.ResolveAivValue(Module1.GetIteratorBase(r));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualRegionIterator(RegionIteratorBase* r, RegionIteratorBase* _Right)
	{
		return !Module1.EqualRegionIterator(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualRegionIterator(RegionIteratorBase* r, RegionIteratorBase* _Right)
	{
		return *(long*)r == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualSegmentListIterator(SegmentListIterator* r, SegmentListIterator* _Right)
	{
		return !Module1.AreNodeIteratorsEqual(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualSpanIterator(SpanIterator* r, SpanIterator* _Right)
	{
		return !Module1.AreCursorsEqual(r, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualRingIterator(RingIterator* r, RingIterator* _Right)
	{
		return !Module1.AreTreeCursorsEqual(r, _Right);
	}

	internal unsafe static NativeBlock8Bytes88* CopyIntVector(IntList* r, NativeBlock8Bytes88* s)
	{
		NativeBlock24Bytes134* vectorBase = (NativeBlock24Bytes134*)r;
		Module1.InitIntIterator(s, *(int**)vectorBase, (_Container_base0*)Module1.ForwardAoiPointer(vectorBase));
		return s;
	}

	internal unsafe static void PushInt(IntList* r, int* _Val)
	{
		Module1.EmplaceBackInt(r, _Val);
	}

	internal unsafe static void ClearInts(IntList* r)
	{
		Module1.TidyInts(r);
	}

	/// <summary>
	/// Builds the iterator at s from the node that FindKeyNode returns for _Keyval, with the list's
	/// string base as its container; no insertion happens here.
	/// </summary>
	internal unsafe static NativeRecord8Id68* EmplaceKeyValue(MapNodeList* r, NativeRecord8Id68* s, NativeString* _Keyval)
	{
		Module1.InitNodeListIterator(s, Module1.FindKeyNode(r, _Keyval), Module1.CastToStringBase(r));
		return s;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsMapEmpty(MapNodeList* r)
	{
		// Empty means the node count is exactly zero.
		return Module1.GetMapNodeCount(r) == 0ul;
	}

	/// <summary>
	/// Starts the iterator at the node pointer stored first in the list head, and uses that head as
	/// the iterator's container reference.
	/// </summary>
	internal unsafe static NativeRecord8Id68* CopyMapHead(MapNodeList* r, NativeRecord8Id68* s)
	{
		Record16Slot114* head = Module1.CastToStringBase(r);
		Module1.InitNodeListIterator(s, *(MapListNode**)head, head);
		return s;
	}

	/// <summary>
	/// Erases the node range reported by GetBaseCursorRange, working from the list's string-base
	/// head.
	/// </summary>
	internal unsafe static void ClearMapNodes(MapNodeList* r)
	{
		Record16Slot114* head = Module1.CastToStringBase(r);
		Module1.EraseMapNodes(head, Module1.GetBaseCursorRange(r));
	}
}
