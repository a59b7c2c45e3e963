// Stands in for System.Array.Fill (.NET Core 2.0+), which net48 lacks, as a static extension of
// Array so that calls read Array.Fill as they do on newer frameworks.
namespace System
{
    public static class ArrayFill
    {
        extension(Array)
        {
            public static void Fill<T>(T[] array, T value)
            {
                Fill(array, value, 0, array.Length);
            }

            /// <summary>
            /// Throws when startIndex and count leave the array.
            /// </summary>
            public static void Fill<T>(T[] array, T value, int startIndex, int count)
            {
                if (startIndex < 0 || count < 0 || startIndex > array.Length - count)
                {
                    throw new ArgumentOutOfRangeException(nameof(startIndex));
                }
                for (int i = startIndex; i < startIndex + count; i++)
                {
                    array[i] = value;
                }
            }
        }
    }
}
