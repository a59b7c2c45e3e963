/*
 * Configures the fill-ellipse tool. A geometric shape action fills with the main color on the left
 * button, the middle button scrolls and the wheel scales. The right-click setting for drawing
 * tools binds the right button either to a second shape action filling with transparency, or to an
 * eyedropper. setActions reruns when that setting changes. setOptions reruns only when the
 * eyedropper option changes. Both are called once at the end of the constructor, after every
 * action is created.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationFillEllipse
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
		public CanvasEditToolOperationFillEllipse(CanvasEditOperationArguments args)
		{
			// UiState
			settings = args.Models.Settings;
			settings.CanvasEdit.EvRightClickInDrawingTools += setActions;

			toolOption = args.Services.UiStateManager.ToolOption.Ellipse;

			toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
			// The eyedropper option is the only tool option subscribed here, so only it reruns
			// setOptions.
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

			// Only these two values bind the right button; any other value leaves it without a
			// binding from this call.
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

			// ToolType selects the filled ellipse for both shape instances; unlike the outline
			// tools, no LineWidth is assigned.
			shape.ToolType = Tools.FillEllipse;
			shape.ColorType = CanvasEditDrawColorType.MainColor;

			shapeSub.ToolType = Tools.FillEllipse;
			// The right-button copy fills with the transparent color instead of the main color.
			shapeSub.ColorType = CanvasEditDrawColorType.Transparent;

			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
