namespace SpriteEditor;

/// <summary>
/// Public enum, so its members and their order are part of the exposed surface.
/// </summary>
public enum Tools {
    /// <summary>
    /// 未登録
    /// </summary>
    None,
    /// <summary>
    /// ペン
    /// </summary>
    Pen,
    /// <summary>
    /// 消しゴム
    /// </summary>
    Eraser,
    /// <summary>
    /// 塗りつぶし
    /// </summary>
    Bucket,
    /// <summary>
    /// スポイト
    /// </summary>
    Eyedropper,
    /// <summary>
    /// 移動
    /// </summary>
    Move,
    /// <summary>
    /// 手のひら
    /// </summary>
    Hand,
    /// <summary>
    /// 虫眼鏡
    /// </summary>
    Zoom,
    /// <summary>
    /// 直線
    /// </summary>
    Line,
    /// <summary>
    /// 矩形線画
    /// </summary>
    DrawRectangle,
    /// <summary>
    /// 矩形塗画
    /// </summary>
    FillRectangle,
    /// <summary>
    /// 楕円線画
    /// </summary>
    DrawEllipse,
    /// <summary>
    /// 楕円塗画
    /// </summary>
    FillEllipse,
    /// <summary>
    /// 矩形マーキー
    /// </summary>
    RectangularMarquee,
    /// <summary>
    /// 自動マーキー
    /// </summary>
    MagicWand,
    /// <summary>
    /// 自由曲線マーキー
    /// </summary>
    MarqueePen,
}
