internal partial class Module1
{
    /// <summary>
    /// Returns its argument unchanged. PassThroughXo, PassThroughXq, PassThroughWm and
    /// PassThroughXoAlt below follow the same pattern for their own record types, and none of them
    /// reads or writes the memory the pointer refers to.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeOffset* PassThroughXf(NativeLayout.KeyedNodeOffset* _Val)
    {
        NativeLayout.KeyedNodeOffset* value = _Val;
        return value;
    }

    internal static unsafe NativeLayout.Record16Slot104* PassThroughXo(NativeLayout.Record16Slot104* _Val)
    {
        NativeLayout.Record16Slot104* value = _Val;
        return value;
    }

    internal static unsafe NativeLayout.Record16Slot105* PassThroughXq(NativeLayout.Record16Slot105* _Val)
    {
        NativeLayout.Record16Slot105* value = _Val;
        return value;
    }

    internal static unsafe NativeLayout.Record16Slot101* PassThroughWm(NativeLayout.Record16Slot101* _Val)
    {
        NativeLayout.Record16Slot101* value = _Val;
        return value;
    }

    internal static unsafe NativeLayout.Record16Slot104* PassThroughXoAlt(NativeLayout.Record16Slot104* _Val)
    {
        NativeLayout.Record16Slot104* value = _Val;
        return value;
    }

    /// <summary>
    /// Reinterprets a KeyedMapA pointer as yx, then as ys through CastYxToYs. The address never
    /// changes, only the static type, so the ys view starts at the same address as the map.
    /// </summary>
    internal static unsafe NativeLayout.ys* CastToYs(NativeLayout.KeyedMapA* r)
    {
        NativeLayout.ys* value = CastYxToYs((NativeLayout.yx*)r);
        return value;
    }

    /// <summary>
    /// Reinterprets the KeyedMapB pointer directly as Record16Slot105 and passes it through
    /// PassThroughXqSecond, which returns it untouched.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot105* CastToXq(NativeLayout.KeyedMapB* r)
    {
        NativeLayout.Record16Slot105* value = PassThroughXqSecond((NativeLayout.Record16Slot105*)r);
        return value;
    }

    /// <summary>
    /// Views the same address as yz and then as yt through CastYzToYt. CastToYtAlt below does the
    /// identical conversion through CastYzToYtAlt.
    /// </summary>
    internal static unsafe NativeLayout.yt* CastToYt(NativeLayout.KeyedMapB* r)
    {
        NativeLayout.yt* value = CastYzToYt((NativeLayout.yz*)r);
        return value;
    }

    /// <summary>
    /// Gives a third view of a KeyedMapB: it is cast to yy, then to ys by CastYyToYs2, with no
    /// offset applied.
    /// </summary>
    internal static unsafe NativeLayout.ys* CastToYsFromXm(NativeLayout.KeyedMapB* r)
    {
        NativeLayout.ys* value = CastYyToYs2((NativeLayout.yy*)r);
        return value;
    }

    /// <summary>
    /// Compares the two pointed-to ints with strict less-than, and r is not read. Equal values give
    /// false (3 &lt; 3 is false), so argument order matters. The U1 attribute marshals the bool as
    /// a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessThanInt(NativeLayout.ys* r, int* _Left, int* _Right)
    {
        bool result = *_Left < *_Right;
        return result;
    }

    /// <summary>
    /// Views a SectionMapContainer as za and then as ys, keeping the address.
    /// </summary>
    internal static unsafe NativeLayout.ys* CastToYsFromWk(NativeLayout.SectionMapContainer* r)
    {
        NativeLayout.ys* value = CastZaToYs((NativeLayout.za*)r);
        return value;
    }

    /// <summary>
    /// Reinterprets the record as yk and hands it to sne. DestroyYm and DestroyYo below do the same
    /// with snf and sng for their record types.
    /// </summary>
    internal static unsafe void DestroyYk(NativeLayout.Record16Slot29* r)
    {
        sne((NativeLayout.yk*)r);
    }

    internal static unsafe void DestroyYm(NativeLayout.Record16Slot33* r)
    {
        snf((NativeLayout.ym*)r);
    }

    internal static unsafe void DestroyYo(NativeLayout.Record16Slot32* r)
    {
        sng((NativeLayout.yo*)r);
    }

    /// <summary>
    /// These are plain pointer reinterpretations used by the Cast helpers above. Each returns the
    /// same address under a different type and performs no check.
    /// </summary>
    internal static unsafe NativeLayout.ys* CastYxToYs(NativeLayout.yx* r)
    {
        NativeLayout.ys* result = (NativeLayout.ys*)r;
        return result;
    }

    internal static unsafe NativeLayout.ys* CastYyToYs2(NativeLayout.yy* r)
    {
        NativeLayout.ys* result = (NativeLayout.ys*)r;
        return result;
    }

    internal static unsafe NativeLayout.yt* CastYzToYt(NativeLayout.yz* r)
    {
        NativeLayout.yt* result = (NativeLayout.yt*)r;
        return result;
    }

    internal static unsafe NativeLayout.ys* CastZaToYs(NativeLayout.za* r)
    {
        NativeLayout.ys* result = (NativeLayout.ys*)r;
        return result;
    }

    /// <summary>
    /// Gets the allocator view of a KeyedMapA by casting to MapCastA and then to MapAllocatorA,
    /// with the address unchanged.
    /// </summary>
    internal static unsafe NativeLayout.MapAllocatorA* CastToXu(NativeLayout.KeyedMapA* r)
    {
        NativeLayout.MapAllocatorA* value = CastXwToXu((NativeLayout.MapCastA*)r);
        return value;
    }

    /// <summary>
    /// Returns a fixed element limit and ignores the allocator pointer. The value is the largest
    /// count whose size at 40 bytes each fits in a ulong: 461168601842738790 × 40 =
    /// 18446744073709551600, and one more would pass 2^64 − 1.
    /// </summary>
    internal static unsafe ulong MaxSizeXu(NativeLayout.MapAllocatorA* A_0)
    {
        ulong num = 461168601842738790ul;
        return num;
    }

