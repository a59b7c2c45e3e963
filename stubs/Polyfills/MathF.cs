// Stands in for System.MathF (.NET Core 2.0+), which net48 lacks: the single-precision maths the
// editor calls, computed in double and narrowed to float.
namespace System
{
    public static class MathF
    {
        public const float PI = 3.14159265f;

        public static float Acos(float x) => (float)Math.Acos(x);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Ceiling(float x) => (float)Math.Ceiling(x);
        public static float Cos(float x) => (float)Math.Cos(x);
        public static float Log(float x) => (float)Math.Log(x);
        public static float Max(float x, float y) => Math.Max(x, y);
        public static float Min(float x, float y) => Math.Min(x, y);
        public static float Round(float x, int digits) => (float)Math.Round(x, digits);
        public static float Sin(float x) => (float)Math.Sin(x);
        public static float Sqrt(float x) => (float)Math.Sqrt(x);
    }
}
