/*
 * A draw-only widget for the previous-frame onion skin at z-index 1, below the next-frame skin. It
 * covers the camera's clipped view.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// オニオンスキンを描画するウィジェットのうち、
/// アニメーションの現在フレームの前フレームに対応するウィジェットのクラスを表します。
/// </summary>
class CanvasWidgetOnionSkinPrev : ICanvasWidget
{
    public CanvasWidgetOnionSkinPrev(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterOnionSkin(args, isNext: false,isTemporaryImageBack: false);
    }

    public void Dispose() =>
        Graphics.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 1;

    #endregion
}
