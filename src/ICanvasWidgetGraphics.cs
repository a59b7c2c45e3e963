namespace SpriteEditor;

/// <summary>
/// ウィジェットの表示を扱うインターフェイス
/// </summary>
internal interface ICanvasWidgetGraphics : IDisposable {
    /// <summary>
    /// Raised when paint data or visibility changes, so the canvas knows it has to redraw.
    /// </summary>
    event Action EvUpdated;

    /// <summary>
    /// 描画タイプ
    /// </summary>
    CanvasWidgetGraphicsType Type { get; }
    /// <summary>
    /// 表示フラグ
    /// </summary>
    bool Visible { get; }
    /// <summary>
    /// フロアメッシュのフラグ
    /// </summary>
    bool IsRenderFloor { get; }
    /// <summary>
    /// 描画データ
    /// </summary>
    CanvasWidgetGraphicsPaintData PaintData { get; }
}
