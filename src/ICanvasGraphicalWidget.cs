/*
 * Pairs a widget's graphics with its ZIndex drawing priority.
 */
namespace SpriteEditor;

/// <summary>
/// ビジュアルウィジェットのインターフェイス
/// </summary>
internal interface ICanvasGraphicalWidget {
    ICanvasWidgetGraphics Graphics { get; }
    int ZIndex { get; }
}
