namespace SpriteEditor;

/// <summary>
/// Kind of a docked panel container: Tool is the bar of the tool options above the canvas, Normal
/// a column of panels from the layout preset.
/// </summary>
internal enum EditorDockedContainerType {
    Normal,
    Tool,
}
