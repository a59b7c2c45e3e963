namespace SpriteEditor;

/// <summary>
/// 操作可能なウィジェットのインターフェイス
/// </summary>
internal interface ICanvasOperatableWidget {
    /// <summary>
    /// 操作
    /// </summary>
    ICanvasWidgetOperation Operation { get; }
    /// <summary>
    /// 描画優先度
    /// </summary>
    int ZIndex { get; }
}
