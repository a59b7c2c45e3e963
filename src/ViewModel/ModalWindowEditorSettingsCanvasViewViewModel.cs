/*
 * Backs the canvas-view page of the editor settings. The constructor copies six grid and
 * background values from the shared EditorSettingsAppService into the Original properties. Each
 * setter then writes one value straight back to that service, and Cancel restores all six from the
 * copies. Because values reach the service immediately, anything else reading these settings sees
 * an edit before OK or Cancel is chosen.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsCanvasViewViewModel
{
	public readonly BindManager Bind;

	public float OriginalGridLargeOpacity { get; private set; }

	public GridSmallDisplayType OriginalGridSmallDisplayType { get; private set; }

	public bool OriginalMatchBackgroundToGrid { get; private set; }

	public bool OriginalIsZoomIgnored { get; private set; }

	public bool OriginalAutoSwitchOnGridVisibility { get; private set; }

	public int OriginalBackgroundPatternSize { get; private set; }


	/// <summary>
	/// The snapshot is taken only here, so Cancel restores the values that were in force when this
	/// page object was built.
	/// </summary>
	public ModalWindowEditorSettingsCanvasViewViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalGridLargeOpacity = settings.GridLargeOpacity;
		OriginalGridSmallDisplayType = settings.GridSmallDisplayType;
		OriginalMatchBackgroundToGrid = settings.MatchBackgroundToGrid;
		OriginalIsZoomIgnored = settings.IsZoomIgnored;
		OriginalAutoSwitchOnGridVisibility = settings.AutoSwitchOnGridVisibility;
		OriginalBackgroundPatternSize = settings.BackgroundPatternSize;
	}

	public void SetGridLargeOpacity(float gridOpacity) => settings.GridLargeOpacity = gridOpacity;
	public void SetGridSmallVisibilityMode(GridSmallDisplayType type) => settings.GridSmallDisplayType = type;
	public void SetMatchBackgroundToGrid(bool matchBackgroundToGrid) => settings.MatchBackgroundToGrid = matchBackgroundToGrid;
	public void SetBackgroundPatternSize(int backgroundPatternSize) => settings.BackgroundPatternSize = backgroundPatternSize;
	public void SetIsZoomIgnored(bool value) => settings.IsZoomIgnored = value;
	public void SetAutoSwitchOnGridVisibility(bool value) => settings.AutoSwitchOnGridVisibility = value;

	/// <summary>
	/// Left empty because every setter has already stored its value in the settings service.
	/// </summary>
	public void OK()
	{
	}

	public void Cancel()
	{
		settings.GridLargeOpacity = OriginalGridLargeOpacity;
		settings.GridSmallDisplayType = OriginalGridSmallDisplayType;
		settings.MatchBackgroundToGrid = OriginalMatchBackgroundToGrid;
		settings.BackgroundPatternSize = OriginalBackgroundPatternSize;
		settings.IsZoomIgnored = OriginalIsZoomIgnored;
		settings.AutoSwitchOnGridVisibility = OriginalAutoSwitchOnGridVisibility;
	}


	private EditorSettingsAppService settings;
}
