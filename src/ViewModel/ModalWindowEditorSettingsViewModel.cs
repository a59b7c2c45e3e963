/*
 * Composes the six editor-settings pages, all built from the same ViewModelArgs and so sharing one
 * BindManager and one settings service, and passes Ok and Cancel on to every page.
 */
namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsViewModel
{
	public readonly ModalWindowEditorSettingsGeneralViewModel GeneralViewModel;
	public readonly ModalWindowEditorSettingsCanvasControlViewModel CanvasControlViewModel;
	public readonly ModalWindowEditorSettingsCanvasViewViewModel CanvasViewViewModel;
	public readonly ModalWindowEditorSettingsPaletteViewModel PaletteViewModel;
	public readonly ModalWindowEditorSettingsFrameAnimationViewModel FrameAnimationViewModel;
	public readonly ModalWindowEditorSettingsSpriteAnimationViewModel SpriteAnimationViewModel;
	public readonly BindManager Bind;


	/// <summary>
	/// All six pages take their snapshots here, together, so Cancel returns every page to the
	/// values in force when this object was built.
	/// </summary>
	public ModalWindowEditorSettingsViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;

		GeneralViewModel = new(args);
		CanvasControlViewModel = new(args);
		CanvasViewViewModel = new(args);
		PaletteViewModel = new(args);
		FrameAnimationViewModel = new(args);
		SpriteAnimationViewModel = new(args);
	}

	public void Ok()
	{
		GeneralViewModel.OK();
		CanvasControlViewModel.OK();
		CanvasViewViewModel.OK();
		PaletteViewModel.OK();
		FrameAnimationViewModel.OK();
		SpriteAnimationViewModel.OK();
	}

	/// <summary>
	/// Each page restores its own distinct settings, so the call order does not change the restored
	/// values.
	/// </summary>
	public void Cancel()
	{
		GeneralViewModel.Cancel();
		CanvasControlViewModel.Cancel();
		CanvasViewViewModel.Cancel();
		PaletteViewModel.Cancel();
		FrameAnimationViewModel.Cancel();
		SpriteAnimationViewModel.Cancel();
	}
}
