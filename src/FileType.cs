namespace SpriteEditor;

/// <summary>
/// The entries a file dialog can offer, each becoming one filter.
/// </summary>
internal enum FileType {
    AllSupportedFormats,
    Canvas,
    Png,
    Jpg,
    Bmp,
    AllFiles,
}
