/*
 * End-to-end tests of the editor's file and canvas jobs, run against the real storages, clipboard
 * and modal windows. A queue-driven User stands in for every message box and file picker and
 * records what it is told. Each test calls start, which builds the editor in the test's own
 * working folder and pulls the factory, registry and settings out of private fields. Tests queue
 * answers before running a command, in the order its dialogs appear. inModal drives modal forms
 * through the Idle event while the command is still running.
 */
using static SpriteEditor.Base.Brabenia;
using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Dialog;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Infrastructure;
using SpriteEditor.Resources;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

using ImageFormat = System.Drawing.Imaging.ImageFormat;

/// <summary>
/// The user at the program's message boxes and file pickers: each takes the next queued answer
/// (a result for a message, a path or null for a picker); every message is kept.
/// </summary>
sealed class User : IDialog, IErrorDialog, IOpenDialog, ISaveDialog
{
	/// <summary>
	/// Consumed strictly in order by message boxes (cast to SqDialogResult) and pickers (cast to
	/// string?). A wrong type throws InvalidCastException, and an empty queue throws
	/// InvalidOperationException, so an unexpected dialog fails the test.
	/// </summary>
	public readonly Queue<object?> Answers = new();
	/// <summary>
	/// Holds every message text, from both the answering box and the error box, in the order shown.
	/// </summary>
	public readonly List<string> Said = new();
	/// <summary>
	/// The initial path the last save picker was opened with; Job7 checks that an unsaved canvas
	/// offers "Canvas".
	/// </summary>
	public FilePath Offered;

	public SqDialogResult Show(string text, string title, string yesText, string noText, string cancelText)
	{
		Said.Add(text);
		return (SqDialogResult)Answers.Dequeue()!;
	}
	/// <summary>
	/// Error boxes take no queued answer and always return Yes, which is why Job3 queues only paths
	/// yet still finds its three errors in Said.
	/// </summary>
	SqDialogResult IErrorDialog.Show(string text, string title, string yesText, string noText, string cancelText)
	{
		Said.Add(text);
		return SqDialogResult.Yes;
	}
	/// <summary>
	/// A null answer stands for a cancelled picker.
	/// </summary>
	string? pick() => (string?)Answers.Dequeue();
	/// <summary>
	/// Success is taken as "an answer was given": a queued null becomes (false, "").
	/// </summary>
	OpenDialogResult IOpenDialog.Show(SqFileType type) { var p = pick(); return new(p != null, p ?? ""); }
	/// <summary>
	/// The initial path is ignored, so both open overloads behave the same.
	/// </summary>
	OpenDialogResult IOpenDialog.Show(SqFileType type, FilePath initialPath) => ((IOpenDialog)this).Show(type);
	SaveDialogResult ISaveDialog.Show(SqFileType type) { var p = pick(); return new(p != null, p ?? ""); }
	SaveDialogResult ISaveDialog.Show(SqFileType type, FilePath initialPath)
	{
		Offered = initialPath;
		return ((ISaveDialog)this).Show(type);
	}
}

/// <summary>
/// Jobs 1-13 (files and canvases), run as the program runs them: the editor's view models on the
/// real storages, clipboard and modal windows, commands through the command executor, and the
/// message boxes and pickers answered by the User. Each test works in its own folder.
/// </summary>
[Collection("GL")]
public class JobsFileTests : IDisposable
{
	readonly GLFixture gl;
	/// <summary>
	/// The constructor changes the process's current directory, so it is kept here for Dispose to
	/// restore.
	/// </summary>
	readonly string previous = Environment.CurrentDirectory;
	/// <summary>
	/// A GUID in "N" form gives each test a fresh folder under the temp path.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "jobs-file-" + Guid.NewGuid().ToString("N"));
	readonly User user = new();
	/// <summary>
	/// These four are null until start runs.
	/// </summary>
	EditorViewModel evm;
	AppFactory app;
	CanvasRegistry registry;
	EditorSettings settings;

	/// <summary>
	/// Making the folder current lets relative names resolve inside it, such as "b.png" on the
	/// command line in Job6 and user_data/settings.json in Job13.
	/// </summary>
	public JobsFileTests(GLFixture gl)
	{
		this.gl = gl;
		Directory.CreateDirectory(dir);
		Environment.CurrentDirectory = dir;
	}

