namespace SpriteEditor;

/// <summary>
/// Hosts the rectangular marquee and relays its marquee-menu request. Like the magic wand it sits
/// below the marquee widget, so a drag inside the selection moves it.
/// </summary>
internal class CanvasHostWidgetToolRectangularMarquee : ICanvasWidget, ICanvasOperatableWidget
{
    public event Action? EvRequestToShowMarqueeMenu;

    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => CanvasWidgetZ.MarqueeToolOperator;

    public CanvasHostWidgetToolRectangularMarquee(Application.CanvasWidgetArgs args)
    {
        var op = new CanvasHostOperatorToolRectangularMarquee(args);
        op.EvRequestToShowMarqueeMenu += () =>
        {
            EvRequestToShowMarqueeMenu?.Invoke();
        };
        Operation = op;
    }

    public void Dispose()
    {
        Operation.Dispose();
    }
}
