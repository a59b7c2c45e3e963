/*
 * Builds the input bindings for the pen tool. The left button paints in the main color, the middle
 * button scrolls, and the wheel scales. The right button paints with the transparent color or
 * picks a color, depending on a canvas-edit setting. Setting changes re-run setActions to rebind.
 * Width, smoothing and eyedropper option changes re-run setOptions, which refreshes values on the
 * existing action objects.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationPen : ICanvasEditToolOperation
{
	private CanvasEditIdleActionDraw idle;

	private CanvasEditActionPen pen;

	private CanvasEditActionPen penSub;

	private CanvasEditActionEyedropper eyedropper;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private EditorSettings settings;

	private UiStateManagerToolOptionPen toolOption;

	private UiStateManagerToolOptionEyedropper toolOptionEyedropper;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationPen(CanvasEditOperationArguments args)
	{
		settings = args.Models.Settings;
		settings.CanvasEdit.EvRightClickInDrawingTools += setActions;
		toolOption = args.Services.UiStateManager.ToolOption.Pen;
		toolOption.EvLineWidthChanged += setOptions;
		// Width and smoothing changes both re-run setOptions. Smoothing reaches both pen actions
		// but not the idle preview, which takes only width and color.
		toolOption.EvLineSmoothingChanged += setOptions;
		toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
		toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;
		idle = new CanvasEditIdleActionDraw(args);
		pen = new CanvasEditActionPen(args);
		penSub = new CanvasEditActionPen(args);
		eyedropper = new CanvasEditActionEyedropper(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		setActions();
		setOptions();
	}

	private void setActions()
	{
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, pen);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		switch (settings.CanvasEdit.RightClickInDrawingTools)
		{
		case "paint_with_drawing_tools":
			actions.SetButtonAction(DeviceButtonType.Right, penSub);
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
		pen.LineWidth = toolOption.LineWidth;
		pen.SmoothLine = toolOption.LineSmoothing;
		pen.ColorType = CanvasEditDrawColorType.MainColor;
		penSub.LineWidth = toolOption.LineWidth;
		penSub.SmoothLine = toolOption.LineSmoothing;
		penSub.ColorType = CanvasEditDrawColorType.Transparent;
		eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
	}
}
