/*
 * Builds the input bindings for the line tool. The left button draws a line in the main color, the
 * middle button scrolls, and the wheel scales. The right button draws a transparent line or picks
 * a color, chosen by a canvas-edit setting. Setting changes re-run setActions to rebind buttons.
 * Line-width and eyedropper option changes re-run setOptions to refresh values on the existing
 * actions.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationLine : ICanvasEditToolOperation
{
	private CanvasEditIdleActionDraw idle;

	private CanvasEditActionLine line;

	private CanvasEditActionLine lineSub;

	private CanvasEditActionEyedropper eyedropper;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private EditorSettings settings;

	private UiStateManagerToolOptionLine toolOption;

	private UiStateManagerToolOptionEyedropper toolOptionEyedropper;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationLine(CanvasEditOperationArguments args)
	{
		settings = args.Models.Settings;
		settings.CanvasEdit.EvRightClickInDrawingTools += setActions;
		toolOption = args.Services.UiStateManager.ToolOption.Line;
		// A width change re-runs setOptions, which copies the current width to the idle preview
		// and to both line actions together, so they never disagree.
		toolOption.EvLineWidthChanged += setOptions;
		toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
		toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;
		idle = new CanvasEditIdleActionDraw(args);
		line = new CanvasEditActionLine(args);
		lineSub = new CanvasEditActionLine(args);
		eyedropper = new CanvasEditActionEyedropper(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		setActions();
		setOptions();
	}

	private void setActions()
	{
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, line);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		switch (settings.CanvasEdit.RightClickInDrawingTools)
		{
		case "paint_with_drawing_tools":
			actions.SetButtonAction(DeviceButtonType.Right, lineSub);
			break;
		case "pick_color":
			actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
			break;
		}
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Draw;
		idle.LineWidth = toolOption.LineWidth;
		idle.ColorType = CanvasEditDrawColorType.MainColor;
		line.LineWidth = toolOption.LineWidth;
		line.ColorType = CanvasEditDrawColorType.MainColor;
		lineSub.LineWidth = toolOption.LineWidth;
		lineSub.ColorType = CanvasEditDrawColorType.Transparent;
		eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
	}
}
