namespace SpriteEditor;

/// <summary>
/// Style of a numeric input box: the field box for each state, the side handle button, the
/// colour of the up and down arrows, the opacity used when disabled and the handle's icon. The
/// icon is a copy owned by this style.
/// </summary>
internal class SqThemeComponentInputBox
{
    public SqStyleReactiveBox Body { get; }
    public SqThemeComponentButton Handle { get; }
    public SqStyleReactiveColor UpDown { get; }
    public byte DisabledOpacity { get; }
    public GuiImage32 IconUpDown { get; }

    public SqThemeComponentInputBox(SqStyleReactiveBox body, SqThemeComponentButton handle, SqStyleReactiveColor upDown, byte disabled_opacity, GuiImage32 iconUpDown)
    {
        Body = body;
        Handle = handle;
        UpDown = upDown;
        DisabledOpacity = disabled_opacity;
        IconUpDown = iconUpDown;
    }
}