    /// <summary>
    /// Gives rgn the block together with its byte size, computed as _Count × 40. For example, 3
    /// records give 120 bytes. The allocator pointer is not used.
    /// </summary>
    internal static unsafe void DeallocateXn(NativeLayout.MapAllocatorA* r, NativeLayout.NativeRecord40Id95* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 40ul);
    }

    internal static unsafe NativeLayout.yt* CastToYtAlt(NativeLayout.KeyedMapB* r)
    {
        NativeLayout.yt* value = CastYzToYtAlt((NativeLayout.yz*)r);
        return value;
    }

    /// <summary>
    /// Returns the fixed limit for 48-byte records, the same bound CheckedSizeYt uses.
    /// 384307168202282325 × 48 = 18446744073709551600, the largest such product that still fits in
    /// a ulong.
    /// </summary>
    internal static unsafe ulong MaxSizeYt(NativeLayout.yt* A_0)
    {
        ulong num = 384307168202282325ul;
        return num;
    }

    /// <summary>
    /// Releases a block of 48-byte records through rgn with size _Count × 48; 2 records give 96
    /// bytes.
    /// </summary>
    internal static unsafe void DeallocateXp(NativeLayout.yt* r, NativeLayout.NativeRecord48Id96* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 48ul);
    }

    /// <summary>
    /// Gets the allocator view of a SectionMapContainer through MapCastB, with no pointer
    /// arithmetic.
    /// </summary>
    internal static unsafe NativeLayout.MapAllocatorB* CastToXv(NativeLayout.SectionMapContainer* r)
    {
        NativeLayout.MapAllocatorB* value = CastXxToXv((NativeLayout.MapCastB*)r);
        return value;
    }

    /// <summary>
    /// Returns the limit for 64-byte records, equal to 2^58 − 1. Multiplying it by 64 gives 2^64 −
    /// 64, while 2^58 itself would wrap to zero. CheckedSizeXv uses the same bound.
    /// </summary>
    internal static unsafe ulong MaxSizeXv(NativeLayout.MapAllocatorB* A_0)
    {
        ulong num = 288230376151711743ul;
        return num;
    }

    /// <summary>
    /// Releases 64-byte records through rgn; 5 records are passed as 320 bytes. DeallocateWlAlt
    /// below computes the same size.
    /// </summary>
    internal static unsafe void DeallocateWl(NativeLayout.MapAllocatorB* r, NativeLayout.NativeRecord64Id92* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 64ul);
    }

    internal static unsafe NativeLayout.MapAllocatorA* CastXwToXu(NativeLayout.MapCastA* r)
    {
        NativeLayout.MapAllocatorA* result = (NativeLayout.MapAllocatorA*)r;
        return result;
    }

    internal static unsafe NativeLayout.yt* CastYzToYtAlt(NativeLayout.yz* r)
    {
        NativeLayout.yt* result = (NativeLayout.yt*)r;
        return result;
    }

    internal static unsafe NativeLayout.MapAllocatorB* CastXxToXv(NativeLayout.MapCastB* r)
    {
        NativeLayout.MapAllocatorB* result = (NativeLayout.MapAllocatorB*)r;
        return result;
    }

    /// <summary>
    /// Returns its int pointer unchanged; ConstructZeFromInt and ConstructZlFromInt use it.
    /// </summary>
    internal static unsafe int* PassThroughIntPtr(int* _Arg)
    {
        int* value = _Arg;
        return value;
    }

    /// <summary>
    /// Moves the iterator at _Where by _Off steps in place. A negative offset calls DestroyVn,
    /// which forwards to StepBackSectionIterator, once per step while counting up to zero, so −3
    /// makes three calls. A positive offset calls DestroyVnAlt and counts down, so 2 makes two
    /// calls. Zero leaves the iterator untouched.
    /// </summary>
    internal static unsafe void AdvanceVn(NativeLayout.NativeRecord8Id57* _Where, long _Off)
    {
        for (; _Off < 0L; _Off++)
        {
            DestroyVn(_Where);
        }

        while (0L < _Off)
        {
            DestroyVnAlt(_Where);
            _Off--;
        }
    }

    /// <summary>
    /// Uses the same two-loop stepping as AdvanceVn for NativeRecord8Id61. Negative offsets go
    /// through DestroyVo (StepBackKeyedIteratorB) and positive ones through DestroyVoAlt
    /// (StepForwardKeyedIteratorB).
    /// </summary>
    internal static unsafe void AdvanceVo(NativeLayout.NativeRecord8Id61* _Where, long _Off)
    {
        for (; _Off < 0L; _Off++)
        {
            DestroyVo(_Where);
        }

        while (0L < _Off)
        {
            DestroyVoAlt(_Where);
            _Off--;
        }
    }

    /// <summary>
    /// Variant for NativeRecord8Id60. It steps with DestroyVp (StepBackKeyedIteratorA) for negative
    /// offsets and DestroyVpAlt (StepForwardKeyedIteratorA) for positive ones, so −1 moves one step
    /// back and +4 moves four steps forward.
    /// </summary>
    internal static unsafe void AdvanceVp(NativeLayout.NativeRecord8Id60* _Where, long _Off)
    {
        for (; _Off < 0L; _Off++)
        {
            DestroyVp(_Where);
        }

        while (0L < _Off)
        {
            DestroyVpAlt(_Where);
            _Off--;
        }
    }

    /// <summary>
    /// Initializes the handle at r through squ, using the int pointer s, then returns r so the call
    /// can be chained.
    /// </summary>
    internal static unsafe NativeLayout.NativeHandle* ConstructZeFromInt(NativeLayout.NativeHandle* r, int* s)
    {
        squ(r, PassThroughIntPtr(s));
        NativeLayout.NativeHandle* value = r;
        return value;
    }

    /// <summary>
    /// Passes r to PassThroughExactArgs and returns r itself, not that call's result.
    /// </summary>
    internal static unsafe NativeLayout.ContainerCopyBase* ResetDq(NativeLayout.ContainerCopyBase* r)
    {
        PassThroughExactArgs(r);
        NativeLayout.ContainerCopyBase* value = r;
        return value;
    }

    /// <summary>
    /// Reinterprets the node pointer as int*, so the exposed int is whatever sits at offset zero of
    /// the node. CastXhToIntPtr and CastWiToIntPtr do the same for the other two node heads.
    /// </summary>
    internal static unsafe int* CastXfToIntPtr(NativeLayout.KeyedNodeOffset* _Val)
    {
        int* result = (int*)_Val;
        return result;
    }

    /// <summary>
    /// Swaps in a new pointer value and returns the previous one. The 8 bytes at _Val are read
    /// first, then overwritten with the 8 bytes at _New_val. If both arguments point to the same
    /// slot, the value stays and is also returned. The read and the write are two separate plain
    /// accesses, not an atomic exchange.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id95* ExchangeXnPtr(NativeLayout.NativeRecord40Id95** _Val, NativeLayout.NativeRecord40Id95** _New_val)
    {
        NativeLayout.NativeRecord40Id95* result;
        NativeLayout.NativeRecord40Id95* old = (NativeLayout.NativeRecord40Id95*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    internal static unsafe int* CastXhToIntPtr(NativeLayout.KeyedNodeHeadB* _Val)
    {
        int* result = (int*)_Val;
        return result;
    }

    internal static unsafe int* CastWiToIntPtr(NativeLayout.KeyedNodeHead* _Val)
    {
        int* result = (int*)_Val;
        return result;
    }

    /// <summary>
    /// Does the same read-old, write-new, return-old exchange for 64-byte record pointers.
    /// ExchangeWlWithVoid, ExchangeXpWithVoid and ExchangeXnWithVoid differ only in taking the new
    /// value through a void** slot.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord64Id92* ExchangeWlPtr(NativeLayout.NativeRecord64Id92** _Val, NativeLayout.NativeRecord64Id92** _New_val)
    {
        NativeLayout.NativeRecord64Id92* result;
        NativeLayout.NativeRecord64Id92* old = (NativeLayout.NativeRecord64Id92*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    /// <summary>
    /// The body is empty, so calling it leaves the slot and its target unchanged. ReleaseXpPtr,
    /// ReleaseXh, ReleaseXnPtr and ReleaseXf are empty in the same way.
    /// </summary>
    internal static unsafe void ReleaseWlPtr(NativeLayout.NativeRecord64Id92** _Obj)
    {
    }

    /// <summary>
    /// Calls FreeWi with flag 0, so only spr runs on the node and its 32 bytes are not passed to
    /// delete. The allocator argument is ignored.
    /// </summary>
    internal static unsafe void DeallocateWi(NativeLayout.MapAllocatorB* __unnamed000, NativeLayout.KeyedNodeHead* _Ptr)
    {
        FreeWi(_Ptr, 0u);
    }

    internal static unsafe NativeLayout.NativeRecord64Id92* ExchangeWlWithVoid(NativeLayout.NativeRecord64Id92** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord64Id92* result;
        NativeLayout.NativeRecord64Id92* old = (NativeLayout.NativeRecord64Id92*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    internal static unsafe void ReleaseXpPtr(NativeLayout.NativeRecord48Id96** _Obj)
    {
    }

    internal static unsafe void ReleaseXh(NativeLayout.yt* __unnamed000, NativeLayout.KeyedNodeHeadB* _Ptr)
    {
    }

    internal static unsafe NativeLayout.NativeRecord48Id96* ExchangeXpWithVoid(NativeLayout.NativeRecord48Id96** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord48Id96* result;
        NativeLayout.NativeRecord48Id96* old = (NativeLayout.NativeRecord48Id96*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    internal static unsafe void ReleaseXnPtr(NativeLayout.NativeRecord40Id95** _Obj)
    {
    }

    internal static unsafe void ReleaseXf(NativeLayout.MapAllocatorA* __unnamed000, NativeLayout.KeyedNodeOffset* _Ptr)
    {
    }

    internal static unsafe NativeLayout.NativeRecord40Id95* ExchangeXnWithVoid(NativeLayout.NativeRecord40Id95** _Val, void** _New_val)
    {
        NativeLayout.NativeRecord40Id95* result;
        NativeLayout.NativeRecord40Id95* old = (NativeLayout.NativeRecord40Id95*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    /// <summary>
    /// Returns its argument unchanged; CastToXq reaches it.
    /// </summary>
    internal static unsafe NativeLayout.Record16Slot105* PassThroughXqSecond(NativeLayout.Record16Slot105* _Val)
    {
        NativeLayout.Record16Slot105* value = _Val;
        return value;
    }

    /// <summary>
    /// Runs spr on the node first, then calls delete with 32 bytes only when bit 0 of A_0 is set:
    /// A_0 = 1 or 3 deletes, 0 or 2 does not. It returns the original address in both cases, so
    /// after a deleting call the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* FreeWi(NativeLayout.KeyedNodeHead* r, uint A_0)
    {
        spr(r);
        if ((A_0 & 1u) != 0u)
        {
            delete((void*)r, 32ul);
        }

        void* result = (void*)r;
        return result;
    }

    /// <summary>
    /// Steps the iterator back by calling StepBackKeyedIteratorA on the same address, then returns
    /// r for chaining. AdvanceVp uses it for negative offsets.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id60* DestroyVp(NativeLayout.NativeRecord8Id60* r)
    {
        StepBackKeyedIteratorA((NativeLayout.KeyedNodeIteratorA*)r);
        NativeLayout.NativeRecord8Id60* value = r;
        return value;
    }

    /// <summary>
    /// Forward counterpart of DestroyVp; it calls StepForwardKeyedIteratorA.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id60* DestroyVpAlt(NativeLayout.NativeRecord8Id60* r)
    {
        StepForwardKeyedIteratorA((NativeLayout.KeyedNodeIteratorA*)r);
        NativeLayout.NativeRecord8Id60* value = r;
        return value;
    }

    /// <summary>
    /// Steps the B iterator back through StepBackKeyedIteratorB; DestroyVoAlt below steps it
    /// forward through StepForwardKeyedIteratorB.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id61* DestroyVo(NativeLayout.NativeRecord8Id61* r)
    {
        StepBackKeyedIteratorB((NativeLayout.KeyedNodeIteratorB*)r);
        NativeLayout.NativeRecord8Id61* value = r;
        return value;
    }

    internal static unsafe NativeLayout.NativeRecord8Id61* DestroyVoAlt(NativeLayout.NativeRecord8Id61* r)
    {
        StepForwardKeyedIteratorB((NativeLayout.KeyedNodeIteratorB*)r);
        NativeLayout.NativeRecord8Id61* value = r;
        return value;
    }

    /// <summary>
    /// Used by AdvanceVn together with DestroyVnAlt: this one calls StepBackSectionIterator, while
    /// DestroyVnAlt calls ResetSectionIterator.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord8Id57* DestroyVn(NativeLayout.NativeRecord8Id57* r)
    {
        StepBackSectionIterator((NativeLayout.SectionIterator*)r);
        NativeLayout.NativeRecord8Id57* value = r;
        return value;
    }

    internal static unsafe NativeLayout.NativeRecord8Id57* DestroyVnAlt(NativeLayout.NativeRecord8Id57* r)
    {
        ResetSectionIterator((NativeLayout.SectionIterator*)r);
        NativeLayout.NativeRecord8Id57* value = r;
        return value;
    }

    /// <summary>
    /// Reinterprets the iterator as Record8Slot63 and lets sqm move it. The forward version hands
    /// the same view to snh.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeIteratorA* StepBackKeyedIteratorA(NativeLayout.KeyedNodeIteratorA* r)
    {
        sqm((NativeLayout.Record8Slot63*)r);
        NativeLayout.KeyedNodeIteratorA* value = r;
        return value;
    }

    internal static unsafe NativeLayout.KeyedNodeIteratorA* StepForwardKeyedIteratorA(NativeLayout.KeyedNodeIteratorA* r)
    {
        snh((NativeLayout.Record8Slot63*)r);
        NativeLayout.KeyedNodeIteratorA* value = r;
        return value;
    }

    /// <summary>
    /// Steps the B iterator through sqn here and sni in the forward version, both on the
    /// Record8Slot64 view.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeIteratorB* StepBackKeyedIteratorB(NativeLayout.KeyedNodeIteratorB* r)
    {
        sqn((NativeLayout.Record8Slot64*)r);
        NativeLayout.KeyedNodeIteratorB* value = r;
        return value;
    }

    internal static unsafe NativeLayout.KeyedNodeIteratorB* StepForwardKeyedIteratorB(NativeLayout.KeyedNodeIteratorB* r)
    {
        sni((NativeLayout.Record8Slot64*)r);
        NativeLayout.KeyedNodeIteratorB* value = r;
        return value;
    }

    /// <summary>
    /// Steps the section iterator back through sqo on its Record8Slot60 view.
    /// </summary>
    internal static unsafe NativeLayout.SectionIterator* StepBackSectionIterator(NativeLayout.SectionIterator* r)
    {
        sqo((NativeLayout.Record8Slot60*)r);
        NativeLayout.SectionIterator* value = r;
        return value;
    }

    /// <summary>
    /// Gets raw storage for _Count 40-byte records. MaxElements40 turns the count into a byte size,
    /// AllocateBytes2 obtains the block, and the result is cast to the record type. Nothing is
    /// constructed in the block, and the allocator pointer is not used.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord40Id95* AllocateXn(NativeLayout.MapAllocatorA* r, ulong _Count)
    {
        NativeLayout.NativeRecord40Id95* result = (NativeLayout.NativeRecord40Id95*)AllocateBytes2(MaxElements40(_Count));
        return result;
    }

    /// <summary>
    /// Allocates 48-byte records, sized by CheckedSizeYt so that counts above its bound are sent to
    /// qsz before the multiplication; 10 records request 480 bytes.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord48Id96* AllocateXp(NativeLayout.yt* r, ulong _Count)
    {
        NativeLayout.NativeRecord48Id96* result = (NativeLayout.NativeRecord48Id96*)AllocateBytes2(CheckedSizeYt(_Count));
        return result;
    }

    /// <summary>
    /// Allocates 64-byte records, sized through CheckedSizeXv; 4 records request 256 bytes.
    /// </summary>
    internal static unsafe NativeLayout.NativeRecord64Id92* AllocateWl(NativeLayout.MapAllocatorB* r, ulong _Count)
    {
        NativeLayout.NativeRecord64Id92* result = (NativeLayout.NativeRecord64Id92*)AllocateBytes2(CheckedSizeXv(_Count));
        return result;
    }

    internal static unsafe NativeLayout.NativeRecord40Id95** PassThroughXnPtr(NativeLayout.NativeRecord40Id95** _Arg)
    {
        NativeLayout.NativeRecord40Id95** value = _Arg;
        return value;
    }

    internal static unsafe bool* PassThroughBoolPtr(bool* _Arg)
    {
        bool* value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.piecewise_construct_t* PassThroughPiecewise(NativeLayout.piecewise_construct_t* _Arg)
    {
        NativeLayout.piecewise_construct_t* value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.NativeHandle* PassThroughZe(NativeLayout.NativeHandle* _Arg)
    {
        NativeLayout.NativeHandle* value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.ContainerCopyBase* PassThroughDq(NativeLayout.ContainerCopyBase* _Arg)
    {
        NativeLayout.ContainerCopyBase* value = _Arg;
        return value;
    }

    /// <summary>
    /// Writes the pointer value stored at r into the 8-byte slot that PlacementNew returns for
    /// _Obj, so both slots name the same record. ConstructXpFromPtr and ConstructWlFromPtr do the
    /// same for their record types.
    /// </summary>
    internal static unsafe void ConstructXnFromPtr(NativeLayout.NativeRecord40Id95** _Obj, NativeLayout.NativeRecord40Id95** r)
    {
        *(long*)PlacementNew(8ul, (void*)PassThroughXnPtrSecond(_Obj)) = *(long*)PassThroughXnPtrThird(r);
    }

    internal static unsafe NativeLayout.NativeRecord40Id95** PassThroughXnPtrAlt(NativeLayout.NativeRecord40Id95** _Arg)
    {
        NativeLayout.NativeRecord40Id95** value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.NativeRecord48Id96** PassThroughXpPtr(NativeLayout.NativeRecord48Id96** _Arg)
    {
        NativeLayout.NativeRecord48Id96** value = _Arg;
        return value;
    }

    internal static unsafe void ConstructXpFromPtr(NativeLayout.NativeRecord48Id96** _Obj, NativeLayout.NativeRecord48Id96** r)
    {
        *(long*)PlacementNew(8ul, (void*)PassThroughXpPtrSecond(_Obj)) = *(long*)PassThroughXpPtrThird(r);
    }

    internal static unsafe NativeLayout.NativeRecord48Id96** PassThroughXpPtrAlt(NativeLayout.NativeRecord48Id96** _Arg)
    {
        NativeLayout.NativeRecord48Id96** value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.NativeRecord64Id92** PassThroughWlPtr(NativeLayout.NativeRecord64Id92** _Arg)
    {
        NativeLayout.NativeRecord64Id92** value = _Arg;
        return value;
    }

    internal static unsafe void ConstructWlFromPtr(NativeLayout.NativeRecord64Id92** _Obj, NativeLayout.NativeRecord64Id92** r)
    {
        *(long*)PlacementNew(8ul, (void*)PassThroughWlPtrSecond(_Obj)) = *(long*)PassThroughWlPtrThird(r);
    }

    internal static unsafe NativeLayout.NativeRecord64Id92** PassThroughWlPtrAlt(NativeLayout.NativeRecord64Id92** _Arg)
    {
        NativeLayout.NativeRecord64Id92** value = _Arg;
        return value;
    }

    /// <summary>
    /// Turns a count of 48-byte records into bytes. Counts above 384307168202282325 go to qsz,
    /// because past that point count × 48 no longer fits in a ulong; otherwise 7 gives 336.
    /// </summary>
    internal static ulong CheckedSizeYt(ulong _Count)
    {
        if (_Count > 384307168202282325uL)
        {
            qsz();
        }

        ulong result = _Count * 48;
        return result;
    }

    /// <summary>
    /// Applies the same check to 64-byte records with the bound 2^58 − 1; 3 gives 192.
    /// </summary>
    internal static ulong CheckedSizeXv(ulong _Count)
    {
        if (_Count > 288230376151711743uL)
        {
            qsz();
        }

        ulong result = _Count * 64;
        return result;
    }

    /// <summary>
    /// Releases 40-byte records through rgn exactly as DeallocateXn does, ignoring the allocator.
    /// DeallocateWlAlt mirrors DeallocateWl for 64-byte records.
    /// </summary>
    internal static unsafe void DeallocateXnAlt(NativeLayout.MapAllocatorA* __unnamed000, NativeLayout.NativeRecord40Id95* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 40ul);
    }

    internal static unsafe void DeallocateWlAlt(NativeLayout.MapAllocatorB* __unnamed000, NativeLayout.NativeRecord64Id92* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 64ul);
    }

    /// <summary>
    /// Builds the node at r piecewise by forwarding both pointer arguments to ssb, together with
    /// one value of type vx and one of type vw. The piecewise_construct_t argument only selects
    /// this overload and is not read. Returns r.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeOffset* ConstructKeyedNodeOffset(NativeLayout.KeyedNodeOffset* r, NativeLayout.piecewise_construct_t __unnamed000, NativeLayout.NativeHandle* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw __unnamed001_0;
        NativeLayout.vx __unnamed002_0;
        ssb(r, _Val1, _Val2, __unnamed002_0, __unnamed001_0);
        return r;
    }

    internal static unsafe NativeLayout.NativeRecord40Id95** PassThroughXnPtrSecond(NativeLayout.NativeRecord40Id95** _Val)
    {
        NativeLayout.NativeRecord40Id95** result = _Val;
        return result;
    }

    internal static unsafe NativeLayout.NativeRecord40Id95** PassThroughXnPtrThird(NativeLayout.NativeRecord40Id95** _Arg)
    {
        NativeLayout.NativeRecord40Id95** value = _Arg;
        return value;
    }

    /// <summary>
    /// Does the same piecewise forwarding for KeyedNodeHeadB, through ssc.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHeadB* ConstructKeyedNodeHeadB(NativeLayout.KeyedNodeHeadB* r, NativeLayout.piecewise_construct_t __unnamed000, NativeLayout.NativeHandle* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw __unnamed001_0;
        NativeLayout.vx __unnamed002_0;
        ssc(r, _Val1, _Val2, __unnamed002_0, __unnamed001_0);
        return r;
    }

    internal static unsafe NativeLayout.NativeRecord48Id96** PassThroughXpPtrSecond(NativeLayout.NativeRecord48Id96** _Val)
    {
        NativeLayout.NativeRecord48Id96** result = _Val;
        return result;
    }

    internal static unsafe NativeLayout.NativeRecord48Id96** PassThroughXpPtrThird(NativeLayout.NativeRecord48Id96** _Arg)
    {
        NativeLayout.NativeRecord48Id96** value = _Arg;
        return value;
    }

    /// <summary>
    /// Does the same piecewise forwarding for KeyedNodeHead, through ssd.
    /// </summary>
    internal static unsafe NativeLayout.KeyedNodeHead* ConstructKeyedNodeHead(NativeLayout.KeyedNodeHead* r, NativeLayout.piecewise_construct_t __unnamed000, NativeLayout.NativeHandle* _Val1, NativeLayout.ContainerCopyBase* _Val2)
    {
        NativeLayout.vw __unnamed001_0;
        NativeLayout.vx __unnamed002_0;
        ssd(r, _Val1, _Val2, __unnamed002_0, __unnamed001_0);
        return r;
    }

    internal static unsafe NativeLayout.NativeRecord64Id92** PassThroughWlPtrSecond(NativeLayout.NativeRecord64Id92** _Val)
    {
        NativeLayout.NativeRecord64Id92** result = _Val;
        return result;
    }

    internal static unsafe NativeLayout.NativeRecord64Id92** PassThroughWlPtrThird(NativeLayout.NativeRecord64Id92** _Arg)
    {
        NativeLayout.NativeRecord64Id92** value = _Arg;
        return value;
    }

    /// <summary>
    /// Stores the int pointer's address in the first 8 bytes of r and returns r; no other bytes are
    /// written.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot132* ConstructZlFromInt(NativeLayout.Record8Slot132* r, int* _Arg)
    {
        *(long*)r = (long)PassThroughIntPtr(_Arg);
        return r;
    }

    internal static unsafe NativeLayout.NativeHandle* PassThroughZeAlt(NativeLayout.NativeHandle* _Arg)
    {
        NativeLayout.NativeHandle* value = _Arg;
        return value;
    }

    /// <summary>
    /// Reads the first 8 bytes of the handle as an int pointer; nothing is dereferenced here.
    /// </summary>
    internal static unsafe int* ReadZeTupleInt(NativeLayout.NativeHandle* _Tuple)
    {
        int* result = (int*)(*(long*)_Tuple);
        return result;
    }

    /// <summary>
    /// Sets ezp to √2 ≈ 1.41421. InitReciprocalEzn divides by ezp, so it has to run after this one
    /// to get 1/√2 ≈ 0.70711.
    /// </summary>
    internal static void InitSqrtEzp()
    {
        ezp = sqrt(2.0);
    }

    /// <summary>
    /// Derives ezn from ezp; calling it before InitSqrtEzp divides by whatever ezp holds at that
    /// moment.
    /// </summary>
    internal static void InitReciprocalEzn()
    {
        ezn = 1.0 / ezp;
    }

    /// <summary>
    /// Same √2 and reciprocal pair for ezx and ezv. InitReciprocalEzv reads ezx, so InitSqrtEzx
    /// must run first.
    /// </summary>
    internal static void InitSqrtEzx()
    {
        ezx = sqrt(2.0);
    }

    internal static void InitReciprocalEzv()
    {
        ezv = 1.0 / ezx;
    }

    /// <summary>
    /// Pair for fal and fae. fae is computed from fal, so it depends on this method running first.
    /// </summary>
    internal static void InitSqrtFal()
    {
        fal = sqrt(2.0);
    }

    internal static void InitReciprocalFae()
    {
        fae = 1.0 / fal;
    }

    /// <summary>
    /// Indexes an array of cross-section pointers. The first 8 bytes of the 24-byte block hold the
    /// base address, and the slot is base + _Pos × 8, so _Pos = 3 gives base + 24. There is no
    /// bounds check, so _Pos must be below the element count.
    /// </summary>
    internal static unsafe Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** GetCrossSectionAt(NativeLayout.aap* r, ulong _Pos)
    {
        Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** result;
        NativeLayout.NativeBlock24Bytes129* block = (NativeLayout.NativeBlock24Bytes129*)r;
        result = (Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection**)(*(long*)block + (long)((ulong)((long)_Pos * 8L)));
        return result;
    }

    /// <summary>
    /// Delegates clearing of the cross-section container to stf.
    /// </summary>
    internal static unsafe void ClearCrossSections(NativeLayout.aap* r)
    {
        stf(r);
    }

    /// <summary>
    /// Uses the same addressing for doubles: the base address comes from the first 8 bytes, plus 8
    /// bytes per index, so index 2 lands at base + 16. There is no range check.
    /// </summary>
    internal static unsafe double* GetDoubleAt(NativeLayout.DoubleNode* r, ulong _Pos)
    {
        double* result;
        NativeLayout.NativeBlock24Bytes131* block = (NativeLayout.NativeBlock24Bytes131*)r;
        result = (double*)(*(long*)block + (long)((ulong)((long)_Pos * 8L)));
        return result;
    }

    /// <summary>
    /// Hands the value pointer to stc, unchanged after PassThroughDoublePtr2.
    /// </summary>
    internal static unsafe void AddDouble(NativeLayout.DoubleNode* r, double* _Val)
    {
        stc(r, PassThroughDoublePtr2(_Val));
    }

    internal static unsafe void ClearDoubleRange(NativeLayout.DoubleNode* r, double* _First, double* _Last)
    {
    }

    /// <summary>
    /// Reinterprets the container as aas and then as aar, giving the allocator view at the same
    /// address.
    /// </summary>
    internal static unsafe NativeLayout.aar* GetCrossSectionAllocator(NativeLayout.aap* r)
    {
        NativeLayout.aar* result = CastAasToAar((NativeLayout.aas*)r);
        return result;
    }

    /// <summary>
    /// Forwards the range and the allocator view to DestroyCrossSectionRange, whose body is empty,
    /// so the elements in [_First, _Last) are left as they are.
    /// </summary>
    internal static unsafe void ClearCrossSectionRange(NativeLayout.aap* r, Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** _First, Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** _Last)
    {
        DestroyCrossSectionRange(_First, _Last, GetCrossSectionAllocator(r));
    }

    /// <summary>
    /// Releases the pointer array through rgn at 8 bytes per slot; 6 slots give 48 bytes.
    /// </summary>
    internal static unsafe void DeallocateCrossSections(NativeLayout.aar* r, Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 8ul);
    }

    internal static unsafe NativeLayout.aar* CastAasToAar(NativeLayout.aas* r)
    {
        NativeLayout.aar* result = (NativeLayout.aar*)r;
        return result;
    }

    internal static unsafe double* PassThroughDoublePtr2(double* _Arg)
    {
        double* value = _Arg;
        return value;
    }

    internal static unsafe double* PassThroughDoublePtrAlt(double* _Arg)
    {
        double* value = _Arg;
        return value;
    }

    /// <summary>
    /// Copies the 8 bytes of the double at r into the slot PlacementNew returns for _Ptr. This is a
    /// raw bit copy, not a numeric conversion.
    /// </summary>
    internal static unsafe void ConstructDoubleAt(NativeLayout.DoubleAllocator* __unnamed000, double* _Ptr, double* r)
    {
        *(long*)PlacementNew(8ul, (void*)_Ptr) = *(long*)PassThroughDoublePtrAlt(r);
    }

    internal static unsafe void DestroyCrossSectionRange(Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** _First, Cyvovo.Beldalio.Core.Modeler.Sections.ICrossSection** _Last, NativeLayout.aar* _Al)
    {
    }

    /// <summary>
    /// Copies the doubles in [_First, _Last) to _Dest through stv, using GetGiStorage of the
    /// container, and returns stv's result. CopyDoublesWithTag makes the same call but discards the
    /// result; its tag only selects the overload.
    /// </summary>
    internal static unsafe double* CopyDoubles(NativeLayout.DoubleNode* r, double* _First, double* _Last, double* _Dest)
    {
        double* result = stv(_First, _Last, _Dest, GetGiStorage(r));
        return result;
    }

    internal static unsafe void CopyDoublesWithTag(NativeLayout.DoubleNode* r, double* _First, double* _Last, double* _Dest, NativeLayout.AllocatorTag __unnamed003)
    {
        stv(_First, _Last, _Dest, GetGiStorage(r));
    }

    /// <summary>
    /// √2 pair for fbw and fbo. InitReciprocalFbo reads fbw, so it must follow this call.
    /// </summary>
    internal static void InitSqrtFbw()
    {
        fbw = sqrt(2.0);
    }

    internal static void InitReciprocalFbo()
    {
        fbo = 1.0 / fbw;
    }

    /// <summary>
    /// Reads the Polygon2D pointer held by the iterator and returns it unchanged through
    /// PassThroughPolygon.
    /// </summary>
    internal static unsafe Quadri.Math.Polygon2D* GetPolygonPtr(NativeLayout.NativeBlock8Bytes71* r)
    {
        Quadri.Math.Polygon2D* result = PassThroughPolygon(GetPolygonFromIter((NativeLayout.NativeBlock8Bytes39*)r));
        return result;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygon(Quadri.Math.Polygon2D* _Ptr)
    {
        Quadri.Math.Polygon2D* value = _Ptr;
        return value;
    }

    /// <summary>
    /// Returns the negation of EqualPolygonIter, so two iterators at the same address give false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NotEqualPolygonIter(NativeLayout.NativeBlock8Bytes39* r, NativeLayout.NativeBlock8Bytes39* _Right)
    {
        bool result = !EqualPolygonIter(r, _Right);
        return result;
    }

    /// <summary>
    /// Moves the iterator to the next polygon by adding 120 bytes to its stored address. That is
    /// the element size DeallocatePolygons and CheckedSizePolygons use; starting at base, two calls
    /// reach base + 240.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes39* AdvancePolygonIter(NativeLayout.NativeBlock8Bytes39* r)
    {
        *(long*)r += 120L;
        NativeLayout.NativeBlock8Bytes39* value = r;
        return value;
    }

    /// <summary>
    /// The iterator's first 8 bytes are its current Polygon2D address.
    /// </summary>
    internal static unsafe Quadri.Math.Polygon2D* GetPolygonFromIter(NativeLayout.NativeBlock8Bytes39* r)
    {
        Quadri.Math.Polygon2D* result = (Quadri.Math.Polygon2D*)(*(long*)r);
        return result;
    }

    /// <summary>
    /// Builds an iterator in s at the first element. The base Polygon2D address is read from the
    /// first 8 bytes of the vector block, and the block itself is registered as the iterator's
    /// container. Returns s.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes71* GetPolygonVector(NativeLayout.ft* r, NativeLayout.NativeBlock8Bytes71* s)
    {
        NativeLayout.NativeBlock24Bytes110* vector = (NativeLayout.NativeBlock24Bytes110*)r;
        InitPolygonIter(s, (Quadri.Math.Polygon2D*)(*(long*)vector), (NativeLayout._Container_base0*)PassThroughLj(vector));
        NativeLayout.NativeBlock8Bytes71* result = s;
        return result;
    }

    /// <summary>
    /// Adding a polygon is delegated to sul, and PopPolygon below delegates to suu.
    /// </summary>
    internal static unsafe void PushPolygon(NativeLayout.ft* r, Quadri.Math.Polygon2D* _Val)
    {
        sul(r, _Val);
    }

    internal static unsafe void PopPolygon(NativeLayout.ft* r)
    {
        suu(r);
    }

    /// <summary>
    /// Forwards to SetPolygonIter on the 8-byte iterator view and returns r.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes71* InitPolygonIter(NativeLayout.NativeBlock8Bytes71* r, Quadri.Math.Polygon2D* A_0, NativeLayout._Container_base0* A_1)
    {
        SetPolygonIter((NativeLayout.NativeBlock8Bytes39*)r, A_0, A_1);
        return r;
    }

    /// <summary>
    /// CheckPolygonIter has an empty body, so equality comes down to comparing the two stored
    /// 8-byte addresses.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualPolygonIter(NativeLayout.NativeBlock8Bytes39* r, NativeLayout.NativeBlock8Bytes39* _Right)
    {
        CheckPolygonIter(r, _Right);
        bool result = *(long*)r == *(long*)_Right;
        return result;
    }

    /// <summary>
    /// Writes the element address into the iterator first, then links the iterator to the vector
    /// through SetIteratorContainer.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes39* SetPolygonIter(NativeLayout.NativeBlock8Bytes39* r, Quadri.Math.Polygon2D* _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(long*)r = (long)_Parg;
        SetIteratorContainer((NativeLayout._Iterator_base0*)r, (void*)_Pvector);
        return r;
    }

    /// <summary>
    /// Gives the storage view of the polygon vector: the ft pointer is cast to le and then to kp,
    /// at the same address.
    /// </summary>
    internal static unsafe NativeLayout.kp* GetPolygonStorage(NativeLayout.ft* r)
    {
        NativeLayout.kp* result = CastLeToKp((NativeLayout.le*)r);
        return result;
    }

    internal static unsafe void ClearPolygonRange(NativeLayout.ft* r, Quadri.Math.Polygon2D* _First, Quadri.Math.Polygon2D* _Last)
    {
    }

    /// <summary>
    /// Hands both vector blocks to suy; the tag argument only picks this overload.
    /// </summary>
    internal static unsafe void MovePolygonVector(NativeLayout.ft* r, NativeLayout.ft* _Right, NativeLayout.AllocatorTag __unnamed001)
    {
        suy((NativeLayout.NativeBlock24Bytes110*)r, (NativeLayout.NativeBlock24Bytes110*)_Right);
    }

    internal static unsafe void CheckPolygonIter(NativeLayout.NativeBlock8Bytes39* r, NativeLayout.NativeBlock8Bytes39* _Right)
    {
    }

    internal static unsafe NativeLayout.kp* CastLeToKp(NativeLayout.le* r)
    {
        NativeLayout.kp* result = (NativeLayout.kp*)r;
        return result;
    }

    /// <summary>
    /// Appends the polygons in [_First, _Last) through svj, using the vector's storage view.
    /// </summary>
    internal static unsafe void AppendPolygonRange(NativeLayout.ft* r, Quadri.Math.Polygon2D* _First, Quadri.Math.Polygon2D* _Last)
    {
        svj(_First, _Last, GetPolygonStorage(r));
    }

    /// <summary>
    /// Releases polygon storage through rgn at 120 bytes per element; 4 polygons give 480 bytes.
    /// </summary>
    internal static unsafe void DeallocatePolygons(NativeLayout.kp* r, Quadri.Math.Polygon2D* _Ptr, ulong _Count)
    {
        rgn((void*)_Ptr, _Count * 120ul);
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes110* PassThroughLj(NativeLayout.NativeBlock24Bytes110* _Val)
    {
        NativeLayout.NativeBlock24Bytes110* value = _Val;
        return value;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonAlt(Quadri.Math.Polygon2D* _Arg)
    {
        Quadri.Math.Polygon2D* value = _Arg;
        return value;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonSecond(Quadri.Math.Polygon2D* _Ptr)
    {
        Quadri.Math.Polygon2D* value = _Ptr;
        return value;
    }

    internal static unsafe NativeLayout.kp* PassThroughKp(NativeLayout.kp* _Arg)
    {
        NativeLayout.kp* value = _Arg;
        return value;
    }

    /// <summary>
    /// Runs _Val1 through PassThroughKpSecond without using the result, then initializes the
    /// 24-byte block at r with svk. ConstructPolygonsEmpty differs only in first passing r itself
    /// through PassThroughKpAlt.
    /// </summary>
    internal static unsafe NativeLayout.le* ConstructPolygonsFromValue(NativeLayout.le* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.kp* _Val1)
    {
        PassThroughKpSecond(_Val1);
        NativeLayout.le* container = r;
        svk((NativeLayout.NativeBlock24Bytes110*)container);
        return r;
    }

    internal static unsafe NativeLayout.le* ConstructPolygonsEmpty(NativeLayout.le* r, NativeLayout._Zero_then_variadic_args_t __unnamed000)
    {
        PassThroughKpAlt((NativeLayout.kp*)r);
        NativeLayout.le* container = r;
        svk((NativeLayout.NativeBlock24Bytes110*)container);
        return r;
    }

    /// <summary>
    /// Chooses the size for growth by half. num is svu(r). If num &gt; svq(r) − num/2, meaning num
    /// + num/2 would pass svq(r), _Newsize is returned as is. Otherwise the candidate num + num/2
    /// (integer halving) is raised to _Newsize when smaller. With num = 10 the candidate is 15, so
    /// _Newsize 12 returns 15 and _Newsize 20 returns 20; num = 5 gives 7.
    /// </summary>
    internal static unsafe ulong GrowPolygonCapacity(NativeLayout.ft* r, ulong _Newsize)
    {
        ulong num = svu(r);
        ulong result;
        if (num > svq(r) - num / 2)
        {
            result = _Newsize;
        }
        else
        {
            ulong num2 = num + num / 2;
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
    /// Copies [_First, _Last) to _Dest through svy and returns its result. CopyPolygonsWithTag uses
    /// swa instead and returns nothing.
    /// </summary>
    internal static unsafe Quadri.Math.Polygon2D* CopyPolygons(NativeLayout.ft* r, Quadri.Math.Polygon2D* _First, Quadri.Math.Polygon2D* _Last, Quadri.Math.Polygon2D* _Dest)
    {
        Quadri.Math.Polygon2D* result = svy(_First, _Last, _Dest, GetPolygonStorage(r));
        return result;
    }

    /// <summary>
    /// Gets raw storage for _Count polygons of 120 bytes each, sized by CheckedSizePolygons.
    /// </summary>
    internal static unsafe Quadri.Math.Polygon2D* AllocatePolygons(NativeLayout.kp* r, ulong _Count)
    {
        Quadri.Math.Polygon2D* result = (Quadri.Math.Polygon2D*)AllocateBytes2(CheckedSizePolygons(_Count));
        return result;
    }

    internal static unsafe NativeLayout.kp* PassThroughKpAlt(NativeLayout.kp* r)
    {
        return r;
    }

    internal static unsafe NativeLayout.kp* GetPolygonStorageAlt(NativeLayout.ft* r)
    {
        NativeLayout.kp* result = CastLeToKpAlt((NativeLayout.le*)r);
        return result;
    }

    internal static unsafe void CopyPolygonsWithTag(NativeLayout.ft* r, Quadri.Math.Polygon2D* _First, Quadri.Math.Polygon2D* _Last, Quadri.Math.Polygon2D* _Dest, NativeLayout.AllocatorTagMove __unnamed003)
    {
        swa(_First, _Last, _Dest, GetPolygonStorage(r));
    }

    /// <summary>
    /// Returns the largest polygon count whose byte size at 120 each fits in a ulong:
    /// 153722867280912930 × 120 = 18446744073709551600. The argument is ignored.
    /// </summary>
    internal static unsafe ulong MaxSizePolygons(NativeLayout.kp* A_0)
    {
        ulong num = 153722867280912930ul;
        return num;
    }

    internal static unsafe NativeLayout.kp* CastLeToKpAlt(NativeLayout.le* r)
    {
        NativeLayout.kp* result = (NativeLayout.kp*)r;
        return result;
    }

    internal static unsafe NativeLayout.kp* PassThroughKpSecond(NativeLayout.kp* _Arg)
    {
        NativeLayout.kp* value = _Arg;
        return value;
    }

    /// <summary>
    /// Converts a polygon count to bytes. Counts above the MaxSizePolygons value go to qsz;
    /// otherwise 3 polygons give 360 bytes.
    /// </summary>
    internal static ulong CheckedSizePolygons(ulong _Count)
    {
        if (_Count > 153722867280912930uL)
        {
            qsz();
        }

        ulong result = _Count * 120;
        return result;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonThird(Quadri.Math.Polygon2D* _Ptr)
    {
        Quadri.Math.Polygon2D* value = _Ptr;
        return value;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonFourth(Quadri.Math.Polygon2D* _Arg)
    {
        Quadri.Math.Polygon2D* value = _Arg;
        return value;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonFifth(Quadri.Math.Polygon2D* _Arg)
    {
        Quadri.Math.Polygon2D* value = _Arg;
        return value;
    }

    internal static unsafe Quadri.Math.Polygon2D* PassThroughPolygonSixth(Quadri.Math.Polygon2D* _Arg)
    {
        Quadri.Math.Polygon2D* value = _Arg;
        return value;
    }

    /// <summary>
    /// Sets up √2 and reciprocal pairs for fer/fep and fga/ffi. Each reciprocal reads its square
    /// root, so the sqrt initializer must run first.
    /// </summary>
    internal static void InitSqrtFer()
    {
        fer = sqrt(2.0);
    }

    internal static void InitReciprocalFep()
    {
        fep = 1.0 / fer;
    }

    internal static void InitSqrtFga()
    {
        fga = sqrt(2.0);
    }

    internal static void InitReciprocalFfi()
    {
        ffi = 1.0 / fga;
    }

    /// <summary>
    /// Reads one character with fgetc. A return of −1 (end of file or error) gives false and leaves
    /// *_Byte unchanged. Otherwise the value is narrowed to sbyte, so 200 is stored as −56, and
    /// true is returned.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ReadByte(sbyte* _Byte, _iobuf* _File)
    {
        bool result;
        int num = fgetc(_File);
        if (num == -1)
        {
            result = false;
        }
        else
        {
            *_Byte = (sbyte)num;
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Writes one byte with fputc; only a result of −1 counts as failure.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WriteByte(sbyte _Byte, _iobuf* _File)
    {
        return fputc(_Byte, _File) != -1;
    }

    /// <summary>
    /// Pushes the byte back with ungetc after converting it to byte, so a stored −1 becomes 255 and
    /// is not taken for the −1 failure value.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UngetByte(sbyte* _Byte, _iobuf* _File)
    {
        bool result = ungetc((byte)(*_Byte), _File) != -1;
        return result;
    }

    /// <summary>
    /// Converts the locale through sza and hands the result, together with r, to syh.
    /// </summary>
    internal static unsafe void ImbueLocale(NativeLayout.ach* r, NativeLayout.locale* _Loc)
    {
        syh(r, sza(_Loc));
    }

    /// <summary>
    /// Keeps only the low 8 bits of the int as a signed byte: 65 stays 65, and 200 becomes −56.
    /// </summary>
    internal static unsafe sbyte ConvertMetaToByte(int* _Meta)
    {
        sbyte result = (sbyte)(*_Meta);
        return result;
    }

    /// <summary>
    /// This and GetStreamBufferAlt both view the string as ArrayBase and return GetHzCString's
    /// pointer.
    /// </summary>
    internal static unsafe sbyte* GetStreamBuffer(NativeLayout.NativeString* r)
    {
        sbyte* result = GetHzCString((NativeLayout.ArrayBase*)r);
        return result;
    }

    internal static unsafe sbyte* GetStreamBufferAlt(NativeLayout.NativeString* r)
    {
        sbyte* result = GetHzCString((NativeLayout.ArrayBase*)r);
        return result;
    }

    /// <summary>
    /// Returns −1, the same value ReadByte and WriteByte treat as failure from fgetc and fputc.
    /// </summary>
    internal static int EofValue()
    {
        int num = -1;
        return num;
    }

    /// <summary>
    /// Maps the end-of-file value to one that is not end-of-file. EofValue is −1, not 0, so an
    /// input of −1 yields 0; any other int is returned unchanged, for example 65 stays 65.
    /// </summary>
    internal static unsafe int ToIntMeta(int* _Meta)
    {
        int num = ((*_Meta == EofValue()) ? ((EofValue() == 0) ? 1 : 0) : (*_Meta));
        int result = num;
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualInts(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Widens the character through byte, so the result is never negative: −1 reads as 255, and 65
    /// as 65.
    /// </summary>
    internal static unsafe int ReadCharAsInt(sbyte* _Ch)
    {
        int result = (byte)(*_Ch);
        return result;
    }

    internal static unsafe void ClearByteRange(sbyte** _First, sbyte** _Last)
    {
    }

    internal static unsafe NativeLayout.hc* PassThroughHc(NativeLayout.hc* _Val)
    {
        NativeLayout.hc* value = _Val;
        return value;
    }

    internal static unsafe NativeLayout.ach* PassThroughAch(NativeLayout.ach* _Val)
    {
        NativeLayout.ach* value = _Val;
        return value;
    }

    /// <summary>
    /// Acts only when the first 8 bytes of r are non-zero. It then passes the mm view of r and that
    /// stored value to szh; a zero value makes the call do nothing.
    /// </summary>
    internal static unsafe void ReleaseFacets(NativeLayout.mb* r)
    {
        if (*(long*)r != 0L)
        {
            szh(CastMlToMm((NativeLayout.ml*)r), *(long*)r);
        }
    }

    internal static unsafe NativeLayout.mm* CastMlToMm(NativeLayout.ml* r)
    {
        NativeLayout.mm* result = (NativeLayout.mm*)r;
        return result;
    }

    /// <summary>
    /// Exchanges facet pointers in the same read-old, write-new, return-old order as the record
    /// exchanges above.
    /// </summary>
    internal static unsafe NativeLayout._Facet_base* ExchangeFacetPtr(NativeLayout._Facet_base** _Val, NativeLayout._Facet_base** _New_val)
    {
        NativeLayout._Facet_base* result;
        NativeLayout._Facet_base* old = (NativeLayout._Facet_base*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        result = old;
        return result;
    }

    /// <summary>
    /// Copies the facet pointer stored at s into the first 8 bytes of r; the tag argument only
    /// selects the overload.
    /// </summary>
    internal static unsafe NativeLayout.ml* ConstructFacetsEmpty(NativeLayout.ml* r, NativeLayout._Zero_then_variadic_args_t __unnamed000, NativeLayout._Facet_base** s)
    {
        *(long*)r = *(long*)PassThroughFacetPtr(s);
        return r;
    }

    /// <summary>
    /// Passes _Val1 through PassThroughJw2 without using the result and initializes the block at r
    /// through rhv.
    /// </summary>
    internal static unsafe NativeLayout.ArrayHandle* ConstructFacetsFromValue(NativeLayout.ArrayHandle* r, NativeLayout._One_then_variadic_args_t __unnamed000, NativeLayout.ArrayHolder* _Val1)
    {
        PassThroughJw2(_Val1);
        NativeLayout.ArrayHandle* handle = r;
        rhv((NativeLayout.ArrayBase*)handle);
        return r;
    }

    internal static unsafe sbyte* PassThroughBytePtr(sbyte* _Ptr)
    {
        sbyte* value = _Ptr;
        return value;
    }

    internal static unsafe NativeLayout._Facet_base** PassThroughFacetPtr(NativeLayout._Facet_base** _Arg)
    {
        NativeLayout._Facet_base** value = _Arg;
        return value;
    }

    internal static unsafe NativeLayout.ArrayHolder* PassThroughJw2(NativeLayout.ArrayHolder* _Arg)
    {
        NativeLayout.ArrayHolder* value = _Arg;
        return value;
    }

    /// <summary>
    /// √2 pairs for fkg/fke and fkr/fkn follow the same order rule: the square root first, then its
    /// reciprocal.
    /// </summary>
    internal static void InitSqrtFkg()
    {
        fkg = sqrt(2.0);
    }

    internal static void InitReciprocalFke()
    {
        fke = 1.0 / fkg;
    }

    /// <summary>
    /// Returns r and ignores A_0; the Alt variant is identical.
    /// </summary>
    internal static unsafe Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* PassThroughSegmentationService(Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* r, Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* A_0)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* result = r;
        return result;
    }

    internal static unsafe Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* PassThroughSegmentationServiceAlt(Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* r, Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* A_0)
    {
        Cyvovo.Beldalio.Core.Modeler.Quantity.SegmentationService* result = r;
        return result;
    }

    internal static void InitSqrtFkr()
    {
        fkr = sqrt(2.0);
    }

    internal static void InitReciprocalFkn()
    {
        fkn = 1.0 / fkr;
    }

    /// <summary>
    /// Returns the start measure of the alignment's first horizontal segment. It returns 0.0 when
    /// there is no alignment, no spatial attributes, or a null or empty horizontal segment set.
    /// Only the attribute at index 0 is examined.
    /// </summary>
    internal static double GetStationStartFromAlignment(Cyvovo.Beldalio.Core.QuadriFeatureItem alignment)
    {
        Cyvovo.Beldalio.Core.QuadriDesignCurveSegmentSet quadriDesignCurveSegmentSet;
        double result;
        if (alignment == null)
        {
            result = 0.0;
        }
        else if (alignment.SpatialAttributes.Count == 0)
        {
            result = 0.0;
        }
        else
        {
            double num = 0.0;
            Cyvovo.Beldalio.Core.QuadriDesignCurve3DAttribute quadriDesignCurve3DAttribute = alignment.SpatialAttributes.GetAttributeAt(0) as Cyvovo.Beldalio.Core.QuadriDesignCurve3DAttribute;
            quadriDesignCurveSegmentSet = quadriDesignCurve3DAttribute.DesignCurve.HorizontalSegments;
            // A null and an empty segment set both keep the 0.0 default in num.
            if (quadriDesignCurveSegmentSet != null && quadriDesignCurveSegmentSet.Count > 0)
            {
                num = quadriDesignCurveSegmentSet.GetStartMeasureAt(0);
            }

            result = num;
        }

        return result;
    }
}
