namespace SpriteEditor;

/// <summary>
/// The range a point may take: from (XMin, YMin) over XLength and YLength. Built from the left,
/// top, right and bottom limits, so (10, 20, 110, 70) gives lengths 100 and 50.
/// </summary>
internal readonly struct PointLimitsF : IEquatable<PointLimitsF>
{
    public static readonly PointLimitsF Empty = new(0, 0, 0, 0);

    public float XMin { get; }
    public float YMin { get; }
    public float XLength { get; }
    public float YLength { get; }

    public PointLimitsF(float left, float top, float right, float bottom)
    {
        XMin = left;
        YMin = top;
        XLength = right - left;
        YLength = bottom - top;
    }

    public bool Equals(PointLimitsF other)
    {
        return XMin == other.XMin && YMin == other.YMin && XLength == other.XLength && YLength == other.YLength;
    }

    public override bool Equals(object? obj)
    {
        return obj is PointLimitsF other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(XMin, YMin, XLength, YLength);
    }
}
