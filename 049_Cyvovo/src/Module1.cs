/*
 * Allocates and releases native arrays, list nodes and buffers through typed wrappers, and keeps
 * managed objects reachable from native memory through GCHandle slots. Each Allocate*s method
 * first caps the element count so that the byte size cannot wrap past 64 bits. It then sends
 * requests of 4096 bytes or more to AllocateAligned, smaller nonzero requests to AllocateMemory,
 * and returns null for zero. The holder types keep their payload, a pointer or a handle value, in
 * their first 8 bytes, and the handle, Release*Block and iterator helpers read or write that slot
 * directly. A handle slot is filled by an Allocate*Handle or Copy*Handle call, read through a Get
 * method and emptied by the matching Free*Handle call.
 */
using std;
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Quadri;
using Quadri;
using Quadri.Math;
using System.Runtime.CompilerServices;

internal static partial class Module1
{
	internal unsafe static void ReleaseVerticalElements(VerticalElementAllocator* a)
	{
		TidyVerticalElements(a);
	}

	internal unsafe static void ReleaseVerticalAlignmentPIs(VerticalAlignmentAllocator* a)
	{
		TidyVerticalAlignmentPIs(a);
	}

	internal unsafe static void ReleaseHorizontalElements(HorizontalElementAllocator* a)
	{
		TidyHorizontalElements(a);
	}

	/// <summary>
	/// Reinterprets the same address as the PI allocator type; nothing is copied, so both views
	/// share one block of memory.
	/// </summary>
	internal unsafe static VerAlignmentPIAllocator* AsVerticalAlignmentPIAllocator(VerticalAlignmentAllocator* a)
	{
		return (VerAlignmentPIAllocator*)a;
	}

	internal unsafe static HorAlignmentAllocator* AsHorizontalElementAllocator(HorizontalElementAllocator* a)
	{
		return (HorAlignmentAllocator*)a;
	}

	internal unsafe static void DestroyVerticalElementRange(VerticalElementAllocator* a, Quadri.Alignment.VerticalElementData* _First, Quadri.Alignment.VerticalElementData* _Last)
	{
	}

	internal unsafe static void DestroyVerticalAlignmentPIRange(VerticalAlignmentAllocator* a, Quadri.Alignment.VerAlignmentPIData* _First, Quadri.Alignment.VerAlignmentPIData* _Last)
	{
	}

	internal unsafe static void DestroyHorizontalElementRange(HorizontalElementAllocator* a, Quadri.Alignment.HorAlignmentElementData* _First, Quadri.Alignment.HorAlignmentElementData* _Last)
	{
	}

	/// <summary>
	/// Turns an element count into a byte size of count times 72 and picks an allocator by size.
	/// For example, 56 elements need 4032 bytes and go to AllocateMemory, 57 need 4104 and go to
	/// AllocateAligned, and 0 returns null without allocating.
	/// </summary>
	internal unsafe static Quadri.Alignment.VerticalElementData* AllocateVerticalElements(VerticalElementArrayAllocator* a, ulong _Count)
	{
		// 256204778801521550 times 72 is 18446744073709551600, the largest multiple of 72 that
		// fits in a ulong, so any larger count throws before the multiplication could wrap.
		if (_Count > 256204778801521550uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 72;
		// The 4096-byte threshold is inclusive, and the zero case yields null, so callers must
		// accept a null result for an empty request.
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Alignment.VerticalElementData*)ptr;
	}

	/// <summary>
	/// Uses 24-byte elements, and the bound times 24 again ends at 18446744073709551600. For
	/// example, 170 elements take 4080 bytes through AllocateMemory, while 171 take 4104 bytes
	/// through AllocateAligned.
	/// </summary>
	internal unsafe static Quadri.Alignment.VerAlignmentPIData* AllocateVerticalAlignmentPIs(VerAlignmentPIAllocator* a, ulong _Count)
	{
		if (_Count > 768614336404564650uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 24;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Alignment.VerAlignmentPIData*)ptr;
	}

	/// <summary>
	/// Uses 80-byte elements, with the bound times 80 equal to 18446744073709551600. For example,
	/// 51 elements take 4080 bytes through AllocateMemory and 52 take 4160 bytes through
	/// AllocateAligned.
	/// </summary>
	internal unsafe static Quadri.Alignment.HorAlignmentElementData* AllocateHorizontalElements(HorAlignmentAllocator* a, ulong _Count)
	{
		if (_Count > 230584300921369395uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 80;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Alignment.HorAlignmentElementData*)ptr;
	}

