using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない32bit GUIイメージクラスのインターフェース
/// </summary>
internal interface IGuiImage32 : IReadOnlyGuiImage32 {
    /// <summary>
    /// Frees the pixel storage; use nothing from the image after this call.
    /// </summary>
    void Dispose();

    void Clear();

    /// <summary>
    /// 矩形を描画する
    /// </summary>
    void FillRectangle(BrabeniaColor color, Rectangle rect);

    /// <summary>
    /// 画像を描画する
    /// </summary>
    void DrawImage(IGuiImage image);
    /// <summary>
    /// Draws with alpha in 0 to 1; for example 0.5 gives half opacity.
    /// </summary>
    void DrawImage(IGuiImage image, float alpha);

    /// <summary>
    /// Multiplies baseImage by the colours of blendImage inside rect.
    /// </summary>
    void BlendMultiply(IGuiImage32 baseImage, IGuiImage8 blendImage, Rectangle rect);

    /// <summary>
    /// 色にアクセスする
    /// </summary>
    PrimitiveBitmapByte32 LockByte(GuiImageLockMode mode);

    /// <summary>
    /// 色にアクセスする
    /// </summary>
    PrimitiveBitmapInt32 LockInt(GuiImageLockMode mode);

    /// <summary>
    /// 色へのアクセスを終了する
    /// </summary>
    void Unlock();
}
