namespace SpriteEditor.Domain;

/// <summary>
/// The editor's modes. Normal is the resting mode; every other mode is entered through
/// EditorContext.ActivateMode and left again through DeactivateMode.
/// </summary>
internal enum EditorModeType {
    Normal,
    PlayFrame,
    PlaySpriteOnCanvas,
    AddSprite,
    LayoutSettings,
    ResizeCanvas,
    ResizeGrid,
    ShiftColorIndex,
    TransformMarquee,
}
