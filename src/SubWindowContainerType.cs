/*
 * Declared as EditorPanelType; the IMainPanelService methods take these values to address panels.
 */
namespace SpriteEditor;

/// <summary>
/// コンテナの種類
/// </summary>
public enum EditorPanelType {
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
    CanvasEdit,
}
