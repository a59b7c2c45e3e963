/*
 * Keeps the theme chosen when the page was built, lets SetTheme apply a new theme to the editor
 * settings at once, and puts the original theme back on Cancel.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsGeneralViewModel
{
	public readonly BindManager Bind;

	public readonly ThemeId OriginalTheme;


	public ModalWindowEditorSettingsGeneralViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalTheme = settings.Theme;
	}

	public void SetTheme(ThemeId id)
	{
		settings.Theme = id; // キャッシュ破棄もやってくれる。
	}

	public void OK()
	{
	}

	public void Cancel()
	{
		settings.Theme = OriginalTheme;
	}


	private EditorSettingsAppService settings;
}
