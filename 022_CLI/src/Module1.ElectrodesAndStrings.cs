/*
 * Low-level helpers that work on raw native memory laid out in 4-byte words. They copy, move, zero
 * and swap small records, walk and free node trees, allocate character buffers, write to an output
 * stream and run managed callbacks. Records are addressed by fixed byte offsets, and several
 * helpers share one tree layout: the head made by CreateTreeHead links to itself and has its byte
 * at offset 13 set to 1, which DestroyTreeNodes, DestroyTreeNodesAlt and IsKeyInRange test in
 * order to stop. Two-word handles hold a pointer in the first word and a second word that the
 * Free...Buffer helpers pass to axg only when it is nonzero. The word-copying MoveAssign helpers
 * zero their source afterwards, and many members just return their argument to give a typed view
 * of the same address.
 */
using System;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns _Where unchanged. The size and tag are ignored, and the memory at _Where is neither
    /// cleared nor written.
    /// </summary>
    internal static void* PlacementNew(uint size, void* _Where, v.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Copies the two 4-byte words of other into self and returns self so calls can be chained.
    /// CopyFileStatus and CopyStateInfo do the same for their two-word records.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.PairRef* CopyPairRef(Native.PairRef* self, Native.PairRef* other)
    {
        *((int*)self) = *((int*)other);
        *(((int*)self) + 1) = *(((int*)other) + 1);
        return self;
    }

    /// <summary>
    /// Hands both paths to dxf, viewed as Native.Envelope, and returns self. The copying itself is
    /// done by dxf.
    /// </summary>
    internal static Native.filesystem.FsPath* AssignPath(Native.filesystem.FsPath* self, Native.filesystem.FsPath* other)
    {
        dxf((Native.Envelope*)self, (Native.Envelope*)other);
        return self;
    }

    /// <summary>
    /// Same shape as AssignPath, but delegates to bqf instead of dxf.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.filesystem.FsPath* MoveAssignPath(Native.filesystem.FsPath* self, Native.filesystem.FsPath* other)
    {
        bqf((Native.Envelope*)self, (Native.Envelope*)other);
        return self;
    }

    /// <summary>
    /// The message storage sits at byte offset 68 inside the error record. That address is handed
    /// to bec, and bec's result is returned as the message pointer.
    /// </summary>
    internal static sbyte* GetErrorMessage(Native.filesystem.filesystem_error* error)
    {
        return bec((Native.CharStorage*)(((byte*)error) + 68));
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.filesystem.file_status* CopyFileStatus(Native.filesystem.file_status* self, Native.filesystem.file_status* other)
    {
        *((int*)self) = *((int*)other);
        *(((int*)self) + 1) = *(((int*)other) + 1);
        return self;
    }

    /// <summary>
    /// Returns the constant 2147483646 without reading self.
    /// </summary>
    internal static uint MaxEnvelopeSize(Native.Envelope* self)
    {
        return 2147483646u;
    }

    /// <summary>
    /// Scans forward to the terminating zero byte to count the characters before it, then passes
    /// the start and that count to bqz. For "abc" the scan stops at the zero after 'c', giving 3,
    /// and an empty string gives 0. The terminator is never counted.
    /// </summary>
    internal static Native.CStringBuffer* AssignCString(Native.CStringBuffer* self, sbyte* _Ptr)
    {
        sbyte* _First = _Ptr;
        if (*(_Ptr) != 0)
        {
            do
            {
                _Ptr = _Ptr + 1;
            } while (*(_Ptr) != 0);
        }

        int _Count = (int)((sbyte*)_Ptr - (sbyte*)_First);
        return bqz(self, _First, (uint)_Count);
    }

    /// <summary>
    /// There is no bounds check here. Element _Pos is at byte offset _Pos * 4, so position 3 lands
    /// at offset 12. Use ElementAtChecked when _Pos may be 20 or more.
    /// </summary>
    internal static int* ElementAt(Native.FixedArray* self, uint _Pos)
    {
        return (int*)((byte*)self + (_Pos * 4u));
    }

    /// <summary>
    /// When _Pos is 20 or more, the same limit FixedCapacity reports, brc is called before the
    /// address is formed. Positions 0 to 19 go straight to the 4-byte-stride address.
    /// </summary>
    internal static int* ElementAtChecked(Native.FixedArray* self, uint _Pos)
    {
        if (20u <= _Pos)
        {
            brc();
        }

        return (int*)((byte*)self + (_Pos * 4u));
    }

    internal static uint FixedCapacity(Native.FixedArray* self)
    {
        return 20u;
    }

    /// <summary>
    /// Empty body, so nothing is released here; the same holds for the other empty Release helpers
    /// below.
    /// </summary>
    internal static void ReleaseNode(Native.NodeHandle* self)
    {
    }

    /// <summary>
    /// Always runs dke first, and frees the 0xC8-byte block only when bit 0 of flags is set. Flags
    /// 1 frees it; flags 0 or 2 leave the memory in place. self is returned in both cases, so after
    /// a freeing call it must not be dereferenced.
    /// </summary>
    internal static void* DeleteConfig(ConfigSyscalTerra* self, uint flags)
    {
        dke(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 0xC8u);
        }

        return self;
    }

    internal static void ReleaseRange(Native.RangeState* self)
    {
    }

    internal static Native.RangeState* AsIterator(Native.RangeState* _Val)
    {
        return _Val;
    }

    internal static Native.Allocator2* AsAllocator(Native.Allocator2* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseBlock(Native.RangeState.BlockHandle* self)
    {
    }

    /// <summary>
    /// Reads the int at byte offset 20 as unsigned and reports whether it exceeds 7. A stored 8
    /// gives true and 7 gives false. A negative stored value becomes a large unsigned number and
    /// also gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsFull(Native.RangeState* self)
    {
        return (uint)(*(int*)((byte*)self + 20)) > 7u;
    }

    internal static Native.Allocator2* AllocatorCopy(Native.Allocator2* self, Native.Allocator2* _Al)
    {
        return self;
    }

    /// <summary>
    /// A fixed limit that does not depend on the allocator. AllocateChars applies the same
    /// 0x7FFFFFFF bound to its count.
    /// </summary>
    internal static uint MaxAllocSize(Native.Allocator2* allocator)
    {
        return 0x7FFFFFFFu;
    }

    /// <summary>
    /// Reinterprets the envelope as its allocator at the same address, with no offset applied.
    /// </summary>
    internal static Native.Allocator2* AsAllocatorRef(Native.Envelope* self)
    {
        return (Native.Allocator2*)self;
    }

    internal static Native.Allocator2* ViewAsAllocator(Native.Envelope* self)
    {
        return (Native.Allocator2*)self;
    }

    /// <summary>
    /// Identical to AssignCString: counts the bytes up to the zero terminator, then passes the
    /// start and the count to bqz.
    /// </summary>
    internal static Native.CStringBuffer* AssignCStringFromLength(Native.CStringBuffer* self, sbyte* _Ptr)
    {
        sbyte* _First = _Ptr;
        if (*(_Ptr) != 0)
        {
            do
            {
                _Ptr = _Ptr + 1;
            } while (*(_Ptr) != 0);
        }

        int _Count = (int)((sbyte*)_Ptr - (sbyte*)_First);
        return bqz(self, _First, (uint)_Count);
    }

    /// <summary>
    /// Copies one 16-bit char unit.
    /// </summary>
    internal static void CopyChar(char* _Left, char* _Right)
    {
        *((ushort*)_Left) = *((ushort*)_Right);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.StateInfo* CopyStateInfo(Native.StateInfo* self, Native.StateInfo* other)
    {
        *((int*)self) = *((int*)other);
        *(((int*)self) + 1) = *(((int*)other) + 1);
        return self;
    }

    /// <summary>
    /// Assignment between tag records copies nothing; self is returned untouched.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.EmptyTag* AssignIdentity(Native.EmptyTag* self, Native.EmptyTag* other)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.OpaqueTag* AssignPassThrough(Native.OpaqueTag* self, Native.OpaqueTag* other)
    {
        return self;
    }

    internal static char** AsCharPtrRef(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Raises *_Capacity by one so the allocation has room for one extra char, then restores it. A
    /// capacity of 15 allocates 16 chars (32 bytes) and leaves *_Capacity at 15 on return.
    /// </summary>
    internal static char* AllocateGrowing(Native.Allocator2* _Al, uint* _Capacity)
    {
        *((int*)_Capacity) += 1;
        uint _New_capacity = (uint)(*((int*)_Capacity));
        char* result = AllocateChars(_Al, _New_capacity);
        *((int*)_Capacity) = *(((int*)_Capacity)) - 1;
        return result;
    }

    /// <summary>
    /// Copies one 4-byte word. That word is the whole pointer only where pointers are 4 bytes wide,
    /// as the field offsets throughout this class assume.
    /// </summary>
    internal static void CopyCharPtr(char** _Obj, char** source)
    {
        *((int*)_Obj) = *((int*)source);
    }

    internal static char* AsCharPtr(char* _Ptr)
    {
        return _Ptr;
    }

    internal static Native.Allocator2* AsAllocatorIdentity(Native.Allocator2* _Arg)
    {
        return _Arg;
    }

    internal static void AssignCharPtr(char** _Obj, char** source)
    {
        *((int*)_Obj) = *((int*)source);
    }

    internal static Native.Allocator2* AsAllocatorFromNode(Native.NodeHandle* self)
    {
        return (Native.Allocator2*)self;
    }

    internal static Native.Allocator2* ViewNodeAsAllocator(Native.NodeHandle* self)
    {
        return (Native.Allocator2*)self;
    }

    internal static void ReleaseBlockNode(Native.RangeState.BlockHandle* self)
    {
    }

    internal static void ReleaseRangeState(Native.RangeState* self)
    {
    }

    internal static void ReleaseEnvelope(Native.Envelope* self, Native.Envelope* _Right)
    {
    }

    /// <summary>
    /// Delegates to memmove, so the source and destination ranges may overlap. Returns the
    /// destination.
    /// </summary>
    internal static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        memmove((void*)_First1, (void*)_First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Reads the count through the pointer and forwards it to AllocateChars.
    /// </summary>
    internal static char* AllocateFromCount(Native.Allocator2* _Al, uint* _Count)
    {
        return AllocateChars(_Al, (uint)(*((int*)_Count)));
    }

    internal static char** AsCharPtrPtr(char** _Val)
    {
        return _Val;
    }

    internal static char** AsCharPtrPtrArg(char** _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseCharPtr(char** _Obj)
    {
    }

    internal static char* AllocateChars(Native.Allocator2* allocator, uint _Count)
    {
        if (_Count > 0x7FFFFFFFu)
        {
            avx();
        }

        uint _Num_bytes = _Count << 1;
        void* memory;
        if (_Num_bytes == 0u)
        {
            memory = null;
        }
        else if (_Num_bytes >= ((uint)4096))
        {
            memory = bls(_Num_bytes);
        }
        else
        {
            memory = @new(_Num_bytes);
        }

        return (char*)memory;
    }

    /// <summary>
    /// Makes the same count check as AllocateChars but only returns the byte size, so 10 chars
    /// gives 20.
    /// </summary>
    internal static uint ByteCountOf(uint _Count)
    {
        if (_Count > 0x7FFFFFFFu)
        {
            avx();
        }

        return _Count << 1;
    }

    /// <summary>
    /// Same as the other PlacementNew, for the j tag type.
    /// </summary>
    internal static void* PlacementNew(uint size, void* _Where, j.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Empty placement delete that pairs with PlacementNew; nothing is freed.
    /// </summary>
    internal static void delete(void* pointer, void* place, j.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// The context's first word points to an action handle, which GetActionFromHandle turns back
    /// into a managed Action&lt;int&gt;. A null action is skipped silently. Any exception from the
    /// lookup or from the action is caught and its message printed to the console, so none
    /// propagates out of this method.
    /// </summary>
    internal static void InvokeCallback(CLI.av.__l2.CallbackContext2* callback, int value)
    {
        System.Action<int> action;
        CLI.CallbackContextAction* context;
        string message;
        try
        {
            context = *(CLI.CallbackContextAction**)callback;
            action = GetActionFromHandle((ActionHandle*)context);
            if (action != null)
            {
                action(value);
            }
        }
        catch (Exception ex)
        {
            message = ex.Message;
            System.Console.WriteLine("Error in callback: {0}", (object)message);
        }
    }

    /// <summary>
    /// The context's second word, at byte offset 4, is passed to axg only when it is nonzero. A
    /// zero word means nothing is handed over.
    /// </summary>
    internal static void FreeCallbackBuffer(CLI.av.__l2.CallbackContext2* callback)
    {
        uint count = (uint)(*(int*)((byte*)callback + 4));
        if (count != 0u)
        {
            axg(count);
        }
    }

    /// <summary>
    /// Treats the mutex object itself as the implementation record. UnlockMutexRef differs: it
    /// unlocks the mutex pointed to by its first word.
    /// </summary>
    internal static void UnlockMutex(Native._Mutex_base* mutex)
    {
        _Mtx_unlock((_Mtx_internal_imp_t*)mutex);
    }

    internal static _Mtx_internal_imp_t* AsMutexImpl(Native._Mutex_base* mutex)
    {
        return (_Mtx_internal_imp_t*)mutex;
    }

    /// <summary>
    /// The buffer part starts 16 bytes into the stream. bsp runs on that address before dko, and
    /// both calls use the same address.
    /// </summary>
    internal static void DestroyStreamBuffer(MTostream* stream)
    {
        MTostream* buffer = (MTostream*)((byte*)stream + 16);
        bsp(buffer);
        dko((Native.ha*)buffer);
    }

    /// <summary>
    /// Forwards to ResetStringBuffer through the NodeGuard view of the same address.
    /// </summary>
    internal static void ResetStringBase(Native.NativeBuffer* self)
    {
        ResetStringBuffer((Native.NodeGuard*)self);
    }

    /// <summary>
    /// Forwards to ResetTreeBase through the TreeBase view of the same address.
    /// </summary>
    internal static void ResetTreeBaseHandle(Native.TreeBaseHandle* self)
    {
        ResetTreeBase((Native.TreeBase*)self);
    }

    /// <summary>
    /// The handle's first word is the electrode pointer, as stored by SetElectrodeAndRefs.
    /// </summary>
    internal static Electrode* GetElectrode(Native.ElectrodeHandle* self)
    {
        return *(Electrode**)self;
    }

    /// <summary>
    /// Writes through bue and returns the stream so writes can be chained. WriteNv does the same
    /// for its own type.
    /// </summary>
    internal static MTostream* WriteNx(MTostream* _Os, c.nx* _Val)
    {
        bue((Native.OutStream*)_Os, (sbyte*)_Val);
        return _Os;
    }

    internal static MTostream* WriteNv(MTostream* _Os, c.nv* _Val)
    {
        bue((Native.OutStream*)_Os, (sbyte*)_Val);
        return _Os;
    }

    /// <summary>
    /// Unlike WriteNx, the argument points to the string pointer, so it is dereferenced once before
    /// bue.
    /// </summary>
    internal static MTostream* WriteCString(MTostream* _Os, sbyte** _Val)
    {
        bue((Native.OutStream*)_Os, *_Val);
        return _Os;
    }

    internal static int* AsTreeHeadPtr(Native.TreeHead* _Pr)
    {
        return (int*)_Pr;
    }

    /// <summary>
    /// A node's handle sits 4 bytes past the value address from GetTreeHead, which is 20 bytes into
    /// the node. FreeTreeNode reads this handle's second word at node offset 24.
    /// </summary>
    internal static Native.ElectrodeHandle* GetSvAtOffset(Native.TreeHead* _Pr)
    {
        return (Native.ElectrodeHandle*)((byte*)_Pr + 4);
    }

    /// <summary>
    /// Hands self to bvh as a TreeNodeView and returns self.
    /// </summary>
    internal static Native.TreeHolder* ResetTreeHolder(Native.TreeHolder* self)
    {
        bvh((Native.TreeNodeView*)self);
        return self;
    }

    /// <summary>
    /// Follows the node pointer in the first word and skips 16 bytes to the node's value part.
    /// GetTreeNodeViewHead does the same.
    /// </summary>
    internal static Native.TreeHead* GetTreeHead(Native.TreeHolder* self)
    {
        return (Native.TreeHead*)(*(byte**)self + 16);
    }

    /// <summary>
    /// Passes the same address to but twice, once as the tree and once as its allocator.
    /// </summary>
    internal static void ResetTreeBase(Native.TreeBase* self)
    {
        but((Native.TreeView*)self, (Native.TreeAllocator*)self);
    }

    internal static void ResetStringBuffer(Native.NodeGuard* self)
    {
        buu((Native.TreeRef*)self, (Native.TreeAlloc*)self);
    }

    /// <summary>
    /// Unlocks the mutex pointed to by the first word, not self itself.
    /// </summary>
    internal static void UnlockMutexRef(Native.MutexRef* self)
    {
        _Mtx_unlock(*(_Mtx_internal_imp_t**)self);
    }

    /// <summary>
    /// Works through AssignStringBuffer: self takes over _Right's tree, and _Right is left with a
    /// fresh empty head.
    /// </summary>
    internal static Native.NativeBuffer* AssignStringBase(Native.NativeBuffer* self, Native.NativeBuffer* _Right)
    {
        AssignStringBuffer((Native.NodeGuard*)self, (Native.NodeGuard*)_Right);
        return self;
    }

    /// <summary>
    /// Zeroes the head pointer and the element count. InitStringBufferRoot then replaces the head
    /// with a new self-linked node, and the count stays 0.
    /// </summary>
    internal static Native.NativeBuffer* InitStringBase(Native.NativeBuffer* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        InitStringBufferRoot((Native.NodeGuard*)self);
        return self;
    }

    /// <summary>
    /// Returns the pair's second word, at offset 4; GetTreePairFirst returns the word at offset 0.
    /// </summary>
    internal static Native.TreeIterator* GetTreePairSecond(Native.TreePair* self)
    {
        return *(Native.TreeIterator**)((byte*)self + 4);
    }

    internal static Native.TreeIterator* GetTreePairFirst(Native.TreePair* self)
    {
        return *(Native.TreeIterator**)self;
    }

    internal static void ClearTreePair(Native.TreePair* self)
    {
        bvv(self);
    }

    /// <summary>
    /// The self check matters: without it, bvv would clear self, and the three words would then be
    /// copied from, and zeroed in, that same cleared record. Otherwise self is cleared with bvv and
    /// takes _Right's three words. _Right is then zeroed so it no longer refers to them.
    /// </summary>
    internal static Native.TreePair* MoveAssignTreePair(Native.TreePair* self, Native.TreePair* _Right)
    {
        if (self == _Right)
        {
            return self;
        }

        bvv(self);
        *((int*)self) = *((int*)_Right);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *(((int*)self) + 2) = *(((int*)_Right) + 2);
        *((int*)_Right) = 0;
        *(((int*)_Right) + 1) = 0;
        *(((int*)_Right) + 2) = 0;
        return self;
    }

    /// <summary>
    /// Zeroes all three words, giving the same empty state that MoveAssignTreePair leaves in its
    /// source.
    /// </summary>
    internal static Native.TreePair* InitTreePair(Native.TreePair* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        *(((int*)self) + 2) = 0;
        return self;
    }

    internal static Native.InitFlagRef* GetIteratorSecond(Native.TreeIterator* self)
    {
        return *(Native.InitFlagRef**)((byte*)self + 4);
    }

    internal static Native.InitFlagRef* GetIteratorFirst(Native.TreeIterator* self)
    {
        return *(Native.InitFlagRef**)self;
    }

    /// <summary>
    /// Calls bsf when the flag byte at offset 4 is zero. The start of the record is then returned
    /// as an int pointer, whether or not bsf was called.
    /// </summary>
    internal static int* EnsureInitialized(Native.InitFlagRef* self)
    {
        if (*((byte*)self + 4) == 0)
        {
            bsf();
        }

        return (int*)self;
    }

    /// <summary>
    /// Tests the same flag byte that EnsureInitialized checks.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInitialized(Native.InitFlagRef* self)
    {
        return *((byte*)self + 4) != 0;
    }

    /// <summary>
    /// True whenever the electrode pointer word is nonzero; the second word is not looked at.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasElectrode(Native.ElectrodeHandle* self)
    {
        return *((int*)self) != 0;
    }

    /// <summary>
    /// The word at offset 4 is the _Ref_count_base pointer written by SetElectrodeAndRefs. It goes
    /// to axg only when it is nonzero.
    /// </summary>
    internal static void FreeElectrodeBuffer(Native.ElectrodeHandle* self)
    {
        uint count = (uint)(*(((int*)self) + 1));
        if (count != 0u)
        {
            axg(count);
        }
    }

    /// <summary>
    /// Zeroes both words without passing the old second word to axg.
    /// </summary>
    internal static Native.ElectrodeHandle* ResetElectrodeHandle(Native.ElectrodeHandle* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    internal static Native.ElectrodeRefPair* ResetRefPair(Native.ElectrodeRefPair* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    /// <summary>
    /// Only the node pointer is stored; list is not kept. InitTreeHolder, InitTreeNodeView and
    /// InitTreeRef follow the same pattern.
    /// </summary>
    internal static Native.TreeCursor* InitTreeCursor(Native.TreeCursor* self, Native.TreeNode* node, Native.TreeRef* list)
    {
        *(Native.TreeNode**)self = node;
        return self;
    }

    internal static Native.TreeHolder* InitTreeHolder(Native.TreeHolder* self, Native.TreeNodeRef* node, Native.TreeView* list)
    {
        *(Native.TreeNodeRef**)self = node;
        return self;
    }

    /// <summary>
    /// Same pattern as DeleteConfig with a 108-byte block: dkp always runs, and the block is freed
    /// only when bit 0 of flags is set.
    /// </summary>
    internal static void* DeleteGrid(TGrid* grid, uint flags)
    {
        dkp(grid);
        if ((flags & 1u) != 0u)
        {
            delete((void*)grid, ((uint)108));
        }

        return grid;
    }

    internal static CLI.av.__l2.CallbackContext2* AsCallbackContext(CLI.av.__l2.CallbackContext2* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds an entry in place at self through bwc from _Val, then stores the returned pointer at
    /// byte offset 36 of self.
    /// </summary>
    internal static void StoreCallbackResult(Native.FwHolder* self, CLI.av.__l2.CallbackContext2* _Val)
    {
        *(void**)((byte*)self + 36) = bwc((Native.UnitEntry*)self, _Val);
    }

    internal static double* AsDoublePtr(double* _Arg)
    {
        return _Arg;
    }

    internal static Electrode* AsElectrodePtr(Electrode* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Fills the two-word handle, with the electrode pointer at offset 0 and the _Ref_count_base
    /// pointer at offset 4. Neither previous value is passed to axg.
    /// </summary>
    internal static void SetElectrodeAndRefs(Native.ElectrodeHandle* self, Electrode* _Px, Native._Ref_count_base* _Rx)
    {
        *(Electrode**)self = _Px;
        *(Native._Ref_count_base**)((byte*)self + 4) = _Rx;
    }

    internal static MTostream* AsStreamPtr(MTostream* _Arg)
    {
        return _Arg;
    }

    internal static int* AsIntPtr(int* _Arg)
    {
        return _Arg;
    }

    internal static double* AsDoublePtrAlt(double* _Arg)
    {
        return _Arg;
    }

    internal static GeoSpec* AsGeoSpecPtr(GeoSpec* _Arg)
    {
        return _Arg;
    }

    internal static GeographicPoint* AsGeographicPointPtr(GeographicPoint* _Arg)
    {
        return _Arg;
    }

    internal static Native.NativeBuffer* AsStringBasePtr(Native.NativeBuffer* _Arg)
    {
        return _Arg;
    }

    internal static Native.TreeIterator* AsIteratorPtr(Native.TreeIterator* _Ptr)
    {
        return _Ptr;
    }

    internal static Native.TreePair* AsTreePairPtr(Native.TreePair* _Val)
    {
        return _Val;
    }

    internal static void SwapTreeEnd(Native.TreeEnd* _Left, Native.TreeEnd* _Right)
    {
    }

    /// <summary>
    /// Zeroes three words; the tag only selects this overload.
    /// </summary>
    internal static Native.TripleInit* InitTripleZero(Native.TripleInit* self, Native._Zero_then_variadic_args_t tag)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        *(((int*)self) + 2) = 0;
        return self;
    }

    internal static Native.InitFlagRef* AsInitFlagPtr(Native.InitFlagRef* _Ptr)
    {
        return _Ptr;
    }

    internal static Native.ElectrodeHandle* AsElectrodeHandlePtr(Native.ElectrodeHandle* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseTreeTag(Native.TreeTag* self)
    {
    }

    /// <summary>
    /// Same as GetTreeHead, for the node view type.
    /// </summary>
    internal static Native.TreeHead* GetTreeNodeViewHead(Native.TreeNodeView* self)
    {
        return (Native.TreeHead*)(*(byte**)self + 16);
    }

    internal static Native.TreeNodeView* InitTreeNodeView(Native.TreeNodeView* self, Native.TreeNodeRef* _Pnode, Native.TreeView* _Plist)
    {
        *(Native.TreeNodeRef**)self = _Pnode;
        return self;
    }

    internal static Native.TreeView* AsTreeView(Native.TreeBase* self)
    {
        return (Native.TreeView*)self;
    }

    internal static Native.TreeAllocator* AsTreeBaseView(Native.TreeBase* self)
    {
        return (Native.TreeAllocator*)self;
    }

    internal static Native.tx* InitTreeRef(Native.tx* self, Native.TreeNode* _Pnode, Native.TreeRef* _Plist)
    {
        *(Native.TreeNode**)self = _Pnode;
        return self;
    }

    internal static Native.TreeAlloc* AssignTreeAlloc(Native.TreeAlloc* self, Native.TreeAlloc* _Al)
    {
        return self;
    }

    internal static Native.TreeRef* AsTreeRef(Native.NodeGuard* self)
    {
        return (Native.TreeRef*)self;
    }

    internal static Native.TreeAlloc* AsTreeAlloc(Native.NodeGuard* self)
    {
        return (Native.TreeAlloc*)self;
    }

    internal static Native.TreeAlloc* ViewStringBufferAsTreeAlloc(Native.NodeGuard* self)
    {
        return (Native.TreeAlloc*)self;
    }

    /// <summary>
    /// Resets self to an empty tree with a new head, then swaps it with _Right. Self ends with
    /// _Right's head and count, and _Right ends with the fresh head and a count of 0. _Right is
    /// left as a valid empty tree rather than with null words.
    /// </summary>
    internal static Native.NodeGuard* AssignStringBuffer(Native.NodeGuard* self, Native.NodeGuard* _Right)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        InitStringBufferRoot(self);
        SwapStringBuffers(self, _Right);
        return self;
    }

    /// <summary>
    /// _Parg is not used. Self starts empty, with a fresh head and a count of 0.
    /// </summary>
    internal static Native.NodeGuard* InitStringBufferFromArg(Native.NodeGuard* self, Native.AllocatorRef* _Parg)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        InitStringBufferRoot(self);
        return self;
    }

    /// <summary>
    /// Takes _Right's three words and zeroes _Right. Self's previous words are overwritten as they
    /// are.
    /// </summary>
    internal static void MoveAssignTreeTriple(Native.TreeTriple* self, Native.TreeTriple* _Right)
    {
        *((int*)self) = *((int*)_Right);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *(((int*)self) + 2) = *(((int*)_Right) + 2);
        *((int*)_Right) = 0;
        *(((int*)_Right) + 1) = 0;
        *(((int*)_Right) + 2) = 0;
    }

    /// <summary>
    /// Makes the same nonzero check on the second word as FreeElectrodeBuffer.
    /// </summary>
    internal static void FreeRefPairBuffer(Native.ElectrodeRefPair* self)
    {
        uint count = (uint)(*(((int*)self) + 1));
        if (count != 0u)
        {
            axg(count);
        }
    }

    internal static Electrode* GetRefPairElectrode(Native.ElectrodeRefPair* self)
    {
        return *(Electrode**)self;
    }

    internal static Native.TreeEnd* AsTreeEndView(Native.TreePair* self)
    {
        return (Native.TreeEnd*)self;
    }

    /// <summary>
    /// Relies on ElectrodeHandle and ElectrodeRefPair sharing the same two-word layout.
    /// </summary>
    internal static void SwapElectrodeHandles(Native.ElectrodeHandle* self, Native.ElectrodeHandle* _Other)
    {
        SwapRefPairs((Native.ElectrodeRefPair*)self, (Native.ElectrodeRefPair*)_Other);
    }

    /// <summary>
    /// Copies both words and zeroes _Right. Self's old words are overwritten without going to axg.
    /// </summary>
    internal static Native.ElectrodeHandle* MoveAssignElectrodeHandle(Native.ElectrodeHandle* self, Native.ElectrodeHandle* _Right)
    {
        *((int*)self) = *((int*)_Right);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *((int*)_Right) = 0;
        *(((int*)_Right) + 1) = 0;
        return self;
    }

    internal static int InvalidIndex()
    {
        return -1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IntsEqual(int _Left, int _Right)
    {
        return _Left == _Right;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static Native.TreeAlloc* AssignTreeAllocRef(Native.TreeAlloc* self, Native.TreeAlloc* other)
    {
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsCallbackValid(CLI.av.__l2.CallbackContext2* _Arg)
    {
        return true;
    }

    /// <summary>
    /// Each value is read through its pointer. The id is reinterpreted as unsigned, so -1 is passed
    /// as 4294967295.
    /// </summary>
    internal static void UpdateElectrode(Electrode* _Obj, int* id, double* first, double* second, double* third, double* fourth)
    {
        dmf(_Obj, (uint)(*id), *first, *second, *third, *fourth);
    }

    /// <summary>
    /// Same as UpdateElectrode, but also passes the GeoSpec by value and the GeographicPoint by
    /// pointer.
    /// </summary>
    internal static void UpdateElectrodeWithGeo(Electrode* _Obj, int* id, double* first, double* second, double* third, double* fourth, GeoSpec* spec, GeographicPoint* point)
    {
        dmf(_Obj, (uint)(*id), *first, *second, *third, *fourth, *spec, point);
    }

    /// <summary>
    /// Returns false when _Bound is the tree head, whose byte 13 CreateTreeHead set to 1. Otherwise
    /// it is true when the key is not below the node's key at offset 16. A node key of 10 accepts
    /// 10 or 11 and rejects 9.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsKeyInRange(Native.NodeGuard* self, Native.TreeNode* _Bound, int* _Keyval)
    {
        return *((sbyte*)_Bound + 13) == 0 && !(*_Keyval < *(int*)((byte*)_Bound + 16));
    }

    /// <summary>
    /// Copies the node pointer word and one flag byte, which is stored at offset 4.
    /// </summary>
    internal static Native.TreeNodeBool* InitTreeNodeBool(Native.TreeNodeBool* self, Native.TreeNode** _Val1, bool* _Val2)
    {
        *((int*)self) = *((int*)_Val1);
        *(((byte*)self) + 4) = *((byte*)_Val2);
        return self;
    }

    internal static int* AsIntPtrArg(int* _Arg)
    {
        return _Arg;
    }

    internal static Native.TreeNodeBool* InitTreeNodeBoolAlt(Native.TreeNodeBool* self, Native.TreeNode** _Val1, bool* _Val2)
    {
        *((int*)self) = *((int*)_Val1);
        *(((byte*)self) + 4) = *((byte*)_Val2);
        return self;
    }

    internal static Native.TreeCursor* AsTreeCursor(Native.TreeCursor* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees a subtree iteratively along the link at offset 0 and recursively along the link at
    /// offset 8. It stops at any node whose byte 13 is nonzero, such as the head made by
    /// CreateTreeHead. Each node's offset-0 link is read before FreeTreeNode releases the node,
    /// because the memory is gone afterwards. Recursion depth grows with the length of the offset-8
    /// chains.
    /// </summary>
    internal static void DestroyTreeNodes(Native.TreeView* self, Native.TreeAllocator* _Al, Native.TreeNodeRef* _Rootnode)
    {
        if (*((sbyte*)_Rootnode + 13) == 0)
        {
            do
            {
                DestroyTreeNodes(self, _Al, *(Native.TreeNodeRef**)((byte*)_Rootnode + 8));
                Native.TreeNodeRef* node = _Rootnode;
                _Rootnode = *(Native.TreeNodeRef**)_Rootnode;
                FreeTreeNode(_Al, node);
            } while (*((sbyte*)_Rootnode + 13) == 0);
        }
    }

    /// <summary>
    /// Frees the 28-byte node directly, without passing the stored handle's second word to axg as
    /// FreeTreeNode does.
    /// </summary>
    internal static void DeleteTreeNode(Native.TreeAllocator* _Al, Native.TreeNodeRef* _Ptr)
    {
        delete((void*)_Ptr, 28u);
    }

    /// <summary>
    /// Same walk as DestroyTreeNodes, for 20-byte nodes, which are deleted directly with no axg
    /// step.
    /// </summary>
    internal static void DestroyTreeNodesAlt(Native.TreeRef* self, Native.TreeAlloc* _Al, Native.TreeNode* _Rootnode)
    {
        if (*((sbyte*)_Rootnode + 13) == 0)
        {
            do
            {
                DestroyTreeNodesAlt(self, _Al, *(Native.TreeNode**)((byte*)_Rootnode + 8));
                Native.TreeNode* node = _Rootnode;
                _Rootnode = *(Native.TreeNode**)_Rootnode;
                delete((void*)node, 20u);
            } while (*((sbyte*)_Rootnode + 13) == 0);
        }
    }

    internal static void DeleteTreeNodeAlt(Native.TreeAlloc* _Al, Native.TreeNode* _Ptr)
    {
        delete((void*)_Ptr, 20u);
    }

    internal static Native.TreeAlloc* AsTreeAllocArg(Native.TreeAlloc* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes both words; every other argument is ignored. InitUnitInitFromZero behaves the same.
    /// </summary>
    internal static Native.UnitInit* InitUnitInitFromOne(Native.UnitInit* self, Native._One_then_variadic_args_t tag, Native.AllocatorRef* _Val1, Native._One_then_variadic_args_t* innerTag, Native.TreeAlloc* allocator)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    internal static Native.TreeEnd* AsTreeEndArg(Native.TreeEnd* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseElectrode(Electrode* _Obj)
    {
    }

    internal static Native.TreeView* AsTreeViewPtr(Native.TreeView* _Val)
    {
        return _Val;
    }

    internal static Native.TreeRef* AsTreeRefPtr(Native.TreeRef* _Val)
    {
        return _Val;
    }

    internal static Native.TreeAlloc* AsTreeAllocPtr(Native.TreeAlloc* _Arg)
    {
        return _Arg;
    }

    internal static Native.UnitInit* InitUnitInitFromZero(Native.UnitInit* self, Native._One_then_variadic_args_t tag, Native.AllocatorRef* _Val1, Native._Zero_then_variadic_args_t* innerTag)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    /// <summary>
    /// Calls cbb on each 12-byte element from _First up to, but not including, _Last. If _Last is
    /// 36 bytes past _First, three elements are processed, and equal pointers process none. _Last
    /// must be reachable from _First in 12-byte steps.
    /// </summary>
    internal static void DestroyIteratorRange(Native.TreeIterator* _First, Native.TreeIterator* _Last, Native.TreeEnd* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cbb(_First);
                _First = (Native.TreeIterator*)(((byte*)_First) + 12);
            } while (_First != _Last);
        }
    }

    internal static void MoveAssignRefPair(Native.ElectrodeRefPair* self, Native.ElectrodeRefPair* _Right)
    {
        *((int*)self) = *((int*)_Right);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *((int*)_Right) = 0;
        *(((int*)_Right) + 1) = 0;
    }

    /// <summary>
    /// Makes the same nonzero check on the second word as the other Free...Buffer helpers.
    /// </summary>
    internal static void FreeUnitCountBuffer(Native.UnitCount* self)
    {
        uint count = (uint)(*(((int*)self) + 1));
        if (count != 0u)
        {
            axg(count);
        }
    }

    /// <summary>
    /// Zeroes only the second word and leaves the first untouched.
    /// </summary>
    internal static void ResetUnitCount(Native.UnitCount* self)
    {
        *(((int*)self) + 1) = 0;
    }

    /// <summary>
    /// Takes the pointer at offset 4 and zeroes that slot, so the record no longer refers to it.
    /// </summary>
    internal static Native.TreeNode* TakeUnitValue(Native.UnitValue* self)
    {
        Native.TreeNode* value = *(Native.TreeNode**)((byte*)self + 4);
        *(((int*)self) + 1) = 0;
        return value;
    }

    internal static int* AsIntPtrRef(int* _Val)
    {
        return _Val;
    }

    internal static void ClearUnitGroup(Native.UnitGroup* self)
    {
        bzm((Native.UnitValue*)self);
    }

    /// <summary>
    /// The entry is 12 bytes: a first word, then a two-word callback context at offset 4. The
    /// context's second word, at entry offset 8, goes to axg when nonzero. The 12-byte block itself
    /// is freed only when _Dealloc is true.
    /// </summary>
    internal static void DestroyUnitEntry(Native.UnitEntry* self, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Dealloc)
    {
        CLI.av.__l2.CallbackContext2* callback = (CLI.av.__l2.CallbackContext2*)((byte*)self + 4);
        uint count = (uint)(*(int*)((byte*)callback + 4));
        if (count != 0u)
        {
            axg(count);
        }

        if (_Dealloc)
        {
            delete((void*)self, 12u);
        }
    }

    internal static void* GetUnitEntryStorage(Native.UnitEntry* self)
    {
        return (void*)((byte*)self + 4);
    }

    internal static void InvokeUnitEntryCallback(Native.UnitEntry* self, int* value)
    {
        InvokeCallback((CLI.av.__l2.CallbackContext2*)((byte*)self + 4), *value);
    }

    /// <summary>
    /// Builds a new entry at _Where through bwc, using this entry's callback context at offset 4.
    /// </summary>
    internal static Native.IoHandle* ConstructUnitEntryAt(Native.UnitEntry* self, void* _Where)
    {
        return (Native.IoHandle*)bwc((Native.UnitEntry*)_Where, (CLI.av.__l2.CallbackContext2*)((byte*)self + 4));
    }

    internal static Native.TreeAllocator* AsUnitView(Native.UnitView* self)
    {
        return (Native.TreeAllocator*)self;
    }

    internal static Native.TreeAlloc* AsUnitPairView(Native.UnitPair* self)
    {
        return (Native.TreeAlloc*)self;
    }

    internal static Native.TreeAlloc* ViewUnitPairAsTreeAlloc(Native.UnitPair* self)
    {
        return (Native.TreeAlloc*)self;
    }

    /// <summary>
    /// Stores a new self-linked head node from CreateTreeHead in the first word.
    /// </summary>
    internal static void InitStringBufferRoot(Native.NodeGuard* self)
    {
        *(Native.TreeNode**)self = CreateTreeHead((Native.TreeAlloc*)self);
    }

    /// <summary>
    /// Calls awj when bzv returns exactly the count held in the second word.
    /// </summary>
    internal static void CheckStringBufferEmpty(Native.NodeGuard* self)
    {
        uint size = (uint)(*(((int*)self) + 1));
        if (bzv(self) == size)
        {
            awj();
        }
    }

    internal static Native.AllocatorRef* ForwardTreeArg(Native.NodeGuard* self, Native.AllocatorRef* argument)
    {
        return argument;
    }

    /// <summary>
    /// Swaps the head pointer and the element count between the two records. No node memory moves.
    /// </summary>
    internal static void SwapStringBuffers(Native.NodeGuard* self, Native.NodeGuard* _Right)
    {
        Native.TreeNode* head = *(Native.TreeNode**)self;
        *((int*)self) = *((int*)_Right);
        *(Native.TreeNode**)_Right = head;
        uint size = (uint)(*(((int*)self) + 1));
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *(((int*)_Right) + 1) = (int)size;
    }

    internal static Native.TreeEnd* AsTreeEndFromTriple(Native.TripleInit* self)
    {
        return (Native.TreeEnd*)self;
    }

    internal static Native.TreeTriple* ResetTreeTriple(Native.TreeTriple* self)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        *(((int*)self) + 2) = 0;
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSentryOk(Native.OutStream.sentry* self)
    {
        return *((byte*)self + 4) != 0;
    }

    /// <summary>
    /// Swaps both words, the electrode pointer and the _Ref_count_base pointer, between the two
    /// pairs.
    /// </summary>
    internal static void SwapRefPairs(Native.ElectrodeRefPair* self, Native.ElectrodeRefPair* _Right)
    {
        Electrode* electrode = *(Electrode**)self;
        *((int*)self) = *((int*)_Right);
        *(Electrode**)_Right = electrode;
        Native._Ref_count_base* refCount = *(Native._Ref_count_base**)((byte*)self + 4);
        *(((int*)self) + 1) = *(((int*)_Right) + 1);
        *(Native._Ref_count_base**)((byte*)_Right + 4) = refCount;
    }

    internal static Native.TreeEnd* AsTreeEndIdentity(Native.TreeEnd* self)
    {
        return self;
    }

    /// <summary>
    /// Clears self's two words, then takes other's two words and zeroes other. Self's old words are
    /// dropped without going to axg.
    /// </summary>
    internal static CLI.av.__l2.CallbackContext2* MoveAssignCallbackContext(CLI.av.__l2.CallbackContext2* self, CLI.av.__l2.CallbackContext2* other)
    {
        *((int*)self) = 0;
        CLI.av.__l2.CallbackContext2* second = (CLI.av.__l2.CallbackContext2*)((byte*)self + 4);
        *((int*)second) = 0;
        *((int*)self) = *((int*)other);
        *((int*)second) = *(((int*)other) + 1);
        *((int*)other) = 0;
        *(((int*)other) + 1) = 0;
        return self;
    }

    internal static void ClearUnitBase(Native.UnitBase* self)
    {
        bzm((Native.UnitValue*)self);
    }

    /// <summary>
    /// Does the same cleanup as DestroyUnitEntry, with the free chosen by bit 0 of flags. self is
    /// returned even when it has been freed.
    /// </summary>
    internal static void* DeleteUnitEntryWithFlag(Native.UnitEntry* self, uint flags)
    {
        CLI.av.__l2.CallbackContext2* callback = (CLI.av.__l2.CallbackContext2*)((byte*)self + 4);
        uint count = (uint)(*(int*)((byte*)callback + 4));
        if (count != 0u)
        {
            axg(count);
        }

        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 12u);
        }

        return self;
    }

    /// <summary>
    /// Runs only the callback context step of DestroyUnitEntry; the entry block stays allocated.
    /// </summary>
    internal static void FreeUnitEntryBuffer(Native.UnitEntry* self)
    {
        CLI.av.__l2.CallbackContext2* callback = (CLI.av.__l2.CallbackContext2*)((byte*)self + 4);
        uint count = (uint)(*(int*)((byte*)callback + 4));
        if (count != 0u)
        {
            axg(count);
        }
    }

    /// <summary>
    /// Zeroes both words; the allocator argument is ignored.
    /// </summary>
    internal static Native.UnitPair* InitUnitPairFromOne(Native.UnitPair* self, Native._One_then_variadic_args_t tag, Native.TreeAlloc* _Val1)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    internal static Native.UnitPair* InitUnitPairZero(Native.UnitPair* self, Native._Zero_then_variadic_args_t tag)
    {
        *((int*)self) = 0;
        *(((int*)self) + 1) = 0;
        return self;
    }

    internal static Native.TreeNode** AsTreeNodePtrPtr(Native.TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static int* AsIntPtrValue(int* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Writes the value through _Ptr; the allocator is not used.
    /// </summary>
    internal static void AssignIntAt(Native.TreeAlloc* allocator, int* _Ptr, int* value)
    {
        *_Ptr = *value;
    }

    internal static void AssignTreeNodePtr(Native.TreeNode** _Obj, Native.TreeNode** source)
    {
        *((int*)_Obj) = *((int*)source);
    }

    internal static Native.TreeNode** AsTreeNodePtrPtrArg(Native.TreeNode** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the new value and returns the one it replaced.
    /// </summary>
    internal static Native.TreeNodeRef* ExchangeTreeNodeRef(Native.TreeNodeRef** _Val, Native.TreeNodeRef** _New_val)
    {
        Native.TreeNodeRef* old = *_Val;
        *_Val = *_New_val;
        return old;
    }

    /// <summary>
    /// The value part starts 16 bytes in. The word 8 bytes past it, at node offset 24, is the
    /// second word of the handle that GetSvAtOffset locates. That word goes to axg when nonzero,
    /// and then the 28-byte node is freed.
    /// </summary>
    internal static void FreeTreeNode(Native.TreeAllocator* _Al, Native.TreeNodeRef* _Ptr)
    {
        Native.TreeHead* head = (Native.TreeHead*)((byte*)_Ptr + 16);
        uint count = (uint)(*(int*)((byte*)head + 8));
        if (count != 0u)
        {
            axg(count);
        }

        delete((void*)_Ptr, 28u);
    }

    internal static void ReleaseTreeNodeRef(Native.TreeNodeRef** _Obj)
    {
    }

    internal static Native.TreeNode* ExchangeTreeNodePtr(Native.TreeNode** _Val, Native.TreeNode** _New_val)
    {
        Native.TreeNode* old = *_Val;
        *_Val = *_New_val;
        return old;
    }

    /// <summary>
    /// Frees a 20-byte node with no axg step.
    /// </summary>
    internal static void DeleteTreeNodeBlock(Native.TreeAlloc* _Al, Native.TreeNode* _Ptr)
    {
        delete((void*)_Ptr, 20u);
    }

    internal static void ReleaseTreeNodePtr(Native.TreeNode** _Obj)
    {
    }

    internal static Native.AllocatorRef* AsTreeArgPtr(Native.AllocatorRef* _Arg)
    {
        return _Arg;
    }

    internal static Native._One_then_variadic_args_t* AsOneInitPtr(Native._One_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    internal static Native.AllocatorRef* AsTreeArgument(Native.AllocatorRef* _Arg)
    {
        return _Arg;
    }

    internal static Native.TreeIterator* AsIteratorArgument(Native.TreeIterator* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Single-element form of DestroyIteratorRange; end is not used.
    /// </summary>
    internal static void DestroyIterator(Native.TreeEnd* end, Native.TreeIterator* _Ptr)
    {
        cbb(_Ptr);
    }

    /// <summary>
    /// Gets one node from cas and points all three of its links at itself, which is the empty-tree
    /// state. Byte 13 is set to 1 as the marker the tree walks and IsKeyInRange use to stop at the
    /// head. Byte 12 is also set to 1.
    /// </summary>
    internal static Native.TreeNode* CreateTreeHead(Native.TreeAlloc* _Al)
    {
        Native.TreeNode* node = cas(_Al, 1u);
        *(Native.TreeNode**)node = node;
        *(Native.TreeNode**)((byte*)node + 4) = node;
        *(Native.TreeNode**)((byte*)node + 8) = node;
        *((sbyte*)node + 12) = 1;
        *((sbyte*)node + 13) = 1;
        return node;
    }

    /// <summary>
    /// Works like ExchangeTreeNodePtr, but the new value arrives through a void pointer.
    /// </summary>
    internal static Native.TreeNode* ExchangeTreeNodeVoidPtr(Native.TreeNode** _Val, void** _New_val)
    {
        Native.TreeNode* old = *_Val;
        *(void**)_Val = *_New_val;
        return old;
    }

    internal static void ReleaseIntPtr(Native.TreeAlloc* allocator, int* _Ptr)
    {
    }

    internal static CLI.av.__l2.CallbackContext2* AsCallbackContextArg(CLI.av.__l2.CallbackContext2* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reads the int through the pointer and runs InvokeCallback with it, so exceptions are caught
    /// there.
    /// </summary>
    internal static void InvokeCallbackWithArg(CLI.av.__l2.CallbackContext2* _Obj, int* _Arg1)
    {
        InvokeCallback(_Obj, *_Arg1);
    }
}