	public void Dispose()
	{
		// The original directory is restored first, so the folder is no longer the working
		// directory when it is deleted with everything the test wrote.
		Environment.CurrentDirectory = previous;
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Builds the same container as TestApp.Create, but with User as all four dialog services; the
	/// given files become launch arguments. The private fields "factory" and "domains" are read by
	/// reflection, so renaming them breaks every test here.
	/// </summary>
	void start(params string[] files)
	{
		var modal = new WindowsModalWindow();
		var di = new DiContainer(new WindowsImageStorage(), new WindowsSettingsStorage(), new WindowsCanvasStorage(), new WindowsClipboard(),
			user, user, user, user, modal, new WindowsSubWindow(), new WindowsTextRenderer());
		evm = new EditorViewModel(new EditorLaunchArgs(files), di);
		// The factory only exists once the EditorViewModel is built, so the modal window is wired
		// afterwards.
		modal.SetFactory(evm.SubWindowViewModelFactory);
		app = TestApp.Field<AppFactory>(evm, "factory");
		var domains = TestApp.Field<EditorDomainFactory>(app, "domains");
		(registry, settings) = (domains.CanvasRegistry, domains.Settings);
	}

	string path(string name) => Path.Combine(dir, name);

	/// <summary>
	/// Commands go through the executor, the same path menus and shortcuts use.
	/// </summary>
	void run(CmdName cmd) => app.Command.Executor.Execute(cmd);

	/// <summary>Runs the command; the modal window it opens gets the user's act once it is up.</summary>
	void inModal<T>(CmdName cmd, Action<T> act) where T : Form
	{
		// Idle fires repeatedly, and this flag makes the act run only once.
		bool done = false;
		// Idle is raised by a message loop, so this handler can only act while something inside
		// run is pumping messages, such as the open modal form.
		EventHandler idle = (s, e) =>
		{
			var form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault();
			if (done || form == null || !form.Visible) return;
			done = true;
			act(form);
		};
		// The handler is detached in finally, so a throwing command does not leave it attached for
		// later tests.
		System.Windows.Forms.Application.Idle += idle;
		try { run(cmd); }
		finally { System.Windows.Forms.Application.Idle -= idle; }
		// Fails if no visible form of type T ever appeared.
		Assert.True(done);
	}

	/// <summary>
	/// Calls a private, parameterless instance handler such as "onOkClicked". An unknown name fails
	/// at the null-forgiving dereference.
	/// </summary>
	static void click(Form form, string handler) =>
		form.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.Invoke(form, null);

	/// <summary>
	/// File names of the current group's canvases, in tab order.
	/// </summary>
	string[] tabs() => registry.GetCanvasListByGroupId(registry.GetCurrentGroupId()).Select(x => x.FilePath.FileName).ToArray();

	/// <summary>A 3 by 2 canvas file: red, clear, blue over grey. Framed, a second frame is all blue on top;
	/// as a sprite sheet, it holds the left and right columns as sprites.</summary>
	string spcv(string name, CanvasAnimationType type = CanvasAnimationType.None)
	{
		var med = TestCanvas.Data(3);
		med.Size = new Size(3, 2);
		med.AnimationType = type;
		// Per the summary these six values are red, clear, blue over grey, in row order.
		med.Layers.Add(new() { ID = 1, ParentID = 0, LayerType = LayerType.Paper, PixelsSize = new Size(3, 2), Pixels = [1, 0, 2, 3, 3, 3] });
		if (type == CanvasAnimationType.Frame)
		{
			// Frame B's root (10) holds a paper whose top row is all one colour, painted over
			// frame A's root (0).
			med.Layers.Add(new() { ID = 10, ParentID = -1, LayerType = LayerType.Root });
			med.Layers.Add(new() { ID = 11, ParentID = 10, LayerType = LayerType.Paper, PixelsSize = new Size(3, 2), Pixels = [2, 2, 2, 0, 0, 0] });
			med.Frames.AddRange([new() { Name = "A", RootLayerID = 0 }, new() { Name = "B", RootLayerID = 10 }]);
		}
		// Set for every type. With sprites at x 0 and x 2, the 1 by 2 size covers column 0 (red
		// over grey) and column 2 (blue over grey).
		med.Sprites.Size = new Size(1, 2);
		if (type == CanvasAnimationType.Sprite)
			med.Sprites.Sprites.AddRange([new() { ID = 1, RootLayerID = 0, Location = new Point(0, 0) }, new() { ID = 2, RootLayerID = 0, Location = new Point(2, 0) }]);
		// Written with the real canvas storage, so the editor reads it the way it reads any saved
		// file.
		new WindowsCanvasStorage().Save(new CanvasGenerator().Generate(med)!, new FilePath(path(name)));
		return path(name);
	}

	string image(string name, ImageFormat format)
	{
		// A new Bitmap starts fully transparent, so only the two set pixels carry colour.
		using var bitmap = new Bitmap(3, 2);
		bitmap.SetPixel(0, 0, Color.Red);
		bitmap.SetPixel(2, 1, Color.Blue);
		bitmap.Save(path(name), format);
		return path(name);
	}

	[Fact]
	public void Job1_NewCanvasTakesTheDialogSizesAndTheDefaultName() => gl.Run(() =>
	{
		start();
		// Input 0 is the width and input 1 the height, as the size assertion below bears out.
		static AdvancedHandleNumericUpDown[] size(ModalWindowNewCanvas form) => TestApp.Field<ControlGroupNumericFieldArray>(form, "groupCanvasSize").Inputs;
		// An emptied field keeps its value; an out-of-range one is clamped; Enter confirms.
		inModal<ModalWindowNewCanvas>(CmdName.CanvasNew, form => TestApp.Type(size(form)[1].NumericUpDown.Body, "", '\r'));
		// First dialog: the emptied height keeps its prior value (256 here). Second: width 40, and
		// a typed 0 is clamped to 1, giving 40 by 1.
		inModal<ModalWindowNewCanvas>(CmdName.CanvasNew, form =>
		{
			size(form)[0].Value = 40;
			TestApp.Type(size(form)[1].NumericUpDown.Body, "0", '\r');
		});
		Assert.Equal([new Size(256, 256), new Size(40, 1)], registry.GetCanvasListByGroupId(registry.GetCurrentGroupId()).Select(x => x.Size));
		Assert.Equal(["Canvas", "Canvas"], tabs());
		// The session keeps the last confirmed size.
		Assert.Equal((40, 1), (settings.Session.CanvasW, settings.Session.CanvasH));
	});

	[Fact]
	public void Job2_NewCanvasFromTheCopiedSelection() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		var source = registry.CurrentCanvas!;
		run(CmdName.MarqueeSelectAll);
		run(CmdName.CopyMarquee);
		// The whole canvas was selected and copied, so the new canvas should match the source's
		// size and pixels.
		run(CmdName.CanvasNewFromClipboard);
		var made = registry.CurrentCanvas!;
		Assert.NotSame(source, made);
		Assert.Equal("Canvas", made.FilePath.FileName);
		Assert.Equal(source.Size, made.Size);
		Assert.Equal(TestCanvas.Row(source.ViewTexture), TestCanvas.Row(made.ViewTexture));
	});

	[Fact]
	public void Job2_AnAnnouncedButUnreadableImageMakesNoCanvas() => gl.Run(() =>
	{
		// Another program's image: under Mono it is announced but cannot be read back.
		Clipboard.SetImage(new Bitmap(2, 2));
		// Guards the precondition; without it the test would not exercise the unreadable case.
		Assert.True(Clipboard.ContainsImage() && Clipboard.GetImage() == null);
		start(spcv("a.spcv"));
		evm.StartEditor();
		run(CmdName.CanvasNewFromClipboard);
		Assert.Single(registry.GetAllCanvas());
	});

	[Fact]
	public void Job3_OpenDialogTakesCanvasesAndImagesAndReportsBadFiles() => gl.Run(() =>
	{
		start();
		var canvas = spcv("a.spcv");
		// A canvas file cut to its first 40 bytes, used for the invalid-format error.
		File.WriteAllBytes(path("cut.spcv"), File.ReadAllBytes(canvas).Take(40).ToArray());
		// Each answer feeds exactly one CanvasOpen: four good files, a missing file, a truncated
		// file, an already-open file, then a cancel (null).
		foreach (var answer in new[] { canvas, image("b.png", ImageFormat.Png), image("c.bmp", ImageFormat.Bmp), image("d.jpg", ImageFormat.Jpeg),
			path("gone.png"), path("cut.spcv"), canvas, null })
		{
			user.Answers.Enqueue(answer);
			run(CmdName.CanvasOpen);
		}
		Assert.Equal(["a.spcv", "b.png", "c.bmp", "d.jpg"], tabs());
		Assert.All(registry.GetAllCanvas(), x => Assert.Equal(new Size(3, 2), x.Size));
		Assert.Equal(BrabeniaColor.Red, registry.GetAllCanvas()[1].ViewTexture.GetPixel(0, 0));
		// The cancel adds no message; the three failures give one message each, in order.
		Assert.Equal([Text.Error_FileOpenNotFound, Text.Error_FileOpenInvalidFormat, Text.Error_FileOpenAlreadyOpen], user.Said);
		// Newest first, and failed opens are not recorded.
		Assert.Equal([path("d.jpg"), path("c.bmp"), path("b.png"), canvas], settings.RecentFiles);
	});

	[Fact]
	public void Job4_OpenRecentReopensAndDropsMissingFiles() => gl.Run(() =>
	{
		start(spcv("a.spcv"), image("b.png", ImageFormat.Png));
		evm.StartEditor();
		// The canvases are unmodified, so no answer is queued; a save prompt here would throw on
		// the empty queue.
		foreach (var canvas in registry.GetAllCanvas()) app.Canvas.Close.Close(canvas.Id);
		File.Delete(path("b.png"));
		var menu = evm.ViewModels.Header.FileViewModel;
		// A copy is iterated because OpenRecent drops the missing b.png from the list it would
		// otherwise be walking.
		foreach (var file in settings.RecentFiles.ToArray()) menu.OpenRecent(file);
		Assert.Equal(["a.spcv"], tabs());
		Assert.Equal([Text.Error_FileOpenNotFound], user.Said);
		Assert.Equal([path("a.spcv")], settings.RecentFiles);
	});

	[Fact]
	public void Job5_DroppedFilesOpen() => gl.Run(() =>
	{
		start();
		// Tabs follow the order of the dropped list.
		evm.ViewModels.CanvasEdit.OpenFileByDragAndDrop([image("b.png", ImageFormat.Png), spcv("a.spcv")]);
		Assert.Equal(["b.png", "a.spcv"], tabs());
	});

	[Fact]
	public void Job6_FilesNamedOnTheCommandLineOpenAtStart() => gl.Run(() =>
	{
		image("b.png", ImageFormat.Png);
		// "b.png" is relative and resolves against the test folder.
		start("b.png", spcv("a.spcv"));
		Assert.Equal(Domain.Launch.EditorLaunchType.Direct, evm.LaunchType);
		evm.StartEditor();
		Assert.Equal([path("b.png"), path("a.spcv")], registry.GetAllCanvas().Select(x => x.FilePath.FullPath));
	});

	[Fact]
	public void Job7_SaveAsksForAPathOnceThenWritesInPlace() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		// An unsaved 5 by 4 canvas, which takes the name "Canvas".
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(5, 4), true, new Size(2, 2));
		// Given without an extension; the canvas is saved as mine.spcv.
		user.Answers.Enqueue(path("mine"));
		run(CmdName.CanvasSave);
		Assert.Equal("Canvas", user.Offered.FileName);
		Assert.Equal(["a.spcv", "mine.spcv"], tabs());
		Assert.Equal(dir, settings.Session.LastSavedDirectoryPath);
		Assert.Equal(path("mine.spcv"), settings.RecentFiles[0]);

		// No picker from now on: the new file and the opened one are written where they are.
		foreach (var canvas in registry.GetAllCanvas())
		{
			registry.SetCurrentCanvas(canvas.Id);
			run(CmdName.NewLayer);
			run(CmdName.CanvasSave);
			Assert.False(canvas.IsModified);
			using var med = new WindowsCanvasStorage().Load(canvas.FilePath);
			// The loaded file must hold as many layers as the canvas, new layer included.
			Assert.Equal(canvas.Layers.GetAllLayerHashes().Length, med.Layers.Count);
		}
	});

	[Fact]
	public void Job8_SaveAsAnImageWarnsThatLayersMerge() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		// The extra layer is what triggers the merge warning for an image format.
		run(CmdName.NewLayer);
		user.Answers.Enqueue(path("flat.png"));
		// The path is consumed first, then this answer. Refusing leaves no file behind.
		user.Answers.Enqueue(SqDialogResult.No);
		run(CmdName.CanvasSaveAs);
		Assert.False(File.Exists(path("flat.png")));
		Assert.Equal([string.Format(Text.Alert_FileSaveLossyLayers, "PNG", "PNG")], user.Said);
		user.Answers.Enqueue(path("flat.png"));
		user.Answers.Enqueue(SqDialogResult.Yes);
		// Accepting writes a flattened PNG whose top-left pixel is still red.
		run(CmdName.CanvasSaveAs);
		using (var saved = new Bitmap(path("flat.png")))
			Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(0, 0).ToArgb());
		// A canvas format needs no warning, so only the path is queued; the open tab is renamed.
		user.Answers.Enqueue(path("copy.spcv"));
		run(CmdName.CanvasSaveAs);
		Assert.Equal(["copy.spcv"], tabs());
		Assert.True(File.Exists(path("copy.spcv")));
	});

	[Fact]
	public void Job9_ExportImageAtAScale() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		inModal<ModalWindowExportImage>(CmdName.ExportImage, form =>
		{
			// Index 2 gives a scale of 3 (asserted below), so 3 by 2 becomes 9 by 6. Output goes
			// to a.png beside the canvas.
			TestApp.Field<AdvancedComboBox>(form, "ctrlScale").SelectedIndex = 2;
			click(form, "onOkClicked");
		});
		using var saved = new Bitmap(path("a.png"));
		Assert.Equal(new Size(9, 6), saved.Size);
		Assert.Equal([Color.Red.ToArgb(), 0, Color.Blue.ToArgb(), Color.FromArgb(128, 128, 128).ToArgb()],
			new[] { (2, 2), (4, 1), (8, 0), (0, 5) }.Select(p => saved.GetPixel(p.Item1, p.Item2)).Select(c => c.A == 0 ? 0 : c.ToArgb()));
		Assert.Equal(3f, registry.CurrentCanvas!.ExportScale);
	});

	[Fact]
	public void Job10_ExportEveryFrameAndEverySpriteAsNumberedImages() => gl.Run(() =>
	{
		start(spcv("f.spcv", CanvasAnimationType.Frame), spcv("s.spcv", CanvasAnimationType.Sprite));
		evm.StartEditor();
		registry.SetCurrentCanvas(registry.GetAllCanvas()[0].Id);
		inModal<ModalWindowExportImageSequence>(CmdName.ExportImageSequence, form => click(form, "onOkClicked"));
		// Sorted names put frame A before frame B; B's top-left is blue.
		var frames = Directory.GetFiles(dir, "f-*.png").OrderBy(x => x).ToArray();
		Assert.Equal(2, frames.Length);
		using (var second = new Bitmap(frames[1]))
			Assert.Equal(Color.Blue.ToArgb(), second.GetPixel(0, 0).ToArgb());

		registry.SetCurrentCanvas(registry.GetAllCanvas()[1].Id);
		inModal<ModalWindowExportImageSequence>(CmdName.ExportImageSequence, form => click(form, "onOkClicked"));
		// One image per sprite, each the 1 by 2 sprite size.
		var sprites = Directory.GetFiles(dir, "s-*.png").OrderBy(x => x).Select(x => new Bitmap(x)).ToArray();
		Assert.Equal([Color.Red.ToArgb(), Color.Blue.ToArgb()], sprites.Select(x => x.GetPixel(0, 0).ToArgb()));
		Assert.All(sprites, x => Assert.Equal(new Size(1, 2), x.Size));
	});

	[Fact]
	public void Job11_CloseAsksToSaveChangesAndOpenFileLocationStaysQuiet() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(5, 4), true, new Size(2, 2));
		var tabList = new CanvasEditGroupTabListViewModel(registry.GetCurrentGroupId(), TestApp.Field<ViewModelArgs>(evm.ViewModels, "args"));
		var info = tabList.GetTabInfo();
		// Marks the new unsaved canvas, which is info[1], as modified.
		run(CmdName.NewLayer);
		// Cancel keeps the tab. The No that follows closes it without saving, and both prompts
		// name "Canvas".
		user.Answers.Enqueue(SqDialogResult.Cancel);
		tabList.CloseTab(info[1].Id);
		user.Answers.Enqueue(SqDialogResult.No);
		tabList.CloseTab(info[1].Id);
		Assert.Equal([string.Format(Text.Alert_FileSaveChanges, "Canvas"), string.Format(Text.Alert_FileSaveChanges, "Canvas")], user.Said);
		Assert.Equal(["a.spcv"], tabs());

		// Now a.spcv is current. Yes saves it before closing, so the file on disk gains the layer.
		run(CmdName.NewLayer);
		user.Answers.Enqueue(SqDialogResult.Yes);
		tabList.CloseTab(info[0].Id);
		Assert.Empty(registry.GetAllCanvas());
		using (var med = new WindowsCanvasStorage().Load(new FilePath(path("a.spcv"))))
			Assert.Equal(3, med.Layers.Count);

		// Explorer is not here: the launch fails and the menu swallows it.
		using var menu = new CanvasEditGroupTabListItemMenu(tabList, info[0]);
		Assert.True(menu.Items[0].Enabled);
		menu.Items[0].PerformClick();
	});

	[Fact]
	public void Job12_TabsSwitchAndSplitIntoGroups() => gl.Run(() =>
	{
		start(spcv("a.spcv"), image("b.png", ImageFormat.Png));
		evm.StartEditor();
		var edit = evm.ViewModels.CanvasEdit;
		var first = registry.GetCurrentGroupId();
		var tabList = new CanvasEditGroupTabListViewModel(first, TestApp.Field<ViewModelArgs>(evm.ViewModels, "args"));
		var a = tabList.GetTabInfo()[0].Id;
		tabList.SelectTab(a);
		Assert.Equal("a.spcv", registry.CurrentCanvas!.FilePath.FileName);

		// Moving the tab splits off a second group, which becomes current.
		var group = edit.MoveCanvasToNewGroup(a);
		Assert.Equal(2, registry.GroupCount);
		Assert.Equal(group.Id, registry.GetCurrentGroupId());
		Assert.Equal(["b.png"], registry.GetCanvasListByGroupId(first).Select(x => x.FilePath.FileName));

		// A resize while the drop preview still moves leaves the workspace at the new layout.
		using (var panel = new CanvasEditGroupPanel(group, new UiStateService()) { Size = new Size(400, 300) })
		{
			var workspace = TestApp.Field<CanvasEditGroupWorkspacePanel>(panel, "workspace");
			// Starts a drop-preview layout, then resizes while it is still active.
			panel.SetTargetingLayout(null!, new CanvasEditTabMoveTarget(CanvasEditTabMoveDirection.Bottom, group.Id, -1), new Rectangle(0, 0, 400, 300));
			panel.Size = new Size(500, 400);
			var laidOut = workspace.Bounds;
			// Pumps messages for 300 ms so any pending layout step can run before the bounds are
			// compared.
			for (var until = DateTime.Now.AddMilliseconds(300); DateTime.Now < until;)
				System.Windows.Forms.Application.DoEvents();
			Assert.Equal(laidOut, workspace.Bounds);
		}

		// Moving a back to index 0 empties the second group, leaving one group in order a, b.
		edit.MoveCanvas(a, first, 0);
		Assert.Equal(1, registry.GroupCount);
		Assert.Equal(["a.spcv", "b.png"], tabs());
	});

	[Fact]
	public void Job13_QuitAsksForModifiedCanvasesThenWritesTheSettings() => gl.Run(() =>
	{
		start(spcv("a.spcv"));
		evm.StartEditor();
		run(CmdName.NewLayer);
		var window = evm.ViewModels.MainWindow;
		var quits = new List<bool>();
		// Stands in for the main window's handler: each quit request records QuitEditor's result.
		window.EvRequestToQuitApplication += () => quits.Add(window.QuitEditor());
		// Cancel aborts the first quit (false); No lets the second finish (true) without saving.
		user.Answers.Enqueue(SqDialogResult.Cancel);
		run(CmdName.Quit);
		user.Answers.Enqueue(SqDialogResult.No);
		run(CmdName.Quit);
		Assert.Equal([false, true], quits);
		Assert.Equal([string.Format(Text.Alert_FileSaveChanges, "a.spcv"), string.Format(Text.Alert_FileSaveChanges, "a.spcv")], user.Said);
		Assert.Empty(registry.GetAllCanvas());
		// JSON escapes each backslash, so the expected path has its backslashes doubled before
		// searching settings.json.
		Assert.Contains(path("a.spcv").Replace("\\", "\\\\"), File.ReadAllText(path(Path.Combine("user_data", "settings.json"))));
	});
}
