/*
 * Binds the magic-wand selection tool. The left button runs the magic wand, the right button a
 * marquee action, the middle button scrolls, the wheel scales, and keys go to the marquee key
 * action. Its only live option is whether the wand looks at the current layer alone. That option's
 * change event re-runs setOptions to copy it across.
 */
namespace SpriteEditor;

internal class CanvasEditToolOperationMagicWand : ICanvasEditToolOperation
{
	private CanvasEditIdleActionMarquee idle;

	private CanvasEditActionMagicWand magicWand;

	private CanvasEditActionMarqueeRight marqueeSub;

	private CanvasEditActionScroll scroll;

	private CanvasEditWheelActionScaling scaling;

	private CanvasEditKeyActionMarqueeTool keyMarquee;

	private UiStateManagerToolOptionMagicWand toolOption;

	private CanvasEditActionManager actions = new CanvasEditActionManager();

	public ICanvasEditActionManager Actions => actions;

	public CanvasEditToolOperationMagicWand(CanvasEditOperationArguments args)
	{
		toolOption = args.Services.UiStateManager.ToolOption.MagicWand;
		toolOption.EvReferCurrentLayerOnlyChanged += setOptions;
		idle = new CanvasEditIdleActionMarquee(args);
		magicWand = new CanvasEditActionMagicWand(args);
		marqueeSub = new CanvasEditActionMarqueeRight(args);
		scroll = new CanvasEditActionScroll(args);
		scaling = new CanvasEditWheelActionScaling(args);
		keyMarquee = new CanvasEditKeyActionMarqueeTool(args);
		actions.SetIdleAction(idle);
		actions.SetButtonAction(DeviceButtonType.Left, magicWand);
		actions.SetButtonAction(DeviceButtonType.Right, marqueeSub);
		actions.SetButtonAction(DeviceButtonType.Middle, scroll);
		actions.SetWheelAction(scaling);
		actions.SetKeyAction(keyMarquee);
		setOptions();
	}

	private void setOptions()
	{
		idle.CursorType = GuiCursorType.Draw;
		// The idle marquee is set both semitransparent and movable here; the rectangular marquee
		// tool sets only Movable.
		idle.Semitransparent = true;
		idle.Movable = true;
		magicWand.ReferCurrentLayerOnly = toolOption.ReferCurrentLayerOnly;
	}
}
