using SpriteEditor.Domain.Theme;

namespace SpriteEditor;

/// <summary>
/// Base of the style packs: each pack picks the styles one area of the window needs from the
/// theme. SetStyles fills them and DisposeStyles releases what SetStyles made. Refresh rebuilds
/// the pack and raises EvChanged; it runs on every theme change, and the factory runs it once
/// after construction, when the derived constructor has stored what SetStyles reads.
/// </summary>
internal abstract class SqStylePack : IDisposable
{
    private readonly SqTheme theme;

    public event Action? EvChanged;

    /// <summary>
    /// The shared component styles and icons of the current theme.
    /// </summary>
    public SqThemeComponents Components => theme.Components;
    public SqThemeIcons Icons => theme.Icons;

    protected SqStylePack(SqTheme theme)
    {
        this.theme = theme;
        theme.EvChanged += Refresh;
    }

    protected abstract void SetStyles(SqTheme theme);
    protected abstract void DisposeStyles();

    public void Refresh()
    {
        DisposeStyles();
        SetStyles(theme);
        EvChanged?.Invoke();
    }

    public virtual void Dispose()
    {
        theme.EvChanged -= Refresh;
        DisposeStyles();
    }
}
