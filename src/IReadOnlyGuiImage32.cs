using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない読み取り専用32bit GUIイメージクラスのインターフェース
/// </summary>
internal interface IReadOnlyGuiImage32 : IReadOnlyGuiImage {
    /// <summary>
    /// 破棄済みかどうか
    /// </summary>
    bool IsDisposed { get; }

    /// <summary>
    /// Each clone is a new image that the caller has to dispose.
    /// </summary>
    GuiImage32 Clone(Rectangle rect);
    GuiImage32 Clone(int x, int y, int w, int h);

    /// <summary>
    /// 読取専用で色情報にアクセスする
    /// </summary>
    PrimitiveBitmapInt32 LockIntReadOnly();

    /// <summary>
    /// 色へのアクセスを終了する
    /// </summary>
    void Unlock();
}