	/// <summary>
	/// Returns long.MaxValue whatever buffer is passed; the argument is not read.
	/// </summary>
	internal unsafe static ulong MaxAllocationCount(NativeGuidBuffer* a)
	{
		return 9223372036854775807uL;
	}

	internal unsafe static void ReleaseBxtyNode(BxtyNode* a)
	{
	}

	internal unsafe static void ReleaseNodeAllocator(NodeAllocator* a)
	{
	}

	/// <summary>
	/// Returns how many UTF-16 units the multibyte input converts to, plus one, so a caller can
	/// size a buffer that includes a terminator.
	/// </summary>
	internal unsafe static ulong CountWideChars(sbyte* _str, ulong _count)
	{
		// The Win32 length parameter is an int, so a count above int.MaxValue is rejected before
		// the cast.
		if (_count > 2147483647L)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		// With a null output buffer and an output size of zero, MultiByteToWideChar writes nothing
		// and returns the number of wide characters the conversion needs.
		ulong num = (ulong)MultiByteToWideChar(65001u, 0u, _str, (int)_count, null, 0);
		// A zero result counts as a failure only for non-empty input. An empty input passes this
		// check and the method returns 1.
		if (num == 0L && _count != 0L)
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		// Adds one unit for the terminating null. For example, input that converts to 5 units
		// returns 6.
		return num + 1;
	}

	/// <summary>
	/// Frees the pointer held in the buffer's first 8 bytes. The buffer itself is not freed and the
	/// stored pointer is not cleared.
	/// </summary>
	internal unsafe static void FreeNativeBlock(msclr.interop.details.CharBuffer* a)
	{
		FreeMemory((void*)*(long*)a);
	}

	/// <summary>
	/// Converts the integer straight into a pointer with no check, so zero becomes a null project
	/// pointer.
	/// </summary>
	internal unsafe static nvdb.Project* ToProject(nint pointer)
	{
		return (nvdb.Project*)(void*)(IntPtr)pointer;
	}

	internal unsafe static void ReleaseCmAllocator(CmAllocator* a)
	{
		DeallocateCmNodes(a);
	}

	internal unsafe static void ReleaseVolumePartAllocator(VolumePartAllocator* a)
	{
		DeallocateVolumeParts(a);
	}

	internal unsafe static void DestroyVolumePartRange(VolumePartAllocator* a, Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart** _First, Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart** _Last)
	{
	}

	/// <summary>
	/// Same unchecked conversion as ToProject, here into a volume part pointer.
	/// </summary>
	internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart* ToBaseVolumePart(nint pointer)
	{
		return (Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart*)(void*)(IntPtr)pointer;
	}

