/*
 * Answers frame queries by hash from the frame collection, and re-raises its events with the
 * canvas attached. Views can then react to frames being added, removed, moved, renamed or linked.
 */
namespace SpriteEditor;

/// <summary>
/// The frames of a canvas as the views see them, by hash; changes go through Cmd.Frames.
/// </summary>
internal class CanvasFacadeFrameCollection
{
    public event EventCanvas<int> EvFrameAdded = (a, b) => { };
    public event EventCanvas<int> EvFrameRemoved = (a, b) => { };
    public event EventCanvas<int> EvFrameMoved = (a, b) => { };
    public event EventCanvas<int> EvFrameNameChanged = (a, b) => { };
    public event EventCanvas<int> EvFrameIsLinkedChanged = (a, b) => { };

    private readonly FrameCollection fc;

    public CanvasFacadeFrameCollection(ICanvas canvas, CanvasModels models)
    {
        fc = models.FrameCollection;
        fc.EvFrameAdded += x => EvFrameAdded(canvas, x);
        fc.EvFrameRemoved += x => EvFrameRemoved(canvas, x);
        fc.EvFrameMoved += x => EvFrameMoved(canvas, x);
        fc.EvFrameNameChanged += x => EvFrameNameChanged(canvas, x);
        fc.EvFrameIsLinkedChanged += x => EvFrameIsLinkedChanged(canvas, x);
    }

    public int Count => fc.Count;
    /// <summary>
    /// Length and Count both return the same frame count.
    /// </summary>
    public int Length => fc.Count;
    public int[] GetFrameHashes() => fc.GetFrameHashes();
    /// <summary>
    /// The index goes straight to Frames with no range check here, so it must lie between 0 and
    /// Count - 1.
    /// </summary>
    public int GetFrameIdByIndex(int index) => fc.Frames[index].ID;
    public int GetFrameInfoRootLayerID(int frameHash) => fc.GetFrame(frameHash).RootLayerID;
    public string GetFrameInfoName(int frameHash) => fc.GetFrame(frameHash).Name;
    public bool GetFrameInfoIsLinked(int frameHash) => fc.IsLinked(frameHash);
}
