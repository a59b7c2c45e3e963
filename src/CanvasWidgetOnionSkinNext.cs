/*
 * A draw-only widget for the next-frame onion skin at z-index 2. It covers the camera's clipped
 * view, has no operation, and disposes its graphics with itself.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// オニオンスキンを描画するウィジェットのうち、
/// アニメーションの現在フレームの次フレームに対応するウィジェットのクラスを表します。
/// </summary>
class CanvasWidgetOnionSkinNext : ICanvasWidget
{
    public CanvasWidgetOnionSkinNext(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterOnionSkin(args, isNext: true, isTemporaryImageBack: false);
    }

    public void Dispose() =>
        Graphics.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 2;

    #endregion
}
