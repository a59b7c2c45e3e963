namespace SpriteEditor;

/// <summary>
/// The panel that has the keyboard focus, and so receives the editing commands. Main is the
/// window itself, with no panel focused.
/// </summary>
internal enum FocusedPanelType {
    Main,
    CanvasEdit,
    Palette,
    LayerList,
    FrameAnimation,
    SpriteAnimation,
}
