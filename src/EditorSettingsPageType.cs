namespace SpriteEditor;

/// <summary>
/// Pages of the editor settings window, in the order they are listed.
/// </summary>
public enum EditorSettingsPageType {
    General,
    CanvasControls,
    CanvasView,
    Palette,
    FrameAnimation,
    SpriteAnimation,
}
