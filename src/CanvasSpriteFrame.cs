namespace SpriteEditor;

/// <summary>
/// One sprite frame: its top-left on the canvas and the root layer it shows. The size is shared by
/// every sprite of the canvas. RootLayerID -1 means the current root at the time it is added.
/// </summary>
internal class CanvasSpriteFrame
{
    public int ID { get; set; } = -1;

    public Point Location { get; set; }

    public int RootLayerID { get; set; } = -1;

    public CanvasSpriteFrame Clone()
    {
        return new CanvasSpriteFrame() { ID = ID, Location = Location, RootLayerID = RootLayerID };
    }
}
