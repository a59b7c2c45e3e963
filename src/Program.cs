using SpriteEditor.Domain.Launch;
using SpriteEditor.Infrastructure;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor;

/// <summary>
/// The program's start: builds the platform services, the view models and the main window, then
/// runs the message loop. The command-line arguments are files to open.
/// </summary>
static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		System.Windows.Forms.Application.EnableVisualStyles();
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

		var handler = Start(args);
		System.Windows.Forms.Application.Run(handler.Form);
	}

	/// <summary>
	/// Everything Main does before the message loop. The main window is shown and the files named
	/// in the arguments are open when this returns.
	/// </summary>
	public static MainWindowHandler Start(string[] args)
	{
		var imageStorage = new WindowsImageStorage();
		var settingsStorage = new WindowsSettingsStorage();
		var canvasStorage = new WindowsCanvasStorage();
		var clipboard = new WindowsClipboard();
		var dialog = new WindowsDialog();
		var errorDialog = new WindowsErrorDialog();
		var openDialog = new WindowsOpenDialog();
		var saveDialog = new WindowsSaveDialog();
		var modalWindow = new WindowsModalWindow();
		var subWindow = new WindowsSubWindow();
		var textRenderer = new WindowsTextRenderer();
		var di = new DiContainer(imageStorage, settingsStorage, canvasStorage, clipboard, dialog, errorDialog, openDialog, saveDialog, modalWindow, subWindow, textRenderer);

		var evm = new EditorViewModel(new EditorLaunchArgs(args), di);
		dialog.SetFactory(evm.SubWindowViewModelFactory);
		errorDialog.SetFactory(evm.SubWindowViewModelFactory);
		openDialog.SetFactory(evm.SubWindowViewModelFactory);
		saveDialog.SetFactory(evm.SubWindowViewModelFactory);
		modalWindow.SetFactory(evm.SubWindowViewModelFactory);
		subWindow.SetFactory(evm.SubWindowViewModelFactory);

		var form = new MainWindow();
		modalWindow.SetParent(form);
		subWindow.SetParent(form);
		clipboard.SetForm(form);
		textRenderer.SetForm(form);

		var header = new MainWindowHeader(evm.ViewModels.Header);
		var body = new MainWindowBody(evm, new UiStateService());
		var footer = new MainWindowFooter(evm.ViewModels.Footer);
		form.Controls.Add(header);
		form.Controls.Add(body.Panel);
		form.Controls.Add(footer);

		var handler = new MainWindowHandler(evm.ViewModels.MainWindow, form, header, body, footer);
		handler.Start();
		evm.StartEditor();

		// Without files to open, the launch window comes first, over the main window; skipping
		// it or opening a canvas from it closes it.
		if(evm.LaunchType == EditorLaunchType.Normal) {
			var launch = new LaunchWindowManager(evm.ViewModels.LaunchWindow);
			// Closed once the message that completed it is done: a canvas is opened from inside
			// the new-canvas or open dialog, and a close while that dialog is up is lost.
			launch.EvCompleted += () => launch.Window.BeginInvoke(new Action(launch.Close));
			launch.Window.Owner = form;
			// Keys go to the body again once the launch window is gone, as after a file opened at start.
			launch.EvClosed += () => body.Panel.Focus();
			launch.Show();
		}
		return handler;
	}
}
