/*
 * Turns one theme and one settings object into the style pack of each window area. Three packs
 * (footer, colour picker and palette) take the settings as well as the theme, and the rest take
 * only the theme. Every property follows the same path: it constructs the pack, then passes it
 * through fill, which refreshes it and returns it.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;

namespace SpriteEditor;

/// <summary>
/// Makes the style pack of each window area from the theme and the settings. Every read makes a
/// new, filled pack; the reader owns it and disposes it.
/// </summary>
internal class EditorStylePackFactory
{
    private readonly SqTheme theme;
    private readonly EditorSettings settings;

    public EditorStylePackFactory(SqTheme theme, EditorSettings settings)
    {
        this.theme = theme;
        this.settings = settings;
    }

    public SqStylePackCommon Common => fill(new SqStylePackCommon(theme));
    public SqStylePackMainBody MainBody => fill(new SqStylePackMainBody(theme));
    public SqStylePackFooter MainFooter => fill(new SqStylePackFooter(theme, settings));
    public SqStylePackCanvasEdit CanvasEdit => fill(new SqStylePackCanvasEdit(theme));
    public SqStylePackColorPicker ColorPicker => fill(new SqStylePackColorPicker(theme, settings));
    public SqStylePackPalette Palette => fill(new SqStylePackPalette(theme, settings));
    public SqStylePackLayerList LayerList => fill(new SqStylePackLayerList(theme));
    public SqStylePackFrameAnimation FrameAnimation => fill(new SqStylePackFrameAnimation(theme));
    public SqStylePackSpriteAnimation SpriteAnimation => fill(new SqStylePackSpriteAnimation(theme));
    public SqStylePackSpritePlayer SpritePlayer => fill(new SqStylePackSpritePlayer(theme));
    public SqStylePackPreview Preview => fill(new SqStylePackPreview(theme));

    /// <summary>
    /// Generic over the pack type, so each property returns its own concrete type without a cast.
    /// Refresh runs here, so no pack reaches a caller before it has loaded its values.
    /// </summary>
    private static T fill<T>(T pack) where T : SqStylePack
    {
        pack.Refresh();
        return pack;
    }
}
