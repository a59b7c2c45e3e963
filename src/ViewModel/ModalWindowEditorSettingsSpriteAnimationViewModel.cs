/*
 * Remembers the sprite thumbnail size type when built, applies SetThumbnailSize to the shared
 * editor settings immediately, and reverts to the remembered type on Cancel; OK leaves the applied
 * value in place.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsSpriteAnimationViewModel
{
	public readonly BindManager Bind;

	public SpriteThumbnailSizeType OriginalThumbnailSizeType { get; private set; }


	public ModalWindowEditorSettingsSpriteAnimationViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalThumbnailSizeType = settings.ThumbnailSizeType;
	}

	public void SetThumbnailSize(SpriteThumbnailSizeType type)
	{
		settings.ThumbnailSizeType = type;
	}

	public void OK()
	{
	}

	public void Cancel()
	{
		settings.ThumbnailSizeType = OriginalThumbnailSizeType;
	}


	private EditorSettingsAppService settings;
}
