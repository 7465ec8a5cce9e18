/*
 * Low-level helpers that let managed code work on natively laid-out containers, streams and
 * handles through raw pointers, mostly by reading or writing the first 64-bit word of a structure.
 * Allocation and release come in pairs per element size (4, 8, 16, 32 and 40 bytes), and each
 * release recomputes its byte count from the element count, so callers must pass the same count
 * they allocated with. Two capacity routines grow storage by half again, and fixed caps keep count
 * times element size inside a 64-bit byte total. Other helpers wrap the C wide-character stream
 * calls, keep managed objects reachable from native slots through GCHandles, and fill pairs of
 * static fields with the square root of two and its inverse, where each inverse reads the root
 * field and so must run after it.
 */
using Quadri.Math;
using std;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Xml;
using System.Xml.Schema;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Progress;

internal partial class Module1
{
	/// <summary>
	/// Reads the 16 bits at _Ch as an unsigned code unit, with no change to the value.
	/// </summary>
	internal static unsafe ushort ReadChar16(char* _Ch)
	{
		ushort num = *(ushort*)_Ch;
		return num;
	}

	/// <summary>
	/// Converts a 16-bit unsigned value to a char. Both types are 16 bits wide, so every input
	/// value maps to a char unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U2)]
	internal static unsafe char WriteChar16(ushort* _Meta)
	{
		char c = (char)(*_Meta);
		return c;
	}

	/// <summary>
	/// Compares the two code units as raw 16-bit numbers, so equality is exact and ordinal, with no
	/// case or culture folding. The intermediate 1 or 0 becomes the returned bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharPointersEqual(char* _Left, char* _Right)
	{
		int num;
		if (*(ushort*)_Left == *(ushort*)_Right)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool flag = (byte)num != 0;
		return flag;
	}

	/// <summary>
	/// Reinterprets the stream iterator as its base layout and returns whatever GetIteratorPointer
	/// reads from that base.
	/// </summary>
	internal static unsafe ElementTypeHandle* ToAllocationPointer(StreamIterator* d)
	{
		ElementTypeHandle* result = GetIteratorPointer((std.StreamIteratorBase*)d);
		return result;
	}

	/// <summary>
	/// Builds a new flag set bit by bit from _Mode. Clear bit 1 adds 4, clear bit 2 adds 2, set bit
	/// 8 adds 8, and set bit 4 adds 16. For example, _Mode 1 gives 2, _Mode 3 gives 0, _Mode 0
	/// gives 6, and _Mode 12 gives 4|2|8|16 = 30.
	/// </summary>
	internal static unsafe int ConvertOpenModeFlags(int _Mode)
	{
		int num = 0;
		if ((_Mode & 1) == 0)
		{
			num = (num | 4);
		}
		if ((_Mode & 2) == 0)
		{
			num = (num | 2);
		}
		if ((_Mode & 8) != 0)
		{
			num = (num | 8);
		}
		if ((_Mode & 4) != 0)
		{
			num = (num | 16);
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Copies nothing, so both iterators keep their current contents.
	/// </summary>
	internal static unsafe void CopyHandleNoOp(NodeIterator* d, NodeIterator* _Right)
	{
	}

	/// <summary>
	/// Stores the element pointer in the iterator's first 8 bytes before binding the iterator to
	/// its container. Binding alone would leave that pointer unset.
	/// </summary>
	internal static unsafe NodeIterator* InitializeWithContainer(NodeIterator* d, NodeValue* _Parg, _Container_base0* _Pvector)
	{
		*(long*)d = (long)_Parg;
		BindIteratorBase((_Iterator_base0*)d, _Pvector);
		return d;
	}

	internal static unsafe StreamVectorProxy* CastToIteratorBase(StreamVectorSource* d)
	{
		StreamVectorProxy* result = (std.StreamVectorProxy*)d;
		return result;
	}

	/// <summary>
	/// Detaches every iterator registered with this stream's vector base; it frees no element
	/// storage.
	/// </summary>
	internal static unsafe void ReleaseContainerStorage(StreamBase* d)
	{
		OrphanAllIterators((_Container_base12*)GetStreamVectorBase(d));
	}

	internal static unsafe ulong GetOffsetValue(StreamBase* d, ulong _Off)
	{
		ulong result = GetBlockOffset(CastToVectorBase(d), _Off);
		return result;
	}

	/// <summary>
	/// Despite the name, this overwrites result with an absolute position: the value at
	/// GetFirstOffsetPointer plus the value at GetCountPointer. A first offset of 3 and a count of
	/// 5 give position 8, bound to the stream's vector base.
	/// </summary>
	internal static unsafe StreamIterator* AdvanceIterator(StreamBase* d, StreamIterator* result)
	{
		SetIteratorValue(result, (ulong)(*(long*)GetFirstOffsetPointer(d) + *(long*)GetCountPointer(d)), (_Container_base12*)ForwardVectorBase(GetStreamVectorBase(d)));
		StreamIterator* iterator = result;
		return iterator;
	}

	/// <summary>
	/// Frees _Count slots of 8 bytes each. The count must match the one given to
	/// AllocateAlPointerArray, or the byte total passed to DeallocateBytes will differ from the
	/// allocation.
	/// </summary>
	internal static unsafe void FreePointerArray(BlockPointerAllocator* d, ElementTypeHandle** _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 8uL);
	}

	/// <summary>
	/// Frees _Count elements of 32 bytes each, the size that AllocateAlArray reserves and that
	/// ConstructAlNode builds in place. The count must match the one used at allocation.
	/// </summary>
	internal static unsafe void FreeBufferBytes(StreamVectorProxy* d, ElementTypeHandle* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 32uL);
	}

	internal static unsafe StreamIterator* SetIteratorValue(StreamIterator* d, ulong A_0, _Container_base12* A_1)
	{
		InitializeIteratorBase((std.StreamIteratorBase*)d, A_0, A_1);
		return d;
	}

	/// <summary>
	/// Moves the iterator by _Off elements through the base routine and returns the same iterator,
	/// so calls can be chained.
	/// </summary>
	internal static unsafe StreamIterator* OffsetIterator(StreamIterator* d, long _Off)
	{
		AdvanceIteratorBase((std.StreamIteratorBase*)d, _Off);
		StreamIterator* result = d;
		return result;
	}

	internal static unsafe StreamVectorBase* CastToVectorBase(StreamBase* d)
	{
		StreamVectorBase* result = (std.StreamVectorBase*)d;
		return result;
	}

