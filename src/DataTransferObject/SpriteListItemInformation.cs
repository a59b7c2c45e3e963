namespace SpriteEditor.DataTransferObject;

/// <summary>
/// スプライトリストパネルの操作要素の見た目
/// </summary>
internal struct SpriteListItemInformation {
    /// <summary>
    /// スプライトリストの並び番号
    /// </summary>
    public int Index;
    /// <summary>
    /// スプライトの見た目
    /// </summary>
    public IReadOnlyGuiImage32 Thumbnail;
    /// <summary>
    /// スプライト選択がされた時にTrue
    /// </summary>
    public bool Selected;
    /// <summary>
    /// マークされた時にTrue
    /// </summary>
    public bool Checked;
}
