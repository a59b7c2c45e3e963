using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

/// <summary>
/// Arrow-key steps shared by the key events: one grid cell while snapping to the grid, otherwise
/// one pixel. Any other key gives no step.
/// </summary>
static class CanvasWidgetKeyEventStep
{
    public static bool TryGet(SpriteEditor.Application.CanvasWidgetArgs args, ICanvas canvas, Keys keyCode, out Point step)
    {
        var g = args.Grid.IsSnapping(canvas) ? new Point(canvas.GridSize.Width, canvas.GridSize.Height) : new Point(1, 1);
        switch (keyCode)
        {
            case Keys.Left: step = new Point(-g.X, 0); return true;
            case Keys.Right: step = new Point(g.X, 0); return true;
            case Keys.Up: step = new Point(0, -g.Y); return true;
            case Keys.Down: step = new Point(0, g.Y); return true;
        }
        step = Point.Empty;
        return false;
    }
}

/// <summary>
/// Arrow keys move an existing marquee.
/// </summary>
class CanvasWidgetKeyEventMarquee : ICanvasWidgetKeyEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetKeyEventMarquee(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public bool KeyDown(CanvasWidgetKeyEventArgs e)
    {
        var c = e.Canvas;
        if (c is null || c.Marquee.Enabled == false) return false;
        if (!CanvasWidgetKeyEventStep.TryGet(args, c, e.Keys.KeyCode, out var step)) return false;

        var p = c.Marquee.Location;
        c.Cmd.Marquee.SetLocation(new Point(p.X + step.X, p.Y + step.Y), "idle_keydown");
        c.Refresh();
        return true;
    }

    public bool KeyUp(CanvasWidgetKeyEventArgs e)
    {
        return false;
    }
}

/// <summary>
/// Arrow keys move a marquee that is being transformed; the step is raised through EvTranslated
/// and the marquee itself is left to the listener.
/// </summary>
class CanvasWidgetKeyEventMarqueeVirtual : ICanvasWidgetKeyEvent
{
    public event Action<Point>? EvTranslated;

    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetKeyEventMarqueeVirtual(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public bool KeyDown(CanvasWidgetKeyEventArgs e)
    {
        if (e.Canvas is null) return false;
        if (!CanvasWidgetKeyEventStep.TryGet(args, e.Canvas, e.Keys.KeyCode, out var step)) return false;

        EvTranslated?.Invoke(step);
        return true;
    }

    public bool KeyUp(CanvasWidgetKeyEventArgs e)
    {
        return false;
    }
}

/// <summary>
/// Arrow keys of the move tool: an active marquee moves, otherwise the current layer's image is
/// shifted.
/// </summary>
class CanvasWidgetKeyEventMove : ICanvasWidgetKeyEvent
{
    private SpriteEditor.Application.CanvasWidgetArgs args;

    public CanvasWidgetKeyEventMove(SpriteEditor.Application.CanvasWidgetArgs args)
    {
        this.args = args;
    }

    public bool KeyDown(CanvasWidgetKeyEventArgs e)
    {
        var c = e.Canvas;
        if (c is null) return false;
        if (!CanvasWidgetKeyEventStep.TryGet(args, c, e.Keys.KeyCode, out var step)) return false;

        if (c.Marquee.Enabled)
        {
            var p = c.Marquee.Location;
            c.Cmd.Marquee.SetLocation(new Point(p.X + step.X, p.Y + step.Y), "move_tool_idle_key_down");
            c.Refresh();
            return true;
        }

        c.Cmd.Layers.TranslateBaseTexture(step, "move_tool_button_move");
        c.Refresh();
        return true;
    }

    public bool KeyUp(CanvasWidgetKeyEventArgs e)
    {
        return false;
    }
}
