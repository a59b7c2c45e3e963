/*
 * Configures the draw-ellipse tool. A geometric shape action draws the outline in the main color
 * on the left button, the middle button scrolls and the wheel scales. The right button follows the
 * right-click setting for drawing tools: either a second shape action using transparency, or an
 * eyedropper. setActions reapplies the bindings when that setting changes. setOptions pushes the
 * ellipse line width and the eyedropper option into the actions. The constructor calls both after
 * creating every action.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationDrawEllipse
		: ICanvasEditToolOperation
	{
	// Property
		public ICanvasEditActionManager Actions => actions;
	// Field
		CanvasEditActionManager actions = new CanvasEditActionManager();
		CanvasEditIdleActionDraw idle;
		CanvasEditActionGeometricShape shape, shapeSub;
		CanvasEditActionEyedropper eyedropper;
		CanvasEditActionScroll scroll;
		CanvasEditWheelActionScaling scaling;

		EditorSettings settings;
		UiStateManagerToolOptionEllipse toolOption;
		UiStateManagerToolOptionEyedropper toolOptionEyedropper;
	// Constructor
		public CanvasEditToolOperationDrawEllipse(CanvasEditOperationArguments args)
		{
			// UiState
			settings = args.Models.Settings;
			settings.CanvasEdit.EvRightClickInDrawingTools += setActions;

			toolOption = args.Services.UiStateManager.ToolOption.Ellipse;
			// Line-width changes rerun setOptions so both shape actions receive the new width.
			toolOption.EvLineWidthChanged += setOptions;

			toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
			toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;

			// Action
			idle = new CanvasEditIdleActionDraw(args);
			shape = new CanvasEditActionGeometricShape(args);
			shapeSub = new CanvasEditActionGeometricShape(args);
			eyedropper = new CanvasEditActionEyedropper(args);
			scroll = new CanvasEditActionScroll(args);
			scaling = new CanvasEditWheelActionScaling(args);

			setActions();

			setOptions();
		}
	// Method
		void setActions()
		{
			actions.SetIdleAction(idle);
			actions.SetButtonAction(DeviceButtonType.Left, shape);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetWheelAction(scaling);

			// Unmatched values leave the right button without a binding from this method.
			switch (settings.CanvasEdit.RightClickInDrawingTools) {
				case "paint_with_drawing_tools":
					actions.SetButtonAction(DeviceButtonType.Right, shapeSub);
					break;
				case "pick_color":
					actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
					break;
			}
		}
		void setOptions()
		{
			idle.CursorType = GuiCursorType.Draw;
			idle.ColorType = CanvasEditDrawColorType.MainColor;

			shape.LineWidth = toolOption.LineWidth;
			// ToolType tells the shared geometric shape action which shape to produce; both
			// instances are set to the outline ellipse.
			shape.ToolType = Tools.DrawEllipse;
			shape.ColorType = CanvasEditDrawColorType.MainColor;

			shapeSub.LineWidth = toolOption.LineWidth;
			shapeSub.ToolType = Tools.DrawEllipse;
			// Only ColorType separates the right-button copy from the left-button shape.
			shapeSub.ColorType = CanvasEditDrawColorType.Transparent;

			// The eyedropper setting is copied here too, because the eyedropper may be bound to
			// the right button.
			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
