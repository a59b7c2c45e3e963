// Stands in for the static float.Max (.NET 7+ generic maths), which net48 lacks, as a static
// extension of float so that calls read float.Max as they do on newer frameworks.
namespace System
{
    public static class FloatMax
    {
        extension(float)
        {
            public static float Max(float x, float y) => Math.Max(x, y);
        }
    }
}
