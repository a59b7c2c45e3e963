using System.IO.Pipes;
using SpriteEditor.Domain.Launch;
using SpriteEditor.Infrastructure;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor;

/// <summary>
/// The program's start: builds the platform services, the view models and the main window, then
/// runs the message loop. The command-line arguments are files to open. While the program runs, a
/// later start of it by the same user on the same display hands its files over and ends.
/// </summary>
static class Program
{
	static readonly string PipeName = "SpriteEditor-" + Environment.UserName + Environment.GetEnvironmentVariable("DISPLAY");

	[STAThread]
	static void Main(string[] args)
	{
		if(Send(args)) {
			return;
		}
		System.Windows.Forms.Application.EnableVisualStyles();
		System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

		var handler = Start(args);
		Listen(handler);
		System.Windows.Forms.Application.Run(handler.Form);
	}

	/// <summary>
	/// Hands the files, made absolute, to the running program; false when none listens.
	/// </summary>
	public static bool Send(string[] args)
	{
		using var client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out);
		try {
			client.Connect(100);
		}
		catch(TimeoutException) {
			return false;
		}
		using var writer = new StreamWriter(client);
		writer.Write(string.Join("\n", args.Select(Path.GetFullPath)));
		return true;
	}

	/// <summary>
	/// Passes what each later start sends to the handler, on a background thread, until the main
	/// window closes. Each message is read and its pipe closed before its files open.
	/// </summary>
	public static void Listen(MainWindowHandler handler)
	{
		NamedPipeServerStream? server = null;
		handler.Form.FormClosed += (_, _) => server?.Dispose();
		new Thread(() => {
			try {
				while(true) {
					string text;
					using(server = new NamedPipeServerStream(PipeName, PipeDirection.In)) {
						server.WaitForConnection();
						text = new StreamReader(server).ReadToEnd();
					}
					handler.ReceiveMessage(text.Split(['\n'], StringSplitOptions.RemoveEmptyEntries));
				}
			}
			catch(ObjectDisposedException) {
				// The main window closed.
			}
		}) { IsBackground = true }.Start();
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
