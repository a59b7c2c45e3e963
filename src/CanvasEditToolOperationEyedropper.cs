/*
 * Configures the eyedropper tool. The left and right buttons both run one eyedropper action, the
 * middle button scrolls and the wheel scales. Bindings are fixed at construction. setOptions only
 * copies the refer-current-layer-only option into the action, both on construction and whenever
 * that option changes.
 */
namespace SpriteEditor
{
	internal class CanvasEditToolOperationEyedropper : ICanvasEditToolOperation
	{
	// Property
		public ICanvasEditActionManager Actions => actions;
	// Field
		CanvasEditActionManager actions = new CanvasEditActionManager();

		CanvasEditIdleActionEyedropper idle;
		CanvasEditActionEyedropper eyedropper;
		CanvasEditActionScroll scroll;
		CanvasEditWheelActionScaling scaling;

		UiStateManagerToolOptionEyedropper toolOptionEyedropper;
	// Constructor
		public CanvasEditToolOperationEyedropper(CanvasEditOperationArguments args)
		{
			// UiState
			toolOptionEyedropper = args.Services.UiStateManager.ToolOption.Eyedropper;
			toolOptionEyedropper.EvReferCurrentLayerOnlyChanged += setOptions;

			// Action
			idle = new CanvasEditIdleActionEyedropper(args);
			eyedropper = new CanvasEditActionEyedropper(args);
			scroll = new CanvasEditActionScroll(args);
			scaling = new CanvasEditWheelActionScaling(args);

			actions.SetIdleAction(idle);
			actions.SetButtonAction(DeviceButtonType.Left, eyedropper);
			// Sharing one instance makes both buttons pick colors the same way.
			actions.SetButtonAction(DeviceButtonType.Right, eyedropper);
			actions.SetButtonAction(DeviceButtonType.Middle, scroll);
			actions.SetWheelAction(scaling);

			setOptions();
		}
	// Method
		void setOptions()
		{
			eyedropper.ReferCurrentLayerOnly = toolOptionEyedropper.ReferCurrentLayerOnly;
		}
	}
}
