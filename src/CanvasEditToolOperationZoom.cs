/*
 * Binds the zoom tool. Two zoom actions take the left and right buttons, the middle button
 * scrolls, the wheel scales, keys go to the move-tool key action, and idle shows a zoom cursor.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationZoom : ICanvasEditToolOperation
{
	private CanvasEditIdleActionSimple idle;

	private CanvasEditActionZoom zoomIn;

	private CanvasEditActionZoom zoomOut;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMoveTool key;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationZoom(CanvasEditOperationArguments args)
	{
		idle = new CanvasEditIdleActionSimple(args);
		zoomIn = new CanvasEditActionZoom(args);
		zoomOut = new CanvasEditActionZoom(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		key = new CanvasEditKeyActionMoveTool(args);
		// Only the left-button instance gets IsZoomIn set; the right-button instance keeps the
		// property's default, which is what tells the two buttons apart.
		zoomIn.IsZoomIn = true;
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, zoomIn);
		actions.SetButtonAction(DeviceButtonType.Right, zoomOut);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(key);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Zoom;
	}
}
