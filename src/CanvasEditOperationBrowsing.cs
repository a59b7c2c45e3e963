/*
 * Sets up plain viewing of the canvas. Any of the three mouse buttons scrolls the view, the wheel
 * scales it, and the idle cursor is a palm. Every input and lifecycle call is passed straight to
 * one action manager configured in the constructor, so this class keeps no state of its own.
 */
namespace SpriteEditor
{
	internal class CanvasEditOperationBrowsing
		: ICanvasEditOperation
	{
		CanvasEditActionManager actions = new CanvasEditActionManager();

		public CanvasEditOperationBrowsing(CanvasEditOperationArguments args)
		{
			var idle = new CanvasEditIdleActionSimple(args);
			var scroll = new CanvasEditActionScroll(args);
			var scaling = new CanvasEditWheelActionScaling(args);

			idle.CursorType = GuiCursorType.Palm;

			actions.SetIdleAction(idle);
			// One scroll action instance serves all three buttons, so a drag with any of them pans
			// the view.
			actions.SetButtonAction(DeviceButtonType.Left, scroll);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetButtonAction(DeviceButtonType.Right, scroll);
			actions.SetWheelAction(scaling);
		}

		public void MouseDown(CanvasEditMouseActionArgs e) => actions.MouseDown(e);
		public void MouseMove(CanvasEditMouseActionArgs e) => actions.MouseMove(e);
		public void MouseUp(CanvasEditMouseActionArgs e) => actions.MouseUp(e);
		public void MouseWheel(CanvasEditMouseActionArgs e) => actions.MouseWheel(e);

		public void KeyDown(EditorKeyEventArgs e) => actions.KeyDown(e);
		public void KeyUp(EditorKeyEventArgs e) => actions.KeyUp(e);

		public void MouseEnter() => actions.MouseEnter();
		public void MouseLeave() => actions.MouseLeave();

		public void Start() => actions.Start();
		public void End(CanvasEditActionEndReason reason) => actions.End(reason);
	}
}
