namespace SpriteEditor.Domain.Theme;

/// <summary>
/// The theme in use: its colour source, the icons cut from the source's sheet and the component
/// styles built from its colours. Set swaps all three for another theme and raises EvChanged, so
/// the style packs rebuild from the new parts.
/// </summary>
internal class SqTheme : IDisposable
{
    public event Action? EvChanged;

    public ThemeId Id => Source.Id;
    public SqThemeSource Source { get; private set; }
    public SqThemeIcons Icons { get; private set; }
    public SqThemeComponents Components { get; private set; }

    public SqTheme(ThemeId id)
    {
        Source = SqThemeSource.Create(id);
        Icons = new SqThemeIcons(Source);
        Components = new SqThemeComponents(Source);
    }

    /// <summary>
    /// Setting the theme already in use does nothing. Otherwise the old parts are disposed only
    /// after EvChanged, when every listener has moved on to the new ones.
    /// </summary>
    public void Set(ThemeId id)
    {
        if (id == Id) return;
        var oldSource = Source;
        var oldIcons = Icons;
        var oldComponents = Components;
        Source = SqThemeSource.Create(id);
        Icons = new SqThemeIcons(Source);
        Components = new SqThemeComponents(Source);
        EvChanged?.Invoke();
        oldComponents.Dispose();
        oldIcons.Dispose();
        oldSource.Dispose();
    }

    public void Dispose()
    {
        Components.Dispose();
        Icons.Dispose();
        Source.Dispose();
    }
}
