namespace SpriteEditor;

/// <summary>
/// The editor settings a canvas takes over: undo depth, default names and display options.
/// </summary>
internal record CanvasSettingsData(
    int UndoLimit,
    string LayerDefaultName,
    string FolderDefaultName,
    string FrameDefaultName,
    string CopyText,
    Size SpriteThumbnailSize,
    bool MarqueeTransparentMode);
