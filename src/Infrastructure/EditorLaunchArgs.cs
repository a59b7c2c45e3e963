namespace SpriteEditor.Infrastructure;

/// <summary>
/// The command-line arguments of the editor: each one is a file to open at startup.
/// </summary>
internal class EditorLaunchArgs {
    public readonly IReadOnlyList<FilePath> FilePaths;

    public EditorLaunchArgs( string[] args ) {
        FilePaths = args.Select( x => new FilePath( x ) ).ToArray();
    }
}
