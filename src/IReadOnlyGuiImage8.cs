namespace SpriteEditor;

/// <summary>
/// デバイスに依存しない読み取り専用8bitパレットカラー GUIイメージクラスのインターフェース
/// </summary>
internal interface IReadOnlyGuiImage8 : IReadOnlyGuiImage {
    /// <summary>
    /// Frees the pixel storage; use nothing from the image after this call.
    /// </summary>
    void Dispose();
}
