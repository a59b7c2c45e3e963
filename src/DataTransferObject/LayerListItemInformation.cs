namespace SpriteEditor.DataTransferObject;

/// <summary>
/// レイヤーリストパネルの操作要素の見た目
/// </summary>
internal struct LayerListItemInformation {
    /// <summary>
    /// レイヤーのハッシュ値
    /// </summary>
    public int Hash;
    /// <summary>
    /// レイヤの種別
    /// </summary>
    public LayerType Type;
    /// <summary>
    /// フォルダの子要素の深さを説明する値
    /// </summary>
    public int Depth;
    /// <summary>
    /// レイヤーの名前
    /// </summary>
    /// <remarks>
    /// レイヤーのネーム
    /// </remarks>
    public string LayerName;
    /// <summary>
    /// レイヤーの表示状態
    /// </summary>
    public bool Visible;
    /// <summary>
    /// レイヤーの不透明度を0.0f~1.0fで表す値
    /// </summary>
    public float Alpha;
    /// <summary>
    /// BlendModeモード設定
    /// </summary>
    public BlendMode BlendMode;
    /// <summary>
    /// クリッピングトリガー
    /// </summary>
    public bool Clipping;
    /// <summary>
    /// 開示フォルダ(open)と閉じかけられたフォルダの状態
    /// </summary>
    public bool FolderIsOpen;
    /// <summary>
    /// 透明ピクセルを固定した状態
    /// </summary>
    public bool PaperIsTransparentLocked;
    /// <summary>
    /// レイヤー選択がされた時にTrue
    /// </summary>
    public bool Selected;
    /// <summary>
    /// マークされた時にTrue
    /// </summary>
    public bool Checked;
}
