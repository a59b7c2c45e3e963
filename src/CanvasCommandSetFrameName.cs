/*
 * Renames the frame identified by frameHash. Init reads its name before the change, so Undo
 * restores it and Redo writes the new name again.
 */
namespace SpriteEditor;

/// <summary>
/// フレーム名を変更するコマンド
/// </summary>
internal class CanvasCommandSetFrameName : ICanvasCommand
{
    private readonly FrameCollection fc;
    private readonly int frameHash;
    private readonly string name;
    /// <summary>
    /// Filled by Init.
    /// </summary>
    private string undoName = "";

    public CanvasCommandSetFrameName(CanvasModels models, int frameHash, string name)
    {
        fc = models.FrameCollection;
        this.frameHash = frameHash;
        this.name = name;
    }

    public void Dispose()
    {
    }

    public bool Init(ICanvasCommand prev)
    {
        undoName = fc.GetFrame(frameHash).Name;
        return false;
    }

    public void Do() => fc.SetName(frameHash, name);

    public void Undo() => fc.SetName(frameHash, undoName);

    public void Redo() => Do();
}
