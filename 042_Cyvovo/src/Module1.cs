/*
 * Provides static helpers for native memory layouts used next to the GML export code. These cover
 * sized allocation and release of Point2D, Point3D, character and export-option arrays, raw-field
 * access to string and vector storage, list, tree and iterator plumbing, and GCHandle slots that
 * let native structures hold managed objects. Requests flow from the typed Allocate*Array methods
 * through the GetMaxCountFor* overflow checks into AllocateArray, and each Deallocate* method
 * gives the same count times the same element size back to DeallocateBytes. Many methods only
 * reinterpret a pointer as another view of the same memory, so layout facts such as the 24, 32 and
 * 144 byte strides and a pointer held at offset zero are shared between them. Each handle slot
 * stores a GCHandle as a 64-bit integer and must be filled before any getter reads it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Quadri.Math;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Beldalio.ImportExport.GML;

internal partial class Module1
{
    /// <summary>
    /// Returns the destination unchanged and ignores _Size; callers write through the result, as
    /// AssignObjectPtr does with an 8-byte pointer, so nothing is allocated here.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where) {
        return _Where;
    }

    internal static long MaxSignedValue() {
        return long.MaxValue;
    }

    /// <summary>
    /// Only passes the object to DestroyException through its std.exception view; this method
    /// itself raises nothing.
    /// </summary>
    internal static unsafe void RaiseBadAlloc(std.bad_alloc* self) {
        DestroyException((std.exception*)self);
    }

    /// <summary>
    /// Forwards through RaiseBadAlloc, so the object reaches DestroyException by way of its
    /// std.bad_alloc view.
    /// </summary>
    internal static unsafe void RaiseBadArrayLength(std.bad_array_new_length* self) {
        RaiseBadAlloc((std.bad_alloc*)self);
    }

    /// <summary>
    /// Plain byte allocation, reached from AllocateArray for requests of 1 to 4095 bytes.
    /// </summary>
    internal static unsafe void* AllocateBytes(ulong _Bytes) {
        return @new(_Bytes);
    }

    internal static ulong CopySize(ulong _Len) {
        return _Len;
    }

    internal static unsafe void ReleaseContainerBase(std._Container_base0* self) {
    }

    internal static unsafe void AttachContainerAllocator(std._Container_base0* self, std._Fake_allocator* allocator) {
    }

    /// <summary>
    /// Does nothing with the container; InitOptionsIterator and InitNodeIterator still call it
    /// after storing their element or node pointer.
    /// </summary>
    internal static unsafe void BindIteratorBase(std._Iterator_base0* self, void* container) {
    }

    internal static unsafe std._Fake_proxy_ptr_impl* InitProxyPointer(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator,
        std._Container_base0* container) {
        return self;
    }

    internal static unsafe void ReleaseProxyPointer(std._Fake_proxy_ptr_impl* self) {
    }

    /// <summary>
    /// Must run before InitInverseSqrtTwo, which divides by the value stored here.
    /// </summary>
    internal static void InitSqrtTwo() {
        SqrtTwo = sqrt(2d);
    }

    /// <summary>
    /// Yields about 0.7071 only once InitSqrtTwo has filled SqrtTwo.
    /// </summary>
    internal static void InitInverseSqrtTwo() {
        InverseSqrtTwo = 1d / SqrtTwo;
    }

    /// <summary>
    /// Returns self without reading anything from other.
    /// </summary>
    [SpecialName]
    internal static unsafe std.AssignableNode* AssignNode(std.AssignableNode* self, std.AssignableNode* other) {
        return self;
    }

    internal static unsafe void RaiseBadCast(std.bad_cast* self) {
        DestroyException((std.exception*)self);
    }

    internal static unsafe void DestroyVectorBase(std.Point3DVector* self) {
        TidyPoint3DVector(self);
    }

    internal static unsafe void DestroyPoint2Base(std.Point2DVector* self) {
        TidyPoint2DVector(self);
    }

    /// <summary>
    /// Hands the stored pointer to the caller and nulls the holder's first field, so the holder no
    /// longer refers to the returned buffer.
    /// </summary>
    internal static unsafe sbyte* TakeNativeString(msclr.interop.details.NativeStringHolder* self) {
        sbyte* result = *(sbyte**)self;
        *(sbyte**)self = null;
        return result;
    }

    /// <summary>
    /// Reads the pointer without clearing it, so the holder still refers to the buffer afterwards.
    /// </summary>
    internal static unsafe sbyte* PeekNativeString(msclr.interop.details.NativeStringHolder* self) {
        return *(sbyte**)self;
    }

    /// <summary>
    /// Frees whatever pointer the holder's first field holds, which is null after TakeNativeString.
    /// </summary>
    internal static unsafe void FreeNativeString(msclr.interop.details.NativeStringHolder* self) {
        FreeMemory(*(void**)self);
    }

    /// <summary>
    /// Stores a fresh block of _size bytes in the holder's first field, replacing any pointer
    /// already there, and returns the holder.
    /// </summary>
    internal static unsafe msclr.interop.details.NativeStringHolder* AllocateNativeString(msclr.interop.details.NativeStringHolder* self, ulong _size) {
        *(sbyte**)self = (sbyte*)AllocateMemory(_size);
        return self;
    }

    internal static unsafe void DestroyStringBase(std.NarrowStringPair* self) {
        DestroyStringBaseNode((std.NarrowStringValue*)self);
    }

    internal static unsafe void DestroyStringBaseNode(std.NarrowStringValue* self) {
        ReleaseStringNodeBase((std.NarrowStringValue._Bxty*)self);
    }

    /// <summary>
    /// The guard's first 8 bytes hold a vector pointer; zero means no vector is attached, so only a
    /// non-zero pointer is tidied.
    /// </summary>
    internal static unsafe void FreeIfAllocated(std.Point2DVectorGuard* self) {
        if (*(long*)self != 0L)
        {
            TidyPoint2DVector(*(std.Point2DVector**)self);
        }
    }

    /// <summary>
    /// Same rule as FreeIfAllocated, applied to the Point3D vector pointer held in the guard's
    /// first 8 bytes.
    /// </summary>
    internal static unsafe void FreeIfAllocatedWide(std.Point3DVectorGuard* self) {
        if (*(long*)self != 0L)
        {
            TidyPoint3DVector(*(std.Point3DVector**)self);
        }
    }

    /// <summary>
    /// Both this and GetVectorAllocator return the vector's own address seen as its allocator,
    /// because the allocator view starts at offset zero of the pair.
    /// </summary>
    internal static unsafe std.Point3DAllocator* GetVectorBuffer(std.Point3DVector* self) {
        return CastToVectorBase((std.Point3DVectorPair*)self);
    }

    internal static unsafe std.Point3DAllocator* GetVectorAllocator(std.Point3DVector* self) {
        return CastToVectorBaseAlt((std.Point3DVectorPair*)self);
    }

    /// <summary>
    /// Hands [_First, _Last) and the vector's allocator view to DestroyPoint3DElements.
    /// </summary>
    internal static unsafe void DeallocatePoint3DRange(std.Point3DVector* self, Point3D* _First, Point3D* _Last) {
        DestroyPoint3DElements(_First, _Last, GetVectorAllocator(self));
    }

    internal static unsafe std.Point3DAllocator* CopyPoint3DAllocator(std.Point3DAllocator* self, std.Point3DAllocator* _Al) {
        return self;
    }

    internal static unsafe std.Point2DAllocator* GetPoint2Buffer(std.Point2DVector* self) {
        return CastToPoint2Base((std.Point2DVectorPair*)self);
    }

    internal static unsafe std.Point2DAllocator* GetPoint2Allocator(std.Point2DVector* self) {
        return CastToPoint2BaseAlt((std.Point2DVectorPair*)self);
    }

    /// <summary>
    /// Point2D counterpart of DeallocatePoint3DRange, using the allocator view from
    /// GetPoint2Allocator.
    /// </summary>
    internal static unsafe void DeallocatePoint2Range(std.Point2DVector* self, Point2D* _First, Point2D* _Last) {
        DestroyPoint2DElements(_First, _Last, GetPoint2Allocator(self));
    }

    internal static unsafe std.Point2DAllocator* CopyPoint2Allocator(std.Point2DAllocator* self, std.Point2DAllocator* _Al) {
        return self;
    }

    internal static unsafe std.CharAllocator* GetStringBuffer(std.NarrowString* self) {
        return CastToStringBase((std.NarrowStringPair*)self);
    }

    internal static unsafe std.CharAllocator* GetStringAllocator(std.NarrowString* self) {
        return CastToStringBaseAlt((std.NarrowStringPair*)self);
    }

    /// <summary>
    /// Compares the pointed-to values and returns the pointer to the larger; a tie returns _Left,
    /// so 5 and 5 gives _Left while 3 and 7 gives _Right.
    /// </summary>
    internal static unsafe ulong* PickLargerPointer(ulong* _Left, ulong* _Right) {
        ulong* numPtr;
        if (*_Left < *_Right)
        {
            numPtr = _Right;
        }
        else
        {
            numPtr = _Left;
        }

        return numPtr;
    }

    internal static unsafe void ReleaseStringNodeBase(std.NarrowStringValue._Bxty* self) {
    }

    /// <summary>
    /// A string in large mode keeps a heap pointer in its first 8 bytes, and its characters are
    /// read through it; otherwise the characters sit inline from the object's own address.
    /// </summary>
    internal static unsafe sbyte* GetStringChars(std.NarrowStringValue* self) {
        sbyte* obj = (sbyte*)self;
        if (IsLargeString(self))
        {
            obj = IdentityCharPtr(*(sbyte**)self);
        }

        return obj;
    }

    internal static unsafe std.CharAllocator* CopyStringAllocator(std.CharAllocator* self, std.CharAllocator* _Al) {
        return self;
    }

    /// <summary>
    /// Characters take one byte each, so the count goes to AllocateArray as the byte count;
    /// ClampCount returns it unchanged, and a count of zero yields null.
    /// </summary>
    internal static unsafe sbyte* AllocateCharBuffer(std.CharAllocator* self, ulong _Count) {
        return (sbyte*)AllocateArray(ClampCount(_Count));
    }

    /// <summary>
    /// Releases _Count bytes, matching the one-byte-per-character sizing of AllocateCharBuffer.
    /// </summary>
    internal static unsafe void DeallocateCharBuffer(std.CharAllocator* self, sbyte* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count);
    }

    /// <summary>
    /// Copies _Count bytes from _First2 into _First1 and returns _First1; memcpy requires that the
    /// two ranges do not overlap.
    /// </summary>
    internal static unsafe sbyte* CopyCharRange(sbyte* _First1, sbyte* _First2, ulong _Count) {
        return (sbyte*)memcpy((void*)_First1, (void*)_First2, _Count);
    }

    internal static unsafe std.Point3DAllocator* CastToVectorBase(std.Point3DVectorPair* self) {
        return (std.Point3DAllocator*)self;
    }

    internal static unsafe std.Point3DAllocator* CastToVectorBaseAlt(std.Point3DVectorPair* self) {
        return (std.Point3DAllocator*)self;
    }

    /// <summary>
    /// Point3D elements take 32 bytes each, so 10 points request 320 bytes; GetMaxCountFor32
    /// rejects counts whose byte size would wrap before anything is allocated.
    /// </summary>
    internal static unsafe Point3D* AllocatePoint3DArray(std.Point3DAllocator* self, ulong _Count) {
        return (Point3D*)AllocateArray(GetMaxCountFor32(_Count));
    }

    /// <summary>
    /// Must get the count used at allocation so the released size, count times 32, matches the
    /// allocated one.
    /// </summary>
    internal static unsafe void DeallocatePoint3DArray(std.Point3DAllocator* self, Point3D* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 32UL);
    }

    internal static unsafe std.Point2DAllocator* CastToPoint2Base(std.Point2DVectorPair* self) {
        return (std.Point2DAllocator*)self;
    }

    internal static unsafe std.Point2DAllocator* CastToPoint2BaseAlt(std.Point2DVectorPair* self) {
        return (std.Point2DAllocator*)self;
    }

    /// <summary>
    /// Point2D elements take 24 bytes: 100 points ask for 2400 bytes and take the plain path in
    /// AllocateArray, while 200 points ask for 4800 bytes and take the aligned path.
    /// </summary>
    internal static unsafe Point2D* AllocatePoint2DArray(std.Point2DAllocator* self, ulong _Count) {
        return (Point2D*)AllocateArray(GetMaxCountFor24(_Count));
    }

    /// <summary>
    /// Releases count times 24 bytes, mirroring AllocatePoint2DArray.
    /// </summary>
    internal static unsafe void DeallocatePoint2DArray(std.Point2DAllocator* self, Point2D* _Ptr, ulong _Count) {
        DeallocateBytes((void*)_Ptr, _Count * 24UL);
    }

    internal static unsafe std.CharAllocator* CastToStringBase(std.NarrowStringPair* self) {
        return (std.CharAllocator*)self;
    }

    internal static unsafe std.CharAllocator* CastToStringBaseAlt(std.NarrowStringPair* self) {
        return (std.CharAllocator*)self;
    }

    /// <summary>
    /// Reports no limit, so any count up to ulong.MaxValue counts as allowed.
    /// </summary>
    internal static unsafe ulong GetMaxCharCount(std.CharAllocator* allocator) {
        return ulong.MaxValue;
    }

    internal static unsafe void CopyChar(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }

    internal static unsafe Point3D* IdentityPoint3DPtr(Point3D* _Ptr) {
        return _Ptr;
    }

    /// <summary>
    /// Initializes the vector's value part in place; the allocator argument passes through
    /// IdentityPoint3DAllocArg, but nothing from it is stored.
    /// </summary>
    internal static unsafe std.Point3DVectorPair* ConstructVectorWithValue(std.Point3DVectorPair* self, std._One_then_variadic_args_t tag, std.Point3DAllocator* _Val1) {
        IdentityPoint3DAllocArg(_Val1);
        InitPoint3DVectorValue((std.Point3DVectorValue*)self);
        return self;
    }

    /// <summary>
    /// Copies [_First, _Last) into uninitialized storage at _Dest with the vector's allocator view
    /// and returns UninitializedCopyPoint3D's result.
    /// </summary>
    internal static unsafe Point3D* CopyPoint3DRange(std.Point3DVector* self, Point3D* _First, Point3D* _Last, Point3D* _Dest) {
        return UninitializedCopyPoint3D(_First, _Last, _Dest, GetVectorAllocator(self));
    }

    internal static unsafe Point2D* IdentityPoint2DPtr(Point2D* _Ptr) {
        return _Ptr;
    }

    internal static unsafe std.Point2DVectorPair* ConstructPoint2DVector(std.Point2DVectorPair* self, std._One_then_variadic_args_t tag, std.Point2DAllocator* _Val1) {
        IdentityPoint2AllocArg(_Val1);
        InitPoint2DVectorValue((std.Point2DVectorValue*)self);
        return self;
    }

    internal static unsafe Point2D* CopyPoint2DRange(std.Point2DVector* self, Point2D* _First, Point2D* _Last, Point2D* _Dest) {
        return UninitializedCopyPoint2D(_First, _Last, _Dest, GetPoint2Allocator(self));
    }

    /// <summary>
    /// Returns _Right only when its value is strictly smaller, so 4 and 2 gives _Right and 4 and 4
    /// gives _Left.
    /// </summary>
    internal static unsafe ulong* PickSmallerPointer(ulong* _Left, ulong* _Right) {
        ulong* numPtr;
        if (*_Right < *_Left)
        {
            numPtr = _Right;
        }
        else
        {
            numPtr = _Left;
        }

        return numPtr;
    }

    internal static unsafe sbyte* IdentityCharPtr(sbyte* _Ptr) {
        return _Ptr;
    }

    /// <summary>
    /// Initializes the string's value part in place; the allocator argument is only passed through
    /// IdentityCharAllocArg.
    /// </summary>
    internal static unsafe std.NarrowStringPair* ConstructStringWithValue(std.NarrowStringPair* self, std._One_then_variadic_args_t tag, std.CharAllocator* _Val1) {
        IdentityCharAllocArg(_Val1);
        InitNarrowStringValue((std.NarrowStringValue*)self);
        return self;
    }

    internal static unsafe void ReleaseObjectPtr(sbyte** _Obj) {
    }

    /// <summary>
    /// Writes the 8-byte pointer held at value into the slot _Obj, treating both as raw 64-bit
    /// integers.
    /// </summary>
    internal static unsafe void AssignObjectPtr(sbyte** _Obj, sbyte** value) {
        *(long*)PlacementNew(8UL, IdentityObjectSlot(_Obj)) = *(long*)IdentityObjectArg(value);
    }

    /// <summary>
    /// Returns the count as is; for one-byte characters the count already equals the byte count.
    /// </summary>
    internal static ulong ClampCount(ulong _Count) {
        ulong num2 = _Count;
        return num2;
    }

    /// <summary>
    /// Picks the path by size: 4096 bytes or more go to AllocateAligned, 1 to 4095 bytes to
    /// AllocateBytes, and zero returns null without allocating. For example, 4800 bytes take the
    /// aligned path and 72 bytes the plain one.
    /// </summary>
    internal static unsafe void* AllocateArray(ulong _Bytes) {
        void* obj;
        if (_Bytes >= 4096UL)
        {
            obj = AllocateAligned(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            obj = AllocateBytes(_Bytes);
        }
        else
        {
            obj = null;
        }

        return obj;
    }

    /// <summary>
    /// Each GetMaxCountFor* caps the count at ulong.MaxValue divided by the element size so the
    /// multiplication cannot wrap: 4611686018427387903 times 4 is 18446744073709551612, the largest
    /// multiple of 4 that fits, and any larger count goes to ThrowBadArrayLength.
    /// </summary>
    internal static ulong GetMaxCountFor4(ulong _Count) {
        if (_Count > 4611686018427387903UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 4UL;
    }

    /// <summary>
    /// The cap 2305843009213693951 is ulong.MaxValue divided by 8, so count times 8 always fits.
    /// </summary>
    internal static ulong GetMaxCountFor8(ulong _Count) {
        if (_Count > 2305843009213693951UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 8UL;
    }

    /// <summary>
    /// Sizes 144-byte elements, the same stride GetOptionsAt uses; 128102389400760775 is
    /// ulong.MaxValue divided by 144, rounded down.
    /// </summary>
    internal static ulong GetMaxCountFor144(ulong _Count) {
        if (_Count > 128102389400760775UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 144UL;
    }

    internal static ulong GetMaxCountFor16(ulong _Count) {
        if (_Count > 1152921504606846975UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 16UL;
    }

    internal static ulong GetMaxCountFor128(ulong _Count) {
        if (_Count > 144115188075855871UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 128UL;
    }

    /// <summary>
    /// Backs AllocatePoint3DArray; 576460752303423487 times 32 is the largest multiple of 32 below
    /// 2^64.
    /// </summary>
    internal static ulong GetMaxCountFor32(ulong _Count) {
        if (_Count > 576460752303423487UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 32UL;
    }

    /// <summary>
    /// 768614336404564650 times 24 is 18446744073709551600, and one more element would pass 2^64 -
    /// 1, so 768614336404564651 is rejected.
    /// </summary>
    internal static ulong GetMaxCountFor24(ulong _Count) {
        if (_Count > 768614336404564650UL)
        {
            ThrowBadArrayLength();
        }

        return _Count * 24UL;
    }

    internal static unsafe std.NarrowStringValue._Bxty* IdentityStringNodeBase(std.NarrowStringValue._Bxty* self) {
        return self;
    }

    internal static unsafe std.Point3DAllocator* IdentityPoint3DAllocArg(std.Point3DAllocator* _Arg) {
        return _Arg;
    }

    internal static unsafe std.Point2DAllocator* IdentityPoint2AllocArg(std.Point2DAllocator* _Arg) {
        return _Arg;
    }

    internal static unsafe std.CharAllocator* IdentityCharAllocArg(std.CharAllocator* _Arg) {
        return _Arg;
    }

    internal static unsafe Point3D* IdentityPoint3DRef(Point3D* _Ptr) {
        return _Ptr;
    }

    internal static unsafe Point2D* IdentityPoint2DRef(Point2D* _Ptr) {
        return _Ptr;
    }

    internal static unsafe sbyte** IdentityObjectSlot(sbyte** _Val) {
        return _Val;
    }

    internal static unsafe sbyte** IdentityObjectArg(sbyte** _Arg) {
        return _Arg;
    }

    internal static unsafe Matrix3D* IdentityMatrix3DArg(Matrix3D* _Arg) {
        return _Arg;
    }

    internal static unsafe Point3D* IdentityPoint3DArg(Point3D* _Arg) {
        return _Arg;
    }

    internal static unsafe Point2D* IdentityPoint2DArg(Point2D* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// _N counts UTF-16 chars, so it is doubled to bytes: 5 chars copy 10 bytes, and the ranges
    /// must not overlap.
    /// </summary>
    internal static unsafe char* CopyWideChars(char* _S1, char* _S2, ulong _N) {
        return (char*)memcpy((void*)_S1, (void*)_S2, _N * 2UL);
    }

    /// <summary>
    /// Same byte doubling as CopyWideChars, but memmove allows the source and destination ranges to
    /// overlap.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N) {
        return (char*)memmove((void*)_S1, (void*)_S2, _N * 2UL);
    }

    internal static unsafe void SwapContainerBase(std._Container_base0* self, std._Container_base0* other) {
    }

    /// <summary>
    /// Must run before InitSecondInverseRoot, which divides by SecondSqrtTwo.
    /// </summary>
    internal static void InitSecondRootTwo() {
        SecondSqrtTwo = sqrt(2d);
    }

    internal static void InitSecondInverseRoot() {
        SecondInverseSqrtTwo = 1d / SecondSqrtTwo;
    }

    internal static unsafe void DestroyEgBase(std.NodeList* self) {
        DestroyEdWithList((std.NodeListBase*)self);
    }

    /// <summary>
    /// Calls MultiByteToWideChar with code page 65001 (UTF-8) and no output buffer, only to learn
    /// the UTF-16 length. Counts above int.MaxValue are rejected first because the API takes an int
    /// length. A zero result for non-empty input means conversion failed, while empty input returns
    /// 1. The result is one more than the reported length, so 3 ASCII bytes give 4.
    /// </summary>
    internal static unsafe ulong GetWideLengthFromUtf8(sbyte* _str, ulong _count) {
        if (_count > 2147483647UL)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        ulong length = (ulong)MultiByteToWideChar(65001u, 0u, _str, (int)_count, null, 0);
        if (length == 0UL && _count != 0UL)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }

        return length + 1UL;
    }

    /// <summary>
    /// Passes the narrow string's characters, inline or heap-held, and its stored length to
    /// Utf8ToManagedString.
    /// </summary>
    internal static unsafe string BuildManagedString(std.NarrowString* _from_obj) {
        return Utf8ToManagedString(GetAwChars(_from_obj), GetNarrowLength(_from_obj));
    }

    /// <summary>
    /// Marshal.PtrToStringUni reads UTF-16 characters up to the first null char.
    /// </summary>
    internal static unsafe string PtrToManagedString(char* str) {
        return Marshal.PtrToStringUni(CharPtrToIntPtr(str));
    }

    internal static unsafe string PtrToManagedStringAlt(char* str) {
        return PtrToManagedString(str);
    }

    /// <summary>
    /// Decodes the wide string's characters, found as GetBsChars describes, as a null-terminated
    /// UTF-16 string.
    /// </summary>
    internal static unsafe string ToManagedString(std.ElementTypeHandle* str) {
        return PtrToManagedStringAlt(GetAlChars(str));
    }

    internal static unsafe string ToManagedString(std.NarrowString* str) {
        return BuildManagedString(str);
    }

    /// <summary>
    /// Only destroys the visitor through its NVDBVisitor view; no bounds are computed here.
    /// </summary>
    internal static unsafe void VisitComputeBounds(nvdb.util.NVDBComputeBoundsVisitor* self) {
        DestroyVisitor((nvdb.util.NVDBVisitor*)self);
    }

    internal static unsafe void DestroyEiBase(std.AttributeTreeHolder* self) {
        DestroyEoBase((std.AttributeTree*)self);
    }

    /// <summary>
    /// ExportElement and FinishExport mirror each other: this one pushes opts and then starts an
    /// element, and FinishExport pops options and then ends an element.
    /// </summary>
    internal static unsafe void ExportElement(GMLExporter* self, std.ElementTypeHandle* tagName, std.AttributeMap* attributes,
        GMLExporter.ExportOptions* opts, [MarshalAs(UnmanagedType.U1)] bool closeTag) {
        PushExportOptions(self, opts);
        XmlStartElement((XMLWriter*)self, tagName, attributes, closeTag);
    }

    internal static unsafe void FinishExport(GMLExporter* self) {
        PopExportOptions(self);
        XmlEndElement((XMLWriter*)self);
    }

    /// <summary>
    /// Returns the options entry at position 0 through GetExportOptionsAt.
    /// </summary>
    internal static unsafe GMLExporter.ExportOptions* GetExportOptions(GMLExporter* self) {
        return GetExportOptionsAt(self, 0);
    }

    internal static unsafe void ReleaseEjBase(std.AttributeMap* self) {
        DestroyAttributeMap(self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqual(std.NodeListIterator* self, std.NodeListIterator* _Right) {
        return !NodesEqual(self, _Right);
    }

    /// <summary>
    /// Advances the iterator in place through its base view and returns the same iterator.
    /// </summary>
    internal static unsafe std.NodeListIterator* IncrementNode(std.NodeListIterator* self) {
        AdvanceNode((std.NodeListIteratorBase*)self);
        return self;
    }

    /// <summary>
    /// Yields the entry that starts 32 bytes into the current node, via GetNodeHead.
    /// </summary>
    internal static unsafe std.NodeEntry* GetNodeValue(std.NodeListIterator* self) {
        return IdentityEmNode(GetNodeHead(self));
    }

    internal static unsafe char* PeekWideString(msclr.interop.details.NativeWideStringHolder* self) {
        return *(char**)self;
    }

    internal static unsafe void FreeWideString(msclr.interop.details.NativeWideStringHolder* self) {
        FreeMemory(*(void**)self);
    }

    /// <summary>
    /// _size counts UTF-16 chars; doubling sizes above 9223372036854775807 would wrap, so those
    /// request ulong.MaxValue bytes instead of a small wrapped value. For example, 6 chars request
    /// 12 bytes.
    /// </summary>
    internal static unsafe msclr.interop.details.NativeWideStringHolder* AllocateWideString(msclr.interop.details.NativeWideStringHolder* self, ulong _size) {
        ulong bytes;
        if (_size <= 9223372036854775807UL)
        {
            bytes = _size * 2UL;
        }
        else
        {
            bytes = ulong.MaxValue;
        }

        *(char**)self = (char*)AllocateMemory(bytes);
        return self;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the slot's 64-bit value, frees it, and zeroes the slot so the
    /// freed value is no longer kept.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(GcHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Erases the tree from its value part, starting with the head node from GetEyBase.
    /// </summary>
    internal static unsafe void DestroyEoBase(std.AttributeTree* self) {
        std.AttributeTreeValue* tree = GetExBase(self);
        EraseTree(tree, GetEyBase(self));
    }

    /// <summary>
    /// Casts the handle's target to GMLSchemaProcessor; a null target returns null, and a target of
    /// another type throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe GMLSchemaProcessor GetProcessorFromHandle(ProcessorHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        return (GMLSchemaProcessor)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot, so the slot must first be filled, for
    /// example by AllocProcessorHandle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ProcessorHandleSlot* SetProcessorHandle(ProcessorHandleSlot* self, GMLSchemaProcessor processor) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        gcHandle.Target = (object)processor;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeProcessorHandle(ProcessorHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a normal handle with no target and stores it in the slot; SetProcessorHandle
    /// supplies the processor later, and FreeProcessorHandle releases it.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ProcessorHandleSlot* AllocProcessorHandle(ProcessorHandleSlot* self) {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
        *(long*)self = (long)ptr;
        return self;
    }

    internal static unsafe std.ExportOptionsAllocator* GetEqBase(std.ExportOptionsVector* self) {
        return GetEqFromEz((std.ExportOptionsVectorPair*)self);
    }

    internal static unsafe void NoOpOptionsRange(std.ExportOptionsVector* self, GMLExporter.ExportOptions* _First, GMLExporter.ExportOptions* _Last) {
    }

    /// <summary>
    /// Indexes from element 0 with a 144-byte stride, so position 2 lies 288 bytes past the start;
    /// _Pos must lie inside the vector because it is not checked.
    /// </summary>
    internal static unsafe GMLExporter.ExportOptions* GetOptionsAt(std.ExportOptionsVector* self, ulong _Pos) {
        std.ExportOptionsVectorValue* value = (std.ExportOptionsVectorValue*)self;
        return (GMLExporter.ExportOptions*)(*(byte**)value + (long)(_Pos * 144UL));
    }

    /// <summary>
    /// Points the iterator at element 0 and binds it to the vector's container view.
    /// </summary>
    internal static unsafe std.ExportOptionsIterator* CopyOptionsVector(std.ExportOptionsVector* self, std.ExportOptionsIterator* iterator) {
        std.ExportOptionsVectorValue* value = (std.ExportOptionsVectorValue*)self;
        CopyOptionsIterator(iterator, *(GMLExporter.ExportOptions**)value, (std._Container_base0*)GetOptionsContainer(value));
        return iterator;
    }

    internal static unsafe void ReleaseEhBase(std.ExportOptionsVector* self) {
        TidyOptionsVector(self);
    }

    [SecuritySafeCritical]
    internal static unsafe CoordinateOperation GetCoordinateOperation(CoordinateHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        return (CoordinateOperation)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeCoordinateHandle(CoordinateHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Allocates a second handle to the same target instead of copying the handle value, so self
    /// and other can each be freed once without affecting the other.
    /// </summary>
    [SpecialName]
    internal static unsafe CoordinateHandleSlot* CloneCoordinateHandle(CoordinateHandleSlot* self, CoordinateHandleSlot* other) {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)other);
        IntPtr intPtr1 = (IntPtr)GCHandle.Alloc(gcHandle.Target);
        *(long*)self = (long)intPtr1;
        return self;
    }

    /// <summary>
    /// The list value's first field is the node the iterator starts at, and the list itself becomes
    /// the iterator's container.
    /// </summary>
    internal static unsafe std.NodeListIterator* CopyNodeFromList(std.NodeListBase* self, std.NodeListIterator* iterator) {
        std.NodeListValue* list = GetEvFromEd(self);
        CopyNodeIterator(iterator, *(std.ListNode**)list, list);
        return iterator;
    }

    /// <summary>
    /// Frees the list's nodes with the allocator view from GetFaFromEdAlt.
    /// </summary>
    internal static unsafe void DestroyEdWithList(std.NodeListBase* self) {
        std.NodeListValue* list = GetEvFromEdAlt(self);
        FreeListNodes(list, GetFaFromEdAlt(self));
    }

    [SecuritySafeCritical]
    internal static unsafe IProgressItem GetProgressItem(ProgressHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        return (IProgressItem)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeProgressHandle(ProgressHandleSlot* self) {
        IntPtr ptr = new IntPtr(*(long*)self);
        GCHandle gcHandle = (GCHandle)ptr;
        gcHandle.Free();
        *(long*)self = 0L;
    }

    /// <summary>
    /// Gives self its own new handle to other's progress item, so each slot frees only its own
    /// handle.
    /// </summary>
    [SpecialName]
    internal static unsafe ProgressHandleSlot* CloneProgressHandle(ProgressHandleSlot* self, ProgressHandleSlot* other) {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(long*)other);
        IntPtr intPtr1 = (IntPtr)GCHandle.Alloc(gcHandle.Target);
        *(long*)self = (long)intPtr1;
        return self;
    }

    internal static unsafe void ReleaseFcBase(std.ResourceHolder* self) {
        ReleaseResource((std.ResourceHolderBase*)self);
    }

    internal static unsafe void NoOpPoint3DRange(std.Point3DVector* self, Point3D* _First, Point3D* _Last) {
    }

    /// <summary>
    /// The vector value's first field is the pointer to element 0.
    /// </summary>
    internal static unsafe Point3D* GetPoint3DFirst(std.Point3DVector* self) {
        std.Point3DVectorValue* value = (std.Point3DVectorValue*)self;
        return *(Point3D**)value;
    }

    /// <summary>
    /// Uses a 32-byte stride, so position 3 lies 96 bytes past element 0; _Pos is not checked.
    /// </summary>
    internal static unsafe Point3D* GetPoint3DAt(std.Point3DVector* self, ulong _Pos) {
        std.Point3DVectorValue* value = (std.Point3DVectorValue*)self;
        return (Point3D*)(*(byte**)value + (long)(_Pos * 32UL));
    }

    internal static unsafe std.Point3DAllocator* IdentityContainerBase(std.Point3DAllocator* self) {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEmptyAl(std.ElementTypeHandle* self) {
        return GetWideStringSize(self) == 0UL;
    }

    internal static unsafe char* GetAlChars(std.ElementTypeHandle* self) {
        return GetBsChars((std.WideStringValue*)self);
    }

    internal static unsafe std.ElementTypeHandle* AssignAlChars(std.ElementTypeHandle* self, char* _Ptr) {
        return AssignAlFromCharsRange(self, _Ptr);
    }

    internal static unsafe std.ElementTypeHandle* AssignAlChars(std.ElementTypeHandle* self, std.ElementTypeHandle* _Right) {
        return AssignAlFromCharsRange(self, _Right);
    }

    /// <summary>
    /// Sizes equal to or below the current size go to TruncateNarrow; larger sizes append the
    /// difference as copies of _Ch, so growing from 3 to 5 appends two.
    /// </summary>
    internal static unsafe void ResizeAw(std.NarrowString* self, ulong _Newsize, sbyte _Ch) {
        ulong num = GetNarrowSize(self);
        if (_Newsize <= num)
        {
            TruncateNarrow(self, _Newsize);
        }
        else
        {
            AppendNarrowChars(self, _Newsize - num, _Ch);
        }
    }

    internal static unsafe sbyte* GetAwChars(std.NarrowString* self) {
        return GetStringChars((std.NarrowStringValue*)self);
    }

    internal static unsafe std.ExportOptionsIterator* CopyOptionsIterator(std.ExportOptionsIterator* self, GMLExporter.ExportOptions* options, std._Container_base0* container) {
        InitOptionsIterator((std.ExportOptionsIteratorBase*)self, options, container);
        return self;
    }

    internal static unsafe std.NodeListIterator* CopyNodeIterator(std.NodeListIterator* self, std.ListNode* node, std.NodeListValue* list) {
        InitNodeIterator((std.NodeListIteratorBase*)self, node, list);
        return self;
    }

    internal static unsafe void ReleaseBqBase(std.WideStringPair* self) {
        ReleaseBsBase((std.WideStringValue*)self);
    }

    internal static unsafe void ReleaseBsBase(std.WideStringValue* self) {
        ReleaseBsNodeBase((std.WideStringValue._Bxty*)self);
    }

    internal static unsafe std.NodeEntry* IdentityEmNode(std.NodeEntry* _Val) {
        return IdentityNodeEntry(_Val);
    }

    internal static unsafe std.ExportOptionsIterator* AdvanceOptionsIterator(std.ExportOptionsIterator* self, long _Off) {
        AdvanceOptionsIteratorBase((std.ExportOptionsIteratorBase*)self, _Off);
        return self;
    }

    /// <summary>
    /// Stores the element pointer in the iterator's first field, which AdvanceOptionsIterator and
    /// later reads rely on, before the nominal bind.
    /// </summary>
    internal static unsafe std.ExportOptionsIteratorBase* InitOptionsIterator(std.ExportOptionsIteratorBase* self, GMLExporter.ExportOptions* _Parg, std._Container_base0* _Pvector) {
        *(GMLExporter.ExportOptions**)self = _Parg;
        BindIteratorBase((std._Iterator_base0*)self, (void*)_Pvector);
        return self;
    }

    /// <summary>
    /// Compares only the node pointers held in each iterator's first field, so two iterators are
    /// equal exactly when they sit on the same node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NodesEqual(std.NodeListIterator* self, std.NodeListIterator* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// The node's entry begins 32 bytes after the node address held in the iterator.
    /// </summary>
    internal static unsafe std.NodeEntry* GetNodeHead(std.NodeListIterator* self) {
        return (std.NodeEntry*)(*(byte**)self + 32L);
    }

    internal static unsafe std.NodeListIteratorBase* InitNodeIterator(std.NodeListIteratorBase* self, std.ListNode* _Pnode, std.NodeListValue* _Plist) {
        *(std.ListNode**)self = _Pnode;
        BindIteratorBase((std._Iterator_base0*)self, (void*)_Plist);
        return self;
    }

    internal static unsafe std.AttributeTreeValue* GetExBase(std.AttributeTree* self) {
        return IdentityTreeValue((std.AttributeTreeValue*)self);
    }

    internal static unsafe std.AttributeTreeNode* GetEyBase(std.AttributeTree* self) {
        return GetTreeHead((std.AttributeTreePair*)self);
    }

    internal static unsafe std.ExportOptionsAllocator* GetEqFromEz(std.ExportOptionsVectorPair* self) {
        return (std.ExportOptionsAllocator*)self;
    }

    /// <summary>
    /// Hands the range and the vector's allocator view to DestroyOptionsRange.
    /// </summary>
    internal static unsafe void CopyOptionsRange(std.ExportOptionsVector* self, GMLExporter.ExportOptions* _First, GMLExporter.ExportOptions* _Last) {
        DestroyOptionsRange(_First, _Last, GetEqBase(self));
    }

    internal static unsafe std.NodeListValue* GetEvFromEd(std.NodeListBase* self) {
        return IdentityListValue((std.NodeListValue*)self);
    }

    internal static unsafe std.NodeListValue* GetEvFromEdAlt(std.NodeListBase* self) {
        return IdentityListValueAlt((std.NodeListValue*)self);
    }

    internal static unsafe std.NodeAllocator* GetFaFromEd(std.NodeListBase* self) {
        return GetListAllocator((std.NodeListPair*)self);
    }

    internal static unsafe std.NodeAllocator* GetFaFromEdAlt(std.NodeListBase* self) {
        return GetListAllocatorAlt((std.NodeListPair*)self);
    }

    internal static unsafe std.NodeAllocator* CopyFaArg(std.NodeAllocator* self, std.NodeAllocator* _Al) {
        return self;
    }

    internal static unsafe std.WideCharAllocator* GetBzFromAl(std.ElementTypeHandle* self) {
        return GetWideAllocator((std.WideStringPair*)self);
    }

    internal static unsafe std.WideCharAllocator* GetBzFromAlAlt(std.ElementTypeHandle* self) {
        return GetWideAllocatorAlt((std.WideStringPair*)self);
    }

    /// <summary>
    /// Calls GetBzFromAl only for its view and discards it; the given allocator is returned as is.
    /// </summary>
    internal static unsafe std.WideCharAllocator* AssignBzChecked(std.ElementTypeHandle* self, std.WideCharAllocator* allocator) {
        GetBzFromAl(self);
        return allocator;
    }

    internal static unsafe std.ElementTypeHandle* AssignAlFromChars(std.ElementTypeHandle* self, char* _Ptr) {
        // Measures the length with GetWideLength and passes it, unchanged by CopySize, to the
        // three-argument overload.
        return AssignAlFromChars(self, _Ptr, CopySize(GetWideLength(_Ptr)));
    }

    internal static unsafe std.ElementTypeHandle* AssignAlFromCharsRange(std.ElementTypeHandle* self, char* _Ptr) {
        return AssignAlFromCharsRange(self, _Ptr, CopySize(GetWideLength(_Ptr)));
    }

    /// <summary>
    /// Takes _Right's contents first and only then resets _Right; resetting first would leave
    /// nothing to take.
    /// </summary>
    internal static unsafe void MoveAssignAl(std.ElementTypeHandle* self, std.ElementTypeHandle* _Right, std.EqualAllocatorsTag tag) {
        TakeWideContents(self, _Right);
        ResetWideString(_Right);
    }

    internal static unsafe void ReleaseBsNodeBase(std.WideStringValue._Bxty* self) {
    }

    /// <summary>
    /// Wide counterpart of GetStringChars: a large string's chars are reached through the pointer
    /// in its first 8 bytes, and a small one's sit inline.
    /// </summary>
    internal static unsafe char* GetBsChars(std.WideStringValue* self) {
        char* obj = (char*)self;
        if (IsLargeWideString(self))
        {
            obj = IdentityWideCharPtr(*(char**)self);
        }

        return obj;
    }

    internal static unsafe char* GetBsCharsAlt(std.WideStringValue* self) {
        char* obj = (char*)self;
        if (IsLargeWideString(self))
        {
            obj = IdentityWideCharPtr(*(char**)self);
        }

        return obj;
    }

    internal static unsafe std.WideCharAllocator* CopyBzArg(std.WideCharAllocator* self, std.WideCharAllocator* _Al) {
        return self;
    }

    internal static unsafe std.NarrowString* AssignAwFromChars(std.NarrowString* self, sbyte* _Ptr) {
        return AssignAwFromChars(self, _Ptr, CopySize(GetCStringLength(_Ptr)));
    }

    /// <summary>
    /// Same order as MoveAssignAl: contents are taken from _Right before _Right is reset.
    /// </summary>
    internal static unsafe void MoveAssignAw(std.NarrowString* self, std.NarrowString* _Right, std.EqualAllocatorsTag tag) {
        TakeNarrowContents(self, _Right);
        ResetNarrowString(_Right);
    }

    internal static unsafe sbyte* GetBtChars(std.NarrowStringValue* self) {
        sbyte* obj = (sbyte*)self;
        if (IsLargeString(self))
        {
            obj = IdentityCharPtr(*(sbyte**)self);
        }

        return obj;
    }

    internal static int GetNegativeOne() {
        return -1;
    }

    /// <summary>
    /// Compares the two int values, not their addresses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharPtrEquals(int* _Left, int* _Right) {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Reading through byte maps negative chars to 128 to 255, so -1 becomes 255.
    /// </summary>
    internal static unsafe int ToByteValue(sbyte* _Ch) {
        return (byte)(*_Ch);
    }

    /// <summary>
    /// Keeps only the low 8 bits: 255 becomes -1, and 65 stays 65.
    /// </summary>
    internal static unsafe sbyte ToSbyteValue(int* _Meta) {
        return (sbyte)(*_Meta);
    }

    /// <summary>
    /// Counts bytes up to the first zero byte via strlen; the zero byte itself is not counted.
    /// </summary>
    internal static unsafe ulong GetCStringLength(sbyte* _First) {
        return strlen(_First);
    }

    internal static ushort GetMaxUshort() {
        return ushort.MaxValue;
    }
}