	/// <summary>
	/// Uses 8-byte elements, so the bound times 8 is 18446744073709551608. For example, 511
	/// pointers take 4088 bytes through AllocateMemory, and 512 take exactly 4096 bytes, which
	/// reaches the aligned path.
	/// </summary>
	internal unsafe static Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart** AllocateVolumePartPointers(VolumePartPointerAllocator* a, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 8;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Cyvovo.Core.Math.TIN.HalfEdge.BaseVolumePart**)ptr;
	}

	/// <summary>
	/// Uses 80-byte nodes, with the same bound and routing as AllocateHorizontalElements: 51 nodes
	/// take 4080 bytes, 52 take 4160 bytes through the aligned path.
	/// </summary>
	internal unsafe static EdgeNode* AllocateEdgeNodes(EdgeNodeAllocator* a, ulong _Count)
	{
		if (_Count > 230584300921369395uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 80;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (EdgeNode*)ptr;
	}

	/// <summary>
	/// Uses 32-byte points, and the bound times 32 is 18446744073709551584. For example, 127 points
	/// take 4064 bytes, and 128 points take 4096 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static Point3D* AllocatePoint3Ds(Point3DAllocator* a, ulong _Count)
	{
		if (_Count > 576460752303423487uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 32;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Point3D*)ptr;
	}

	/// <summary>
	/// Uses 4-byte elements: 1023 values take 4092 bytes through AllocateMemory and 1024 values
	/// take 4096 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static uint* AllocateUInts(UIntAllocator* a, ulong _Count)
	{
		if (_Count > 4611686018427387903L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 4;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (uint*)ptr;
	}

	/// <summary>
	/// Reads the pointer stored in the first 8 bytes and passes it to DeallocateUInts only when it
	/// is nonzero, so an empty block releases nothing. The field is left as it was afterwards.
	/// </summary>
	internal unsafe static void ReleaseSizedBlock(SizedBlock* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateUInts(num);
		}
	}

	/// <summary>
	/// Reinterprets the block address as its allocator view without copying anything.
	/// </summary>
	internal unsafe static Point3DAllocator* AsPoint3DAllocator(Point3DBlock* a)
	{
		return (Point3DAllocator*)a;
	}

	internal unsafe static void ReleasePoint3DBlock(Point3DBlock* a)
	{
		DeallocatePoint3Ds(a);
	}

	internal unsafe static void DestroyUIntRange(NativeHandle* a, uint* _First, uint* _Last)
	{
	}

	internal unsafe static UIntAllocator* AsUIntAllocator(NativeHandle* a)
	{
		return (UIntAllocator*)a;
	}

	internal unsafe static void ReleaseUIntBlock(NativeHandle* a)
	{
		DeallocateUInts(a);
	}

	internal unsafe static void ReleaseIntervalNodes(IntervalNodeAllocator* a)
	{
		DeallocateIntervals(a);
	}

	internal unsafe static void ReleaseDvNodes(DvNodeAllocator* a)
	{
		DeallocateDvNodes(a);
	}

	internal unsafe static void ReleaseDwNodes(DwNodeAllocator* a)
	{
		DeallocateDwNodes(a);
	}

	internal unsafe static void ReleaseDxNodes(DxNodeAllocator* a)
	{
		DeallocateDxNodes(a);
	}

	internal unsafe static void ReleaseDqNodes(NativeBuffer* a)
	{
		DeallocateDqNodes(a);
	}

	internal unsafe static void ReleaseEaNodes(EaNodeAllocator* a)
	{
		DeallocateEaNodes(a);
	}

	internal unsafe static void ReleaseEbNodes(EbNodeAllocator* a)
	{
		DeallocateEbNodes(a);
	}

	/// <summary>
	/// Follows the same pattern as ReleaseSizedBlock: the pointer in the first 8 bytes is released
	/// through DeallocateDqNodes only when it is nonzero.
	/// </summary>
	internal unsafe static void ReleaseEcBlock(EcBlock* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateDqNodes(num);
		}
	}

	internal unsafe static void DestroyIntervalRange(IntervalNodeAllocator* a, Quadri.Alignment.IAlignmentInfo.Interval* _First, Quadri.Alignment.IAlignmentInfo.Interval* _Last)
	{
	}

	/// <summary>
	/// Uses 64-byte nodes: 63 nodes take 4032 bytes through AllocateMemory and 64 nodes take 4096
	/// bytes through AllocateAligned.
	/// </summary>
	internal unsafe static DzNode* AllocateDzNodes(DzNodeAllocator* a, ulong _Count)
	{
		if (_Count > 288230376151711743L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 64;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (DzNode*)ptr;
	}

	internal unsafe static nvdb.FeatureSet* ToFeatureSet(nint pointer)
	{
		return (nvdb.FeatureSet*)(void*)(IntPtr)pointer;
	}

	/// <summary>
	/// Uses 56-byte intervals, and the bound times 56 is 18446744073709551600. For example, 73
	/// intervals take 4088 bytes and 74 take 4144 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static Quadri.Alignment.IAlignmentInfo.Interval* AllocateIntervals(IntervalAllocator* a, ulong _Count)
	{
		if (_Count > 329406144173384850L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 56;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Alignment.IAlignmentInfo.Interval*)ptr;
	}

	internal unsafe static void ReleaseErNodes(ErNodeAllocator* a)
	{
	}

	/// <summary>
	/// Rebuilds the GCHandle from the 8-byte slot and frees it, so the slot no longer keeps its
	/// target reachable. It then writes 0, so the slot stops naming the freed handle. The slot must
	/// hold a live handle on entry.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandle(GcHandleHolder* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a new handle to the same target instead of copying the handle value. This lets a
	/// and r each own a handle, so freeing one leaves the other valid. Any value a already held is
	/// overwritten, not freed.
	/// </summary>
	[SpecialName]
	internal static unsafe GcHandleHolder* CopyGcHandle(GcHandleHolder* a, GcHandleHolder* r)
	{
		IntPtr intPtr = new IntPtr(*(long*)r);
		GCHandle gCHandle = (GCHandle)intPtr;
		IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Stores a new handle to the user log in the slot. The slot holds the handle value, not the
	/// object's address, and the log stays reachable until FreeGcHandle runs.
	/// </summary>
	internal unsafe static GcHandleHolder* AllocateUserLogHandle(GcHandleHolder* a, Cyvovo.Core.Log.IUserLog t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	internal unsafe static void ReleaseEuNodes(EuNodeAllocator* a)
	{
		DeallocateEuNodes(a);
	}

	internal unsafe static void ReleaseEpNodes(EpNodeAllocator* a)
	{
		ReleaseEpBlock(a);
	}

	/// <summary>
	/// Passes the stored head pointer to FreeEyNodes first, then deletes that same 24-byte block.
	/// The block is therefore still valid while the nodes reached from it are freed.
	/// </summary>
	internal unsafe static void ReleaseEpBlock(EpNodeAllocator* a)
	{
		FreeEyNodes((EyAllocator*)a, *(long*)a);
		delete((void*)*(long*)a, 24uL);
	}

	/// <summary>
	/// Returns long.MaxValue minus one whatever limit object is passed; the argument is not read.
	/// </summary>
	internal unsafe static ulong MaxElementCount(ElementCountLimit* a)
	{
		return 9223372036854775806uL;
	}

	/// <summary>
	/// Uses 2-byte chars, and the bound times 2 is 18446744073709551614. For example, 2047 chars
	/// take 4094 bytes through AllocateMemory and 2048 take 4096 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static char* AllocateChars(CharAllocator* a, ulong _Count)
	{
		if (_Count > 9223372036854775807L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 2;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (char*)ptr;
	}

	internal unsafe static void ReleaseFjBxtyNode(FjBxtyNode* a)
	{
	}

	internal unsafe static void ReleaseFiNode(FiNode* a)
	{
	}

	internal unsafe static void ReleaseFpNodes(FpNodeAllocator* a)
	{
		DeallocateFpNodes(a);
	}

	/// <summary>
	/// Uses 24-byte points, with the same bound and routing as AllocateVerticalAlignmentPIs: 170
	/// points take 4080 bytes, 171 take 4104 bytes.
	/// </summary>
	internal unsafe static Quadri.Math.Point2D* AllocatePoint2Ds(Point2DAllocator* a, ulong _Count)
	{
		if (_Count > 768614336404564650uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 24;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Math.Point2D*)ptr;
	}

	internal unsafe static Line2DAllocator* AsFoAllocator(FpNodeAllocator* a)
	{
		return (Line2DAllocator*)a;
	}

	internal unsafe static void ReleaseDjNodes(DjNodeAllocator* a)
	{
		DeallocateDjNodes(a);
	}

	/// <summary>
	/// Passes the same address as both the list and its allocator, which relies on the two views
	/// starting at the node's first byte.
	/// </summary>
	internal unsafe static void ResetFtNode(FtNode* a)
	{
		FreeGxList((GxList*)a, (GxAllocator*)a);
	}

	internal unsafe static void ResetFvNode(FvNode* a)
	{
		FreeGvList((GvList*)a, (GvAllocator*)a);
	}

	internal unsafe static void ResetFuNode(FuNode* a)
	{
		FreeGtList((GtList*)a, (GtAllocator*)a);
	}

	internal unsafe static void ResetGdNode(GdNode* a)
	{
		FreeGrList((GrList*)a, (GrAllocator*)a);
	}

	/// <summary>
	/// Works like FreeGcHandle, but for progress item slots: the handle is freed first and the slot
	/// is zeroed afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeProgressHandle(ProgressHandleHolder* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Gives the destination its own new handle to the same progress item, so the two slots are
	/// freed independently.
	/// </summary>
	[SpecialName]
	internal static unsafe ProgressHandleHolder* CopyProgressHandle(ProgressHandleHolder* a, ProgressHandleHolder* r)
	{
		IntPtr intPtr = new IntPtr(*(long*)r);
		GCHandle gCHandle = (GCHandle)intPtr;
		IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Stores a new handle to the progress item in the slot; FreeProgressHandle must release it
	/// later.
	/// </summary>
	internal unsafe static ProgressHandleHolder* AllocateProgressItemHandle(ProgressHandleHolder* a, Cyvovo.Core.UI.Progress.IProgressItem t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// The iterator is just the node pointer in its first 8 bytes; the same iterator pointer is
	/// returned so the call can be chained.
	/// </summary>
	internal unsafe static FxIterator* InitFxIterator(FxIterator* a, DzNode* _Parg, _Container_base0* _Pvector)
	{
		*(long*)a = (long)_Parg;
		return a;
	}

	internal unsafe static HbIterator* InitHbIterator(HbIterator* a, GrNode* _Pnode, GrList* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	internal unsafe static HeIterator* InitHeIterator(HeIterator* a, GtNode* _Pnode, GtList* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	internal unsafe static HfIterator* InitHfIterator(HfIterator* a, GvNode* _Pnode, GvList* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	/// <summary>
	/// Writes 0.0f into the first four bytes and returns the same holder.
	/// </summary>
	internal unsafe static FloatHolder* ZeroFloatHolder(FloatHolder* a)
	{
		*(float*)a = 0f;
		return a;
	}

	/// <summary>
	/// Calls GetGxHead on the holder's address before overwriting the holder's first 8 bytes with
	/// the pointer it returns.
	/// </summary>
	internal unsafe static void AssignGqFromHi(GqHolder* a)
	{
		*(long*)a = (long)GetGxHead((GxAllocator*)a);
	}

	internal unsafe static EwIterator* InitEwIterator(EwIterator* a, EyNode* _Pnode, EyList* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	/// <summary>
	/// Uses 8-byte elements: 511 take 4088 bytes and 512 take 4096 bytes through AllocateAligned.
	/// The result is typed as EwIterator pointers.
	/// </summary>
	internal unsafe static EwIterator* AllocateEwNodes(EwNodeAllocator* a, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 8;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (EwIterator*)ptr;
	}

	internal unsafe static EhNode* AllocateEhNodes(EhNodeAllocator* a, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 8;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (EhNode*)ptr;
	}

	internal unsafe static EyNode* AllocateEyNodes(EyAllocator* a, ulong _Count)
	{
		if (_Count > 768614336404564650uL)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 24;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (EyNode*)ptr;
	}

	/// <summary>
	/// Uses 88-byte nodes, and the bound times 88 is 18446744073709551600. For example, 46 nodes
	/// take 4048 bytes and 47 take 4136 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static EfNode* AllocateEfNodes(EfAllocator* a, ulong _Count)
	{
		if (_Count > 209622091746699450L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 88;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (EfNode*)ptr;
	}

	internal unsafe static void ReleaseHqNode(HqNode* a)
	{
	}

	internal unsafe static void ReleaseHrNode(HrNode* a)
	{
	}

	internal unsafe static void ReleaseHuNodes(HuNodeAllocator* a)
	{
		DeallocateHvNodes((HvNodeList*)a);
	}

	internal unsafe static void ReleaseHwNodes(HwNodeAllocator* a)
	{
		DeallocateHxNodes((HxNodeList*)a);
	}

	internal unsafe static GrNode* AllocateGrNodes(GrAllocator* a, ulong _Count)
	{
		if (_Count > 576460752303423487L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 32;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (GrNode*)ptr;
	}

	/// <summary>
	/// Uses 40-byte nodes, and the bound times 40 is 18446744073709551600. For example, 102 nodes
	/// take 4080 bytes and 103 take 4120 bytes through the aligned path.
	/// </summary>
	internal unsafe static GtNode* AllocateGtNodes(GtAllocator* a, ulong _Count)
	{
		if (_Count > 461168601842738790L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 40;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (GtNode*)ptr;
	}

	/// <summary>
	/// Uses 48-byte nodes, and the bound times 48 is 18446744073709551600. For example, 85 nodes
	/// take 4080 bytes and 86 take 4128 bytes through the aligned path.
	/// </summary>
	internal unsafe static GvNode* AllocateGvNodes(GvAllocator* a, ulong _Count)
	{
		if (_Count > 384307168202282325L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 48;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (GvNode*)ptr;
	}

	/// <summary>
	/// Uses 152-byte nodes, and the bound times 152 is 18446744073709551504. For example, 26 nodes
	/// take 3952 bytes through AllocateMemory and 27 take 4104 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static GxNode* AllocateGxNodes(GxAllocator* a, ulong _Count)
	{
		if (_Count > 121360158379668102L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 152;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (GxNode*)ptr;
	}

	internal unsafe static void ReleaseHzNodes(HzNode* a)
	{
		DeallocateHtNodes((HtNodeList*)a);
	}

	internal unsafe static void ReleaseIaNodes(IaNode* a)
	{
		DeallocateHvNodes((HvNodeList*)a);
	}

	/// <summary>
	/// Releases the guarded pointer through DeallocateEkNodes only when it is nonzero, so a guard
	/// whose pointer was cleared does nothing.
	/// </summary>
	internal unsafe static void ClearGuardBlock(EkNodeList._Clear_guard* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateEkNodes(num);
		}
	}

	internal unsafe static void ReleaseImNodes(ImNode* a)
	{
		DeallocateIoNodes((IoNodeList*)a);
	}

	internal unsafe static void ReleaseIpNodes(IpNode* a)
	{
		DeallocateIqNodes((IqNodeList*)a);
	}

	internal unsafe static void ReleaseIrNodes(IrNode* a)
	{
		DeallocateIoNodes((IoNodeList*)a);
	}

	internal unsafe static void ReleaseItNodes(ItNode* a)
	{
		DeallocateIqNodes((IqNodeList*)a);
	}

	internal unsafe static void ReleaseJaNodes(JaNode* a)
	{
		DeallocateJaNodes(a);
	}

	internal unsafe static void ReleaseJdNodes(JdNode* a)
	{
		DeallocateJdNodes(a);
	}

	/// <summary>
	/// Copies the owner, producer, persistent id and file name from the model's feature catalogue.
	/// It builds CrsData in the order projected, vertical, compound. A null model, project,
	/// catalogue or CRS throws NullReferenceException while the object initializer runs.
	/// </summary>
	internal static QuadriProjectCreateArgs CreateProjectArgs(QuadriModel model)
	{
		QuadriProjectCreateArgs result = new QuadriProjectCreateArgs
		{
			Owner = model.Project.FeatureCatalogue.Owner,
			Producer = model.Project.FeatureCatalogue.Producer,
			TypeRegistryId = model.Project.FeatureCatalogue.PersistentId,
			TypeRegistryFileName = model.Project.FeatureCatalogue.FileName,
			CRS = new CrsData(model.Project.CRS.ProjectedCrsId, model.Project.CRS.VerticalCrsId, model.Project.CRS.CompoundCrsId)
		};
		return result;
	}

	/// <summary>
	/// Returns true only when fpclassify reports class 2 for the value. The U1 marshalling gives
	/// the bool a one-byte representation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNotANumber(double _X)
	{
		return fpclassify(_X) == 2;
	}

	internal unsafe static nvdb.NetElementSet* ToNetElementSet(nint pointer)
	{
		return (nvdb.NetElementSet*)(void*)(IntPtr)pointer;
	}

	internal unsafe static nvdb.SpatialAttributeSet* ToSpatialAttributeSet(nint pointer)
	{
		return (nvdb.SpatialAttributeSet*)(void*)(IntPtr)pointer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VisitTriangle(ContourLinesVisitor* a, Triangle3D* triang)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VisitLine(ContourLinesVisitor* a, Line3D* edge)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VisitLineString(ContourLinesVisitor* a, LineString3D* line)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VisitLines(ContourLinesVisitor* a, DcLines* lines)
	{
		return true;
	}

	internal unsafe static void VisitTriangleSet(ContourLinesVisitor* a, IndexedTriangleSet3D* setTriangle)
	{
	}

	/// <summary>
	/// Uses 136-byte nodes, and the bound times 136 is 18446744073709551496. For example, 30 nodes
	/// take 4080 bytes and 31 take 4216 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static JfNode* AllocateJfNodes(JfAllocator* a, ulong _Count)
	{
		if (_Count > 135637824071393761L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 136;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (JfNode*)ptr;
	}

	internal unsafe static void ReleaseIzNodes(IzNode* a)
	{
		DeallocateIzNodes(a);
	}

	internal unsafe static void ResetJqNode(JqNode* a)
	{
		FreeKhList((KhList*)a, (KhAllocator*)a);
	}

	internal unsafe static void ResetJrNode(JrNode* a)
	{
		FreeKjList((KjList*)a, (KtAllocator*)a);
	}

	internal unsafe static void ResetJsNode(JsNode* a)
	{
		FreeKfList((KfList*)a, (KfAllocator*)a);
	}

	internal unsafe static void ReleaseSNodes(NativeTaskGuidList* a)
	{
		DeallocateTaskGuids(a);
	}

	/// <summary>
	/// Gives the destination its own handle to the same string, so the two slots are freed
	/// independently.
	/// </summary>
	[SpecialName]
	internal unsafe static NativeSizedHandle* CopyStringHandle(NativeSizedHandle* a, NativeSizedHandle* r)
	{
		IntPtr intPtr = new IntPtr(*(long*)r);
		GCHandle gCHandle = (GCHandle)intPtr;
		IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	/// <summary>
	/// Casts the handle's target directly, so a target of another type throws InvalidCastException.
	/// A slot zeroed by FreeTaskDefinitionHandle fails at the GCHandle conversion.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static QuadriTaskDefinition GetTaskDefinition(NativeSizedValue* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		return (QuadriTaskDefinition)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Copies a task definition slot by allocating a fresh handle to the same target; a's previous
	/// value is overwritten.
	/// </summary>
	[SpecialName]
	internal static unsafe NativeSizedValue* CopyTaskDefinitionHandle(NativeSizedValue* a, NativeSizedValue* r)
	{
		IntPtr intPtr = new IntPtr(*(long*)r);
		GCHandle gCHandle = (GCHandle)intPtr;
		IntPtr value = (IntPtr)GCHandle.Alloc(gCHandle.Target);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	internal unsafe static KqIterator* InitKqIterator(KqIterator* a, KlNode* _Pnode, KlList* _Plist)
	{
		*(long*)a = (long)_Pnode;
		return a;
	}

	internal unsafe static KtAllocator* AsKtAllocator(KtAllocatorView* a)
	{
		return (KtAllocator*)a;
	}

	internal unsafe static void DestroyFeatureInfoRange(FeatureInfoNode* a, FeatureInfo* _First, FeatureInfo* _Last)
	{
	}

	internal unsafe static void ReleaseLdNodes(LdNode* a)
	{
		DeallocateLeNodes((LeNode*)a);
	}

	internal unsafe static void DestroyFeatureInfoPointerRange(FeatureInfoPtrNode* a, FeatureInfo** _First, FeatureInfo** _Last)
	{
	}

	internal unsafe static FeatureInfo** AllocateFeatureInfoPointers(FeatureInfoPtrAllocator* a, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 8;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (FeatureInfo**)ptr;
	}

	internal unsafe static KfNode* AllocateKfNodes(KfAllocator* a, ulong _Count)
	{
		if (_Count > 288230376151711743L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 64;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (KfNode*)ptr;
	}

	internal unsafe static KhNode* AllocateKhNodes(KhAllocator* a, ulong _Count)
	{
		if (_Count > 384307168202282325L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 48;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (KhNode*)ptr;
	}

	/// <summary>
	/// Uses 12-byte records, and the bound times 12 is 18446744073709551612. For example, 341
	/// records take 4092 bytes and 342 take 4104 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static FeatureInfo* AllocateFeatureInfos(FeatureInfoAllocator* a, ulong _Count)
	{
		if (_Count > 1537228672809129301L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 12;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (FeatureInfo*)ptr;
	}

	/// <summary>
	/// Uses 32-byte elements, with the same bound and routing as AllocatePoint3Ds, but returns the
	/// result typed as a NativeGuidBuffer pointer.
	/// </summary>
	internal unsafe static NativeGuidBuffer* AllocateUNodes(UAllocator* a, ulong _Count)
	{
		if (_Count > 576460752303423487L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 32;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (NativeGuidBuffer*)ptr;
	}

	internal unsafe static void ReleaseLjNodes(LjNode* a)
	{
		DeallocateLbNodes((LbNode*)a);
	}

	internal unsafe static void ReleaseLkNodes(LkNode* a)
	{
		DeallocateLeNodes((LeNode*)a);
	}

	internal unsafe static void ReleaseLlNodes(LlNode* a)
	{
		DeallocateLgNodes((LgNode*)a);
	}

	internal unsafe static void ReleaseLsNodes(LsNode* a)
	{
		DeallocateLtNodes((LtNode*)a);
	}

	internal unsafe static KjNode* AllocateKjNodes(KtAllocator* a, ulong _Count)
	{
		if (_Count > 461168601842738790L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 40;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (KjNode*)ptr;
	}

	internal unsafe static void ReleaseLuNodes(LuNode* a)
	{
		DeallocateLtNodes((LtNode*)a);
	}

	/// <summary>
	/// Uses 56-byte nodes: 73 nodes take 4088 bytes and 74 take 4144 bytes through the aligned
	/// path.
	/// </summary>
	internal unsafe static KlNode* AllocateKlNodes(KlAllocator* a, ulong _Count)
	{
		if (_Count > 329406144173384850L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 56;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (KlNode*)ptr;
	}

	/// <summary>
	/// Returns the handle's target cast to string, without checking it. GetStringValue below reads
	/// the slot in exactly the same way.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetStringFromHandle(NativeSizedHandle* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		return (string)((GCHandle)intPtr).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static string GetStringValue(NativeSizedHandle* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		return (string)((GCHandle)intPtr).Target;
	}

	/// <summary>
	/// Frees the task definition handle and zeroes the slot, so GetTaskDefinition must not be
	/// called on this slot afterwards.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeTaskDefinitionHandle(NativeSizedValue* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeStringHandle(NativeSizedHandle* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Pairs with FreeStringHandle: the string stays reachable through this slot until that call
	/// frees the handle.
	/// </summary>
	internal unsafe static NativeSizedHandle* AllocateStringHandle(NativeSizedHandle* a, string t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(long*)a = (long)value.ToPointer();
		return a;
	}

	internal unsafe static void ReleaseLxNodes(LxNode* a)
	{
		DeallocateLxNodes(a);
	}

	/// <summary>
	/// Uses 8-byte doubles: 511 values take 4088 bytes through AllocateMemory and 512 take 4096
	/// bytes through AllocateAligned.
	/// </summary>
	internal unsafe static double* AllocateDoubles(DoubleAllocator* a, ulong _Count)
	{
		if (_Count > 2305843009213693951L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 8;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (double*)ptr;
	}

	internal unsafe static void DestroyDoubleRange(DoubleNode* a, double* _First, double* _Last)
	{
	}

	internal unsafe static DoubleAllocator* AsDoubleAllocator(DoubleNode* a)
	{
		return (DoubleAllocator*)a;
	}

	internal unsafe static void ReleaseDoubleNodes(DoubleNode* a)
	{
		DeallocateDoubles(a);
	}

	/// <summary>
	/// Uses 56-byte lines: 73 lines take 4088 bytes and 74 take 4144 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static Quadri.Math.Line2D* AllocateLine2Ds(Line2DAllocator* a, ulong _Count)
	{
		if (_Count > 329406144173384850L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 56;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Quadri.Math.Line2D*)ptr;
	}

	internal unsafe static void ResetMcNode(McNode* a)
	{
		FreeMgList((MgNode*)a, (MjAllocator*)a);
	}

	/// <summary>
	/// Releases the stored pointer through DeallocateTaskGuids only when it is nonzero, the same
	/// check ReleaseSizedBlock makes.
	/// </summary>
	internal unsafe static void ReleaseMfBlock(MfBlock* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateTaskGuids(num);
		}
	}

	internal unsafe static MjNode* AllocateMjNodes(MjAllocator* a, ulong _Count)
	{
		if (_Count > 576460752303423487L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 32;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (MjNode*)ptr;
	}

	internal unsafe static void ReleaseMlNodes(MlNode* a)
	{
		DeallocateMmNodes((MmNode*)a);
	}

	internal unsafe static void ReleaseMnNodes(MnNode* a)
	{
		DeallocateMmNodes((MmNode*)a);
	}

	/// <summary>
	/// Releases the stored double array only when its pointer is nonzero, so an empty block
	/// releases nothing.
	/// </summary>
	internal unsafe static void ReleaseMqBlock(MqBlock* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateDoubles(num);
		}
	}

	internal unsafe static void ReleaseMtNodes(NativeBlock* a)
	{
		DeallocateDcmPoints(a);
	}

	/// <summary>
	/// Releases the stored point array only when its pointer is nonzero; the field keeps its value
	/// afterwards.
	/// </summary>
	internal unsafe static void ReleaseMxBlock(MxBlock* a)
	{
		ulong num = (ulong)(*(long*)a);
		if (num != 0)
		{
			DeallocateDcmPoints(num);
		}
	}

	/// <summary>
	/// Uses 64-byte points: 63 points take 4032 bytes through AllocateMemory and 64 points take
	/// 4096 bytes through AllocateAligned.
	/// </summary>
	internal unsafe static Cyvovo.Novapoint.Core.IO.NovapointLegacyObjectFactory.DCMPoint* AllocateDcmPoints(DcmPointAllocator* a, ulong _Count)
	{
		if (_Count > 288230376151711743L)
		{
			ThrowLengthError();
		}
		ulong num = _Count * 64;
		void* ptr = ((num >= 4096) ? AllocateAligned(num) : ((num != 0) ? AllocateMemory(num) : null));
		return (Cyvovo.Novapoint.Core.IO.NovapointLegacyObjectFactory.DCMPoint*)ptr;
	}
}
