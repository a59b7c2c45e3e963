/*
 * A draw-only pixel grid widget. It has no operation, wraps a CanvasHostPainterGrid built with
 * false at z-index 20, and disposes that painter with itself.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスに Pixel 単位のグリッドを描画するウィジェットを表します。
/// </summary>
class CanvasWidgetGridSmall : ICanvasWidget
{
    public CanvasWidgetGridSmall(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterGrid(args, false);
    }

    public void Dispose() =>
        Graphics?.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex { get; set; } = 20;

    #endregion
}
