/*
 * Transparency grid placed behind the temporary image at z-index 10. It draws only over the
 * temporary image's rendered region and only while that image is in Layer mode.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスに透過グリッドを描画するウィジェットを表します。
/// </summary>
class CanvasWidgetTransparencyGridForTemporary : ICanvasWidget
{
    public CanvasWidgetTransparencyGridForTemporary(CanvasWidgetArgs args)
    {
        Graphics = new CanvasWidgetTransparencyGridGraphics(args, isTemporaryImageBack: true);
    }

    public void Dispose() =>
        Graphics?.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex { get; set; } = 10;

    #endregion
}
