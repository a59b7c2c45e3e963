namespace SpriteEditor;

/// <summary>
/// How strongly the small grid shows at small zoom: Shown0 fades in up to scale 48, Shown1 up to
/// scale 28, Shown2 is always fully shown.
/// </summary>
internal enum GridSmallVisibilityMode {
    Shown0,
    Shown1,
    Shown2,
}
