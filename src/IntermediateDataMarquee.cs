using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// The selection a layer copy was cut from: a mask (0 = not selected, other values = selected)
/// of Size placed at Location on the canvas.
/// </summary>
internal class IntermediateDataMarquee {
    public Point Location;
    public Size Size;
    /// <summary>
    /// Width × Height bytes from the top left with no row padding.
    /// </summary>
    public byte[] Mask = Array.Empty<byte>();
}
