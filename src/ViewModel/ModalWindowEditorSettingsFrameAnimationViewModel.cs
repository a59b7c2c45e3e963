/*
 * Snapshots the onion-skin opacity when built, writes edits straight to the shared editor
 * settings, and restores the snapshot on Cancel; OK has nothing to commit.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsFrameAnimationViewModel
{
	public readonly BindManager Bind;

	/// <summary>
	/// Read at construction; Cancel writes it back.
	/// </summary>
	public float OriginalOnionSkinOpacity { get; private set; }


	public ModalWindowEditorSettingsFrameAnimationViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalOnionSkinOpacity = settings.OnionSkinOpacity;
	}

	public void SetOnionSkinOpacity(float opacity) => settings.OnionSkinOpacity = opacity;


	public void OK()
	{
	}

	public void Cancel()
	{
		settings.OnionSkinOpacity = OriginalOnionSkinOpacity;
	}


	private EditorSettingsAppService settings;
}
