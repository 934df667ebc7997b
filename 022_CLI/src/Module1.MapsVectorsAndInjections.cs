/*
 * Provides low-level helpers for several node-based trees and for vectors of 12-byte elements and
 * 8-byte pair slots. All of them read and write raw 32-bit words at fixed byte offsets. Tree nodes
 * share a header in which the pointers at offsets 0 and 8 lead to further nodes, and a nonzero
 * byte at offset 13 marks the sentinel that CreateTreeSentinel builds; that byte is what stops
 * each recursive tree-destroy loop. Allocation helpers check a count limit, multiply by the
 * element size and choose null, bls or @new by byte total. Cursor and holder structs keep begin,
 * end and allocator words, so a partly built range can be committed or torn down. RaiseCallback is
 * the one place that invokes managed code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Native;

internal partial class Module1 {
	internal unsafe static CallbackContext2* IdentitySafePointer(CallbackContext2* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Swaps through a temporary; passing the same address for both pointers leaves it unchanged.
	/// </summary>
	internal unsafe static void SwapMapNodePointers(TreeNode** _Left, TreeNode** _Right)
	{
		TreeNode* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static void SwapUintPointers(uint* _Left, uint* _Right)
	{
		uint temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static OutStream* IdentityResourceHandle(OutStream* _Val)
	{
		return _Val;
	}

	internal unsafe static void SwapElectrodePointers(Electrode** _Left, Electrode** _Right)
	{
		Electrode* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static void SwapRefCountPointers(_Ref_count_base** _Left, _Ref_count_base** _Right)
	{
		_Ref_count_base* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// The header keeps an allocator word at offset 0 and a node pointer at offset 4. Zero means
	/// nothing is held; otherwise the 20-byte block, the per-node size AllocateMapNodes uses, is
	/// freed.
	/// </summary>
	internal unsafe static void ReleaseBufferHeader(UnitValue* header)
	{
		uint buffer = (uint)(*(int*)((nint)header + 4));
		if (buffer != 0u)
		{
			delete((void*)buffer, 20u);
		}
	}

	/// <summary>
	/// Only reinterprets the address, so the guard and the returned head are the same memory seen
	/// through a different type.
	/// </summary>
	internal unsafe static TreeRef* AsMapHead(NodeGuard* guard)
	{
		return (TreeRef*)guard;
	}

	internal unsafe static AllocatorRef* AsMapView(NodeGuard* guard)
	{
		return (AllocatorRef*)guard;
	}

	/// <summary>
	/// Same limit AllocateMapNodes enforces: 214748364 nodes of 20 bytes is 4294967280 bytes, the
	/// largest count whose byte total still fits in a uint.
	/// </summary>
	internal unsafe static uint MaxContainerSize(NodeGuard* guard)
	{
		return 214748364u;
	}

	internal unsafe static int* IdentityIntPointer(int* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The comparer takes no part in the result, which is a signed comparison of the two ints: 3
	/// against 7 gives true, 7 against 7 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLessThan(AllocatorRef* comparer, int* _Left, int* _Right)
	{
		return *_Left < *_Right;
	}

	/// <summary>
	/// Runs cbb, then frees the 12-byte holder only when bit 0 of flags is set. Flags 0 clears in
	/// place, flags 1 also releases the storage, and the pointer is returned either way.
	/// </summary>
	internal unsafe static void* DestroyListHolder(TreeIterator* holder, uint flags)
	{
		cbb(holder);
		if ((flags & 1u) != 0u)
		{
			delete((void*)holder, 12u);
		}
		return (void*)holder;
	}

	internal unsafe static TreeNode** IdentityMapNodePointer(TreeNode** _Val)
	{
		return _Val;
	}

	internal unsafe static TreeHead* IdentitySetHolder(TreeHead* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The buffer pointer sits at offset 8 of the holder and is passed to axg only when nonzero;
	/// the first parameter is not read.
	/// </summary>
	internal unsafe static void ReleaseSetHolderBuffer(TreeAllocator* __unnamed000, TreeHead* _Ptr)
	{
		uint buffer = (uint)(*(int*)((nint)_Ptr + 4 + 4));
		if (buffer != 0u)
		{
			axg((void*)buffer);
		}
	}

	internal unsafe static TreeNode* CreateMapNode(NodeGuard* guard, int* _Val)
	{
		return BuildMapNode(guard, _Val);
	}

	internal unsafe static void AssignMapNodePointer(TreeNode** _Obj, TreeNode** source)
	{
		*_Obj = *source;
	}

	internal unsafe static CallbackContext2* IdentitySafePointerArg(CallbackContext2* _Arg)
	{
		return _Arg;
	}

	internal unsafe static TreeNode** IdentityMapNodePointerArg(TreeNode** _Arg)
	{
		return _Arg;
	}

	internal unsafe static uint* IdentityUintPointerArg(uint* _Arg)
	{
		return _Arg;
	}

	internal unsafe static Electrode** IdentityElectrodePointer(Electrode** _Arg)
	{
		return _Arg;
	}

	internal unsafe static _Ref_count_base** IdentityRefCountPointer(_Ref_count_base** _Arg)
	{
		return _Arg;
	}

	internal unsafe static TreeRef* IdentityMapHead(TreeRef* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The slot holds three words: tree at 0, allocator at 4 and root node at 8. A zero tree word
	/// means there is nothing to destroy.
	/// </summary>
	internal unsafe static void DestroyMapHeadSlot(TreeRef.MapHeadSlot* slot)
	{
		uint tree = (uint)(*(int*)slot);
		if (tree != 0u)
		{
			DestroyMapTree((TreeRef*)tree, (TreeAlloc*)(*(int*)((nint)slot + 4)), (TreeNode*)(*(int*)((nint)slot + 8)));
		}
	}

	/// <summary>
	/// The node pointer is zeroed before allocating, so if AllocateMapNodes throws,
	/// ReleaseBufferHeader sees zero rather than an old pointer. One node is then taken from the
	/// allocator word at offset 0.
	/// </summary>
	internal unsafe static void ResetBufferHeader(UnitValue* header)
	{
		*(int*)((nint)header + 4) = 0;
		int allocator = *(int*)header;
		*(int*)((nint)header + 4) = (int)AllocateMapNodes((TreeAlloc*)allocator, 1u);
	}

	/// <summary>
	/// Records the allocator and leaves the node slot empty, which ResetBufferHeader and
	/// ReleaseBufferHeader rely on.
	/// </summary>
	internal unsafe static UnitValue* InitBufferHeader(UnitValue* header, TreeAlloc* _Al_)
	{
		*(int*)header = (int)_Al_;
		*(int*)((nint)header + 4) = 0;
		return header;
	}

	internal unsafe static AllocatorRef* AsMapViewFromHandle(UnitInit* handle)
	{
		return (AllocatorRef*)handle;
	}

	internal unsafe static TreeRef* ResetMapHead(TreeRef* head)
	{
		*(int*)head = 0;
		*(int*)((nint)head + 4) = 0;
		return head;
	}

	internal unsafe static uint MaxNodeCount(TreeAlloc* allocator)
	{
		return 214748364u;
	}

	internal unsafe static TreeNode* AllocateMapNodes(TreeAlloc* allocator, uint _Count)
	{
		// The limit is checked before multiplying, so the 20-byte product cannot wrap; avx is
		// called for larger counts.
		if (_Count > 214748364u)
		{
			avx();
		}
		uint bytes = _Count * 20u;
		void* memory;
		// A zero count yields null without allocating, totals of 4096 bytes or more go to bls and
		// smaller ones to @new. For example, 1 node is 20 bytes through @new, while 205 nodes is
		// 4100 bytes through bls.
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
		return (TreeNode*)memory;
	}

	internal unsafe static TreeAlloc* IdentityNodeAllocator(TreeAlloc* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// The same cbb step as DestroyListHolder, without ever freeing the holder.
	/// </summary>
	internal unsafe static void ClearListHolder(TreeIterator* holder)
	{
		cbb(holder);
	}

	/// <summary>
	/// Does the same buffer release as ReleaseSetHolder, then frees the 12-byte holder only when
	/// bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DestroySetHolder(TreeHead* holder, uint flags)
	{
		uint buffer = (uint)(*(int*)((nint)holder + 4 + 4));
		if (buffer != 0u)
		{
			axg((void*)buffer);
		}
		if ((flags & 1u) != 0u)
		{
			delete((void*)holder, 12u);
		}
		return (void*)holder;
	}

	internal unsafe static void ReleaseSetHolder(TreeHead* holder)
	{
		uint buffer = (uint)(*(int*)((nint)holder + 4 + 4));
		if (buffer != 0u)
		{
			axg((void*)buffer);
		}
	}

	/// <summary>
	/// Passes the guard reinterpreted as an allocator, together with its head word at offset 0, to
	/// cbc.
	/// </summary>
	internal unsafe static TreeNode* BuildMapNode(NodeGuard* guard, int* value)
	{
		int head = *(int*)guard;
		return cbc((TreeAlloc*)guard, head, value);
	}

	internal unsafe static TreeNode** IdentityMapNodePointerAlt(TreeNode** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyMapTree(TreeRef* tree, TreeAlloc* _Al, TreeNode* _Rootnode)
	{
		// Each pass recurses into the pointer at offset 8, then steps to the pointer at offset 0
		// and frees the current 20-byte node, until it reaches a node whose byte at offset 13 is
		// nonzero. Recursion depth follows only the offset-8 links; the offset-0 chain is walked
		// in the loop.
		while (*(sbyte*)((nint)_Rootnode + 13) == 0)
		{
			DestroyMapTree(tree, _Al, (TreeNode*)(*(int*)((nint)_Rootnode + 8)));
			TreeNode* node = _Rootnode;
			// The next node is read before the delete because the link lives inside the block
			// being freed.
			_Rootnode = (TreeNode*)(*(int*)_Rootnode);
			delete((void*)node, 20u);
		}
	}

	/// <summary>
	/// Applies the AllocateMapNodes limit without allocating; for example, 3 gives 60.
	/// </summary>
	internal static uint ComputeNodeBytes2(uint _Count)
	{
		if (_Count > 214748364u)
		{
			avx();
		}
		return _Count * 20u;
	}

	internal unsafe static void NoOpRangeDestroy(InitFlagRef* _First, InitFlagRef* _Last, AllocatorRef2* _Al)
	{
	}

	internal unsafe static void NoOpMapNodeDestroy(TreeRef* tree, TreeNode* _Ptr)
	{
	}

	internal unsafe static AllocatorRef2* AsAllocatorRef(TreeIterator* holder)
	{
		return (AllocatorRef2*)holder;
	}

	internal unsafe static void AssignInt(TreeAlloc* __unnamed000, int* _Ptr, int* value)
	{
		*_Ptr = *value;
	}

	internal unsafe static AllocatorRef2* AsAllocatorRefFromCore(ListCore* core)
	{
		return (AllocatorRef2*)core;
	}

	/// <summary>
	/// Returns the given address unchanged; the size and tag arguments are not read.
	/// </summary>
	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, i.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	/// <summary>
	/// Forwards to DestroyTreeBase, which passes the same address as both tree and allocator to
	/// ccd.
	/// </summary>
	internal unsafe static void DestroySetBase(SetBaseWrapper* set)
	{
		DestroyTreeBase((TreeBase2*)set);
	}

	internal unsafe static int* AsIntPairSlot(PairSlot* _Pr)
	{
		return (int*)_Pr;
	}

	internal unsafe static int* AsIntPairSlotOffset(PairSlot* _Pr)
	{
		return (int*)((nint)_Pr + 4);
	}

	/// <summary>
	/// A LinkNode begins with two ints at offsets 0 and 4 (the pair slot) followed by an Injection
	/// at offset 8. That gives 8 plus the 20-byte Injection, which is the 28 bytes DestroyLinkNode
	/// frees.
	/// </summary>
	internal unsafe static PairSlot* AsPairSlotFromLink(LinkNode* _Pr)
	{
		return (PairSlot*)_Pr;
	}

	internal unsafe static Injection* InjectionFromLink(LinkNode* _Pr)
	{
		return (Injection*)((nint)_Pr + 8);
	}

	/// <summary>
	/// The holder's word at offset 0 is a node pointer; the link starts 16 bytes into the node,
	/// past the header.
	/// </summary>
	internal unsafe static LinkNode* LinkFromNodePtr(NodePtrHolder* holder)
	{
		return (LinkNode*)(*(int*)holder + 16);
	}

	internal unsafe static void DestroyTreeBase(TreeBase2* tree)
	{
		ccd((TreeCore*)tree, (NodeAllocatorV*)tree);
	}

	/// <summary>
	/// VectorHolder keeps begin at offset 0, end at offset 4 and capacity end at offset 8, as
	/// ReallocateElementBuffer writes them.
	/// </summary>
	internal unsafe static ElementBuffer* ElementBufferFromHolder(VectorHolder* holder)
	{
		return (ElementBuffer*)(*(int*)((nint)holder + 4));
	}

	internal unsafe static ElementBuffer* ElementBufferStart(VectorHolder* holder)
	{
		return (ElementBuffer*)(*(int*)holder);
	}

	internal unsafe static void DestroyVectorHolder(VectorHolder* holder)
	{
		ccq(holder);
	}

	[SpecialName]
	internal unsafe static VectorHolder* CloneVectorHolder(VectorHolder* target, VectorHolder* _Right)
	{
		*(int*)target = 0;
		*(int*)((nint)target + 4) = 0;
		*(int*)((nint)target + 8) = 0;
		VectorHolder* rightEnd = (VectorHolder*)((nint)_Right + 4);
		// The count is the byte distance divided by the 12-byte element size: 36 bytes gives 3
		// elements.
		cch(target, (uint)((*(int*)rightEnd - *(int*)_Right) / 12), (ElementBuffer**)_Right, (ElementBuffer**)rightEnd);
		return target;
	}

	/// <summary>
	/// ElementBuffer keeps its begin pointer at offset 0 and its end pointer at offset 4.
	/// </summary>
	internal unsafe static PairSlot* PairSlotEnd(ElementBuffer* buffer)
	{
		return (PairSlot*)(*(int*)((nint)buffer + 4));
	}

	internal unsafe static PairSlot* PairSlotBegin(ElementBuffer* buffer)
	{
		return (PairSlot*)(*(int*)buffer);
	}

	/// <summary>
	/// Runs dmp, then frees the 8-byte object only when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DestroyInjections(Injections* injections, uint flags)
	{
		dmp(injections);
		if ((flags & 1u) != 0u)
		{
			delete((void*)injections, 8u);
		}
		return (void*)injections;
	}

	/// <summary>
	/// Runs dmq, then frees the 20-byte Injection only when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DestroyInjection(Injection* injection, uint flags)
	{
		dmq(injection);
		if ((flags & 1u) != 0u)
		{
			delete((void*)injection, 20u);
		}
		return (void*)injection;
	}

	internal unsafe static ElementBuffer* IdentityElementBuffer(ElementBuffer* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Zeroes begin, end and capacity end; the allocator argument is not stored.
	/// </summary>
	internal unsafe static VectorSentinel* InitVectorSentinel(VectorSentinel* sentinel, _One_then_variadic_args_t __unnamed000, VectorAllocator* _Val1)
	{
		*(int*)sentinel = 0;
		*(int*)((nint)sentinel + 4) = 0;
		*(int*)((nint)sentinel + 8) = 0;
		return sentinel;
	}

	internal unsafe static PairSlot* IdentityPairSlot(PairSlot* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Only the node pointer is recorded; the list argument is not kept.
	/// </summary>
	internal unsafe static NodePtrHolder* InitNodePtrHolder(NodePtrHolder* holder, TreeNodeV* _Pnode, TreeCore* _Plist)
	{
		*(int*)holder = (int)_Pnode;
		return holder;
	}

	/// <summary>
	/// Returns the first argument; the second is not read.
	/// </summary>
	internal unsafe static NodeAllocatorV* IdentityNodeAllocatorV(NodeAllocatorV* allocator, NodeAllocatorV* _Al)
	{
		return allocator;
	}

	internal unsafe static TreeCore* AsTreeCore(TreeBase2* tree)
	{
		return (TreeCore*)tree;
	}

	internal unsafe static TreeCore* AsTreeCoreView(TreeBase2* tree)
	{
		return (TreeCore*)tree;
	}

	internal unsafe static NodeAllocatorV* AsNodeAllocatorV(TreeBase2* tree)
	{
		return (NodeAllocatorV*)tree;
	}

	internal unsafe static NodeAllocatorV* AsNodeAllocatorVView(TreeBase2* tree)
	{
		return (NodeAllocatorV*)tree;
	}

	internal unsafe static VectorAllocator* IdentityVectorAllocator(VectorAllocator* allocator, VectorAllocator* _Al)
	{
		return allocator;
	}

	internal unsafe static VectorAllocator* AsVectorAllocator(VectorHolder* holder)
	{
		return (VectorAllocator*)holder;
	}

	[SpecialName]
	internal unsafe static VectorAllocator* AssignVectorAllocator(VectorAllocator* allocator, VectorAllocator* A_0)
	{
		return allocator;
	}

	[SpecialName]
	internal unsafe static NodeAllocatorV* AssignNodeAllocatorV(NodeAllocatorV* allocator, NodeAllocatorV* A_0)
	{
		return allocator;
	}

	internal unsafe static void DestroyTreeCore(TreeCore* tree, NodeAllocatorV* _Al, TreeNodeV* _Rootnode)
	{
		// Same walk as DestroyMapTree, but each 44-byte node goes through FreeTreeNode, which also
		// runs dmq on the Injection inside it.
		while (*(sbyte*)((nint)_Rootnode + 13) == 0)
		{
			DestroyTreeCore(tree, _Al, (TreeNodeV*)(*(int*)((nint)_Rootnode + 8)));
			TreeNodeV* node = _Rootnode;
			_Rootnode = (TreeNodeV*)(*(int*)_Rootnode);
			FreeTreeNode(_Al, node);
		}
	}

	/// <summary>
	/// Frees the 44-byte block without running dmq on its contents, unlike FreeTreeNode.
	/// </summary>
	internal unsafe static void FreeTreeNodeV(NodeAllocatorV* _Al, TreeNodeV* _Ptr)
	{
		delete((void*)_Ptr, 44u);
	}

	internal unsafe static NodeAllocatorV* IdentityNodeAllocatorVArg(NodeAllocatorV* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes two words; none of the other arguments are stored.
	/// </summary>
	internal unsafe static ViewHolder* InitViewHolder(ViewHolder* holder, _One_then_variadic_args_t __unnamed000, ViewRange* _Val1, _One_then_variadic_args_t* _Args_0, NodeAllocatorV* _Val)
	{
		*(int*)holder = 0;
		*(int*)((nint)holder + 4) = 0;
		return holder;
	}

	internal unsafe static VectorAllocator* IdentityVectorAllocatorArg(VectorAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementBuffer** IdentityElementBufferPointer(ElementBuffer** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementBuffer* DereferenceElementBuffer(ElementBuffer** _It)
	{
		return *_It;
	}

	internal unsafe static TreeCore* IdentityTreeCore(TreeCore* _Val)
	{
		return _Val;
	}

	internal unsafe static TreeCore* IdentityTreeCoreAlt(TreeCore* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyElementRange(ElementBuffer* _First, ElementBuffer* _Last, VectorAllocator* _Al)
	{
		// Runs cfe on each 12-byte element in the range; equal pointers mean nothing happens. The
		// distance must be a whole number of elements for the loop to land on _Last.
		while (_First != _Last)
		{
			cfe(_First);
			_First = (ElementBuffer*)((nint)_First + 12);
		}
	}

	internal unsafe static void ReleaseResetHolder(ResetHolder* holder)
	{
		// The holder keeps the allocator at offset 0 and the tree at offset 4; ccd runs only when
		// the tree word is nonzero.
		uint tree = (uint)(*(int*)((nint)holder + 4));
		if (tree != 0u)
		{
			ccd((TreeCore*)tree, (NodeAllocatorV*)(*(int*)holder));
		}
	}

	/// <summary>
	/// After this, ReleaseResetHolder finds a zero tree word and does nothing, so the tree is no
	/// longer destroyed through this holder.
	/// </summary>
	internal unsafe static void ClearResetHolder(ResetHolder* holder)
	{
		*(int*)((nint)holder + 4) = 0;
	}

	internal unsafe static NodeAllocatorV* AsNodeAllocatorVFromHolder(AllocatorHolder2* holder)
	{
		return (NodeAllocatorV*)holder;
	}

	internal unsafe static NodeAllocatorV* AsNodeAllocatorVFromHolderView(AllocatorHolder2* holder)
	{
		return (NodeAllocatorV*)holder;
	}

	internal unsafe static ViewRange* SelectViewRange(TreeBase2* tree, ViewRange* range)
	{
		return range;
	}

	internal unsafe static VectorAllocator* AsVectorAllocatorFromSentinel(VectorSentinel* sentinel)
	{
		return (VectorAllocator*)sentinel;
	}

	internal unsafe static InitHolder* InitInitHolder(InitHolder* holder)
	{
		*(int*)holder = 0;
		*(int*)((nint)holder + 4) = 0;
		*(int*)((nint)holder + 8) = 0;
		return holder;
	}

	internal unsafe static void ReleaseReleaseHolder(ReleaseHolder* holder)
	{
		// The vector pointer at offset 0 is passed to ccq only when nonzero.
		uint vector = (uint)(*(int*)holder);
		if (vector != 0u)
		{
			ccq((VectorHolder*)vector);
		}
	}

	internal unsafe static VectorAllocator* AsVectorAllocatorView(VectorHolder* holder)
	{
		return (VectorAllocator*)holder;
	}

	internal unsafe static void ReserveElements(VectorHolder* holder, uint _Newcapacity)
	{
		// Compares against the same 357913941 limit that AllocateElementBuffer checks, so ceg is
		// reached before avx for oversized requests.
		if (_Newcapacity > MaxElementCount(holder))
		{
			ceg();
		}
		ReallocateElementBuffer(holder, _Newcapacity);
	}

	internal unsafe static AllocatorHolder2* InitAllocatorHolder(AllocatorHolder2* holder, _One_then_variadic_args_t __unnamed000, NodeAllocatorV* _Val1)
	{
		*(int*)holder = 0;
		*(int*)((nint)holder + 4) = 0;
		return holder;
	}

	/// <summary>
	/// Stores the new pointer and returns the previous one.
	/// </summary>
	internal unsafe static TreeNodeV* ExchangeTreeNodePointer(TreeNodeV** _Val, TreeNodeV** _New_val)
	{
		TreeNodeV* old = *_Val;
		*_Val = *_New_val;
		return old;
	}

	internal unsafe static void FreeTreeNode(NodeAllocatorV* _Al, TreeNodeV* _Ptr)
	{
		// The Injection lies 24 bytes into the node: 16 bytes of header plus 8 into the link. It
		// is cleaned with dmq before the whole 44-byte block (16 plus a 28-byte LinkNode) is
		// freed.
		LinkNode* link = (LinkNode*)((nint)_Ptr + 16);
		dmq((Injection*)((nint)link + 8));
		delete((void*)_Ptr, 44u);
	}

	internal unsafe static void NoOpTreeNodePointer(TreeNodeV** _Obj)
	{
	}

	internal unsafe static ViewRange* IdentityViewRange(ViewRange* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementBuffer** IdentityElementBufferPointerAlt(ElementBuffer** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AppendElement(ElementCursor* cursor, ElementBuffer* value)
	{
		// The copy is built at the cursor's end, and the end advances by one 12-byte element only
		// after the copy returns. A copy that throws is therefore never counted for
		// ClearElementCursor.
		CloneElementBuffer((ElementBuffer*)(*(int*)((nint)cursor + 4)), value);
		*(int*)((nint)cursor + 4) = *(int*)((nint)cursor + 4) + 12;
	}

	internal unsafe static ElementBuffer* IdentityElementBufferAlt(ElementBuffer* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DestroyElementBuffer(VectorAllocator* __unnamed000, ElementBuffer* _Ptr)
	{
		cfe(_Ptr);
	}

	internal unsafe static TreeNodeV* CreateTreeSentinel(NodeAllocatorV* _Al)
	{
		// Every link of the single node points back to itself and both flag bytes are 1. The
		// nonzero byte at offset 13 is what ends the destroy loops when they reach this node.
		TreeNodeV* node = AllocateTreeNodes(_Al, 1u);
		*(int*)node = (int)node;
		*(int*)((nint)node + 4) = (int)node;
		*(int*)((nint)node + 8) = (int)node;
		*(sbyte*)((nint)node + 12) = 1;
		*(sbyte*)((nint)node + 13) = 1;
		return node;
	}

	internal unsafe static ElementBuffer* ReturnElementCursor(ElementCursor* cursor)
	{
		// Commits the built range by setting first equal to last, so a later ClearElementCursor
		// destroys nothing; the end is returned.
		int last = *(int*)((nint)cursor + 4);
		*(int*)cursor = last;
		return (ElementBuffer*)last;
	}

	internal unsafe static void ClearElementCursor(ElementCursor* cursor)
	{
		ElementBuffer* last = (ElementBuffer*)(*(int*)((nint)cursor + 4));
		ElementBuffer* current = (ElementBuffer*)(*(int*)cursor);
		// Destroys every element built so far, from first up to, but not including, last.
		while (current != last)
		{
			cfe(current);
			current = (ElementBuffer*)((nint)current + 12);
		}
	}

	/// <summary>
	/// First and last both start at the destination, an empty range; the allocator is kept at
	/// offset 8.
	/// </summary>
	internal unsafe static ElementCursor* InitElementCursor(ElementCursor* cursor, ElementBuffer* _Dest, VectorAllocator* _Al_)
	{
		*(int*)cursor = (int)_Dest;
		*(int*)((nint)cursor + 4) = (int)_Dest;
		*(int*)((nint)cursor + 8) = (int)_Al_;
		return cursor;
	}

	internal unsafe static ViewRange* AsViewRange(TreeBase2* tree)
	{
		return (ViewRange*)tree;
	}

	internal unsafe static VectorAllocator* AsVectorAllocatorFromSentinelView(VectorSentinel* sentinel)
	{
		return (VectorAllocator*)sentinel;
	}

	internal unsafe static void ReallocateElementBuffer(VectorHolder* holder, uint _Newcapacity)
	{
		// Begin and end are both set to the new block, meaning empty. Capacity end is the block
		// plus 12 bytes per element: 4 elements puts it 48 bytes past begin. The earlier pointers
		// are overwritten.
		ElementBuffer* buffer = AllocateElementBuffer((VectorAllocator*)holder, _Newcapacity);
		*(int*)holder = (int)buffer;
		*(int*)((nint)holder + 4) = (int)buffer;
		*(int*)((nint)holder + 8) = (int)((int)_Newcapacity * 12 + (nint)buffer);
	}

	/// <summary>
	/// 357913941 elements of 12 bytes is 4294967292 bytes, the largest count whose byte total fits
	/// in a uint.
	/// </summary>
	internal unsafe static uint MaxElementCount(VectorHolder* holder)
	{
		return 357913941u;
	}

	/// <summary>
	/// Runs cfe, then frees the 12-byte element only when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DestroyElement(ElementBuffer* element, uint flags)
	{
		cfe(element);
		if ((flags & 1u) != 0u)
		{
			delete((void*)element, 12u);
		}
		return (void*)element;
	}

	internal unsafe static LinkNode* IdentityLinkNode(LinkNode* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Cleans the Injection at offset 8 of the link in place without freeing the link.
	/// </summary>
	internal unsafe static void ResetLinkNode(NodeAllocatorV* __unnamed000, LinkNode* _Ptr)
	{
		dmq((Injection*)((nint)_Ptr + 8));
	}

	internal unsafe static TreeNodeV* CreateTreeNodeFromBase(TreeBase2* tree, LinkNode* _Val)
	{
		return CreateTreeNodeFromBaseAlt(tree, _Val);
	}

	internal unsafe static ElementBuffer* IdentityElementBufferArg(ElementBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyElementPair(VectorAllocator* __unnamed000, ElementBuffer* _Ptr, ElementBuffer* source)
	{
		// Builds a copy of source at _Ptr through CloneElementBuffer; nothing is destroyed here.
		CloneElementBuffer(_Ptr, source);
	}

	internal unsafe static void AssignTreeNodePointer(TreeNodeV** _Obj, TreeNodeV** source)
	{
		*_Obj = *source;
	}

	internal unsafe static ElementBuffer* AllocateElementsFromCount(VectorAllocator* _Al, uint* _Count)
	{
		return AllocateElementBuffer(_Al, *_Count);
	}

	internal unsafe static void ReleaseTreeCoreSlot(TreeCore.TreeCoreSlot* slot)
	{
		// The slot holds tree, allocator and root at offsets 0, 4 and 8; the tree is walked only
		// when its word is nonzero.
		uint tree = (uint)(*(int*)slot);
		if (tree != 0u)
		{
			DestroyTreeCoreAlt((TreeCore*)tree, (NodeAllocatorV*)(*(int*)((nint)slot + 4)), (TreeNodeV*)(*(int*)((nint)slot + 8)));
		}
	}

	internal unsafe static ViewRange* AsViewRangeFromHolder(ViewHolder* holder)
	{
		return (ViewRange*)holder;
	}

	internal unsafe static TreeCore* ResetTreeCore(TreeCore* tree)
	{
		*(int*)tree = 0;
		*(int*)((nint)tree + 4) = 0;
		return tree;
	}

	internal unsafe static TreeNodeV* AllocateTreeNodes(NodeAllocatorV* allocator, uint _Count)
	{
		// 97612893 nodes of 44 bytes is 4294967292 bytes, the largest count that fits in a uint.
		// 93 nodes is 4092 bytes through @new, while 94 nodes is 4136 bytes through bls.
		if (_Count > 97612893u)
		{
			avx();
		}
		uint bytes = _Count * 44u;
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
		return (TreeNodeV*)memory;
	}

	internal unsafe static uint MaxVectorCount(VectorAllocator* allocator)
	{
		return 357913941u;
	}

	internal unsafe static void DestroyElementSingle(ElementBuffer* element)
	{
		cfe(element);
	}

	internal unsafe static void* DestroyLinkNode(LinkNode* link, uint flags)
	{
		// Cleans the Injection at offset 8, then frees the 28-byte link only when bit 0 of flags
		// is set.
		dmq((Injection*)((nint)link + 8));
		if ((flags & 1u) != 0u)
		{
			delete((void*)link, 28u);
		}
		return (void*)link;
	}

	internal unsafe static void ResetLinkNodeAlt(LinkNode* link)
	{
		dmq((Injection*)((nint)link + 8));
	}

	internal unsafe static TreeNodeV* CreateTreeNodeFromBaseAlt(TreeBase2* tree, LinkNode* link)
	{
		// Passes the tree reinterpreted as an allocator, with its head word at offset 0, to cfh.
		int head = *(int*)tree;
		return cfh((NodeAllocatorV*)tree, head, link);
	}

	internal unsafe static TreeNodeV** IdentityTreeNodePointer(TreeNodeV** _Val)
	{
		return _Val;
	}

	internal unsafe static TreeNodeV** IdentityTreeNodePointerArg(TreeNodeV** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyTreeCoreAlt(TreeCore* tree, NodeAllocatorV* _Al, TreeNodeV* _Rootnode)
	{
		// Same walk as DestroyTreeCore, freeing each node through FreeTreeNode.
		while (*(sbyte*)((nint)_Rootnode + 13) == 0)
		{
			DestroyTreeCoreAlt(tree, _Al, (TreeNodeV*)(*(int*)((nint)_Rootnode + 8)));
			TreeNodeV* node = _Rootnode;
			_Rootnode = (TreeNodeV*)(*(int*)_Rootnode);
			FreeTreeNode(_Al, node);
		}
	}

	internal unsafe static ElementBuffer* AllocateElementBuffer(VectorAllocator* allocator, uint _Count)
	{
		// Same scheme as AllocateMapNodes with 12-byte elements: 341 elements is 4092 bytes
		// through @new, while 342 is 4104 bytes through bls.
		if (_Count > 357913941u)
		{
			avx();
		}
		uint bytes = _Count * 12u;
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
		return (ElementBuffer*)memory;
	}

	[SpecialName]
	internal unsafe static ElementBuffer* CloneElementBuffer(ElementBuffer* target, ElementBuffer* _Right)
	{
		*(int*)target = 0;
		*(int*)((nint)target + 4) = 0;
		*(int*)((nint)target + 8) = 0;
		ElementBuffer* rightEnd = (ElementBuffer*)((nint)_Right + 4);
		// The shift divides the byte distance by the 8-byte pair-slot size: 24 bytes gives 3
		// slots.
		cfl(target, (uint)(*(int*)rightEnd - *(int*)_Right >> 3), (PairSlot**)_Right, (PairSlot**)rightEnd);
		return target;
	}

	internal unsafe static LinkNode* IdentityLinkNodeArg(LinkNode* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Applies the AllocateElementBuffer limit without allocating; for example, 5 gives 60.
	/// </summary>
	internal static uint ComputeElementBytes(uint _Count)
	{
		if (_Count > 357913941u)
		{
			avx();
		}
		return _Count * 12u;
	}

	internal unsafe static void NoOpPairRange(PairSlot* _First, PairSlot* _Last, BufferAllocator* _Al)
	{
	}

	internal unsafe static AllocatorHolderB* InitAllocatorHolderB(AllocatorHolderB* holder, _One_then_variadic_args_t __unnamed000, BufferAllocator* _Val1)
	{
		*(int*)holder = 0;
		*(int*)((nint)holder + 4) = 0;
		*(int*)((nint)holder + 8) = 0;
		return holder;
	}

	internal unsafe static BufferAllocator* IdentityBufferAllocator(BufferAllocator* allocator, BufferAllocator* _Al)
	{
		return allocator;
	}

	internal unsafe static void NoOpTreeCoreNode(TreeCore* tree, TreeNodeV* _Ptr)
	{
	}

	internal unsafe static BufferAllocator* AsBufferAllocator(ElementBuffer* buffer)
	{
		return (BufferAllocator*)buffer;
	}

	internal unsafe static BufferAllocator* AsBufferAllocatorView(ElementBuffer* buffer)
	{
		return (BufferAllocator*)buffer;
	}

	[SpecialName]
	internal unsafe static BufferAllocator* AssignBufferAllocator(BufferAllocator* allocator, BufferAllocator* A_0)
	{
		return allocator;
	}

	internal unsafe static void AssignTreeNodePointerAlt(TreeNodeV** _Obj, TreeNodeV** source)
	{
		*_Obj = *source;
	}

	internal unsafe static BufferAllocator* IdentityBufferAllocatorArg(BufferAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PairSlot** IdentityPairSlotPointer(PairSlot** _Arg)
	{
		return _Arg;
	}

	internal unsafe static PairSlot* MovePairRange(PairSlot* _First, PairSlot* _Last, PairSlot* _Dest, BufferAllocator* _Al)
	{
		MovePairSlotRange(_First, _Last, _Dest);
		// The result is the destination advanced by whole 8-byte slots. A 24-byte range gives dest
		// plus 24, the same as MovePairSlotRange returns when the distance is a multiple of 8.
		return (PairSlot*)((((nint)_Last - (nint)_First) >> 3) * 8 + (nint)_Dest);
	}

	internal unsafe static PairSlot* DereferencePairSlot(PairSlot** _It)
	{
		return *_It;
	}

	internal unsafe static PairSlot* DereferencePairSlotAlt(PairSlot** _Val)
	{
		return *_Val;
	}

	internal unsafe static void ReleaseLongBuffer(LongBuffer* buffer)
	{
		// LongBuffer keeps the allocator at offset 0 and a 44-byte node at offset 4, which is
		// freed only when nonzero.
		uint node = (uint)(*(int*)((nint)buffer + 4));
		if (node != 0u)
		{
			delete((void*)node, 44u);
		}
	}

	internal unsafe static void ResetLongBuffer(LongBuffer* buffer)
	{
		*(int*)((nint)buffer + 4) = 0;
		int allocator = *(int*)buffer;
		*(int*)((nint)buffer + 4) = (int)AllocateTreeNodes((NodeAllocatorV*)allocator, 1u);
	}

	internal unsafe static TreeNodeV* ReleaseTreeNodeFromLong(LongBuffer* buffer)
	{
		// Hands the node to the caller and zeroes the slot, so ReleaseLongBuffer no longer frees
		// it.
		int node = *(int*)((nint)buffer + 4);
		*(int*)((nint)buffer + 4) = 0;
		return (TreeNodeV*)node;
	}

	internal unsafe static LongBuffer* InitLongBuffer(LongBuffer* buffer, NodeAllocatorV* _Al_)
	{
		*(int*)buffer = (int)_Al_;
		*(int*)((nint)buffer + 4) = 0;
		return buffer;
	}

	internal unsafe static BufferAllocator* AsBufferAllocatorFromHolder(AllocatorHolderB* holder)
	{
		return (BufferAllocator*)holder;
	}

	internal unsafe static BufferAllocator* AsBufferAllocatorFromHolderView(AllocatorHolderB* holder)
	{
		return (BufferAllocator*)holder;
	}

	internal unsafe static HolderK* InitHolderK(HolderK* holder)
	{
		*(int*)holder = 0;
		*(int*)((nint)holder + 4) = 0;
		*(int*)((nint)holder + 8) = 0;
		return holder;
	}

	internal unsafe static void ReleaseReleaseHolderL(ReleaseHolderL* holder)
	{
		// Runs cfe on the buffer at offset 0 when nonzero; the buffer's own storage is not freed
		// here.
		uint buffer = (uint)(*(int*)holder);
		if (buffer != 0u)
		{
			cfe((ElementBuffer*)buffer);
		}
	}

	internal unsafe static void ReserveElementBufferAlt(ElementBuffer* buffer, uint _Newcapacity)
	{
		// Calls cgs when the capacity is over the pair-slot limit, before ReallocatePairSlots
		// could reach avx.
		if (_Newcapacity > MaxPairSlotCount(buffer))
		{
			cgs();
		}
		ReallocatePairSlots(buffer, _Newcapacity);
	}

	[SpecialName]
	internal unsafe static PairSlot* AssignPairSlot(PairSlot* target, PairSlot* A_0)
	{
		*(int*)target = *(int*)A_0;
		*(int*)((nint)target + 4) = *(int*)((nint)A_0 + 4);
		return target;
	}

	internal unsafe static TreeNodeV** IdentityTreeNodePointerSecond(TreeNodeV** _Arg)
	{
		return _Arg;
	}

	internal unsafe static PairSlot** IdentityPairSlotPointerAlt(PairSlot** _Arg)
	{
		return _Arg;
	}

	internal unsafe static PairSlot* IdentityPairSlotArg(PairSlot* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static PairSlot* MovePairSlotRange(PairSlot* _First, PairSlot* _Last, PairSlot* _Dest)
	{
		uint bytes = (uint)((nint)_Last - (nint)_First);
		// memmove allows the source and destination to overlap. The return is dest plus the byte
		// count: 16 bytes gives dest plus 16, and an empty range returns dest.
		memmove((void*)_Dest, (void*)_First, bytes);
		return (PairSlot*)((nint)_Dest + (int)bytes);
	}

	internal unsafe static TreeNodeV* ExchangeTreeNodeVoidPointer(TreeNodeV** _Val, void** _New_val)
	{
		TreeNodeV* old = *_Val;
		*_Val = (TreeNodeV*)(*_New_val);
		return old;
	}

	internal unsafe static PairSlot* PairSlotFromCursor(CursorHolder* cursor)
	{
		// Commits the same way ReturnElementCursor does. NoOpCursorHolder has no cleanup to skip
		// because it destroys nothing.
		int last = *(int*)((nint)cursor + 4);
		*(int*)cursor = last;
		return (PairSlot*)last;
	}

	internal unsafe static void NoOpCursorHolder(CursorHolder* cursor)
	{
	}

	internal unsafe static CursorHolder* InitCursorHolder(CursorHolder* cursor, PairSlot* _Dest, BufferAllocator* _Al_)
	{
		*(int*)cursor = (int)_Dest;
		*(int*)((nint)cursor + 4) = (int)_Dest;
		*(int*)((nint)cursor + 8) = (int)_Al_;
		return cursor;
	}

	internal unsafe static void ReallocatePairSlots(ElementBuffer* buffer, uint _Newcapacity)
	{
		// Pair slots are 8 bytes, so capacity 4 puts capacity end 32 bytes past begin; begin and
		// end start equal.
		PairSlot* slots = AllocatePairSlots((BufferAllocator*)buffer, _Newcapacity);
		*(int*)buffer = (int)slots;
		*(int*)((nint)buffer + 4) = (int)slots;
		*(int*)((nint)buffer + 8) = (int)((int)_Newcapacity * 8 + (nint)slots);
	}

	internal unsafe static uint MaxPairSlotCount(ElementBuffer* buffer)
	{
		// 536870911 slots of 8 bytes is 4294967288 bytes, the largest count whose byte total fits
		// in a uint.
		return 536870911u;
	}

	internal unsafe static PairSlot* CopyBytes(sbyte* _First_ch, PairSlot* _Dest, uint _Byte_count, uint _Object_count)
	{
		// Only the byte count drives the copy; the object count is not read.
		memmove((void*)_Dest, (void*)_First_ch, _Byte_count);
		return (PairSlot*)((nint)_Dest + (int)_Byte_count);
	}

	internal unsafe static PairSlot* IdentityPairSlotArgAlt(PairSlot* _Arg)
	{
		return _Arg;
	}

	internal unsafe static PairSlot* AllocatePairSlotsFromCount(BufferAllocator* _Al, uint* _Count)
	{
		return AllocatePairSlots(_Al, *_Count);
	}

	internal unsafe static uint MaxPairSlotCountAlt(BufferAllocator* A_0)
	{
		return 536870911u;
	}

	internal unsafe static PairSlot* AllocatePairSlots(BufferAllocator* allocator, uint _Count)
	{
		if (_Count > 536870911u)
		{
			avx();
		}
		// Shifting by 3 multiplies by 8. 511 slots is 4088 bytes through @new, while 512 slots is
		// exactly 4096 bytes and goes to bls.
		uint bytes = _Count << 3;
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
		return (PairSlot*)memory;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, g.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void* PlacementNew(uint __unnamed000, void* _Where, am.__clr_placement_new_t __unnamed002)
	{
		return _Where;
	}

	internal unsafe static void RaiseCallback(NodePair* context, int value)
	{
		try
		{
			// The word at offset 0 of the context is the handle that GetActionFromHandle turns
			// into the delegate; a null delegate means nothing is invoked.
			CLI.CallbackContextAction* handle = (CLI.CallbackContextAction*)(*(int*)context);
			Action<int> callback = GetActionFromHandle((ActionHandle*)handle);
			if (callback != null)
			{
				callback.Invoke(value);
			}
		}
		catch (Exception ex)
		{
			// Exceptions from the lookup or the callback are caught here and only their message is
			// written to the console.
			Console.WriteLine("Error in callback: {0}", ex.Message);
		}
	}

	internal unsafe static void ReleaseCallbackContext(NodePair* context)
	{
		// The buffer at offset 4 of the context is passed to axg only when nonzero.
		uint buffer = (uint)(*(int*)((nint)context + 4));
		if (buffer != 0u)
		{
			axg((void*)buffer);
		}
	}

	internal unsafe static void ClearWrapperWp(WrapperWp* wrapper)
	{
		// ClearTreeBaseWt passes the same address as both header and allocator to cia.
		ClearTreeBaseWt((AllocatorBase*)wrapper);
	}

	internal unsafe static int* IntFromNodeWq(NodeBase* _Pr)
	{
		return (int*)_Pr;
	}

	/// <summary>
	/// NodeBase holds an int at offset 0 followed by a NativeBuffer at offset 4.
	/// </summary>
	internal unsafe static NativeBuffer* StFromNodeWq(NodeBase* _Pr)
	{
		return (NativeBuffer*)((nint)_Pr + 4);
	}

	internal unsafe static int* IntFromNodeTx(NodeTx* node)
	{
		// The node word at offset 0 points at a node whose value starts 16 bytes in, past the
		// header.
		return (int*)(*(int*)node + 16);
	}

	internal unsafe static uint SizeOfContainer(NodeGuard* guard)
	{
		// Reads the word at offset 4 of the guard as the element count.
		return (uint)(*(int*)((nint)guard + 4));
	}

	internal unsafe static NodeHolder* InitNodeHolder(NodeHolder* holder)
	{
		cic((NodeWs*)holder);
		return holder;
	}

	internal unsafe static NodeBase* NodeFromHolder(NodeHolder* holder)
	{
		return (NodeBase*)(*(int*)holder + 16);
	}

	internal unsafe static void ClearTreeBaseWt(AllocatorBase* tree)
	{
		cia((TreeHeader*)tree, (Allocator3*)tree);
	}

	internal unsafe static void* DestroyLevelGrid(LevelGrid* grid, uint flags)
	{
		dmy(grid);
		if ((flags & 1u) != 0u)
		{
			// Runs dmy, then frees the 8-byte grid only when bit 0 of flags is set.
			delete((void*)grid, 8u);
		}
		return (void*)grid;
	}

	internal unsafe static NodeHolder* InitNodeHolderWithNode(NodeHolder* holder, TreeNodePtr* A_0, TreeHeader* A_1)
	{
		*(int*)holder = (int)A_0;
		return holder;
	}

	internal unsafe static NodePair* IdentityCallbackContext(NodePair* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void SetSinkCallback(FwHolder* holder, NodePair* _Val)
	{
		*(int*)((nint)holder + 36) = (int)cik((ContainerBase*)holder, _Val);
	}

	internal unsafe static NodeBase* NodeFromNodeWs(NodeWs* node)
	{
		return (NodeBase*)(*(int*)node + 16);
	}

	internal unsafe static NodeWs* InitNodeWs(NodeWs* node, TreeNodePtr* _Pnode, TreeHeader* _Plist)
	{
		*(int*)node = (int)_Pnode;
		return node;
	}

	internal unsafe static Allocator3* IdentityTreeAllocatorZ(Allocator3* allocator, Allocator3* _Al)
	{
		return allocator;
	}

	internal unsafe static TreeHeader* AsTreeAllocator(AllocatorBase* tree)
	{
		return (TreeHeader*)tree;
	}

	internal unsafe static Allocator3* AsTreeAllocatorZ(AllocatorBase* tree)
	{
		return (Allocator3*)tree;
	}

	internal unsafe static Allocator3* AsTreeAllocatorZView(AllocatorBase* tree)
	{
		return (Allocator3*)tree;
	}

	[SpecialName]
	internal unsafe static Allocator3* AssignTreeAllocatorZ(Allocator3* allocator, Allocator3* A_0)
	{
		return allocator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AlwaysTrue(NodePair* _Arg)
	{
		// Returns true whatever the context holds.
		return true;
	}

	internal unsafe static void DestroyTreeWv(TreeHeader* tree, Allocator3* _Al, TreeNodePtr* _Rootnode)
	{
		// Same walk as DestroyMapTree, but with 28-byte nodes freed by FreeTreeNodeWu.
		while (*(sbyte*)((nint)_Rootnode + 13) == 0)
		{
			DestroyTreeWv(tree, _Al, (TreeNodePtr*)(*(int*)((nint)_Rootnode + 8)));
			TreeNodePtr* node = _Rootnode;
			_Rootnode = (TreeNodePtr*)(*(int*)_Rootnode);
			FreeTreeNodeWu(_Al, node);
		}
	}

	internal unsafe static void FreeTreeNodeWu(Allocator3* _Al, TreeNodePtr* _Ptr)
	{
		// Frees the 28-byte node without any cleanup of its contents.
		delete((void*)_Ptr, 28u);
	}

	internal unsafe static Allocator3* IdentityTreeAllocatorZArg(Allocator3* _Arg)
	{
		return _Arg;
	}
}
