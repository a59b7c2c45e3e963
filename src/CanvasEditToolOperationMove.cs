/*
 * Binds the move tool. The left button moves, the right button picks a color, the middle button
 * scrolls, the wheel scales, keys go to the move-tool key action, and idle shows a size-all
 * cursor.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationMove : ICanvasEditToolOperation
{
	private CanvasEditIdleActionSimple idle;

	private CanvasEditActionMove move;

	private CanvasEditActionEyedropper eyedropper;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMoveTool key;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationMove(CanvasEditOperationArguments args)
	{
		idle = new CanvasEditIdleActionSimple(args);
		move = new CanvasEditActionMove(args);
		// This eyedropper is given no ReferCurrentLayerOnly value and no option event is
		// subscribed, so it keeps the property's own default.
		eyedropper = new CanvasEditActionEyedropper(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		key = new CanvasEditKeyActionMoveTool(args);
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, move);
		actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(key);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.SizeAll;
	}
}
