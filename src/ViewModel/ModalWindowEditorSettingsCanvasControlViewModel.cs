/*
 * Snapshots the editor's canvas-control settings (right-click tool in drawing tools, connected
 * scroll bars, undo limit) when constructed, then lets the settings page write each value straight
 * to the shared EditorSettingsAppService.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;

namespace SpriteEditor.ViewModel;

internal class ModalWindowEditorSettingsCanvasControlViewModel
{
	public readonly BindManager Bind;

	public DrawingRightToolType OriginalRightClickInDrawingTools { get; private set; }
	public bool OriginalScrollBarsConnected { get; private set; }

	public int OriginalUndoLimit { get; private set; }   // アンドゥ回数制限


	public ModalWindowEditorSettingsCanvasControlViewModel(ViewModelArgs args)
	{
		Bind = args.BindManager;
		settings = args.App.Settings.EditorSettings;

		OriginalRightClickInDrawingTools = settings.RightClickInDrawingTools;
		OriginalScrollBarsConnected = settings.ScrollBarsConnected;
		OriginalUndoLimit = settings.UndoLimit;
	}

	/// <summary>
	/// There is nothing to commit here, because every setter has already written its value to the
	/// settings service.
	/// </summary>
	public void OK()
	{
	}

	/// <summary>
	/// Writes the constructor snapshot back, so any edits made through the setters are undone.
	/// </summary>
	public void Cancel()
	{
		settings.RightClickInDrawingTools = OriginalRightClickInDrawingTools;
		settings.ScrollBarsConnected = OriginalScrollBarsConnected;
		settings.UndoLimit = OriginalUndoLimit;
	}

	public void SetRightClickInDrawingTools(DrawingRightToolType type) => settings.RightClickInDrawingTools = type;
	public void SetScrollBarsConnected(bool connected) => settings.ScrollBarsConnected = connected;
	public void SetUndoLimit(int undoLimit) => settings.UndoLimit = undoLimit;


	private EditorSettingsAppService settings;
}
