namespace SpriteEditor;

/// <summary>
/// An entry of the sprite list kept in the session settings (EditorSettingsSession.Sprites). It
/// is written to and read from settings.json as is; nothing reads members from it yet.
/// </summary>
public class SpriteImage {
}
