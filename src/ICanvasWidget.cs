namespace SpriteEditor;

/// <summary>
/// ウィジェットのインターフェイス
/// </summary>
internal interface ICanvasWidget : ICanvasGraphicalWidget, ICanvasOperatableWidget, IDisposable {
    /// <summary>
    /// 操作の取得
    /// </summary>
    ICanvasWidgetOperation Operation { get; }
    /// <summary>
    /// 表示の取得
    /// </summary>
    ICanvasWidgetGraphics Graphics { get; }
    /// <summary>
    /// 描画優先度
    /// </summary>
    int ZIndex { get; }
}
