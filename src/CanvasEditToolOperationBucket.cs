/*
 * Configures the bucket tool. The left button fills with the main color, the middle button scrolls
 * and the wheel scales. The right button depends on the editor's right-click setting for drawing
 * tools: either a second bucket that fills with transparency, or an eyedropper. setActions rebinds
 * the buttons when that setting changes. setOptions copies bucket and eyedropper options into the
 * actions whenever either option changes. The constructor runs both once, after every action has
 * been created.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationBucket
		: ICanvasEditToolOperation
	{
	// Property
		public ICanvasEditActionManager Actions => actions;
	// Field
		CanvasEditActionManager actions = new CanvasEditActionManager();

		CanvasEditIdleActionDraw idle;
		CanvasEditActionBucket bucket, bucketSub;
		CanvasEditActionEyedropper eyedropper;
		CanvasEditActionScroll scroll;
		CanvasEditWheelActionScaling scaling;

		EditorSettings settings;
		UiStateManagerToolOptionBucket toolOption;
		UiStateManagerToolOptionEyedropper toolOptionEyedropper;
	// Constructor
		public CanvasEditToolOperationBucket(CanvasEditOperationArguments args)
		{
			// UiState
			settings = args.Models.Settings;
			settings.CanvasEdit.EvRightClickInDrawingTools += setActions;

			toolOption = args.Services.UiStateManager.ToolOption.Bucket;
			toolOption.EvReferCurrentLayerOnlyChanged += setOptions;
			toolOption.EvOutlineFillChanged += setOptions;

			toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
			toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;

			// Action
			idle = new CanvasEditIdleActionDraw(args);
			bucket = new CanvasEditActionBucket(args);
			// A second bucket instance lets the right-button fill use a different color type from
			// the left.
			bucketSub = new CanvasEditActionBucket(args);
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
			actions.SetButtonAction(DeviceButtonType.Left, bucket);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetWheelAction(scaling);

			// Only these two values bind the right button; any other value binds nothing to it in
			// this call.
			switch (settings.CanvasEdit.RightClickInDrawingTools) {
				case "paint_with_drawing_tools":
					actions.SetButtonAction(DeviceButtonType.Right, bucketSub);
					break;
				case "pick_color":
					actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
					break;
			}
		}
		void setOptions()
		{
			idle.CursorType = GuiCursorType.Draw;
			// The idle preview is drawn with a line width of 0 for this tool.
			idle.LineWidth = 0;

			// Both buckets share the refer-layer and outline-fill options; they differ only in
			// ColorType.
			bucket.ReferCurrentLayerOnly = toolOption.ReferCurrentLayerOnly;
			bucket.OutlineFill = toolOption.OutlineFill;
			bucket.ColorType = CanvasEditDrawColorType.MainColor;

			bucketSub.ReferCurrentLayerOnly = toolOption.ReferCurrentLayerOnly;
			bucketSub.OutlineFill = toolOption.OutlineFill;
			bucketSub.ColorType = CanvasEditDrawColorType.Transparent;

			// The eyedropper reads its own tool option, so a change to that option also reruns
			// this whole method.
			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
