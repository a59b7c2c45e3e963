using System.IO;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Domain;

/// <summary>
/// Keeps the recently opened files in the settings, newest first, at most MAX entries. Files that
/// no longer exist are dropped.
/// </summary>
internal class RecentFilesService {
    private const int MAX = 10;

    private readonly EditorSettings settings;

    public event Action? EvChanged;

    public IReadOnlyList<string> Items => settings.RecentFiles;

    public RecentFilesService( EditorSettings settings ) {
        this.settings = settings;
        Refresh();
    }

    /// <summary>
    /// A file opened again moves to the front instead of standing twice; the oldest entries fall
    /// off the end.
    /// </summary>
    public void Add( FilePath filePath ) {
        var files = settings.RecentFiles;
        files.Remove( filePath.FullPath );
        files.Insert( 0, filePath.FullPath );
        while( files.Count > MAX ) files.RemoveAt( files.Count - 1 );
        removeMissingFiles();
        EvChanged?.Invoke();
    }

    /// <summary>
    /// Raises EvChanged only when a missing file was removed.
    /// </summary>
    public void Refresh() {
        if( removeMissingFiles() ) EvChanged?.Invoke();
    }

    private bool removeMissingFiles() => settings.RecentFiles.RemoveAll( x => !File.Exists( x ) ) > 0;
}
