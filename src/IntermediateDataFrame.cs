namespace SpriteEditor;

/// <summary>
/// One animation frame of IntermediateData. Linked frames share one RootLayerID.
/// </summary>
internal class IntermediateDataFrame {
    public string Name = "";
    /// <summary>
    /// ID of the root layer the frame shows.
    /// </summary>
    public int RootLayerID = -1;
}
