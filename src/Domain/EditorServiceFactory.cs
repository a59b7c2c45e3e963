using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Domain;

/// <summary>
/// Builds the domain services over the domain objects and the platform implementations in the
/// container. Each is built once and shared.
/// </summary>
internal class EditorServiceFactory {
    public readonly CanvasServiceFactory Canvas;
    public readonly ClipboardService Clipboard;
    public readonly DialogService Dialog;
    public readonly RecentFilesService RecentFiles;
    public readonly ShortcutService Shortcut;
    public readonly StatusDisplayService StatusDisplay;

    public EditorServiceFactory( EditorDomainFactory domains, DiContainer di ) {
        Canvas = new CanvasServiceFactory( domains.Settings );
        Clipboard = new ClipboardService( di.Clipboard, domains.CanvasGenerator );
        Dialog = new DialogService( di.Dialog, di.ErrorDialog, di.OpenDialog, di.SaveDialog );
        RecentFiles = new RecentFilesService( domains.Settings );
        Shortcut = new ShortcutService( domains.Settings );
        StatusDisplay = new StatusDisplayService( domains.CanvasRegistry );
    }
}
