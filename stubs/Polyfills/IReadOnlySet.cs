// Stands in for System.Collections.Generic.IReadOnlySet<T> (.NET 5+), which net48 lacks. A HashSet
// cannot take on a new interface here, so this is a read-only view of a HashSet that any HashSet
// converts to; it sees later changes to the set, as the interface would.
using System.Collections;

namespace System.Collections.Generic
{
    public sealed class IReadOnlySet<T> : IReadOnlyCollection<T>
    {
        private readonly HashSet<T> set;

        private IReadOnlySet(HashSet<T> set)
        {
            this.set = set;
        }

        public static implicit operator IReadOnlySet<T>(HashSet<T> set) => new IReadOnlySet<T>(set);

        public int Count => set.Count;

        public bool Contains(T item) => set.Contains(item);

        public IEnumerator<T> GetEnumerator() => set.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => set.GetEnumerator();
    }
}
