namespace SpriteEditor;

/// <summary>
/// The figure a geometric-shape tool draws: a rectangle or an ellipse, outlined or filled.
/// </summary>
internal enum CanvasEditDrawShapeType {
    DrawRectangle,
    FillRectangle,
    DrawEllipse,
    FillEllipse,
}
