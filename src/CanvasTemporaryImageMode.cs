namespace SpriteEditor;

/// <summary>
/// What the temporary image currently shows over the canvas.
/// </summary>
internal enum CanvasTemporaryImageMode
{
    /// <summary>
    /// Nothing is rendered.
    /// </summary>
    Clear,
    /// <summary>
    /// The drawing is composed into the current layer, so the view shows the layer as it would be.
    /// </summary>
    Layer,
    /// <summary>
    /// The drawing is shown in the colour opposite to what lies under it.
    /// </summary>
    OppositeColor,
}
