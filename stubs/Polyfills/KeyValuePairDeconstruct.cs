// Stands in for KeyValuePair<TKey, TValue>.Deconstruct (.NET Core 2.0+), which net48 lacks, so that
// "foreach (var (key, value) in dictionary)" compiles.
namespace System.Collections.Generic
{
    public static class KeyValuePairDeconstruct
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
