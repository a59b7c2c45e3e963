/*
 * Binds the marquee pen tool, which paints selection with the left button and erases it with the
 * right, using two instances of the same pen action. The middle button scrolls, the wheel scales,
 * and keys go to the marquee key action. Its line-width option is read from args.UiState, and a
 * width change re-runs setOptions.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationMarqueePen : ICanvasEditToolOperation
{
	private CanvasEditIdleActionMarquee idle;

	private CanvasEditActionMarqueePen marqueePen;

	private CanvasEditActionMarqueePen marqueeEraser;

	private CanvasEditActionMarqueeRight marqueeRight;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMarqueeTool keyMarquee;

	private UiStateManagerToolOptionMarqueePen toolOption;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationMarqueePen(CanvasEditOperationArguments args)
	{
		toolOption = args.UiState.ToolOption.MarqueePen;
		toolOption.EvLineWidthChanged += setOptions;
		idle = new CanvasEditIdleActionMarquee(args);
		marqueePen = new CanvasEditActionMarqueePen(args);
		marqueeEraser = new CanvasEditActionMarqueePen(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		keyMarquee = new CanvasEditKeyActionMarqueeTool(args);
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, marqueePen);
		actions.SetButtonAction(DeviceButtonType.Right, marqueeEraser);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(keyMarquee);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Draw;
		idle.LineWidth = toolOption.LineWidth;
		idle.Semitransparent = true;
		marqueePen.LineWidth = toolOption.LineWidth;
		marqueeEraser.LineWidth = toolOption.LineWidth;
		// Only the right-button instance is flagged as an eraser. Both instances and the idle
		// preview get the same width, so painting and erasing cover the same stroke size.
		marqueeEraser.IsEraser = true;
	}
}
