/*
 * Paper layers extend actual layers with PaperState, separate base and marquee image accessors,
 * ReserveRefresh, and palette rearrangement through a RearrangementObject.
 */
using SpriteEditor.LayerFacade;

namespace SpriteEditor;

/// <summary>
/// 絵レイヤのインターフェイス
/// </summary>
internal interface ICanvasLayerPaper : ICanvasLayerActual, ICanvasLayer, IDisposable {
    LayerFacadeStatePaper PaperState { get; }
    // State.Paper, Images.Baseからの流用禁止
    LayerFacadeImagePaperBase BaseImage { get; }
    // State.Paper, Images.Marqueeからの流用禁止
    LayerFacadeImagePaperMarquee MarqueeImage { get; }
    void ReserveRefresh();
    void RearrangePalette(RearrangementObject remapObj);
}
