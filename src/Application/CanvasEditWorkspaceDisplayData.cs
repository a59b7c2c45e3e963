using System.Drawing;
using SpriteEditor.Domain.CanvasBoard;

namespace SpriteEditor.Application;

/// <summary>
/// Everything a canvas-edit workspace shows at one moment: the board's graphics and the state of
/// its scroll bars.
/// </summary>
internal record CanvasEditWorkspaceDisplayData(CanvasBoardGraphicsData Graphics, CanvasEditWorkspaceScrollData Scroll);

/// <summary>
/// Scroll bar state in 0..1 units. Position is the view position within its limits, before the
/// view's flips (the panel mirrors a flipped axis itself); Size is how much of the scroll range
/// one view covers, 1 for a canvas that fits, falling off logarithmically as it is zoomed.
/// </summary>
internal record CanvasEditWorkspaceScrollData(bool Enabled, bool IsEmpty, bool FlipH, bool FlipV, PointF Position, SizeF Size)
{
    public static CanvasEditWorkspaceScrollData Empty => new(false, true, false, false, new PointF(0.5f, 0.5f), new SizeF(1f, 1f));
}
