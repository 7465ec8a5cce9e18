/*
 * Helpers that manage natively laid-out containers and records through raw pointers: growable
 * arrays of 32-byte string elements, 4-byte ints and uints, node lists, map inserts, list and
 * vector iterators, and polyline and segment-boundary objects built in caller-supplied memory.
 * Most routines do one of three things and hand back the pointer they were given: cast a container
 * pointer to the header at its start, read the 8-byte data or node pointer stored first, or
 * construct an object in place through PlacementNew. Allocation sizes are element counts times a
 * fixed stride (32 for string elements, 4 for ints, 80 for node holders), and each of the three
 * growth routines enlarges capacity by half again. The two release routines destroy an object and
 * free its storage only when bit 0 of their flags is set. Paired initializers set
 * square-root-of-two constants, each square root needing to be set before its inverse is computed.
 */
using Quadri.Math;
using Quadri.Math.Polyline2D;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math.TIN.HalfEdge;
using Cyvovo.Novapoint.Core.Modeler.Quantity;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Engine;

internal partial class Module1
{
    /// <summary>
    /// Forwards the value to InsertSectionValue, which writes the outcome into the caller-supplied
    /// result. The map pointer is reinterpreted as the container type it starts with. The same
    /// result pointer is returned so the call can be chained, and nothing is allocated here.
    /// </summary>
    internal static unsafe NativeLayout.SectionMapInsertResult* ConstructFromValue(NativeLayout.SectionMap* self, NativeLayout.SectionMapInsertResult* result, NativeLayout.SectionMapValue* _Val)
    {
        Module1.InsertSectionValue((NativeLayout.SectionMapContainer*)self, result, Module1.PassThroughXc(_Val));
        NativeLayout.SectionMapInsertResult* ptr = result;
        return ptr;
    }

    /// <summary>
    /// Initializes the pair in place from the int and the double that the two pointers refer to.
    /// Self is returned so the call can be used as an expression.
    /// </summary>
    internal static unsafe NativeLayout.IntDoublePair* ConstructIntDouble(NativeLayout.IntDoublePair* self, int* _Val1, double* _Val2)
    {
        Module1.InitIntDoublePair(self, Module1.PassThroughIntPtr(_Val1), Module1.ReturnSameDoublePtr(_Val2));
        NativeLayout.IntDoublePair* ptr = self;
        return ptr;
    }

    /// <summary>
    /// Same pattern as ConstructIntDouble, with a bool as the second member.
    /// </summary>
    internal static unsafe NativeLayout.IntBoolPair* ConstructIntBool(NativeLayout.IntBoolPair* self, int* _Val1, bool* _Val2)
    {
        Module1.InitIntBoolPair(self, Module1.PassThroughIntPtr(_Val1), Module1.PassThroughBoolPointer(_Val2));
        NativeLayout.IntBoolPair* ptr = self;
        return ptr;
    }

    /// <summary>
    /// Inserts the int/bool pair through the keyed map's insert routine, viewing the map as the
    /// container type it begins with. The outcome lands in result, and that pointer is returned.
    /// </summary>
    internal static unsafe NativeLayout.KeyedMapInsertResult* AssignFromBool(NativeLayout.KeyedMap* self, NativeLayout.KeyedMapInsertResult* result, NativeLayout.IntBoolPair* _Val)
    {
        Module1.InsertKeyedValue((NativeLayout.KeyedMapA*)self, result, Module1.PassThroughYb(_Val));
        NativeLayout.KeyedMapInsertResult* ptr = result;
        return ptr;
    }

