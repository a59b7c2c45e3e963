using System.Drawing;

namespace SpriteEditor;

/// <remarks>
/// クラス名:カメラ、内容:メインキャンバスとビューキャンバスの関係を管理する
/// </remarks>
internal interface ICanvasBoardCamera : IDisposable {
    /// <summary>
    /// 更新時に発行される
    /// </summary>
    event Action EvUpdated;

    /// <summary>
    /// DPIの倍率
    /// </summary>
    float DpiScale { get; }
    /// <summary>
    /// デバイス上の描画エリアのサイズ
    /// </summary>
    Size DeviceSize { get; }
    /// <summary>
    /// キャンバスのインスタンスへの参照
    /// </summary>
    ICanvas Canvas { get; }

    /// <summary>
    /// ビューポジション
    /// </summary>
    PointF ViewPosition { get; }
    /// <summary>
    /// ビューポジションの拡大率
    /// </summary>
    float ViewScale { get; }
    /// <summary>
    /// 左右反転ビューモードを有効化するか
    /// </summary>
    bool FlipH { get; }
    /// <summary>
    /// 上下反転ビューモードを有効化するか
    /// </summary>
    bool FlipV { get; }
    /// <summary>
    /// 描画に使用するフレームのインデックス
    /// </summary>
    int FrameId { get; }
    /// <summary>
    /// デバイスに描画する矩形
    /// </summary>
    Rectangle DstRect { get; }
    /// <summary>
    /// キャンバスのどの部分を描画するか
    /// </summary>
    Rectangle SrcRect { get; }

    /// <summary>
    /// デバイスに描画する矩形(トリミング済み)
    /// </summary>
    Rectangle ClippedDstRect { get; }
    /// <summary>
    /// キャンバスのどの部分を描画するか(トリミング済み)
    /// </summary>
    RectangleF ClippedSrcRect { get; }

    /// <summary>
    /// ビューポジションの最小値
    /// </summary>
    PointF ViewPositionLimitMin { get; }
    /// <summary>
    /// ビューポジションの最大値
    /// </summary>
    PointF ViewPositionLimitMax { get; }

    /// <summary>
    /// DPIを適用する
    /// </summary>
    int DpiRound(float value);

    /// <summary>
    /// キャンバス座標をデバイス座標へ変換する
    /// </summary>
    Point CanvasPxToDevicePx(PointF pt);
    /// <summary>
    /// キャンバス座標をデバイス座標へ変換する
    /// </summary>
    Rectangle CanvasPxToDevicePx(Rectangle rect);
    /// <summary>
    /// デバイス座標をキャンバス座標へ変換する
    /// </summary>
    Point DevicePxToCanvasPx(Point pt);
    /// <summary>
    /// デバイス座標をキャンバス座標へ変換する
    /// </summary>
    RectangleF DevicePxToCanvasPx(Rectangle rect);
    /// <summary>
    /// デバイスの描画エリア内にトリミングする
    /// </summary>
    Rectangle TrimDeviceRect(Rectangle rect);
}
