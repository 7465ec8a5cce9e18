using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using ImportCommon;
using log4net;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.ImportExport.IFC;

internal partial class Module1
{
	internal static unsafe ulong MaxVectorCountEy(std.FirstNodeAllocator* allocator)
	{
		// This value is 2^61 − 1, the element limit for 8-byte elements.
		return 2305843009213693951u;
	}

	internal static unsafe std.EntryAllocator* CastToEz(std.EntryAllocatorStorage* storage)
	{
		return (std.EntryAllocator*)storage;
	}

	internal static unsafe float* CastToFloatPtr(std.StringKeyTable* table)
	{
		return (float*)table;
	}

	internal static unsafe std.SecondNodeAllocator* CastToFd(std.SecondAllocatorStorage* storage)
	{
		return (std.SecondNodeAllocator*)storage;
	}

	internal static unsafe ulong MaxVectorCountFd(std.SecondNodeAllocator* allocator)
	{
		return 2305843009213693951u;
	}

	internal static unsafe std.AttributeNodeAllocator* CastToFe(std.AttributeAllocatorStorage* storage)
	{
		return (std.AttributeNodeAllocator*)storage;
	}

	internal static unsafe float* CastToFloatPtrEo(std.AttributeKeyTable* table)
	{
		return (float*)table;
	}

	internal static unsafe void DestroyEs(std.FirstListNode* node)
	{
	}

	internal static unsafe void DestroyEu(std.SecondListNode* node)
	{
	}

	internal static unsafe std.StringComparerPair* ConstructGaFromFloat(std.StringComparerPair* self, std._Zero_then_variadic_args_t tag, float* value)
	{
		*(float*)self = *IdentityFloatPtr(value);
		return self;
	}

	internal static unsafe std.AttributeComparerPair* ConstructGbFromFloat(std.AttributeComparerPair* self, std._Zero_then_variadic_args_t tag, float* value)
	{
		*(float*)self = *IdentityFloatPtr(value);
		return self;
	}

	internal static unsafe std.EntryAllocator* AssignEz(std.EntryAllocator* self, std.FirstAllocatorSource* source)
	{
		return self;
	}

	internal static unsafe std.AttributeNodeAllocator* AssignFe(std.AttributeNodeAllocator* self, std.SecondAllocatorSource* source)
	{
		return self;
	}

	internal static unsafe ulong FindInEo(std.AttributeKeyTable* table, AttributeClassIFC_e* _Keyval)
	{
		return HashAttributeClass((std.AttributeHasher*)CastToGj((std.AttributeTableBase*)table), _Keyval);
	}

