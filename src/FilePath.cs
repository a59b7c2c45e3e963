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

    public string DirectoryPath => Path.GetDirectoryName(FullPath) ?? "";
    public string FileName => Path.GetFileName(FullPath);
    public string FileBaseName => Path.GetFileNameWithoutExtension(FullPath);
    public string Extension => Path.GetExtension(FullPath).TrimStart('.');

    public void SetDirectoryPath(string directoryPath) {
        FullPath = Path.Combine(directoryPath, FileName);
    }

    public void SetFileName(string fileName) {
        FullPath = Path.Combine(DirectoryPath, fileName);
    }

    public void SetExtension(string extension) {
        FullPath = Path.ChangeExtension(FullPath, extension);
    }

    public bool Equals(FilePath other) => FullPath == other.FullPath;
    public override bool Equals(object? obj) => obj is FilePath other && Equals(other);
    public override int GetHashCode() => FullPath?.GetHashCode() ?? 0;
    public override string ToString() => FullPath;

    public static bool operator ==(FilePath left, FilePath right) => left.Equals(right);
    public static bool operator !=(FilePath left, FilePath right) => !left.Equals(right);
}
