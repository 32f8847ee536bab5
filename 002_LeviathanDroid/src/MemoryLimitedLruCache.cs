/*
 * Keeps a least-recently-used set of bitmaps under a kilobyte budget. A dictionary finds each
 * key's node in a linked list whose front is the most recently used entry. A running total,
 * updated on every Put, decides how many entries drop off the back of the list.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace Leviathan.Droid
{
    /// <summary>
    /// Keeps bitmaps by key up to maxSize kilobytes in all. A Put past the limit drops the least
    /// recently used bitmaps first; Get counts as a use.
    /// </summary>
    public class MemoryLimitedLruCache
    {
        readonly int maxSize;
        /// <summary>
        /// Running sum of SizeOf over every cached bitmap, in whole kilobytes. It stays equal to
        /// the list's contents only because Put subtracts a replaced bitmap's size before adding
        /// the new one.
        /// </summary>
        int size;
        readonly LinkedList<KeyValuePair<string, Bitmap>> order = new LinkedList<KeyValuePair<string, Bitmap>>();
        /// <summary>
        /// Maps each key to its node, so Get and Put can find and move an entry without walking the
        /// list.
        /// </summary>
        readonly Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>> entries = new Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>>();

        public MemoryLimitedLruCache(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public Bitmap Get(string key)
        {
            if (!entries.TryGetValue(key, out var node))
                return null;

            // Moving the node to the front marks it as just used, so eviction reaches it last.
            order.Remove(node);
            order.AddFirst(node);
            return node.Value.Value;
        }

        public void Put(string key, Bitmap bitmap)
        {
            if (entries.TryGetValue(key, out var old))
            {
                order.Remove(old);
                size -= SizeOf(old.Value.Value);
            }

            // The new entry goes to the front, so older entries are dropped before it.
            entries[key] = order.AddFirst(new KeyValuePair<string, Bitmap>(key, bitmap));
            size += SizeOf(bitmap);

            // Drops entries from the back until the total fits. If one bitmap alone is larger than
            // maxSize, it is removed as well and the cache ends up empty.
            while (size > maxSize)
            {
                var last = order.Last;
                order.RemoveLast();
                entries.Remove(last.Value.Key);
                size -= SizeOf(last.Value.Value);
            }
        }

        static int SizeOf(Bitmap bitmap)
        {
            // Integer division rounds down: a 5000-byte bitmap counts as 4, and any bitmap under
            // 1024 bytes counts as 0.
            return bitmap.ByteCount / 1024;
        }
    }
}
