using System.Drawing;

namespace SpriteEditor.Application;

/// <summary>
/// Scrolls the view while a drag holds the pointer outside the board, so a stroke or a selection
/// can reach parts of the canvas that are off screen. Scroll returns true when the view moved,
/// and the caller then repeats its drag move at the same pointer position.
/// </summary>
internal class CanvasWidgetAutoScrollHelper
{
    /// <summary>
    /// Device pixels scrolled per second for each device pixel the pointer lies beyond the edge.
    /// </summary>
    private const float Speed = 8f;

    public bool Scroll(ICanvas canvas, ICanvasBoardCamera camera, Point devicePx, float delta)
    {
        if (camera.ViewScale <= 0) return false;

        // Distance past the edge; zero while the pointer is inside the board.
        float dx = 0;
        if (devicePx.X < 0) dx = devicePx.X;
        else if (devicePx.X >= camera.DeviceSize.Width) dx = devicePx.X - camera.DeviceSize.Width + 1;
        float dy = 0;
        if (devicePx.Y < 0) dy = devicePx.Y;
        else if (devicePx.Y >= camera.DeviceSize.Height) dy = devicePx.Y - camera.DeviceSize.Height + 1;
        if (dx == 0 && dy == 0) return false;

        // Device motion becomes canvas motion through the zoom; a flipped axis runs the other way.
        float x = dx * Speed * delta / camera.ViewScale;
        float y = dy * Speed * delta / camera.ViewScale;
        if (camera.FlipH) x = -x;
        if (camera.FlipV) y = -y;

        var min = camera.ViewPositionLimitMin;
        var max = camera.ViewPositionLimitMax;
        var location = new PointF(
            Brabenia.Clamp(canvas.ViewPosition.X + x, min.X, max.X),
            Brabenia.Clamp(canvas.ViewPosition.Y + y, min.Y, max.Y));
        if (location == canvas.ViewPosition) return false;

        canvas.ViewPosition = location;
        return true;
    }
}
