namespace SpriteEditor;

/// <summary>
/// Kind of a docked panel container: Tool is the one that holds the tool menu and tool options,
/// Normal any other.
/// </summary>
internal enum EditorDockedContainerType {
    Normal,
    Tool,
}
