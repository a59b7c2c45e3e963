/*
 * Builds the input bindings for the filled-rectangle tool. The left button draws a filled
 * rectangle in the main color, the middle button scrolls, and the wheel scales the view. The right
 * button either draws with the transparent color or picks a color, depending on a canvas-edit
 * setting. The constructor subscribes to setting and eyedropper-option events and creates each
 * action, then calls setActions before setOptions. Later events re-run just the matching method,
 * so bindings and option values follow the settings without rebuilding the object.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationFillRectangle : ICanvasEditToolOperation
{
	private CanvasEditIdleActionDraw idle;

	private CanvasEditActionGeometricShape shape;

	private CanvasEditActionGeometricShape shapeSub;

	private CanvasEditActionEyedropper eyedropper;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private EditorSettings settings;

	private UiStateManagerToolOptionRectangle toolOption;

	private UiStateManagerToolOptionEyedropper toolOptionEyedropper;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationFillRectangle(CanvasEditOperationArguments args)
	{
		settings = args.Models.Settings;
		settings.CanvasEdit.EvRightClickInDrawingTools += setActions;
		toolOption = args.Services.UiStateManager.ToolOption.Rectangle;
		toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
		toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;
		idle = new CanvasEditIdleActionDraw(args);
		shape = new CanvasEditActionGeometricShape(args);
		shapeSub = new CanvasEditActionGeometricShape(args);
		eyedropper = new CanvasEditActionEyedropper(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		setActions();
		setOptions();
	}

	private void setActions()
	{
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, shape);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		// Only these two setting values bind the right button; any other value leaves this call
		// without a right-button assignment.
		switch (settings.CanvasEdit.RightClickInDrawingTools)
		{
		case "paint_with_drawing_tools":
			actions.SetButtonAction(DeviceButtonType.Right, shapeSub);
			break;
		case "pick_color":
			actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
			break;
		}
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Draw;
		shape.ToolType = Tools.FillRectangle;
		shape.ColorType = CanvasEditDrawColorType.MainColor;
		shapeSub.ToolType = Tools.FillRectangle;
		shapeSub.ColorType = CanvasEditDrawColorType.Transparent;
		eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
	}
}
