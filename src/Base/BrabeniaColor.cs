/*
 * Holds a colour as four bytes and converts it to and from the drawing library's Color, HSV and
 * hexadecimal text. FromColor builds its value directly. Every other factory, the named colours
 * included, ends in FromARGB, where each channel is clamped to 0-255. Equality, hashing and
 * ToString all read the same four bytes.
 */
namespace SpriteEditor.Base;

public static partial class Brabenia
{
    /// <summary>
    /// An 8-bit-per-channel ARGB colour. HSV values and normalised channels run from 0 to 1; a
    /// hue of 1 is the same as 0.
    /// </summary>
    public readonly struct BrabeniaColor : IEquatable<BrabeniaColor>
    {
        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        /// <summary>
        /// Dividing by 255 maps 0 to 0 and 255 to exactly 1, so 128 gives about 0.502.
        /// </summary>
        public float NormalizedA => A / 255f;
        public float NormalizedR => R / 255f;
        public float NormalizedG => G / 255f;
        public float NormalizedB => B / 255f;

        public static BrabeniaColor Black => FromRGB(0, 0, 0);
        public static BrabeniaColor Gray => FromRGB(128, 128, 128);
        public static BrabeniaColor White => FromRGB(255, 255, 255);
        public static BrabeniaColor Red => FromRGB(255, 0, 0);
        public static BrabeniaColor Blue => FromRGB(0, 0, 255);
        public static BrabeniaColor Transparent => FromARGB(0, 0, 0, 0);

        private BrabeniaColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Opaque. Channels outside 0-255 are clamped.
        /// </summary>
        public static BrabeniaColor FromRGB(int r, int g, int b)
        {
            return FromARGB(255, r, g, b);
        }

        /// <summary>
        /// Channels outside 0-255 are clamped.
        /// </summary>
        public static BrabeniaColor FromARGB(int a, int r, int g, int b)
        {
            return new BrabeniaColor(toByte(a), toByte(r), toByte(g), toByte(b));
        }

        public static BrabeniaColor FromColor(Color color)
        {
            return new BrabeniaColor(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Alpha, hue, saturation and value, each from 0 to 1.
        /// </summary>
        public static BrabeniaColor FromAHSV(float a, float h, float s, float v)
        {
            // Wraps any hue into [0, 1) and scales it to the six sectors of the colour wheel, so
            // -0.25 becomes 0.75 and then 4.5, and 1.25 becomes 1.5.
            h = (h - (float)Math.Floor(h)) * 6;
            s = Clamp(s, 0, 1);
            v = Clamp(v, 0, 1);
            // A hue just below 0 can wrap to a float that rounds to 1, giving h = 6. The % 6 sends
            // that to sector 0, the same as hue 0.
            int i = Floor(h) % 6;
            float f = h - Floor(h);
            float p = v * (1 - s);
            float q = v * (1 - s * f);
            float t = v * (1 - s * (1 - f));
            float r, g, b;
            // For hue 0.5 with s 1 and v 1, h is 3, i is 3 and f is 0. Then p is 0 and q is 1,
            // giving r 0, g 1 and b 1, which is cyan.
            switch (i)
            {
                case 0: r = v; g = t; b = p; break;
                case 1: r = q; g = v; b = p; break;
                case 2: r = p; g = v; b = t; break;
                case 3: r = p; g = q; b = v; break;
                case 4: r = t; g = p; b = v; break;
                default: r = v; g = p; b = q; break;
            }
            // Alpha is not clamped here; FromARGB clamps it along with the channels, so a = 1.2
            // still gives 255.
            return FromARGB(RoundI(a * 255), RoundI(r * 255), RoundI(g * 255), RoundI(b * 255));
        }

        /// <summary>
        /// Channel by channel from c1 (rate 0) to c2 (rate 1), alpha included.
        /// </summary>
        public static BrabeniaColor Mix(BrabeniaColor c1, BrabeniaColor c2, float rate)
        {
            // Mixing 0 and 255 at rate 0.5 gives 127.5, which RoundI takes to 128. Rates outside
            // 0-1 extrapolate, and the result is then clamped.
            return FromARGB(
                RoundI(c1.A + (c2.A - c1.A) * rate),
                RoundI(c1.R + (c2.R - c1.R) * rate),
                RoundI(c1.G + (c2.G - c1.G) * rate),
                RoundI(c1.B + (c2.B - c1.B) * rate));
        }

        public Color ToColor()
        {
            return Color.FromArgb(A, R, G, B);
        }

        /// <summary>
        /// Alpha, hue, saturation and value, each from 0 to 1, in the order FromAHSV takes them.
        /// Greys have hue 0, black has saturation 0.
        /// </summary>
        public (float A, float H, float S, float V) ToHSV()
        {
            float r = NormalizedR, g = NormalizedG, b = NormalizedB;
            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            float delta = max - min;
            float h = 0;
            // Every grey, black included, has delta 0, so its hue stays 0 and the divisions below
            // never run.
            if (delta > 0)
            {
                // The == comparison is exact because max was taken from these same floats. When
                // two channels tie for max, the earlier test wins.
                if (max == r) h = (g - b) / delta;
                else if (max == g) h = 2 + (b - r) / delta;
                else h = 4 + (r - g) / delta;
                h /= 6;
                // Magenta gives (0 - 1) / 1 = -1 and then -1/6, which this wraps to about 0.833.
                if (h < 0) h += 1;
            }
            float s = max > 0 ? delta / max : 0;
            return (NormalizedA, h, s, max);
        }

        public bool Equals(BrabeniaColor other)
        {
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        public override bool Equals(object? obj)
        {
            return obj is BrabeniaColor other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Packs the four bytes into one int, so colours that differ never share a hash. An
            // alpha of 128 or more gives a negative number.
            return (A << 24) | (R << 16) | (G << 8) | B;
        }

        public static bool operator ==(BrabeniaColor left, BrabeniaColor right) => left.Equals(right);
        public static bool operator !=(BrabeniaColor left, BrabeniaColor right) => !left.Equals(right);

        /// <summary>
        /// "#AARRGGBB" in hexadecimal.
        /// </summary>
        public override string ToString()
        {
            return $"#{A:X2}{R:X2}{G:X2}{B:X2}";
        }

        private static byte toByte(int value)
        {
            // Clamping before the cast keeps it from wrapping, so 300 becomes 255 and -5 becomes
            // 0.
            return (byte)Clamp(value, 0, 255);
        }
    }
}
