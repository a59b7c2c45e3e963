using SpriteEditor.Infrastructure;

namespace SpriteEditor.Domain.Launch;

/// <summary>
/// How the editor was started. Files given on the command line make it a direct launch.
/// </summary>
internal class EditorLaunch {
    public EditorLaunchType Type { get; }
    public IReadOnlyList<FilePath> FilePaths { get; }

    public EditorLaunch( EditorLaunchArgs args ) {
        FilePaths = args.FilePaths;
        Type = FilePaths.Count > 0 ? EditorLaunchType.Direct : EditorLaunchType.Normal;
    }
}
