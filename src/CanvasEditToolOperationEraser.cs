/*
 * Configures the eraser tool. It uses pen actions drawing in the transparent color, with
 * middle-button scrolling and wheel scaling. The right-click setting for drawing tools binds the
 * right button either to a second, identically configured eraser or to an eyedropper. setActions
 * applies that binding and reruns when the setting changes. setOptions copies eraser width,
 * smoothing and the eyedropper option into the actions, and reruns when any of those options
 * changes. The constructor calls both once every action exists.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationEraser : ICanvasEditToolOperation
	{
	// Property
		public ICanvasEditActionManager Actions => actions;
	// Field
		CanvasEditActionManager actions = new CanvasEditActionManager();

		CanvasEditIdleActionDraw idle;
		/// <summary>
		/// Erasing is done by pen actions whose color is set to transparent in setOptions.
		/// </summary>
		CanvasEditActionPen eraser, eraserSub;
		CanvasEditActionEyedropper eyedropper;
		CanvasEditActionScroll scroll;
		CanvasEditWheelActionScaling scaling;

		EditorSettings settings;
		UiStateManagerToolOptionEraser toolOption;
		UiStateManagerToolOptionEyedropper toolOptionEyedropper;
	// Constructor
		public CanvasEditToolOperationEraser(CanvasEditOperationArguments args)
		{
			// UiState
			settings = args.Models.Settings;
			settings.CanvasEdit.EvRightClickInDrawingTools += setActions;

			toolOption = args.Services.UiStateManager.ToolOption.Eraser;
			toolOption.EvLineWidthChanged += setOptions;
			// Width and smoothing changes both trigger the same full refresh of the actions.
			toolOption.EvLineSmoothingChanged += setOptions;

			toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
			toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;

			// Action
			idle = new CanvasEditIdleActionDraw(args);
			eraser = new CanvasEditActionPen(args);
			eraserSub = new CanvasEditActionPen(args);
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
			actions.SetButtonAction(DeviceButtonType.Left, eraser);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetWheelAction(scaling);

			// Only the two listed values bind the right button.
			switch (settings.CanvasEdit.RightClickInDrawingTools) {
				case "paint_with_drawing_tools":
					actions.SetButtonAction(DeviceButtonType.Right, eraserSub);
					break;
				case "pick_color":
					actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
					break;
			}
		}
		void setOptions()
		{
			idle.CursorType = GuiCursorType.Draw;
			// The idle preview takes the eraser's width and transparent color, so it matches the
			// strokes the buttons produce.
			idle.LineWidth = toolOption.LineWidth;
			idle.ColorType = CanvasEditDrawColorType.Transparent;

			eraser.LineWidth = toolOption.LineWidth;
			eraser.SmoothLine = toolOption.LineSmoothing;
			eraser.ColorType = CanvasEditDrawColorType.Transparent;

			// In paint mode the right button erases exactly like the left, with the same width,
			// smoothing and transparency.
			eraserSub.LineWidth = toolOption.LineWidth;
			eraserSub.SmoothLine = toolOption.LineSmoothing;
			eraserSub.ColorType = CanvasEditDrawColorType.Transparent;

			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
