/*
 * Provides low-level helpers that read and write raw native memory at fixed byte offsets, storing
 * every pointer as a 32-bit int, so all the layouts assume 4-byte pointers. Narrow and wide string
 * buffers keep their length at offset 16 and a capacity word at offset 20. Tree nodes are 24
 * bytes, with links at offsets 0, 4 and 8, flag bytes at 12 and 13, and an int key at 16. Handle
 * and callback holders are 12 bytes, with their payload starting at offset 4. A managed callback
 * path looks up an Action<int> from a stored context and reports its exceptions to the console.
 * Module-load exceptions, uninitializer registration and startup-state queries drive native
 * startup and shutdown.
 */
using System;

internal static partial class Module1
{
    /// <summary>
    /// Treats the first 4 bytes at _Val as a pointer and returns it; only 32 bits are read.
    /// </summary>
    internal static unsafe char* ReadCharPointer(char** _Val)
    {
        return (char*)*(int*)_Val;
    }

    /// <summary>
    /// Copies the 4-byte pointer word from _UIt into _It and leaves _UIt unchanged.
    /// </summary>
    internal static unsafe void CopyCharIterator(char** _It, char** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    /// <summary>
    /// Copies both 4-byte words (offsets 0 and 4) of an 8-byte pair from _Source into self, then
    /// returns self so calls can be chained.
    /// </summary>
    internal static unsafe Native.PairRef* CopyPairValue(Native.PairRef* self, Native.PairRef* _Source)
    {
        *(int*)self = *(int*)_Source;
        *(int*)((nint)self + 4) = *(int*)((nint)_Source + 4);
        return self;
    }

    internal static unsafe char** ForwardCharIterator(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CLI.bb.__l2.acj* ForwardHandle(CLI.bb.__l2.acj* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the int that dbd returns, given self viewed as Native.adl and _Val, into the word at
    /// offset 36 of the holder; AssignCallbackResult writes the same slot with dgg's result.
    /// </summary>
    internal static unsafe void AssignHandleResult(Native.FwHolder* self, CLI.bb.__l2.acj* _Val)
    {
        *(int*)((nint)self + 36) = dbd((Native.adl*)self, _Val);
    }

    /// <summary>
    /// Builds an 8-byte state: the first word is the pointer from bec, and the second is the source
    /// length read from offset 16.
    /// </summary>
    internal static unsafe Native.StateInfo* CopyStringState(Native.StateInfo* self, Native.CStringBuffer* _Source)
    {
        uint num = (uint)(*(int*)((nint)_Source + 16));
        *(int*)self = (int)bec((Native.CharStorage*)_Source);
        *(int*)((nint)self + 4) = (int)num;
        return self;
    }

    internal static unsafe int* OffsetIntPointer(int** _It, uint _Off)
    {
        return (int*)*(int*)_It;
    }

    internal static unsafe void SwapHandlesNoOp(Native.CharAllocator* _Left, Native.CharAllocator* _Right)
    {
    }

    internal static unsafe Native.adb* ForwardBuffer(Native.adb* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Moves the facet pointer out of self: the old value is returned and the slot is set to zero,
    /// so self no longer refers to it.
    /// </summary>
    internal static unsafe Native._Facet_base* TakeAndClearPointer(Native.hv* self)
    {
        Native._Facet_base* result = (Native._Facet_base*)*(int*)self;
        *(int*)self = 0;
        return result;
    }

    internal static unsafe Native.adf* AsAdf(Native.acp* self)
    {
        return (Native.adf*)self;
    }

    internal static unsafe Native.adg* AsAdg(Native.acp* self)
    {
        return (Native.adg*)self;
    }

    /// <summary>
    /// Zeroes both words, and then InitHead stores a freshly allocated head node at offset 0; the
    /// word at offset 4, which ThrowIfMaxSize compares against the size limit, stays 0. _Parg is
    /// not read.
    /// </summary>
    internal static unsafe Native.acp* InitEmptyContainer(Native.acp* self, Native.AllocatorRef* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        InitHead(self);
        return self;
    }

    /// <summary>
    /// The word at offset 4 is released through axg only when it is nonzero; a zero word skips the
    /// call.
    /// </summary>
    internal static unsafe void ReleaseBuffer(Native.acq* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    internal static unsafe ConfigSyscal* GetConfigSyscal(Native.adi* self)
    {
        return (ConfigSyscal*)*(int*)self;
    }

    internal static unsafe void ReleaseStorage(Native.acr* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    /// <summary>
    /// Sets the wide length at offset 16 and writes a 16-bit zero just past the last character;
    /// with _New_size 3, the zero lands at byte offset 6 from the buffer dxg returns. The buffer
    /// must hold at least _New_size + 1 characters.
    /// </summary>
    internal static unsafe void SetLengthTerminated(Native.Envelope* self, uint _New_size)
    {
        *(int*)((nint)self + 16) = (int)_New_size;
        *(short*)((int)(_New_size * 2) + (nint)dxg((Native.RangeState*)self)) = 0;
    }

    /// <summary>
    /// Makes the wide string empty: length 0, the value 7 in the word at offset 20, and a zero
    /// first character so the data reads as empty.
    /// </summary>
    internal static unsafe void ResetEmptyWide(Native.Envelope* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 7;
        *(short*)self = 0;
    }

    /// <summary>
    /// A new size at or below the current length truncates in place and re-terminates; a larger
    /// size hands only the difference to dae. With length 5: a new size of 2 gives length 2 and a
    /// zero at index 2, and a new size of 8 calls dae(self, 3, _Ch).
    /// </summary>
    internal static unsafe void ResizeAndFill(Native.CStringBuffer* self, uint _New_size, sbyte _Ch)
    {
        uint num = (uint)(*(int*)((nint)self + 16));
        if (_New_size <= num)
        {
            *(int*)((nint)self + 16) = (int)_New_size;
            *(sbyte*)((nint)dwt((Native.CharStorage*)self) + (int)_New_size) = 0;
        }
        else
        {
            dae(self, _New_size - num, _Ch);
        }
    }

    internal static unsafe sbyte* GetStringData(Native.CStringBuffer* self)
    {
        return dwt((Native.CharStorage*)self);
    }

    internal static unsafe sbyte* GetStringDataPointer(Native.CStringBuffer* self)
    {
        return dwt((Native.CharStorage*)self);
    }

    /// <summary>
    /// An offset larger than the length at offset 16 calls deg before dct runs; an offset equal to
    /// the length passes the check.
    /// </summary>
    internal static unsafe Native.CStringBuffer* Substring(Native.CStringBuffer* self, uint _Off, uint _Count)
    {
        if ((uint)(*(int*)((nint)self + 16)) < _Off)
        {
            deg();
        }

        return dct(self, _Off, _Count);
    }

    /// <summary>
    /// Narrow counterpart of ResetEmptyWide: length 0, the value 15 in the word at offset 20, and a
    /// zero first byte.
    /// </summary>
    internal static unsafe void ResetEmptyNarrow(Native.CStringBuffer* self)
    {
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 15;
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Maps -1 to 0 and returns any other value unchanged: -1 gives 0, and 65 gives 65.
    /// </summary>
    internal static int ToIntEof(int _Meta)
    {
        int result;
        if (_Meta == -1)
        {
            result = 0;
        }
        else
        {
            result = _Meta;
        }

        return result;
    }

    /// <summary>
    /// Reinterprets the char as unsigned, so the result is always in 0..255; an sbyte of -1 yields
    /// 255, not -1.
    /// </summary>
    internal static int ToUnsignedByte(sbyte _Ch)
    {
        return (byte)_Ch;
    }

    /// <summary>
    /// Keeps only the low byte of _Meta: 255 becomes -1, and 256 becomes 0.
    /// </summary>
    internal static sbyte ToSignedChar(int _Meta)
    {
        return (sbyte)_Meta;
    }

    /// <summary>
    /// The one-byte local buffer lives at offset 60. If the pointer from drm is not already that
    /// buffer, the results of drm and drj are saved at offsets 80 and 84 for ReleaseLocalBuffer.
    /// drr is then given the range from offset 60 to offset 61, exactly one byte.
    /// </summary>
    internal static unsafe void InitLocalBuffer(Native.adb* self)
    {
        Native.adb* ptr = (Native.adb*)((nint)self + 60);
        if ((nint)drm((Native.gz*)self) != (nint)ptr)
        {
            *(int*)((nint)self + 80) = (int)drm((Native.gz*)self);
            *(int*)((nint)self + 84) = (int)drj((Native.gz*)self);
        }

        drr((Native.gz*)self, (sbyte*)ptr, (sbyte*)ptr, (sbyte*)((nint)self + 61));
    }

    /// <summary>
    /// Restores only while the current pointer from drm is still the local buffer at offset 60; it
    /// passes the saved offset-80 pointer as both of the first two arguments and the saved
    /// offset-84 pointer as the third.
    /// </summary>
    internal static unsafe void ReleaseLocalBuffer(Native.adb* self)
    {
        if ((nint)drm((Native.gz*)self) == (nint)self + 60)
        {
            int num = *(int*)((nint)self + 80);
            drr((Native.gz*)self, (sbyte*)num, (sbyte*)num, (sbyte*)*(int*)((nint)self + 84));
        }
    }

    /// <summary>
    /// When dqr returns true for the new converter, offset 56 is set to null and drq is skipped;
    /// otherwise the converter is stored and drq runs afterwards.
    /// </summary>
    internal static unsafe void SetCodeConverter(Native.adb* self, Native.gd* _Newcvt)
    {
        if (dqr((Native.codecvt_base*)_Newcvt))
        {
            *(int*)((nint)self + 56) = 0;
            return;
        }

        *(int*)((nint)self + 56) = (int)_Newcvt;
        drq((Native.gz*)self);
    }

    internal static unsafe long SumOffsets(Native.gv* self)
    {
        // Adds the two 64-bit values at offsets 8 and 0.
        return *(long*)((nint)self + 8) + *(long*)self;
    }

    /// <summary>
    /// Copies the facet pointer word into self; tag is used only to pick this overload.
    /// </summary>
    internal static unsafe Native.ix* InitFromFacet(Native.ix* self, Native._Zero_then_variadic_args_t tag, Native._Facet_base** facet)
    {
        *(int*)self = *(int*)facet;
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBasicChar(char* _Val)
    {
        int result;
        // A ushort never exceeds 65535, so this test is false for every character and the method
        // returns true for any input.
        if (*(ushort*)_Val > 65535)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Searches the range [_First, _Last) for _Val with __std_find_trivial_2 and returns the
    /// pointer it yields.
    /// </summary>
    internal static unsafe char* FindChar(char* _First, char* _Last, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Val)
    {
        return (char*)__std_find_trivial_2(_First, _Last, _Val);
    }

    internal static unsafe char** ForwardCharPointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native.Allocator2* ForwardHu(Native.Allocator2* _Arg)
    {
        return _Arg;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrue(CLI.bb.__l2.acj* _Arg)
    {
        return true;
    }

    /// <summary>
    /// Byte 13 being nonzero marks the head node, which CreateHeadNode creates. For each ordinary
    /// node, the subtree linked at offset 8 is destroyed recursively, then the walk moves to the
    /// link at offset 0 and frees the 24-byte node. So recursion follows the offset-8 links, and a
    /// loop follows the offset-0 links. Passing the head frees nothing.
    /// </summary>
    internal static unsafe void DestroyTree(Native.adf* self, Native.adg* _Al, Native.adm* _Rootnode)
    {
        if (*(sbyte*)((nint)_Rootnode + 13) == 0)
        {
            do
            {
                DestroyTree(self, _Al, (Native.adm*)*(int*)((nint)_Rootnode + 8));
                Native.adm* ptr = _Rootnode;
                _Rootnode = (Native.adm*)*(int*)_Rootnode;
                delete(ptr, 24u);
            }
            while (*(sbyte*)((nint)_Rootnode + 13) == 0);
        }
    }

    internal static unsafe void DeallocateNode(Native.adg* _Al, Native.adm* _Ptr)
    {
        // Frees one 24-byte node; _Al is not read.
        delete(_Ptr, 24u);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsKeyInBound(Native.acp* self, Native.adm* _Bound, int* _Keyval)
    {
        int result;
        if (*(sbyte*)((nint)_Bound + 13) == 0 && (byte)((*_Keyval < *(int*)((nint)_Bound + 16)) ? 1u : 0u) == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Packs a node pointer into the first word and a bool into byte 4, forming the 5-byte result
    /// of an insert-style lookup.
    /// </summary>
    internal static unsafe Native.adh* InitIteratorPair(Native.adh* self, Native.adm** _Val1, bool* _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(byte*)((nint)self + 4) = *(byte*)_Val2;
        return self;
    }

    internal static unsafe Native.ado* InitWrapper(Native.ado* self, int* value)
    {
        *(int*)self = (int)value;
        return self;
    }

    internal static unsafe Native.ElementHolder* ForwardEl(Native.ElementHolder* self)
    {
        return self;
    }

    internal static unsafe Native.adh* CreateIteratorPair(Native.adh* self, Native.adm** _Val1, bool* _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(byte*)((nint)self + 4) = *(byte*)_Val2;
        return self;
    }

    internal static unsafe int* ReadIntPointer(int** _Val)
    {
        return (int*)*(int*)_Val;
    }

    internal static unsafe void CopyIntIterator(int** _It, int** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    internal static unsafe void AssignIntIterator(int** _It, int** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    /// <summary>
    /// Swaps in the new pointer and returns the one it replaced.
    /// </summary>
    internal static unsafe Native._Facet_base* ExchangeFacetPointer(Native._Facet_base** _Val, void** _New_val)
    {
        Native._Facet_base* result = (Native._Facet_base*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return result;
    }

    internal static unsafe int* AsIntPointer(Native.jg* _Source)
    {
        return (int*)_Source;
    }

    internal static unsafe int* AsIntPointerAlt(Native.jg* _Source)
    {
        return (int*)_Source;
    }

    internal static unsafe int ReadUInt(uint* _Source)
    {
        return *(int*)_Source;
    }

    internal static unsafe Native.adf* ForwardAdf(Native.adf* _Val)
    {
        return _Val;
    }

    internal static unsafe Native.adq* InitPairEmpty(Native.adq* self, Native._One_then_variadic_args_t oneTag, Native.AllocatorRef* _Val1, Native._Zero_then_variadic_args_t* zeroTag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe Native.gd* ForwardGd(Native.gd* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Hands the node at offset 4 to the caller and clears the slot, so FreeHeadNode later skips
    /// it.
    /// </summary>
    internal static unsafe Native.adm* TakeNodeHead(Native.adr* self)
    {
        Native.adm* result = (Native.adm*)*(int*)((nint)self + 4);
        *(int*)((nint)self + 4) = 0;
        return result;
    }

    internal static unsafe void DestroyNodeBase(Native.adp* self)
    {
        FreeHeadNode((Native.adr*)self);
    }

    /// <summary>
    /// Layout: the payload starts at offset 4, and the word at offset 8 is released through axg
    /// when nonzero. The 12-byte object itself is freed only when _Dealloc is true.
    /// </summary>
    internal static unsafe void DestroyHandle(Native.adl* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }

        if (_Dealloc)
        {
            delete(self, 12u);
        }
    }

    internal static unsafe void* GetHandleData(Native.adl* self)
    {
        return (void*)((nint)self + 4);
    }

    /// <summary>
    /// Passes the payload at offset 4, viewed as a handle, to cvi together with *value.
    /// </summary>
    internal static unsafe void AssignHandleValue(Native.adl* self, int* value)
    {
        cvi((CLI.bb.__l2.acj*)((nint)self + 4), *value);
    }

    /// <summary>
    /// Calls dbd with _Where as the destination object and this holder's payload as the source, and
    /// returns the int it yields reinterpreted as a pointer.
    /// </summary>
    internal static unsafe Native.IoHandle* EmplaceHandle(Native.adl* self, void* _Where)
    {
        return (Native.IoHandle*)dbd((Native.adl*)_Where, (CLI.bb.__l2.acj*)((nint)self + 4));
    }

    internal static unsafe Native.jn* AsJn(Native.ix* self)
    {
        return (Native.jn*)self;
    }

    internal static unsafe Native.adg* AsAdgFromAds(Native.ads* self)
    {
        return (Native.adg*)self;
    }

    internal static unsafe void InitHead(Native.acp* self)
    {
        *(int*)self = (int)CreateHeadNode((Native.adg*)self);
    }

    /// <summary>
    /// Calls awj when the count at offset 4 has reached GetMaxSize (178956970), before another
    /// element would be added.
    /// </summary>
    internal static unsafe void ThrowIfMaxSize(Native.acp* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (GetMaxSize(self) == num)
        {
            awj();
        }
    }

    /// <summary>
    /// The same bound rule as Substring: only an offset beyond the length at offset 16 reaches deg.
    /// </summary>
    internal static unsafe void CheckOffset(Native.CharStorage* self, uint _Off)
    {
        if ((uint)(*(int*)((nint)self + 16)) < _Off)
        {
            deg();
        }
    }

    /// <summary>
    /// Narrow counterpart of SetLengthTerminated: the zero byte goes at index _New_size of the data
    /// from dwt.
    /// </summary>
    internal static unsafe void SetSizeTerminated(Native.CStringBuffer* self, uint _New_size)
    {
        *(int*)((nint)self + 16) = (int)_New_size;
        *(sbyte*)((nint)dwt((Native.CharStorage*)self) + (int)_New_size) = 0;
    }

    internal static unsafe sbyte* GetStringBegin(Native.CStringBuffer* self)
    {
        return bec((Native.CharStorage*)self);
    }

    /// <summary>
    /// Writes _Ch into _Count consecutive characters. A count of 0 writes nothing, and the return
    /// value is the start of the range, not its end.
    /// </summary>
    internal static unsafe char* FillChars(char* _First, uint _Count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char _Ch)
    {
        char* ptr = _First;
        uint num = _Count;
        if (_Count > 0)
        {
            do
            {
                *ptr = _Ch;
                ptr++;
                num--;
            }
            while (num > 0);
        }

        return _First;
    }

    /// <summary>
    /// Zeroes the destination first, copies both source words, then zeroes the source, so the pair
    /// ends up held by self alone.
    /// </summary>
    internal static unsafe CLI.bb.__l2.acj* MoveHandle(CLI.bb.__l2.acj* self, CLI.bb.__l2.acj* source)
    {
        *(int*)self = 0;
        CLI.bb.__l2.acj* ptr = (CLI.bb.__l2.acj*)((nint)self + 4);
        *(int*)ptr = 0;
        *(int*)self = *(int*)source;
        *(int*)ptr = *(int*)((nint)source + 4);
        *(int*)source = 0;
        *(int*)((nint)source + 4) = 0;
        return self;
    }

    internal static unsafe void DestroyAdt(Native.adt* self)
    {
        FreeHeadNode((Native.adr*)self);
    }

    /// <summary>
    /// Only bit 0 of flags decides whether the 12-byte object is freed; the other bits are ignored.
    /// The returned pointer is just the incoming address.
    /// </summary>
    internal static unsafe void* DestroyHandleWithFlags(Native.adl* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }

        if ((flags & 1u) != 0)
        {
            delete(self, 12u);
        }

        return self;
    }

    internal static unsafe void ReleaseHandle(Native.adl* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    internal static unsafe Native.ads* InitZeroedAds(Native.ads* self, Native._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe Native.CharAllocator* ForwardHt(Native.CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native._Facet_base** ForwardFacetPointer(Native._Facet_base** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Replaces the node pointer in *_Val and returns the previous one.
    /// </summary>
    internal static unsafe Native.adm* ExchangeNodePointer(Native.adm** _Val, Native.adm** _New_val)
    {
        Native.adm* result = (Native.adm*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return result;
    }

    internal static unsafe void DeallocateNodeAt(Native.adg* _Al, Native.adm* _Ptr)
    {
        delete(_Ptr, 24u);
    }

    internal static unsafe void NoOpNodePointer(Native.adm** _Obj)
    {
    }

    internal static unsafe int* AsIntFromAdv(Native.adv* _Val)
    {
        return (int*)_Val;
    }

    internal static unsafe Native.adm** ForwardNodePointer(Native.adm** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native.ado* InitWithArg(Native.ado* self, int* _This_arg)
    {
        *(int*)self = (int)_This_arg;
        return self;
    }

    internal static unsafe Native.adv* ForwardAdv(Native.adv* _Val)
    {
        return _Val;
    }

    internal static unsafe Native.piecewise_construct_t* ForwardPiecewise(Native.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native.ado* ForwardAdo(Native.ado* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native.ElementHolder* ForwardElAlt(Native.ElementHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AssignNodePointer(Native.adm** _Obj, Native.adm** _Val)
    {
        *(int*)_Obj = *(int*)_Val;
    }

    internal static unsafe Native.adm** ForwardNodePointerAlt(Native.adm** _Arg)
    {
        return _Arg;
    }

    internal static unsafe int** ForwardIntPointer(int** _Arg)
    {
        return _Arg;
    }

    internal static unsafe int** ForwardIntPointerAlt(int** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeNodePointer, with the new value read through a void**.
    /// </summary>
    internal static unsafe Native.adm* ExchangeNodeValue(Native.adm** _Val, void** _New_val)
    {
        Native.adm* result = (Native.adm*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return result;
    }

    internal static unsafe void NoOpAdv(Native.adg* _Al, Native.adv* _Ptr)
    {
    }

    internal static unsafe CLI.bb.__l2.acj* ForwardHandleAlt(CLI.bb.__l2.acj* _Val)
    {
        return _Val;
    }

    internal static unsafe void AssignHandleFromInt(CLI.bb.__l2.acj* _Obj, int* _Arg1)
    {
        cvi(_Obj, *_Arg1);
    }

    internal static unsafe CLI.bb.__l2.acj* ForwardHandleAlt2(CLI.bb.__l2.acj* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates one 24-byte node and points all three links at the node itself, then sets both
    /// flag bytes to 1. An empty tree therefore has a head that is its own parent and children, and
    /// the flag at offset 13 stops DestroyTree and IsKeyInBound.
    /// </summary>
    internal static unsafe Native.adm* CreateHeadNode(Native.adg* _Al)
    {
        Native.adm* ptr = AllocateNodes(_Al, 1u);
        *(int*)ptr = (int)ptr;
        *(int*)((nint)ptr + 4) = (int)ptr;
        *(int*)((nint)ptr + 8) = (int)ptr;
        *(sbyte*)((nint)ptr + 12) = 1;
        *(sbyte*)((nint)ptr + 13) = 1;
        return ptr;
    }

    /// <summary>
    /// Frees the 24-byte node held at offset 4 when that word is nonzero; AllocateHead fills this
    /// slot and TakeNodeHead clears it.
    /// </summary>
    internal static unsafe void FreeHeadNode(Native.adr* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            delete((void*)num, 24u);
        }
    }

    internal static unsafe Native.adf* AsAdfFromAcp(Native.acp* self)
    {
        return (Native.adf*)self;
    }

    internal static unsafe Native.AllocatorRef* AsTz(Native.acp* self)
    {
        return (Native.AllocatorRef*)self;
    }

    /// <summary>
    /// Returns the same cap for every container; AllocateNodes enforces it through 178956970 * 24 =
    /// 4294967280, which still fits in 32 bits.
    /// </summary>
    internal static unsafe uint GetMaxSize(Native.acp* self)
    {
        return 178956970u;
    }

    internal static unsafe Native.ado* InitExactArgs(Native.ado* self, Native._Exact_args_t tag, int* _This_arg)
    {
        *(int*)self = (int)_This_arg;
        return self;
    }

    internal static unsafe Native.adm** ForwardNodeSlot(Native.adm** _Val)
    {
        return _Val;
    }

    internal static unsafe Native.adm** ForwardNodeSlotAlt(Native.adm** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CLI.bb.__l2.acj* ForwardHandleThird(CLI.bb.__l2.acj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AssignNodeSlot(Native.adm** _Obj, Native.adm** _Val)
    {
        *(int*)_Obj = *(int*)_Val;
    }

    internal static unsafe Native.adf* ForwardAdfAlt(Native.adf* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Clears the node slot before allocating, so it reads as empty until AllocateNodes returns;
    /// the allocator pointer is read from word 0.
    /// </summary>
    internal static unsafe void AllocateHead(Native.adr* self)
    {
        *(int*)((nint)self + 4) = 0;
        int num = *(int*)self;
        *(int*)((nint)self + 4) = (int)AllocateNodes((Native.adg*)num, 1u);
    }

    internal static unsafe Native.adr* InitHeadWithAlloc(Native.adr* self, Native.adg* _Al_)
    {
        *(int*)self = (int)_Al_;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe Native.AllocatorRef* AsTzFromAdq(Native.adq* self)
    {
        return (Native.AllocatorRef*)self;
    }

    internal static unsafe Native.adf* ZeroAdf(Native.adf* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe uint GetMaxNodeCount(Native.adg* allocator)
    {
        return 178956970u;
    }

    internal static unsafe Native.adm* AllocateNodes(Native.adg* self, uint _Count)
    {
        if (_Count > 178956970)
        {
            avx();
        }

        uint num = _Count * 24;
        void* result;
        if (num == 0)
        {
            result = null;
        }
        else if (num >= 4096)
        {
            result = bls(num);
        }
        else
        {
            result = @new(num);
        }

        return (Native.adm*)result;
    }

    internal static unsafe Native.adg* ForwardAdg(Native.adg* self)
    {
        return self;
    }

    internal static unsafe Native.adg* AsAdgFromAcp(Native.acp* self)
    {
        return (Native.adg*)self;
    }

    internal static unsafe Native.ElementHolder* ForwardElExact(Native.ElementHolder* self, Native._Exact_args_t tag)
    {
        return self;
    }

    internal static unsafe Native.adx* InitWithPointer(Native.adx* self, int* _Arg)
    {
        *(int*)self = (int)_Arg;
        return self;
    }

    internal static unsafe int* ReadTupleFirst(Native.ado* _Tuple)
    {
        return (int*)*(int*)_Tuple;
    }

    internal static unsafe Native.adg* AsAdgFromAdsAlt(Native.ads* self)
    {
        return (Native.adg*)self;
    }

    internal static unsafe Native.ado* ForwardAdoAlt(Native.ado* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns _Where unchanged and allocates nothing; _Size and _Tag only select this overload.
    /// </summary>
    internal static unsafe void* PlacementNew(uint _Size, void* _Where, af.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    /// <summary>
    /// Word 0 holds the callback context; GetActionFromHandle turns it into an Action&lt;int&gt;,
    /// and a null action does nothing. Any exception thrown by the action is caught and its message
    /// is written to the console, so callback failures never propagate to the caller.
    /// </summary>
    internal static unsafe void InvokeCallback(CLI.ba.__l2.aee* self, int value)
    {
        try
        {
            CLI.CallbackContextAction* context = (CLI.CallbackContextAction*)*(int*)self;
            System.Action<int>? action = GetActionFromHandle((ActionHandle*)context);
            if (action is not null)
            {
                action(value);
            }
        }
        catch (Exception ex)
        {
            string message = ex.Message;
            global::System.Console.WriteLine("Error in callback: {0}", message);
        }
    }

    /// <summary>
    /// Releases the word at offset 4 through axg when it is nonzero.
    /// </summary>
    internal static unsafe void ReleaseCallback(CLI.ba.__l2.aee* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    /// <summary>
    /// Returns the pointer in the second word; GetHead returns the first.
    /// </summary>
    internal static unsafe Native.RollAlongState* GetTail(Native.aef* self)
    {
        return (Native.RollAlongState*)(nint)(*(int*)((nint)self + 4));
    }

    internal static unsafe Native.RollAlongState* GetHead(Native.aef* self)
    {
        return (Native.RollAlongState*)(nint)(*(int*)self);
    }

    internal static unsafe void ClearNodes(Native.aef* self)
    {
        dgd(self);
    }

    /// <summary>
    /// Self-assignment returns early, because clearing self with dgd would also clear the source.
    /// Otherwise self's contents are cleared, the three source words are taken over, and the source
    /// is left empty.
    /// </summary>
    internal static unsafe Native.aef* MoveAssignVector(Native.aef* self, Native.aef* _Right)
    {
        if ((nint)self == (nint)_Right)
        {
            return self;
        }

        dgd(self);
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
        return self;
    }

    internal static unsafe Native.aef* InitVectorEmpty(Native.aef* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Elements are 28 bytes, and the count is (end − begin) / 28. For begin 1000 and end 1084, the
    /// count is 3: position 2 returns address 1056, and position 3 or more calls cou first.
    /// </summary>
    internal static unsafe Sequence.TQuadripole* GetElementAt(Native.QuadripoleRange* self, uint _Pos)
    {
        int num = *(int*)self;
        if ((uint)((*(int*)((nint)self + 4) - num) / 28) <= _Pos)
        {
            cou();
        }

        return (Sequence.TQuadripole*)(nint)((int)(_Pos * 28) + num);
    }

    internal static unsafe Native.RollAlongState* InitPairZero(Native.RollAlongState* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe Native.acr* InitSharedEmpty(Native.acr* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe CLI.ba.__l2.aee* ForwardCallback(CLI.ba.__l2.aee* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AssignCallbackResult(Native.FwHolder* self, CLI.ba.__l2.aee* _Val)
    {
        *(int*)((nint)self + 36) = dgg((Native.aen*)self, _Val);
    }

    internal static unsafe Native.mv* ForwardMv(Native.mv* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Native.RollAlongState* ForwardAcm(Native.RollAlongState* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe Native.aef* ForwardAef(Native.aef* _Val)
    {
        return _Val;
    }

    internal static unsafe void SwapNothingAei(Native.aei* _Left, Native.aei* _Right)
    {
    }

    internal static unsafe Native.aej* InitZeroedTriple(Native.aej* self, Native._Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Takes over all three words and zeroes the source; self's previous contents are overwritten
    /// without being released.
    /// </summary>
    internal static unsafe void MoveTriple(Native.aek* self, Native.aek* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    internal static unsafe Native.aei* AsAei(Native.aef* self)
    {
        return (Native.aei*)self;
    }

    internal static unsafe void SwapSharedHandles(Native.RollAlongState* self, Native.RollAlongState* _Other)
    {
        SwapSharedPointers((Native.acr*)self, (Native.acr*)_Other);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueCallback(CLI.ba.__l2.aee* _Arg)
    {
        return true;
    }

    internal static unsafe Native.aei* ForwardAeiAlt(Native.aei* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Each entry is 8 bytes, and the word at offset 4 of each entry is released when nonzero. The
    /// loop ends when ptr − 4 reaches _Last: for entries at 100 and 108 with _Last 116, the loop
    /// visits 104 and 112 and stops at 120. The outer check stops an empty range from running the
    /// loop body once.
    /// </summary>
    internal static unsafe void ReleaseRange(Native.RollAlongState* _First, Native.RollAlongState* _Last, Native.aei* _Al)
    {
        if ((nint)_First != (nint)_Last)
        {
            Native.RollAlongState* ptr = (Native.RollAlongState*)((nint)_First + 4);
            do
            {
                uint num = (uint)(*(int*)ptr);
                if (num != 0)
                {
                    axg(num);
                }

                ptr = (Native.RollAlongState*)((nint)ptr + 8);
            }
            while ((nint)ptr - 4 != (nint)_Last);
        }
    }

    /// <summary>
    /// Same teardown as DestroyHandle, for the callback holder: the word at offset 8 is released,
    /// and the 12-byte object is freed when _Dealloc is true.
    /// </summary>
    internal static unsafe void DestroyCallbackHandle(Native.aen* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }

        if (_Dealloc)
        {
            delete(self, 12u);
        }
    }

    internal static unsafe void* GetCallbackData(Native.aen* self)
    {
        return (void*)((nint)self + 4);
    }

    /// <summary>
    /// Invokes the callback stored in the payload at offset 4 with *value, so exceptions are
    /// handled inside InvokeCallback.
    /// </summary>
    internal static unsafe void SetCallbackValue(Native.aen* self, int* value)
    {
        InvokeCallback((CLI.ba.__l2.aee*)((nint)self + 4), *value);
    }

    internal static unsafe Native.IoHandle* EmplaceCallback(Native.aen* self, void* _Where)
    {
        // Calls dgg with _Where as the destination and this holder's payload as the source,
        // mirroring EmplaceHandle.
        return (Native.IoHandle*)dgg((Native.aen*)_Where, (CLI.ba.__l2.aee*)((nint)self + 4));
    }

    internal static unsafe Native.aei* AsAeiFromAej(Native.aej* self)
    {
        return (Native.aei*)self;
    }

    internal static unsafe Native.aek* InitCallbackEmpty(Native.aek* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe Native.aei* ForwardAeiAlt2(Native.aei* self)
    {
        return self;
    }

    /// <summary>
    /// Swaps both words, the Sequence pointer and the reference-count pointer; no reference counts
    /// are changed.
    /// </summary>
    internal static unsafe void SwapSharedPointers(Native.acr* self, Native.acr* _Right)
    {
        Sequence* value = (Sequence*)*(int*)self;
        *(int*)self = *(int*)_Right;
        *(int*)_Right = (int)value;
        Native._Ref_count_base* ptr = (Native._Ref_count_base*)*(int*)((nint)self + 4);
        *(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)_Right + 4) = (int)ptr;
    }

    /// <summary>
    /// Same move pattern as MoveHandle: the destination is zeroed, both words are copied, and the
    /// source is cleared.
    /// </summary>
    internal static unsafe CLI.ba.__l2.aee* MoveCallback(CLI.ba.__l2.aee* self, CLI.ba.__l2.aee* source)
    {
        *(int*)self = 0;
        CLI.ba.__l2.aee* ptr = (CLI.ba.__l2.aee*)((nint)self + 4);
        *(int*)ptr = 0;
        *(int*)self = *(int*)source;
        *(int*)ptr = *(int*)((nint)source + 4);
        *(int*)source = 0;
        *(int*)((nint)source + 4) = 0;
        return self;
    }

    /// <summary>
    /// Bit 0 of flags decides whether the 12-byte holder is freed after the offset-8 word is
    /// released.
    /// </summary>
    internal static unsafe void* DestroyCallbackWithFlags(Native.aen* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }

        if ((flags & 1u) != 0)
        {
            delete(self, 12u);
        }

        return self;
    }

    internal static unsafe void ReleaseCallbackHandle(Native.aen* self)
    {
        uint num = (uint)(*(int*)((nint)self + 4 + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    internal static unsafe Native.RollAlongState* ForwardAcmAlt(Native.RollAlongState* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ReleaseSharedBlock(Native.aei* _Al, Native.RollAlongState* _Ptr)
    {
        uint num = (uint)(*(int*)((nint)_Ptr + 4));
        if (num != 0)
        {
            axg(num);
        }
    }

    internal static unsafe CLI.ba.__l2.aee* ForwardCallbackAlt(CLI.ba.__l2.aee* _Val)
    {
        return _Val;
    }

    internal static unsafe void AssignCallbackFromInt(CLI.ba.__l2.aee* _Obj, int* _Arg1)
    {
        InvokeCallback(_Obj, *_Arg1);
    }

    internal static unsafe CLI.ba.__l2.aee* ForwardCallbackAlt2(CLI.ba.__l2.aee* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void SwapSequences(Sequence** _Left, Sequence** _Right)
    {
        Sequence* value = (Sequence*)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)value;
    }

    /// <summary>
    /// Releases the word at offset 4, then frees the 8-byte block only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyBlockWithFlags(Native.RollAlongState* self, uint flags)
    {
        uint num = (uint)(*(int*)((nint)self + 4));
        if (num != 0)
        {
            axg(num);
        }

        if ((flags & 1u) != 0)
        {
            delete(self, 8u);
        }

        return self;
    }

    internal static unsafe CLI.ba.__l2.aee* ForwardCallbackAlt3(CLI.ba.__l2.aee* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Sequence** ForwardSequencePointer(Sequence** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* PlacementNew(uint _Size, void* _Where, o.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    internal static unsafe void* PlacementNew(uint _Size, void* _Where, p.__clr_placement_new_t _Tag)
    {
        return _Where;
    }

    /// <summary>
    /// Always throws, wrapping both the original exception and the later one.
    /// </summary>
    internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadErrors.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowLoadError(string errorMessage)
    {
        throw new ModuleLoadErrors.ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadError(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadErrors.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds handler to the ModuleUninitializer list.
    /// </summary>
    internal static void RegisterUninitializer(EventHandler handler)
    {
        ModuleLoadErrors.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe Guid ToGuid(_GUID* guid)
    {
        // Reads the native GUID fields in native byte order: a 32-bit value, two 16-bit values,
        // and eight single bytes at offsets 8 through 15.
        Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 8 + 1), *(byte*)((nint)guid + 8 + 2), *(byte*)((nint)guid + 8 + 3), *(byte*)((nint)guid + 8 + 4), *(byte*)((nint)guid + 8 + 5), *(byte*)((nint)guid + 8 + 6), *(byte*)((nint)guid + 8 + 7));
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint num = __scrt_native_dllmain_reason;
        // Reason values 0 and 1 return false; every other value returns true.
        switch (num)
        {
            case 0u:
            case 1u:
                return false;
            default:
                return true;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        // Returns 0 in every case; cookie is not read.
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsNativeStartupPending()
    {
        int result;
        // Returns true when dho() holds while auf is unset, or when dhp() holds while aum is unset
        // and the native startup state is still 0.
        if ((dho() && !auf) || (dhp() && !aum && (int)__scrt_current_native_startup_state == 0))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInitialized()
    {
        // Reports the aud flag as is.
        return aud;
    }

    /// <summary>
    /// These reset methods return one startup counter, flag or progress value to its starting
    /// state: counters to 0, IsRegistered to false, and progress values to NotStarted.
    /// </summary>
    internal static void ResetFlagH()
    {
        SecondaryCount = 0;
    }

    internal static void ResetFlagB()
    {
        PrimaryCount = 0;
    }

    internal static void ClearFlagK()
    {
        IsRegistered = false;
    }

    internal static void ResetProgressL()
    {
        QuaternaryProgress = ModuleLoadErrors.Progress.NotStarted;
    }

    internal static void ResetProgressI()
    {
        TertiaryProgress = ModuleLoadErrors.Progress.NotStarted;
    }
}
