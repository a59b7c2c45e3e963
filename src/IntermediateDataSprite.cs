using System.Drawing;

namespace SpriteEditor;

/// <summary>
/// One sprite rectangle: its place on the sheet and the root layer it is cut from. The size is
/// shared by all sprites and kept in IntermediateDataSpriteContainer.
/// </summary>
internal class IntermediateDataSprite {
    public int ID = -1;
    public int RootLayerID = -1;
    public Point Location;
}
