namespace SpriteEditor;

/// <summary>
/// Style of a check box: the box for each state, the text colour for each state and the opacity
/// used when it is disabled.
/// </summary>
internal class SqThemeComponentCheckBox
{
    public SqStyleReactiveBox Box { get; } = new();
    public SqStyleReactiveColor Text { get; } = new();
    public byte DisabledOpacity { get; } = 128;

    public SqThemeComponentCheckBox()
    {
    }

    public SqThemeComponentCheckBox(SqStyleReactiveBox box, SqStyleReactiveColor text, byte disabled_opacity)
    {
        Box = box;
        Text = text;
        DisabledOpacity = disabled_opacity;
    }
}
