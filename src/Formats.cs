namespace SpriteEditor;

/// <summary>
/// Versions and file types the editor reads and writes. The values live in Editor; these members
/// point at them so both names give the same answer.
/// </summary>
internal static class Formats {
    /// <summary>
    /// エディタのバージョン
    /// </summary>
    public static Version EditorVersion => Editor.EditorVersion;

    /// <summary>
    /// キャンバスを保存するファイル形式バージョン
    /// </summary>
    public static Version CanvasFormatVersion => Editor.CanvasFormatVersion;

    /// <summary>
    /// エディタでインポートできる画像の拡張子 (lowercase, no leading period)
    /// </summary>
    public static string[] LoadableImageExtensions => Editor.LoadableImageExtensions;
}

/// <summary>
/// Turns a version into one number, so versions can be compared with a plain greater-than.
/// </summary>
internal static class VersionExtensions {
    /// <summary>
    /// Major, minor and build each take three decimal digits: 0.2.0 gives 2000 and 1.0.3 gives
    /// 1000003. A missing build number (-1) counts as 0.
    /// </summary>
    public static int ToInt(this Version version) {
        return version.Major * 1000000 + version.Minor * 1000 + Math.Max(0, version.Build);
    }
}
