/*
 * Float rectangle with a settable location and size, a separate change event for each, and
 * read-only Right and Bottom.
 */
using System.Drawing;

namespace SpriteEditor;

internal interface IRectangleCoordinate {
    event Action EvLocationChanged;
    event Action EvSizeChanged;

    PointF Location { get; set; }
    SizeF Size { get; set; }
    float X { get; set; }
    float Y { get; set; }
    float Width { get; set; }
    float Height { get; set; }
    float Right { get; }
    float Bottom { get; }
}

/// <summary>
/// Size-only variant with just the size members and EvSizeChanged.
/// </summary>
internal interface IRectangleCoordinateSizeOnly {
    event Action EvSizeChanged;

    SizeF Size { get; set; }
    float Width { get; set; }
    float Height { get; set; }
}
