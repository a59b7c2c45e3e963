namespace SpriteEditor;

/// <summary>
/// OpenTKによるGLキャンバスを表示するパネル
/// </summary>
internal interface IGLMainPanel {
    /// <summary>
    /// リサイズ操作モードの設定
    /// </summary>
    void SetResizeMode(bool enabled);
}
