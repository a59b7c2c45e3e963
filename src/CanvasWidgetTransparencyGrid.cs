/*
 * A draw-only transparency grid widget over the camera's clipped view. It has no operation, and
 * its settable ZIndex defaults to 0.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスに透過グリッドを描画するウィジェットを表します。
/// </summary>
class CanvasWidgetTransparencyGrid : ICanvasWidget
{
    public CanvasWidgetTransparencyGrid(CanvasWidgetArgs args)
    {
        Graphics = new CanvasWidgetTransparencyGridGraphics(args, isTemporaryImageBack: false);
    }

    public void Dispose() =>
        Graphics?.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex { get; set; }

    #endregion
}
