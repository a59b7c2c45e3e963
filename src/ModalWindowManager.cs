/*
 * Turns view-model requests into modal dialogs. The constructor subscribes one handler to each of
 * the eight request events on the shared modal-window view model. Each handler receives that
 * dialog's own view model, creates the matching form, shows it modally over parentWindow and
 * disposes it once it closes. SetParentWindow supplies the owner window that the dialogs are shown
 * over.
 */
using System.Windows.Forms;

namespace SpriteEditor;

internal class ModalWindowManager
{
	/// <summary>
	/// This field holds the event source; the handlers' vm parameters are the per-dialog view
	/// models and hide this field inside them.
	/// </summary>
	private ModalWindowViewModel vm;
	private Form parentWindow;

	public ModalWindowManager(ViewModelProvider vmp)
	{
		vm = vmp.ModalWindow;
		vm.EvRequestToShowEditorSettings += onRequestToShowEditorSettings;
		vm.EvRequestToShowNewCanvas += onRequestToShowNewCanvas;
		vm.EvRequestToShowExportImage += onRequestToShowExportImage;
		vm.EvRequestToShowExportFrames += onRequestToShowExportFrames;
		vm.EvRequestToShowRenameLayer += onRequestToShowRenameLayer;
		vm.EvRequestToShowRenameFrame += onRequestToShowRenameFrame;
		vm.EvRequestToShowFrameAnimationSpeed += onRequestToShowFrameAnimationSpeed;
		vm.EvRequestToShowAbout += onRequestToShowAbout;
	}

	/// <summary>
	/// 親ウィンドウを指定する。
	/// </summary>
	public void SetParentWindow(Form parent)
	{
		// Because the field is read when each dialog opens, a parent set here applies to every
		// later request.
		parentWindow = parent;
	}

	/// <summary>
	/// 「エディタの設定」
	/// </summary>
	private void onRequestToShowEditorSettings(
		ModalWindowEditorSettingsViewModel vm,
		EditorSettingsPageType startPage)
	{
		// The initializer runs after the form's constructor, so CenterParent here overrides any
		// StartPosition the form set for itself.
		var form = new ModalWindowEditorSettings(vm, startPage)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		// ShowDialog blocks until the dialog closes; Dispose then runs, and in the dialogs that
		// override it, it removes their theme and string bindings.
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「新しいキャンバス」
	/// </summary>
	private void onRequestToShowNewCanvas(ModalWindowNewCanvasViewModel vm)
	{
		var form = new ModalWindowNewCanvas(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「画像エクスポート」
	/// </summary>
	private void onRequestToShowExportImage(ModalWindowExportImageViewModel vm)
	{
		var form = new ModalWindowExportImage(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「連番画像エクスポート」
	/// </summary>
	private void onRequestToShowExportFrames(ModalWindowExportFramesViewModel vm)
	{
		// This uses the same create, show modally, dispose sequence as every other handler; a new
		// dialog type needs an event subscription in the constructor and a handler like this one.
		var form = new ModalWindowExportFrames(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「レイヤー名を変更」
	/// </summary>
	private void onRequestToShowRenameLayer(ModalWindowRenameLayerViewModel vm)
	{
		var form = new ModalWindowRenameLayer(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「フレーム名を変更」
	/// </summary>
	private void onRequestToShowRenameFrame(ModalWindowRenameFrameViewModel vm)
	{
		var form = new ModalWindowRenameFrame(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「フレームアニメの速度」
	/// </summary>
	private void onRequestToShowFrameAnimationSpeed(ModalWindowFrameAnimationSpeedViewModel vm)
	{
		// The speed dialog reports its result through its own view model (SetFps and Finalize), so
		// nothing is read back from the form here.
		var form = new ModalWindowFrameAnimationSpeed(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}

	/// <summary>
	/// 「このアプリについて」
	/// </summary>
	private void onRequestToShowAbout(ModalWindowAboutViewModel vm)
	{
		var form = new ModalWindowAbout(vm)
		{
			StartPosition = FormStartPosition.CenterParent
		};
		form.ShowDialog(parentWindow);
		form.Dispose();
	}
}
