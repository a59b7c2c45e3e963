/*
 * Binds the rectangular marquee tool. The left button draws a rectangular selection, the right
 * button runs a marquee action, the middle button scrolls, the wheel scales, and keys go to the
 * marquee key action. No option event is subscribed, so setOptions runs once in the constructor.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationRectangularMarquee : ICanvasEditToolOperation
{
	private CanvasEditIdleActionMarquee idle;

	private CanvasEditActionRectangularMarquee marquee;

	private CanvasEditActionMarqueeRight marqueeSub;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMarqueeTool keyMarquee;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationRectangularMarquee(CanvasEditOperationArguments args)
	{
		idle = new CanvasEditIdleActionMarquee(args);
		marquee = new CanvasEditActionRectangularMarquee(args);
		marqueeSub = new CanvasEditActionMarqueeRight(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		keyMarquee = new CanvasEditKeyActionMarqueeTool(args);
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, marquee);
		actions.SetButtonAction(DeviceButtonType.Right, marqueeSub);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(keyMarquee);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Draw;
		// Movable is turned on for the idle marquee; Semitransparent is not set here.
		idle.Movable = true;
	}
}
