/*
 * Value record holding a view's position, zoom scale, flip flags, frame id and source rectangle;
 * Empty gives scale 1, no flips and frame id -1.
 */
namespace SpriteEditor.Domain.CanvasBoard;

internal record struct CanvasBoardCameraControlData(
	System.Drawing.PointF ViewPosition,
	float                 ViewScale,
	bool                  FlipH,
	bool                  FlipV,
	int                   FrameId,
	System.Drawing.Rectangle SrcRect
) {
	public static CanvasBoardCameraControlData Empty => new(System.Drawing.PointF.Empty, 1f, false, false, -1, System.Drawing.Rectangle.Empty);
}
