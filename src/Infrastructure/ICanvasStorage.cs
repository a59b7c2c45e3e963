/*
 * Loads files as IntermediateData and saves an ICanvas to a path.
 */
namespace SpriteEditor.Infrastructure;
interface ICanvasStorage {
    bool IsSupported(FilePath filePath);
    IntermediateData Load(FilePath filePath);
    void Save(ICanvas canvas, FilePath filePath);
}
