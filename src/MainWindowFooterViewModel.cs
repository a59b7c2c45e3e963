/*
 * Backs the main window footer. The status containers are read live from the status display
 * service, and that service's change event is re-raised for the View. IsPlayingSprite follows the
 * editor mode, and the zoom buttons use it to choose between canvas and sprite zoom commands.
 */
using SpriteEditor.Application;
using SpriteEditor.Application.Command;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	internal class MainWindowFooterViewModel
	{
		public readonly BindManager Bind;

		// バインディング対象

		private StatusDisplayGetterAppService statusDisplay;

		public StatusDisplayItemContainer EditInfo => statusDisplay.EditInfo;
		public StatusDisplayItemContainer CanvasInfo => statusDisplay.CanvasInfo;
		public BindingObject<bool> IsPlayingSprite = new();

		public event Action? EvDisplayDataChanged;

		private CommandExecutorAppService cmd;
		private EditorStatusNotifierAppService statusNotifier;

		// Constructor

		public MainWindowFooterViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;

			statusDisplay = args.App.StatusDisplay.Getter;
			statusDisplay.EvDataChanged += () =>
			{
				EvDisplayDataChanged?.Invoke();
			};
			cmd = args.App.Command.Executor;

			statusNotifier = args.App.Editor.StatusNotifier;
			// IsPlayingSprite is recomputed on each mode change and is true only in
			// PlaySpriteOnCanvas mode.
			statusNotifier.EvModeChanged += setIsPlayingSprite;
		}

		private void setIsPlayingSprite()
		{
			IsPlayingSprite.SetValue(statusNotifier.Mode == EditorModeType.PlaySpriteOnCanvas);
		}

		// Method

		public void ZoomIn()
		{
			// While a sprite plays on the canvas, zoom goes to the sprite command; otherwise it
			// goes to the canvas command. ZoomOut follows the same rule.
			if (IsPlayingSprite.Value)
			{
				cmd.Execute(CmdName.ZoomInSprite);
			}
			else
			{
				cmd.Execute(CmdName.ZoomIn);
			}
		}
		public void ZoomOut()
		{
			if (IsPlayingSprite.Value)
			{
				cmd.Execute(CmdName.ZoomOutSprite);
			}
			else
			{
				cmd.Execute(CmdName.ZoomOut);
			}
		}
	}
}
