namespace SpriteEditor;

/// <summary>
/// Style of a scroll bar: the track colour, the thumb colour for each state and the opacity used
/// when it is disabled.
/// </summary>
internal class SqThemeComponentScrollBar
{
    public BrabeniaColor Back { get; } = BrabeniaColor.White;
    public SqStyleReactiveColor Thumb { get; } = new();
    public byte DisabledOpacity { get; } = 128;

    public SqThemeComponentScrollBar()
    {
    }

    public SqThemeComponentScrollBar(BrabeniaColor back, SqStyleReactiveColor scroll, byte disabled_opacity)
    {
        Back = back;
        Thumb = scroll;
        DisabledOpacity = disabled_opacity;
    }
}
