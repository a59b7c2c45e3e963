namespace SpriteEditor.DataTransferObject;

/// <summary>
/// フレームアニメーションパネルの操作要素の見た目
/// </summary>
internal struct FrameAnimationItemInformation {
    /// <summary>
    /// フレームのハッシュ値
    /// </summary>
    public int Hash;
    /// <summary>
    /// フレームの名前
    /// </summary>
    public string FrameName;
    /// <summary>
    /// フレームがリンクされた時のTrue
    /// </summary>
    public bool IsLinked;
    /// <summary>
    /// フレーム選択がされた時にTrue
    /// </summary>
    public bool Selected;
    /// <summary>
    /// マークされた時にTrue
    /// </summary>
    public bool Checked;
}
