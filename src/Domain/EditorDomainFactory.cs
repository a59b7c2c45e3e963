using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Launch;
using SpriteEditor.Domain.Palette;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;
using SpriteEditor.Domain.Tool;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Domain;

/// <summary>
/// Builds the editor's domain objects once, at startup. The settings come first, since the canvas
/// registry, the generator and the theme are built from them.
/// </summary>
internal class EditorDomainFactory {
    public readonly EditorSettings Settings;
    public readonly CanvasRegistry CanvasRegistry;
    public readonly CanvasGenerator CanvasGenerator;
    public readonly EditorContext Context;
    public readonly CommandAvailability CommandAvailability;
    public readonly PaletteState PaletteState;
    public readonly CurrentTool CurrentTool;
    public readonly EditorLaunch Launch;
    public readonly SqTheme Theme;

    public EditorDomainFactory( EditorLaunchArgs args, IEditorSettingsStorage settingsStorage ) {
        Settings = loadSettings( settingsStorage );

        var canvasSettings = new CanvasSettingsProvider( Settings );
        CanvasRegistry = new CanvasRegistry( canvasSettings );
        CanvasGenerator = new CanvasGenerator();

        Context = new EditorContext();
        CommandAvailability = new CommandAvailability();
        PaletteState = new PaletteState();
        CurrentTool = new CurrentTool();
        Launch = new EditorLaunch( args );
        Theme = new SqTheme( Enum.TryParse( Settings.Main.Theme, true, out ThemeId themeId ) ? themeId : ThemeId.Light );
    }

    /// <summary>
    /// Without a stored file, or with one that cannot be read, the editor starts from the default
    /// settings; the next save replaces the unreadable file.
    /// </summary>
    private static EditorSettings loadSettings( IEditorSettingsStorage storage ) {
        if( storage.CanLoad() ) {
            try {
                return storage.Load();
            } catch {
            }
        }
        return new EditorSettings();
    }
}
