namespace SpriteEditor.Domain.CanvasBoard;

/// <summary>
/// The widgets on a board. A widget with graphics is listed for painting, one with an operation
/// for input; a widget may be both (every ICanvasWidget is both kinds, with null for a part it
/// lacks). Painting runs
/// from the lowest ZIndex up, input from the highest down, so the widget drawn on top is asked
/// first. Among widgets of equal ZIndex the later one is painted over the earlier one and so is
/// asked first.
/// </summary>
internal class CanvasWidgetCollection : IDisposable
{
    private readonly List<ICanvasWidget> widgets = new();

    public event Action<ICanvasGraphicalWidget>? EvGraphicWidgetAdded;
    public event Action<ICanvasGraphicalWidget>? EvGraphicWidgetRemoved;

    /// <summary>
    /// Adding a widget already on the board does nothing.
    /// </summary>
    public void Add(ICanvasWidget widget)
    {
        if (widget == null || widgets.Contains(widget)) return;
        widgets.Add(widget);
        if (widget is ICanvasGraphicalWidget g && g.Graphics != null) EvGraphicWidgetAdded?.Invoke(g);
    }

    /// <summary>
    /// Removing a widget that is not on the board does nothing. The widget is not disposed; its
    /// owner does that.
    /// </summary>
    public void Remove(ICanvasWidget widget)
    {
        if (widget == null || !widgets.Remove(widget)) return;
        if (widget is ICanvasGraphicalWidget g && g.Graphics != null) EvGraphicWidgetRemoved?.Invoke(g);
    }

    public ICanvasGraphicalWidget[] GetGraphicWidgetArrayBottomUp()
        => widgets.OfType<ICanvasGraphicalWidget>().Where(x => x.Graphics != null).OrderBy(x => x.ZIndex).ToArray();

    public ICanvasOperatableWidget[] GetOperatableWidgetArrayTopDown()
        => widgets.OfType<ICanvasOperatableWidget>().Where(x => x.Operation != null).Reverse().OrderByDescending(x => x.ZIndex).ToArray();

    /// <summary>
    /// Takes every widget off the board, so their graphics let go of the board's sources.
    /// </summary>
    public void Dispose()
    {
        foreach (var widget in widgets.ToArray())
        {
            Remove(widget);
        }
    }
}
