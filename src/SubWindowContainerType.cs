namespace SpriteEditor;

/// <summary>
/// コンテナの種類
/// </summary>
internal enum SubWindowContainerType {
    /// <summary>
    /// Dockable sub-window types; None means no container.
    /// </summary>
    None,
    ColorPicker,
    Palette,
    ToolMenu,
    ToolOption,
    LayerList,
    FrameAnimation,
    SpriteAnimation,
    SpritePlayer,
    Preview,
}
