/*
 * Declares a widget that only paints: its graphics are a grid painter built from the shared widget
 * arguments, it offers no operation, and its draw depth defaults to 21 but can be reassigned.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// キャンバスにグリッドサイズ単位のグリッドを描画するウィジェットを表します。
/// </summary>
class CanvasWidgetGridLarge : ICanvasWidget
{
    public CanvasWidgetGridLarge(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterGrid(args, true);
    }

    /// <summary>
    /// Disposing the widget also disposes the painter it created.
    /// </summary>
    public void Dispose() =>
        Graphics?.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    /// <summary>
    /// Drawn over the pixel grid.
    /// </summary>
    public int ZIndex { get; set; } = 21;

    #endregion
}
