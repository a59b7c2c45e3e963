/*
 * Hosts the magic-wand operation as a canvas widget without graphics, at ZIndex 30 rather than the
 * 50 used by the other tool widgets here. It raises the operation's request to show the marquee
 * menu again as its own event.
 */
namespace SpriteEditor;

internal class CanvasHostWidgetToolMagicWand : ICanvasWidget, ICanvasOperatableWidget
{
    public event Action? EvRequestToShowMarqueeMenu;

    public ICanvasWidgetOperation Operation { get; }
    public ICanvasWidgetGraphics? Graphics => null;
    public int ZIndex => 30;

    public CanvasHostWidgetToolMagicWand(Application.CanvasWidgetArgs args)
    {
        var op = new CanvasHostOperatorToolMagicWand(args);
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
