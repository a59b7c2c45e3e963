/*
 * Configures the draw-rectangle tool. A geometric shape action draws the outline in the main color
 * on the left button, the middle button scrolls and the wheel scales. The right-click setting for
 * drawing tools decides whether the right button draws with transparency through a second shape or
 * picks a color. setActions reapplies the bindings when that setting changes. setOptions copies
 * the rectangle line width and the eyedropper option into the actions. Both run at the end of the
 * constructor, once all actions exist.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationDrawRectangle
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
		UiStateManagerToolOptionEyedropper toolOptionEyedropper;
		UiStateManagerToolOptionRectangle toolOption;
	// Constructor
		public CanvasEditToolOperationDrawRectangle(CanvasEditOperationArguments args)
		{
			// UiState
			settings = args.Models.Settings;
			settings.CanvasEdit.EvRightClickInDrawingTools += setActions;

			toolOption = args.Services.UiStateManager.ToolOption.Rectangle;
			// Each width change reruns setOptions, updating both shape actions together.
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

			// Only the two listed values bind the right button here.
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

			shape.LineWidth = toolOption.LineWidth;
			// Both shape instances are told to draw outline rectangles; ColorType is the only
			// difference between them.
			shape.ToolType = Tools.DrawRectangle;
			shape.ColorType = CanvasEditDrawColorType.MainColor;

			shapeSub.LineWidth = toolOption.LineWidth;
			shapeSub.ToolType = Tools.DrawRectangle;
			shapeSub.ColorType = CanvasEditDrawColorType.Transparent;

			// Kept current so a right-button eyedropper honors the refer-current-layer-only
			// option.
			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
