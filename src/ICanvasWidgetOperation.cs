namespace SpriteEditor;

/// <summary>
/// ウィジェットの操作を扱うインターフェイス
/// </summary>
internal interface ICanvasWidgetOperation : IDisposable {
    /// <summary>
    /// アイドル時のイベント
    /// </summary>
    ICanvasWidgetIdleEvent IdleEvent { get; }
    /// <summary>
    /// ホイールイベント
    /// </summary>
    ICanvasWidgetWheelEvent WheelEvent { get; }
    /// <summary>
    /// 左ドラッグイベント
    /// </summary>
    ICanvasWidgetDragEvent LeftDragEvent { get; }
    /// <summary>
    /// 右ドラッグイベント
    /// </summary>
    ICanvasWidgetDragEvent RightDragEvent { get; }
    /// <summary>
    /// 中ドラッグイベント
    /// </summary>
    ICanvasWidgetDragEvent MiddleDragEvent { get; }
    /// <summary>
    /// キーイベント
    /// </summary>
    ICanvasWidgetKeyEvent KeyEvent { get; }

    /// <summary>
    /// Hit test; the widget that passes it receives the input events for that point.
    /// </summary>
    bool IsCollided(CanvasWidgetCollisionArgs args);
}
