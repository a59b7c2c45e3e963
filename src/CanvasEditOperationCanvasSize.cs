/*
 * Gives canvas-size editing view-only handling. Every mouse button scrolls, the wheel scales, and
 * the idle cursor is a palm. All input calls and Start/End go directly to the single action
 * manager built in the constructor, so behavior is fixed once the object exists.
 */
namespace SpriteEditor
{
	internal class CanvasEditOperationCanvasSize
		: ICanvasEditOperation
	{
		CanvasEditActionManager actions = new CanvasEditActionManager();

		public CanvasEditOperationCanvasSize(CanvasEditOperationArguments args)
		{
			var idle = new CanvasEditIdleActionSimple(args);
			idle.CursorType = GuiCursorType.Palm;
			var scroll = new CanvasEditActionScroll(args);
			var scaling = new CanvasEditWheelActionScaling(args);

			actions.SetIdleAction(idle);
			// Left, middle and right share the same scroll instance rather than three separate
			// ones.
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
