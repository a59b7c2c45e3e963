namespace SpriteEditor.Domain.Theme;

/// <summary>
/// The editor's colour themes. Each has its own colours and its own icon sheet.
/// </summary>
internal enum ThemeId
{
    Light,
    Dark,
}
