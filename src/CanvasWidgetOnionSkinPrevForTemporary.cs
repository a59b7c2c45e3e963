/*
 * Previous-frame onion skin placed behind the temporary image at z-index 11. It draws only over
 * the temporary image's rendered region while that image is in Layer mode.
 */
using SpriteEditor.Application;

namespace SpriteEditor;

/// <summary>
/// オニオンスキンを描画するウィジェットのうち、
/// アニメーションの現在フレームの前フレームに対応するウィジェットのクラスを表します。
/// </summary>
class CanvasWidgetOnionSkinPrevForTemporary : ICanvasWidget
{
    public CanvasWidgetOnionSkinPrevForTemporary(CanvasWidgetArgs args)
    {
        Graphics = new CanvasHostPainterOnionSkin(args, isNext: false, isTemporaryImageBack: true);
    }

    public void Dispose() =>
        Graphics.Dispose();

    #region ICanvasWidget

    public ICanvasWidgetOperation? Operation => null;

    public ICanvasWidgetGraphics Graphics { get; }

    public int ZIndex => 11;

    #endregion
}
