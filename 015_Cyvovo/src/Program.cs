/*
 * Helpers for reading, writing and managing native memory through raw pointers, mostly by
 * reinterpreting one struct address as another and by reading or writing the 8-byte pointer slot
 * at its start. Allocation and release work in fixed element sizes: 8, 16, 24, 32, 48 and 64
 * bytes. Objects are built in memory that is already allocated through PlacementNew and torn down
 * by destroy helpers that free only when a flag bit is set. The deque-backed progress stack, the
 * polyline vector growth rule and the int tree all route through cast helpers, because each
 * container's allocator, base and head share the container's own address. Also here: a UTF-8
 * length query, native string conversion, feature lookup by id, and paired √2 and 1/√2
 * initializers whose call order matters.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{

    /// <summary>
    /// The pair's address is returned unchanged as its allocator part. No offset is added, so the
    /// allocator is taken to start at the first byte of the pair.
    /// </summary>
    internal static unsafe NativeLayout.NativeStringAllocator* CastToBokPointer(NativeLayout.NativeStringAllocatorPair* r)
    {
        NativeLayout.NativeStringAllocator* retval;
        NativeLayout.NativeStringAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.NativeStringAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Copies the long at _Val into the first eight bytes of r and returns r so the call can be
    /// chained. Neither pointer is checked.
    /// </summary>
    internal static unsafe NativeLayout.chrono.DurationTicks* StoreLongValue(NativeLayout.chrono.DurationTicks* r, long* _Val)
    {
        NativeLayout.chrono.DurationTicks* retval;
        *((long*)r) = *_Val;
        retval = r;
        return retval;
    }

    /// <summary>
    /// Destroys the string at _Ptr without freeing its storage. The flag 0 has bit 0 clear, so
    /// DestroyAndFree skips the delete. The allocator argument is not read.
    /// </summary>
    internal static unsafe void ReleaseNodeBuffer(NativeLayout.NativeStringAllocator* __unnamed000, NativeLayout.NativeString* _Ptr)
    {
        DestroyAndFree(_Ptr, 0U);
    }

    /// <summary>
    /// DestroyNativeString always runs first, and the 32-byte delete happens only when bit 0 of A_0
    /// is set. For example, A_0 = 1 or 3 frees the memory, while 0 or 2 only destroys. The input
    /// address is returned in every case, including after it was freed, so a caller that passed bit
    /// 0 must not dereference the result.
    /// </summary>
    internal static unsafe void* DestroyAndFree(NativeLayout.NativeString* r, uint A_0)
    {
        void* retval;
        void* __PInvoke_temp_retval;
        DestroyNativeString(r);
        if ((A_0 & 1U) != 0U)
        {
            // The 32 here matches the 32 bytes that ConstructAtAddress passes to PlacementNew for
            // the same string type.
            delete((void*) r, ((ulong) 32));
        }
        __PInvoke_temp_retval = (void*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Identity pass-through: the same string address comes back.
    /// </summary>
    internal static unsafe NativeLayout.NativeString* CopyPointer(NativeLayout.NativeString* _Ptr)
    {
        NativeLayout.NativeString* retval;
        NativeLayout.NativeString* __PInvoke_temp_retval;
        __PInvoke_temp_retval = _Ptr;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Builds a copy of r in the 32 bytes at _Ptr. That memory must already be allocated and must
    /// not hold a live string, because nothing at _Ptr is destroyed before the copy is constructed.
    /// </summary>
    internal static unsafe void ConstructAtAddress(NativeLayout.NativeStringAllocator* __unnamed000, NativeLayout.NativeString* _Ptr, NativeLayout.NativeString* r)
    {
        CopyConstructNativeString(((NativeLayout.NativeString*) PlacementNew(((ulong) 32), (void*) _Ptr)), PassThroughDrPointer(r));
    }

    /// <summary>
    /// Stores √2 ≈ 1.41421356. InitInverseLzv reads this field, so this call must come first.
    /// </summary>
    internal static void InitSqrtTwoLzz()
    {
        SqrtTwoLzz = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Gives 1.0 / 1.41421356 ≈ 0.70710678 when InitSqrtTwoLzz has already run. Called earlier, the
    /// division uses whatever SqrtTwoLzz holds at that moment.
    /// </summary>
    internal static void InitInverseLzv()
    {
        InverseLzv = 1.0 / SqrtTwoLzz;
    }

    /// <summary>
    /// Empty body: the generator, attributes and attribute types are left as they are.
    /// </summary>
    internal static unsafe void InitFillVolumeAttributes(Cyvovo.Novapoint.Core.Modeler.Quantity.MultiCutFillFeatureVolumeOutputGenerator* r, nvdb.AttributeSet* attributes, nvdb.AttributeTypeSet* attributeTypes)
    {
    }

    /// <summary>
    /// Fills SqrtTwoMav, which InitInverseMaq divides by, so run this one first.
    /// </summary>
    internal static void InitSqrtTwoMav()
    {
        SqrtTwoMav = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Produces ≈ 0.70710678 only after SqrtTwoMav has been set by InitSqrtTwoMav.
    /// </summary>
    internal static void InitInverseMaq()
    {
        InverseMaq = 1.0 / SqrtTwoMav;
    }

    /// <summary>
    /// First half of a pair: InitInverseMbe derives its value from SqrtTwoMbi.
    /// </summary>
    internal static void InitSqrtTwoMbi()
    {
        SqrtTwoMbi = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Reciprocal of SqrtTwoMbi, so it depends on InitSqrtTwoMbi having run earlier.
    /// </summary>
    internal static void InitInverseMbe()
    {
        InverseMbe = 1.0 / SqrtTwoMbi;
    }

    /// <summary>
    /// Zeroes the first eight bytes, the container base's leading pointer slot, and returns r for
    /// chaining.
    /// </summary>
    internal static unsafe NativeLayout._Container_base12* ClearContainerBase(NativeLayout._Container_base12* r)
    {
        NativeLayout._Container_base12* retval;
        *((long*)r) = 0L;
        retval = r;
        return retval;
    }

    /// <summary>
    /// Empty body. ClearContainerOfBqh routes through this, so that call changes no state.
    /// </summary>
    internal static unsafe void ResetContainerBase(NativeLayout._Container_base12* r)
    {
    }

    internal static void InitSqrtTwoMbv()
    {
        SqrtTwoMbv = Math.Sqrt(2.0);
    }

    internal static void InitInverseMbr()
    {
        InverseMbr = 1.0 / SqrtTwoMbv;
    }

    /// <summary>
    /// The stack and its deque share one address. The deque is initialized in place, and the stack
    /// pointer is returned for chaining.
    /// </summary>
    internal static unsafe NativeLayout.ProgressStack* InitBqfHeader(NativeLayout.ProgressStack* r)
    {
        NativeLayout.ProgressStack* retval;
        InitProgressDeque((NativeLayout.ProgressDeque*) r);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Counterpart of InitBqfHeader. It tears down the deque at the same address, so it belongs
    /// once per initialized stack.
    /// </summary>
    internal static unsafe void DestroyBqfHeader(NativeLayout.ProgressStack* r)
    {
        DestroyProgressDeque((NativeLayout.ProgressDeque*) r);
    }

    /// <summary>
    /// Moves the iterator back by one 8-byte element through StepBackEight. For example, a stored
    /// address of 1000 becomes 992.
    /// </summary>
    internal static unsafe NativeLayout.ProgressIterator* StepBackBqg(NativeLayout.ProgressIterator* r)
    {
        NativeLayout.ProgressIterator* retval;
        StepBackEight((NativeLayout.NativeBlock8Bytes57*) r);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Delegates to PopProgressDeque on the same address, so the stack's top is the deque's back
    /// element.
    /// </summary>
    internal static unsafe void ResetBqfState(NativeLayout.ProgressStack* r)
    {
        PopProgressDeque((NativeLayout.ProgressDeque*) r);
    }

    /// <summary>
    /// Replaces the stack contents by calling ReassignStateProgress, which clears the deque and
    /// then appends _Val.
    /// </summary>
    internal static unsafe void AssignStateProgress(NativeLayout.ProgressStack* r, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Val)
    {
        ReassignStateProgress((NativeLayout.ProgressDeque*) r, _Val);
    }

    /// <summary>
    /// Reads the top through GetBackProgress. The stack's top is therefore the last element of the
    /// underlying deque.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* GetStateProgress(NativeLayout.ProgressStack* r)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* retval;
        retval = GetBackProgress((NativeLayout.ProgressDeque*) r);
        return retval;
    }

    /// <summary>
    /// Reinterprets the deque address as its container base; both start at the same byte.
    /// </summary>
    internal static unsafe NativeLayout.ProgressContainerBase* CastToBqj(NativeLayout.ProgressDeque* r)
    {
        NativeLayout.ProgressContainerBase* retval;
        NativeLayout.ProgressContainerBase* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.ProgressContainerBase*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Reaches the allocator by viewing the deque as its compressed pair, whose allocator sits at
    /// offset zero.
    /// </summary>
    internal static unsafe NativeLayout.ProgressAllocator* GetBqkFromBqh(NativeLayout.ProgressDeque* r)
    {
        NativeLayout.ProgressAllocator* retval;
        retval = CastToBqk((NativeLayout.ProgressCompressedPair*) r);
        return retval;
    }

    /// <summary>
    /// The clear runs before the append, so _Val ends up as the back element that GetStateProgress
    /// later returns.
    /// </summary>
    internal static unsafe void ReassignStateProgress(NativeLayout.ProgressDeque* r, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Val)
    {
        // Goes through ResetContainerBase, whose body is empty, so in this code only the append
        // that follows changes the deque.
        ClearContainerOfBqh(r);
        EmplaceBackProgress(r, _Val);
    }

    /// <summary>
    /// Subtracts 8 from the stored address, which is one double or one pointer back. For example,
    /// 1000 becomes 992. Nothing checks whether the new address is still inside the storage.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes57* StepBackEight(NativeLayout.NativeBlock8Bytes57* r)
    {
        NativeLayout.NativeBlock8Bytes57* retval;
        *((long*) r) = *((long*) r) - 8L;
        retval = r;
        return retval;
    }

    /// <summary>
    /// Reads the first eight bytes back as a double address. StepBackEight moves this same slot one
    /// double at a time.
    /// </summary>
    internal static unsafe double* DerefDoublePointer(NativeLayout.NativeBlock8Bytes57* r)
    {
        double* retval;
        retval = (double*) *((long*) r);
        return retval;
    }

    /// <summary>
    /// Writes the element address into the first slot, then records _Pvector as the owner through
    /// SetIteratorContainer on the same object.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes57* InitIteratorWithContainer(NativeLayout.NativeBlock8Bytes57* r, double* _Parg, NativeLayout._Container_base0* _Pvector)
    {
        NativeLayout.NativeBlock8Bytes57* retval;
        *((long*) r) = (long) _Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*) r, (void*) _Pvector);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Treats r as a 24-byte block whose first eight bytes hold a double address. That address
    /// becomes the iterator position, r itself is recorded as the owning container, and the
    /// iterator is written into s.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes57* CopyIteratorFromEg(NativeLayout.DoubleNode* r, NativeLayout.NativeBlock8Bytes57* s)
    {
        NativeLayout.NativeBlock8Bytes57* retval;
        NativeLayout.NativeBlock24Bytes131* t;
        t = (NativeLayout.NativeBlock24Bytes131*) r;
        InitIteratorWithContainer(s, (double*) *((long*) t), ((NativeLayout._Container_base0*) CopyLoPointer(t)));
        retval = s;
        return retval;
    }

    /// <summary>
    /// Dereferences through the iterator base at the same address. The result points at the element
    /// the iterator currently designates.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* GetProgressFromBql(NativeLayout.ProgressDequeIterator* r)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* retval;
        retval = DerefProgressIterator((NativeLayout.ProgressDequeIteratorBase*) r);
        return retval;
    }

    /// <summary>
    /// Identity cast: the compressed pair's first member is the allocator, so no offset is applied.
    /// </summary>
    internal static unsafe NativeLayout.ProgressAllocator* CastToBqk(NativeLayout.ProgressCompressedPair* r)
    {
        NativeLayout.ProgressAllocator* retval;
        NativeLayout.ProgressAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.ProgressAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Hands the deque's container-base view to ResetContainerBase.
    /// </summary>
    internal static unsafe void ClearContainerOfBqh(NativeLayout.ProgressDeque* r)
    {
        ResetContainerBase(((NativeLayout._Container_base12*) CastToBqj(r)));
    }

    /// <summary>
    /// Delegates to GetBlockIndex on the container-base view, which maps the element offset _Off to
    /// a block index.
    /// </summary>
    internal static unsafe ulong OffsetFromBqh(NativeLayout.ProgressDeque* r, ulong _Off)
    {
        ulong retval;
        retval = GetBlockIndex(CastBqhToBqj(r), _Off);
        return retval;
    }

    /// <summary>
    /// Marshalled as a single byte (U1): 1 when the deque holds no elements, 0 otherwise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyBqh(NativeLayout.ProgressDeque* r)
    {
        bool retval;
        bool __PInvoke_temp_retval;
        int __PInvoke_temp_preval;
        // Reads the 8-byte size slot through GetProgressSize. Only a size of exactly zero counts
        // as empty.
        if (*((long*) GetProgressSize(r)) == 0L)
        {
            __PInvoke_temp_preval = 1;
        }
        else
        {
            __PInvoke_temp_preval = 0;
        }
        // Turns the int flag into a bool; 1 becomes true and 0 becomes false.
        __PInvoke_temp_retval = (__PInvoke_temp_preval != 0);
        retval = __PInvoke_temp_retval;
        return retval;
    }

    internal static unsafe NativeLayout.ProgressDequeIterator* ComputeEndIterator(NativeLayout.ProgressDeque* r, NativeLayout.ProgressDequeIterator* s)
    {
        NativeLayout.ProgressDequeIterator* retval;
        // The end position is offset plus count. For example, offset 5 with count 3 puts the
        // iterator at position 8, one past the last element at 7. The sum is formed as a long and
        // then cast to ulong.
        InitBqlRange(s, ((ulong) (*((long*) GetProgressOffset(r)) + *((long*) GetProgressCount(r)))), ((NativeLayout._Container_base12*) CopyBqjPointer(CastToBqj(r))));
        retval = s;
        return retval;
    }

    /// <summary>
    /// Frees _Count pointer slots of 8 bytes each; for example, 4 slots release 32 bytes. The count
    /// must match the one used for the allocation.
    /// </summary>
    internal static unsafe void DeallocateProgressPointers(NativeLayout.ProgressPointerAllocator* r, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _Ptr, ulong _Count)
    {
        DeallocateBytes(((void*) _Ptr), (_Count * ((ulong) 8)));
    }

    /// <summary>
    /// Frees _Count StateProgress elements of 24 bytes each; for example, 2 elements release 48
    /// bytes.
    /// </summary>
    internal static unsafe void DeallocateProgressBlock(NativeLayout.ProgressAllocator* r, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Ptr, ulong _Count)
    {
        DeallocateBytes(((void*) _Ptr), (_Count * ((ulong) 24)));
    }

    /// <summary>
    /// Initializes the iterator base in place with position A_0 and owning container A_1, then
    /// returns r.
    /// </summary>
    internal static unsafe NativeLayout.ProgressDequeIterator* InitBqlRange(NativeLayout.ProgressDequeIterator* r, ulong A_0, NativeLayout._Container_base12* A_1)
    {
        NativeLayout.ProgressDequeIterator* retval;
        InitProgressIteratorBase((NativeLayout.ProgressDequeIteratorBase*) r, A_0, A_1);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Moves the iterator by a signed amount, so a negative _Off steps backward.
    /// </summary>
    internal static unsafe NativeLayout.ProgressDequeIterator* OffsetBql(NativeLayout.ProgressDequeIterator* r, long _Off)
    {
        NativeLayout.ProgressDequeIterator* retval;
        AdvanceProgressIteratorBase((NativeLayout.ProgressDequeIteratorBase*) r, _Off);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Same reinterpretation as CastToBqj: the container base starts at the deque's first byte.
    /// </summary>
    internal static unsafe NativeLayout.ProgressContainerBase* CastBqhToBqj(NativeLayout.ProgressDeque* r)
    {
        NativeLayout.ProgressContainerBase* retval;
        NativeLayout.ProgressContainerBase* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.ProgressContainerBase*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Returns the inverse of EqualProgressIterator, marshalled as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualBqg(NativeLayout.ProgressIterator* _Left, NativeLayout.ProgressIterator* _Right)
    {
        bool retval;
        int __PInvoke_temp_preval;
        if (!EqualProgressIterator(_Left, _Right))
        {
            __PInvoke_temp_preval = 1;
        }
        else
        {
            __PInvoke_temp_preval = 0;
        }
        retval = (__PInvoke_temp_preval != 0);
        return retval;
    }

    /// <summary>
    /// Converting one allocator to another hands back r; A_0 is not read.
    /// </summary>
    internal static unsafe NativeLayout.ContainerProxyAllocator* ReturnBqpRef(NativeLayout.ContainerProxyAllocator* r, NativeLayout.ProgressAllocator* A_0)
    {
        NativeLayout.ContainerProxyAllocator* retval;
        retval = r;
        return retval;
    }

    /// <summary>
    /// Exchanges the slot's value: the old pointer is read before the overwrite and then returned.
    /// For example, a slot holding P with _New_val pointing at Q ends up holding Q, and P is
    /// returned. The slot that _New_val points at is left as it was.
    /// </summary>
    internal static unsafe NativeLayout._Container_proxy* SwapContainerProxy(NativeLayout._Container_proxy** _Val, void** _New_val)
    {
        NativeLayout._Container_proxy* retval;
        NativeLayout._Container_proxy* _Temp;
        NativeLayout._Container_proxy* _Ret;
        _Temp = (NativeLayout._Container_proxy*) *((long*) _Val);
        *((long*) _Val) = *((long*) _New_val);
        _Ret = _Temp;
        retval = _Ret;
        return retval;
    }

    /// <summary>
    /// Releases a single proxy through DeallocateProxyArray, which fixes the count at one.
    /// </summary>
    internal static unsafe void DeallocateProxy(NativeLayout.ContainerProxyAllocator* _Al, NativeLayout._Container_proxy* _Ptr)
    {
        DeallocateProxyArray(_Al, _Ptr);
    }

    /// <summary>
    /// The allocator and the container base both live at r. ReturnBqkRef only returns its argument,
    /// so the real work is the container-base initialization that follows.
    /// </summary>
    internal static unsafe NativeLayout.ProgressCompressedPair* ConstructZeroArgs(NativeLayout.ProgressCompressedPair* r, NativeLayout._Zero_then_variadic_args_t A_0)
    {
        NativeLayout.ProgressCompressedPair* retval;
        ReturnBqkRef((NativeLayout.ProgressAllocator*) r);
        InitProgressContainerBase((NativeLayout.ProgressContainerBase*) r);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Identity pass-through for an 8-byte block address.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes57* CopyBc(NativeLayout.NativeBlock8Bytes57* _Arg)
    {
        NativeLayout.NativeBlock8Bytes57* retval;
        NativeLayout.NativeBlock8Bytes57* __PInvoke_temp_retval;
        __PInvoke_temp_retval = _Arg;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Returns r unchanged; the source allocator A_0 is not read.
    /// </summary>
    internal static unsafe NativeLayout.ProgressPointerAllocator* ReturnBqnRef(NativeLayout.ProgressPointerAllocator* r, NativeLayout.ProgressAllocator* A_0)
    {
        NativeLayout.ProgressPointerAllocator* retval;
        retval = r;
        return retval;
    }

    /// <summary>
    /// Destroying a stored pointer does nothing, and the StateProgress it points to is not touched.
    /// </summary>
    internal static unsafe void NoOpDestroyProgressPointer(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _Obj)
    {
    }

    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* CopyProgressPointer(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Ptr)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* retval;
        retval = _Ptr;
        return retval;
    }

    /// <summary>
    /// Empty body: elements released through this path run no teardown.
    /// </summary>
    internal static unsafe void NoOpDestroyProgress(NativeLayout.ProgressAllocator* __unnamed000, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Ptr)
    {
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes131* CopyLoPointer(NativeLayout.NativeBlock24Bytes131* _Val)
    {
        NativeLayout.NativeBlock24Bytes131* retval;
        retval = _Val;
        return retval;
    }

    internal static unsafe NativeLayout.ProgressContainerBase* CopyBqjPointer(NativeLayout.ProgressContainerBase* _Val)
    {
        NativeLayout.ProgressContainerBase* retval;
        retval = _Val;
        return retval;
    }

    /// <summary>
    /// The byte count comes from CalculatePointerMaxCount(_Count) and is passed to AllocateBytes2
    /// as is.
    /// </summary>
    internal static unsafe NativeLayout._Container_proxy* AllocateProxyArray(NativeLayout.ContainerProxyAllocator* r, ulong _Count)
    {
        NativeLayout._Container_proxy* retval;
        retval = ((NativeLayout._Container_proxy*) AllocateBytes2(CalculatePointerMaxCount(_Count)));
        return retval;
    }

    /// <summary>
    /// The byte count for _Count 24-byte StateProgress elements comes from MaxElements24. The
    /// matching release is DeallocateProgressBlock.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* AllocateProgressArray(NativeLayout.ProgressAllocator* r, ulong _Count)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* retval;
        retval = ((Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*) AllocateBytes2(MaxElements24(_Count)));
        return retval;
    }

    internal static unsafe NativeLayout.ProgressAllocator* ReturnBqkRef(NativeLayout.ProgressAllocator* r)
    {
        NativeLayout.ProgressAllocator* retval;
        retval = r;
        return retval;
    }

    /// <summary>
    /// The byte count for _Count 8-byte pointer slots comes from MaxElements8.
    /// DeallocateProgressPointers releases it.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** AllocateProgressPointerArray(NativeLayout.ProgressPointerAllocator* r, ulong _Count)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** retval;
        retval = ((Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress**) AllocateBytes2(MaxElements8(_Count)));
        return retval;
    }

    /// <summary>
    /// Same result as GetBqkFromBqh: the allocator at the deque's own address.
    /// </summary>
    internal static unsafe NativeLayout.ProgressAllocator* GetBqkFromBqhMeta(NativeLayout.ProgressDeque* r)
    {
        NativeLayout.ProgressAllocator* retval;
        retval = CastBqmToBqk((NativeLayout.ProgressCompressedPair*) r);
        return retval;
    }

    /// <summary>
    /// This count times the 24-byte element size is 18446744073709551600, which still fits in a
    /// ulong, while one more element would not.
    /// </summary>
    internal static unsafe ulong MaxProgressCount(NativeLayout.ProgressAllocator* A_0)
    {
        ulong retval;

        retval = ((ulong) (768614336404564650L));
        return retval;
    }

    internal static unsafe NativeLayout.ProgressAllocator* CastBqmToBqk(NativeLayout.ProgressCompressedPair* r)
    {
        NativeLayout.ProgressAllocator* retval;
        NativeLayout.ProgressAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.ProgressAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Exactly one 16-byte proxy is released.
    /// </summary>
    internal static unsafe void DeallocateProxyArray(NativeLayout.ContainerProxyAllocator* _Al, NativeLayout._Container_proxy* _Ptr)
    {
        DeallocateProxyBlock(_Al, _Ptr, ((ulong) 1));
    }

    internal static unsafe NativeLayout._Container_proxy* CopyProxyPointer(NativeLayout._Container_proxy* _Ptr)
    {
        NativeLayout._Container_proxy* retval;
        retval = _Ptr;
        return retval;
    }

    /// <summary>
    /// Places a 16-byte container proxy at _Obj and passes it the container base address read from
    /// the 8-byte slot at r.
    /// </summary>
    internal static unsafe void ConstructProxyNode(NativeLayout._Container_proxy* _Obj, NativeLayout._Container_base12** r)
    {
        ConstructContainerProxy((NativeLayout._Container_proxy*) PlacementNew(((ulong) 16), (void*) CopyProxyValue(_Obj)), (NativeLayout._Container_base12*) *((long*) CopyContainerBasePointer(r)));
    }

    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* CopyStateProgressArg(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* _Arg)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// The byte distance between the two stored addresses is shifted right by 3, giving a count of
    /// 8-byte pointer slots. For example, 40 bytes apart gives 5. The shift is on a signed long, so
    /// reversed arguments give a negative count.
    /// </summary>
    internal static unsafe long CountProgressRange(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*** _First, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*** _Last)
    {
        long retval;
        retval = (*((long*) _Last) - *((long*) _First)) >> 3;
        return retval;
    }

    /// <summary>
    /// Empty body: a range of pointers needs no teardown.
    /// </summary>
    internal static unsafe void NoOpDestroyRange(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _First, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _Last)
    {
    }

    /// <summary>
    /// Frees _Count proxies of 16 bytes each, the same size ConstructProxyNode places.
    /// </summary>
    internal static unsafe void DeallocateProxyBlock(NativeLayout.ContainerProxyAllocator* __unnamed000, NativeLayout._Container_proxy* _Ptr, ulong _Count)
    {
        DeallocateBytes(((void*) _Ptr), (_Count * ((ulong) 16)));
    }

    /// <summary>
    /// Two iterators are equal exactly when their stored 8-byte addresses match. Nothing about the
    /// owning containers is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualBc(NativeLayout.NativeBlock8Bytes57* r, NativeLayout.NativeBlock8Bytes57* _Right)
    {
        bool retval;
        bool __PInvoke_temp_retval;
        int __PInvoke_temp_preval;
        // This check has an empty body, so iterators from different containers are compared by
        // address alone.
        NoOpValidateIterators(r, _Right);
        if (*((long*) r) == *((long*) _Right))
        {
            __PInvoke_temp_preval = 1;
        }
        else
        {
            __PInvoke_temp_preval = 0;
        }
        __PInvoke_temp_retval = (__PInvoke_temp_preval != 0);
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Empty body: no iterator validation happens here.
    /// </summary>
    internal static unsafe void NoOpValidateIterators(NativeLayout.NativeBlock8Bytes57* r, NativeLayout.NativeBlock8Bytes57* _Right)
    {
    }

    internal static unsafe NativeLayout._Container_proxy* CopyProxyValue(NativeLayout._Container_proxy* _Val)
    {
        NativeLayout._Container_proxy* retval;
        retval = _Val;
        return retval;
    }

    internal static unsafe NativeLayout._Container_base12** CopyContainerBasePointer(NativeLayout._Container_base12** _Arg)
    {
        NativeLayout._Container_base12** retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe void NoOpDestroyProgressRange(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*** _First, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*** _Last)
    {
    }

    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** CopyProgressPointerPointer(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _Ptr)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** retval;
        retval = _Ptr;
        return retval;
    }

    /// <summary>
    /// The offset argument is not read, and _Src comes back unchanged.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** OffsetProgressPointer(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _Src, long __unnamed001)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** retval;
        retval = _Src;
        return retval;
    }

    /// <summary>
    /// Stores the raw address _UIt into the iterator's first slot.
    /// </summary>
    internal static unsafe void AssignProgressIterator(Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress*** _It, Cyvovo.Novapoint.Core.Modeler.Quantity.ProgressCallback.StateProgress** _UIt)
    {
        *((long*) _It) = (long) _UIt;
    }

    /// <summary>
    /// Sets SqrtTwoMgr, which InitInverseMgp reads; order these two calls this way.
    /// </summary>
    internal static void InitSqrtTwoMgr()
    {
        SqrtTwoMgr = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Yields ≈ 0.70710678 once SqrtTwoMgr holds √2.
    /// </summary>
    internal static void InitInverseMgp()
    {
        InverseMgp = 1.0 / SqrtTwoMgr;
    }

    /// <summary>
    /// Empty body: the callbacks object is left untouched.
    /// </summary>
    internal static unsafe void NoOpQuantityCallbacks(Cyvovo.Novapoint.Core.Modeler.Quantity.QuantityCallbacks* r)
    {
    }

    /// <summary>
    /// Writes √2 into SqrtTwoMgz ahead of InitInverseMgx.
    /// </summary>
    internal static void InitSqrtTwoMgz()
    {
        SqrtTwoMgz = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Reciprocal of SqrtTwoMgz, valid only after InitSqrtTwoMgz.
    /// </summary>
    internal static void InitInverseMgx()
    {
        InverseMgx = 1.0 / SqrtTwoMgz;
    }

    /// <summary>
    /// Returns how many UTF-16 code units, counting a terminator, the first _count bytes of _str
    /// produce when decoded as UTF-8.
    /// </summary>
    internal static unsafe ulong GetUtf8ToWideLength(sbyte* _str, ulong _count)
    {
        ulong retval;
        int retLen;

        // MultiByteToWideChar takes an int length, so counts above int.MaxValue are rejected
        // before the cast could go wrong.
        if (_count > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // Code page 65001 is UTF-8. A null output buffer with size 0 makes the Win32 call return
        // the required length without writing anything.
        retLen = MultiByteToWideChar(((uint) 65001), 0, _str, ((int) _count), null, 0);
        // A zero result counts as failure only for non-empty input. Empty input skips the throw
        // and yields 0 + 1 = 1.
        if (retLen == 0 && _count != 0)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // Adds one slot for the terminating null. For example, "hello" (5 bytes) gives 5 code
        // units, so 6 is returned.
        retLen = retLen + 1;
        return ((ulong) retLen);
    }

    /// <summary>
    /// Reads the char pointer stored at _from_object. A null pointer maps to a null string, not an
    /// empty one.
    /// </summary>
    internal static unsafe string ConvertAnsiToString(sbyte** _from_object)
    {
        string retval;
        if (*((long*) _from_object) == 0L)
        {
            retval = null;
        }
        else
        {
            // strlen stops at the first zero byte, so only the bytes before it are converted.
            retval = ConvertMultiByteToString((sbyte*) *((long*) _from_object), strlen((sbyte*) *((long*) _from_object)));
        }
        return retval;
    }

    /// <summary>
    /// Indexes a native array of 192-byte SegmentBoundary elements whose data address sits in the
    /// list's first eight bytes.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.Quantity.SegmentBoundary* GetSegmentBoundaryAt(NativeLayout.BoundaryList* r, ulong _Pos)
    {
        Cyvovo.Novapoint.Core.Modeler.Quantity.SegmentBoundary* retval;
        NativeLayout.NativeBlock24Bytes128* __GCChildRef = ((NativeLayout.NativeBlock24Bytes128*) ((long) r + ((long) 0)));
        // The address is data + _Pos × 192; for example, _Pos 3 lands 576 bytes in. _Pos is not
        // checked against the size.
        retval = ((Cyvovo.Novapoint.Core.Modeler.Quantity.SegmentBoundary*) (*((long*) __GCChildRef) + ((long) (_Pos * ((ulong) 192)))));
        return retval;
    }

    /// <summary>
    /// Appends a copy of _Val at the end through EmplaceBackPolylinePoint.
    /// </summary>
    internal static unsafe void PushBackPolylinePoint(NativeLayout.PolylinePointVector* r, Quadri.Math.Polyline2D.PolylinePoint* _Val)
    {
        EmplaceBackPolylinePoint(r, _Val);
    }

    /// <summary>
    /// The buffer address is stored in the first eight bytes of the CharBuffer.
    /// </summary>
    internal static unsafe char* GetCharBuffer(msclr.interop.details.CharBuffer* r)
    {
        char* retval;
        retval = (char*) *((long*) r);
        return retval;
    }

    /// <summary>
    /// Frees the stored buffer but leaves its address in the slot, so GetCharBuffer must not be
    /// used afterwards.
    /// </summary>
    internal static unsafe void ReleaseCharBuffer(msclr.interop.details.CharBuffer* r)
    {
        ReleaseMemory((void*) *((long*) r));
    }

    /// <summary>
    /// _size counts chars. The request is _size × 2 bytes; for example, 10 chars need 20 bytes.
    /// </summary>
    internal static unsafe msclr.interop.details.CharBuffer* AllocateCharBuffer(msclr.interop.details.CharBuffer* r, ulong _size)
    {
        ulong _sizeCopy;
        ulong _newSize;
        char* _newData;

        _sizeCopy = _size;
        // Values up to long.MaxValue can be doubled without leaving ulong range. Anything larger
        // saturates to ulong.MaxValue, so the request cannot wrap to a small size.
        if (_sizeCopy <= long.MaxValue)
        {
            _newSize = _sizeCopy * ((ulong) 2);
        }
        else
        {
            _newSize = ulong.MaxValue;
        }
        // Whatever AllocateMemory returns is stored as the buffer address, replacing any earlier
        // one without freeing it.
        _newData = ((char*) AllocateMemory(_newSize));
        *((long*) r) = (long) _newData;
        return r;
    }

    /// <summary>
    /// Empty body: the polyline range is not touched.
    /// </summary>
    internal static unsafe void NoOpPolylineRange(NativeLayout.PolylinePointVector* r, Quadri.Math.Polyline2D.PolylinePoint* _First, Quadri.Math.Polyline2D.PolylinePoint* _Last)
    {
    }

    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* CopyPolylinePointer(Quadri.Math.Polyline2D.PolylinePoint* _Arg)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Copy-constructs a 64-byte PolylinePoint in place at _Ptr. The memory must be allocated and
    /// must not already hold a live point.
    /// </summary>
    internal static unsafe void ConstructPolylinePoint(NativeLayout.PolylinePointAllocator* __unnamed000, Quadri.Math.Polyline2D.PolylinePoint* _Ptr, Quadri.Math.Polyline2D.PolylinePoint* r)
    {
        PolylinePointCopyConstruct(((Quadri.Math.Polyline2D.PolylinePoint*) PlacementNew(((ulong) 64), (void*) _Ptr)), CopyPolylinePointer(r));
    }

    /// <summary>
    /// Picks the new capacity: 1.5 × the old one, or the requested size if that is larger. For
    /// example, old 10 with request 12 gives 15, and with request 20 gives 20. An old capacity of 0
    /// gives a geometric value of 0, so the request wins.
    /// </summary>
    internal static unsafe ulong ComputeGrowCapacity(NativeLayout.PolylinePointVector* r, ulong _Newsize)
    {
        ulong retval;
        ulong _Oldcapacity;
        ulong _Geometric;

        _Oldcapacity = GetPolylineCapacity(r);
        // If growing by half would pass the maximum size, growth stops being geometric and exactly
        // _Newsize is returned. The check is written as a subtraction so old + old/2 is never
        // computed when it could overflow.
        if (_Oldcapacity > GetPolylineMaxSize(r) - (_Oldcapacity / ((ulong) 2)))
        {
            retval = _Newsize;
        }
        else
        {
            _Geometric = _Oldcapacity + (_Oldcapacity / ((ulong) 2));
            if (_Geometric < _Newsize)
            {
                retval = _Newsize;
            }
            else
            {
                retval = _Geometric;
            }
        }
        return retval;
    }

    /// <summary>
    /// Copies [_First, _Last) into uninitialized memory at _Dest using the vector's allocator, and
    /// returns what UninitializedCopyPolyline returns.
    /// </summary>
    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* CopyPolylineRange(NativeLayout.PolylinePointVector* r, Quadri.Math.Polyline2D.PolylinePoint* _First, Quadri.Math.Polyline2D.PolylinePoint* _Last, Quadri.Math.Polyline2D.PolylinePoint* _Dest)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = UninitializedCopyPolyline(_First, _Last, _Dest, GetPolylineNodeAllocator(r));
        return retval;
    }

    /// <summary>
    /// The byte count comes from CheckedSizeXv(_Count) and goes to AllocateBytes2.
    /// </summary>
    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* AllocatePolylinePoints(NativeLayout.PolylinePointAllocator* r, ulong _Count)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = ((Quadri.Math.Polyline2D.PolylinePoint*) AllocateBytes2(CheckedSizeXv(_Count)));
        return retval;
    }

    /// <summary>
    /// The allocator lives at the vector's own address through its compressed pair.
    /// </summary>
    internal static unsafe NativeLayout.PolylinePointAllocator* GetBhhFromBhd(NativeLayout.PolylinePointVector* r)
    {
        NativeLayout.PolylinePointAllocator* retval;
        retval = CastBhiToBhh(((NativeLayout.PolylinePointCompressedPair*) r));
        return retval;
    }

    /// <summary>
    /// Move-constructs the range into uninitialized memory at _Dest. The tag argument only selects
    /// this move path and is not read.
    /// </summary>
    internal static unsafe void MoveConstructPolylineRange(NativeLayout.PolylinePointVector* r, Quadri.Math.Polyline2D.PolylinePoint* _First, Quadri.Math.Polyline2D.PolylinePoint* _Last, Quadri.Math.Polyline2D.PolylinePoint* _Dest, NativeLayout.AllocatorTagMove __unnamed003)
    {
        UninitializedMovePolyline(_First, _Last, _Dest, GetPolylineNodeAllocator(r));
    }

    /// <summary>
    /// This count times the 64-byte point size is 2^64 − 64, the largest multiple of 64 that fits
    /// in a ulong.
    /// </summary>
    internal static unsafe ulong MaxPolylineCount(NativeLayout.PolylinePointAllocator* A_0)
    {
        ulong retval;

        retval = ((ulong) (288230376151711743L));
        return retval;
    }

    internal static unsafe NativeLayout.PolylinePointAllocator* CastBhiToBhh(NativeLayout.PolylinePointCompressedPair* r)
    {
        NativeLayout.PolylinePointAllocator* retval;
        NativeLayout.PolylinePointAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.PolylinePointAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* ReturnPolylinePointer(Quadri.Math.Polyline2D.PolylinePoint* _Ptr)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = _Ptr;
        return retval;
    }

    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* ReturnPolylineArg(Quadri.Math.Polyline2D.PolylinePoint* _Arg)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* ReturnPolylineValue(Quadri.Math.Polyline2D.PolylinePoint* _Arg)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Unlike CopyConstructPolylinePoint, this places the 64-byte point by move construction from
    /// r.
    /// </summary>
    internal static unsafe void ConstructPolylineInPlace(NativeLayout.PolylinePointAllocator* __unnamed000, Quadri.Math.Polyline2D.PolylinePoint* _Ptr, Quadri.Math.Polyline2D.PolylinePoint* r)
    {
        PolylinePointMoveConstruct(((Quadri.Math.Polyline2D.PolylinePoint*) PlacementNew(((ulong) 64), (void*) _Ptr)), ReturnPolylineValue(r));
    }

    internal static unsafe Quadri.Math.Polyline2D.PolylinePoint* ReturnPolylineSource(Quadri.Math.Polyline2D.PolylinePoint* _Arg)
    {
        Quadri.Math.Polyline2D.PolylinePoint* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Copy-construction counterpart of ConstructPolylineInPlace; r is left as it was.
    /// </summary>
    internal static unsafe void CopyConstructPolylinePoint(NativeLayout.PolylinePointAllocator* __unnamed000, Quadri.Math.Polyline2D.PolylinePoint* _Ptr, Quadri.Math.Polyline2D.PolylinePoint* r)
    {
        PolylinePointCopyConstruct(((Quadri.Math.Polyline2D.PolylinePoint*) PlacementNew(((ulong) 64), (void*) _Ptr)), ReturnPolylineSource(r));
    }

    /// <summary>
    /// Stores √2 in SqrtTwoMjl for InitInverseMiy to use.
    /// </summary>
    internal static void InitSqrtTwoMjl()
    {
        SqrtTwoMjl = Math.Sqrt(2.0);
    }

    /// <summary>
    /// The value is 1/SqrtTwoMjl, so InitSqrtTwoMjl has to have run already.
    /// </summary>
    internal static void InitInverseMiy()
    {
        InverseMiy = 1.0 / SqrtTwoMjl;
    }

    /// <summary>
    /// Clears the set by treating it as its underlying int tree.
    /// </summary>
    internal static unsafe void ResetBroState(NativeLayout.IntSet* r)
    {
        ClearBrrContainer((NativeLayout.IntTree*) r);
    }

    /// <summary>
    /// Same pattern as DestroyAndFree: members are released first, then 32 bytes are freed only
    /// when bit 0 of A_0 is set. The returned address may already be freed.
    /// </summary>
    internal static unsafe void* DestroyIntersectionGenerator(Cyvovo.Novapoint.Core.Modeler.Quantity.IntersectionLineFeatureGenerator* r, uint A_0)
    {
        void* retval;
        void* __PInvoke_temp_retval;
        ReleaseIntersectionGeneratorMembers(r);
        if ((A_0 & 1U) != 0U)
        {
            delete((void*) r, ((ulong) 32));
        }
        __PInvoke_temp_retval = (void*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Adds one feature per id, in list order. An empty list adds nothing, and a repeated id is
    /// looked up and passed to AddItem each time it appears.
    /// </summary>
    internal static void AddFeaturesById(ref Cyvovo.Novapoint.Core.QuadriFeatureSet featureSet, System.Collections.Generic.List<int> featureIds, Cyvovo.Novapoint.Core.QuadriModel model)
    {
        for (int index = 0; index < featureIds.Count; ++index)
        {
            // The cast to QuadriProjectBase throws InvalidCastException if model.Project is a
            // different type. Each id is resolved through GetFeatureItemFromId before being added.
            featureSet.AddItem((Cyvovo.Core.Model.IObjectBase)((Cyvovo.Novapoint.Core.QuadriProjectBase)model.Project).GetFeatureItemFromId(featureIds[index]));
        }
    }

    /// <summary>
    /// Returns the data address stored at offset 0 of the list, that is, the first Polygon3D. No
    /// emptiness check is made.
    /// </summary>
    internal static unsafe Quadri.Math.Polygon3D* GetPolygon3DPointer(NativeLayout.Polygon3DList* r)
    {
        Quadri.Math.Polygon3D* retval;
        NativeLayout.NativeBlock24Bytes111* __GCChildRef = ((NativeLayout.NativeBlock24Bytes111*) ((long) r + ((long) 0)));
        retval = (Quadri.Math.Polygon3D*) *((long*) __GCChildRef);
        return retval;
    }

    /// <summary>
    /// Element address is data + _Pos × 4; for example, _Pos 5 is 20 bytes in. There is no bounds
    /// check.
    /// </summary>
    internal static unsafe float* GetFloatAt(NativeLayout.FloatVector* r, ulong _Pos)
    {
        float* retval;
        NativeLayout.NativeBlock24Bytes133* __GCChildRef = ((NativeLayout.NativeBlock24Bytes133*) ((long) r + ((long) 0)));
        retval = ((float*) (*((long*) __GCChildRef) + ((long) (_Pos * ((ulong) 4)))));
        return retval;
    }

    /// <summary>
    /// Reads the array of ITinSurface pointers from the list's first eight bytes.
    /// </summary>
    internal static unsafe Cyvovo.Novapoint.Core.Modeler.TinSurfaceService.ITinSurface** GetTinSurfacePointerArray(NativeLayout.TinSurfaceList* r)
    {
        Cyvovo.Novapoint.Core.Modeler.TinSurfaceService.ITinSurface** retval;
        retval = ((Cyvovo.Novapoint.Core.Modeler.TinSurfaceService.ITinSurface**) *((long*) r));
        return retval;
    }

    /// <summary>
    /// The tree head and the node allocator are both derived from r itself, then handed together to
    /// ClearTreeNodes so the freed nodes go back through the right allocator.
    /// </summary>
    internal static unsafe void ClearBrrContainer(NativeLayout.IntTree* r)
    {
        NativeLayout.Record16Slot109* __PInvoke_temp_this_0;
        NativeLayout.TreeNodeAllocator* __PInvoke_temp_arg0;
        __PInvoke_temp_this_0 = GetBrsFromBrr(r);
        __PInvoke_temp_arg0 = GetBruFromBrr(r);
        ClearTreeNodes(__PInvoke_temp_this_0, __PInvoke_temp_arg0);
    }

    /// <summary>
    /// Reads the MeshTriangle pointer array from the list's first slot.
    /// </summary>
    internal static unsafe Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** GetMeshTrianglePointers(NativeLayout.MeshTriangleList* r)
    {
        Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle** retval;
        retval = ((Cyvovo.Core.Math.TIN.HalfEdge.MeshTriangle**) *((long*) r));
        return retval;
    }

    /// <summary>
    /// Same layout as GetFloatAt: 4-byte ints starting at the address stored at offset 0, with no
    /// bounds check.
    /// </summary>
    internal static unsafe int* GetIntAt(NativeLayout.IntVector* r, ulong _Pos)
    {
        int* retval;
        NativeLayout.IntVectorStorage* __GCChildRef = ((NativeLayout.IntVectorStorage*) ((long) r + ((long) 0)));
        retval = ((int*) (*((long*) __GCChildRef) + ((long) (_Pos * ((ulong) 4)))));
        return retval;
    }

    internal static unsafe NativeLayout.UIntAllocator* ReturnJpRef(NativeLayout.UIntAllocator* r)
    {
        NativeLayout.UIntAllocator* retval;
        NativeLayout.UIntAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Empty body: removing a node runs no teardown for it.
    /// </summary>
    internal static unsafe void NoOpDestroyBrsNode(NativeLayout.Record16Slot109* r, NativeLayout.NativeRecord48Id100* _Ptr)
    {
    }

    /// <summary>
    /// The node head is the tree's first member, so the cast applies no offset.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot109* GetBrsFromBrr(NativeLayout.IntTree* r)
    {
        NativeLayout.Record16Slot109* retval;
        NativeLayout.Record16Slot109* __PInvoke_temp_retval;
        NativeLayout.IntTree* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = r;
        retval = ReturnBrsRef((NativeLayout.Record16Slot109*) __PInvoke_temp_arg0);
        __PInvoke_temp_retval = retval;
        return retval;
    }

    /// <summary>
    /// The allocator is likewise reached at offset zero through the tree's allocator pair.
    /// </summary>
    internal static unsafe NativeLayout.TreeNodeAllocator* GetBruFromBrr(NativeLayout.IntTree* r)
    {
        NativeLayout.TreeNodeAllocator* retval;
        NativeLayout.TreeNodeAllocator* __PInvoke_temp_retval;
        NativeLayout.IntTree* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = r;
        retval = CastBrvToBru((NativeLayout.TreeAllocatorPair*) __PInvoke_temp_arg0);
        __PInvoke_temp_retval = retval;
        return retval;
    }

    internal static unsafe NativeLayout.TreeNodeAllocator* CastBrvToBru(NativeLayout.TreeAllocatorPair* r)
    {
        NativeLayout.TreeNodeAllocator* retval;
        NativeLayout.TreeNodeAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.TreeNodeAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Reinterprets the native integer as a Project address without any check.
    /// </summary>
    internal static unsafe nvdb.Project* ProjectFromPointer(nint pointer)
    {
        nvdb.Project* retval = (nvdb.Project*)pointer;
        return retval;
    }

    /// <summary>
    /// Inserts the key into the tree viewing the set, and writes the insertion result into s, which
    /// is then returned.
    /// </summary>
    internal static unsafe NativeLayout.TreeInsertResult* CopyBroRange(NativeLayout.IntSet* r, NativeLayout.TreeInsertResult* s, NativeLayout.IntKey* _Val)
    {
        NativeLayout.TreeInsertResult* retval;
        NativeLayout.TreeInsertResult* __PInvoke_temp_retval;
        InsertIntoTree((NativeLayout.IntTree*) r, s, ReturnBrwRef(_Val));
        __PInvoke_temp_retval = s;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Initializes only the vector base at r; the allocator argument is routed through ReturnJpArg.
    /// </summary>
    internal static unsafe NativeLayout.VectorProxy* ConstructKuWithValue(NativeLayout.VectorProxy* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.UIntAllocator* _Val1)
    {
        NativeLayout.VectorProxy* retval;
        NativeLayout.UIntAllocator* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = ReturnJpArg(_Val1);
        InitVectorBase((NativeLayout.VectorBase*) r);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Initializes the deque storage block in place at r and returns r.
    /// </summary>
    internal static unsafe NativeLayout.DequeProxy* ConstructKvWithValue(NativeLayout.DequeProxy* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ValueProxy* _Val1)
    {
        NativeLayout.DequeProxy* retval;
        NativeLayout.ValueProxy* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = ReturnGcArg(_Val1);
        InitDequeStorage((NativeLayout.NativeBlock24Bytes108*) r);
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.Record16Slot109* ReturnBrsRef(NativeLayout.Record16Slot109* _Val)
    {
        NativeLayout.Record16Slot109* retval;
        retval = _Val;
        return retval;
    }

    /// <summary>
    /// Builds the allocator-and-head pair at r from the zero-argument tag read through s.
    /// </summary>
    internal static unsafe NativeLayout.IntTreeComparePair* ConstructBsaWithValue(NativeLayout.IntTreeComparePair* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.IntLess* _Val1, NativeLayout._Zero_then_variadic_args_t* s)
    {
        NativeLayout.IntTreeComparePair* retval;
        NativeLayout.IntLess* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = ReturnIwArg(_Val1);
        ConstructBrvZeroArgs((NativeLayout.TreeAllocatorPair*) r, *PassThroughZeroArg(s));
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.Record16Slot109* GetBrsFromBrrAlt(NativeLayout.IntTree* r)
    {
        NativeLayout.Record16Slot109* retval;
        NativeLayout.IntTree* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = r;
        retval = ReturnBrsArg((NativeLayout.Record16Slot109*) __PInvoke_temp_arg0);
        return retval;
    }

    internal static unsafe NativeLayout.IntLess* GetIwFromBrr(NativeLayout.IntTree* r)
    {
        NativeLayout.IntLess* retval;
        NativeLayout.IntLess* __PInvoke_temp_retval;
        NativeLayout.IntTree* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = r;
        retval = CastBsaToIw((NativeLayout.IntTreeComparePair*) __PInvoke_temp_arg0);
        __PInvoke_temp_retval = retval;
        return retval;
    }

    /// <summary>
    /// The byte count for _Count 48-byte tree nodes comes from CheckedSizeYt. DeallocateBrtBlock
    /// frees the same size.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord48Id100* AllocateBrtArray(NativeLayout.TreeNodeAllocator* r, ulong _Count)
    {
        NativeLayout.NativeRecord48Id100* retval;
        retval = ((NativeLayout.NativeRecord48Id100*) AllocateBytes2(CheckedSizeYt(_Count)));
        return retval;
    }

    /// <summary>
    /// Strict less-than, so two equal ints compare false in both directions and the tree treats
    /// them as the same key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanInt(NativeLayout.IntLess* r, int* _Left, int* _Right)
    {
        bool retval;
        int __PInvoke_temp_preval;
        if (*_Left < *_Right)
        {
            __PInvoke_temp_preval = 1;
        }
        else
        {
            __PInvoke_temp_preval = 0;
        }
        retval = (__PInvoke_temp_preval != 0);
        return retval;
    }

    /// <summary>
    /// The size limit is checked before any reallocation is attempted.
    /// </summary>
    internal static unsafe void ReserveUintCapacity(NativeLayout.UIntProxy* r, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxUintCount(r))
        {
            ThrowUintVectorTooLong();
        }
        ReallocateUintStorage(r, _Newcapacity);
    }

    /// <summary>
    /// Value-initializes _Count uints starting at _Dest through the proxy's storage allocator, and
    /// returns what UninitializedValueFillUint returns.
    /// </summary>
    internal static unsafe uint* UninitializedFillUint(NativeLayout.UIntProxy* r, uint* _Dest, ulong _Count, NativeLayout._Value_init_tag __unnamed002)
    {
        uint* retval;
        retval = UninitializedValueFillUint(_Dest, _Count, GetJpStorage(((NativeLayout.UIntProxy*) r)));
        return retval;
    }

    /// <summary>
    /// Same guard as ReserveUintCapacity: the limit check comes before ReallocatePoint3DStorage.
    /// </summary>
    internal static unsafe void ReservePoint3DCapacity(NativeLayout.PointProxy3D* r, ulong _Newcapacity)
    {
        if (_Newcapacity > MaxPoint3DCount(r))
        {
            ThrowPointVectorTooLong();
        }
        ReallocatePoint3DStorage(((NativeLayout.PointProxy3D*) r), _Newcapacity);
    }

    /// <summary>
    /// Value-initializes _Count Point3D elements at _Dest using the proxy's storage.
    /// </summary>
    internal static unsafe Quadri.Math.Point3D* UninitializedFillPoint3D(NativeLayout.PointProxy3D* r, Quadri.Math.Point3D* _Dest, ulong _Count, NativeLayout._Value_init_tag __unnamed002)
    {
        Quadri.Math.Point3D* retval;
        retval = UninitializedValueFillPoint3D(_Dest, _Count, GetGcStorage(r));
        return retval;
    }

    /// <summary>
    /// Resets through the core view at the same address.
    /// </summary>
    internal static unsafe void ResetBsfState(NativeLayout.Record16Slot37* r)
    {
        ResetRecord16Slot37Core(((NativeLayout.Record16Slot37Core*) r));
    }

    internal static unsafe NativeLayout.IntLess* CastBsaToIw(NativeLayout.IntTreeComparePair* r)
    {
        NativeLayout.IntLess* retval;
        NativeLayout.IntLess* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.IntLess*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    internal static unsafe NativeLayout.TreeNodeAllocator* GetBruFromBrrAlt(NativeLayout.IntTree* r)
    {
        NativeLayout.TreeNodeAllocator* retval;
        NativeLayout.IntTree* __PInvoke_temp_arg0;
        __PInvoke_temp_arg0 = r;
        retval = CastBrvToBruAlt((NativeLayout.TreeAllocatorPair*) __PInvoke_temp_arg0);
        return retval;
    }

    /// <summary>
    /// This count times 48 bytes is 18446744073709551600, the largest multiple of 48 within ulong
    /// range.
    /// </summary>
    internal static unsafe ulong MaxBrtCount(NativeLayout.TreeNodeAllocator* A_0)
    {
        ulong retval;

        retval = ((ulong) (384307168202282325L));
        return retval;
    }

    /// <summary>
    /// Frees _Count tree nodes of 48 bytes each; for example, 3 nodes release 144 bytes.
    /// </summary>
    internal static unsafe void DeallocateBrtBlock(NativeLayout.TreeNodeAllocator* r, NativeLayout.NativeRecord48Id100* _Ptr, ulong _Count)
    {
        DeallocateBytes(((void*) _Ptr), (_Count * ((ulong) 48)));
    }

    internal static unsafe NativeLayout.TreeNodeAllocator* CastBrvToBruAlt(NativeLayout.TreeAllocatorPair* r)
    {
        NativeLayout.TreeNodeAllocator* retval;
        NativeLayout.TreeNodeAllocator* __PInvoke_temp_retval;
        __PInvoke_temp_retval = (NativeLayout.TreeNodeAllocator*) r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Allocator and tree head both alias r. ReturnBruRef only returns its argument, so
    /// InitTreeHead does the work.
    /// </summary>
    internal static unsafe NativeLayout.TreeAllocatorPair* ConstructBrvZeroArgs(NativeLayout.TreeAllocatorPair* r, NativeLayout._Zero_then_variadic_args_t A_0)
    {
        NativeLayout.TreeAllocatorPair* retval;
        NativeLayout.TreeNodeAllocator* __PInvoke_temp_arg0;
        NativeLayout.Record16Slot109* __PInvoke_temp_arg1;
        __PInvoke_temp_arg1 = (NativeLayout.Record16Slot109*)r;
        __PInvoke_temp_arg0 = (NativeLayout.TreeNodeAllocator*)__PInvoke_temp_arg1;
        ReturnBruRef(__PInvoke_temp_arg0);
        InitTreeHead(__PInvoke_temp_arg1);
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.IntKey* ReturnBrwRef(NativeLayout.IntKey* _Arg)
    {
        NativeLayout.IntKey* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// The value's first field is read as an int.
    /// </summary>
    internal static unsafe int* CastBsiToInt(NativeLayout.TreeNodeValue* _Val)
    {
        int* retval;
        int* __PInvoke_temp_retval;
        __PInvoke_temp_retval = ((int*) _Val);
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Initializes the tuple at r so that it holds the int address s.
    /// </summary>
    internal static unsafe NativeLayout.IntTuple* ConstructBsjFromInt(NativeLayout.IntTuple* r, int* s)
    {
        NativeLayout.IntTuple* retval;
        NativeLayout.IntTuple* __PInvoke_temp_retval;
        int* __PInvoke_temp_this_arg0;
        NativeLayout.IntTuple* __PInvoke_temp_arg0;
        int* __PInvoke_temp_arg1;
        __PInvoke_temp_this_arg0 = ((int*) r);
        __PInvoke_temp_arg1 = PassThroughIntPointer3(s);
        __PInvoke_temp_arg0 = (NativeLayout.IntTuple*) __PInvoke_temp_this_arg0;
        InitIntTupleValue(__PInvoke_temp_arg0, __PInvoke_temp_arg1);
        __PInvoke_temp_retval = r;
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Same exchange as SwapContainerProxy, for tree node pointers.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord48Id100* SwapBrtPointer(NativeLayout.NativeRecord48Id100** _Val, NativeLayout.NativeRecord48Id100** _New_val)
    {
        NativeLayout.NativeRecord48Id100* retval;
        NativeLayout.NativeRecord48Id100* _Temp;
        NativeLayout.NativeRecord48Id100* _Ret;
        _Temp = (NativeLayout.NativeRecord48Id100*) *((long*) _Val);
        *((long*) _Val) = *((long*) _New_val);
        _Ret = _Temp;
        retval = _Ret;
        return retval;
    }

    internal static unsafe NativeLayout.UIntAllocator* ReturnJpArg(NativeLayout.UIntAllocator* _Arg)
    {
        NativeLayout.UIntAllocator* retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe NativeLayout.ValueProxy* ReturnGcArg(NativeLayout.ValueProxy* _Arg)
    {
        NativeLayout.ValueProxy* retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe NativeLayout.IntLess* ReturnIwArg(NativeLayout.IntLess* _Arg)
    {
        NativeLayout.IntLess* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Places an 8-byte slot at _Obj and copies the node address from r into it.
    /// </summary>
    internal static unsafe void AssignBrtPointer(NativeLayout.NativeRecord48Id100** _Obj, NativeLayout.NativeRecord48Id100** r)
    {
        NativeLayout.NativeRecord48Id100** __PInvoke_temp_arg0;
        NativeLayout.NativeRecord48Id100** __PInvoke_temp_arg1;
        __PInvoke_temp_arg0 = ReturnBrtPointerRef(r);
        __PInvoke_temp_arg1 = ReturnBrtPointerVal(_Obj);
        *((long*) PlacementNew(((ulong) 8), (void*) __PInvoke_temp_arg1)) = *((long*) __PInvoke_temp_arg0);
    }

    internal static unsafe void NoOpDestroyBrtPointer(NativeLayout.NativeRecord48Id100** _Obj)
    {
    }

    internal static unsafe NativeLayout.TreeNodeValue* ReturnBsiRef(NativeLayout.TreeNodeValue* _Val)
    {
        NativeLayout.TreeNodeValue* retval;
        retval = _Val;
        return retval;
    }

    internal static unsafe void NoOpDestroyBsi(NativeLayout.TreeNodeAllocator* __unnamed000, NativeLayout.TreeNodeValue* _Ptr)
    {
    }

    /// <summary>
    /// Exchange variant whose new value comes through a void pointer slot.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord48Id100* SwapBrtPointerVoid(NativeLayout.NativeRecord48Id100** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord48Id100* retval;
        NativeLayout.NativeRecord48Id100* _Temp;
        NativeLayout.NativeRecord48Id100* _Ret;
        _Temp = (NativeLayout.NativeRecord48Id100*) *((long*) _Val);
        *((long*) _Val) = *((long*) _New_val);
        _Ret = _Temp;
        retval = _Ret;
        return retval;
    }

    internal static unsafe NativeLayout.Record16Slot109* ReturnBrsArg(NativeLayout.Record16Slot109* _Val)
    {
        NativeLayout.Record16Slot109* retval;
        retval = _Val;
        return retval;
    }

    /// <summary>
    /// Chains through ConstructBslNode to InitBsnIterator. The iterator ends up holding node A_0
    /// and owner A_1.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id65* ConstructBskNode(NativeLayout.NativeRecord8Id65* r, NativeLayout.NativeRecord48Id100* A_0, NativeLayout.Record16Slot109* A_1)
    {
        NativeLayout.NativeRecord8Id65* retval;
        ConstructBslNode((NativeLayout.TreeIteratorCore*) r, A_0, A_1);
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.TreeIteratorCore* ConstructBslNode(NativeLayout.TreeIteratorCore* r, NativeLayout.NativeRecord48Id100* A_0, NativeLayout.Record16Slot109* A_1)
    {
        NativeLayout.TreeIteratorCore* retval;
        InitBsnIterator((NativeLayout.Record8Slot68*) r, A_0, A_1);
        retval = r;
        return retval;
    }

    /// <summary>
    /// The node address goes into the first slot, then the list is recorded as the owning
    /// container.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot68* InitBsnIterator(NativeLayout.Record8Slot68* r, NativeLayout.NativeRecord48Id100* _Pnode, NativeLayout.Record16Slot109* _Plist)
    {
        NativeLayout.Record8Slot68* retval;
        *((long*) r) = (long) _Pnode;
        SetIteratorContainer((NativeLayout._Iterator_base0*) r, (void*) _Plist);
        retval = r;
        return retval;
    }

    /// <summary>
    /// Same 48-byte release as DeallocateBrtBlock; the allocator argument is not read.
    /// </summary>
    internal static unsafe void DeallocateBrtBlockAlt(NativeLayout.TreeNodeAllocator* __unnamed000, NativeLayout.NativeRecord48Id100* _Ptr, ulong _Count)
    {
        DeallocateBytes(((void*) _Ptr), (_Count * ((ulong) 48)));
    }

    internal static unsafe NativeLayout.TreeNodeAllocator* ReturnBruRef(NativeLayout.TreeNodeAllocator* r)
    {
        NativeLayout.TreeNodeAllocator* retval;
        return r;
    }

    internal static unsafe NativeLayout.NativeRecord48Id100** ReturnBrtPointerRef(NativeLayout.NativeRecord48Id100** _Arg)
    {
        NativeLayout.NativeRecord48Id100** retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe NativeLayout.IntTuple* ReturnBsjRef(NativeLayout.IntTuple* _Arg)
    {
        NativeLayout.IntTuple* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Same as AssignBrtPointer, with the source routed through ReturnBrtPointerCopy.
    /// </summary>
    internal static unsafe void AssignBrtPointerAlt(NativeLayout.NativeRecord48Id100** _Obj, NativeLayout.NativeRecord48Id100** r)
    {
        NativeLayout.NativeRecord48Id100** __PInvoke_temp_arg0;
        NativeLayout.NativeRecord48Id100** __PInvoke_temp_arg1;
        __PInvoke_temp_arg0 = ReturnBrtPointerCopy(r);
        __PInvoke_temp_arg1 = ReturnBrtPointerVal(_Obj);
        *((long*) PlacementNew(((ulong) 8), (void*) __PInvoke_temp_arg1)) = *((long*) __PInvoke_temp_arg0);
    }

    internal static unsafe NativeLayout.NativeRecord48Id100** ReturnBrtPointerArg(NativeLayout.NativeRecord48Id100** _Arg)
    {
        NativeLayout.NativeRecord48Id100** retval;
        retval = _Arg;
        return retval;
    }

    internal static unsafe NativeLayout.NativeRecord48Id100** ReturnBrtPointerVal(NativeLayout.NativeRecord48Id100** _Val)
    {
        NativeLayout.NativeRecord48Id100** retval;
        retval = _Val;
        return retval;
    }

    internal static unsafe int* CastBrwToInt(NativeLayout.IntKey* _Val)
    {
        int* retval;
        int* __PInvoke_temp_retval;
        __PInvoke_temp_retval = ((int*) _Val);
        retval = __PInvoke_temp_retval;
        return retval;
    }

    internal static unsafe NativeLayout.NativeRecord8Id65* ReturnBskArg(NativeLayout.NativeRecord8Id65* _Arg)
    {
        NativeLayout.NativeRecord8Id65* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Builds the node value in place from the key tuple and the container copy, through
    /// ConstructTreeNodeValuePiecewise.
    /// </summary>
    internal static unsafe NativeLayout.TreeNodeValue* ConstructBsiPiecewise(NativeLayout.TreeNodeValue* r, NativeLayout.piecewise_construct_t __unnamed000, NativeLayout.IntTuple* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.TreeNodeValue* retval;
        NativeLayout.GetUnwrappedTag _Get_unwrapped_tag;
        NativeLayout.ForwardUnwrappedTag _Forward_unwrapped_tag;
        ConstructTreeNodeValuePiecewise(r, _Val1, _Val2, _Forward_unwrapped_tag, _Get_unwrapped_tag);
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.NativeRecord48Id100** ReturnBrtPointerCopy(NativeLayout.NativeRecord48Id100** _Arg)
    {
        NativeLayout.NativeRecord48Id100** retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Constructs a 16-byte node value at _Ptr from the key r.
    /// </summary>
    internal static unsafe void ConstructBsiFromBrw(NativeLayout.TreeNodeAllocator* __unnamed000, NativeLayout.TreeNodeValue* _Ptr, NativeLayout.IntKey* r)
    {
        ConstructTreeNodeValue(((NativeLayout.TreeNodeValue*) PlacementNew(((ulong) 16), (void*) _Ptr)), ReturnBrwRef(r));
    }

    /// <summary>
    /// Stores the int address in the block's first eight bytes and returns r.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes01* InitBspFromInt(NativeLayout.NativeBlock8Bytes01* r, int* _Arg)
    {
        NativeLayout.NativeBlock8Bytes01* retval;
        *((long*)r) = (long)PassThroughIntPointer3(_Arg);
        retval = r;
        return retval;
    }

    internal static unsafe NativeLayout.IntTuple* ReturnBsjArg(NativeLayout.IntTuple* _Arg)
    {
        NativeLayout.IntTuple* retval;
        retval = _Arg;
        return retval;
    }

    /// <summary>
    /// Reads back the int address that InitBspFromInt or InitIntTupleValue stored in the tuple's
    /// first slot.
    /// </summary>
    internal static unsafe int* GetIntFromBsj(NativeLayout.IntTuple* _Tuple)
    {
        int* retval;
        int* __PInvoke_temp_retval;

        __PInvoke_temp_retval = ((int*)(*((long*)_Tuple)));
        retval = __PInvoke_temp_retval;
        return retval;
    }

    /// <summary>
    /// Sets SqrtTwoMqu; InitInverseMqi depends on it, so call this first.
    /// </summary>
    internal static void InitSqrtTwoMqu()
    {
        SqrtTwoMqu = Math.Sqrt(2.0);
    }

    /// <summary>
    /// Reciprocal ≈ 0.70710678 once SqrtTwoMqu holds √2.
    /// </summary>
    internal static void InitInverseMqi()
    {
        InverseMqi = 1.0 / SqrtTwoMqu;
    }
}
