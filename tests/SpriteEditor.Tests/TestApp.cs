using SpriteEditor.Infrastructure;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

/// <summary>
/// The editor's view models built as Program.Start builds them, on the real Windows* services,
/// without the main window. Call only on the GL thread.
/// </summary>
static class TestApp
{
	public static EditorViewModel Create() => Create(out _, out _);

	public static EditorViewModel Create(out WindowsModalWindow modalWindow, out WindowsSubWindow subWindow)
	{
		var dialog = new WindowsDialog();
		var errorDialog = new WindowsErrorDialog();
		var openDialog = new WindowsOpenDialog();
		var saveDialog = new WindowsSaveDialog();
		modalWindow = new WindowsModalWindow();
		subWindow = new WindowsSubWindow();
		var di = new DiContainer(new WindowsImageStorage(), new WindowsSettingsStorage(), new WindowsCanvasStorage(), new WindowsClipboard(),
			dialog, errorDialog, openDialog, saveDialog, modalWindow, subWindow, new WindowsTextRenderer());
		var evm = new EditorViewModel(new EditorLaunchArgs([]), di);
		dialog.SetFactory(evm.SubWindowViewModelFactory);
		errorDialog.SetFactory(evm.SubWindowViewModelFactory);
		openDialog.SetFactory(evm.SubWindowViewModelFactory);
		saveDialog.SetFactory(evm.SubWindowViewModelFactory);
		modalWindow.SetFactory(evm.SubWindowViewModelFactory);
		subWindow.SetFactory(evm.SubWindowViewModelFactory);
		return evm;
	}

	public static T Field<T>(object owner, string name) =>
		(T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(owner)!;

	/// <summary>A key typed into a text box, as the system delivers it.</summary>
	public static void Type(TextBox box, string text, char key)
	{
		box.Text = text;
		typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
			.Invoke(box, [new KeyPressEventArgs(key)]);
	}
}
