/*
 * The tests drive the editor's workspace features through its view models and Windows Forms
 * windows, each inside gl.Run. The constructor points the process working directory at a fresh
 * temporary folder, so the settings written on quit land there. Dispose puts the old directory
 * back and deletes the folder, which is what lets restart check values saved by one editor
 * instance in a new one. Helpers reach private fields and non-public methods by reflection.
 * withModal answers modal windows from the Application.Idle event while the action that opened
 * them is still blocked in its modal loop.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Theme;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

/// <summary>
/// Preview, panel layout, editor settings, shortcuts, help and the launch window, run as the
/// editor runs them, in a working directory of their own for the settings file.
/// </summary>
[Collection("GL")]
public class JobsWorkspaceTests : IDisposable
{
	readonly GLFixture gl;
	/// <summary>
	/// Read at construction, before the constructor changes the current directory, so Dispose can
	/// restore it.
	/// </summary>
	readonly string previousDirectory = Environment.CurrentDirectory;
	/// <summary>
	/// The GUID in the name gives every test instance its own folder, so no settings file is left
	/// over from another test.
	/// </summary>
	readonly string directory = Path.Combine(Path.GetTempPath(), "workspace-test-" + Guid.NewGuid().ToString("N"));

	public JobsWorkspaceTests(GLFixture gl)
	{
		this.gl = gl;
		Directory.CreateDirectory(directory);
		// The working directory belongs to the whole process; tests in one xUnit collection do not
		// run in parallel, so no other GL test sees this change.
		Environment.CurrentDirectory = directory;
	}

	public void Dispose()
	{
		Environment.CurrentDirectory = previousDirectory;
		// The recursive delete also removes the settings file and any canvases or images the test
		// wrote.
		Directory.Delete(directory, true);
	}

	/// <summary>
	/// Each EditorViewModel keeps its AppFactory in a private field named "factory", read here by
	/// reflection.
	/// </summary>
	static AppFactory app(EditorViewModel evm) => TestApp.Field<AppFactory>(evm, "factory");

	static EditorSettings settings(EditorViewModel evm) => TestApp.Field<EditorDomainFactory>(app(evm), "domains").Settings;

	/// <summary>Quits as File › Quit does, which saves the settings, and starts the editor again.</summary>
	static EditorViewModel restart(EditorViewModel evm)
	{
		Assert.True(app(evm).Editor.Termination.Execute());
		return TestApp.Create();
	}

	/// <summary>Runs an action that shows modal windows; each is handed to answer, which closes it.</summary>
	static List<string> withModal(Action run, Action<Form> answer)
	{
		var shown = new List<string>();
		// Idle also fires inside the nested message loop that ShowDialog runs, so the handler sees
		// the modal form once it is up. If answer leaves the form open, the same form is found
		// again on the next idle and listed a second time.
		EventHandler onIdle = (s, e) =>
		{
			var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
			if (form != null)
			{
				shown.Add(form.GetType().Name);
				answer(form);
			}
		};
		System.Windows.Forms.Application.Idle += onIdle;
		// Removing the handler in finally keeps a failing action from leaving it behind to answer
		// windows in later tests.
		try { run(); }
		finally { System.Windows.Forms.Application.Idle -= onIdle; }
		return shown;
	}

	/// <summary>
	/// The method is looked up by name with non-public instance flags only; the null-forgiving
	/// operator means a misspelt name fails with a NullReferenceException.
	/// </summary>
	static void invoke(object owner, string method, params object[] args) =>
		owner.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(owner, args);

	/// <summary>
	/// Calling the protected Control.OnClick raises Click as a real click would, with no mouse
	/// input and no visible window needed.
	/// </summary>
	static void click(Control button) => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(button, [EventArgs.Empty]);

	/// <summary>
	/// A key pressed in the main window, handed on as Mono's message loop does: a menu that holds the
	/// keyboard takes it and drops what it has no use for, else the focused body panel gets it.
	/// </summary>
	static void press(Control body, Keys key)
	{
		// KeyboardCapture is a non-public static property of Application; when it holds a
		// ToolStrip, that menu owns the keyboard.
		if (typeof(System.Windows.Forms.Application).GetProperty("KeyboardCapture", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.GetValue(null) is ToolStrip menu)
		{
			// Masking with Keys.KeyCode drops the Shift, Control and Alt bits, because a key-down
			// message carries only the key code; Control|N is sent as N.
			var message = Message.Create(menu.Handle, 0x100, (IntPtr)(key & Keys.KeyCode), IntPtr.Zero);
			menu.PreProcessControlMessage(ref message);
		}
		else if (body.Focused) invoke(body, "OnKeyDown", new KeyEventArgs(key));
	}

	/// <summary>
	/// Panels in one docked container are joined by commas and containers by '|', so a whole layout
	/// compares as one string.
	/// </summary>
	static string docked(EditorViewModel evm) =>
		string.Join("|", settings(evm).Layout.Preset.DockedContainers.Select(x => string.Join(",", x.Panels)));

	[Fact]
	public void PreviewZoomsLocksItsCameraAndHides() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var preview = evm.ViewModels.Preview;
		Assert.False(preview.Enabled.Value);
		// The preview starts disabled with no canvas and turns on once one is created.
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(16, 16), true, new Size(8, 8));
		Assert.True(preview.Enabled.Value);
		var canvas = app(evm).Canvas.Registry.MainSlot.Canvas;

		preview.ZoomIn();
		preview.ZoomIn();
		preview.ZoomOut();
		// Two steps in and one out must leave a scale of exactly 2.
		Assert.Equal(2f, canvas.PreviewScale);
		preview.ToggleCameraLocked();
		Assert.True(canvas.PreviewLocked);

		evm.ViewModels.Header.OptionsViewModel.TogglePreviewVisible();
		Assert.False(settings(evm).Layout.Preset.IsPreviewVisible);
		evm.ViewModels.Header.OptionsViewModel.TogglePreviewVisible();
		Assert.True(settings(evm).Layout.Preset.IsPreviewVisible);
	});

	[Fact]
	public void PanelLayoutIsKeptAcrossARestartAndRestoredAfterItsConfirmation() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		// Taken before any change, so the restore at the end can be compared against it.
		var defaults = docked(evm);
		var vm = evm.SubWindowViewModelFactory.CreateLayoutSettings();
		vm.Init(EditorPanelType.LayerList);
		vm.MovePanel(EditorPanelType.LayerList, Directions.Right);
		vm.SetPanelFloating(EditorPanelType.Palette, true);
		// The point given to End is stored with the layout and read back as WindowLocation after
		// the restart.
		vm.End(new Point(40, 50));
		var changed = docked(evm);
		Assert.NotEqual(defaults, changed);
		// A floating panel must appear in no docked container.
		Assert.DoesNotContain(((int)EditorPanelType.Palette).ToString(), changed.Split('|', ','));

		evm = restart(evm);
		Assert.Equal(changed, docked(evm));
		vm = evm.SubWindowViewModelFactory.CreateLayoutSettings();
		Assert.Equal(new Point(40, 50), vm.WindowLocation);
		vm.Init(EditorPanelType.Palette);
		Assert.True(vm.IsFloating(EditorPanelType.Palette));

		// onButton1Clicked declines the confirmation and leaves the layout alone; onButton0Clicked
		// below accepts it and restores the defaults.
		Assert.Equal(["DialogNormal"], withModal(vm.RestoreDefaultSettings, x => invoke(x, "onButton1Clicked")));
		Assert.Equal(changed, docked(evm));
		withModal(vm.RestoreDefaultSettings, x => invoke(x, "onButton0Clicked"));
		Assert.Equal(defaults, docked(evm));
		Assert.False(vm.IsFloating(EditorPanelType.Palette));
	});

	[Fact]
	public void EditorSettingsPagesAreKeptAcrossARestart() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var vm = evm.SubWindowViewModelFactory.CreateEditorSettings();
		vm.GeneralViewModel.SetTheme(ThemeId.Dark);
		vm.CanvasControlViewModel.SetRightClickInDrawingTools(DrawingRightToolType.Eraser);
		vm.CanvasControlViewModel.SetScrollBarsConnected(true);
		vm.CanvasControlViewModel.SetUndoLimit(50);
		vm.CanvasViewViewModel.SetGridSmallVisibilityMode(GridSmallDisplayType.Strong);
		vm.CanvasViewViewModel.SetBackgroundPatternSize(16);
		vm.PaletteViewModel.SetPaletteChipSize(new Size(20, 20));
		vm.FrameAnimationViewModel.SetOnionSkinOpacity(0.6f);
		vm.SpriteAnimationViewModel.SetThumbnailSize(SpriteThumbnailSizeType.Large);
		vm.Ok();
		// Cancel puts back what the settings held when the window opened.
		vm = evm.SubWindowViewModelFactory.CreateEditorSettings();
		vm.GeneralViewModel.SetTheme(ThemeId.Light);
		vm.CanvasControlViewModel.SetUndoLimit(7);
		vm.Cancel();

		// Only the values applied by Ok must survive the restart, which shows that Cancel undid
		// the theme and undo limit. The settings file stores the enum choices as strings, such as
		// "dark" and "Eraser".
		var saved = settings(restart(evm));
		Assert.Equal("dark", saved.Main.Theme);
		Assert.Equal(("Eraser", true, 50), (saved.CanvasEdit.RightClickInDrawingTools, saved.CanvasEdit.ScrollBarsConnected, saved.CanvasEdit.UndoLimit));
		Assert.Equal(("Strong", 16), (saved.CanvasEdit.GridSmallDisplay, saved.CanvasEdit.BackgroundPatternSize));
		Assert.Equal((20, 20), (saved.Palette.ChipW, saved.Palette.ChipH));
		Assert.Equal(0.6f, saved.FrameAnimation.OnionSkinOpacity);
		Assert.Equal(SpriteThumbnailSizeType.Large, saved.SpriteAnimation.ThumbnailSize);
	});

	[Fact]
	public void KeysShowInMenusAndReachTheirCommandsWhenAvailable() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		var command = app(evm).Command;
		// These are the default bindings, since the fresh working directory holds no saved
		// settings.
		Assert.Equal("Ctrl+N", command.Shortcut.GetKeyString(CmdName.CanvasNew));
		Assert.Equal("F1", command.Shortcut.GetKeyString(CmdName.OpenManual));

		// Saving is not available without a canvas, so its key shows no window.
		Assert.Empty(withModal(() => command.Executor.ExecuteShortcut(Keys.Control | Keys.S), x => x.Close()));

		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(16, 16), true, new Size(8, 8));
		var canvas = app(evm).Canvas.Registry.MainSlot.Canvas;
		// Counts the children of the current root layer.
		int layers() => canvas.Layers.GetLayerChildrenHashes(canvas.LayerSelector.CurrentRoot!.Hash).Length;
		var before = layers();
		// Ctrl+Shift+N must add exactly one layer, E must pick the eraser and Ctrl+K must open the
		// editor settings window.
		command.Executor.ExecuteShortcut(Keys.Control | Keys.Shift | Keys.N);
		Assert.Equal(before + 1, layers());
		command.Executor.ExecuteShortcut(Keys.E);
		Assert.Equal(Tools.Eraser, app(evm).CurrentTool.Current);
		Assert.Equal(["ModalWindowEditorSettings"], withModal(() => command.Executor.ExecuteShortcut(Keys.Control | Keys.K), x => x.Close()));

	});

	[Fact]
	public void KeysReachTheirCommandsAfterAMenuClosesWithEscape() => gl.Run(() =>
	{
		// The saved file is passed as a command-line argument, so Program.Start opens the main
		// window with a canvas loaded.
		var path = Path.Combine(directory, "walk.spcv");
		new WindowsCanvasStorage().Save(TestCanvas.New(8, 8), new FilePath(path));
		var handler = Program.Start([path]);
		var body = TestApp.Field<MainWindowBody>(handler, "body").Panel;
		// The first top-level item of the header menu strip.
		var file = (ToolStripMenuItem)TestApp.Field<MainWindowHeaderMenu>(TestApp.Field<MainWindowHeader>(handler, "header"), "menu").MenuStrip.Items[0];

		file.ShowDropDown();
		press(body, Keys.Escape);
		// DoEvents runs the messages produced by closing the menu, so the keyboard capture is
		// released before Ctrl+N is pressed; otherwise the menu would swallow it and no window
		// would open.
		System.Windows.Forms.Application.DoEvents();
		Assert.Equal(["ModalWindowNewCanvas"], withModal(() => press(body, Keys.Control | Keys.N), x => x.Close()));
		handler.Form.Close();
	});

	[Fact]
	public void NavigationKeysWithNoCanvasOpenDoNothing() => gl.Run(() =>
	{
		// With no arguments, Start shows the launch window; it is closed so the main window has no
		// canvas.
		var handler = Program.Start([]);
		System.Windows.Forms.Application.OpenForms.OfType<LaunchWindow>().Single().Close();
		var body = TestApp.Field<MainWindowBody>(handler, "body");
		// Each key is sent as a down and then an up straight to the body panel's handlers.
		void key(Keys key)
		{
			invoke(body.Panel, "OnKeyDown", new KeyEventArgs(key));
			invoke(body.Panel, "OnKeyUp", new KeyEventArgs(key));
		}
		// None of these keys may throw or act while no canvas is open.
		key(Keys.Right);
		key(Keys.Space);
		key(Keys.Enter);
		key(Keys.ShiftKey);

		var med = TestCanvas.Data(4);
		med.Layers.Add(TestCanvas.Paper(1, 0, 1, 0, 0, 0));
		var path = Path.Combine(directory, "dot.spcv");
		new WindowsCanvasStorage().Save(TestCanvas.Open(med), new FilePath(path));
		// ReceiveMessage opens the saved file in the running window, so the next keys have a
		// canvas to act on.
		handler.ReceiveMessage([path]);
		key(Keys.V);
		key(Keys.Right);
		var keyOp = TestApp.Field<CanvasKeyOperationAppService>(TestApp.Field<MainWindowBodyViewModel>(body, "vm"), "keyOp");
		// The canvas is taken from the registry that the body's key service holds, so it is the
		// one the keys reached.
		var canvas = TestApp.Field<CanvasRegistry>(keyOp, "registry").CurrentCanvas!;
		using (var pixels = canvas.Layers.GetBaseTextureClone(canvas.LayerSelector.GetCurrentLayer()))
		{
			Assert.Equal("0100", string.Join("", pixels.ToByteArray(true)));
		}
		// Closing with an open canvas shows one confirmation, which onButton1Clicked answers.
		Assert.Equal(["DialogNormal"], withModal(handler.Form.Close, x => invoke(x, "onButton1Clicked")));
	});

	[Fact]
	public void HelpOpensTheManualQuietlyAndAboutShowsTheNotices() => gl.Run(() =>
	{
		var evm = TestApp.Create();
		// Nothing here opens a URL; the failed launch is swallowed.
		evm.ViewModels.Header.HelpViewModel.OpenManual();

		var texts = new List<string>();
		var shown = withModal(evm.ViewModels.Header.HelpViewModel.ShowSubWindowAbout, x =>
		{
			// The texts are read inside answer, while the About window is still open.
			texts.AddRange([TestApp.Field<Control>(x, "ctrlApplication").Text, TestApp.Field<Control>(x, "ctrlCopyright").Text, TestApp.Field<AdvancedTextViewer>(x, "ctrlLicenses").Text]);
			x.Close();
		});
		Assert.Equal(["ModalWindowAbout"], shown);
		Assert.EndsWith("v0.3.1", texts[0]);
		Assert.Contains("Copyright", texts[1]);
		Assert.Contains("Open Toolkit", texts[2]);
		Assert.Contains("OpenEXR", texts[2]);
	});

	[Fact]
	public void LaunchWindowButtonsOpenCanvasesOrSkip() => gl.Run(() =>
	{
		var png = Path.Combine(directory, "small.png");
		using (var bitmap = new Bitmap(4, 3)) bitmap.Save(png);
		var evm = TestApp.Create();
		// Opening the PNG and then quitting records it as a recent file for the next launch.
		app(evm).Canvas.Open.Open(new FilePath(png));
		evm = restart(evm);

		var launch = new LaunchWindowManager(evm.ViewModels.LaunchWindow);
		int completed = 0;
		launch.EvCompleted += () => completed++;
		// Skip completes the launch window once. New opens the new-canvas dialog, and closing that
		// dialog must not count as a completion.
		click(launch.Window.Body.SkipButton);
		Assert.Equal(1, completed);
		Assert.Equal(["ModalWindowNewCanvas"], withModal(() => click(launch.Window.Body.NewButton), x => x.Close()));
		Assert.Equal(1, completed);

		var recent = TestApp.Field<AdvancedButton>(launch.Window.Body, "btOpenRecent");
		// The recent-file button shows the full path that was opened before the restart.
		Assert.Equal(png, recent.Text);
		click(recent);
		Assert.Equal(2, completed);
		// Clicking it opens the 4 by 3 image and completes the launch window a second time.
		Assert.Equal(new Size(4, 3), app(evm).Canvas.Registry.MainSlot.Canvas.Size);
		launch.Close();
	});
}
