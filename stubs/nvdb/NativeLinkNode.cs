// Stand-in for the native model engine (nvdb): NativeLinkNode, the engine's list of ids, written from what our callers use.

namespace NativeLayouts
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The native list of ids our wrappers read by size() and at(i). It is a handle into the engine's in-memory store,
    /// whose value is the unmanaged block of the ids.
    /// </summary>
    public unsafe struct NativeLinkNode
    {
        /// <summary>Key of the object in <see cref="nvdb.NativeStore"/>.</summary>
        public int Handle;

        /// <summary>A native list of <paramref name="ids"/> owned by <paramref name="pool"/>.</summary>
        public static NativeLinkNode* Create(nvdb.ObjectPool* pool, IEnumerable<int> ids)
        {
            List<int> list = new List<int>(ids);
            int* block = (int*)Marshal.AllocHGlobal(sizeof(int) * System.Math.Max(1, list.Count));
            for (int i = 0; i < list.Count; ++i)
                block[i] = list[i];
            return nvdb.ObjectPool.Allocate<NativeLinkNode>(pool, new IdBlock((System.IntPtr)block, list.Count));
        }

        /// <summary>Number of ids.</summary>
        public ulong size()
        {
            fixed (NativeLinkNode* self = &this)
                return (ulong)nvdb.NativeStore.Get<IdBlock>(self).Count;
        }

        /// <summary>Address of the id at <paramref name="index"/>.</summary>
        public int* at(ulong index)
        {
            fixed (NativeLinkNode* self = &this)
                return (int*)nvdb.NativeStore.Get<IdBlock>(self).Block + (long)index;
        }

        /// <summary>The unmanaged block of ids and their number.</summary>
        private sealed class IdBlock
        {
            public readonly System.IntPtr Block;
            public readonly int Count;

            public IdBlock(System.IntPtr block, int count)
            {
                Block = block;
                Count = count;
            }
        }
    }
}
