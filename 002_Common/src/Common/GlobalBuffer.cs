/*
 * Lends out cleared List buffers per element type: Get pops one from a small per-type stack or
 * builds a new one, and Dispose clears it and pushes it back. On first use each element type
 * registers a clear callback and a memory-report callback with GlobalBufferHelper, so the helper
 * can empty or measure every pool without knowing their types. All stack access is locked on the
 * per-type stack list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Common {
    /// <summary>
    /// 全局性buffer池
    /// </summary>
    public static class GlobalBufferHelper {
        internal static List<Func<STuple<Type, int>>> _getInfoItems = new List<Func<STuple<Type, int>>>();
        internal static List<Action> _clearItems = new List<Action>();

        public static void Clear() {
            for (int i = 0; i < _clearItems.Count; i++) {
                _clearItems[i]();
            }
        }

        public static int GetTotalMemoryUsed() {
            int total = 0;
            for (int i = 0; i < _getInfoItems.Count; i++) {
                total += _getInfoItems[i]().Item2;
            }
            return total;
        }

        public static void GetAllTypes(List<Type> types) {
            types.Clear();
            for (int i = 0; i < _getInfoItems.Count; i++) {
                types.Add(_getInfoItems[i]().Item1);
            }
        }
    }

    public class GlobalBuffer<T> : List<T>, IDisposable {
        /// <summary>
        /// Per-element size used only for estimates: the marshaled size for value types (int gives
        /// 4) and the pointer size for references.
        /// </summary>
        public static readonly int ElementSize = typeof(T).IsValueType ? Marshal.SizeOf(typeof(T)) : IntPtr.Size;

        private const int MaxStackSize = 16;
        private const int MaxCapacity = 256;

        private static List<GlobalBuffer<T>> _poolOnStack = new List<GlobalBuffer<T>>();

        static GlobalBuffer() {
            // The static constructor runs once per element type, so each type is registered with
            // the helper exactly once.
            GlobalBufferHelper._clearItems.Add(() => { ClearAll(); });
            GlobalBufferHelper._getInfoItems.Add(() => { return STuple.Create(typeof(T), GetTotalMemoryUsed()); });
        }

        public static int GetTotalMemoryUsed() {
            lock (_poolOnStack) {
                int total = 0;
                for (int i = 0; i < _poolOnStack.Count; i++) {
                    // Only idle pooled buffers are counted, and by capacity rather than length;
                    // three idle int buffers of capacity 256 give 3072.
                    total += _poolOnStack[i].Capacity * ElementSize;
                }
                return total;
            }
        }

        public static void ClearAll() {
            lock (_poolOnStack) {
                _poolOnStack.Clear();
            }
        }

        public static GlobalBuffer<T> Get() {
            lock (_poolOnStack) {
                GlobalBuffer<T> obj = null;
                int count = _poolOnStack.Count;
                int lastIndex = count - 1;
                if (lastIndex >= 0) {
                    // Reuses the most recently returned buffer; resetting the flag lets this loan
                    // be disposed, and so returned, again.
                    obj = _poolOnStack[lastIndex];
                    _poolOnStack.RemoveAt(lastIndex);
                    obj._dispose = false;
                }
                else {
                    obj = new GlobalBuffer<T>();
                }
                return obj;
            }
        }

        private bool _dispose;
        public void Dispose() {
            // A second Dispose on the same loan does nothing, so one buffer cannot be pushed onto
            // the stack twice.
            if (_dispose) {
                return;
            }

            try {
                _dispose = true;

                Clear();
            }
            finally {
                lock (_poolOnStack) {
                    // A buffer returned to an empty stack keeps its full capacity; later ones are
                    // cut down to 256 elements.
                    if (_poolOnStack.Count > 0) {
                        if (Capacity > MaxCapacity) {
                            Capacity = MaxCapacity;
                        }
                    }

                    // Once 16 buffers are pooled, further returns are not kept and are left to the
                    // garbage collector.
                    if (_poolOnStack.Count < MaxStackSize) {
                        _poolOnStack.Add(this);
                    }
                }
            }
        }

        public List<T> ToList() {
            int count = Count;
            // Copies into a fresh list sized to Count, so the copy stays valid after this buffer
            // is disposed and reused.
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++) {
                list.Add(this[i]);
            }
            return list;
        }
    }
}
