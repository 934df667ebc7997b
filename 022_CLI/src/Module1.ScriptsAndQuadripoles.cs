/*
 * Helpers for several native containers and handles used by the script and sequence code: a linked
 * tree of 28-byte nodes with a self-linked head, a map header that owns one head node, vectors of
 * 28-byte quadripole elements, callback slots and boxes, shared and weak script pointers, and
 * tick/second conversions. Pointer fields are read and written as 32-bit ints at fixed byte
 * offsets, so these helpers assume 4-byte pointers and the layouts shown in each method. Ownership
 * moves by copying two words into the target and zeroing the source, and every release helper here
 * skips its call when the stored pointer is zero, so releasing a moved-from object does nothing.
 * Callback slots hold a handle to a managed Action<int> in their first word and a counter pointer
 * in their second; invoking one resolves the action, runs it with an int, and writes any exception
 * to the console. Quadripole vectors keep begin, end and capacity pointers, and their elements are
 * copied as raw bytes with memmove.
 */
using System;
using System.Runtime.InteropServices;
using Native;

internal partial class Module1
{
    /// <summary>
    /// Only self is written: both 32-bit words become zero, and the tag, allocator and tag-source
    /// arguments are ignored, so the header starts empty whatever allocator is passed.
    /// </summary>
    internal unsafe static VectorHeader* InitVectorHeader(VectorHeader* self, _One_then_variadic_args_t tag, AllocatorRef* _Val1, _One_then_variadic_args_t* tagSource, Allocator3* allocator)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged; this and the other identity and view helpers below keep call
    /// sites typed without changing the address.
    /// </summary>
    internal unsafe static TreeHeader* ForwardTreeHeader(TreeHeader* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The list keeps its storage pointer in the second word and passes the first word to cia
    /// alongside it.
    /// </summary>
    internal unsafe static void ReleaseListStorage(ListHeader* self)
    {
        uint storage = (uint)(*(int*)((nint)self + 4));
        // A zero storage word means nothing is attached, so cia is not called.
        if (storage != 0u)
        {
            cia(storage, (*(int*)self));
        }
    }

    /// <summary>
    /// Zeroes the same word that ReleaseListStorage tests, so a later release skips cia; the first
    /// word is left as it was.
    /// </summary>
    internal unsafe static void ClearListSize(ListHeader* self)
    {
        (*(int*)((nint)self + 4)) = 0;
    }

    /// <summary>
    /// The container is 12 bytes: a leading word, then a two-word pair at offset 4 whose second
    /// word (byte 8) holds a counter pointer. A nonzero counter is passed to axg, and the block
    /// goes to delete only when _Dealloc is true, so one routine serves both in-place teardown and
    /// teardown with free.
    /// </summary>
    internal unsafe static void ReleaseContainer(ContainerBase* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        CLI.bd.__l2.NodePair* pair = (CLI.bd.__l2.NodePair*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)pair + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if (_Dealloc)
        {
            delete((void*)self, 12u);
        }
    }

    /// <summary>
    /// The embedded pair at offset 4 is the same one AssignContainerCount and
    /// EmplaceContainerIterator hand on.
    /// </summary>
    internal unsafe static void* ContainerDataPointer(ContainerBase* self)
    {
        return (void*)((nint)self + 4);
    }

    internal unsafe static void AssignContainerCount(ContainerBase* self, int* count)
    {
        chc((CLI.bd.__l2.NodePair*)((nint)self + 4), (*count));
    }

    internal unsafe static IoHandle* EmplaceContainerIterator(ContainerBase* self, void* _Where)
    {
        // _Where is the destination memory; cik receives it together with this container's
        // embedded pair, and the result is returned as an IoHandle.
        return (IoHandle*)cik((ContainerBase*)_Where, (CLI.bd.__l2.NodePair*)((nint)self + 4));
    }

    internal unsafe static Allocator3* HolderAsAllocator(AllocatorHolder* self)
    {
        return (Allocator3*)self;
    }

    internal unsafe static Allocator3* AsAllocatorView(AllocatorHolder* self)
    {
        return (Allocator3*)self;
    }

    internal unsafe static AllocatorRef* PassThroughAllocator(AllocatorBase* self, AllocatorRef* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Transfers both words of source into self and zeroes source, so only one pair refers to the
    /// counter afterwards and a release on the emptied source finds zero. Example: source {A, C}
    /// gives self {A, C} and source {0, 0}.
    /// </summary>
    internal unsafe static CLI.bd.__l2.NodePair* MoveNodePair(CLI.bd.__l2.NodePair* self, CLI.bd.__l2.NodePair* source)
    {
        (*(int*)self) = 0;
        CLI.bd.__l2.NodePair* second = (CLI.bd.__l2.NodePair*)((nint)self + 4);
        (*(int*)second) = 0;
        (*(int*)self) = (*(int*)source);
        (*(int*)second) = (*(int*)((nint)source + 4));
        (*(int*)source) = 0;
        (*(int*)((nint)source + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Same release step as ReleaseContainer, but deletion is chosen by bit 0 of flags: flags 1 or
    /// 3 free the 12 bytes, 0 or 2 do not. Self is returned either way.
    /// </summary>
    internal unsafe static void* DestroyContainer(ContainerBase* self, uint flags)
    {
        CLI.bd.__l2.NodePair* pair = (CLI.bd.__l2.NodePair*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)pair + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 12u);
        }
        return (void*)self;
    }

    /// <summary>
    /// Releases the counter but never deletes the container, for objects whose memory is owned
    /// elsewhere.
    /// </summary>
    internal unsafe static void ReleaseContainerStorage(ContainerBase* self)
    {
        CLI.bd.__l2.NodePair* pair = (CLI.bd.__l2.NodePair*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)pair + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    /// <summary>
    /// Zeroes both words; the tag and allocator arguments are not used.
    /// </summary>
    internal unsafe static AllocatorHolder* InitAllocatorHolder(AllocatorHolder* self, _One_then_variadic_args_t tag, Allocator3* _Val1)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Stores the new node pointer and returns the previous one, so the caller takes over the
    /// displaced node. Example: *_Val = N1, *_New_val = N2 leaves *_Val = N2 and returns N1.
    /// </summary>
    internal unsafe static TreeNodePtr* ExchangeNodePointer(TreeNodePtr** _Val, TreeNodePtr** _New_val)
    {
        int previous = (*(int*)_Val);
        (*(int*)_Val) = (*(int*)_New_val);
        return (TreeNodePtr*)previous;
    }

    /// <summary>
    /// A tree node is 28 bytes; its value starts at offset 16 and the buffer inside that value at
    /// offset 20, which is reset before the whole node goes to delete. The allocator argument is
    /// not used.
    /// </summary>
    internal unsafe static void FreeTreeNode(Allocator3* _Al, TreeNodePtr* _Ptr)
    {
        NodeBase* value = (NodeBase*)((nint)_Ptr + 16);
        NativeBuffer* buffer = (NativeBuffer*)((nint)value + 4);
        ResetStringBuffer((NodeGuard*)buffer);
        delete((void*)_Ptr, 28u);
    }

    internal unsafe static void ReleaseNodeSlot(TreeNodePtr** _Obj)
    {
    }

    /// <summary>
    /// Makes one node its own neighbour in all three link words and sets both flag bytes, at
    /// offsets 12 and 13, to 1.
    /// </summary>
    internal unsafe static TreeNodePtr* CreateTreeHead(Allocator3* _Al)
    {
        TreeNodePtr* head = AllocateTreeNodes(_Al, 1u);
        (*(int*)head) = (int)head;
        (*(int*)((nint)head + 4)) = (int)head;
        (*(int*)((nint)head + 8)) = (int)head;
        (*(sbyte*)((nint)head + 12)) = 1;
        (*(sbyte*)((nint)head + 13)) = 1;
        return head;
    }

    internal unsafe static CLI.bd.__l2.NodePair* IdentityNodePair(CLI.bd.__l2.NodePair* _Val)
    {
        return _Val;
    }

    internal unsafe static void AssignNodePairCount(CLI.bd.__l2.NodePair* _Obj, int* _Arg1)
    {
        chc(_Obj, (*_Arg1));
    }

    internal unsafe static CLI.bd.__l2.NodePair* IdentityNodePairRef(CLI.bd.__l2.NodePair* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TreeHeader* AsTreeHeaderView(AllocatorBase* self)
    {
        return (TreeHeader*)self;
    }

    internal unsafe static AllocatorRef* AsAllocatorBase(AllocatorBase* self)
    {
        return (AllocatorRef*)self;
    }

    internal unsafe static NodeBase* IdentityNodeBase(NodeBase* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyNodeBase(Allocator3* allocator, NodeBase* _Ptr)
    {
        NativeBuffer* buffer = (NativeBuffer*)((nint)_Ptr + 4);
        ResetStringBuffer((NodeGuard*)buffer);
    }

    internal unsafe static TreeNodePtr* CreateNodeFromBase(AllocatorBase* self, NodeBase* _Val)
    {
        return CreateTreeNodeFromBase(self, _Val);
    }

    internal unsafe static void AssignNodeHead(TreeNodePtr** _Obj, TreeNodePtr** source)
    {
        (*(int*)_Obj) = (*(int*)source);
    }

    internal unsafe static CLI.bd.__l2.NodePair* IdentityPair(CLI.bd.__l2.NodePair* _Arg)
    {
        return _Arg;
    }

    internal unsafe static TreeHeader* IdentityTreeHeaderRef(TreeHeader* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The links record holds a tree header, an allocator and a root node in its three words; when
    /// the header word is zero no tree was attached and no erase is attempted.
    /// </summary>
    internal unsafe static void ReleaseTreeLinks(TreeHeader.TreeLinks* self)
    {
        uint header = (uint)(*(int*)self);
        if (header != 0u)
        {
            EraseTreeSubtree((TreeHeader*)header, (Allocator3*)(*(int*)((nint)self + 4)), (TreeNodePtr*)(*(int*)((nint)self + 8)));
        }
    }

    internal unsafe static AllocatorRef* AsAllocatorFromVector(VectorHeader* self)
    {
        return (AllocatorRef*)self;
    }

    internal unsafe static TreeHeader* InitTreeHeader(TreeHeader* self)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Shared by the tree allocation paths; the count limit and the size thresholds below decide
    /// which allocation call is made.
    /// </summary>
    internal unsafe static TreeNodePtr* AllocateTreeNodes(Allocator3* self, uint _Count)
    {
        // For any count up to 153,391,689, the byte count below is at most 153,391,689 × 28 =
        // 4,294,967,292, which fits in 32 bits; larger counts go to avx first.
        if (_Count > 153391689u)
        {
            avx();
        }
        uint bytes = _Count * 28u;
        void* memory;
        // Zero bytes yield null, 4096 bytes or more go to bls, smaller sizes to @new. Example: 146
        // nodes are 4,088 bytes and use @new, 147 nodes are 4,116 bytes and use bls.
        if (bytes == 0u)
        {
            memory = null;
        }
        else if (bytes >= 4096u)
        {
            memory = bls(bytes);
        }
        else
        {
            memory = @new(bytes);
        }
        return (TreeNodePtr*)memory;
    }

    /// <summary>
    /// The value's buffer at offset 4 is reset first; the 12-byte value itself is deleted only when
    /// bit 0 of flags is set, and self is returned either way.
    /// </summary>
    internal unsafe static void* DestroyNodeBaseWithFree(NodeBase* self, uint flags)
    {
        NativeBuffer* buffer = (NativeBuffer*)((nint)self + 4);
        ResetStringBuffer((NodeGuard*)buffer);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 12u);
        }
        return (void*)self;
    }

    /// <summary>
    /// Resets the buffer but never frees the value, for values embedded in a larger node.
    /// </summary>
    internal unsafe static void DestroyNodeBaseOnly(NodeBase* self)
    {
        NativeBuffer* buffer = (NativeBuffer*)((nint)self + 4);
        ResetStringBuffer((NodeGuard*)buffer);
    }

    /// <summary>
    /// The allocator word at offset 0 of self is read and passed to ckk together with self and the
    /// value the new node is built from.
    /// </summary>
    internal unsafe static TreeNodePtr* CreateTreeNodeFromBase(AllocatorBase* self, NodeBase* value)
    {
        int allocator = (*(int*)self);
        return ckk((Allocator3*)self, allocator, value);
    }

    internal unsafe static TreeNodePtr** IdentityNodeSlot(TreeNodePtr** _Val)
    {
        return _Val;
    }

    internal unsafe static TreeNodePtr** IdentityNodeSlotRef(TreeNodePtr** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Recurses into the link at offset 8 and loops along the link at offset 0, so recursion depth
    /// follows only the offset-8 chains. A root whose byte 13 is nonzero, such as the head from
    /// CreateTreeHead, ends the walk at once.
    /// </summary>
    internal unsafe static void EraseTreeSubtree(TreeHeader* self, Allocator3* _Al, TreeNodePtr* _Rootnode)
    {
        if ((*(sbyte*)((nint)_Rootnode + 13)) == 0)
        {
            do
            {
                EraseTreeSubtree(self, _Al, (TreeNodePtr*)(*(int*)((nint)_Rootnode + 8)));
                TreeNodePtr* node = _Rootnode;
                // The next node is read before FreeTreeNode releases the current one, because the
                // node's memory cannot be read after that call.
                _Rootnode = (TreeNodePtr*)(*(int*)_Rootnode);
                FreeTreeNode(_Al, node);
            } while ((*(sbyte*)((nint)_Rootnode + 13)) == 0);
        }
    }

    /// <summary>
    /// Applies the same count limit as AllocateTreeNodes and returns the byte size; example: 10
    /// nodes give 280 bytes.
    /// </summary>
    internal static uint ComputeNodeBytes(uint _Count)
    {
        if (_Count > 153391689u)
        {
            avx();
        }
        return _Count * 28u;
    }

    internal unsafe static NodeBase* IdentityNodeBaseRef(NodeBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty: no node is unlinked or freed here.
    /// </summary>
    internal unsafe static void NoOpTreeNodeErase(TreeHeader* self, TreeNodePtr* _Ptr)
    {
    }

    internal unsafe static void AssignNodeSlot(TreeNodePtr** _Obj, TreeNodePtr** source)
    {
        (*(int*)_Obj) = (*(int*)source);
    }

    /// <summary>
    /// The second word holds the map's head node; when nonzero it goes to delete as one 28-byte
    /// node, the size AllocateTreeNodes uses for a single node.
    /// </summary>
    internal unsafe static void ReleaseMapStorage(MapHeader* self)
    {
        uint head = (uint)(*(int*)((nint)self + 4));
        if (head != 0u)
        {
            delete((void*)head, 28u);
        }
    }

    /// <summary>
    /// The head word is cleared before allocating, so if allocation does not return the header
    /// holds zero rather than the old pointer. The new node comes from the allocator stored in the
    /// first word, and its link and flag fields are not set here.
    /// </summary>
    internal unsafe static void ResetMapStorage(MapHeader* self)
    {
        (*(int*)((nint)self + 4)) = 0;
        int allocator = (*(int*)self);
        (*(int*)((nint)self + 4)) = (int)AllocateTreeNodes((Allocator3*)allocator, 1u);
    }

    /// <summary>
    /// Hands the head node to the caller and leaves zero behind, so a later ReleaseMapStorage on
    /// this header deletes nothing.
    /// </summary>
    internal unsafe static TreeNodePtr* TakeMapStorage(MapHeader* self)
    {
        int head = (*(int*)((nint)self + 4));
        (*(int*)((nint)self + 4)) = 0;
        return (TreeNodePtr*)head;
    }

    /// <summary>
    /// The allocator stored in word 0 is the one ResetMapStorage reads when it allocates the head.
    /// </summary>
    internal unsafe static MapHeader* InitMapHeader(MapHeader* self, Allocator3* _Al_)
    {
        (*(int*)self) = (int)_Al_;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    internal unsafe static TreeNodePtr** IdentityNodeSlotPtr(TreeNodePtr** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeNodePointer, with the new value read through a void** slot.
    /// </summary>
    internal unsafe static TreeNodePtr* ExchangeNodeSlot(TreeNodePtr** _Val, void** _New_val)
    {
        int previous = (*(int*)_Val);
        (*(int*)_Val) = (*(int*)_New_val);
        return (TreeNodePtr*)previous;
    }

    /// <summary>
    /// Returns _Where unchanged; size and tag only select the overload, so construction happens in
    /// memory the caller already holds.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where, ap.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// The 64-bit tick count is divided by 10,000,000 with integer division, which truncates toward
    /// zero: 25,000,000 gives 2 and -15,000,000 gives -1.
    /// </summary>
    internal unsafe static long ClockToSeconds(Native.chrono.ClockTime* _Time)
    {
        return (*(long*)_Time) / 10000000L;
    }

    /// <summary>
    /// Same truncating conversion as ClockToSeconds, written into the duration, which is returned
    /// for chaining.
    /// </summary>
    internal unsafe static Native.chrono.DurationSeconds* SetSecondsFromTicks(Native.chrono.DurationSeconds* self, Native.chrono.DurationTicks* _Dur)
    {
        (*(long*)self) = (*(long*)_Dur) / 10000000L;
        return self;
    }

    internal unsafe static Native.chrono.DurationSeconds* SetSecondsValue(Native.chrono.DurationSeconds* self, long* _Val)
    {
        (*(long*)self) = (*_Val);
        return self;
    }

    internal unsafe static long GetSecondsValue(Native.chrono.DurationSeconds* self)
    {
        return (*(long*)self);
    }

    internal unsafe static long GetTicksValue(Native.chrono.DurationTicks* self)
    {
        return (*(long*)self);
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, ar.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, n.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// The slot's first word is a handle to a managed Action&lt;int&gt;. A null action is skipped,
    /// and any exception raised while resolving or running the action is written to the console, so
    /// it does not leave this method.
    /// </summary>
    internal unsafe static void InvokeCallbackSafely(CLI.ax.__l2.CallbackSlot* self, int value)
    {
        try
        {
            CLI.CallbackContextAction* context = (CLI.CallbackContextAction*)(*(int*)self);
            Action<int> callback = GetActionFromHandle((ActionHandle*)context);
            if (callback != null)
            {
                callback(value);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error in callback: {0}", ex.Message);
        }
    }

    /// <summary>
    /// The counter pointer sits in the slot's second word; zero means nothing to release.
    /// </summary>
    internal unsafe static void ReleaseCallbackSlot(CLI.ax.__l2.CallbackSlot* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    internal unsafe static CLI.ax.__l2.CallbackSlot* IdentityCallbackSlot(CLI.ax.__l2.CallbackSlot* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The result of clm, built over self from _Val, is stored in the holder's word at offset 36.
    /// </summary>
    internal unsafe static void AssignCallbackSlot(FwHolder* self, CLI.ax.__l2.CallbackSlot* _Val)
    {
        (*(int*)((nint)self + 36)) = (int)clm((CallbackBox*)self, _Val);
    }

    /// <summary>
    /// Every slot is reported valid; no field of _Arg is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsCallbackValid(CLI.ax.__l2.CallbackSlot* _Arg)
    {
        return true;
    }

    /// <summary>
    /// A callback box is 12 bytes with its slot at offset 4, so the slot's counter is at byte 8;
    /// the box goes to delete only when _Dealloc is true.
    /// </summary>
    internal unsafe static void ReleaseCallbackBox(CallbackBox* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        CLI.ax.__l2.CallbackSlot* slot = (CLI.ax.__l2.CallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if (_Dealloc)
        {
            delete((void*)self, 12u);
        }
    }

    internal unsafe static void* CallbackBoxData(CallbackBox* self)
    {
        return (void*)((nint)self + 4);
    }

    /// <summary>
    /// Runs the slot embedded at offset 4 with the dereferenced value, through the same exception
    /// handling as InvokeCallbackSafely.
    /// </summary>
    internal unsafe static void InvokeCallbackBox(CallbackBox* self, int* value)
    {
        InvokeCallbackSafely((CLI.ax.__l2.CallbackSlot*)((nint)self + 4), (*value));
    }

    /// <summary>
    /// clm builds a box at _Where from this box's slot, and the result is returned as an IoHandle.
    /// </summary>
    internal unsafe static IoHandle* EmplaceCallbackBox(CallbackBox* self, void* _Where)
    {
        return (IoHandle*)clm((CallbackBox*)_Where, (CLI.ax.__l2.CallbackSlot*)((nint)self + 4));
    }

    /// <summary>
    /// Same two-word move as MoveNodePair: the counter ends up with self and source is left zeroed.
    /// </summary>
    internal unsafe static CLI.ax.__l2.CallbackSlot* MoveCallbackSlot(CLI.ax.__l2.CallbackSlot* self, CLI.ax.__l2.CallbackSlot* source)
    {
        (*(int*)self) = 0;
        CLI.ax.__l2.CallbackSlot* second = (CLI.ax.__l2.CallbackSlot*)((nint)self + 4);
        (*(int*)second) = 0;
        (*(int*)self) = (*(int*)source);
        (*(int*)second) = (*(int*)((nint)source + 4));
        (*(int*)source) = 0;
        (*(int*)((nint)source + 4)) = 0;
        return self;
    }

    /// <summary>
    /// Bit 0 of flags decides whether the 12-byte box is deleted after its counter is released.
    /// </summary>
    internal unsafe static void* DestroyCallbackBox(CallbackBox* self, uint flags)
    {
        CLI.ax.__l2.CallbackSlot* slot = (CLI.ax.__l2.CallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 12u);
        }
        return (void*)self;
    }

    internal unsafe static void ReleaseCallbackBoxStorage(CallbackBox* self)
    {
        CLI.ax.__l2.CallbackSlot* slot = (CLI.ax.__l2.CallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    internal unsafe static CLI.ax.__l2.CallbackSlot* IdentityCallbackSlotRef(CLI.ax.__l2.CallbackSlot* _Val)
    {
        return _Val;
    }

    internal unsafe static void InvokeCallbackSlotValue(CLI.ax.__l2.CallbackSlot* _Obj, int* _Arg1)
    {
        InvokeCallbackSafely(_Obj, (*_Arg1));
    }

    internal unsafe static CLI.ax.__l2.CallbackSlot* IdentityCallbackSlotCopy(CLI.ax.__l2.CallbackSlot* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CLI.ax.__l2.CallbackSlot* IdentityCallbackSlotAlt(CLI.ax.__l2.CallbackSlot* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, ai.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, s.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Zeroes both words; DestroyMonitoring and ReleaseMonitoringCounter later read the second as a
    /// counter pointer.
    /// </summary>
    internal unsafe static ScriptMonitoring* InitMonitoring(ScriptMonitoring* self)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    internal unsafe static SharedPointer* ResetSharedPointer(SharedPointer* self)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    internal unsafe static WeakPointer* ResetWeakPointer(WeakPointer* self)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        return self;
    }

    /// <summary>
    /// The first word of a shared pointer is the script; the second, at offset 4, is its
    /// reference-count block.
    /// </summary>
    internal unsafe static TScript* GetSharedScript(SharedPointer* self)
    {
        return (TScript*)(*(int*)self);
    }

    /// <summary>
    /// The byte string's address is passed to bue as a raw sbyte pointer, and the stream is
    /// returned so writes can be chained.
    /// </summary>
    internal unsafe static MTostream* WriteByteString(MTostream* _Os, c.ByteString* _Val)
    {
        bue((OutStream*)_Os, (sbyte*)_Val);
        return _Os;
    }

    internal unsafe static void ReleaseSharedCounter(SharedPointer* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    /// <summary>
    /// A monitoring object is 8 bytes; its counter in the second word goes to axg when nonzero, and
    /// bit 0 of flags decides whether the 8 bytes go to delete.
    /// </summary>
    internal unsafe static void* DestroyMonitoring(ScriptMonitoring* self, uint flags)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 8u);
        }
        return (void*)self;
    }

    internal unsafe static void ReleaseMonitoringCounter(ScriptMonitoring* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    internal unsafe static TScript* IdentityScript(TScript* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Both words are overwritten without releasing what they held, so a caller that already owned
    /// a reference releases it before this call.
    /// </summary>
    internal unsafe static void AssignSharedPointer(SharedPointer* self, TScript* _Px, _Ref_count_base* _Rx)
    {
        (*(int*)self) = (int)_Px;
        (*(int*)((nint)self + 4)) = (int)_Rx;
    }

    internal unsafe static SharedPointer* IdentitySharedPointer(SharedPointer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The holder's script is embedded at offset 12 and handed to cnb in place; the holder's memory
    /// is not freed here.
    /// </summary>
    internal unsafe static void DestroyScriptHolder(ScriptHolder* self)
    {
        cnb((TScript*)((nint)self + 12));
    }

    internal unsafe static void ReleaseWeakCounter(WeakPointer* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    internal unsafe static TScript* GetWeakScript(WeakPointer* self)
    {
        return (TScript*)(*(int*)self);
    }

    /// <summary>
    /// Shared and weak pointers have the same two-word layout, so swapping delegates to
    /// SwapWeakPointers.
    /// </summary>
    internal unsafe static void SwapSharedPointers(SharedPointer* self, SharedPointer* _Other)
    {
        SwapWeakPointers((WeakPointer*)self, (WeakPointer*)_Other);
    }

    /// <summary>
    /// After the move _Right holds zeros, so releasing it does nothing and the counter keeps one
    /// owner.
    /// </summary>
    internal unsafe static SharedPointer* MoveSharedPointer(SharedPointer* self, SharedPointer* _Right)
    {
        (*(int*)self) = (*(int*)_Right);
        (*(int*)((nint)self + 4)) = (*(int*)((nint)_Right + 4));
        (*(int*)_Right) = 0;
        (*(int*)((nint)_Right + 4)) = 0;
        return self;
    }

    internal unsafe static void DestroyScriptHandle(TScript* _Obj)
    {
        dny(_Obj);
    }

    internal unsafe static void FinalizeScript(TScript* _Obj)
    {
        cnb(_Obj);
    }

    internal unsafe static void MoveWeakPointer(WeakPointer* self, WeakPointer* _Right)
    {
        (*(int*)self) = (*(int*)_Right);
        (*(int*)((nint)self + 4)) = (*(int*)((nint)_Right + 4));
        (*(int*)_Right) = 0;
        (*(int*)((nint)_Right + 4)) = 0;
    }

    /// <summary>
    /// Exchanges the script words, then the counter words, through one temporary each. Example:
    /// self {S1, C1} and _Right {S2, C2} become {S2, C2} and {S1, C1}.
    /// </summary>
    internal unsafe static void SwapWeakPointers(WeakPointer* self, WeakPointer* _Right)
    {
        TScript* script = (TScript*)(*(int*)self);
        (*(int*)self) = (*(int*)_Right);
        (*(int*)_Right) = (int)script;
        _Ref_count_base* counter = (_Ref_count_base*)(*(int*)((nint)self + 4));
        (*(int*)((nint)self + 4)) = (*(int*)((nint)_Right + 4));
        (*(int*)((nint)_Right + 4)) = (int)counter;
    }

    /// <summary>
    /// A script object is 72 bytes; cnb runs on it in place first, and only when bit 0 of flags is
    /// set is the memory handed to delete.
    /// </summary>
    internal unsafe static void* DestroyScriptWithFree(TScript* self, uint flags)
    {
        cnb(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 72u);
        }
        return (void*)self;
    }

    internal unsafe static void SwapScriptPointers(TScript** _Left, TScript** _Right)
    {
        TScript* script = (TScript*)(*(int*)_Left);
        (*(int*)_Left) = (*(int*)_Right);
        (*(int*)_Right) = (int)script;
    }

    internal unsafe static void DestroyConfigAllocator(ConfigAllocator* self)
    {
        cnh(self);
    }

    internal unsafe static void DestroyScriptAllocator(ScriptAllocator* self)
    {
        cni(self);
    }

    internal unsafe static void DestroyCommandAllocator(CommandAllocator* self)
    {
        cnj(self);
    }

    internal unsafe static TScript** IdentityScriptSlot(TScript** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty: no per-element work is done for the range, and the allocator is unused.
    /// </summary>
    internal unsafe static void DestroyFullwaveConfigRange(TScript.TFullwaveConfig* _First, TScript.TFullwaveConfig* _Last, ConfigAllocatorBase* _Al)
    {
    }

    internal unsafe static void DestroyScriptCommandRange(TScript.TScriptCmd* _First, TScript.TScriptCmd* _Last, CommandAllocatorBase* _Al)
    {
    }

    internal unsafe static ConfigAllocatorBase* AsConfigAllocatorBase(ConfigAllocator* self)
    {
        return (ConfigAllocatorBase*)self;
    }

    internal unsafe static ScriptAllocatorBase* AsScriptAllocatorBase(ScriptAllocator* self)
    {
        return (ScriptAllocatorBase*)self;
    }

    internal unsafe static CommandAllocatorBase* AsCommandAllocatorBase(CommandAllocator* self)
    {
        return (CommandAllocatorBase*)self;
    }

    internal unsafe static TScript.TSeqDataFilename* IdentitySeqDataFilename(TScript.TSeqDataFilename* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static ConfigAllocatorBase* AsConfigAllocatorView(ConfigAllocatorView* self)
    {
        return (ConfigAllocatorBase*)self;
    }

    internal unsafe static ScriptAllocatorBase* AsScriptAllocatorView(ScriptAllocatorView* self)
    {
        return (ScriptAllocatorBase*)self;
    }

    internal unsafe static CommandAllocatorBase* AsCommandAllocatorView(CommandAllocatorView* self)
    {
        return (CommandAllocatorBase*)self;
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, q.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal unsafe static void InvokeValueCallback(CLI.ay.__l2.ValueCallbackSlot* self, int value)
    {
        try
        {
            CLI.CallbackContextAction* context = (CLI.CallbackContextAction*)(*(int*)self);
            Action<int> callback = GetActionFromHandle((ActionHandle*)context);
            if (callback != null)
            {
                callback(value);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error in callback: {0}", ex.Message);
        }
    }

    internal unsafe static void ReleaseValueCallbackSlot(CLI.ay.__l2.ValueCallbackSlot* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    /// <summary>
    /// Begin is word 0 and end is word 4 over 28-byte elements; the count is the byte distance
    /// divided by 28, and any _Pos at or past it calls cou. Example: begin 1000, end 1084 gives 3
    /// elements, so _Pos 2 yields 1056 and _Pos 3 calls cou.
    /// </summary>
    internal unsafe static Sequence.TQuadripole* GetQuadripoleAt(QuadripoleRange* self, uint _Pos)
    {
        int first = (*(int*)self);
        if ((uint)(((*(int*)((nint)self + 4)) - first) / 28) <= _Pos)
        {
            cou();
        }
        return (Sequence.TQuadripole*)((int)(_Pos * 28u) + first);
    }

    /// <summary>
    /// Example: begin 1000 and end 1140 give 140 / 28 = 5 elements.
    /// </summary>
    internal unsafe static uint GetQuadripoleCount(QuadripoleRange* self)
    {
        return (uint)(((*(int*)((nint)self + 4)) - (*(int*)self)) / 28);
    }

    internal unsafe static Sequence.TQuadripole* GetQuadripoleEnd(QuadripoleRange* self)
    {
        return (Sequence.TQuadripole*)(*(int*)((nint)self + 4));
    }

    internal unsafe static Sequence.TQuadripole* GetQuadripoleBegin(QuadripoleRange* self)
    {
        return (Sequence.TQuadripole*)(*(int*)self);
    }

    internal unsafe static void ClearQuadripoleVector(QuadripoleRange* self)
    {
        cov(self);
    }

    /// <summary>
    /// Self starts with begin, end and capacity all zero; cor then receives _Right's element count
    /// and pointers to _Right's begin and end words. Example: a source spanning 140 bytes passes a
    /// count of 5.
    /// </summary>
    internal unsafe static QuadripoleRange* CopyQuadripoleVector(QuadripoleRange* self, QuadripoleRange* _Right)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        (*(int*)((nint)self + 8)) = 0;
        QuadripoleRange* last = (QuadripoleRange*)((nint)_Right + 4);
        cor(self, (uint)(((*(int*)last) - (*(int*)_Right)) / 28), (Sequence.TQuadripole**)_Right, (Sequence.TQuadripole**)last);
        return self;
    }

    /// <summary>
    /// A sequence is 192 bytes; dpl runs on it in place, and bit 0 of flags decides whether the
    /// memory is then deleted.
    /// </summary>
    internal unsafe static void* DestroySequence(Sequence* self, uint flags)
    {
        dpl(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 192u);
        }
        return (void*)self;
    }

    internal unsafe static CLI.ay.__l2.ValueCallbackSlot* IdentityValueCallbackSlot(CLI.ay.__l2.ValueCallbackSlot* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The coy result is stored at offset 36 of the holder, as AssignCallbackSlot does for the
    /// other slot type.
    /// </summary>
    internal unsafe static void AssignValueCallbackSlot(FwHolder* self, CLI.ay.__l2.ValueCallbackSlot* _Val)
    {
        (*(int*)((nint)self + 36)) = (int)coy((QuadVectorHolder*)self, _Val);
    }

    internal unsafe static Sequence.TQuadripole* IdentityQuadripole(Sequence.TQuadripole* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// All three words start at zero, giving an empty vector with no storage; the tag and allocator
    /// are unused.
    /// </summary>
    internal unsafe static QuadVectorBase* InitQuadVectorBase(QuadVectorBase* self, _One_then_variadic_args_t tag, QuadAllocator* _Val1)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        (*(int*)((nint)self + 8)) = 0;
        return self;
    }

    internal unsafe static QuadAllocator* IdentityQuadAllocator(QuadAllocator* self, QuadAllocator* _Al)
    {
        return self;
    }

    internal unsafe static QuadAllocator* AsQuadAllocator(QuadripoleRange* self)
    {
        return (QuadAllocator*)self;
    }

    /// <summary>
    /// Returns self; nothing is copied from source.
    /// </summary>
    internal unsafe static QuadAllocator* AssignQuadAllocator(QuadAllocator* self, QuadAllocator* source)
    {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsValueCallbackValid(CLI.ay.__l2.ValueCallbackSlot* _Arg)
    {
        return true;
    }

    internal unsafe static QuadAllocator* IdentityQuadAllocatorRef(QuadAllocator* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Sequence.TQuadripole** IdentityQuadripoleSlot(Sequence.TQuadripole** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Elements are copied as raw bytes through MoveQuadripoleRange, and the returned end is
    /// recomputed from the element count: 84 bytes between _First and _Last is 3 elements, so the
    /// result is _Dest + 84. The allocator is not used.
    /// </summary>
    internal unsafe static Sequence.TQuadripole* CopyQuadripoleRange(Sequence.TQuadripole* _First, Sequence.TQuadripole* _Last, Sequence.TQuadripole* _Dest, QuadAllocator* _Al)
    {
        MoveQuadripoleRange(_First, _Last, _Dest);
        return (Sequence.TQuadripole*)(((nint)_Last - (nint)_First) / 28 * 28 + (nint)_Dest);
    }

    internal unsafe static Sequence.TQuadripole* GetQuadripoleFromSlot(Sequence.TQuadripole** _It)
    {
        return (Sequence.TQuadripole*)(*(int*)_It);
    }

    internal unsafe static Sequence.TQuadripole* GetQuadripoleValue(Sequence.TQuadripole** _Val)
    {
        return (Sequence.TQuadripole*)(*(int*)_Val);
    }

    /// <summary>
    /// Empty: elements are treated as plain bytes, matching the memmove-based copy routines.
    /// </summary>
    internal unsafe static void DestroyQuadripoleRange(Sequence.TQuadripole* _First, Sequence.TQuadripole* _Last, QuadAllocator* _Al)
    {
    }

    /// <summary>
    /// Same layout as CallbackBox: a 12-byte holder with its slot at offset 4 and counter at byte
    /// 8.
    /// </summary>
    internal unsafe static void ReleaseQuadVectorHolder(QuadVectorHolder* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        CLI.ay.__l2.ValueCallbackSlot* slot = (CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if (_Dealloc)
        {
            delete((void*)self, 12u);
        }
    }

    internal unsafe static void* QuadVectorHolderData(QuadVectorHolder* self)
    {
        return (void*)((nint)self + 4);
    }

    internal unsafe static void InvokeQuadVectorHolderValue(QuadVectorHolder* self, int* value)
    {
        InvokeValueCallback((CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4), (*value));
    }

    internal unsafe static IoHandle* EmplaceQuadVectorHolder(QuadVectorHolder* self, void* _Where)
    {
        return (IoHandle*)coy((QuadVectorHolder*)_Where, (CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4));
    }

    internal unsafe static QuadAllocator* AsQuadAllocatorFromBase(QuadVectorBase* self)
    {
        return (QuadAllocator*)self;
    }

    /// <summary>
    /// Begin, end and capacity all zero mean no storage is held.
    /// </summary>
    internal unsafe static QuadStorage* InitQuadStorage(QuadStorage* self)
    {
        (*(int*)self) = 0;
        (*(int*)((nint)self + 4)) = 0;
        (*(int*)((nint)self + 8)) = 0;
        return self;
    }

    /// <summary>
    /// The guard's only word points at a quadripole vector; cov is applied to it when the word is
    /// nonzero.
    /// </summary>
    internal unsafe static void ReleaseQuadHeaderGuard(QuadHeaderGuard* self)
    {
        uint range = (uint)(*(int*)self);
        if (range != 0u)
        {
            cov((QuadripoleRange*)range);
        }
    }

    internal unsafe static QuadAllocator* AsQuadAllocatorView(QuadripoleRange* self)
    {
        return (QuadAllocator*)self;
    }

    /// <summary>
    /// Requests above the 153,391,689-element limit from GetQuadMaxSize go to cqd before the
    /// storage is replaced.
    /// </summary>
    internal unsafe static void ReserveQuadripoles(QuadripoleRange* self, uint _Newcapacity)
    {
        if (_Newcapacity > GetQuadMaxSize(self))
        {
            cqd();
        }
        ResizeQuadVector(self, _Newcapacity);
    }

    internal unsafe static CLI.ay.__l2.ValueCallbackSlot* MoveValueCallbackSlot(CLI.ay.__l2.ValueCallbackSlot* self, CLI.ay.__l2.ValueCallbackSlot* source)
    {
        (*(int*)self) = 0;
        CLI.ay.__l2.ValueCallbackSlot* second = (CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4);
        (*(int*)second) = 0;
        (*(int*)self) = (*(int*)source);
        (*(int*)second) = (*(int*)((nint)source + 4));
        (*(int*)source) = 0;
        (*(int*)((nint)source + 4)) = 0;
        return self;
    }

    internal unsafe static void* DestroyQuadVectorHolder(QuadVectorHolder* self, uint flags)
    {
        CLI.ay.__l2.ValueCallbackSlot* slot = (CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)self, 12u);
        }
        return (void*)self;
    }

    internal unsafe static void ReleaseQuadVectorHolderStorage(QuadVectorHolder* self)
    {
        CLI.ay.__l2.ValueCallbackSlot* slot = (CLI.ay.__l2.ValueCallbackSlot*)((nint)self + 4);
        uint counter = (uint)(*(int*)((nint)slot + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }

    internal unsafe static Sequence.TQuadripole** IdentityQuadripoleSlotRef(Sequence.TQuadripole** _Arg)
    {
        return _Arg;
    }

    internal unsafe static Sequence.TQuadripole* IdentityQuadripoleRef(Sequence.TQuadripole* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// memmove allows the source and destination ranges to overlap; the result is _Dest advanced by
    /// the byte length, independent of the element size.
    /// </summary>
    internal unsafe static Sequence.TQuadripole* MoveQuadripoleRange(Sequence.TQuadripole* _First, Sequence.TQuadripole* _Last, Sequence.TQuadripole* _Dest)
    {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (Sequence.TQuadripole*)((int)byteCount + (nint)_Dest);
    }

    internal unsafe static CLI.ay.__l2.ValueCallbackSlot* IdentityValueCallback(CLI.ay.__l2.ValueCallbackSlot* _Val)
    {
        return _Val;
    }

    internal unsafe static void InvokeValueCallbackCount(CLI.ay.__l2.ValueCallbackSlot* _Obj, int* _Arg1)
    {
        InvokeValueCallback(_Obj, (*_Arg1));
    }

    internal unsafe static CLI.ay.__l2.ValueCallbackSlot* IdentityValueCallbackRef(CLI.ay.__l2.ValueCallbackSlot* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Word 4 holds the position the iterator started at; copying it into word 0 resets the current
    /// position to that start, which is also returned.
    /// </summary>
    internal unsafe static Sequence.TQuadripole* ResetQuadIteratorBegin(QuadIterator* self)
    {
        int current = (*(int*)((nint)self + 4));
        (*(int*)self) = current;
        return (Sequence.TQuadripole*)current;
    }

    internal unsafe static void NoOpQuadIterator(QuadIterator* self)
    {
    }

    /// <summary>
    /// The current position (word 0) and the start (word 4) both begin at _Dest, and the allocator
    /// is kept in word 8.
    /// </summary>
    internal unsafe static QuadIterator* InitQuadIterator(QuadIterator* self, Sequence.TQuadripole* _Dest, QuadAllocator* _Al_)
    {
        (*(int*)self) = (int)_Dest;
        (*(int*)((nint)self + 4)) = (int)_Dest;
        (*(int*)((nint)self + 8)) = (int)_Al_;
        return self;
    }

    internal unsafe static QuadAllocator* AsQuadAllocatorBase(QuadVectorBase* self)
    {
        return (QuadAllocator*)self;
    }

    /// <summary>
    /// New storage replaces begin, end and capacity: begin and end both point at its start, so the
    /// vector is empty, and capacity ends at start + _Newcapacity × 28. Example: capacity 4 at
    /// address 2000 gives 2000, 2000 and 2112. Existing elements are not carried over.
    /// </summary>
    internal unsafe static void ResizeQuadVector(QuadripoleRange* self, uint _Newcapacity)
    {
        Sequence.TQuadripole* storage = AllocateQuadripoleStorage((QuadAllocator*)self, _Newcapacity);
        (*(int*)self) = (int)storage;
        (*(int*)((nint)self + 4)) = (int)storage;
        (*(int*)((nint)self + 8)) = (int)((int)_Newcapacity * 28 + (nint)storage);
    }

    /// <summary>
    /// Fixed limit: 153,391,689 × 28 = 4,294,967,292, which still fits in 32 bits.
    /// </summary>
    internal unsafe static uint GetQuadMaxSize(QuadripoleRange* self)
    {
        return 153391689u;
    }

    /// <summary>
    /// Only _Byte_count decides how much is copied and how far the result advances; _Object_count
    /// is unused.
    /// </summary>
    internal unsafe static Sequence.TQuadripole* CopyBytesToQuadripoles(sbyte* _First_ch, Sequence.TQuadripole* _Dest, uint _Byte_count, uint _Object_count)
    {
        memmove((void*)_Dest, (void*)_First_ch, _Byte_count);
        return (Sequence.TQuadripole*)((nint)_Dest + (int)_Byte_count);
    }

    internal unsafe static Sequence.TQuadripole* IdentityQuadripoleCopy(Sequence.TQuadripole* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CLI.ay.__l2.ValueCallbackSlot* IdentityValueCallbackCopy(CLI.ay.__l2.ValueCallbackSlot* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Sequence.TQuadripole* AllocateQuadripoles(QuadAllocator* _Al, uint* _Count)
    {
        // The count is read through an int and reinterpreted as uint before the size check.
        return AllocateQuadripoleStorage(_Al, (uint)(*(int*)_Count));
    }

    internal unsafe static uint GetQuadAllocatorMaxSize(QuadAllocator* allocator)
    {
        return 153391689u;
    }

    internal unsafe static Sequence.TQuadripole* AllocateQuadripoleStorage(QuadAllocator* self, uint _Count)
    {
        if (_Count > 153391689u)
        {
            avx();
        }
        uint bytes = _Count * 28u;
        void* memory;
        if (bytes == 0u)
        {
            memory = null;
        }
        else if (bytes >= 4096u)
        {
            memory = bls(bytes);
        }
        else
        {
            memory = @new(bytes);
        }
        return (Sequence.TQuadripole*)memory;
    }

    internal unsafe static void* PlacementNew(uint size, void* _Where, ak.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Same resolve, run and report-to-console steps as InvokeCallbackSafely, for a callback node
    /// whose first word is the action handle.
    /// </summary>
    internal unsafe static void InvokeCallbackNode(CLI.bc.__l2.CallbackNode* self, int value)
    {
        try
        {
            CLI.CallbackContextAction* context = (CLI.CallbackContextAction*)(*(int*)self);
            Action<int> callback = GetActionFromHandle((ActionHandle*)context);
            if (callback != null)
            {
                callback(value);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error in callback: {0}", ex.Message);
        }
    }

    /// <summary>
    /// The node's counter pointer is in its second word and is passed to axg only when nonzero.
    /// </summary>
    internal unsafe static void ReleaseCallbackNode(CLI.bc.__l2.CallbackNode* self)
    {
        uint counter = (uint)(*(int*)((nint)self + 4));
        if (counter != 0u)
        {
            axg(counter);
        }
    }
}
