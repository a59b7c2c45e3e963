using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// 読み取り専用として使用するドラッグアンドドロップの情報
/// </summary>
internal interface IReadOnlyDragAndDrop {
    /// <summary>
    /// ドラッグアンドドロップを行っているかのフラグ
    /// </summary>
    bool IsDragging { get; }
    /// <summary>
    /// 操作の最新の現在位置
    /// </summary>
    Point Location { get; }
    /// <summary>
    /// 操作の開始位置
    /// </summary>
    Point BeginLocation { get; }
    /// <summary>
    /// 操作の終了位置
    /// </summary>
    Point FinishLocation { get; }
    /// <summary>
    /// 移動操作の最後の現在位置
    /// </summary>
    Point LastLocation { get; }
    /// <summary>
    /// 移動操作の最後の座標の差分
    /// </summary>
    Point LastMotion { get; }

    /// <summary>
    /// Rectangle spanning from the begin location to the current location.
    /// </summary>
    Rectangle GetRect();
    /// <summary>
    /// Distance dragged; for example a move from (0,0) to (3,4) gives 5.
    /// </summary>
    float GetMagnitude();
    string ToString();
}
