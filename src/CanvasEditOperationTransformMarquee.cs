/*
 * Handles the canvas while a marquee selection is being transformed. The left button runs the
 * transform-marquee mode action, the middle button scrolls, the wheel scales, and a key action
 * receives keyboard input. No right-button action is registered. Every call is forwarded to one
 * action manager configured once in the constructor.
 */
namespace SpriteEditor
{
	internal class CanvasEditOperationTransformMarquee
		: ICanvasEditOperation
	{
		CanvasEditActionManager actions = new CanvasEditActionManager();

		public CanvasEditOperationTransformMarquee(CanvasEditOperationArguments args)
		{
			var idle = new CanvasEditIdleActionMarquee(args);
			var mode = new CanvasEditActionModeTransformMarquee(args);
			var scroll = new CanvasEditActionScroll(args);
			var scaling = new CanvasEditWheelActionScaling(args);
			var key = new CanvasEditKeyActionTransformMarquee(args);

			actions.SetIdleAction(idle);
			actions.SetButtonAction(DeviceButtonType.Left, mode);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetWheelAction(scaling);
			// This key action gives KeyDown and KeyUp marquee-specific handling during the
			// transform.
			actions.SetKeyAction(key);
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
