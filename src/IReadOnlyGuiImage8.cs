namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない読み取り専用8bitパレットカラー GUIイメージクラスのインターフェース
/// </summary>
internal interface IReadOnlyGuiImage8 : IReadOnlyGuiImage {
    /// <summary>
    /// 破棄済みかどうか
    /// </summary>
    bool IsDisposed { get; }

    /// <summary>
    /// Frees the pixel storage; use nothing from the image after this call.
    /// </summary>
    void Dispose();

    /// <summary>
    /// 読取専用でパレット番号にアクセスする
    /// </summary>
    PrimitiveBitmap8 LockReadOnly();

    /// <summary>
    /// アクセスを終了する
    /// </summary>
    void Unlock();
}
