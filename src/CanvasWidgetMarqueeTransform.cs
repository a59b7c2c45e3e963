/*
 * A widget at z-index 100 that draws the marquee border during a move. Its transform operation
 * reports the translation as a point, and the widget re-raises it as its own EvTranslated.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスに選択領域の移動時の枠を描画するウィジェットを表します。
/// </summary>
class CanvasWidgetMarqueeTransform : ICanvasWidget
{
    #region ICanvasWidget

    public event Action<System.Drawing.Point>? EvTranslated;

    public ICanvasWidgetOperation Operation { get; }

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 100;

    #endregion

    public CanvasWidgetMarqueeTransform(CanvasWidgetArgs args)
    {
        var operation = new CanvasWidgetMarqueeTransformOperation(args);
        // Forwards the translated offset unchanged to subscribers of the widget.
        operation.EvTranslated += (x) => EvTranslated?.Invoke(x);
        this.Operation = operation;

        this.Graphics = new CanvasWidgetMarqueeGraphics();
    }

    public void Dispose()
    {
        
    }
}
