/*
 * Next-frame onion skin placed behind the temporary image at z-index 12. It draws only over the
 * temporary image's rendered region and only while that image is in Layer mode.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// オニオンスキンを描画するウィジェットのうち、
/// アニメーションの現在フレームの次フレームに対応するウィジェットのクラスを表します。
/// </summary>
class CanvasWidgetOnionSkinNextForTemporary : ICanvasWidget
{
    public CanvasWidgetOnionSkinNextForTemporary(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterOnionSkin(args, isNext: true, isTemporaryImageBack: true);
    }

    public void Dispose() =>
        Graphics.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 12;

    #endregion
}
