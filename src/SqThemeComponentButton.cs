namespace SpriteEditor;

/// <summary>
/// Style of a button: its box for each state, and the opacity used when it is disabled. The
/// parameterless constructor gives the default boxes of SqStyleReactiveBox.
/// </summary>
internal class SqThemeComponentButton
{
    public SqStyleReactiveBox Body { get; } = new();
    public byte DisabledOpacity { get; } = 128;

    public SqThemeComponentButton()
    {
    }

    public SqThemeComponentButton(SqStyleReactiveBox body, byte disabled_opacity)
    {
        Body = body;
        DisabledOpacity = disabled_opacity;
    }
}
