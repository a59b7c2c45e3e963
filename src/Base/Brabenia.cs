// Brabenia and Nztk are one utility class, and BrabeniaColor and NztkColor one colour type, under
// two names; the aliases below let every file use either name.
global using SpriteEditor.Base;
global using static SpriteEditor.Base.Brabenia;
global using Nztk = SpriteEditor.Base.Brabenia;
global using NztkColor = SpriteEditor.Base.Brabenia.BrabeniaColor;

using System.IO;

namespace SpriteEditor.Base;

/// <summary>
/// Small numeric and file helpers shared by the whole editor.
/// </summary>
public static partial class Brabenia
{
    /// <summary>
    /// A full turn in radians (2π) as a float.
    /// </summary>
    public const float Pi2f = (float)(Math.PI * 2);

    /// <summary>
    /// Rounds to the nearest integer; halves go away from zero.
    /// </summary>
    public static int RoundI(this float value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    public static int Floor(float value)
    {
        return (int)Math.Floor(value);
    }

    public static int Ceiling(float value)
    {
        return (int)Math.Ceiling(value);
    }

    public static int Min(int a, int b)
    {
        return a < b ? a : b;
    }

    public static int Max(int a, int b)
    {
        return a > b ? a : b;
    }

    /// <summary>
    /// When min is greater than max, min wins.
    /// </summary>
    public static int Clamp(int value, int min, int max)
    {
        return Max(min, value > max ? max : value);
    }

    /// <summary>
    /// When min is greater than max, min wins.
    /// </summary>
    public static float Clamp(float value, float min, float max)
    {
        if (value > max) value = max;
        if (value < min) value = min;
        return value;
    }

    /// <summary>
    /// The part of rect that lies inside bounds; empty when they do not overlap.
    /// </summary>
    public static Rectangle Clamp(Rectangle rect, Rectangle bounds)
    {
        return Rectangle.Intersect(rect, bounds);
    }

    /// <summary>
    /// False for an empty name or one holding a character that file names may not contain.
    /// </summary>
    public static bool IsValidFileName(string fileName)
    {
        return !string.IsNullOrEmpty(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// False for an empty path, one holding a character that paths may not contain, or one the
    /// system cannot turn into a full path.
    /// </summary>
    public static bool IsValidFilePath(string filePath)
    {
        if (string.IsNullOrEmpty(filePath) || filePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            return false;
        }
        try
        {
            Path.GetFullPath(filePath);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The whole file, or null when it cannot be read.
    /// </summary>
    public static byte[]? LoadBinaryFile(string filePath)
    {
        try
        {
            return File.ReadAllBytes(filePath);
        }
        catch
        {
            return null;
        }
    }
}
