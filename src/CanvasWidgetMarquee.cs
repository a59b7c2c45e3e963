/*
 * A selection-range widget at z-index 40. It pairs the marquee operation, which handles dragging,
 * menu, wheel and keys over the selection, with marquee border graphics. The operation's menu
 * request is re-raised as EvRequestToShowMarquee.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスに選択範囲枠を描画するウィジェットを表します。
/// </summary>
class CanvasWidgetMarquee : ICanvasWidget
{
    #region ICanvasWidget

    public event Action? EvRequestToShowMarquee;

    public ICanvasWidgetOperation Operation { get; }

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 40;

    #endregion

    public CanvasWidgetMarquee(CanvasWidgetArgs args)
    {
        var operation = new CanvasWidgetMarqueeOperation(args);
        // Subscribers attach to the widget, not to the inner operation, so the event is relayed
        // here.
        operation.EvRequestToShowMarqueeMenu += () => EvRequestToShowMarquee?.Invoke();
        this.Operation = operation;

        this.Graphics = new CanvasWidgetMarqueeGraphics();
    }

    public void Dispose()
    {
        
    }
}
