/*
 * Snapshots the palette chip size when built, applies edits to the shared editor settings
 * immediately, and restores the snapshot on Cancel.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;
using System.Drawing;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsPaletteViewModel
{
	public readonly BindManager Bind;

	/// <summary>
	/// Size is a struct, so this property holds its own copy and later edits cannot change it.
	/// </summary>
	public Size OriginalPaletteChipSize { get; private set; }


	public ModalWindowEditorSettingsPaletteViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalPaletteChipSize = settings.PaletteChipSize;
	}

	public void SetPaletteChipSize(Size chipSize)
	{
		settings.PaletteChipSize = chipSize;
	}

	public void OK()
	{
	}

	public void Cancel()
	{
		settings.PaletteChipSize = OriginalPaletteChipSize;
	}


	private EditorSettingsAppService settings;
}
