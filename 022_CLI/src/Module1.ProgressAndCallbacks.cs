/*
 * Provides static helpers that work on native objects through raw pointers: the progress and
 * cancel fields of a callback object, GCHandle wrappers that let native memory hold and call
 * managed Action<int> and Func<bool> delegates, pairs of a context pointer and a reference-count
 * pointer, a buffer of doubles described by first/last/end pointers, and the teardown of node
 * trees. Most helpers read and write fields at fixed byte offsets, with pointers four bytes apart,
 * so these layouts must match the native structs exactly. A delegate enters through an Alloc*,
 * Create*, Init* or Set* helper, which stores a GCHandle in the first slot of its holder. The
 * Invoke* helpers turn that slot back into the delegate and call it, printing and swallowing any
 * exception, and the Free*Handle helpers release the handle and zero the slot.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Placement form: nothing is allocated; the caller's storage at _Where is returned unchanged
    /// so an object can be built in place, and size and tag are ignored.
    /// </summary>
    internal static unsafe void* PlacementNew(uint size, void* _Where, ae.__clr_placement_new_t tag)
    {
        return _Where;
    }
    internal static unsafe void* PlacementNew(uint _Size, void* _Where)
    {
        return _Where;
    }
    internal static unsafe void DestroyExceptionPtr(Native.exception_ptr* self)
    {
        __ExceptionPtrDestroy((void*)self);
    }
    /// <summary>
    /// Clears both 32-bit words of self (offsets 0 and 4) before handing self and _Rhs to
    /// __ExceptionPtrCopy, so the copy starts from an all-zero destination; returns self so the
    /// call can be chained like an assignment.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.exception_ptr* AssignExceptionPtr(Native.exception_ptr* self, Native.exception_ptr* _Rhs)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }
    internal static unsafe void* AllocateBytes(uint _Bytes)
    {
        return @new(_Bytes);
    }
    internal static unsafe void InitContainerBase(Native._Container_base0* self)
    {
    }
    internal static unsafe void AdoptContainerBase(Native._Container_base0* self, Native._Container_base0* other)
    {
    }
    internal static unsafe void BindContainerAllocator(Native._Container_base0* self, Native._Fake_allocator* allocator)
    {
    }
    internal static unsafe void BindIteratorBase(Native._Iterator_base0* self, void* container)
    {
    }
    /// <summary>
    /// Unlike CopyLinkedIteratorBase, this also zeros the word at offset 4 of self; only the first
    /// word is taken from _Right, and _Right's second word is never copied.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native._Iterator_base12* AssignLinkedIteratorBase(Native._Iterator_base12* self, Native._Iterator_base12* _Right)
    {
        *(int*)((nint)self + 4) = 0;
        *(int*)self = *(int*)_Right;
        return self;
    }
    /// <summary>
    /// Copies only the first word from _Right and leaves the word at offset 4 of self as it was.
    /// </summary>
    internal static unsafe Native._Iterator_base12* CopyLinkedIteratorBase(Native._Iterator_base12* self, Native._Iterator_base12* _Right)
    {
        *(int*)self = *(int*)_Right;
        return self;
    }
    internal static unsafe Native._Fake_proxy_ptr_impl* InitProxyPtr(Native._Fake_proxy_ptr_impl* self, Native._Fake_allocator* allocator, Native._Container_base0* container)
    {
        return self;
    }
    internal static unsafe void ResetProxyPtr(Native._Fake_proxy_ptr_impl* self)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.ElementHolder* AssignElement(Native.ElementHolder* self, Native.ElementHolder* other)
    {
        return self;
    }
    internal static unsafe void ResetRefCount(Native._Ref_count_base* self)
    {
    }
    internal static unsafe void* GetRefCountTypeInfo(Native._Ref_count_base* self, type_info* typeInfo)
    {
        return null;
    }
    /// <summary>
    /// Both 32-bit counts, at offsets 4 and 8, start at 1; the word at offset 0 is not touched.
    /// </summary>
    internal static unsafe Native._Ref_count_base* InitRefCount(Native._Ref_count_base* self)
    {
        *(int*)((nint)self + 4) = 1;
        *(int*)((nint)self + 8) = 1;
        return self;
    }
    /// <summary>
    /// The cancel flag is the single byte at offset 64 of the callback object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCancelRequested(CLI.CancelProgressCallback* self)
    {
        return *(bool*)((nint)self + 64);
    }
    /// <summary>
    /// Layout used by the getters below: offset 4 current, 8 min, 12 max, 16 step. Values are
    /// stored as given with no check that min &lt;= max or that step is positive; e.g. (0, 100, 5)
    /// writes 0, 100 and 5 to offsets 8, 12 and 16, and leaves the current value at offset 4
    /// unchanged.
    /// </summary>
    internal static unsafe void SetProgressRange(CLI.CancelProgressCallback* self, int min, int max, int step)
    {
        *(int*)((nint)self + 12) = max;
        *(int*)((nint)self + 8) = min;
        *(int*)((nint)self + 16) = step;
    }
    internal static unsafe void ReportProgress(CLI.CancelProgressCallback* self, Native.CStringBuffer* message)
    {
    }
    internal static unsafe void ReportProgress(CLI.CancelProgressCallback* self, uint progress)
    {
    }
    internal static unsafe void ReportProgress(CLI.CancelProgressCallback* self, uint progress, Native.CStringBuffer* message, Native.CStringBuffer* detail)
    {
    }
    internal static unsafe void SetCancelRequested(CLI.CancelProgressCallback* self, [MarshalAs(UnmanagedType.U1)] bool cancel)
    {
    }
    internal static unsafe int GetProgressMax(CLI.CancelProgressCallback* self)
    {
        return *(int*)((nint)self + 12);
    }
    internal static unsafe int GetProgressMin(CLI.CancelProgressCallback* self)
    {
        return *(int*)((nint)self + 8);
    }
    internal static unsafe int GetProgressStep(CLI.CancelProgressCallback* self)
    {
        return *(int*)((nint)self + 16);
    }
    internal static unsafe int GetProgressCurrent(CLI.CancelProgressCallback* self)
    {
        // Reads offset 4, which SetProgressRange leaves unchanged.
        return *(int*)((nint)self + 4);
    }
    internal static unsafe void DestroyValueHolder(Native.ValueHolder* self)
    {
        // Same work as DestroyValueSlot: the holder is reinterpreted as an FwHolder and passed to
        // bdv.
        bdv((Native.FwHolder*)self);
    }
    internal static unsafe CLI.CallbackContextAction* CreateActionHandle(CLI.CallbackContextAction* self, System.Action<int> callback)
    {
        nint handlePtr;
        CLI.CallbackContextAction* _This;
        // GCHandle.Alloc with the default handle type keeps the delegate alive until the handle is
        // freed. Each call creates a new handle and overwrites the first slot, so an earlier
        // handle in that slot must be freed first or it stays allocated.
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(callback);
        _This = self;
        *(void**)self = handlePtr.ToPointer();
        return _This;
    }
    /// <summary>
    /// Two levels of indirection: the first slot of self points to a CallbackContextAction, and
    /// that object's first slot holds the GCHandle of the Action&lt;int&gt;.
    /// </summary>
    internal static unsafe void InvokeActionCallback(CLI.az.__l2.ActionInvoker* self, int value)
    {
        System.Action<int> _ManagedFunctor;
        CLI.CallbackContextAction* _This;
        string _ExMsgHeader;
        try
        {
            _This = (CLI.CallbackContextAction*)(*(void**)self);
            _ManagedFunctor = GetActionFromHandle((ActionHandle*)_This);
            // A handle whose target is null means there is no delegate, and the call is silently
            // skipped.
            if (_ManagedFunctor != null)
            {
                _ManagedFunctor(value);
            }
        }
        catch (System.Exception ex)
        {
            _ExMsgHeader = ex.Message;
            System.Console.WriteLine("Error in callback: {0}", _ExMsgHeader);
        }
    }
    internal static unsafe void ReleaseActionHandle(CLI.az.__l2.ActionInvoker* self)
    {
        uint _Res;
        // Offset 4 holds the reference-count pointer, read here as a 32-bit value; zero means the
        // pair owns nothing, and any other value is passed to axg.
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    internal static unsafe CallbackContext* CreateFuncHandle(CallbackContext* self, System.Func<bool> callback)
    {
        nint handlePtr;
        CallbackContext* _This;
        // Same pattern as CreateActionHandle, for a Func<bool>: a new GCHandle is stored in the
        // first slot, and any earlier handle there is overwritten without being freed.
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(callback);
        _This = self;
        *(void**)self = handlePtr.ToPointer();
        return _This;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool InvokePredicateCallback(au.__l2.PredicateContext* self)
    {
        CallbackContext* _ThisExpr;
        CallbackContext* _ThisCurrent;
        bool _Local;
        string _ExMsgHeader;
        try
        {
            _ThisCurrent = (CallbackContext*)(*(void**)self);
            if (GetPredicateFromHandle((PredicateHandle*)_ThisCurrent) == null)
            {
                return false;
            }
            // The slot is read again and the handle resolved a second time; the delegate is then
            // called and its result returned directly.
            _ThisExpr = (CallbackContext*)(*(void**)self);
            return GetPredicateFromHandle((PredicateHandle*)_ThisExpr)();
        }
        catch (System.Exception ex)
        {
            _ExMsgHeader = ex.Message;
            System.Console.WriteLine("Error: {0}", _ExMsgHeader);
            _Local = false;
        }
        return _Local;
    }
    internal static unsafe void ReleaseFuncHandle(au.__l2.PredicateContext* self)
    {
        uint _Res;
        // Same release rule as ReleaseActionHandle: a non-zero word at offset 4 goes to axg, and
        // zero does nothing.
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    /// <summary>
    /// Each Destroy*Node helper reinterprets the node as the matching tree or node type at the same
    /// address and forwards to its destroy routine.
    /// </summary>
    internal static unsafe void DestroyFaNode(Native.FaNode* self)
    {
        bdg((Native.FtNode*)self);
    }
    internal static unsafe void DestroyFdNode(Native.FdNode* self)
    {
        DestroyFjTree((Native.FjTree*)self);
    }
    internal static unsafe void DestroyFeNode(Native.FeNode* self)
    {
        DestroyFsTree((Native.FsTree*)self);
    }
    internal static unsafe void DestroyFfNode(Native.FfNode* self)
    {
        DestroyFoTree((Native.FoTree*)self);
    }
    internal static unsafe CLI.CallbackContextAction* GetActionContext(Native.ActionContextPair* self)
    {
        return (CLI.CallbackContextAction*)(*(void**)self);
    }
    internal static unsafe CallbackContext* GetFuncContext(Native.FuncContextPair* self)
    {
        return (CallbackContext*)(*(void**)self);
    }
    internal static unsafe Native.FlList* InitFlList(Native.FlList* self)
    {
        bco((Native.FnList*)self);
        return self;
    }
    /// <summary>
    /// The first slot points to a block, and the sentinel lies 16 bytes into it; e.g. a block at
    /// 0x1000 gives 0x1010.
    /// </summary>
    internal static unsafe Native.FlSentinel* GetFlSentinel(Native.FlList* self)
    {
        return (Native.FlSentinel*)((byte*)(*(void**)self) + 16);
    }
    /// <summary>
    /// The same address is passed as both the tree and its allocator, the pair of casts that
    /// CastFoToHi and CastFoToIb also make.
    /// </summary>
    internal static unsafe void DestroyFoTree(Native.FoTree* self)
    {
        bbn((Native.NodeHi*)self, (Native.NodeAllocatorB*)self);
    }
    internal static unsafe Native.FpList* InitFpList(Native.FpList* self)
    {
        bcu((Native.FrList*)self);
        return self;
    }
    internal static unsafe Native.FpSentinel* GetFpSentinel(Native.FpList* self)
    {
        return (Native.FpSentinel*)((byte*)(*(void**)self) + 16);
    }
    internal static unsafe void DestroyFsTree(Native.FsTree* self)
    {
        bbo((Native.NodeHk*)self, (Native.NodeAllocatorC*)self);
    }
    internal static unsafe void DestroyFjTree(Native.FjTree* self)
    {
        bbp((Native.NodeHg*)self, (Native.NodeAllocatorE*)self);
    }
    /// <summary>
    /// Same release rule as the other pair types: a non-zero word at offset 4 goes to axg.
    /// </summary>
    internal static unsafe void ReleaseFuncContext(Native.FuncContextPair* self)
    {
        uint _Res;
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    internal static unsafe void DestroyFtNode(Native.FtNode* self)
    {
        bdg(self);
    }
    internal static unsafe System.Func<bool> GetPredicate(msclr.PredicateHolder* self)
    {
        // Reads the GCHandle from the holder's first slot; the result is null when the handle's
        // target is null.
        return GetPredicateFromHandle((PredicateHandle*)self);
    }
    internal static unsafe msclr.PredicateHolder* SetPredicate(msclr.PredicateHolder* self, System.Func<bool> _ptr)
    {
        nint handlePtr;
        // Overwrites the holder's slot with a new handle; an older handle there has to be freed
        // through FreePredicateHandle beforehand.
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    internal static unsafe void ReleaseActionContext(Native.ActionContextPair* self)
    {
        uint _Res;
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    internal static unsafe System.Action<int> GetAction(msclr.ActionHolder* self)
    {
        return GetActionFromHandle((ActionHandle*)self);
    }
    internal static unsafe msclr.ActionHolder* SetAction(msclr.ActionHolder* self, System.Action<int> _ptr)
    {
        nint handlePtr;
        // Action<int> counterpart of SetPredicate, with the same overwrite rule for the first
        // slot.
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
        *(void**)self = handlePtr.ToPointer();
        return self;
    }
    internal static unsafe void DestroyValueSlot(Native.FwHolder* self)
    {
        bdv(self);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasStoredValue(Native.ValueHolder* self)
    {
        // Offset 36 is the value pointer that SetInvokerHandle and SetFtValue fill; a null pointer
        // there means nothing is stored.
        return *(void**)((nint)self + 36) != null;
    }
    /// <summary>
    /// Zeroing the slot at offset 36 only forgets the pointer; whatever it pointed to is not
    /// released here.
    /// </summary>
    internal static unsafe Native.ValueHolder* ClearStoredValue(Native.ValueHolder* self)
    {
        *(int*)((nint)self + 36) = 0;
        return self;
    }
    /// <summary>
    /// The words at offsets 0 and 4 are zeroed before bha runs, so bha starts from empty fields
    /// rather than leftover memory; ConstructFe and ConstructFd follow the same order with bhd and
    /// bhg.
    /// </summary>
    internal static unsafe Native.FfNode* ConstructFf(Native.FfNode* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bha((Native.FoTree*)self);
        return self;
    }
    internal static unsafe Native.FeNode* ConstructFe(Native.FeNode* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bhd((Native.FsTree*)self);
        return self;
    }
    internal static unsafe Native.FdNode* ConstructFd(Native.FdNode* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bhg((Native.FjTree*)self);
        return self;
    }
    internal static unsafe sbyte* GetKeyValueCString(Native.CStringBuffer* self)
    {
        return bec((Native.CharStorage*)self);
    }
    /// <summary>
    /// Element count is (last - first) &gt;&gt; 3 because each double is 8 bytes; with first =
    /// 0x100 and last = 0x118 there are 24 bytes, so 3 elements, and _Pos 3 or higher reaches ben
    /// before the address first + _Pos * 8 is formed.
    /// </summary>
    internal static unsafe double* GetDoubleAt(Native.DoubleBuffer* self, uint _Pos)
    {
        void* _First;
        _First = *(void**)self;
        if ((uint)(((byte*)(*(void**)((nint)self + 4)) - (byte*)_First) >> 3) <= _Pos)
        {
            ben();
        }
        return (double*)((byte*)_First + (_Pos << 3));
    }
    /// <summary>
    /// No bounds check: the caller must guarantee _Pos &lt; GetDoubleCount(self).
    /// </summary>
    internal static unsafe double* GetDoubleAtUnchecked(Native.DoubleBuffer* self, uint _Pos)
    {
        return (double*)((byte*)(*(void**)self) + (_Pos << 3));
    }
    /// <summary>
    /// An empty buffer with both pointers null gives 0.
    /// </summary>
    internal static unsafe uint GetDoubleCount(Native.DoubleBuffer* self)
    {
        return (uint)(((byte*)(*(void**)((nint)self + 4)) - (byte*)(*(void**)self)) >> 3);
    }
    internal static unsafe void DestroyDoubleBuffer(Native.DoubleBuffer* self)
    {
        beo(self);
    }
    /// <summary>
    /// The end, last and first pointers (offsets 8, 4 and 0) are taken from _Right and each is
    /// zeroed there, so afterwards only self refers to the storage. Self's previous pointers are
    /// overwritten without being released, so self must be empty or already destroyed.
    /// </summary>
    internal static unsafe Native.DoubleBuffer* MoveAssignDoubleBuffer(Native.DoubleBuffer* self, Native.DoubleBuffer* _Right)
    {
        double* _Myend;
        double* _Mylast;
        double* _Myfirst;
        _Myend = (double*)(*(void**)((nint)_Right + 8));
        *(int*)((nint)_Right + 8) = 0;
        _Mylast = (double*)(*(void**)((nint)_Right + 4));
        *(int*)((nint)_Right + 4) = 0;
        _Myfirst = (double*)(*(void**)_Right);
        *(int*)_Right = 0;
        *(double**)self = _Myfirst;
        *(double**)((nint)self + 4) = _Mylast;
        *(double**)((nint)self + 8) = _Myend;
        return self;
    }
    /// <summary>
    /// The three pointers are zeroed before bch(self, _Count) runs; the allocator argument is
    /// ignored.
    /// </summary>
    internal static unsafe Native.DoubleBuffer* InitDoubleBuffer(Native.DoubleBuffer* self, uint _Count, Native.Allocator* _Al)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        bch(self, _Count);
        return self;
    }
    internal static unsafe Native.Allocator* GetAllocator(Native.Allocator* self)
    {
        return self;
    }
    /// <summary>
    /// Zeros both slots without releasing anything, so it belongs only on a pair that owns nothing,
    /// such as a freshly made or moved-from pair; the HcPair, FuncContextPair and HdPair versions
    /// below behave the same way.
    /// </summary>
    internal static unsafe Native.ActionContextPair* ResetActionContext(Native.ActionContextPair* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.HcPair* ResetHcPair(Native.HcPair* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.FuncContextPair* ResetFuncContext(Native.FuncContextPair* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.HdPair* ResetHdPair(Native.HdPair* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Only the node pointer is stored in the first slot; the list argument is not written.
    /// </summary>
    internal static unsafe Native.HePointerPair* InitHePair(Native.HePointerPair* self, Native.NodeHf* node, Native.NodeHg* list)
    {
        *(void**)self = node;
        return self;
    }
    internal static unsafe Native.FlList* InitFlNode(Native.FlList* self, Native.NodeHh* node, Native.NodeHi* list)
    {
        *(void**)self = node;
        return self;
    }
    internal static unsafe Native.FpList* InitFpNode(Native.FpList* self, Native.NodeHj* node, Native.NodeHk* list)
    {
        *(void**)self = node;
        return self;
    }
    internal static unsafe void ResetHoState(Native.HoState* self)
    {
    }
    internal static unsafe void ResetCharStorage(Native.CharStorage* self)
    {
    }
    /// <summary>
    /// Returns the pointer to the smaller value; when the values are equal it returns _Left.
    /// </summary>
    internal static unsafe uint* GetSmallerPointer(uint* _Left, uint* _Right)
    {
        return *_Right >= *_Left ? _Left : _Right;
    }
    internal static unsafe System.Action<int>* GetActionPointer(System.Action<int>* _Arg)
    {
        return _Arg;
    }
    internal static unsafe CLI.CallbackContextAction* GetActionContextPointer(CLI.CallbackContextAction* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Offset 0 receives the context pointer and offset 4 the reference-count pointer, the layout
    /// that the Get*Context, Release* and MoveAssign* helpers read.
    /// </summary>
    internal static unsafe void InitActionContextPair(Native.ActionContextPair* self, CLI.CallbackContextAction* _Px, Native._Ref_count_base* _Rx)
    {
        *(void**)self = _Px;
        *(void**)((nint)self + 4) = _Rx;
    }
    internal static unsafe CLI.az.__l2.ActionInvoker* GetInvokerPointer(CLI.az.__l2.ActionInvoker* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// beu's result goes to offset 36, the same slot that HasStoredValue, IsValueSlotEmpty and
    /// GetValueSlotContent read.
    /// </summary>
    internal static unsafe void SetInvokerHandle(Native.FwHolder* self, CLI.az.__l2.ActionInvoker* _Val)
    {
        *(void**)((nint)self + 36) = beu((Native.ActionStorage*)self, _Val);
    }
    internal static unsafe System.Func<bool>* GetPredicatePointer(System.Func<bool>* _Arg)
    {
        return _Arg;
    }
    internal static unsafe CallbackContext* GetFuncContextPointer(CallbackContext* _Val)
    {
        return _Val;
    }
    internal static unsafe void InitFuncContextPair(Native.FuncContextPair* self, CallbackContext* _Px, Native._Ref_count_base* _Rx)
    {
        *(void**)self = _Px;
        *(void**)((nint)self + 4) = _Rx;
    }
    internal static unsafe au.__l2.PredicateContext* GetPredicateContextPointer(au.__l2.PredicateContext* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Predicate counterpart of SetInvokerHandle: bex's result is stored at offset 36.
    /// </summary>
    internal static unsafe void SetFtValue(Native.FtNode* self, au.__l2.PredicateContext* _Val)
    {
        *(void**)((nint)self + 36) = bex((Native.PredicateStorage*)self, _Val);
    }
    internal static unsafe Native.CStringBuffer* GetKeyValuePointer(Native.CStringBuffer* _Arg)
    {
        return _Arg;
    }
    internal static unsafe int* GetIntPointer(int* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.ValueHolder* GetValueHolderPointer(Native.ValueHolder* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.FaNode* GetFaPointer(Native.FaNode* _Arg)
    {
        return _Arg;
    }
    internal static uint GetLength(uint _Len)
    {
        return _Len;
    }
    internal static unsafe Native.CharAllocator* GetCharAllocatorPointer(Native.CharAllocator* _Arg)
    {
        return _Arg;
    }
    internal static unsafe sbyte* AllocateCharBuffer(Native.CharAllocator* _Al, uint* _Count)
    {
        return bib(_Al, *_Count);
    }
    internal static unsafe sbyte* GetCharPointer(sbyte* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe Native.Allocator* GetAllocatorPointer(Native.Allocator* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the old pointer after storing the new one, using a plain read and write with no
    /// atomicity.
    /// </summary>
    internal static unsafe double* ExchangePointer(double** _Val, void** _New_val)
    {
        void* _Result;
        _Result = *(double**)_Val;
        *(void**)_Val = *(void**)_New_val;
        return (double*)_Result;
    }
    /// <summary>
    /// Copies the three pointer values into offsets 0, 4 and 8, the same first/last/end layout as
    /// the double buffer; the tag and allocator are ignored.
    /// </summary>
    internal static unsafe Native.PointerTriple* InitPointerTriple(Native.PointerTriple* self, Native._One_then_variadic_args_t tag, Native.Allocator* _Val1, double** first, double** last, double** end)
    {
        *(void**)self = *(double**)first;
        *(void**)((nint)self + 4) = *(double**)last;
        *(void**)((nint)self + 8) = *(double**)end;
        return self;
    }
    internal static unsafe Native.PointerTriple* InitEmptyPointerTriple(Native.PointerTriple* self, Native._One_then_variadic_args_t tag, Native.Allocator* _Val1)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe void DestroyHyState(Native.HyState* self)
    {
        CallbackContext* _Addr;
        // The predicate holder sits 12 bytes into the state object; DestroyHwState uses the same
        // offset for its action holder.
        _Addr = (CallbackContext*)((byte*)self + 12);
        azq((msclr.PredicateHolder*)_Addr);
    }
    internal static unsafe void DestroyHwState(Native.HwState* self)
    {
        CLI.CallbackContextAction* _Addr;
        _Addr = (CLI.CallbackContextAction*)((byte*)self + 12);
        azv((msclr.ActionHolder*)_Addr);
    }
    internal static unsafe Native.FlSentinel* GetFnSentinel(Native.FnList* self)
    {
        // Same +16 sentinel rule as GetFlSentinel, read from the first slot of the list.
        return (Native.FlSentinel*)((byte*)(*(void**)self) + 16);
    }
    internal static unsafe Native.FnList* InitFnList(Native.FnList* self, Native.NodeHh* _Pnode, Native.NodeHi* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }
    internal static unsafe Native.NodeHi* CastFoToHi(Native.FoTree* self)
    {
        return (Native.NodeHi*)self;
    }
    internal static unsafe Native.NodeAllocatorB* CastFoToIb(Native.FoTree* self)
    {
        return (Native.NodeAllocatorB*)self;
    }
    /// <summary>
    /// Zeros offsets 0 and 4 before bha runs, like ConstructFf; the allocator tag is not read.
    /// </summary>
    internal static unsafe Native.FoTree* ConstructFo(Native.FoTree* self, Native.AllocArgTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bha(self);
        return self;
    }
    internal static unsafe Native.FpSentinel* GetFrSentinel(Native.FrList* self)
    {
        return (Native.FpSentinel*)((byte*)(*(void**)self) + 16);
    }
    internal static unsafe Native.FrList* InitFrList(Native.FrList* self, Native.NodeHj* _Pnode, Native.NodeHk* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }
    internal static unsafe Native.NodeHk* CastFsToHk(Native.FsTree* self)
    {
        return (Native.NodeHk*)self;
    }
    internal static unsafe Native.NodeAllocatorC* CastFsToIc(Native.FsTree* self)
    {
        return (Native.NodeAllocatorC*)self;
    }
    internal static unsafe Native.FsTree* ConstructFs(Native.FsTree* self, Native.AllocArgTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bhd(self);
        return self;
    }
    internal static unsafe Native.PairHfHg* InitPairHfHg(Native.PairHfHg* self, Native.NodeHf* _Pnode, Native.NodeHg* _Plist)
    {
        *(void**)self = _Pnode;
        return self;
    }
    internal static unsafe Native.NodeHg* CastFjToHg(Native.FjTree* self)
    {
        return (Native.NodeHg*)self;
    }
    internal static unsafe Native.NodeAllocatorE* CastFjToIe(Native.FjTree* self)
    {
        return (Native.NodeAllocatorE*)self;
    }
    internal static unsafe Native.FjTree* ConstructFj(Native.FjTree* self, Native.AllocArgTag* _Parg)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        bhg(self);
        return self;
    }
    /// <summary>
    /// Same release rule as the other pairs: a non-zero offset-4 word goes to axg.
    /// </summary>
    internal static unsafe void ReleaseHdHandle(Native.HdPair* self)
    {
        uint _Res;
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    internal static unsafe CallbackContext* GetHdContext(Native.HdPair* self)
    {
        return (CallbackContext*)(*(void**)self);
    }
    /// <summary>
    /// Both slots are copied and then zeroed in _Right, so only self owns the reference-count
    /// pointer. A later ReleaseFuncContext on _Right then finds zero and does nothing. Self's old
    /// contents are overwritten without release.
    /// </summary>
    internal static unsafe Native.FuncContextPair* MoveAssignFuncContextPair(Native.FuncContextPair* self, Native.FuncContextPair* _Right)
    {
        *(void**)self = *(void**)_Right;
        *(void**)((nint)self + 4) = *(void**)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        return self;
    }
    internal static unsafe Native.FtNode* ResetFtNode(Native.FtNode* self)
    {
        *(int*)((nint)self + 36) = 0;
        return self;
    }
    /// <summary>
    /// The stored pointer is converted back to a GCHandle, and Target is cast to Func&lt;bool&gt;.
    /// A zero slot cannot be converted, and GCHandle throws InvalidOperationException for it, which
    /// InvokePredicateCallback catches.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Func<bool> GetPredicateFromHandle(PredicateHandle* self)
    {
        nint delegHandle;
        System.Runtime.InteropServices.GCHandle handle;
        delegHandle = new nint(*(void**)self);
        handle = (System.Runtime.InteropServices.GCHandle)delegHandle;
        return (System.Func<bool>)handle.Target;
    }
    /// <summary>
    /// Frees the handle and then zeros the slot. A second call therefore converts zero, which
    /// throws, so each handle is freed exactly once.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, 
    System.Security.SecurityCritical]
    internal static unsafe void FreePredicateHandle(PredicateHandle* self)
    {
        nint delegHandle;
        System.Runtime.InteropServices.GCHandle handle;
        delegHandle = new nint(*(void**)self);
        handle = (System.Runtime.InteropServices.GCHandle)delegHandle;
        handle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Same pattern as CreateFuncHandle, but typed on the handle itself.
    /// </summary>
    internal static unsafe PredicateHandle* AllocPredicateHandle(PredicateHandle* self, System.Func<bool> callback)
    {
        nint handlePtr;
        PredicateHandle* _This;
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(callback);
        _This = self;
        *(void**)self = handlePtr.ToPointer();
        return _This;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasPredicate(msclr.PredicateHolder* self)
    {
        // False both for a handle whose target is null and for a target that is not a Func<bool>,
        // since the cast in GetPredicateFromHandle would throw in the latter case rather than
        // yield false.
        return GetPredicateFromHandle((PredicateHandle*)self) != null;
    }
    internal static unsafe void ReleaseHcHandle(Native.HcPair* self)
    {
        uint _Res;
        _Res = (uint)(*(int*)((nint)self + 4));
        if (_Res != 0)
        {
            axg(_Res);
        }
    }
    internal static unsafe CLI.CallbackContextAction* GetHcContext(Native.HcPair* self)
    {
        return (CLI.CallbackContextAction*)(*(void**)self);
    }
    internal static unsafe Native.ActionContextPair* MoveAssignActionContextPair(Native.ActionContextPair* self, Native.ActionContextPair* _Right)
    {
        *(void**)self = *(void**)_Right;
        *(void**)((nint)self + 4) = *(void**)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        return self;
    }
    /// <summary>
    /// Action&lt;int&gt; counterpart of GetPredicateFromHandle, with the same conversion rules.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Action<int> GetActionFromHandle(ActionHandle* self)
    {
        nint delegHandle;
        System.Runtime.InteropServices.GCHandle handle;
        delegHandle = new nint(*(void**)self);
        handle = (System.Runtime.InteropServices.GCHandle)delegHandle;
        return (System.Action<int>)handle.Target;
    }
    /// <summary>
    /// Frees the handle and zeros the slot, so it must run once per AllocActionHandle or
    /// CreateActionHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, 
    System.Security.SecurityCritical]
    internal static unsafe void FreeActionHandle(ActionHandle* self)
    {
        nint delegHandle;
        System.Runtime.InteropServices.GCHandle handle;
        delegHandle = new nint(*(void**)self);
        handle = (System.Runtime.InteropServices.GCHandle)delegHandle;
        handle.Free();
        *(int*)self = 0;
    }
    internal static unsafe ActionHandle* AllocActionHandle(ActionHandle* self, System.Action<int> callback)
    {
        nint handlePtr;
        ActionHandle* _This;
        handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(callback);
        _This = self;
        *(void**)self = handlePtr.ToPointer();
        return _This;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasAction(msclr.ActionHolder* self)
    {
        return GetActionFromHandle((ActionHandle*)self) != null;
    }
    /// <summary>
    /// Returns the raw pointer at offset 36, which is null when IsValueSlotEmpty is true.
    /// </summary>
    internal static unsafe Native.IoHandle* GetValueSlotContent(Native.FwHolder* self)
    {
        return (Native.IoHandle*)(*(void**)((nint)self + 36));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValueSlotEmpty(Native.FwHolder* self)
    {
        return *(void**)((nint)self + 36) == null;
    }
    internal static unsafe Native.FwHolder* ClearValueSlot(Native.FwHolder* self)
    {
        *(int*)((nint)self + 36) = 0;
        return self;
    }
    internal static unsafe void AssignValueHolder(Native.ValueHolder* self, Native.ValueHolder* _Right)
    {
        // Both holders are reinterpreted as FwHolder and passed to bhq.
        bhq((Native.FwHolder*)self, (Native.FwHolder*)_Right);
    }
    internal static unsafe void ResetCharStorageBase(Native.CharStorage.CharStorageBase* self)
    {
    }
    internal static unsafe Native.CharAllocator* InitCharAllocator(Native.CharAllocator* self, Native.CharAllocator* _Al)
    {
        return self;
    }
    internal static unsafe Native.CharAllocator* CastKeyValueToHt(Native.CStringBuffer* self)
    {
        return (Native.CharAllocator*)self;
    }
    internal static unsafe Native.CharAllocator* CastKeyValueToHtChecked(Native.CStringBuffer* self)
    {
        return (Native.CharAllocator*)self;
    }
    /// <summary>
    /// Counts bytes up to the terminating zero. The check before the loop makes an empty string
    /// return 0 without stepping past its terminator; "abc" returns 3.
    /// </summary>
    internal static unsafe uint GetCStringLength(sbyte* _First)
    {
        sbyte* _Last;
        _Last = _First;
        if (*_First != 0)
        {
            do
            {
                _Last++;
            } while (*_Last != 0);
        }
        return (uint)(_Last - _First);
    }
    internal static unsafe uint* GetLargerUintPointer(uint* _Left, uint* _Right)
    {
        // Ties return _Left because the test is >=.
        return *_Left >= *_Right ? _Left : _Right;
    }
    internal static unsafe Native.CharAllocator* GetCharAllocator(Native.CharAllocator* self)
    {
        return self;
    }
    internal static unsafe Native.Allocator* CastDoubleBufferToHb(Native.DoubleBuffer* self)
    {
        return (Native.Allocator*)self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.Allocator2* AssignTagHu(Native.Allocator2* self, Native.Allocator2* other)
    {
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.CharAllocator* AssignCharAllocator(Native.CharAllocator* self, Native.CharAllocator* other)
    {
        return self;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Native.Allocator* AssignAllocator(Native.Allocator* self, Native.Allocator* other)
    {
        return self;
    }
    internal static unsafe void InitActionHandle(CLI.CallbackContextAction* _Obj, System.Action<int>* function)
    {
        // The delegate is read through the pointer, and a new GCHandle to it is written to the
        // first slot of _Obj.
        nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(*function);
        *(void**)_Obj = handlePtr.ToPointer();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInvokerValid(CLI.az.__l2.ActionInvoker* _Arg)
    {
        return true;
    }
    internal static unsafe void InitFuncHandle(CallbackContext* _Obj, System.Func<bool>* function)
    {
        nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(*function);
        *(void**)_Obj = handlePtr.ToPointer();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsPredicateContextValid(au.__l2.PredicateContext* _Arg)
    {
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsKeyNotBelowBound(Native.FjTree* self, Native.NodeHf* _Bound, Native.CStringBuffer* _Keyval)
    {
        // The byte at offset 13 of the bound node is a flag; when it is set the result is false.
        // Otherwise bmv compares the key with the node's value at offset 16, and a result of zero
        // or more gives true.
        if (!(*(bool*)((nint)_Bound + 13)) && !(bmv(_Keyval, (Native.CStringBuffer*)((nint)_Bound + 16)) < 0))
        {
            return true;
        }
        return false;
    }
    internal static unsafe Native.PointerBoolPair* InitPointerBoolPair(Native.PointerBoolPair* self, Native.NodeHf** _Val1, bool* _Val2)
    {
        *(void**)self = *(Native.NodeHf**)_Val1;
        *(bool*)((nint)self + 4) = *_Val2;
        return self;
    }
    internal static unsafe Native.CStringBuffer* GetKeyValueRef(Native.CStringBuffer* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.PointerBoolPair* InitPointerBoolPairFromRef(Native.PointerBoolPair* self, Native.NodeHf** _Val1, bool* _Val2)
    {
        *(void**)self = *(Native.NodeHf**)_Val1;
        *(bool*)((nint)self + 4) = *_Val2;
        return self;
    }
    internal static unsafe Native.HePointerPair* GetHePointer(Native.HePointerPair* _Arg)
    {
        return _Arg;
    }
    internal static unsafe bool* GetBoolPointer(bool* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Walks a node chain until reaching a node whose offset-13 flag is set. For each node it
    /// recurses into the child at offset 8, then loops on the pointer at offset 0, so recursion
    /// depth follows only the offset-8 side.
    /// </summary>
    internal static unsafe void DestroyTreeRecursive(Native.NodeHi* self, Native.NodeAllocatorB* _Al, Native.NodeHh* _Rootnode)
    {
        Native.NodeHh* _Backnode;
        while (!(*(bool*)((nint)_Rootnode + 13)))
        {
            DestroyTreeRecursive(self, _Al, (Native.NodeHh*)(*(void**)((nint)_Rootnode + 8)));
            // The next node is read before bjc frees the current one, since reading it afterwards
            // would touch released memory.
            _Backnode = _Rootnode;
            _Rootnode = (Native.NodeHh*)(*(void**)_Rootnode);
            bjc(_Al, _Backnode);
        }
    }
    /// <summary>
    /// Passes 44 to delete as the block size, which has to equal the size the node was allocated
    /// with; the NodeHf variant below uses 40.
    /// </summary>
    internal static unsafe void FreeTreeNode(Native.NodeAllocatorB* _Al, Native.NodeHh* _Ptr)
    {
        uint size;
        void* block;
        size = 44;
        block = _Ptr;
        delete(block, size);
    }
    /// <summary>
    /// Same walk as DestroyTreeRecursive for NodeHj nodes, freeing each through bjf.
    /// </summary>
    internal static unsafe void DestroyTreeRecursiveHj(Native.NodeHk* self, Native.NodeAllocatorC* _Al, Native.NodeHj* _Rootnode)
    {
        Native.NodeHj* _Backnode;
        while (!(*(bool*)((nint)_Rootnode + 13)))
        {
            DestroyTreeRecursiveHj(self, _Al, (Native.NodeHj*)(*(void**)((nint)_Rootnode + 8)));
            _Backnode = _Rootnode;
            _Rootnode = (Native.NodeHj*)(*(void**)_Rootnode);
            bjf(_Al, _Backnode);
        }
    }
    internal static unsafe void FreeTreeNodeHj(Native.NodeAllocatorC* _Al, Native.NodeHj* _Ptr)
    {
        uint size;
        void* block;
        size = 44;
        block = _Ptr;
        delete(block, size);
    }
    /// <summary>
    /// Same walk for NodeHf nodes, freeing each through bji.
    /// </summary>
    internal static unsafe void DestroyTreeRecursiveHf(Native.NodeHg* self, Native.NodeAllocatorE* _Al, Native.NodeHf* _Rootnode)
    {
        Native.NodeHf* _Backnode;
        while (!(*(bool*)((nint)_Rootnode + 13)))
        {
            DestroyTreeRecursiveHf(self, _Al, (Native.NodeHf*)(*(void**)((nint)_Rootnode + 8)));
            _Backnode = _Rootnode;
            _Rootnode = (Native.NodeHf*)(*(void**)_Rootnode);
            bji(_Al, _Backnode);
        }
    }
    internal static unsafe void FreeTreeNodeHf(Native.NodeAllocatorE* _Al, Native.NodeHf* _Ptr)
    {
        uint size;
        void* block;
        size = 40;
        block = _Ptr;
        delete(block, size);
    }
    internal static unsafe Native.CharAllocator* GetCharAllocatorRef(Native.CharAllocator* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Requests one element more than *_Capacity from bib and then subtracts one again, so the
    /// caller's capacity excludes the extra element; e.g. 15 requests 16 and leaves 15. A capacity
    /// of 0xFFFFFFFF would wrap to 0 for the request.
    /// </summary>
    internal static unsafe sbyte* AllocateCapacityBuffer(Native.CharAllocator* _Al, uint* _Capacity)
    {
        sbyte* _Result;
        *_Capacity = (*_Capacity) + 1;
        _Result = bib(_Al, *_Capacity);
        *_Capacity = (*_Capacity) + unchecked((uint)-1);
        return _Result;
    }
    internal static unsafe void AssignCharPointer(sbyte** _Obj, sbyte** value)
    {
        *(sbyte**)_Obj = *(sbyte**)value;
    }
    internal static unsafe Native.Allocator* GetAllocatorRef(Native.Allocator* _Arg)
    {
        return _Arg;
    }
    internal static unsafe double** GetDoublePointerRef(double** _Arg)
    {
        return _Arg;
    }
    internal static unsafe Native.Allocator* GetAllocatorRefAlt(Native.Allocator* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reinterprets the context as a predicate holder and passes it to azq; the action version
    /// below uses azv.
    /// </summary>
    internal static unsafe void ReleaseFuncContextHandle(CallbackContext* _Obj)
    {
        azq((msclr.PredicateHolder*)_Obj);
    }
    internal static unsafe void ReleaseActionContextHandle(CLI.CallbackContextAction* _Obj)
    {
        azv((msclr.ActionHolder*)_Obj);
    }
    internal static unsafe Native.NodeHi* GetNodeHiPointer(Native.NodeHi* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Zeros the two words at offsets 0 and 4; the tag and arguments are not read. The SeedPairJi
    /// and SeedPairJj versions do the same.
    /// </summary>
    internal static unsafe Native.SeedPairJh* ConstructSeedPairJh(Native.SeedPairJh* self, Native._One_then_variadic_args_t tag, Native.AllocArgTag* _Val1, Native._Zero_then_variadic_args_t* args)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.NodeHk* GetNodeHkPointer(Native.NodeHk* _Val)
    {
        return _Val;
    }
    internal static unsafe Native.SeedPairJi* ConstructSeedPairJi(Native.SeedPairJi* self, Native._One_then_variadic_args_t tag, Native.AllocArgTag* _Val1, Native._Zero_then_variadic_args_t* args)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.NodeHg* GetNodeHgPointer(Native.NodeHg* _Val)
    {
        return _Val;
    }
    internal static unsafe Native.SeedPairJj* ConstructSeedPairJj(Native.SeedPairJj* self, Native._One_then_variadic_args_t tag, Native.AllocArgTag* _Val1, Native._Zero_then_variadic_args_t* args)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }
    internal static unsafe Native.FuncContextPair* GetFuncContextRef(Native.FuncContextPair* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same move rule as MoveAssignFuncContextPair, without returning self: _Right is left zeroed,
    /// and self's old contents are not released.
    /// </summary>
    internal static unsafe void MoveAssignHdPair(Native.HdPair* self, Native.HdPair* _Right)
    {
        *(void**)self = *(void**)_Right;
        *(void**)((nint)self + 4) = *(void**)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
    }
    internal static unsafe Native.ActionContextPair* GetActionContextPairRef(Native.ActionContextPair* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Same move for HcPair: both slots are copied, then _Right is zeroed so only self owns its
    /// reference-count pointer.
    /// </summary>
    internal static unsafe void MoveAssignHcPair(Native.HcPair* self, Native.HcPair* _Right)
    {
        *(void**)self = *(void**)_Right;
        *(void**)((nint)self + 4) = *(void**)((nint)_Right + 4);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
    }
}