	internal static unsafe AttributeClassIFC_e* IdentityAttributeClass(AttributeClassIFC_e* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte** IdentitySbytePtrPtr(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.AttributeNodeArgument* IdentityFk(std.AttributeNodeArgument* _Arg)
	{
		return _Arg;
	}

	internal static unsafe AttributeClassIFC_e* CastToAttributeClass(std.AttributeNode* _Val)
	{
		return (AttributeClassIFC_e*)_Val;
	}

	internal static unsafe ulong HashKeyEm(std.StringKeyTable* table, std.BaValue* _Keyval)
	{
		return HashBa(CastToGg((std.StringTableBase*)table), _Keyval);
	}

	internal static unsafe std.BaValue* IdentityBa(std.BaValue* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.StringTuple* AppendToGe(std.StringTuple* self, std.BaValue* value)
	{
		bon(self, IdentityBa(value));
		return self;
	}

	internal static unsafe std.PairValue* ResetBd(std.PairValue* self)
	{
		avl(self);
		return self;
	}

	internal static unsafe std.BaValue* CastToBa(std.StringKeyedEntry* _Val)
	{
		return (std.BaValue*)_Val;
	}

	internal static unsafe std.FirstStringPair* IdentityCa(std.FirstStringPair* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.FirstAllocatorSource* IdentityEn(std.FirstAllocatorSource* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.FirstListStorage* EmplaceEx(std.FirstListStorage* self, std._One_then_variadic_args_t tag, std.FirstAllocatorSource* _Val1)
	{
		ReturnEy((std.FirstNodeAllocator*)self, IdentityEn(_Val1));
		bnx((std.FirstListHead*)self);
		return self;
	}

	internal static unsafe void DestroyErPtr(std.FirstNodePointer** _Obj)
	{
	}

	internal static unsafe std._Zero_then_variadic_args_t* IdentityZeroTag(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe float* IdentityFloatPtr(float* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SecondAllocatorSource* IdentityEp(std.SecondAllocatorSource* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SecondAllocatorStorage* EmplaceFc(std.SecondAllocatorStorage* self, std._One_then_variadic_args_t tag, std.SecondAllocatorSource* _Val1)
	{
		ReturnFd((std.SecondNodeAllocator*)self, IdentityEp(_Val1));
		boc((std.SecondListHead*)self);
		return self;
	}

	internal static unsafe void DestroyEtPtr(std.SecondNodePointer** _Obj)
	{
	}

	internal static unsafe void DestroyRangeDm(std.FirstProxy** _First, std.FirstProxy** _Last)
	{
	}

	internal static unsafe std.FirstProxy* IdentityDm(std.FirstProxy* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DestroyRangeDn(std.SecondProxy** _First, std.SecondProxy** _Last)
	{
	}

	internal static unsafe std.SecondProxy* IdentityDn(std.SecondProxy* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void DeallocateBa(std.StringAllocator* allocator, std.BaValue* _Ptr)
	{
		DeleteBa(_Ptr, 0u);
	}

	internal static unsafe char** IdentityCharPtrPtr(char** _Val)
	{
		return _Val;
	}

	internal static unsafe char** IdentityCharPtrPtrArg(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.FirstNodePointer** IdentityErPtrPtr(std.FirstNodePointer** _Val)
	{
		return _Val;
	}

	internal static unsafe std.FirstNodePointer** IdentityErPtrPtrArg(std.FirstNodePointer** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SecondNodePointer** IdentityEtPtrPtr(std.SecondNodePointer** _Val)
	{
		return _Val;
	}

	internal static unsafe std.SecondNodePointer** IdentityEtPtrPtrArg(std.SecondNodePointer** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.BaValue* IdentityBaPtr(std.BaValue* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe std.StringKeyedEntry* IdentityEa(std.StringKeyedEntry* _Val)
	{
		return _Val;
	}

	internal static unsafe void DeallocateEa(std.EntryAllocator* allocator, std.StringKeyedEntry* _Ptr)
	{
		DeleteEa(_Ptr, 0u);
	}

	internal static unsafe std.FirstNodePointer* SwapErPointer(std.FirstNodePointer** _Val, void** _New_val)
	{
		// Exchanges the stored pointer for the new one and returns the old value, so the caller
		// takes ownership of whatever was there.
		long previous = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.FirstNodePointer*)previous;
	}

	internal static unsafe std.AttributeNode* IdentityEh(std.AttributeNode* _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyFeEh(std.AttributeNodeAllocator* allocator, std.AttributeNode* _Ptr)
	{
	}

	internal static unsafe std.SecondNodePointer* SwapEtPointer(std.SecondNodePointer** _Val, void** _New_val)
	{
		long previous = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.SecondNodePointer*)previous;
	}

	internal static unsafe void CopyConstructEr(std.FirstNodePointer** _Obj, std.FirstNodePointer** source)
	{
		// Placement construction at _Obj. It copies the 8-byte pointer value and does not take or
		// share ownership of what it points to.
		void* target = @new(8ul, (void*)IdentityErPtrPtr(_Obj));
		std.FirstNodePointer** value = IdentityErPtrOut(source);
		*(long*)target = *(long*)value;
	}

	internal static unsafe void CopyConstructEt(std.SecondNodePointer** _Obj, std.SecondNodePointer** source)
	{
		void* target = @new(8ul, (void*)IdentityEtPtrPtr(_Obj));
		std.SecondNodePointer** value = IdentityEtPtrOut(source);
		*(long*)target = *(long*)value;
	}

	/// <summary>
	/// Converts an element count to a byte count for 64-byte elements. The limit is the largest
	/// count whose product still fits in 64 bits, and auw is called for anything larger.
	/// </summary>
	internal static ulong CheckedByteCount64(ulong _Count)
	{
		if (_Count > 288230376151711743L)
		{
			auw();
		}
		return _Count * 64;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualEm(std.StringKeyTable* table, std.BaValue* _Keyval1, std.BaValue* _Keyval2)
	{
		return !EqualBa(CastToGh((std.StringComparerPair*)table), _Keyval1, _Keyval2);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualEo(std.AttributeKeyTable* table, AttributeClassIFC_e* _Keyval1, AttributeClassIFC_e* _Keyval2)
	{
		return !EqualAttributeClass(CastToGk((std.AttributeComparerPair*)table), _Keyval1, _Keyval2);
	}

	/// <summary>
	/// Bit 0 of flags decides whether the storage is freed after the contents are released. With
	/// flags 0, only the contents are torn down, which is how DeallocateBa calls it, and the 32
	/// bytes are left in place.
	/// </summary>
	internal static unsafe void* DeleteBa(std.BaValue* self, uint flags)
	{
		avw(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 32ul);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteEa(std.StringKeyedEntry* self, uint flags)
	{
		bns(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 120ul);
		}
		return (void*)self;
	}

	internal static unsafe std.StringHasher* CastToGg(std.StringTableBase* table)
	{
		return (std.StringHasher*)table;
	}

	internal static unsafe std.StringEquality* CastToGh(std.StringComparerPair* pair)
	{
		return (std.StringEquality*)pair;
	}

	internal static unsafe ulong HashBa(std.StringHasher* hasher, std.BaValue* _Keyval)
	{
		return bfa(bas(_Keyval), bar(_Keyval));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualBa(std.StringEquality* comparer, std.BaValue* _Left, std.BaValue* _Right)
	{
		return EqualBaPtrs(_Left, _Right);
	}

	internal static unsafe std.AttributeHasherBase* CastToGj(std.AttributeTableBase* table)
	{
		return (std.AttributeHasherBase*)table;
	}

	internal static unsafe std.AttributeEquality* CastToGk(std.AttributeComparerPair* pair)
	{
		return (std.AttributeEquality*)pair;
	}

	internal static unsafe ulong HashAttributeClass(std.AttributeHasher* hasher, AttributeClassIFC_e* _Keyval)
	{
		return HashAttributeKey(_Keyval);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualAttributeClass(std.AttributeEquality* comparer, AttributeClassIFC_e* _Left, AttributeClassIFC_e* _Right)
	{
		// Attribute classes compare as their 4-byte integer values, matching the 4 bytes that
		// HashBytesFnv hashes.
		return *(int*)_Left == *(int*)_Right;
	}

	internal static unsafe ulong HashAttributeKey(AttributeClassIFC_e* _Keyval)
	{
		return HashAttributeFnv(_Keyval);
	}

	internal static unsafe std.FirstNodeAllocator* ReturnEy(std.FirstNodeAllocator* self, std.FirstAllocatorSource* source)
	{
		return self;
	}

	internal static unsafe std.SecondNodeAllocator* ReturnFd(std.SecondNodeAllocator* self, std.SecondAllocatorSource* source)
	{
		return self;
	}

	internal static unsafe std.OptionalHolder* IdentityFy(std.OptionalHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bool* IdentityBoolPtr(bool* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructEhFromFk(std.AttributeNodeAllocator* allocator, std.AttributeNode* _Ptr, std.AttributeNodeArgument* argument)
	{
		bpe((std.AttributeNode*)@new(16ul, (void*)_Ptr), IdentityFk(argument));
	}

	internal static unsafe std.piecewise_construct_t* IdentityPiecewiseTag(std.piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.StringTuple* IdentityGe(std.StringTuple* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.PairValue* IdentityBd(std.PairValue* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.FirstNodePointer** IdentityErPtrArg(std.FirstNodePointer** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.FirstProxy* IdentityDmArg(std.FirstProxy* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SecondProxy* IdentityDnArg(std.SecondProxy* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructBaFromBa(std.StringAllocator* allocator, std.BaValue* _Ptr, std.BaValue* source)
	{
		hto((std.BaValue*)@new(32ul, (void*)_Ptr), IdentityBa(source));
	}

	internal static unsafe std.FirstNodePointer** IdentityErPtrOut(std.FirstNodePointer** _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.SecondNodePointer** IdentityEtPtrOut(std.SecondNodePointer** _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualBaPtrs(std.BaValue* _Left, std.BaValue* _Right)
	{
		return bpd(_Left, _Right);
	}

	internal static unsafe ulong HashAttributeFnv(AttributeClassIFC_e* _Keyval)
	{
		// This is the 64-bit FNV-1a offset basis, with the key's 4 bytes mixed in by axz.
		return HashBytesFnv(14695981039346656037u, _Keyval);
	}

	internal static unsafe std.StringKeyedEntry* ConstructEaPair(std.StringKeyedEntry* self, std.piecewise_construct_t tag, std.StringTuple* _Val1, std.PairValue* _Val2)
	{
		std.PairFirst firstTag = default(std.PairFirst);
		std.PairSecond secondTag = default(std.PairSecond);
		bpo(self, _Val1, _Val2, secondTag, firstTag);
		return self;
	}

	internal static unsafe std.FirstProxy* IdentityDmPtr(std.FirstProxy* _Val)
	{
		return _Val;
	}

	internal static unsafe std.SecondProxy* IdentityDnPtr(std.SecondProxy* _Val)
	{
		return _Val;
	}

	internal static unsafe ulong HashBytesFnv(ulong _Val, AttributeClassIFC_e* _Keyval)
	{
		return axz(_Val, (byte*)_Keyval, 4ul);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualByteRanges(sbyte* _Left, ulong _Left_size, sbyte* _Right, ulong _Right_size)
	{
		int equal;
		// Sizes are compared first, so bit only ever compares ranges of equal length.
		if (_Left_size == _Right_size && bit(_Left, _Right, _Left_size) == 0)
		{
			equal = 1;
		}
		else
		{
			equal = 0;
		}
		return (byte)equal != 0;
	}

	internal static unsafe AttributeClassIFC_e* IdentityAttributePtr(AttributeClassIFC_e* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.PairValue* ConstructBdExact(std.PairValue* self, std._Exact_args_t tag)
	{
		return self;
	}

	internal static unsafe std.StringReference* ConstructGmFromBa(std.StringReference* self, std.BaValue* _Arg)
	{
		*(long*)self = (long)IdentityBa(_Arg);
		return self;
	}

	internal static unsafe std.StringTuple* IdentityGePtr(std.StringTuple* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.BaValue* TupleFirstBa(std.StringTuple* _Tuple)
	{
		return (std.BaValue*)(*(long*)_Tuple);
	}

	internal static void InitSqrtTwo()
	{
		// Caches √2 in agh. InitInverseSqrtTwo reads agh, so it must run after this.
		Module1.agh = Math.Sqrt(2.0);
	}

	internal static void InitInverseSqrtTwo()
	{
		Module1.afo = 1.0 / agh;
	}

	internal static unsafe string ToManagedString(std.BaValue* _from_obj)
	{
		return ayg(bas(_from_obj), bqf(_from_obj));
	}

	internal static unsafe string ToStringBa(std.BaValue* str)
	{
		return ToManagedString(str);
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 208-byte object itself is freed after ReleaseIfcImporter
	/// runs. The object is always returned either way.
	/// </summary>
	internal static unsafe void* DeleteIfcImporter(IfcImporter* self, uint flags)
	{
		ReleaseIfcImporter(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 208ul);
		}
		return (void*)self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandle(ProgressItemHandle* handle)
	{
		// The handle slot holds a GCHandle stored as a raw 64-bit value. It is zeroed after Free
		// so that a second free, or a later use, sees an empty slot rather than a stale handle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	internal unsafe static ProgressItemHandle* CopyGcHandle(ProgressItemHandle* self, ProgressItemHandle* source)
	{
		// Allocates a new handle to the same target instead of copying the raw value. Each copy
		// therefore owns its own handle and must free it separately, or the target stays rooted.
		GCHandle sourceHandle = (GCHandle)new IntPtr(*(long*)source);
		IntPtr value = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
		*(long*)self = (long)value.ToPointer();
		return self;
	}

	internal unsafe static ProgressItemHandle* AllocGcHandle(ProgressItemHandle* self, IProgressItem item)
	{
		// The handle keeps the item alive until FreeGcHandle is called on this slot.
		IntPtr value = (IntPtr)GCHandle.Alloc(item);
		*(long*)self = (long)value.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandleGt(LogHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)handle);
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	internal unsafe static LogHandle* CopyGcHandleGt(LogHandle* self, LogHandle* source)
	{
		// Allocates a separate handle to the same logger. Both the source slot and the copy must
		// each be freed.
		GCHandle sourceHandle = (GCHandle)new IntPtr(*(long*)source);
		IntPtr value = (IntPtr)GCHandle.Alloc(sourceHandle.Target);
		*(long*)self = (long)value.ToPointer();
		return self;
	}

	internal unsafe static LogHandle* AllocGcHandleLog(LogHandle* self, ILog log)
	{
		// The handle roots the logger until FreeGcHandleGt releases it.
		IntPtr value = (IntPtr)GCHandle.Alloc(log);
		*(long*)self = (long)value.ToPointer();
		return self;
	}

	internal unsafe static void ClearGv(std.Block24Thirteen* self)
	{
		bqi(self);
	}

	internal unsafe static void ClearGw(std.Block24TwentyThree* self)
	{
		bqk(self);
	}

	internal unsafe static void ClearBa(std.BaValue* self)
	{
		bck(self, 0ul);
	}

	internal unsafe static std.AlignmentInfoAllocator* GetGvBase(std.Block24Thirteen* self)
	{
		return CastToGx((std.AlignmentInfoVectorData*)self);
	}

	internal static unsafe std.AlignmentInfoAllocator* GetGvBaseAlt(std.Block24Thirteen* self)
	{
		return CastToGxAlt((std.AlignmentInfoVectorData*)self);
	}

	internal unsafe static std.CantSegmentAllocator* GetGwBase(std.Block24TwentyThree* self)
	{
		return CastToGy((std.CantSegmentVectorData*)self);
	}

	internal static unsafe std.CantSegmentAllocator* GetGwBaseAlt(std.Block24TwentyThree* self)
	{
		return CastToGyAlt((std.CantSegmentVectorData*)self);
	}

	internal unsafe static std.AlignmentInfoAllocator* CastToGx(std.AlignmentInfoVectorData* data)
	{
		return (std.AlignmentInfoAllocator*)data;
	}

	internal static unsafe std.AlignmentInfoAllocator* CastToGxAlt(std.AlignmentInfoVectorData* data)
	{
		return (std.AlignmentInfoAllocator*)data;
	}

	internal unsafe static void DestroyAlignmentRange(std.Block24Thirteen* self, IfcAlignmentInfo* _First, IfcAlignmentInfo* _Last)
	{
		brf(_First, _Last, GetGvBaseAlt(self));
	}

	internal unsafe static IfcAlignmentInfo* AllocAlignmentInfos(std.AlignmentInfoAllocator* allocator, ulong _Count)
	{
		return (IfcAlignmentInfo*)axe(CheckedByteCount64(_Count));
	}

	internal unsafe static void DeallocAlignmentInfos(std.AlignmentInfoAllocator* allocator, IfcAlignmentInfo* _Ptr, ulong _Count)
	{
		// The shift by 6 multiplies by 64 and must match the byte size requested in
		// AllocAlignmentInfos for the same count.
		axf(_Ptr, _Count << 6);
	}

	internal unsafe static std.CantSegmentAllocator* CastToGy(std.CantSegmentVectorData* data)
	{
		return (std.CantSegmentAllocator*)data;
	}

	internal static unsafe std.CantSegmentAllocator* CastToGyAlt(std.CantSegmentVectorData* data)
	{
		return (std.CantSegmentAllocator*)data;
	}

	internal unsafe static void DestroyRangeHb(std.Block24TwentyThree* self, std.CantSegment* _First, std.CantSegment* _Last)
	{
		brg(_First, _Last, GetGwBaseAlt(self));
	}

	internal unsafe static std.CantSegment* AllocHbArray(std.CantSegmentAllocator* allocator, ulong _Count)
	{
		return (std.CantSegment*)axe(CheckedByteCount56(_Count));
	}

	internal unsafe static void DeallocHbArray(std.CantSegmentAllocator* allocator, std.CantSegment* _Ptr, ulong _Count)
	{
		// This byte size must match the one computed by CheckedByteCount56 when the block was
		// allocated.
		axf(_Ptr, _Count * 56);
	}

	internal unsafe static std.StringPointer* IdentityBb(std.StringPointer* _Val)
	{
		return _Val;
	}

	internal unsafe static std.StringPointer* IdentityBbAlt(std.StringPointer* _Val)
	{
		return _Val;
	}

	internal unsafe static std.BaValue* IdentityBaAlt(std.BaValue* _Val)
	{
		return _Val;
	}

	internal unsafe static std.BaValue* IdentityBaAlt2(std.BaValue* _Val)
	{
		return _Val;
	}

	internal unsafe static void NoopAssignCa(std.FirstStringPair* _Left, std.FirstStringPair* _Right)
	{
	}

	internal unsafe static void DestroyAssignCa(std.FirstStringPair* _Left, std.FirstStringPair* _Right)
	{
		bfm(_Right);
	}

	internal unsafe static void NoopAssignCb(std.SecondStringPair* _Left, std.SecondStringPair* _Right)
	{
	}

	internal unsafe static void DestroyAssignCb(std.SecondStringPair* _Left, std.SecondStringPair* _Right)
	{
		bfp(_Right);
	}

	internal static ulong CheckedByteCount56(ulong _Count)
	{
		if (_Count > 329406144173384850L)
		{
			auw();
		}
		return _Count * 56;
	}

	internal unsafe static IfcAlignmentInfo* IdentityAlignmentInfo(IfcAlignmentInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.CantSegment* IdentityHb(std.CantSegment* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static IfcAlignmentInfo* IdentityAlignmentInfoAlt(IfcAlignmentInfo* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DeallocAlignmentInfo(std.AlignmentInfoAllocator* allocator, IfcAlignmentInfo* _Ptr)
	{
		DeleteAlignmentInfo(_Ptr, 0u);
	}

	internal unsafe static std.CantSegment* IdentityHbAlt(std.CantSegment* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DeallocHb(std.CantSegmentAllocator* allocator, std.CantSegment* _Ptr)
	{
		DeleteHb(_Ptr, 0u);
	}

	internal unsafe static void* DeleteAlignmentInfo(IfcAlignmentInfo* self, uint flags)
	{
		bpu(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 64ul);
		}
		return (void*)self;
	}

	internal unsafe static void* DeleteHb(std.CantSegment* self, uint flags)
	{
		brq(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 56ul);
		}
		return (void*)self;
	}

	internal unsafe static void ClearHc(std.BaHolder* self)
	{
		avw((std.BaValue*)self);
	}

	internal unsafe static ulong GrowGvCapacity(std.Block24Thirteen* self, ulong _Newsize)
	{
		// Grows capacity by 1.5×, but falls back to exactly the requested size when 1.5× would
		// pass the maximum size or still be too small. Example: old capacity 10 and new size 12
		// gives 15, while a new size of 20 gives 20.
		ulong oldCapacity = bse(self);
		ulong half = oldCapacity >> 1;
		// Written as old > max − half instead of old + half > max so the check itself cannot
		// overflow.
		if (oldCapacity > bsa(self) - half)
		{
			return _Newsize;
		}
		ulong geometric = half + oldCapacity;
		if (geometric < _Newsize)
		{
			return _Newsize;
		}
		return geometric;
	}

	internal unsafe static ulong GrowGwCapacity(std.Block24TwentyThree* self, ulong _Newsize)
	{
		ulong oldCapacity = bsg(self);
		ulong half = oldCapacity >> 1;
		if (oldCapacity > bsd(self) - half)
		{
			return _Newsize;
		}
		ulong geometric = half + oldCapacity;
		if (geometric < _Newsize)
		{
			return _Newsize;
		}
		return geometric;
	}

	/// <summary>
	/// Must stay equal to the limit in CheckedByteCount64 so that growth never asks for more than
	/// the allocator accepts.
	/// </summary>
	internal unsafe static ulong MaxSizeGx(std.AlignmentInfoAllocator* allocator)
	{
		return 288230376151711743L;
	}

	/// <summary>
	/// Must stay equal to the limit in CheckedByteCount56.
	/// </summary>
	internal unsafe static ulong MaxSizeGy(std.CantSegmentAllocator* allocator)
	{
		return 329406144173384850L;
	}

	internal static ulong CheckedByteCount48(ulong _Count)
	{
		if (_Count > 384307168202282325L)
		{
			auw();
		}
		return _Count * 48;
	}

	internal unsafe static std.CantSegmentIterator* CastToHf(std.CantSegment* segment)
	{
		return (std.CantSegmentIterator*)segment;
	}

	internal unsafe static std.CantSegmentConstIterator* CastToHg(std.CantSegmentIterator* iterator)
	{
		return (std.CantSegmentConstIterator*)iterator;
	}

	internal unsafe static std.CantSegmentRawIterator* CastToHh(std.CantSegmentConstIterator* iterator)
	{
		return (std.CantSegmentRawIterator*)iterator;
	}

	internal unsafe static std.PairValue* CastToBd(std.CantSegmentRawIterator* iterator)
	{
		return (std.PairValue*)iterator;
	}

	internal static void InitSqrtTwoAlt()
	{
		Module1.ahb = Math.Sqrt(2.0);
	}

	internal static void InitInverseSqrtTwoAlt()
	{
		Module1.agz = 1.0 / ahb;
	}

	internal static unsafe string PtrToStringUni(char* str)
	{
		// Reads a null-terminated UTF-16 string. A null pointer yields null.
		return Marshal.PtrToStringUni(ToIntPtr(str));
	}

	internal unsafe static string PtrToStringUniAlt(char* str)
	{
		return PtrToStringUni(str);
	}

	internal static unsafe string ToStringBb(std.StringPointer* str)
	{
		return PtrToStringUniAlt(GetCharPtr(str));
	}

	internal unsafe static void* DeleteIfcImportOptions(IfcImportOptions* self, uint flags)
	{
		ReleaseIfcImportOptions(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 224ul);
		}
		return (void*)self;
	}

	internal unsafe static void* DeleteIfcFileInfo(IfcFileInfor* self, uint flags)
	{
		bpv(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 128ul);
		}
		return (void*)self;
	}

	internal unsafe static IfcAlignmentInfo* GetAlignmentInfoAt(std.Block24Thirteen* self, ulong _Pos)
	{
		// The first word of the vector holds the pointer to the first element, and elements are 64
		// bytes apart. No bounds check is made, so _Pos must be below the size.
		return (IfcAlignmentInfo*)((long)(_Pos * 64ul) + *(long*)self);
	}

	internal unsafe static std.CantSegment* GetHbAt(std.Block24TwentyThree* self, ulong _Pos)
	{
		// Elements are 56 bytes apart from the first-element pointer stored in the first word. No
		// bounds check is made.
		return (std.CantSegment*)((long)(_Pos * 56ul) + *(long*)self);
	}

	internal unsafe static char* GetCharPtr(std.StringPointer* self)
	{
		return bci((std.WideStringData*)self);
	}

	internal static unsafe IntPtr ToIntPtr(char* pointer)
	{
		return (nint)pointer;
	}

	internal unsafe static std.MetadataEntry* ConstructHlFromDoubles(std.MetadataEntry* self, std.BaValue* name, double* first, double* second, double* third)
	{
		btb(self, name, first, second, third);
		return self;
	}

	internal unsafe static std.MetadataEntryBase* CastToHm(std.MetadataEntry* entry)
	{
		return (std.MetadataEntryBase*)entry;
	}

	internal unsafe static std.MetadataEntryCore* CastToHn(std.MetadataEntryBase* entry)
	{
		return (std.MetadataEntryCore*)entry;
	}

	internal unsafe static std.MetadataEntryRoot* CastToHo(std.MetadataEntryCore* entry)
	{
		return (std.MetadataEntryRoot*)entry;
	}

	internal unsafe static double* IdentityDoublePtr(double* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.StringNodeReference* ConstructHpFromBa(std.StringNodeReference* self, std.BaValue* _Arg)
	{
		*(long*)self = (long)bfc(_Arg);
		return self;
	}

	internal unsafe static std.PairValue* CastToBdFromHo(std.MetadataEntryRoot* entry)
	{
		return (std.PairValue*)entry;
	}

	internal unsafe static std.DoubleReference* ConstructHqFromDouble(std.DoubleReference* self, double* _Arg)
	{
		*(long*)self = (long)IdentityDoublePtr(_Arg);
		return self;
	}

	internal static void InitSqrtTwoHf()
	{
		Module1.ahf = Math.Sqrt(2.0);
	}

	internal static void InitInverseSqrtTwoHf()
	{
		Module1.ahd = 1.0 / ahf;
	}

	internal static void InitSqrtTwoHl()
	{
		Module1.ahl = Math.Sqrt(2.0);
	}

	internal static void InitInverseSqrtTwoHl()
	{
		Module1.ahj = 1.0 / ahl;
	}

	internal static unsafe void* DeleteTeklaImporter(TeklaImporterImpl* self, uint flags)
	{
		bvy(self);
		if ((flags & 1) != 0)
		{
			delete((void*)self, 984ul);
		}
		return (void*)self;
	}

	internal static double AbsoluteValue(double _Xx)
	{
		return Math.Abs(_Xx);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReadWideChar(char* _Wchar, _iobuf* _File)
	{
		ushort c = fgetwc(_File);
		// 65535 is WEOF, meaning end of file or a read error. In that case *_Wchar is left
		// unchanged.
		if (c == 65535)
		{
			return false;
		}
		*(ushort*)_Wchar = c;
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WriteWideChar([MarshalAs(UnmanagedType.U2)] char _Wchar, _iobuf* _File)
	{
		int result;
		// WEOF from the write means failure.
		if (WriteWideChar2(_Wchar, _File) == 65535)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UngetWideChar(char* _Wchar, _iobuf* _File)
	{
		int result;
		// Returns false when ungetwc reports WEOF, meaning the character could not be pushed back.
		if (ungetwc(*(ushort*)_Wchar, _File) == 65535)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	internal static void InitSqrtTwoAob()
	{
		Module1.aob = Math.Sqrt(2.0);
	}

	internal static void InitInverseSqrtTwoAlf()
	{
		Module1.alf = 1.0 / aob;
	}

	internal unsafe static void DestroyJj(std.Block64Three* self)
	{
		bvn((std.TreeNodeOne*)self);
	}

	internal unsafe static void DestroyJk(std.Block64Eight* self)
	{
		bvo((std.TreeNodeTwo*)self);
	}

	internal unsafe static void DestroyJl(std.Block64Nine* self)
	{
		bvp((std.TreeNodeThree*)self);
	}

	internal unsafe static void DestroyJm(std.Block64Ten* self)
	{
		bvq((std.TreeNodeFour*)self);
	}

	internal unsafe static void DestroyJn(std.Block64Eleven* self)
	{
		bvr((std.TreeNodeFive*)self);
	}

	internal unsafe static void DestroyJo(std.Block64Six* self)
	{
		bvs((std.TreeNodeSix*)self);
	}

	internal unsafe static void DestroyJp(std.Block64One* self)
	{
		bvt((std.TreeNodeSeven*)self);
	}

	internal unsafe static void DestroyJq(std.Block64Twelve* self)
	{
		bvu((std.TreeNodeEight*)self);
	}

	internal unsafe static void DestroyJr(std.Block64Four* self)
	{
		bvv((std.TreeNodeNine*)self);
	}

	internal unsafe static void DestroyJs(std.Block64Five* self)
	{
		bvw((std.TreeNodeTen*)self);
	}

	internal unsafe static void DestroyJt(std.Block64Two* self)
	{
		bvx((std.TreeNodeEleven*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NearlyEqualRadii(double a, double b, double tolerance)
	{
		// Two radii within 0.005 of each other count as equal, so ComputeSqrtRadiusLength never
		// divides by a difference smaller than this. The tolerance parameter is not read.
		return Math.Abs(a - b) <= 0.005;
	}

	/// <summary>
	/// Returns the square root of the magnitude of the clothoid constant (A² = R·L) for a
	/// transition segment, or 0 when the two end radii are treated as equal, which marks a segment
	/// with no transition.
	/// </summary>
	internal static double ComputeSqrtRadiusLength(double startRadius, double endRadius, double length)
	{
		// The third argument is ignored by NearlyEqualRadii; the 0.005 tolerance is fixed inside
		// it, so changing this argument has no effect.
		if (NearlyEqualRadii(startRadius, endRadius, 0.005))
		{
			return 0.0;
		}
		double product;
		// A radius of exactly 0 marks a straight end, so the curve runs from infinite radius to
		// the other radius and A² is that radius times the length. Example: end radius 400, length
		// 100 gives A² = 40000 and a result of 200.
		if (startRadius == 0.0)
		{
			product = endRadius * length;
		}
		else if (endRadius == 0.0)
		{
			product = startRadius * length;
		}
		else
		{
			// Both ends are curved, so the segment is treated as part of a longer spiral whose
			// straight point lies off the segment: A² = R1·R2·L / (R2 − R1). Example: R1 = 200, R2
			// = 400, L = 50 gives 200·400·50 / 200 = 20000 and a result of about 141.4.
			product = startRadius * endRadius * length / (endRadius - startRadius);
		}
		// The sign of A² depends on the turn direction and on whether the radius grows or shrinks
		// along the segment, so only its magnitude is used. Without the absolute value, Math.Sqrt
		// would return NaN for negative products.
		return Math.Sqrt(AbsoluteValue(product));
	}

	internal unsafe static void DestroyKg(stdext.Block64Seven* self)
	{
		bwq((std.CharCtypePointer*)self);
	}

	internal unsafe static void DestroyKh(std.WideCtypeHolder* self)
	{
		bwr((std.WideCtypePointer*)self);
	}

	internal unsafe static void DestroyKi(std.CodecvtHolder* self)
	{
		caf((std.OfVectorBase*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NearlyEqualIm(ToleranceComparerFirst* comparer, double left, double right)
	{
		int result;
		// Values closer than 0.001 are treated as equal. The bound is strict, so a difference of
		// exactly 0.001 is unequal.
		if (AbsoluteValue(left - right) < 0.001)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NearlyEqualIo(ToleranceComparerSecond* comparer, double left, double right)
	{
		int result;
		if (AbsoluteValue(left - right) < 0.001)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NearlyEqualIp(ToleranceComparerThird* comparer, double left, double right)
	{
		int result;
		if (AbsoluteValue(left - right) < 0.001)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static std.WideCharRange* NormalizeIu(std.WideCharRange* self)
	{
		cir((std.WideCharCursor*)self);
		return self;
	}

	internal unsafe static std.PairHolderKs* GetIuRange(std.WideCharRange* self)
	{
		return KtOffset((std.WideCharCursor*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualKt(std.WideCharCursor* self, std.WideCharCursor* _Right)
	{
		return !KtEquals(self, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualKu(std.ContainerCursor* self, std.ContainerCursor* _Right)
	{
		// cit runs before the pointer comparison and is given both cursors. Equality is decided
		// only by the first word of each cursor.
		cit(self, _Right);
		return *(long*)self == *(long*)_Right;
	}

	internal unsafe static std.ElementCursor* CopyKrToIj(std.Block24TwentyTwo* self, std.ElementCursor* target)
	{
		chf(target, *(long*)self, (std._Container_base0*)ReturnUl((std.ContainerProxy*)self));
		return target;
	}

	internal unsafe static void AssignKrFromBb(std.Block24TwentyTwo* self, std.StringPointer* _Val)
	{
		byf(self, ForwardBb(_Val));
	}

	internal unsafe static void ClearKr(std.Block24TwentyTwo* self)
	{
		ciy(self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualKv(std.KeyCursor* self, std.KeyCursor* _Right)
	{
		return !KvEquals(self, _Right);
	}

	internal unsafe static std.PairHolderKx* GetKwRange(std.KeyRangeSource* self)
	{
		return cip(cjb(self));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualKy(std.ValueCursor* self, std.ValueCursor* _Right)
	{
		return !KyEquals(self, _Right);
	}

	internal unsafe static std.IndexedGeometryRange* GetKqRange(std.Block24Fourteen* self)
	{
		return cjd((std.IndexedGeometryVectorData*)self);
	}

	internal unsafe static void DestroyIndexedGeometryRange(std.Block24Fourteen* self, IndexedGeometry** _First, IndexedGeometry** _Last)
	{
	}

	internal unsafe static IndexedGeometry** GetIndexedGeometryAt(std.Block24Fourteen* self, ulong _Pos)
	{
		// The vector stores 8-byte pointers to IndexedGeometry, not the objects themselves. No
		// bounds check is made.
		return (IndexedGeometry**)((long)(_Pos * 8ul) + *(long*)self);
	}

	internal unsafe static void ReserveIndexedGeometry(std.Block24Fourteen* self, ulong _Newcapacity)
	{
		// Never shrinks. Only a request above the current capacity reallocates, and a request
		// above the maximum size goes to cje instead.
		if (_Newcapacity > cjg(self))
		{
			if (_Newcapacity > cjh(self))
			{
				cje();
			}
			cji(self, _Newcapacity);
		}
	}

	internal unsafe static void ShrinkKq(std.Block24Fourteen* self)
	{
		cjf(self);
	}

	internal unsafe static std.PairHolderLb* GetLaRange(std.PairRangeSource* self)
	{
		return cio(cjj(self));
	}
}
