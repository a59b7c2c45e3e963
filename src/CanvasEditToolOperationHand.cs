/*
 * Binds the hand tool so every mouse button scrolls the view, the wheel scales it, keys go to the
 * move-tool key action, and the idle state shows a palm cursor.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationHand : ICanvasEditToolOperation
{
	private CanvasEditIdleActionSimple idle;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMoveTool key;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationHand(CanvasEditOperationArguments args)
	{
		idle = new CanvasEditIdleActionSimple(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		key = new CanvasEditKeyActionMoveTool(args);
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, scroll);
		// One scroll instance is shared by the left, right and middle buttons.
		actions.SetButtonAction(DeviceButtonType.Right, scroll);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(key);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Palm;
	}
}
