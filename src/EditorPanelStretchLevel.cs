namespace SpriteEditor;

/// <summary>
/// How a docked panel takes part when its container hands out height, from the panel that grows
/// first to the one that never changes: Flexible panels take any spare height, Stretchable ones
/// grow after them, PreferredFixed ones keep their standard height unless space runs out, and Fixed
/// ones keep their height.
/// </summary>
internal enum EditorPanelStretchLevel {
    Flexible,
    Stretchable,
    PreferredFixed,
    Fixed,
}