    /// <summary>
    /// This and the other PassThrough helpers return their argument unchanged and have no side
    /// effects.
    /// </summary>
    internal static unsafe NativeLayout.SegmentAllocator* PassThroughAed(NativeLayout.SegmentAllocator* _Arg)
    {
        NativeLayout.SegmentAllocator* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.BoundaryAllocator* PassThroughAef(NativeLayout.BoundaryAllocator* _Arg)
    {
        NativeLayout.BoundaryAllocator* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.PolylinePointAllocator* PassThroughBhh(NativeLayout.PolylinePointAllocator* _Arg)
    {
        NativeLayout.PolylinePointAllocator* ptr = _Arg;
        return ptr;
    }

    internal static unsafe PolylinePoint* PassThroughPolylinePoint(PolylinePoint* _Ptr)
    {
        PolylinePoint* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Calls ReleasePolylinePoint with flags 0, so the point's members are torn down but its
    /// storage stays with whoever allocated it. The allocator argument is not used.
    /// </summary>
    internal static unsafe void DestroyPolylinePointAt(NativeLayout.PolylinePointAllocator* allocator, PolylinePoint* _Ptr)
    {
        Module1.ReleasePolylinePoint(_Ptr, 0);
    }

    /// <summary>
    /// Constructs an 8-byte slot at _Obj and copies the raw pointer value held in source into it.
    /// Only the address is copied, not the record it points to.
    /// </summary>
    internal static unsafe void AssignNodePointer(NativeLayout.NativeRecord40Id95** _Obj, NativeLayout.NativeRecord40Id95** source)
    {
        *(long*)Module1.PlacementNew(8L, Module1.PassThroughXnPtrSecond(_Obj)) = *(long*)Module1.PassThroughXnPtr(source);
    }

    /// <summary>
    /// Same 8-byte pointer copy as AssignNodePointer, for the 64-byte record type.
    /// </summary>
    internal static unsafe void AssignWlPointer(NativeLayout.NativeRecord64Id92** _Obj, NativeLayout.NativeRecord64Id92** source)
    {
        *(long*)Module1.PlacementNew(8L, Module1.PassThroughWlPtrSecond(_Obj)) = *(long*)Module1.PassThroughWlPtr(source);
    }

    /// <summary>
    /// Runs the point's teardown, then frees its 64 bytes only when bit 0 of flags is set. With
    /// flags 0 the memory stays owned by its allocator. Self is returned in both cases, so after a
    /// freeing call the returned pointer must not be dereferenced.
    /// </summary>
    internal static unsafe void* ReleasePolylinePoint(PolylinePoint* self, uint flags)
    {
        Module1.DestroyPolylinePoint(self);
        if ((flags & 1) != 0)
        {
            Module1.delete(self, 64);
        }
        return self;
    }

    /// <summary>
    /// Reads the node pointer stored in the iterator's first 8 bytes and pairs it with the
    /// iterator's container base to initialize result, which is then returned.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot86* CopyIteratorToYp(NativeLayout.NativeRecord8Id60* self, NativeLayout.Record8Slot86* result)
    {
        Module1.InitYpFromNode(result, (NativeLayout.NativeRecord40Id95*)*(long*)self, (NativeLayout.Record16Slot104*)Module1.GetNullContainerBase((NativeLayout._Iterator_base0*)self));
        NativeLayout.Record8Slot86* ptr = result;
        return ptr;
    }

    /// <summary>
    /// Same as CopyIteratorToYp, for the 48-byte node type.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot87* CopyIteratorToYq(NativeLayout.NativeRecord8Id61* self, NativeLayout.Record8Slot87* result)
    {
        Module1.InitYqFromParts(result, (NativeLayout.NativeRecord48Id96*)*(long*)self, (NativeLayout.Record16Slot105*)Module1.GetNullContainerBase((NativeLayout._Iterator_base0*)self));
        NativeLayout.Record8Slot87* ptr = result;
        return ptr;
    }

    /// <summary>
    /// Same as CopyIteratorToYp, for the 64-byte node type.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot85* CopyIteratorToYr(NativeLayout.NativeRecord8Id57* self, NativeLayout.Record8Slot85* result)
    {
        Module1.InitYrFromParts(result, (NativeLayout.NativeRecord64Id92*)*(long*)self, (NativeLayout.Record16Slot101*)Module1.GetNullContainerBase((NativeLayout._Iterator_base0*)self));
        NativeLayout.Record8Slot85* ptr = result;
        return ptr;
    }

    internal static unsafe NativeLayout.MapAllocatorA* PassThroughXu(NativeLayout.MapAllocatorA* self)
    {
        return self;
    }

    internal static unsafe NativeLayout.MapAllocatorB* PassThroughXv(NativeLayout.MapAllocatorB* self)
    {
        return self;
    }

    /// <summary>
    /// The three Init...From... routines below cast self to the more general slot type it begins
    /// with and let the matching Set...NodeRange routine store the node and container.
    /// </summary>
    internal static unsafe NativeLayout.Record8Slot86* InitYpFromNode(NativeLayout.Record8Slot86* self, NativeLayout.NativeRecord40Id95* node, NativeLayout.Record16Slot104* container)
    {
        Module1.SetKeyedNodeRange((NativeLayout.Record8Slot63*)self, node, container);
        return self;
    }

    internal static unsafe NativeLayout.Record8Slot87* InitYqFromParts(NativeLayout.Record8Slot87* self, NativeLayout.NativeRecord48Id96* node, NativeLayout.Record16Slot105* container)
    {
        Module1.SetIntNodeRange((NativeLayout.Record8Slot64*)self, node, container);
        return self;
    }

    internal static unsafe NativeLayout.Record8Slot85* InitYrFromParts(NativeLayout.Record8Slot85* self, NativeLayout.NativeRecord64Id92* node, NativeLayout.Record16Slot101* container)
    {
        Module1.SetSectionNodeRange((NativeLayout.Record8Slot60*)self, node, container);
        return self;
    }

    internal static unsafe void NoOpRelease(NativeLayout.Record16Slot105* self, NativeLayout.NativeRecord48Id96* _Ptr)
    {
    }

    internal static unsafe NativeLayout.SectionMapValue* PassThroughXc(NativeLayout.SectionMapValue* _Arg)
    {
        NativeLayout.SectionMapValue* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.IntBoolPair* PassThroughYb(NativeLayout.IntBoolPair* _Arg)
    {
        NativeLayout.IntBoolPair* ptr = _Arg;
        return ptr;
    }

    internal static unsafe SegmentBoundary* PassThroughSegmentBoundary(SegmentBoundary* _Ptr)
    {
        SegmentBoundary* ptr = _Ptr;
        return ptr;
    }

    internal static unsafe SegmentBoundary* PassThroughSegmentBoundaryArg(SegmentBoundary* _Arg)
    {
        SegmentBoundary* ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Copy-constructs a 192-byte SegmentBoundary from source into the memory at _Ptr. That memory
    /// must already be allocated with at least 192 bytes; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void AllocateSegmentBoundary(NativeLayout.BoundaryAllocator* allocator, SegmentBoundary* _Ptr, SegmentBoundary* source)
    {
        Module1.CopyConstructSegmentBoundary((SegmentBoundary*)Module1.PlacementNew(192L, _Ptr), Module1.PassThroughSegmentBoundaryArg(source));
    }

    internal static unsafe sbyte* PassThroughSByte2(sbyte* _Arg)
    {
        sbyte* ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Gives the address of the pair's first four bytes, typed as an int pointer; no value is read
    /// or copied.
    /// </summary>
    internal static unsafe int* BoolToIntPointer(NativeLayout.IntBoolPair* _Val)
    {
        int* ptr = (int*)_Val;
        return ptr;
    }

    /// <summary>
    /// Same reinterpretation as BoolToIntPointer, for the section map value.
    /// </summary>
    internal static unsafe int* ValueToIntPointer(NativeLayout.SectionMapValue* _Val)
    {
        int* ptr = (int*)_Val;
        return ptr;
    }

    internal static unsafe NativeLayout.NativeRecord8Id57* PassThroughVn(NativeLayout.NativeRecord8Id57* _Arg)
    {
        NativeLayout.NativeRecord8Id57* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.NativeRecord8Id60* PassThroughVp(NativeLayout.NativeRecord8Id60* _Arg)
    {
        NativeLayout.NativeRecord8Id60* ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Constructs a 32-byte keyed node head in place at _Ptr from the section value; the allocator
    /// is not consulted.
    /// </summary>
    internal static unsafe void AllocateWiWithValue(NativeLayout.MapAllocatorB* allocator, NativeLayout.KeyedNodeHead* _Ptr, NativeLayout.SectionMapValue* source)
    {
        Module1.ConstructKeyedNodeHead((NativeLayout.KeyedNodeHead*)Module1.PlacementNew(32L, _Ptr), Module1.PassThroughXc(source));
    }

    /// <summary>
    /// Constructs an 8-byte keyed node offset in place at _Ptr from the int/bool pair.
    /// </summary>
    internal static unsafe void AllocateXfWithValue(NativeLayout.MapAllocatorA* allocator, NativeLayout.KeyedNodeOffset* _Ptr, NativeLayout.IntBoolPair* source)
    {
        Module1.ConstructKeyedNodeOffset((NativeLayout.KeyedNodeOffset*)Module1.PlacementNew(8L, _Ptr), Module1.PassThroughYb(source));
    }

    /// <summary>
    /// The params object is treated as a string vector starting at its first byte, so initializing,
    /// resetting and testing it for emptiness all go through the vector routines.
    /// </summary>
    internal static unsafe WSInputParams* InitWSInputParams(WSInputParams* self)
    {
        Module1.InitElements((NativeLayout.StringVector*)self);
        return self;
    }

    internal static unsafe void ResetWSInputParams(WSInputParams* self)
    {
        Module1.ClearElements((NativeLayout.StringVector*)self);
    }

    /// <summary>
    /// True when the underlying vector reports no elements, found by negating HasElements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWSInputParamsEmpty(WSInputParams* self) => !Module1.HasElements((NativeLayout.StringVector*)self);

    /// <summary>
    /// Reads the vector's start pointer from its first 8 bytes and steps 32 bytes per element. For
    /// _Pos 3 the result is start + 96. Callers must keep _Pos below the element count.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseB* ElementAtPosition(NativeLayout.StringVector* self, ulong _Pos)
    {
        NativeLayout.StringVectorData* data = (NativeLayout.StringVectorData*)self;
        return (NativeLayout.StringBaseB*)(*(long*)data + (long)(_Pos * 0x20));
    }

    /// <summary>
    /// Hands the element through PassThroughElement to EmplaceElement. AddElementAtEnd, below,
    /// calls EmplaceElementAtEnd directly instead.
    /// </summary>
    internal static unsafe void AppendElement(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _Val)
    {
        Module1.EmplaceElement(self, Module1.PassThroughElement(_Val));
    }

    internal static unsafe void AddElementAtEnd(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _Val)
    {
        Module1.EmplaceElementAtEnd(self, _Val);
    }

    internal static unsafe void ClearElements(NativeLayout.StringVector* self)
    {
        Module1.TidyElements(self);
    }

    internal static unsafe char* CharPointerPassThrough(char* _Val)
    {
        return Module1.PassThroughCharPointer2(_Val);
    }

    internal static unsafe NativeLayout.StringVectorAllocator* GetElementAllocator(NativeLayout.StringVector* self)
    {
        return Module1.CastToElementAllocator((NativeLayout.StringVectorPair*)self);
    }

    internal static unsafe void NoOpRangeRelease(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _First, NativeLayout.StringBaseB* _Last)
    {
    }

    internal static ushort MaxUShortValue()
    {
        return 0xFFFF;
    }

    /// <summary>
    /// Returns the stored value unless it equals 0xFFFF. MaxUShortValue() is never 0, so the
    /// fallback expression yields 0. For example, 0x41 stays 0x41 and 0xFFFF becomes 0.
    /// </summary>
    internal static unsafe ushort NormalizeMetaChar(ushort* _Meta)
    {
        return *_Meta != Module1.MaxUShortValue() ? *_Meta : (ushort)(Module1.MaxUShortValue() == 0 ? 1 : 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreUShortsEqual(ushort* _Left, ushort* _Right) => *_Left == *_Right;

    /// <summary>
    /// Reinterprets the 16-bit char as its raw ushort bits; no conversion takes place.
    /// </summary>
    internal static unsafe ushort ReadCharAsUShort(char* _Ch)
    {
        return *(ushort*)_Ch;
    }

    [return: MarshalAs(UnmanagedType.U2)]
    internal static unsafe char ReadUShortAsChar(ushort* _Meta)
    {
        return (char)(*_Meta);
    }

    /// <summary>
    /// Compares the two chars by their 16-bit code units.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreCharsEqual(char* _Left, char* _Right) => *(ushort*)_Left == *(ushort*)_Right;

    /// <summary>
    /// Builds a new flag set bit by bit: bit 0 clear adds 4, bit 1 clear adds 2, bit 3 set adds 8
    /// and bit 2 set adds 0x10. Traced examples: 1 gives 2, 3 gives 0, 0 gives 6 and 8 gives 14.
    /// Input bits above bit 3 have no effect.
    /// </summary>
    internal static int ConvertOpenModeFlags(int _Mode)
    {
        int mode = 0;
        if ((_Mode & 1) == 0)
        {
            mode |= 4;
        }
        if ((_Mode & 2) == 0)
        {
            mode |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            mode |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            mode |= 0x10;
        }
        return mode;
    }

    internal static unsafe NativeLayout.StringVectorAllocator* CastToElementAllocator(NativeLayout.StringVectorPair* self)
    {
        NativeLayout.StringVectorAllocator* ptr = (NativeLayout.StringVectorAllocator*)self;
        return ptr;
    }

    /// <summary>
    /// Destroys the elements in [_First, _Last) using the vector's allocator. Their storage is not
    /// freed here; DeallocateElements does that.
    /// </summary>
    internal static unsafe void DestroyElementRange(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _First, NativeLayout.StringBaseB* _Last)
    {
        Module1.DestroyElementsInRange(_First, _Last, Module1.GetElementAllocator(self));
    }

    /// <summary>
    /// Frees _Count elements of 32 bytes each, so 4 elements release 128 bytes. _Count must match
    /// the count given to AllocateElements.
    /// </summary>
    internal static unsafe void DeallocateElements(NativeLayout.StringVectorAllocator* self, NativeLayout.StringBaseB* _Ptr, ulong _Count)
    {
        Module1.DeallocateBytes(_Ptr, (ulong)(_Count * 0x20));
    }

    /// <summary>
    /// Writes the element's characters to the stream, taking the data pointer and the length from
    /// the element itself. The stream is returned for chaining.
    /// </summary>
    internal static unsafe NativeLayout.OutputStream* WriteStringToStream(NativeLayout.OutputStream* _Ostr, NativeLayout.StringBaseB* _Str)
    {
        NativeLayout.OutputStream* ptr = Module1.InsertCharsToStream(_Ostr, Module1.GetElementCharPointer(_Str), Module1.GetElementLength(_Str));
        return ptr;
    }

    /// <summary>
    /// Compares the two addresses the arguments point to as unsigned 64-bit numbers and returns the
    /// argument holding the larger one. On a tie _Left is returned.
    /// </summary>
    internal static unsafe char** MaxCharPointer(char** _Left, char** _Right)
    {
        return ((ulong)(*(long*)_Left) < (ulong)(*(long*)_Right) ? _Right : _Left);
    }

    internal static unsafe NativeLayout.VectorIteratorBase* PassThroughBia(NativeLayout.VectorIteratorBase* _Val)
    {
        NativeLayout.VectorIteratorBase* ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.StringBaseB* PassThroughElement(NativeLayout.StringBaseB* _Arg)
    {
        NativeLayout.StringBaseB* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.StringBaseB* PassThroughElementArg(NativeLayout.StringBaseB* _Arg)
    {
        NativeLayout.StringBaseB* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.StringBaseB* PassThroughElementPtr(NativeLayout.StringBaseB* _Ptr)
    {
        NativeLayout.StringBaseB* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Copy-constructs a 32-byte element in place at _Ptr from source; the allocator argument is
    /// not used.
    /// </summary>
    internal static unsafe void ConstructElementCopy(NativeLayout.StringVectorAllocator* allocator, NativeLayout.StringBaseB* _Ptr, NativeLayout.StringBaseB* source)
    {
        Module1.CopyConstructElement((NativeLayout.StringBaseB*)Module1.PlacementNew(32L, _Ptr), Module1.PassThroughElementArg(source));
    }

    internal static unsafe NativeLayout.StringBaseB* PassThroughElementValue(NativeLayout.StringBaseB* _Arg)
    {
        NativeLayout.StringBaseB* ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Move-constructs a 32-byte element in place at _Ptr from source. The source afterwards holds
    /// whatever MoveConstructElement leaves in it.
    /// </summary>
    internal static unsafe void ConstructElementMove(NativeLayout.StringVectorAllocator* allocator, NativeLayout.StringBaseB* _Ptr, NativeLayout.StringBaseB* source)
    {
        Module1.MoveConstructElement((NativeLayout.StringBaseB*)Module1.PlacementNew(32L, _Ptr), Module1.PassThroughElementValue(source));
    }

    /// <summary>
    /// The allocator view returns immediately, so only InitElementData does work. Both views point
    /// to the same address as self.
    /// </summary>
    internal static unsafe NativeLayout.StringVectorPair* InitZeroAllocator(NativeLayout.StringVectorPair* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        Module1.PassThroughAllocator((NativeLayout.StringVectorAllocator*)self);
        Module1.InitElementData((NativeLayout.StringVectorData*)self);
        return self;
    }

    internal static unsafe char* PassThroughCharPointer2(char* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The allocator argument is only passed through; the header at the start of self is what gets
    /// initialized.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseA* InitOneWithValue(NativeLayout.StringBaseA* self, NativeLayout._One_then_variadic_args_t tag, NativeLayout.StringAllocator* _Val1)
    {
        Module1.PassThroughJv(_Val1);
        Module1.InitStringHeader((NativeLayout.StringHeader*)self);
        return self;
    }

    /// <summary>
    /// Grows capacity by half again. Capacity 10 with _Newsize 12 gives 15, and with _Newsize 20
    /// gives 20. The test is written as capacity &gt; max - capacity/2 so the sum is never formed
    /// when it could pass the maximum; in that case _Newsize is returned as is.
    /// </summary>
    internal static unsafe ulong ComputeGrowCapacity(NativeLayout.StringVector* self, ulong _Newsize)
    {
        if (Module1.GetElementCapacity(self) > (ulong)(Module1.GetMaxElementCount(self) - Module1.GetElementCapacity(self) / 2))
        {
            return _Newsize;
        }
        ulong num = Module1.GetElementCapacity(self) + Module1.GetElementCapacity(self) / 2;
        return (num < _Newsize ? _Newsize : num);
    }

    /// <summary>
    /// Moves [_First, _Last) into uninitialized storage at _Dest using the vector's allocator and
    /// returns the pointer that UninitializedMoveElements returns.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseB* MoveElementRange(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _First, NativeLayout.StringBaseB* _Last, NativeLayout.StringBaseB* _Dest)
    {
        NativeLayout.StringBaseB* ptr = Module1.UninitializedMoveElements(_First, _Last, _Dest, Module1.GetElementAllocator(self));
        return ptr;
    }

    /// <summary>
    /// MaxElements32 turns the count into a byte count. The memory returned is raw, so elements
    /// must be constructed in it with ConstructElementCopy or ConstructElementMove before use.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseB* AllocateElements(NativeLayout.StringVectorAllocator* self, ulong _Count)
    {
        NativeLayout.StringBaseB* ptr = (NativeLayout.StringBaseB*)Module1.AllocateBytes2(Module1.MaxElements32(_Count));
        return ptr;
    }

    internal static unsafe NativeLayout.StringVectorAllocator* PassThroughAllocator(NativeLayout.StringVectorAllocator* self)
    {
        return self;
    }

    internal static unsafe char* GetElementCharPointer(NativeLayout.StringBaseB* self)
    {
        return Module1.GetStringData((NativeLayout.StringHeader*)self);
    }

    /// <summary>
    /// Measures the wide string at _Ptr and forwards the pointer and that length to the
    /// three-argument overload.
    /// </summary>
    internal static unsafe NativeLayout.StringBaseB* AdvanceElementByString(NativeLayout.StringBaseB* self, char* _Ptr)
    {
        return Module1.AdvanceElementByString(self, _Ptr, Module1.GetIdentityLength(Module1.GetWideLength(_Ptr)));
    }

    internal static unsafe NativeLayout.StringVectorAllocator* GetAllocatorAlias(NativeLayout.StringVector* self)
    {
        NativeLayout.StringVectorAllocator* ptr = Module1.CastToAllocatorAlias((NativeLayout.StringVectorPair*)self);
        return ptr;
    }

    /// <summary>
    /// Same move as MoveElementRange, but the tag selects this overload and the returned pointer is
    /// dropped.
    /// </summary>
    internal static unsafe void MoveElementRangeTagged(NativeLayout.StringVector* self, NativeLayout.StringBaseB* _First, NativeLayout.StringBaseB* _Last, NativeLayout.StringBaseB* _Dest, NativeLayout.AllocatorTag tag)
    {
        Module1.UninitializedMoveElements(_First, _Last, _Dest, Module1.GetElementAllocator(self));
    }

    /// <summary>
    /// With this cap, count × 32 stays within 64 bits: 0x7FFFFFFFFFFFFFF × 32 = 0xFFFFFFFFFFFFFFE0.
    /// </summary>
    internal static unsafe ulong MaxElementCount(NativeLayout.StringVectorAllocator* allocator)
    {
        return 0x7FFFFFFFFFFFFFF;
    }

    internal static unsafe NativeLayout.StringVectorAllocator* CastToAllocatorAlias(NativeLayout.StringVectorPair* self)
    {
        NativeLayout.StringVectorAllocator* ptr = (NativeLayout.StringVectorAllocator*)self;
        return ptr;
    }

    /// <summary>
    /// Destroys the element in place with flags 0, so its memory is not freed.
    /// </summary>
    internal static unsafe void ReleaseElement(NativeLayout.StringVectorAllocator* allocator, NativeLayout.StringBaseB* _Ptr)
    {
        Module1.ReleaseElementStorage(_Ptr, 0);
    }

    internal static unsafe NativeLayout.StringAllocator* PassThroughJv(NativeLayout.StringAllocator* _Arg)
    {
        NativeLayout.StringAllocator* ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Same rule as ReleasePolylinePoint, for 32-byte elements: teardown always runs, and the
    /// memory is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* ReleaseElementStorage(NativeLayout.StringBaseB* self, uint flags)
    {
        Module1.DestroyElement(self);
        if ((flags & 1) != 0)
        {
            Module1.delete(self, 32);
        }
        return self;
    }

    internal static unsafe NativeLayout.StringBaseB* PassThroughElementRef(NativeLayout.StringBaseB* _Ptr)
    {
        NativeLayout.StringBaseB* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Must run before InitInverseSqrtTwoConstant, because the inverse reads SqrtTwoA. Run in the
    /// other order, the inverse is computed from the field's earlier value. The B, C and D pairs
    /// below follow the same order rule.
    /// </summary>
    internal static void InitSqrtTwoConstant2()
    {
        Module1.SqrtTwoA = Module1.sqrt(2);
    }

    internal static void InitInverseSqrtTwoConstant()
    {
        Module1.InverseSqrtTwoA = 1 / Module1.SqrtTwoA;
    }

    /// <summary>
    /// Creates a fresh result, lets FillFeatureVolumeResult populate it from the parts using the
    /// callbacks, then returns the same address typed as the base VolumeResult.
    /// </summary>
    internal static unsafe VolumeResult* ComputeFeatureVolume(FeatureVolumeOutputGenerator* self, NativeLayout.VolumePartVector* volumes, QuantityCallbacks* callbacks)
    {
        FeatureVolumeResult* featureVolumeResults = Module1.CreateFeatureVolumeResult();
        Module1.FillFeatureVolumeResult(self, volumes, featureVolumeResults, callbacks);
        VolumeResult* volumeResultPtr = (VolumeResult*)featureVolumeResults;
        return volumeResultPtr;
    }

    internal static unsafe VolumeResult* ComputeFeatureVolume(FeatureVolumeOutputGenerator* self, NativeLayout.VolumePartVector* volumeParts, NativeLayout.IntersectionGraphVector* intersectionGraphs, QuantityCallbacks* callbacks)
    {
        return null;
    }

    /// <summary>
    /// Two const iterators differ when the node pointers in their first 8 bytes differ; the
    /// attached container is not compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualBjc(NativeLayout.TriangleSetListConstIterator* self, NativeLayout.TriangleSetListConstIterator* _Right) => !Module1.AreBjcEqual(self, _Right);

    /// <summary>
    /// The iterator's first 8 bytes hold the current node, and the triangle set sits 16 bytes into
    /// that node.
    /// </summary>
    internal static unsafe IndexedTriangleSet3D* GetBjcTriangleSet(NativeLayout.TriangleSetListConstIterator* self)
    {
        return (IndexedTriangleSet3D*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualBjd(NativeLayout.TriangleSetListUncheckedIterator* self, NativeLayout.TriangleSetListUncheckedIterator* _Right) => !Module1.AreBjdEqual(self, _Right);

    internal static unsafe IndexedTriangleSet3D* GetBjdTriangleSet(NativeLayout.TriangleSetListUncheckedIterator* self)
    {
        return (IndexedTriangleSet3D*)(*(long*)self + 16L);
    }

    internal static unsafe void ClearFi(NativeLayout.NodeList* self)
    {
        Module1.DestroyFi(self);
    }

    /// <summary>
    /// Inserts the node, passing the head pointer read from the list's first 8 bytes as the insert
    /// position.
    /// </summary>
    internal static unsafe void AssignFiValue(NativeLayout.NodeList* self, NativeLayout.HashNode* _Val)
    {
        Module1.InsertHashNode(self, *(long*)self, Module1.PassThroughFa2(_Val));
    }

    /// <summary>
    /// Zero-initializes the allocator and data parts, then creates the head node. The head must
    /// exist before AssignFiValue is called, since that routine inserts relative to it.
    /// </summary>
    internal static unsafe NativeLayout.NodeList* InitFi(NativeLayout.NodeList* self)
    {
        NativeLayout._Zero_then_variadic_args_t a_ = default(NativeLayout._Zero_then_variadic_args_t);
        Module1.InitKbZero((NativeLayout.NodeListPair*)self, a_);
        Module1.InitNodeListHead(self);
        return self;
    }

    /// <summary>
    /// Builds the unchecked iterator from the list's head pointer with no container attached.
    /// ConstructBjeFromEl, below, records the list as its container instead.
    /// </summary>
    internal static unsafe NativeLayout.TriangleSetListUncheckedIterator* ConstructBjdFromEl(NativeLayout.TriangleSetList* self, NativeLayout.TriangleSetListUncheckedIterator* result)
    {
        Module1.InitBjdFromParts(result, (NativeLayout.TriangleSetListNode*)*(long*)self, null);
        NativeLayout.TriangleSetListUncheckedIterator* ptr = result;
        return ptr;
    }

    internal static unsafe NativeLayout.TriangleSetListIterator* ConstructBjeFromEl(NativeLayout.TriangleSetList* self, NativeLayout.TriangleSetListIterator* result)
    {
        Module1.InitBjeFromParts(result, (NativeLayout.TriangleSetListNode*)*(long*)self, Module1.PassThroughJb((NativeLayout.TriangleSetListData*)self));
        NativeLayout.TriangleSetListIterator* ptr = result;
        return ptr;
    }

    /// <summary>
    /// The proxy's first 8 bytes are read as the current LineString3D pointer, and the proxy itself
    /// is recorded as the iterator's container.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes36* CopyFyToAhh(NativeLayout.LineProxy3D* self, NativeLayout.NativeBlock8Bytes36* result)
    {
        NativeLayout.NativeBlock24Bytes105* ptr = (NativeLayout.NativeBlock24Bytes105*)self;
        Module1.InitLineStringIteratorCore(result, (LineString3D*)*(long*)ptr, (NativeLayout._Container_base0*)Module1.PassThroughMj(ptr));
        NativeLayout.NativeBlock8Bytes36* ptr2 = result;
        return ptr2;
    }

    /// <summary>
    /// Same construction for a uint cursor: the data pointer comes from the vector's first 8 bytes
    /// and the vector is attached as container.
    /// </summary>
    internal static unsafe NativeLayout.NativeBlock8Bytes62* CopyFzToBn(NativeLayout.UIntProxy* self, NativeLayout.NativeBlock8Bytes62* result)
    {
        NativeLayout.VectorBase* ptr = (NativeLayout.VectorBase*)self;
        Module1.InitBnFromParts(result, (uint*)*(long*)ptr, (NativeLayout._Container_base0*)Module1.PassThroughLl(ptr));
        NativeLayout.NativeBlock8Bytes62* ptr2 = result;
        return ptr2;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes92* CopyFzToGa(NativeLayout.UIntProxy* self, NativeLayout.NativeBlock8Bytes92* result)
    {
        NativeLayout.VectorBase* ptr = (NativeLayout.VectorBase*)self;
        Module1.InitGaFromParts(result, (uint*)*(long*)ptr, (NativeLayout._Container_base0*)Module1.PassThroughLlAlias(ptr));
        NativeLayout.NativeBlock8Bytes92* ptr2 = result;
        return ptr2;
    }

    /// <summary>
    /// Only ever grows the buffer. A request at or below the current capacity returns with no
    /// change. One above GetMaxFzCount goes to ThrowLengthError before any reallocation. Anything
    /// in between reallocates to exactly _Newcapacity.
    /// </summary>
    internal static unsafe void ReserveFzCapacity(NativeLayout.UIntProxy* self, ulong _Newcapacity)
    {
        if (_Newcapacity > Module1.GetFzCapacity(self))
        {
            if (_Newcapacity > (ulong)Module1.GetMaxFzCount(self))
            {
                Module1.ThrowLengthError();
            }
            Module1.ReallocateFz(self, _Newcapacity);
        }
    }

    internal static unsafe Point3D* GetPoint3DPointer2(NativeLayout.NativeBlock8Bytes38* self)
    {
        return (Point3D*)*(long*)self;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes38* CopyEiToBj(NativeLayout.PointProxy3D* self, NativeLayout.NativeBlock8Bytes38* result)
    {
        NativeLayout.NativeBlock24Bytes108* ptr = (NativeLayout.NativeBlock24Bytes108*)self;
        Module1.InitPoint3DCursor(result, (Point3D*)*(long*)ptr, (NativeLayout._Container_base0*)Module1.PassThroughLm(ptr));
        NativeLayout.NativeBlock8Bytes38* ptr2 = result;
        return ptr2;
    }

    /// <summary>
    /// Takes the string's storage pointer and records the string itself as the iterator's
    /// container.
    /// </summary>
    internal static unsafe NativeLayout.NativeStringIterator* CopyDrToBiy(NativeLayout.NativeString* self, NativeLayout.NativeStringIterator* result)
    {
        Module1.InitBiyFromParts(result, Module1.PassThroughSBytePtr(Module1.GetHzStorage((NativeLayout.ArrayBase*)self)), (NativeLayout._Container_base0*)Module1.PassThroughHz((NativeLayout.ArrayBase*)self));
        NativeLayout.NativeStringIterator* ptr = result;
        return ptr;
    }

    /// <summary>
    /// The three list iterator kinds share one layout. Each initializer casts down to the next, and
    /// InitBjdFromParts stores the node and attaches the list.
    /// </summary>
    internal static unsafe NativeLayout.TriangleSetListIterator* InitBjeFromParts(NativeLayout.TriangleSetListIterator* self, NativeLayout.TriangleSetListNode* node, NativeLayout.TriangleSetListData* list)
    {
        Module1.InitBjcFromParts((NativeLayout.TriangleSetListConstIterator*)self, node, list);
        return self;
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes92* InitGaFromParts(NativeLayout.NativeBlock8Bytes92* self, uint* data, NativeLayout._Container_base0* container)
    {
        Module1.InitBnFromParts((NativeLayout.NativeBlock8Bytes62*)self, data, container);
        return self;
    }

    internal static unsafe NativeLayout.NativeStringIterator* InitBiyFromParts(NativeLayout.NativeStringIterator* self, sbyte* data, NativeLayout._Container_base0* container)
    {
        Module1.InitBjfFromParts((NativeLayout.StringIteratorBase*)self, data, container);
        return self;
    }

    internal static unsafe NativeLayout.TriangleSetListConstIterator* InitBjcFromParts(NativeLayout.TriangleSetListConstIterator* self, NativeLayout.TriangleSetListNode* node, NativeLayout.TriangleSetListData* list)
    {
        Module1.InitBjdFromParts((NativeLayout.TriangleSetListUncheckedIterator*)self, node, list);
        return self;
    }

    /// <summary>
    /// Stores the char position in the first 8 bytes, then attaches the container. The other
    /// iterator initializers in this file follow the same two steps.
    /// </summary>
    internal static unsafe NativeLayout.StringIteratorBase* InitBjfFromParts(NativeLayout.StringIteratorBase* self, sbyte* _Parg, NativeLayout._Container_base0* _Pstring)
    {
        *(long*)self = (long)_Parg;
        Module1.SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Pstring);
        return self;
    }

    /// <summary>
    /// Equality looks only at the first 8 bytes, the stored node pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreBjcEqual(NativeLayout.TriangleSetListConstIterator* self, NativeLayout.TriangleSetListConstIterator* _Right) => (*(long*)self == *(long*)_Right);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreBjdEqual(NativeLayout.TriangleSetListUncheckedIterator* self, NativeLayout.TriangleSetListUncheckedIterator* _Right) => (*(long*)self == *(long*)_Right);

    internal static unsafe NativeLayout.TriangleSetListUncheckedIterator* InitBjdFromParts(NativeLayout.TriangleSetListUncheckedIterator* self, NativeLayout.TriangleSetListNode* _Pnode, NativeLayout.TriangleSetListData* _Plist)
    {
        *(long*)self = (long)_Pnode;
        Module1.SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Plist);
        return self;
    }

    /// <summary>
    /// The head pointer is read from the list's first 8 bytes. DestroyNodeChain runs before
    /// FreeHeadNode because the chain is walked starting from the head. Once this returns the list
    /// has no head, so InitFi must run again before any further insert.
    /// </summary>
    internal static unsafe void DestroyFi(NativeLayout.NodeList* self)
    {
        NativeLayout.NodeListData* ptr = (NativeLayout.NodeListData*)self;
        NativeLayout.Allocator* it = Module1.GetItView(self);
        Module1.ResetContainerBase((NativeLayout._Container_base0*)ptr);
        Module1.DestroyNodeChain(it, *(long*)ptr);
        Module1.FreeHeadNode(it, *(long*)ptr);
    }

    internal static unsafe NativeLayout.NativeBlock8Bytes62* InitBnFromParts(NativeLayout.NativeBlock8Bytes62* self, uint* _Parg, NativeLayout._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        Module1.SetIteratorContainer((NativeLayout._Iterator_base0*)self, _Pvector);
        return self;
    }

    /// <summary>
    /// ComputeItBytes validates the count and turns it into 80 bytes per holder; the memory is raw.
    /// </summary>
    internal static unsafe NativeLayout.NodeHolder* AllocateItElements(NativeLayout.Allocator* self, ulong _Count)
    {
        NativeLayout.NodeHolder* ptr = (NativeLayout.NodeHolder*)Module1.AllocateBytes2(Module1.ComputeItBytes(_Count));
        return ptr;
    }

    /// <summary>
    /// With this cap, count × 4 stays within 64 bits: 0x3FFFFFFFFFFFFFFF × 4 = 0xFFFFFFFFFFFFFFFC.
    /// </summary>
    internal static unsafe ulong MaxIteratorCount(NativeLayout.UIntAllocator* allocator)
    {
        return 0x3FFFFFFFFFFFFFFF;
    }

    /// <summary>
    /// The tag only selects this overload; the move uses the storage returned by GetJpStorage.
    /// </summary>
    internal static unsafe void MoveUintRange(NativeLayout.UIntProxy* self, uint* _First, uint* _Last, uint* _Dest, NativeLayout.AllocatorTag tag)
    {
        Module1.UninitializedMoveUints(_First, _Last, _Dest, Module1.GetJpStorage(self));
    }

    internal static unsafe uint* GetBnIterator(NativeLayout.NativeBlock8Bytes62* _It)
    {
        return Module1.GetBnUintPointer(_It);
    }

    internal static unsafe uint* GetGaIterator(NativeLayout.NativeBlock8Bytes92* _It)
    {
        return Module1.GetGaUintPointer(_It);
    }

    internal static unsafe sbyte* GetBiyIterator(NativeLayout.NativeStringIterator* _It)
    {
        return Module1.GetBiyCharPointer(_It);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDrEqualToSByte(NativeLayout.NativeString* _Left, sbyte* _Right) => Module1.EqualsSByteString(_Left, _Right);

    internal static unsafe NativeLayout.HashNode* PassThroughFa2(NativeLayout.HashNode* _Arg)
    {
        NativeLayout.HashNode* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.NodeListPair* InitKbZero(NativeLayout.NodeListPair* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        Module1.PassThroughIt((NativeLayout.Allocator*)self);
        Module1.InitNodeListData((NativeLayout.NodeListData*)self);
        return self;
    }

    internal static unsafe NativeLayout.TriangleSetListData* PassThroughJb(NativeLayout.TriangleSetListData* _Val)
    {
        NativeLayout.TriangleSetListData* ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes105* PassThroughMj(NativeLayout.NativeBlock24Bytes105* _Val)
    {
        NativeLayout.NativeBlock24Bytes105* ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.VectorBase* PassThroughLl(NativeLayout.VectorBase* _Val)
    {
        NativeLayout.VectorBase* ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.VectorBase* PassThroughLlAlias(NativeLayout.VectorBase* _Val)
    {
        NativeLayout.VectorBase* ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.NativeBlock24Bytes108* PassThroughLm(NativeLayout.NativeBlock24Bytes108* _Val)
    {
        NativeLayout.NativeBlock24Bytes108* ptr = _Val;
        return ptr;
    }

    internal static unsafe sbyte* PassThroughSBytePtr(sbyte* _Ptr)
    {
        sbyte* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Copies the 8-byte holder pointer into a slot constructed at _Obj; the holder itself is not
    /// copied.
    /// </summary>
    internal static unsafe void AssignHiPointer(NativeLayout.NodeHolder** _Obj, NativeLayout.NodeHolder** source)
    {
        *(long*)Module1.PlacementNew(8L, Module1.PassThroughHiPointer(_Obj)) = *(long*)Module1.PassThroughHiPointerArg(source);
    }

    /// <summary>
    /// Counts above 0x333333333333333 go to ThrowArrayTooLong, since the product with 80 would pass
    /// 64 bits. The largest allowed count gives 0xFFFFFFFFFFFFFFF0 bytes. For 3 holders the result
    /// is 240.
    /// </summary>
    internal static ulong ComputeItBytes(ulong _Count)
    {
        if (_Count > 0x333333333333333)
        {
            Module1.ThrowArrayTooLong();
        }
        return _Count * 80;
    }

    internal static unsafe sbyte* GetBiyCharPointer(NativeLayout.NativeStringIterator* self)
    {
        sbyte* ptr = Module1.PassThroughSByteAlias((sbyte*)*(long*)self);
        return ptr;
    }

    internal static unsafe NativeLayout.Allocator* PassThroughIt(NativeLayout.Allocator* self)
    {
        return self;
    }

    internal static unsafe uint* GetGaUintPointer(NativeLayout.NativeBlock8Bytes92* self)
    {
        uint* ptr = Module1.PassThroughUInt((uint*)*(long*)self);
        return ptr;
    }

    internal static unsafe uint* GetBnUintPointer(NativeLayout.NativeBlock8Bytes62* self)
    {
        uint* ptr = Module1.PassThroughUInt((uint*)*(long*)self);
        return ptr;
    }

    /// <summary>
    /// Same half-again rule as ComputeGrowCapacity, applied to the uint buffer: capacity 8 with new
    /// size 9 gives 12.
    /// </summary>
    internal static unsafe ulong ComputeFzGrowCapacity(NativeLayout.UIntProxy* self, ulong _Newsize)
    {
        if (Module1.GetFzCapacity(self) > (ulong)(Module1.GetMaxFzCount(self) - Module1.GetFzCapacity(self) / 2))
        {
            return _Newsize;
        }
        ulong num = Module1.GetFzCapacity(self) + Module1.GetFzCapacity(self) / 2;
        return (num < _Newsize ? _Newsize : num);
    }

    internal static unsafe NativeLayout.Allocator* GetFiIterator(NativeLayout.NodeList* self)
    {
        NativeLayout.Allocator* ptr = Module1.CastToItAlias((NativeLayout.NodeListPair*)self);
        return ptr;
    }

    /// <summary>
    /// Matches the limit checked in ComputeItBytes, so a count accepted here never overflows the
    /// byte computation.
    /// </summary>
    internal static unsafe ulong MaxItCount(NativeLayout.Allocator* allocator)
    {
        return 0x333333333333333;
    }

    internal static unsafe NativeLayout.Allocator* CastToItAlias(NativeLayout.NodeListPair* self)
    {
        NativeLayout.Allocator* ptr = (NativeLayout.Allocator*)self;
        return ptr;
    }

    /// <summary>
    /// Frees 80 bytes per holder, so _Count must equal the count that was allocated.
    /// </summary>
    internal static unsafe void DeallocateItElements(NativeLayout.Allocator* self, NativeLayout.NodeHolder* _Ptr, ulong _Count)
    {
        Module1.DeallocateBytes(_Ptr, (ulong)(_Count * 80));
    }

    internal static unsafe void NoOpBnRange(NativeLayout.NativeBlock8Bytes62* _First, NativeLayout.NativeBlock8Bytes62* _Last)
    {
    }

    internal static unsafe void NoOpGaRange(NativeLayout.NativeBlock8Bytes92* _First, NativeLayout.NativeBlock8Bytes92* _Last)
    {
    }

    internal static unsafe void NoOpBiyRange(NativeLayout.NativeStringIterator* _First, NativeLayout.NativeStringIterator* _Last)
    {
    }

    /// <summary>
    /// A forward range can be measured before it is read, so room for the whole distance is
    /// reserved up front. The characters are then appended through the input-range routine.
    /// </summary>
    internal static unsafe void AppendForwardRange(NativeLayout.StringBaseB* self, sbyte* _First, sbyte* _Last, NativeLayout.forward_iterator_tag tag)
    {
        Module1.ReserveElementChars(self, Module1.GetIdentityLength((ulong)Module1.DistanceBetween(_First, _Last)));
        NativeLayout.input_iterator_tag inputTag = default(NativeLayout.input_iterator_tag);
        Module1.AppendInputRange(self, _First, _Last, inputTag);
    }

    internal static unsafe NativeLayout.HashNode* PassThroughFaAlias(NativeLayout.HashNode* _Arg)
    {
        NativeLayout.HashNode* ptr = _Arg;
        return ptr;
    }

    internal static unsafe NativeLayout.NodeHolder** PassThroughHiPointer(NativeLayout.NodeHolder** _Val)
    {
        NativeLayout.NodeHolder** ptr = _Val;
        return ptr;
    }

    internal static unsafe NativeLayout.NodeHolder** PassThroughHiPointerArg(NativeLayout.NodeHolder** _Arg)
    {
        NativeLayout.NodeHolder** ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Same 8-byte pointer copy as AssignHiPointer, reading source through a different
    /// pass-through.
    /// </summary>
    internal static unsafe void AssignHiPointerAlias(NativeLayout.NodeHolder** _Obj, NativeLayout.NodeHolder** source)
    {
        *(long*)Module1.PlacementNew(8L, Module1.PassThroughHiPointer(_Obj)) = *(long*)Module1.PassThroughHiPointerRef(source);
    }

    internal static unsafe sbyte* PassThroughSByteAlias(sbyte* _Ptr)
    {
        sbyte* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Sizes are compared first, so CompareBytes only runs on equal lengths. For example, a 2-byte
    /// buffer against a 3-byte one is false without reading any bytes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSizedBuffersEqual(sbyte* _Left, ulong _Left_size, sbyte* _Right, ulong _Right_size) => ((_Left_size == _Right_size) && Module1.CompareBytes(_Left, _Right, _Left_size) == 0);

    /// <summary>
    /// Copies one more char than _Old_size, so an old size of 5 moves 6 chars. The new buffer must
    /// have room for that many; self is not used.
    /// </summary>
    internal static unsafe void CopyStringBuffer(NativeLayout.StringCopyBuffer* self, char* _New_ptr, char* _Old_ptr, ulong _Old_size)
    {
        Module1.CopyCharRange(_New_ptr, _Old_ptr, (ulong)(_Old_size + 1));
    }

    internal static unsafe uint* PassThroughUintPointer2(uint* _Ptr)
    {
        uint* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Constructs a 64-byte hash node in place at _Ptr from source; the allocator argument is
    /// ignored.
    /// </summary>
    internal static unsafe void ConstructFaFromValue(NativeLayout.Allocator* allocator, NativeLayout.HashNode* _Ptr, NativeLayout.HashNode* source)
    {
        Module1.ConstructHashNode((NativeLayout.HashNode*)Module1.PlacementNew(0x40L, _Ptr), Module1.PassThroughFaAlias(source));
    }

    internal static unsafe NativeLayout.NodeHolder** PassThroughHiPointerRef(NativeLayout.NodeHolder** _Arg)
    {
        NativeLayout.NodeHolder** ptr = _Arg;
        return ptr;
    }

    /// <summary>
    /// Calls FreeBufferA only when the pointer stored in the holder's first 8 bytes is non-zero.
    /// </summary>
    internal static unsafe void ReleaseBjlBuffer(NativeLayout.BufferHolderA* self)
    {
        if (*(long*)self != 0L)
        {
            Module1.FreeBufferA(*(long*)self);
        }
    }

    internal static void InitLgmConstant()
    {
        Module1.SqrtTwoB = Module1.sqrt(2);
    }

    internal static void InitLgiConstant()
    {
        Module1.InverseSqrtTwoB = 1 / Module1.SqrtTwoB;
    }

    /// <summary>
    /// Appends the int that _Val points to by handing the pointer to EmplaceIntValue.
    /// </summary>
    internal static unsafe void AppendIntValue(NativeLayout.IntVector* self, int* _Val)
    {
        Module1.EmplaceIntValue(self, _Val);
    }

    internal static unsafe void ClearIntBuffer(NativeLayout.IntVector* self)
    {
        Module1.TidyInts(self);
    }

    internal static unsafe NativeLayout.IntVectorAllocator* GetIntAllocator(NativeLayout.IntVector* self)
    {
        NativeLayout.IntVectorAllocator* ptr = Module1.CastToIntAllocator((NativeLayout.IntVectorPair*)self);
        return ptr;
    }

    internal static unsafe void NoOpIntRange(NativeLayout.IntVector* self, int* _First, int* _Last)
    {
    }

    internal static unsafe void DestroyIntRange(NativeLayout.IntVector* self, int* _First, int* _Last)
    {
        Module1.NoOpIntAllocRange(_First, _Last, Module1.GetIntAllocator(self));
    }

    internal static unsafe NativeLayout.IntVectorAllocator* CastToIntAllocator(NativeLayout.IntVectorPair* self)
    {
        NativeLayout.IntVectorAllocator* ptr = (NativeLayout.IntVectorAllocator*)self;
        return ptr;
    }

    /// <summary>
    /// Frees 4 bytes per int, so 10 ints release 40 bytes.
    /// </summary>
    internal static unsafe void DeallocateIntElements(NativeLayout.IntVectorAllocator* self, int* _Ptr, ulong _Count)
    {
        Module1.DeallocateBytes(_Ptr, (ulong)(_Count * 4));
    }

    internal static unsafe int* PassThroughIntPointer3(int* _Arg)
    {
        int* ptr = _Arg;
        return ptr;
    }

    internal static unsafe int* PassThroughIntPointerAlias(int* _Ptr)
    {
        int* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Writes the int value, not its address, into a 4-byte slot constructed at _Ptr.
    /// </summary>
    internal static unsafe void ConstructIntFromPointer(NativeLayout.IntVectorAllocator* allocator, int* _Ptr, int* source)
    {
        *(int*)Module1.PlacementNew(4L, _Ptr) = *Module1.PassThroughIntPointer3(source);
    }

    /// <summary>
    /// Same two-step setup as InitZeroAllocator: the allocator view does nothing, then the data
    /// part is initialized.
    /// </summary>
    internal static unsafe NativeLayout.IntVectorPair* InitIntAllocatorZero(NativeLayout.IntVectorPair* self, NativeLayout._Zero_then_variadic_args_t tag)
    {
        Module1.PassThroughIntAllocator((NativeLayout.IntVectorAllocator*)self);
        Module1.InitIntVectorData((NativeLayout.IntVectorData*)self);
        return self;
    }

    internal static unsafe void NoOpIntAllocRange(int* _First, int* _Last, NativeLayout.IntVectorAllocator* _Al)
    {
    }

    /// <summary>
    /// Same half-again growth for the int buffer: capacity 4 with new size 5 gives 6, and with new
    /// size 9 gives 9.
    /// </summary>
    internal static unsafe ulong ComputeIntGrowCapacity(NativeLayout.IntVector* self, ulong _Newsize)
    {
        if (Module1.GetIntCapacity(self) > (ulong)(Module1.GetMaxIntCount(self) - Module1.GetIntCapacity(self) / 2))
        {
            return _Newsize;
        }
        ulong num = Module1.GetIntCapacity(self) + Module1.GetIntCapacity(self) / 2;
        return (num < _Newsize ? _Newsize : num);
    }

    internal static unsafe int* MoveIntRange(NativeLayout.IntVector* self, int* _First, int* _Last, int* _Dest)
    {
        int* ptr = Module1.UninitializedMoveInts(_First, _Last, _Dest, Module1.GetIntAllocator(self));
        return ptr;
    }

    /// <summary>
    /// MaxElements4 gives the byte count for _Count ints; the memory returned is raw.
    /// </summary>
    internal static unsafe int* AllocateIntElements(NativeLayout.IntVectorAllocator* self, ulong _Count)
    {
        int* ptr = (int*)Module1.AllocateBytes2(Module1.MaxElements4(_Count));
        return ptr;
    }

    internal static unsafe NativeLayout.IntVectorAllocator* PassThroughIntAllocator(NativeLayout.IntVectorAllocator* self)
    {
        return self;
    }

    internal static unsafe NativeLayout.IntVectorAllocator* GetIntAllocatorAlias(NativeLayout.IntVector* self)
    {
        NativeLayout.IntVectorAllocator* ptr = Module1.CastToIntAllocatorAlias((NativeLayout.IntVectorPair*)self);
        return ptr;
    }

    internal static unsafe void MoveIntRangeTagged(NativeLayout.IntVector* self, int* _First, int* _Last, int* _Dest, NativeLayout.AllocatorTag tag)
    {
        Module1.UninitializedMoveInts(_First, _Last, _Dest, Module1.GetIntAllocator(self));
    }

    /// <summary>
    /// Same cap as MaxIteratorCount, which keeps count × 4 within 64 bits.
    /// </summary>
    internal static unsafe ulong MaxIntElementCount(NativeLayout.IntVectorAllocator* allocator)
    {
        return 0x3FFFFFFFFFFFFFFF;
    }

    internal static unsafe NativeLayout.IntVectorAllocator* CastToIntAllocatorAlias(NativeLayout.IntVectorPair* self)
    {
        NativeLayout.IntVectorAllocator* ptr = (NativeLayout.IntVectorAllocator*)self;
        return ptr;
    }

    internal static unsafe int* PassThroughIntPointerRef(int* _Ptr)
    {
        int* ptr = _Ptr;
        return ptr;
    }

    /// <summary>
    /// Must run before InitLirConstant, which divides by SqrtTwoC.
    /// </summary>
    internal static void InitLixConstant()
    {
        Module1.SqrtTwoC = Module1.sqrt(2);
    }

    internal static void InitLirConstant()
    {
        Module1.InverseSqrtTwoC = 1 / Module1.SqrtTwoC;
    }

    /// <summary>
    /// Must run before InitLjnConstant, which divides by SqrtTwoD.
    /// </summary>
    internal static void InitLjuConstant()
    {
        Module1.SqrtTwoD = Module1.sqrt(2);
    }

    internal static void InitLjnConstant()
    {
        Module1.InverseSqrtTwoD = 1 / Module1.SqrtTwoD;
    }

    /// <summary>
    /// Both accessors read the vector's start pointer from its first 8 bytes and return the same
    /// value.
    /// </summary>
    internal static unsafe BaseVolumePart** GetVolumePartsPointer(NativeLayout.VolumePartVector* self)
    {
        return (BaseVolumePart**)*(long*)self;
    }

    internal static unsafe BaseVolumePart** GetVolumePartsPointerAlias(NativeLayout.VolumePartVector* self)
    {
        return (BaseVolumePart**)*(long*)self;
    }

    internal static unsafe void AssignVolumeParts(NativeLayout.VolumePartVector* self, BaseVolumePart** _Val)
    {
        Module1.AssignVolumePartsCore(self, _Val);
    }

    /// <summary>
    /// Same as ReleaseBjlBuffer, calling FreeBufferB when the stored pointer is non-zero.
    /// </summary>
    internal static unsafe void ReleaseBkhBuffer(NativeLayout.BufferHolderB* self)
    {
        if (*(long*)self != 0L)
        {
            Module1.FreeBufferB(*(long*)self);
        }
    }

    /// <summary>
    /// Returns the allocator view, which sits at the same address as the vector.
    /// </summary>
    internal static unsafe NativeLayout.VolumePartAllocator* GetVolumeAllocator(NativeLayout.VolumePartVector* self)
    {
        NativeLayout.VolumePartAllocator* ptr = Module1.AsAllocatorBase((NativeLayout.VolumePartVectorPair*)self);
        return ptr;
    }
}
