/*
 * Pairs a key of any type T with a KeyType, both settable after construction.
 */
using System;

namespace Sky.NetCore.Model
{
    public class CollectionItemKey<T>
    {
        public KeyType Type { get; set; }
        public T Key { get; set; }
    }
}
