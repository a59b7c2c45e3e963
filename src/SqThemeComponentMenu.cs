namespace SpriteEditor;

/// <summary>
/// Style of a menu (the menu bar, context menus and the combo box drop-down): the menu box, the
/// item box for each state, the colours of the submenu arrow, the check mark and the separator,
/// and the opacity used for disabled items.
/// </summary>
internal class SqThemeComponentMenu
{
    public SqStyleBox Body { get; } = new();
    public SqStyleReactiveBox Item { get; } = new();
    public BrabeniaColor Arrow { get; } = BrabeniaColor.Black;
    public BrabeniaColor Checkmark { get; } = BrabeniaColor.Black;
    public BrabeniaColor Separator { get; } = BrabeniaColor.Black;
    public byte DisabledOpacity { get; } = 128;

    public SqThemeComponentMenu()
    {
    }

    public SqThemeComponentMenu(SqStyleBox body, SqStyleReactiveBox item, BrabeniaColor arrow, BrabeniaColor checkmark, BrabeniaColor separator, byte disabled_opacity)
    {
        Body = body;
        Item = item;
        Arrow = arrow;
        Checkmark = checkmark;
        Separator = separator;
        DisabledOpacity = disabled_opacity;
    }
}
