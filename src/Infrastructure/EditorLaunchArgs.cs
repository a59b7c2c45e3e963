namespace SpriteEditor.Infrastructure;

/// <summary>
/// The command-line arguments of the editor: each one is a file to open at startup.
/// </summary>
internal class EditorLaunchArgs {
    public readonly IReadOnlyList<FilePath> FilePaths;

    public EditorLaunchArgs( string[] args ) {
        // Made absolute, so the recent list and later saves find the file from any working folder.
        FilePaths = args.Select( x => new FilePath( System.IO.Path.GetFullPath( x ) ) ).ToArray();
    }
}
