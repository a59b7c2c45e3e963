namespace SpriteEditor;

/// <summary>
/// Which of the two drawing colours the colour picker edits.
/// </summary>
internal enum ColorPickerTargetType {
    MainColor,
    SubColor,
}
