namespace SpriteEditor;

/// <summary>
/// A full-colour picture of the data, for programs that only read images.
/// </summary>
internal class IntermediateDataImage : IDisposable {
    public GuiImage32? Image;

    public void Dispose() {
        Image?.Dispose();
        Image = null;
    }
}
