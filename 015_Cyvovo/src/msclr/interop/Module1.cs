/*
 * Provides low-level plumbing for a module that mixes managed and native code. Native nodes are
 * built in caller-supplied storage of fixed byte sizes and freed as count times element size, and
 * pointers pass through identity helpers and plain read-then-write exchanges. Wide-character
 * buffers are handled with wmemset, wmemchr and wmemcmp, and INI values are read and written
 * through the Win32 profile APIs. Module start-up and shutdown share a reference count, a lazily
 * created lock object, at-exit lists and a GCHandle cell holding the current failure message. The
 * msclr.interop classes release unmanaged memory when disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using NativeLayout;
using Quadri.Math;
using Cyvovo.Beldalio.Core.Modeler.Quantity;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns its argument unchanged, so ConstructSegmentParts can hand the source pointer to the
    /// copy routine in the same form as other callers.
    /// </summary>
    internal static NativeSegmentVolumeParts* PassThroughSegmentParts(NativeSegmentVolumeParts* value)
    {
        NativeSegmentVolumeParts* result = value;
        return result;
    }

    internal static void ConstructSegmentParts(cfo* allocator, NativeSegmentVolumeParts* target, NativeSegmentVolumeParts* source)
    {
        // PlacementNew reuses the caller's storage instead of allocating, so target must already
        // point to at least 216 writable bytes before aaml copies source into it.
        aaml((NativeSegmentVolumeParts*)PlacementNew(216ul, (void*)target), PassThroughSegmentParts(source));
    }

    internal static IndexedTriangleSetPartition.NodePartition* PassThroughNodePartition(IndexedTriangleSetPartition.NodePartition* value)
    {
        IndexedTriangleSetPartition.NodePartition* result = value;
        return result;
    }

    internal static void ConstructNodePartition(cfu* allocator, IndexedTriangleSetPartition.NodePartition* target, IndexedTriangleSetPartition.NodePartition* source)
    {
        // Same pattern with a 232-byte footprint: target must already own that much storage, and
        // abai fills it from source.
        abai((IndexedTriangleSetPartition.NodePartition*)PlacementNew(232ul, (void*)target), PassThroughNodePartition(source));
    }

    /// <summary>
    /// Plain read then write with no interlocked operation. If *value holds A and *newValue holds
    /// B, *value becomes B afterwards and A is returned.
    /// </summary>
    internal static NativeRecord72Id89* ExchangeLongPointer(NativeRecord72Id89** value, void** newValue)
    {
        NativeRecord72Id89* previous = *value;
        *value = (NativeRecord72Id89*)*newValue;
        return previous;
    }

    internal static Record16Slot88* PassThroughHandle(Record16Slot88* value)
    {
        Record16Slot88* result = value;
        return result;
    }

    /// <summary>
    /// abpl always runs first. The 40-byte storage is returned to the heap only when bit 0 of flags
    /// is set: flags 1 destroys and frees, while flags 0 destroys and leaves the storage with the
    /// caller. The same pointer is returned in both cases.
    /// </summary>
    internal static void* ReleaseCacheBlock(cac* block, uint flags)
    {
        abpl(block);
        if ((flags & 1u) != 0u)
        {
            delete((void*)block, 40ul);
        }
        void* result = (void*)block;
        return result;
    }

    internal static cek* CopyAssignIterator(cek* target, cek* right)
    {
        // Both iterators are reinterpreted as caj for aatv, and target is returned so assignments
        // can be chained.
        aatv((caj*)target, (caj*)PassThroughIterator(right));
        return target;
    }

    internal static void CopyNodeLinks(cai* target, cai* right, AllocatorTag tag)
    {
        // Copies right into target by treating both as 24-byte blocks. The tag only selects this
        // overload and is not read.
        abpq((NativeBlock24Bytes125*)target, (NativeBlock24Bytes125*)right);
    }

    internal static cfx* CastToBase(caj* value)
    {
        // Both casts are plain reinterpretations with no address adjustment, so the head must sit
        // at offset zero of the caj layout.
        cfx* result = CastToHeadNode((cho*)value);
        return result;
    }

    internal static cfx* CastToHeadNode(cho* value)
    {
        cfx* result = (cfx*)value;
        return result;
    }

    internal static NativeRecord72Id89** PassThroughPointerRef(NativeRecord72Id89** value)
    {
        NativeRecord72Id89** result = value;
        return result;
    }

    internal static void ConstructBlockNode(cfw* allocator, cac* target, cej* source)
    {
        // Builds a 40-byte node in place at target and initialises it from source through abql.
        abql((cac*)PlacementNew(40ul, (void*)target), IdentityCej(source));
    }

    /// <summary>
    /// Copies the pointer stored at source into the 8-byte slot at target. The slot's old contents
    /// are overwritten, not released.
    /// </summary>
    internal static void AssignPointerValue(NativeRecord72Id89** target, NativeRecord72Id89** source)
    {
        *(NativeRecord72Id89**)PlacementNew(8ul, (void*)IdentityCaoHandleVal(target)) = *PassThroughPointerRef(source);
    }

    internal static NativeRecord72Id89** PassThroughPointerTarget(NativeRecord72Id89** value)
    {
        NativeRecord72Id89** result = value;
        return result;
    }

    internal static NativeRecord64Id79* CreatePoint3DNode(ced* list, Point3D* value, ced._Copy_tag copyTag, AllocatorTag tag)
    {
        // The copy and allocator tags only pick this overload and are not forwarded. The node is
        // produced by BuildPoint3DNode.
        NativeRecord64Id79* result = BuildPoint3DNode(list, value);
        return result;
    }

    internal static NativeRecord32Id84* CreateIntNode(cah* list, int* value, cah._Copy_tag copyTag, AllocatorTag tag)
    {
        NativeRecord32Id84* result = BuildIntNode(list, value);
        return result;
    }

    internal static NativeVolume* PassThroughNativeVolume(NativeVolume* value)
    {
        NativeVolume* result = value;
        return result;
    }

    internal static NativeRecord72Id89* CreateStringNode(caj* list, cac* value, caj._Copy_tag copyTag, AllocatorTagMove tag)
    {
        NativeRecord72Id89* result = BuildStringNode(list, value);
        return result;
    }

    internal static ccf* PassThroughBlock(ccf* value)
    {
        ccf* result = value;
        return result;
    }

    internal static cek* PassThroughIterator(cek* value)
    {
        cek* result = value;
        return result;
    }

    internal static cfw* PassThroughTreeHead(cfw* value)
    {
        cfw* result = value;
        return result;
    }

    internal static void SwapHeads(cfx* left, cfx* right)
    {
        // Exchanges the two heads through abqm. Both pointers must be valid.
        abqm(left, right);
    }

    internal static void SwapPointers(NativeRecord72Id89** left, NativeRecord72Id89** right)
    {
        abqn(left, right);
    }

    /// <summary>
    /// Empty body, so calling it leaves both the handle and the node untouched.
    /// </summary>
    internal static void NoOpLink(Record16Slot88* handle, NativeRecord64Id79* node)
    {
    }

    internal static void NoOpAttach(Record16Slot98* slot, NativeRecord72Id89* node)
    {
    }

    internal static NativeRecord64Id79* BuildPoint3DNode(ced* list, Point3D* value)
    {
        // Passes aatn's result for the list, the value read through aatm (copied at the call by
        // the dereference) and the point pointer to abqu, whose return is the new node.
        NativeRecord64Id79* result = abqu(aatn(list), *aatm(list), PassThroughPoint3DArg(value));
        return result;
    }

    internal static NativeRecord32Id84* BuildIntNode(cah* list, int* value)
    {
        // Same construction path as BuildPoint3DNode, for int payloads, through aagc, aglg and
        // abqv.
        NativeRecord32Id84* result = abqv(aagc(list), *aglg(list), IdentityIntPtr(value));
        return result;
    }

    internal static NativeRecord72Id89* BuildStringNode(caj* list, cac* value)
    {
        // Same construction path for string keys, through aatu, aatt and abqx. The key pointer
        // passes through PassThroughKey unchanged.
        NativeRecord72Id89* result = abqx(aatu(list), *aatt(list), PassThroughKey(value));
        return result;
    }

    internal static NativeSourceSurfaces* PassThroughSourceSurfaces(NativeSourceSurfaces* value)
    {
        NativeSourceSurfaces* result = value;
        return result;
    }

    internal static cfx* PassThroughNodeHead(cfx* value)
    {
        cfx* result = value;
        return result;
    }

    internal static NativeRecord72Id89** PassThroughPointerSlot(NativeRecord72Id89** value)
    {
        NativeRecord72Id89** result = value;
        return result;
    }

    internal static cac* PassThroughKey(cac* value)
    {
        cac* result = value;
        return result;
    }

    internal static void ReleaseNodeBlock(cft* allocator, NativeRecord64Id79* block, ulong count)
    {
        // Returns count * 64 bytes, so count 3 releases 192 bytes. The count must match the one
        // used when the block was obtained.
        rgn((void*)block, count * 64ul);
    }

    internal static void AssignNodePointer(NativeRecord64Id79** target, NativeRecord64Id79** source)
    {
        *(NativeRecord64Id79**)PlacementNew(8ul, (void*)IdentityChtHandle(target)) = *PassThroughNodePointer(source);
    }

    /// <summary>
    /// Writes the int read from source into the 4 bytes at target. The allocator argument is not
    /// used.
    /// </summary>
    internal static void AssignIntValue(ccd* allocator, int* target, int* source)
    {
        *(int*)PlacementNew(4ul, (void*)target) = *IdentityIntPtr(source);
    }

    internal static void ConstructKeyNode(cfw* allocator, cac* target, cac* source)
    {
        // Constructs a 40-byte key in place at target by copying source through abri.
        abri((cac*)PlacementNew(40ul, (void*)target), PassThroughKey(source));
    }

    internal static NativeRecord64Id79* ExchangeNodePointer(NativeRecord64Id79** value, void** newValue)
    {
        // Same read-then-write exchange as ExchangeLongPointer, for 64-byte node pointers.
        NativeRecord64Id79* previous = *value;
        *value = (NativeRecord64Id79*)*newValue;
        return previous;
    }

    internal static NativeRecord64Id79** PassThroughNodePointer(NativeRecord64Id79** value)
    {
        NativeRecord64Id79** result = value;
        return result;
    }

    internal static void InitSqrtTwoConstant()
    {
        // qdr becomes about 1.41421356. This must run before InitInverseSqrtTwo, which divides by
        // qdr.
        qdr = sqrt(2d);
    }

    internal static void InitInverseSqrtTwo()
    {
        // Gives about 0.70710678 once qdr is set. If qdr were still zero, the division would
        // produce positive infinity rather than throw.
        qdh = 1d / qdr;
    }

    internal static void ReleaseRootNode(et* root)
    {
        // Reinterprets the root as fd and releases it through ReleaseNodeTree.
        ReleaseNodeTree((fd*)root);
    }

    internal static void ReleaseNodeTree(fd* tree)
    {
        // The slot from agbn and the pointer from GetBvvPtr for the same tree are passed together
        // to absv.
        Record16Slot89* slot = agbn(tree);
        absv(slot, GetBvvPtr(tree));
    }

    /// <summary>
    /// Empty body, so calling it has no effect on the slot or the node.
    /// </summary>
    internal static void NoOpNodeHook(Record16Slot89* slot, NativeRecord40Id80* node)
    {
    }

    internal static bwm* ConstructNodeWithFill(bwm* target, _One_then_variadic_args_t tag, bwj* first, _Zero_then_variadic_args_t* rest)
    {
        // The return value is not stored, so first does not influence the node. Only the
        // zero-argument tag reaches ZeroInitNode.
        PassThroughArgument(first);
        ZeroInitNode((bwa*)target, *PassThroughZeroArg(rest));
        return target;
    }

    internal static bwa* ZeroInitNode(bwa* target, _Zero_then_variadic_args_t tag)
    {
        // The result of PassThroughBlockHead is not used. The initialisation itself happens in
        // abti, applied to target viewed as a Record16Slot89.
        PassThroughBlockHead((bvv*)target);
        abti((Record16Slot89*)target);
        return target;
    }

    internal static NativeRecord40Id80* ExchangeIteratorPointer(NativeRecord40Id80** value, NativeRecord40Id80** newValue)
    {
        // Same read-then-write exchange as ExchangeLongPointer, but newValue is already typed, so
        // no cast is needed.
        NativeRecord40Id80* previous = *value;
        *value = *newValue;
        return previous;
    }

    internal static bwj* PassThroughArgument(bwj* value)
    {
        bwj* result = value;
        return result;
    }

    internal static void AssignIteratorValue(NativeRecord40Id80** target, NativeRecord40Id80** source)
    {
        *(NativeRecord40Id80**)PlacementNew(8ul, (void*)AddressOfIqPointer(target)) = *PassThroughIteratorPointer(source);
    }

    internal static uint* PassThroughUintPointer(uint* value)
    {
        uint* result = value;
        return result;
    }

    internal static void ReleaseUintBlock(bvv* allocator, NativeRecord40Id80* block, ulong count)
    {
        // Frees count * 40 bytes, so count 2 releases 80 bytes, whatever the method's name
        // suggests.
        rgn((void*)block, count * 40ul);
    }

    internal static bvv* PassThroughBlockHead(bvv* value)
    {
        return value;
    }

    internal static void ShutdownStream(Record16Slot51* stream)
    {
        // Forwards the stream, viewed as byx, to zsl.
        zsl((byx*)stream);
    }

    internal static ulong MaxElementCount(ra* allocator)
    {
        // 576460752303423487 equals 2^59 − 1, the same value as ulong.MaxValue / 32. It does not
        // depend on the allocator argument.
        ulong result = 576460752303423487ul;
        return result;
    }

    internal static bxd* PassThroughRange(bxd* value)
    {
        bxd* result = value;
        return result;
    }

    internal static NativeRecord40Id80** PassThroughIteratorPointer(NativeRecord40Id80** value)
    {
        NativeRecord40Id80** result = value;
        return result;
    }

    internal static void AssignUintValue(ra* allocator, uint* target, uint* source)
    {
        *(uint*)PlacementNew(4ul, (void*)target) = *IdentityUintPointer(source);
    }

    internal static NativeRecord32Id121** PassThroughRgPointer(NativeRecord32Id121** value)
    {
        NativeRecord32Id121** result = value;
        return result;
    }

    internal static uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
    {
        // Thin wrapper over the Win32 call. nSize is measured in characters, and the return value
        // is the number of characters copied, not counting the terminating null.
        uint result = GetPrivateProfileStringW(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
        return result;
    }

    internal static void WriteProfileValue(VolumeToolConfigurationImpl* configuration, StringBaseB* appName, StringBaseB* keyName, StringBaseB* value, StringBaseB* fileName)
    {
        // Each string is turned into its buffer pointer with GetStringData before the Win32 call.
        // The call's result is not passed back.
        WritePrivateProfileStringW(GetStringData(appName), GetStringData(keyName), GetStringData(value), GetStringData(fileName));
    }

    internal static int* ReadHeadPointer(IntList* list)
    {
        // Reads the first pointer-sized field of the list as its head pointer.
        int* head = *(int**)list;
        return head;
    }

    internal static void SetIntValueFromPointer(IntList* list, int* value)
    {
        // Hands the value pointer, unchanged, to abvy for the list.
        abvy(list, PassThroughIntPointer(value));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEmptyString(StringBaseB* text)
    {
        // A string counts as empty exactly when xkm reports 0 for it.
        bool isEmpty = xkm(text) == 0ul;
        return isEmpty;
    }

    internal static cly* CopyStringToTarget(StringBaseB* text, cly* target)
    {
        // Builds an iterator at target whose first field is the string's buffer pointer and whose
        // container is the string's own header, then returns target.
        InitStringFromPointer(target, PassThroughCharPointer(GetStringBuffer((StringHeader*)text)), (_Container_base0*)ReturnSameHy((StringHeader*)text));
        cly* result = target;
        return result;
    }

    internal static StringBaseB* AppendCharPointer(StringBaseB* text, char* value)
    {
        // Delegates to AdvanceElementByString and returns its result.
        StringBaseB* result = AdvanceElementByString(text, value);
        return result;
    }

    internal static StringBaseB* AppendString(StringBaseB* text, StringBaseB* right)
    {
        // Delegates to xkx and returns its result.
        StringBaseB* result = xkx(text, right);
        return result;
    }

    internal static StringBaseB* AssignCString(StringBaseB* text, char* value)
    {
        // Delegates to AssignStringFromPointer and returns its result.
        StringBaseB* result = AssignStringFromPointer(text, value);
        return result;
    }

    internal static cly* InitStringFromPointer(cly* iterator, char* pointer, _Container_base0* container)
    {
        // Reinterprets the iterator as clx so the shared initialisation in InitStringIterator can
        // fill it.
        InitStringIterator((clx*)iterator, pointer, container);
        return iterator;
    }

    internal static clx* InitStringIterator(clx* iterator, char* pointer, _Container_base0* container)
    {
        *(char**)iterator = pointer;
        // The first field now holds the raw char pointer, which OffsetIterator and
        // GetIteratorPointer read directly. The container is recorded afterwards.
        SetIteratorContainer((_Iterator_base0*)iterator, (void*)container);
        return iterator;
    }

    internal static void MoveAssignStringStorage(IntList* target, IntList* right, _Equal_allocators tag)
    {
        // tur runs on target before right's contents move in through vil. ReleaseStorage sits
        // between them, receiving the base iterators of both vectors.
        tur(target);
        ReleaseStorage(GetVectorBaseIterator(target), GetVectorBaseIterator(right));
        vil((NativeBlock24Bytes134*)target, (NativeBlock24Bytes134*)right);
    }

    internal static StringAllocator* ClearStringAndAssign(StringBaseB* text, StringAllocator* allocator)
    {
        // Calls GetStringBaseB on text for its effect and returns the allocator unchanged.
        GetStringBaseB(text);
        StringAllocator* result = allocator;
        return result;
    }

    internal static cly* AdvanceIterator(cly* iterator, long offset)
    {
        // Shares OffsetIterator's pointer arithmetic and returns the same iterator for chaining.
        OffsetIterator((clx*)iterator, offset);
        cly* result = iterator;
        return result;
    }

    internal static char* FillWideChars(char* first, ulong count, [MarshalAs(UnmanagedType.U2)] char ch)
    {
        // wmemset takes the character before the count, so the arguments are reordered. It writes
        // ch into count characters and returns first.
        char* result = wmemset(first, ch, count);
        return result;
    }

    internal static clx* OffsetIterator(clx* iterator, long offset)
    {
        *(char**)iterator = *(char**)iterator + offset;
        clx* result = iterator;
        return result;
    }

    internal static char* IteratorToPointer(cly* iterator)
    {
        // Returns the char pointer stored in the iterator's first field.
        char* result = GetIteratorPointer(iterator);
        return result;
    }

    internal static void SetIntFromPointer(aly* allocator, int* target, int* source)
    {
        *(int*)PlacementNew(4ul, (void*)target) = *PassThroughIntPtr(source);
    }

    internal static IntList* PassThroughAllocHandle(IntList* value)
    {
        IntList* result = value;
        return result;
    }

    internal static char* PassThroughCharPointer(char* value)
    {
        char* result = value;
        return result;
    }

    internal static void NoOpRangeCheck(clx* first, clx* last)
    {
    }

    internal static char* PassThroughCharAddress(char* value)
    {
        char* result = value;
        return result;
    }

    internal static StringBaseB* PassThroughStringRef(StringBaseB* value)
    {
        StringBaseB* result = value;
        return result;
    }

    internal static StringBaseB* PassThroughStringValue(StringBaseB* value)
    {
        StringBaseB* result = value;
        return result;
    }

    internal static void ReleaseStorage(aly* left, aly* right)
    {
        // Only right is passed on, and its result is discarded, so neither argument's storage is
        // changed here.
        PassThroughAlyArg(right);
    }

    internal static void NoOpJoin(StringAllocator* left, StringAllocator* right)
    {
    }

    internal static void ReleaseHandleRight(StringAllocator* left, StringAllocator* right)
    {
        // Only right is passed to ReturnSameJv, and the result is discarded.
        ReturnSameJv(right);
    }

    internal static char* GetIteratorPointer(cly* iterator)
    {
        // Reads the char pointer stored at the iterator's start.
        char* result = PassThroughCharAddress(*(char**)iterator);
        return result;
    }

    internal static char* FindWideChar(char* first, ulong count, char* ch)
    {
        // Searches the first count characters and returns a pointer to the first match, or null if
        // there is none. A count of 0 always gives null.
        char* result = wmemchr(first, *ch, count);
        return result;
    }

    internal static int CompareWideChars(char* first1, char* first2, ulong count)
    {
        // Compares count characters as wchar_t values. The result is negative, zero or positive,
        // and a count of 0 yields 0.
        int result = wmemcmp(first1, first2, count);
        return result;
    }

    internal static void NoOpRangeVoid(cly* first, cly* last)
    {
    }

    internal static char* PassThroughCharArg(char* value)
    {
        char* result = value;
        return result;
    }

    internal static void AssignIteratorFromPointer(cly* iterator, char** pointer)
    {
        // Dereferences the pointer-to-pointer once and stores the resulting char pointer in the
        // iterator.
        SetIteratorPointer((clx*)iterator, *pointer);
    }

    internal static void SetIteratorPointer(clx* iterator, char* pointer)
    {
        *(char**)iterator = PassThroughCharCursor(pointer);
    }

    internal static void NoOpCharRange(char** first, char** last)
    {
    }

    internal static char* PassThroughCharPtr(char* value)
    {
        char* result = value;
        return result;
    }

    internal static void AssignCharPointer(char** iterator, char* pointer)
    {
        *iterator = pointer;
    }

    internal static char* PassThroughCharCursor(char* value)
    {
        char* result = value;
        return result;
    }

    internal static void InitRootTwoValue()
    {
        // Same initialisation as InitSqrtTwoConstant, for qoc, and it must run before
        // InitInverseRootTwo.
        qoc = sqrt(2d);
    }

    internal static void InitInverseRootTwo()
    {
        // Divides by qoc, so the order relative to InitRootTwoValue matters.
        qny = 1d / qoc;
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        // Widening count to ulong makes the call bind to the ulong overload instead of recursing
        // into this one.
        __ehvec_dtor(ptr, size, (ulong)count, destructor);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ValueType GetStoredHandleValue()
    {
        // The stored pointer is turned back into a GCHandle, which is boxed because the return
        // type is ValueType. With no stored pointer the result is null.
        if (encodedHandlerPointer != null)
        {
            IntPtr handle = new IntPtr(encodedHandlerPointer);
            return (ValueType)GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void SetStoredHandle(object value)
    {
        // The encoded pointer is cleared before abyq records the new value.
        encodedHandlerPointer = null;
        abyq(value);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsHandleInitialized()
    {
        // Reports initialisation from abyr(), not from encodedHandlerPointer.
        bool initialized = abyr() != null;
        return initialized;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void IncrementLockCount()
    {
        // The lock object is created lazily, and the count is reset so that the first call leaves
        // it at 1.
        if (!IsHandleInitialized())
        {
            SetStoredHandle(new object());
            encodedHandlerCount = 0;
        }
        // Each call adds one, so every call must be matched by one DecrementLockCount.
        encodedHandlerCount = encodedHandlerCount + 1;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void DecrementLockCount()
    {
        encodedHandlerCount = encodedHandlerCount - 1;
        // After two increments and two decrements, the second decrement reaches 0 and triggers
        // abys.
        if (encodedHandlerCount == 0)
        {
            abys();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        // Locks on the object returned by abyr(). Callers must ensure it exists; TryEnterLock
        // checks this first.
        Monitor.Enter(abyr());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(abyr());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        // Returns whether the monitor was entered. TryExitLock should be called only when this
        // returned true, or the monitor is left unbalanced.
        bool entered = false;
        if (IsHandleInitialized())
        {
            EnterLock();
            entered = true;
        }
        return entered;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        // Mirrors TryEnterLock: it exits only when the lock object exists and reports whether it
        // did.
        bool exited = false;
        if (IsHandleInitialized())
        {
            ExitLock();
            exited = true;
        }
        return exited;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireInitLock()
    {
        // Takes a reference, creating the lock object if needed, and then reports whether that
        // object exists. ReleaseInitLock gives the reference back.
        IncrementLockCount();
        return IsHandleInitialized();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseInitLock()
    {
        // Drops the reference taken by AcquireInitLock, which may trigger abys at zero.
        DecrementLockCount();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (AcquireInitLock() == expected)
        {
            // 256 bytes hold 32 eight-byte function pointers, which matches the capacity stored in
            // qoo. AllocHGlobal throws OutOfMemoryException on failure rather than returning zero.
            IntPtr block = Marshal.AllocHGlobal(256);
            qon = (delegate*<void>*)EncodePointer(block.ToPointer());
            // Begin and end start equal, so the at-exit list begins empty.
            qor = qon;
            qoo = 32ul;
            // Returns 1 only when the lock object exists; otherwise it returns 0 and nothing is
            // allocated.
            result = 1;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        bool expected = true;
        if (AcquireInitLock() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            // Same 32-slot layout as _initatexit_m, stored in the app-domain fields.
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32ul;
        }
        // Unlike _initatexit_m, this returns 1 even when nothing was allocated.
        return 1;
    }

    internal static void ThrowHandlerException(Exception innerException, Exception nestedException)
    {
        // Keeps both the exception that stopped loading and the one raised while cleaning up after
        // it.
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowLoadError(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadErrorWithInner(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializer(EventHandler handler)
    {
        // Registers the handler with the module uninitializer; RegisterUnloadEvents uses it for
        // OnUnloadEvent.
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        // True only when the stored reason is above 1: a stored 2 gives true, while 0 or 1 give
        // false.
        bool isSafe = __scrt_native_dllmain_reason > 1u;
        return isSafe;
    }

    [SecuritySafeCritical]
    internal static int KeepAliveCookie(void* cookie)
    {
        // Only keeps a boxed int reachable and returns 0. The cookie is not read.
        GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunNativeShutdown()
    {
        // && binds tighter than ||, so this is true when abzj() holds with qpw clear, or when
        // abzk() holds with qqc clear and native startup is uninitialized.
        bool shouldRun = abzj() && !qpw || abzk() && !qqc && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
        return shouldRun;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupComplete()
    {
        // Returns the current value of qpu.
        return qpu;
    }

    internal static void ClearPrimaryFlag()
    {
        // OnUnloadEvent does nothing while progressIndex is 0.
        progressIndex = 0;
    }

    internal static void ClearSecondaryFlag()
    {
        // Resetting pendingExitCount to 0 reopens the one-time gate in OnUnloadEvent.
        pendingExitCount = 0;
    }

    internal static void ClearAtExitFlag()
    {
        progressActive = false;
    }

    internal static void ResetLoadProgress()
    {
        progressCurrent = b.Progress.NotStarted;
    }

    internal static void ResetUnloadProgress()
    {
        progressFirst = b.Progress.NotStarted;
    }

    internal static void ResetCleanupProgress()
    {
        progressPending = b.Progress.NotStarted;
    }

    internal static void ResetThreadProgress()
    {
        progressSecond = b.Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal static void SetDefaultAppDomainFailure(b.LanguageSupport* languageSupport)
    {
        // The message is stored before abzn runs, so if abzn throws, InitializeModule reports this
        // text.
        SetNativeMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abzn();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void RegisterUnloadEvents(b.LanguageSupport* languageSupport)
    {
        // The message is set first, so a failure during registration is reported with this text.
        SetNativeMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializer(new EventHandler(OnUnloadEvent));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static int RunExitCallbacks(void* cookie)
    {
        // Afterwards qpw and qqc are cleared, and both feed ShouldRunNativeShutdown.
        _exit_callback();
        qpw = false;
        if (qpz)
        {
            // The native runtime is shut down only when qpz was set, and the startup state is
            // marked uninitialized so a later check sees it.
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            qpz = false;
        }
        qqc = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void OnUnloadEvent(object sender, EventArgs e)
    {
        // Interlocked.Exchange returns the old value, so only the first caller that flips
        // pendingExitCount from 0 to 1 gets in. Later unload events skip the body until
        // ClearSecondaryFlag resets it.
        if (progressIndex != 0 && Interlocked.Exchange(ref pendingExitCount, 1) == 0)
        {
            // The decrement result is captured before the callback runs, so acae is reached only
            // when this call released the last reference counted in qpx.
            bool lastReference = Interlocked.Decrement(ref qpx) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                acae();
            }
        }
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void HandleRegistrationFailure(b.LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            // Reverses the qpx increment made in InitializeModule and runs the same exit sequence
            // as OnUnloadEvent.
            bool lastReference = Interlocked.Decrement(ref qpx) == 0;
            RunAppExitCallback();
            if (lastReference)
            {
                acae();
            }
        }
        catch (Exception nestedException)
        {
            // A cleanup failure is thrown as a ModuleLoadExceptionHandlerException carrying both
            // the original exception and the nested one.
            ThrowHandlerException(innerException, nestedException);
        }
        catch
        {
            // Handles throws that are not System.Exception; the nested exception is then null.
            ThrowHandlerException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static b.LanguageSupport* AllocateNativeHandle(b.LanguageSupport* languageSupport)
    {
        // Allocates the GCHandle cell used by SetNativeMessage and GetNativeMessage; it must be
        // called before either.
        AllocHandleCell((NativeHandleCell*)languageSupport);
        return languageSupport;
    }

    [SecurityCritical]
    internal static void FreeNativeHandle(b.LanguageSupport* languageSupport)
    {
        // Frees the cell and zeroes it; GetNativeMessage needs a live cell.
        FreeHandleCell((NativeHandleCell*)languageSupport);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void InitializeModule(b.LanguageSupport* languageSupport)
    {
        bool incremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The generic message is set first, and later steps may overwrite it with a more
            // specific one that the catch blocks report.
            SetNativeMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // Doing the increment inside a finally of a constrained region stops a thread
                // abort from landing between the increment and setting incremented, so the flag
                // always matches qpx.
                Interlocked.Increment(ref qpx);
                incremented = true;
            }
            acab(languageSupport);
        }
        catch (Exception exception)
        {
            if (incremented)
            {
                // The cleanup path runs only when the increment happened, which keeps qpx
                // balanced.
                HandleRegistrationFailure(languageSupport, exception);
            }
            // The latest stored message becomes the ModuleLoadException text, with the caught
            // exception as its inner exception.
            ThrowLoadErrorWithInner(GetNativeMessage((NativeHandleCell*)languageSupport), exception);
        }
        catch
        {
            if (incremented)
            {
                HandleRegistrationFailure(languageSupport, null);
            }
            ThrowLoadErrorWithInner(GetNativeMessage((NativeHandleCell*)languageSupport), null);
        }
    }

    [SecuritySafeCritical]
    internal static string GetNativeMessage(NativeHandleCell* cell)
    {
        // The first 8 bytes of the cell hold the GCHandle's IntPtr, written by AllocHandleCell.
        IntPtr pointer = new IntPtr(*(long*)cell);
        GCHandle handle = (GCHandle)pointer;
        return (string)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static NativeHandleCell* SetNativeMessage(NativeHandleCell* cell, string message)
    {
        IntPtr pointer = new IntPtr(*(long*)cell);
        GCHandle handle = (GCHandle)pointer;
        // Only the handle's target changes, so the pointer stored in the cell stays valid and no
        // new handle is allocated.
        handle.Target = message;
        return cell;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeHandleCell(NativeHandleCell* cell)
    {
        IntPtr pointer = new IntPtr(*(long*)cell);
        GCHandle handle = (GCHandle)pointer;
        // The handle is freed and then the cell is zeroed, so the freed handle value is not left
        // behind.
        handle.Free();
        *(long*)cell = 0L;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static NativeHandleCell* AllocHandleCell(NativeHandleCell* cell)
    {
        // A normal handle with a null target; SetNativeMessage fills in the target later.
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(void**)cell = pointer.ToPointer();
        return cell;
    }

    internal static void RunFacetCleanup(_Fac_tidy_reg_t* registration)
    {
        // The first field of each node links to the next one. The head advances before its node is
        // destroyed and freed, so the link is never read from freed memory, and qry ends as null.
        if (qry != null)
        {
            do
            {
                _Fac_node* node = qry;
                qry = *(_Fac_node**)qry;
                acap(node);
                delete((void*)node, 16ul);
            } while (qry != null);
        }
    }

    internal static void* DestroyFacetNode(_Fac_node* node, uint flags)
    {
        // Same flags rule as ReleaseCacheBlock: acap always runs, and the 16 bytes are freed only
        // when bit 0 is set.
        acap(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node, 16ul);
        }
        return (void*)node;
    }

    internal static void RegisterAtExit()
    {
        // Registers acat with _atexit_m.
        _atexit_m((delegate*<void>)(&acat));
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // Uses the module that defines b.ThisModule, so tokens resolve against this assembly's
        // metadata.
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetThisModuleHandle();
        // The pointer value is treated as a metadata token, and only its low 32 bits are used.
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(nint)methodToken);
        IntPtr pointer = method.GetFunctionPointer();
        // Returns the resolved method's native entry point as an unmanaged function pointer.
        return (delegate*<void*>)pointer.ToPointer();
    }
}

namespace msclr.interop
{
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        /// <summary>
        /// Static, so it is shared by every marshaler derived from this class.
        /// </summary>
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        /// <summary>
        /// Created empty and filled by code outside the class; disposal walks it in insertion
        /// order.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void __clean_up_list()
        {
            // Entries that do not implement IDisposable are skipped.
            foreach (object current in _clean_up_list)
            {
                IDisposable disposable = current as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Only the explicit Dispose path cleans up, and disposing is false otherwise.
            if (A_0)
            {
                __clean_up_list();
            }
        }

        public void Dispose()
        {
            // Runs the cleanup and then tells the GC no finalization is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal unsafe class NativeBufferHolder : context_node_base, IDisposable
    {
        /// <summary>
        /// Handed to Module1.ReleaseMemory when the holder is disposed.
        /// </summary>
        private sbyte* _ptr;

        private void __force_finalize()
        {
            __call_dtor();
        }

        private void __call_dtor()
        {
            Module1.ReleaseMemory((void*)_ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Both branches end in __call_dtor, so the native buffer is released whichever way
            // disposal is reached.
            if (A_0)
            {
                __force_finalize();
            }
            else
            {
                __call_dtor();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class UnicodeStringMarshaler : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
        {
            // Copies the string into unmanaged memory as UTF-16 with a null terminator. A null
            // string yields IntPtr.Zero, so *_to_object becomes null.
            IntPtr hGlobalUni = Marshal.StringToHGlobalUni(_from_object);
            _ip = hGlobalUni;
            *_to_object = (char*)_ip.ToPointer();
        }

        private void __force_finalize()
        {
            __call_dtor();
        }

        private void __call_dtor()
        {
            // The zero check covers a null source string, for which nothing was allocated.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Both paths free the same block. The pointer written to *_to_object must not be used
            // after disposal.
            if (A_0)
            {
                __force_finalize();
            }
            else
            {
                __call_dtor();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
