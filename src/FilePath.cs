using System.IO;

namespace SpriteEditor;

/// <summary>
/// A file path split into its parts. It is a value: changing a copy leaves the original as it
/// was. Extension is written without the leading dot ("png").
/// </summary>
internal struct FilePath : IEquatable<FilePath> {
    public string FullPath { get; private set; }

    public FilePath(string fullPath) {
        FullPath = fullPath;
    }

    /// <summary>
    /// Empty for an empty path, such as that of a canvas never saved.
    /// </summary>
    public string DirectoryPath => path == "" ? "" : Path.GetDirectoryName(path) ?? "";
    public string FileName => Path.GetFileName(path);
    public string FileBaseName => Path.GetFileNameWithoutExtension(path);
    public string Extension => Path.GetExtension(path).TrimStart('.');

    private string path => FullPath ?? "";

    public void SetDirectoryPath(string directoryPath) {
        FullPath = Path.Combine(directoryPath, FileName);
    }

    public void SetFileName(string fileName) {
        FullPath = Path.Combine(DirectoryPath, fileName);
    }

    public void SetExtension(string extension) {
        FullPath = Path.ChangeExtension(path, extension);
    }

    public bool Equals(FilePath other) => FullPath == other.FullPath;
    public override bool Equals(object? obj) => obj is FilePath other && Equals(other);
    public override int GetHashCode() => FullPath?.GetHashCode() ?? 0;
    public override string ToString() => FullPath;

    public static bool operator ==(FilePath left, FilePath right) => left.Equals(right);
    public static bool operator !=(FilePath left, FilePath right) => !left.Equals(right);
}
