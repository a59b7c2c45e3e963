namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない8bitパレットカラー GUIイメージクラスのインターフェース
/// </summary>
internal interface IGuiImage8 : IReadOnlyGuiImage8 {
    /// <summary>
    /// Declared with new to hide the inherited Dispose, so a call through this interface uses this
    /// member.
    /// </summary>
    new void Dispose();

    /// <summary>
    /// パレットのコピーを取得する
    /// </summary>
    BrabeniaColor[] GetPalette();
    /// <summary>
    /// Changes a single palette entry; pixel indices stay as they are, so every pixel using that
    /// index changes colour.
    /// </summary>
    void SetPaletteColor(int index, BrabeniaColor color);

    void SetPaletteColors(BrabeniaColor[] colors);

    /// <summary>
    /// アクセスする
    /// </summary>
    PrimitiveBitmap8 Lock(GuiImageLockMode mode);

    /// <summary>
    /// 色へのアクセスを終了する
    /// </summary>
    void Unlock();
}
