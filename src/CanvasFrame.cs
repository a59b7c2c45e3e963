namespace SpriteEditor;

/// <summary>
/// One frame of a frame animation: a name and the root layer it shows. Frames sharing a root are
/// linked: drawing on one shows on all.
/// </summary>
internal class CanvasFrame
{
    public int ID { get; set; } = -1;

    public string Name { get; set; }

    /// <summary>
    /// The root, while it is not yet in the canvas; null once the frame is placed.
    /// </summary>
    public ICanvasLayerRoot? Root { get; set; }

    public int RootLayerID { get; set; } = -1;

    public CanvasFrame(ICanvasLayerRoot root, string name)
    {
        Root = root;
        RootLayerID = root.ID;
        Name = name;
    }

    public CanvasFrame(int rootLayerID, string name)
    {
        RootLayerID = rootLayerID;
        Name = name;
    }
}
