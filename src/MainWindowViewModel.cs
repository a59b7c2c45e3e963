/*
 * Handles the main window's settings, file-open requests and quit flow. Window bounds and the
 * maximized flag are read as one snapshot and written back one value at a time. Paths received
 * from outside are opened one by one, and a quit request from the UI request service is re-raised
 * for the View.
 */
using System.Drawing;
using SpriteEditor.Application;
using SpriteEditor.ViewModel;

namespace SpriteEditor
{
	/// <summary>
	/// Immutable snapshot of the window bounds and maximized state, built by GetSettings.
	/// </summary>
	internal struct MainWindowSettings
	{
		public readonly Rectangle Bounds;
		public readonly bool Maximized;

		public MainWindowSettings(Rectangle bounds, bool maximized)
		{
			Bounds = bounds;
			Maximized = maximized;
		}
	}

	// ViewModel

	internal class MainWindowViewModel
	{
		public readonly BindManager Bind;

		private CanvasOpenAppService canvasOpen;
		private UiRequestAppService uiRequest;
		private MainWindowSettingsAppService settings;
		private EditorTerminationAppService termination;

		// 通知

		public event Action EvRequestToQuitApplication = () => { };

		public MainWindowViewModel(ViewModelArgs args)
		{
			Bind = args.BindManager;
			canvasOpen = args.App.Canvas.Open;

			uiRequest = args.App.Editor.UiRequest;
			uiRequest.EvRequestToQuitApplication += onRequestToQuit;

			settings = args.App.Settings.MainWindow;
			termination = args.App.Editor.Termination;
		}

		// バインディングプロパティ
		public MainWindowSettings GetSettings()
		{
			return new MainWindowSettings(settings.WindowBounds, settings.WindowMaximized);
		}

		public void SetWindowBounds(Rectangle bounds)
		{
			settings.WindowBounds = bounds;
		}

		public void SetWindowMaximized(bool maximized)
		{
			settings.WindowMaximized = maximized;
		}

		public void ReceiveMessage(string[] filePaths)
		{
			foreach (string path in filePaths)
			{
				canvasOpen.Open(new(path));
			}
		}

		public bool QuitEditor()
		{
			// Passes on the termination service's result; what a false result means is decided
			// there.
			return termination.Execute();
		}

		// ローカルメソッド

		private void onRequestToQuit()
		{
			EvRequestToQuitApplication.Invoke();
		}
	}
}
