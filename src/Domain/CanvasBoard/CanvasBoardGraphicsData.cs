namespace SpriteEditor.Domain.CanvasBoard;

/// <summary>
/// What a board shows at one moment: the graphics of its visible widgets, bottom first.
/// </summary>
internal record CanvasBoardGraphicsData(ICanvasWidgetGraphics[] Data);