	/// <summary>
	/// Identity forwarder that returns its argument unchanged. The other Forward methods below
	/// follow the same pattern and serve only to pass a pointer along.
	/// </summary>
	internal static unsafe NodeValue* ForwardPointer(NodeValue* _Arg)
	{
		NodeValue* result = _Arg;
		return result;
	}

	/// <summary>
	/// Builds a node in place in 64 bytes at _Ptr and initialises it from _Val. _Ptr must address
	/// uninitialised storage of at least that size, such as a slot from AllocateFeArray.
	/// </summary>
	internal static unsafe void InsertNewNode(NodeAllocator* d, NodeValue* _Ptr, NodeValue* _Val)
	{
		ConstructNodeValue((NodeValue*)PlacementNew(64uL, (void*)_Ptr), ForwardPointer(_Val));
	}

	internal static unsafe char* GetCharPointer(StringViewBase* _It)
	{
		return (char*)GetBufferPointer(_It);
	}

	/// <summary>
	/// Returns whichever slot holds the larger address, compared as unsigned 64-bit values. On a
	/// tie it returns _Left, so _Right wins only when it is strictly greater.
	/// </summary>
	internal static unsafe char** MaxCharPointer(char** _Left, char** _Right)
	{
		char** result;
		if ((ulong)(*(long*)_Left) < (ulong)(*(long*)_Right))
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}
		return result;
	}

	internal static unsafe HandleValue* ForwardHandle(HandleValue* _Val)
	{
		HandleValue* result = _Val;
		return result;
	}

	internal static unsafe ProxyAllocator* ReturnSameAllocator(ProxyAllocator* d, StreamVectorProxy* A_0)
	{
		return (std.ProxyAllocator*)d;
	}

	/// <summary>
	/// Swaps in the new proxy pointer and returns the one it replaced. The caller then owns the old
	/// value, which it can release through DestroyProxyElement.
	/// </summary>
	internal static unsafe _Container_proxy* ExchangeProxyPointer(_Container_proxy** _Val, void** _New_val)
	{
		_Container_proxy* result;
		_Container_proxy* previous;
		_Container_proxy* oldValue = (_Container_proxy*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		previous = oldValue;
		result = previous;
		return result;
	}

	internal static unsafe void DestroyProxyElement(ProxyAllocator* _Al, _Container_proxy* _Ptr)
	{
		DestroyProxyNode(_Al, _Ptr);
	}

	/// <summary>
	/// Sets up the allocator part first and then the vector base of the same object. Both casts
	/// start at the same address, so they overlay one block of storage.
	/// </summary>
	internal static unsafe StreamVectorSource* InitializeZeroThenVariadic(StreamVectorSource* d, _Zero_then_variadic_args_t A_0)
	{
		ReturnSameAllocatorBase((StreamVectorProxy*)d);
		InitializeStreamVectorBase((StreamVectorBase*)d);
		return d;
	}

	internal static unsafe char* ForwardCharPointer(char* _Ptr)
	{
		char* result = _Ptr;
		return result;
	}

	internal static unsafe ElementTypeHandle* ForwardBlockPointer(ElementTypeHandle* _Val)
	{
		return _Val;
	}

	internal static unsafe char* ForwardChar(char* _Val)
	{
		return _Val;
	}

	internal static unsafe NodeBase* ForwardFacet(NodeBase* _Val)
	{
		return _Val;
	}

	internal static unsafe BlockPointerAllocator* ReturnSameArrayBase(BlockPointerAllocator* d, StreamVectorProxy* A_0)
	{
		return (std.BlockPointerAllocator*)d;
	}

	internal static unsafe void NoOpDestroyPointer(ElementTypeHandle** _Obj)
	{
	}

	internal static unsafe ElementTypeHandle* ForwardAllocationPointer(ElementTypeHandle* _Ptr)
	{
		ElementTypeHandle* result = _Ptr;
		return result;
	}

	internal static unsafe void DestroyAllocationBlock(StreamVectorProxy* d, ElementTypeHandle* _Ptr)
	{
		// Passes flag 0 to FreeBlock, so the element is destroyed but its 32 bytes are not
		// returned to the heap.
		FreeBlock(_Ptr, 0u);
	}

	internal static unsafe void NoOpBlockCopy(BlockRange* _Left, BlockRange* _Right)
	{
	}

	internal static unsafe StreamVectorBase* ForwardVectorBase(StreamVectorBase* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Always runs the element's teardown. Bit 0 of A_0 decides whether the 32 bytes are also
	/// deleted: with 1 they are freed, with 0 they stay allocated. Either way the original address
	/// is returned.
	/// </summary>
	internal static unsafe void* FreeBlock(ElementTypeHandle* d, uint A_0)
	{
		DestroyElementType((std.ElementTypeHandle*)d);
		if ((A_0 & 1u) != 0u)
		{
			delete((void*)d, 32uL);
		}
		void* result = (void*)d;
		return result;
	}

	/// <summary>
	/// Acts only when the first word is non-zero, so an empty holder is left alone. Otherwise it
	/// hands that stored value, together with the same object viewed as a control block, to
	/// DeleteFacet.
	/// </summary>
	internal static unsafe void ReleaseStorage(FacetStorage* d)
	{
		if (*(long*)d != 0L)
		{
			DeleteFacet(CastToControlBlock((FacetControlPair*)d), *(long*)d);
		}
	}

	/// <summary>
	/// Gets the byte size from GetMaxCountFor16 and allocates it as raw storage. FreeProxyArray
	/// returns the same block using count times 16.
	/// </summary>
	internal static unsafe _Container_proxy* AllocateProxy(ProxyAllocator* d, ulong _Count)
	{
		_Container_proxy* result = (_Container_proxy*)AllocateArray(GetMaxCountFor16(_Count));
		return result;
	}

	internal static unsafe char* GetBufferPointer(StringViewBase* d)
	{
		char* result = ForwardCharBuffer((char*)*(long*)d);
		return result;
	}

	/// <summary>
	/// Grows capacity by half again unless that would pass the maximum node count. Capacity 10 with
	/// _Newsize 12 gives 15, while _Newsize 20 gives 20. If capacity exceeds the maximum minus half
	/// the capacity, it returns _Newsize, which also avoids overflowing the addition.
	/// </summary>
	internal static unsafe ulong GrowCapacity(NodeVectorB* d, ulong _Newsize)
	{
		ulong result;
		ulong num = GetNodeCapacity(d);
		if (num > GetMaxNodeCount(d) - num / 2uL)
		{
			result = _Newsize;
		}
		else
		{
			ulong grown = num + num / 2uL;
			if (grown < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = grown;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves nodes from [_First, _Last) to _Dest using this vector's allocator and returns the end
	/// of the written range. MoveRangeToDestination below makes the same call but drops that
	/// result.
	/// </summary>
	internal static unsafe NodeValue* CopyRangeToDestination(NodeVectorB* d, NodeValue* _First, NodeValue* _Last, NodeValue* _Dest)
	{
		NodeValue* result = MoveNodeRange(_First, _Last, _Dest, GetNodeAllocator(d));
		return result;
	}

	internal static unsafe NodeValue* AllocateFeArray(NodeAllocator* d, ulong _Count)
	{
		NodeValue* result = (NodeValue*)AllocateArray(GetMaxCountFor64(_Count));
		return result;
	}

	internal static unsafe ElementTypeHandle* AllocateAlArray(StreamVectorProxy* d, ulong _Count)
	{
		ElementTypeHandle* result = (ElementTypeHandle*)AllocateArray(GetMaxCountFor32(_Count));
		return result;
	}

	internal static unsafe StreamVectorProxy* ReturnSameAllocatorBase(StreamVectorProxy* d)
	{
		return d;
	}

	internal static unsafe FacetControlBlock* CastToControlBlock(FacetControlPair* d)
	{
		FacetControlBlock* result = (FacetControlBlock*)d;
		return result;
	}

	internal static unsafe NodeAllocator* CastToFdBase(NodeVectorB* d)
	{
		NodeAllocator* result = CastToFdHandle((NodeAllocatorHolder*)d);
		return result;
	}

	internal static unsafe void MoveRangeToDestination(NodeVectorB* d, NodeValue* _First, NodeValue* _Last, NodeValue* _Dest, CopyTag __unnamed003)
	{
		MoveNodeRange(_First, _Last, _Dest, GetNodeAllocator(d));
	}

	/// <summary>
	/// Fixed cap of 2^58 - 1 elements, whatever allocator is passed. At the 64-byte node size used
	/// by InsertNewNode, the largest count times 64 still fits in an unsigned 64-bit byte total.
	/// </summary>
	internal static unsafe ulong MaxFeCount(NodeAllocator* A_0)
	{
		return 288230376151711743uL;
	}

	/// <summary>
	/// Allocates an array of 8-byte pointer slots. Release it with FreePointerArray and the same
	/// count.
	/// </summary>
	internal static unsafe ElementTypeHandle** AllocateAlPointerArray(BlockPointerAllocator* d, ulong _Count)
	{
		return (ElementTypeHandle**)AllocateArray(GetMaxCountFor8(_Count));
	}

	internal static unsafe NodeAllocator* CastToFdHandle(NodeAllocatorHolder* d)
	{
		NodeAllocator* result = (NodeAllocator*)d;
		return result;
	}

	internal static unsafe StreamVectorProxy* CastToHwAllocator(StreamBase* d)
	{
		StreamVectorProxy* result = CastToHwBase((StreamVectorSource*)d);
		return result;
	}

	/// <summary>
	/// Fixed cap of 2^59 - 1 elements. Multiplied by the 32-byte element size used by
	/// FreeBufferBytes, this stays within an unsigned 64-bit byte total.
	/// </summary>
	internal static unsafe ulong MaxAlCount(StreamVectorProxy* A_0)
	{
		return 576460752303423487uL;
	}

	internal static unsafe StreamVectorProxy* CastToHwBase(StreamVectorSource* d)
	{
		StreamVectorProxy* result = (std.StreamVectorProxy*)d;
		return result;
	}

	internal static unsafe ElementTypeHandle* ForwardAllocationBlock(ElementTypeHandle* _Arg)
	{
		ElementTypeHandle* result = _Arg;
		return result;
	}

	internal static unsafe void NoOpCharRange(StringViewBase* _First, StringViewBase* _Last)
	{
	}

	/// <summary>
	/// Frees exactly one 16-byte proxy, through the same path FreeProxyArray uses for arrays.
	/// </summary>
	internal static unsafe void DestroyProxyNode(ProxyAllocator* _Al, _Container_proxy* _Ptr)
	{
		FreeProxyArray(_Al, _Ptr, 1uL);
	}

	internal static unsafe _Container_proxy* ForwardProxy(_Container_proxy* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Builds a 16-byte proxy in place at _Obj and initialises it from the container pointer stored
	/// at d. _Obj must address uninitialised storage such as AllocateProxy returns.
	/// </summary>
	internal static unsafe void ConstructProxyFromBase(_Container_proxy* _Obj, _Container_base12** d)
	{
		ConstructProxy((_Container_proxy*)PlacementNew(16uL, (void*)ForwardProxyValue(_Obj)), *(long*)ForwardBaseHandle(d));
	}

	internal static unsafe void ConstructAlNode(StreamVectorProxy* d, ElementTypeHandle* _Ptr, ElementTypeHandle* _Val)
	{
		// Copy-constructs a 32-byte element in place at _Ptr from _Val. The slot must be
		// uninitialised so that nothing is overwritten without its teardown running.
		CopyConstructElementType((ElementTypeHandle*)PlacementNew(32uL, (void*)_Ptr), ForwardAllocationBlock(_Val));
	}

	/// <summary>
	/// Stores the new facet pointer and returns the previous one, so ownership of the old facet
	/// passes to the caller.
	/// </summary>
	internal static unsafe _Facet_base* ExchangeFacetPointer(_Facet_base** _Val, _Facet_base** _New_val)
	{
		_Facet_base* result;
		_Facet_base* previous;
		_Facet_base* oldValue = (_Facet_base*)*(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		previous = oldValue;
		result = previous;
		return result;
	}

	internal static unsafe char* ForwardCharBuffer(char* _Ptr)
	{
		char* result = _Ptr;
		return result;
	}

	/// <summary>
	/// Reads the two addresses stored in the slots and divides their byte distance by 8, the
	/// pointer width. Addresses 24 bytes apart give 3 elements. The right shift keeps the sign, so
	/// a reversed range gives a negative count.
	/// </summary>
	internal static unsafe long CountPointerRange(ElementTypeHandle*** _First, ElementTypeHandle*** _Last)
	{
		long result = *(long*)_Last - *(long*)_First >> 3;
		return result;
	}

	internal static unsafe void NoOpAlPointerRange(ElementTypeHandle** _First, ElementTypeHandle** _Last)
	{
	}

	/// <summary>
	/// Releases _Count proxies of 16 bytes each. Only the pointer and count are used; the allocator
	/// argument is ignored.
	/// </summary>
	internal static unsafe void FreeProxyArray(ProxyAllocator* __unnamed000, _Container_proxy* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 16uL);
	}

	/// <summary>
	/// Copies the facet pointer held at n into the first word of the pair, so the pair's
	/// control-block view then refers to that facet.
	/// </summary>
	internal static unsafe FacetControlPair* InitializeControlBlock(FacetControlPair* d, _Zero_then_variadic_args_t __unnamed000, _Facet_base** n)
	{
		*(long*)d = *(long*)ForwardFacetPointer(n);
		return d;
	}

	internal static unsafe _Container_proxy* ForwardProxyValue(_Container_proxy* _Val)
	{
		return _Val;
	}

	internal static unsafe _Container_base12** ForwardBaseHandle(_Container_base12** _Arg)
	{
		_Container_base12** result = _Arg;
		return result;
	}

	internal static unsafe NodeValue* ForwardFePointer(NodeValue* _Ptr)
	{
		NodeValue* result = _Ptr;
		return result;
	}

	internal static unsafe NodeValue* ForwardFeArgument(NodeValue* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void NoOpAlPointerRangeSecond(ElementTypeHandle*** _First, ElementTypeHandle*** _Last)
	{
	}

	internal static unsafe ElementTypeHandle** ForwardAlPointer(ElementTypeHandle** _Ptr)
	{
		ElementTypeHandle** result = _Ptr;
		return result;
	}

	internal static unsafe ElementTypeHandle** OffsetAlPointer(ElementTypeHandle** _Src, long __unnamed001)
	{
		return _Src;
	}

	/// <summary>
	/// Writes the raw pointer into the slot the iterator occupies, replacing whatever address was
	/// there.
	/// </summary>
	internal static unsafe void AssignAlPointer(ElementTypeHandle*** _It, ElementTypeHandle** _UIt)
	{
		*(long*)_It = (long)_UIt;
	}

	internal static unsafe _Facet_base** ForwardFacetPointer(_Facet_base** _Arg)
	{
		_Facet_base** result = _Arg;
		return result;
	}

	/// <summary>
	/// Stores the square root of two in a static field. It must run before
	/// InitializeInverseSqrtTwo, which divides by this field.
	/// </summary>
	internal unsafe static void InitializeSqrtTwo()
	{
		Module1.SqrtTwo = Math.Sqrt(2.0);
	}

	/// <summary>
	/// Derives the inverse from the stored root instead of recomputing it. If this ran first on the
	/// default 0.0, the field would become positive infinity.
	/// </summary>
	internal unsafe static void InitializeInverseSqrtTwo()
	{
		Module1.InverseSqrtTwo = 1.0 / Module1.SqrtTwo;
	}

	internal unsafe static void InitializeSqrtTwoAlt()
	{
		Module1.SqrtTwoAlt = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoAlt()
	{
		Module1.InverseSqrtTwoAlt = 1.0 / Module1.SqrtTwoAlt;
	}

	/// <summary>
	/// Reinterprets the organizer as a distance record at the same address, with no conversion or
	/// check.
	/// </summary>
	internal static unsafe Cyvovo.Beldalio.ImportExport.GML.DistanceAlong* CastToDistanceAlong(Cyvovo.Beldalio.ImportExport.GML.AligmentOrganizer* d)
	{
		Cyvovo.Beldalio.ImportExport.GML.DistanceAlong* result = (Cyvovo.Beldalio.ImportExport.GML.DistanceAlong*)d;
		return result;
	}

	/// <summary>
	/// Another root-and-inverse pair with the same ordering rule: this root must be set before
	/// InitializeInverseSqrtTwoThird reads it.
	/// </summary>
	internal unsafe static void InitializeSqrtTwoThird()
	{
		Module1.SqrtTwoThird = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoThird()
	{
		Module1.InverseSqrtTwoThird = 1.0 / Module1.SqrtTwoThird;
	}

	internal unsafe static void InitializeSqrtTwoFourth()
	{
		Module1.SqrtTwoFourth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoFourth()
	{
		Module1.InverseSqrtTwoFourth = 1.0 / Module1.SqrtTwoFourth;
	}

	internal unsafe static void InitializeSqrtTwoFifth()
	{
		Module1.SqrtTwoFifth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoFifth()
	{
		Module1.InverseSqrtTwoFifth = 1.0 / Module1.SqrtTwoFifth;
	}

	/// <summary>
	/// Returns null when the stored native pointer is null. Otherwise it measures the string with
	/// strlen up to its terminating zero byte and passes that length to CreateStringFromNative.
	/// </summary>
	internal static unsafe string ReadNativeString(sbyte** _from_object)
	{
		string result;
		if (*(long*)_from_object == 0L)
		{
			result = null;
		}
		else
		{
			result = CreateStringFromNative(*_from_object, strlen(*_from_object));
		}
		return result;
	}

	/// <summary>
	/// Reinterprets the native address as a feature-set pointer. A zero IntPtr gives a null
	/// pointer, and the target is not checked.
	/// </summary>
	internal static unsafe nvdb.FeatureSet* PointerToFeatureSet(IntPtr pointer)
	{
		nvdb.FeatureSet* result = (nvdb.FeatureSet*)(void*)pointer;

		return result;
	}

	internal static unsafe nvdb.FeatureTypeSet* PointerToFeatureTypeSet(IntPtr pointer)
	{
		nvdb.FeatureTypeSet* result = (nvdb.FeatureTypeSet*)(void*)pointer;

		return result;
	}

	/// <summary>
	/// Element address is buffer start plus _Pos times 4, so position 3 lands 12 bytes in. The
	/// caller must keep _Pos inside the vector, because the arithmetic is done without reading the
	/// size.
	/// </summary>
	internal static unsafe int* GetIntElementPointer(IntVector* d, ulong _Pos)
	{
		int* result;
		IntVectorData* data = (IntVectorData*)d;
		result = (int*)(*(long*)data + (long)(_Pos * 4uL));
		return result;
	}

	internal static unsafe int* GetIntBufferPointer(IntVector* d)
	{
		int* result = (int*)*(long*)d;
		return result;
	}

	/// <summary>
	/// Forwards the value's address to EmplaceIntBack, which appends it. AddIntValue below routes
	/// through AppendIntValue instead.
	/// </summary>
	internal static unsafe void PushIntValue(IntVector* d, int* _Val)
	{
		EmplaceIntBack(d, ForwardIntArgument(_Val));
	}

	internal static unsafe void AddIntValue(IntVector* d, int* _Val)
	{
		AppendIntValue(d, _Val);
	}

	internal static unsafe void ClearIntStorage(IntVector* d)
	{
		// Tidies the vector through the base IntVector routine, which handles releasing its
		// storage.
		TidyIntVector((std.IntVector*)d);
	}

	internal static unsafe IntAllocator* GetIntAllocator(IntVector* d)
	{
		IntAllocator* result = CastToIntAllocator((std.IntAllocatorPair*)d);
		return result;
	}

	internal static unsafe void NoOpIntRange(IntVector* d, int* _First, int* _Last)
	{
	}

	internal static unsafe IntAllocator* CastToIntAllocator(IntAllocatorPair* d)
	{
		IntAllocator* result = (IntAllocator*)d;
		return result;
	}

	internal static unsafe IntAllocator* GetIntAllocatorAlt(IntVector* d)
	{
		IntAllocator* result = CastToIntAllocatorBase((std.IntAllocatorPair*)d);
		return result;
	}

	/// <summary>
	/// Passes the range to DestroyIntRangeWithAllocator, which is empty. Ints have no teardown, so
	/// destroying a range leaves memory as it is, and only FreeIntArray actually releases it.
	/// </summary>
	internal static unsafe void DestroyIntRange(IntVector* d, int* _First, int* _Last)
	{
		DestroyIntRangeWithAllocator(_First, _Last, GetIntAllocator(d));
	}

	/// <summary>
	/// Frees _Count ints of 4 bytes each. The count must equal the one given to AllocateIntArray.
	/// </summary>
	internal static unsafe void FreeIntArray(IntAllocator* d, int* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 4uL);
	}

	internal static unsafe IntAllocator* CastToIntAllocatorBase(IntAllocatorPair* d)
	{
		IntAllocator* result = (IntAllocator*)d;
		return result;
	}

	internal static unsafe IntVector* ForwardIntVector(IntVector* _Val)
	{
		return _Val;
	}

	internal static unsafe int* ForwardIntArgument(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal static unsafe int* ForwardIntArgumentAlt(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal static unsafe int* ForwardIntPointer(int* _Ptr)
	{
		int* result = _Ptr;
		return result;
	}

	/// <summary>
	/// Places 4 bytes at _Ptr and copies the int from _Val into them. ConstructIntElementAlt does
	/// the same through a different forwarder.
	/// </summary>
	internal static unsafe void ConstructIntElement(IntAllocator* __unnamed000, int* _Ptr, int* _Val)
	{
		*(int*)PlacementNew(4uL, (void*)_Ptr) = *(int*)ForwardIntArgumentAlt(_Val);
	}

	internal static unsafe int* ForwardIntValue(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal static unsafe void ConstructIntElementAlt(IntAllocator* __unnamed000, int* _Ptr, int* _Val)
	{
		*(int*)PlacementNew(4uL, (void*)_Ptr) = *(int*)ForwardIntValue(_Val);
	}

	/// <summary>
	/// Sets up the allocator view and then the data view of the same pair, the same two-step order
	/// used for the stream and Point2D pairs.
	/// </summary>
	internal static unsafe IntAllocatorPair* InitializeIntZeroThenVariadic(IntAllocatorPair* d, _Zero_then_variadic_args_t A_0)
	{
		ReturnSameIntAllocator((std.IntAllocator*)d);
		InitializeIntVectorData((std.IntVectorData*)d);
		return d;
	}

	internal static unsafe void NoOpIntAllocator(IntAllocator* _Left, IntAllocator* _Right)
	{
	}

	internal static unsafe void DestroyIntRangeWithAllocator(int* _First, int* _Last, IntAllocator* _Al)
	{
	}

	/// <summary>
	/// Same growth rule as GrowCapacity, applied to int vectors. Capacity 8 with _Newsize 9 gives
	/// 12, and capacity 0 gives _Newsize because half of 0 adds nothing.
	/// </summary>
	internal static unsafe ulong GrowIntCapacity(IntVector* d, ulong _Newsize)
	{
		ulong result;
		ulong num = GetIntCapacity(d);
		if (num > GetMaxIntSize(d) - num / 2uL)
		{
			result = _Newsize;
		}
		else
		{
			ulong grown = num + num / 2uL;
			if (grown < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = grown;
			}
		}
		return result;
	}

	/// <summary>
	/// Moves ints from [_First, _Last) to _Dest with this vector's allocator and returns where
	/// writing ended.
	/// </summary>
	internal static unsafe int* CopyIntRangeToDestination(IntVector* d, int* _First, int* _Last, int* _Dest)
	{
		int* result = MoveIntRange(_First, _Last, _Dest, GetIntAllocator(d));
		return result;
	}

	internal static unsafe int* AllocateIntArray(IntAllocator* d, ulong _Count)
	{
		int* result = (int*)AllocateArray(GetMaxCountFor4(_Count));
		return result;
	}

	internal static unsafe IntAllocator* ReturnSameIntAllocator(IntAllocator* d)
	{
		return d;
	}

	internal static unsafe void MoveIntRangeToDestination(IntVector* d, int* _First, int* _Last, int* _Dest, CopyTag __unnamed003)
	{
		MoveIntRange(_First, _Last, _Dest, GetIntAllocator(d));
	}

	/// <summary>
	/// Fixed cap of 2^62 - 1 ints, so count times 4 bytes still fits in an unsigned 64-bit byte
	/// total.
	/// </summary>
	internal static unsafe ulong MaxIntCount(IntAllocator* A_0)
	{
		return 4611686018427387903uL;
	}

	internal static unsafe void NoOpIntPointerRange(int** _First, int** _Last)
	{
	}

	internal static unsafe int* ForwardIntPointerAlt(int* _Ptr)
	{
		int* result = _Ptr;
		return result;
	}

	internal static unsafe int* ForwardIntPointerSecond(int* _Ptr)
	{
		int* result = _Ptr;
		return result;
	}

	internal unsafe static void InitializeSqrtTwoSixth()
	{
		Module1.SqrtTwoSixth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoSixth()
	{
		Module1.InverseSqrtTwoSixth = 1.0 / Module1.SqrtTwoSixth;
	}

	/// <summary>
	/// Reads the GCHandle stored in r and allocates a second, independent handle to the same
	/// managed target, then writes it into d. Both slots then keep the object reachable, and each
	/// handle must be freed on its own.
	/// </summary>
	[SpecialName]
	internal static unsafe GcHandleSlot* AllocateGcHandleFromPointer(GcHandleSlot* d, GcHandleSlot* r)
	{
		nint intPtr = new IntPtr(*(long*)r);
		GCHandle gchandle = (GCHandle)intPtr;
		IntPtr newHandle = (nint)GCHandle.Alloc(gchandle.Target);
		*(long*)d = (long)newHandle.ToPointer();
		return d;
	}

	internal unsafe static void InitializeSqrtTwoSeventh()
	{
		Module1.SqrtTwoSeventh = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoSeventh()
	{
		Module1.InverseSqrtTwoSeventh = 1.0 / Module1.SqrtTwoSeventh;
	}

	internal unsafe static void InitializeSqrtTwoEighth()
	{
		Module1.SqrtTwoEighth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoEighth()
	{
		Module1.InverseSqrtTwoEighth = 1.0 / Module1.SqrtTwoEighth;
	}

	internal unsafe static void InitializeSqrtTwoNinth()
	{
		Module1.SqrtTwoNinth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoNinth()
	{
		Module1.InverseSqrtTwoNinth = 1.0 / Module1.SqrtTwoNinth;
	}

	internal unsafe static void InitializeSqrtTwoTenth()
	{
		Module1.SqrtTwoTenth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoTenth()
	{
		Module1.InverseSqrtTwoTenth = 1.0 / Module1.SqrtTwoTenth;
	}

	internal unsafe static void InitializeSqrtTwoEleventh()
	{
		Module1.SqrtTwoEleventh = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoEleventh()
	{
		Module1.InverseSqrtTwoEleventh = 1.0 / Module1.SqrtTwoEleventh;
	}

	internal unsafe static void InitializeSqrtTwoTwelfth()
	{
		Module1.SqrtTwoTwelfth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoTwelfth()
	{
		Module1.InverseSqrtTwoTwelfth = 1.0 / Module1.SqrtTwoTwelfth;
	}

	/// <summary>
	/// Element address is base plus _Pos times 56 bytes, so _Pos 2 is 112 bytes in. There is no
	/// size check, so _Pos must be below the element count.
	/// </summary>
	internal static unsafe Polygon3D* GetPolygon3DElement(PolygonVectorHandle* d, ulong _Pos)
	{
		Polygon3D* result;
		TriangleVectorBaseB* data = (TriangleVectorBaseB*)d;
		result = (Polygon3D*)(*(long*)data + (long)(_Pos * 56uL));
		return result;
	}

	internal static unsafe Polygon3D* GetPolygon3DPointer(PolygonVectorHandle* d)
	{
		Polygon3D* result = (Polygon3D*)*(long*)d;
		return result;
	}

	internal static unsafe Point3D* GetPoint3DPointer(Point3DVector* d)
	{
		Point3D* result = (Point3D*)*(long*)d;
		return result;
	}

	/// <summary>
	/// Appends _Val at the position given by the vector's first word.
	/// </summary>
	internal static unsafe void PushPoint2D(Point2DVector* d, Point2D* _Val)
	{
		EmplacePoint2D(d, *(long*)d, _Val);
	}

	internal static unsafe void ClearPoint2DStorage(Point2DVector* d)
	{
		DestroyPoint2DStorage(d);
	}

	/// <summary>
	/// Re-initialises the allocator pair first and the vector second, leaving the object empty. Any
	/// storage it held before is not released here; call DestroyPoint2DStorage first for that.
	/// </summary>
	internal static unsafe Point2DVector* ResetPoint2DStorage(Point2DVector* d)
	{
		_Zero_then_variadic_args_t args = default(_Zero_then_variadic_args_t);
		InitializePoint2DZeroThenVariadic((Point2DAllocatorPair*)d, args);
		InitializePoint2DVector(d);
		return d;
	}

	/// <summary>
	/// Takes the allocator before any teardown, detaches iterators through the container base,
	/// destroys the elements, and only then frees the block. Freeing earlier would leave the
	/// element destruction working on released memory.
	/// </summary>
	internal static unsafe void DestroyPoint2DStorage(Point2DVector* d)
	{
		Point2DVectorData* data;
		Point2DAllocator* allocator = GetPoint2DAllocator(d);
		data = (Point2DVectorData*)d;
		ReleaseContainerBase((std._Container_base0*)data);
		DestroyPoint2DRange(allocator, *(long*)data);
		DeallocatePoint2DRange(allocator, *(long*)data);
	}

	internal static unsafe Point2DAllocator* GetPoint2DAllocator(Point2DVector* d)
	{
		Point2DAllocator* result = CastToPoint2DAllocator((std.Point2DAllocatorPair*)d);
		return result;
	}

	internal static unsafe Point2DElement* AllocatePoint2DArray(Point2DAllocator* d, ulong _Count)
	{
		Point2DElement* result = (Point2DElement*)AllocateArray(MaxPoint2DBytes(_Count));
		return result;
	}

	internal static unsafe Point2DAllocator* CastToPoint2DAllocator(Point2DAllocatorPair* d)
	{
		Point2DAllocator* result = (Point2DAllocator*)d;
		return result;
	}

	internal static unsafe Point2DAllocatorPair* InitializePoint2DZeroThenVariadic(Point2DAllocatorPair* d, _Zero_then_variadic_args_t A_0)
	{
		ReturnSamePoint2DAllocator((Point2DAllocator*)d);
		InitializePoint2DVectorData((Point2DVectorData*)d);
		return d;
	}

	internal static unsafe Point2D* ForwardPoint2D(Point2D* _Arg)
	{
		Point2D* result = _Arg;
		return result;
	}

	/// <summary>
	/// Places an 8-byte slot at _Obj and copies into it the element pointer held at _Val.
	/// </summary>
	internal static unsafe void ConstructPoint2DElement(Point2DElement** _Obj, Point2DElement** _Val)
	{
		*(long*)PlacementNew(8uL, (void*)ForwardPoint2DPointer(_Obj)) = *(long*)ForwardPoint2DPointerAlt(_Val);
	}

	/// <summary>
	/// Rejects counts above 461168601842738790 with ThrowLengthError before multiplying by the
	/// 40-byte element size. At that cap the product is 18446744073709551600, which still fits in a
	/// ulong; one more element would wrap.
	/// </summary>
	internal static ulong MaxPoint2DBytes(ulong _Count)
	{
		ulong result;
		if (_Count > 461168601842738790uL)
		{
			ThrowLengthError();
		}
		result = _Count * 40uL;
		return result;
	}

	/// <summary>
	/// Frees _Count elements of 40 bytes, matching MaxPoint2DBytes. DestroyPoint2DArray below
	/// computes the same byte total.
	/// </summary>
	internal static unsafe void FreePoint2DArray(Point2DAllocator* __unnamed000, Point2DElement* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 40uL);
	}

	internal static unsafe Point2DAllocator* ReturnSamePoint2DAllocator(Point2DAllocator* d)
	{
		return d;
	}

	internal static unsafe Point2DAllocator* GetPoint2DAllocatorAlt(Point2DVector* d)
	{
		Point2DAllocator* result = CastToPoint2DAllocatorBase((std.Point2DAllocatorPair*)d);
		return result;
	}

	/// <summary>
	/// Returns the same 40-byte cap that MaxPoint2DBytes enforces, so size checks and allocation
	/// agree.
	/// </summary>
	internal static unsafe ulong MaxPoint2DCount(Point2DAllocator* A_0)
	{
		return 461168601842738790uL;
	}

	internal static unsafe Point2DAllocator* CastToPoint2DAllocatorBase(Point2DAllocatorPair* d)
	{
		Point2DAllocator* result = (Point2DAllocator*)d;
		return result;
	}

	internal static unsafe void DestroyPoint2DArray(Point2DAllocator* d, Point2DElement* _Ptr, ulong _Count)
	{
		DeallocateBytes((void*)_Ptr, _Count * 40uL);
	}

	internal static unsafe Point2D* ForwardPoint2DAlt(Point2D* _Val)
	{
		Point2D* result = _Val;
		return result;
	}

	internal static unsafe Point2DElement** ForwardPoint2DPointer(Point2DElement** _Val)
	{
		Point2DElement** result = _Val;
		return result;
	}

	internal static unsafe Point2DElement** ForwardPoint2DPointerAlt(Point2DElement** _Arg)
	{
		Point2DElement** result = _Arg;
		return result;
	}

	internal static unsafe void NoOpDestroyPoint2DPointer(Point2DElement** _Obj)
	{
	}

	internal static unsafe void ConstructPoint2DPointer(Point2DElement** _Obj, Point2DElement** _Val)
	{
		*(long*)PlacementNew(8uL, (void*)ForwardPoint2DPointer(_Obj)) = *(long*)ForwardPoint2DPointerSecond(_Val);
	}

	internal static unsafe Point2DElement** ForwardPoint2DPointerSecond(Point2DElement** _Arg)
	{
		Point2DElement** result = _Arg;
		return result;
	}

	internal unsafe static void InitializeSqrtTwoThirteenth()
	{
		Module1.SqrtTwoThirteenth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoThirteenth()
	{
		Module1.InverseSqrtTwoThirteenth = 1.0 / Module1.SqrtTwoThirteenth;
	}

	internal unsafe static void InitializeSqrtTwoFourteenth()
	{
		Module1.SqrtTwoFourteenth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoFourteenth()
	{
		Module1.InverseSqrtTwoFourteenth = 1.0 / Module1.SqrtTwoFourteenth;
	}

	/// <summary>
	/// fgetwc returns WEOF (0xFFFF) at end of file or on error. In that case it returns false and
	/// leaves *_Wchar untouched; otherwise it stores the character and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReadWideChar(char* _Wchar, _iobuf* _File)
	{
		bool result;
		ushort num = fgetwc(_File);
		if (num == 65535)
		{
			result = false;
		}
		else
		{
			*(ushort*)_Wchar = num;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Returns true unless fputwc reports WEOF. A failed write and a real 0xFFFF character both
	/// come back as false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WriteWideChar([MarshalAs(UnmanagedType.U2)] char _Wchar, _iobuf* _File)
	{
		int num;
		if (fputwc(_Wchar, _File) != 65535)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = (byte)num != 0;
		return result;
	}

	/// <summary>
	/// Pushes the character back onto the stream. It returns false when ungetwc reports WEOF, for
	/// example when a pushback cannot be accepted.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool UngetWideChar(char* _Wchar, _iobuf* _File)
	{
		int num;
		if (ungetwc(*(ushort*)_Wchar, _File) != 65535)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = (byte)num != 0;
		return result;
	}

	internal unsafe static MappedValue* ForwardAvBase(MappedValue* d)
	{
		return d;
	}

	internal unsafe static void InitializeSqrtTwoFifteenth()
	{
		Module1.SqrtTwoFifteenth = Math.Sqrt(2.0);
	}

	internal unsafe static void InitializeInverseSqrtTwoFifteenth()
	{
		Module1.InverseSqrtTwoFifteenth = 1.0 / Module1.SqrtTwoFifteenth;
	}

	/// <summary>
	/// Matches the ValidationEventHandler signature and discards every event it receives, with no
	/// logging and no rethrow.
	/// </summary>
	internal static void IgnoreValidationEvent(object o, ValidationEventArgs args)
	{
	}

	internal static unsafe void DestroyJkStorage(StringStorage* d)
	{
		DestroyElementType((std.ElementTypeHandle*)d);
	}

	/// <summary>
	/// Fetches the codecvt facet from the locale and installs it in the wide file buffer, so later
	/// conversions use it.
	/// </summary>
	internal static unsafe void ImbueLocale(WideFileBuffer* d, locale* _Loc)
	{
		InitializeCodecvt(d, GetCodecvtFacet(_Loc));
	}

	/// <summary>
	/// Reads up to _Count characters into _Ptr through the shared stream-buffer base and returns
	/// the count that routine reports. WriteNarrowBuffer is its write counterpart.
	/// </summary>
	internal static unsafe long ReadNarrowBuffer(WideFileBuffer* d, char* _Ptr, long _Count)
	{
		long result = ReadChars((StreamBufferBase*)d, _Ptr, _Count);
		return result;
	}

	internal static unsafe long WriteNarrowBuffer(WideFileBuffer* d, char* _Ptr, long _Count)
	{
		long result = WriteChars((StreamBufferBase*)d, _Ptr, _Count);
		return result;
	}

	/// <summary>
	/// Treats the slot's stored word as an existing GCHandle and replaces its target with t. The
	/// slot must already hold a live handle, such as one from AllocateNullHandle, or the cast has
	/// no valid handle to update.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe CoordinateHandleSlot* SetCoordinateOperationHandle(CoordinateHandleSlot* d, CoordinateOperation t)
	{
		CoordinateHandleSlot* result;
		nint intPtr = new IntPtr(*(long*)d);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = t;
		result = d;
		return result;
	}

	/// <summary>
	/// Allocates a normal handle with a null target and stores its address in the slot. This makes
	/// the slot ready for SetCoordinateOperationHandle without holding any object yet.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe CoordinateHandleSlot* AllocateNullHandle(CoordinateHandleSlot* d)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc(null);
		*(long*)d = (long)intPtr.ToPointer();
		return d;
	}

	/// <summary>
	/// Same retargeting as SetCoordinateOperationHandle, for progress items. The slot must come
	/// from AllocateNullProgressHandle or another live handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ProgressHandleSlot* SetProgressItemHandle(ProgressHandleSlot* d, IProgressItem t)
	{
		ProgressHandleSlot* result;
		nint intPtr = new IntPtr(*(long*)d);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = t;
		result = d;
		return result;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ProgressHandleSlot* AllocateNullProgressHandle(ProgressHandleSlot* d)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc(null);
		*(long*)d = (long)intPtr.ToPointer();
		return d;
	}

	internal static unsafe ForwardedValue* ForwardAx(ForwardedValue* _Val)
	{
		return _Val;
	}

	internal static unsafe WideFileBuffer* ForwardJl(WideFileBuffer* _Val)
	{
		WideFileBuffer* result = _Val;
		return result;
	}

	/// <summary>
	/// Builds the comparer and map pair. The comparer is only passed through, so all real setup
	/// comes from InitializeFgZeroThenVariadic with the forwarded arguments.
	/// </summary>
	internal static unsafe MapComparerPair* InitializeFkPair(MapComparerPair* d, _One_then_variadic_args_t __unnamed000, KeyComparer* _Val1, _Zero_then_variadic_args_t* __unnamed002)
	{
		ForwardFb(_Val1);
		InitializeFgZeroThenVariadic((MapAllocatorPair*)d, *ForwardZeroArgs(__unnamed002));
		return d;
	}

	internal static unsafe ElementTypeHandle* ConstructAlFromChars(ElementTypeHandle* d, char* _Ptr)
	{
		ElementTypeHandle* result = AssignAlFromChars(d, _Ptr);
		return result;
	}

	internal static unsafe void DestroyJoStorage(FacetOwner* d)
	{
		DestroyFacetOwner((FacetOwnerBase*)d);
	}

	/// <summary>
	/// Fixed cap of 2^57 - 1 map nodes, returned whatever allocator is passed.
	/// </summary>
	internal static unsafe ulong MaxFaCount(MapNodeAllocator* A_0)
	{
		return 144115188075855871uL;
	}

	/// <summary>
	/// Sets up the allocator view and then the tree of the same object, following the same two-step
	/// order as the other pair initialisers here.
	/// </summary>
	internal static unsafe MapAllocatorPair* InitializeFgZeroThenVariadic(MapAllocatorPair* d, _Zero_then_variadic_args_t A_0)
	{
		ReturnSameFa((MapNodeAllocator*)d);
		InitializeMapTree((MapTreeValue*)d);
		return d;
	}

	internal static unsafe ElementTypeHandle* ForwardAlArgument(ElementTypeHandle* _Arg)
	{
		ElementTypeHandle* result = _Arg;
		return result;
	}

	internal static unsafe NativeTypes.ArgumentValue* ForwardAi(NativeTypes.ArgumentValue* _Arg)
	{
		return _Arg;
	}

	internal static unsafe char** ForwardCharPointerArgument(char** _Arg)
	{
		char** result = _Arg;
		return result;
	}

	/// <summary>
	/// Fills the key tuple from the element pointer and returns the same tuple so it can be used
	/// directly in map-entry construction.
	/// </summary>
	internal static unsafe KeyTuple* AssignJqFromAl(KeyTuple* d, ElementTypeHandle* _Val0)
	{
		InitializeKeyTuple(d, ForwardAlArgument(_Val0));
		KeyTuple* result = d;
		return result;
	}

	internal static unsafe MappedValue* ResetAvStorage(MappedValue* d)
	{
		ForwardAvBase(d);
		return d;
	}

	internal static unsafe KeyComparer* ForwardFb(KeyComparer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Orders keys by delegating to AlLessThan; the comparer object itself is not consulted.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LessAlAllocator(KeyComparer* d, ElementTypeHandle* _Left, ElementTypeHandle* _Right)
	{
		bool result = AlLessThan(_Left, _Right);
		return result;
	}

	internal static unsafe MapNodeAllocator* ReturnSameFa(MapNodeAllocator* d)
	{
		return d;
	}

	internal static unsafe ElementTypeHandle* CastEmToAl(MapEntry* _Val)
	{
		ElementTypeHandle* result = (ElementTypeHandle*)_Val;
		return result;
	}

	internal static unsafe piecewise_construct_t* ForwardPiecewiseConstruct(piecewise_construct_t* _Arg)
	{
		piecewise_construct_t* result = _Arg;
		return result;
	}

	internal static unsafe KeyTuple* ForwardJq(KeyTuple* _Arg)
	{
		return _Arg;
	}

	internal static unsafe MappedValue* ForwardAvArgument(MappedValue* _Arg)
	{
		return _Arg;
	}

	internal static unsafe MapNode** ForwardEuPointer(MapNode** _Arg)
	{
		MapNode** result = _Arg;
		return result;
	}

	/// <summary>
	/// Strict ordering: true only when CompareElementTypes is negative. Equal keys give false both
	/// ways, which is the property map lookups use to detect equality.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AlLessThan(ElementTypeHandle* _Left, ElementTypeHandle* _Right)
	{
		int num;
		if (CompareElementTypes(_Left, _Right) < 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		bool result = (byte)num != 0;
		return result;
	}

	/// <summary>
	/// Creates empty index-sequence markers and builds the entry piecewise, with the key part
	/// coming from _Val1 and the mapped part from _Val2.
	/// </summary>
	internal static unsafe MapEntry* ConstructEmPair(MapEntry* d, piecewise_construct_t __unnamed000, KeyTuple* _Val1, MappedValue* _Val2)
	{
		KeyIndexSequence keyIndices = default(KeyIndexSequence);
		ValueIndexSequence valueIndices = default(ValueIndexSequence);
		ConstructMapEntry(d, _Val1, _Val2, valueIndices, keyIndices);
		return d;
	}

	internal static unsafe MappedValue* ReturnSameAvExact(MappedValue* d, _Exact_args_t A_0)
	{
		return d;
	}

	/// <summary>
	/// Stores the element pointer as the tuple's first word; GetJqFirst reads a key tuple's first
	/// word back the same way.
	/// </summary>
	internal static unsafe KeyTupleStorage* AssignJrFromAl(KeyTupleStorage* d, ElementTypeHandle* _Arg)
	{
		*(long*)d = (long)ForwardAlArgument(_Arg);
		return d;
	}

	internal static unsafe KeyTuple* ForwardJqAlt(KeyTuple* _Arg)
	{
		KeyTuple* result = _Arg;
		return result;
	}

	internal static unsafe ElementTypeHandle* GetJqFirst(KeyTuple* _Tuple)
	{
		return (ElementTypeHandle*)*(long*)_Tuple;
	}

	/// <summary>
	/// Always throws, wrapping both the exception that started the module-load failure and the one
	/// raised while handling it.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Always throws, keeping innerException as the cause so the original failure stays visible.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Registers the handler with the module uninitializer, which invokes it when the module is
	/// torn down.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}
}
