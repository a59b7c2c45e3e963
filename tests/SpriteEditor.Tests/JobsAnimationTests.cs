/*
 * Tests that drive the editor through its command executor, view models and canvas services the
 * way the menus and panels do, and check the resulting canvas, mode and settings state. Every test
 * body goes through the GL fixture's Run, so all editor and GL calls happen on the one thread
 * where the GL context is current. start builds a fresh editor with a new canvas for each test.
 * closingWindows lets a command that opens a modal window finish by closing that window from the
 * Idle event and recording its text.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.ViewModel;

namespace SpriteEditor.Tests;

/// <summary>
/// Jobs 35-39: frame and sprite animation, run through the editor's commands as the menus and panels run them.
/// </summary>
[Collection("GL")]
public class JobsAnimationTests
{
	/// <summary>
	/// Shared fixture; each test passes its body to gl.Run rather than running it on the test
	/// thread.
	/// </summary>
	readonly GLFixture gl;

	/// <summary>
	/// xUnit injects the one GLFixture instance that the "GL" collection shares.
	/// </summary>
	public JobsAnimationTests(GLFixture gl) => this.gl = gl;

	/// <summary>The editor with one new 64 by 64 canvas on a 16 by 16 grid.</summary>
	static (EditorViewModel evm, AppFactory app, EditorDomainFactory domains) start()
	{
		var evm = TestApp.Create();
		// The app factory and domain factory are fetched by the field names "factory" and
		// "domains", so renaming those fields breaks every test here.
		var app = TestApp.Field<AppFactory>(evm, "factory");
		evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(64, 64), true, new Size(16, 16));
		return (evm, app, TestApp.Field<EditorDomainFactory>(app, "domains"));
	}

	/// <summary>Runs body, closing each modal window it opens and keeping the texts the window showed.</summary>
	static List<string> closingWindows(Action body)
	{
		var shown = new List<string>();
		// Yields the control itself, then all its descendants depth first, so the joined text
		// includes every label and button inside the window.
		IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(all).Prepend(c);
		EventHandler close = (s, e) =>
		{
			// Idle is raised while a modal window's loop waits for input; the last modal form in
			// OpenForms is the one most recently opened.
			var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
			// Idle also fires when no modal window is open, and then it does nothing.
			if (form == null) return;
			shown.Add(string.Join(" ", all(form).Select(x => x.Text)));
			form.Close();
		};
		// The handler is removed in finally, so a failing body cannot leave it closing windows in
		// later tests.
		System.Windows.Forms.Application.Idle += close;
		try { body(); }
		finally { System.Windows.Forms.Application.Idle -= close; }
		return shown;
	}

	[Fact]
	public void AnimationTurnsOnAndOffButNotWithSeveralFrames() => gl.Run(() =>
	{
		var (evm, app, domains) = start();
		var canvas = domains.CanvasRegistry.CurrentCanvas!;
		void run(CmdName cmd) => app.Command.Executor.Execute(cmd);

		run(CmdName.EnableFrameAnimation);
		// The frame commands below run with the frame list focused, as after a click on that
		// panel.
		evm.ViewModels.FrameAnimation.ListViewModel.Focus();
		Assert.Equal(CanvasAnimationType.Frame, canvas.AnimationType);
		run(CmdName.NewFrame);
		// With two frames, DisableAnimation shows exactly one alert and leaves frame animation on.
		var shown = closingWindows(() => run(CmdName.DisableAnimation));
		Assert.Contains(SpriteEditor.Resources.Text.Alert_CantDisableFrameAnimation, Assert.Single(shown));
		Assert.Equal(CanvasAnimationType.Frame, canvas.AnimationType);

		// Deleting the current frame leaves one frame, and disabling then succeeds.
		run(CmdName.DeleteFrames);
		run(CmdName.DisableAnimation);
		Assert.Equal(CanvasAnimationType.None, canvas.AnimationType);
		run(CmdName.EnableSpriteAnimation);
		// Enabling frame animation while sprite animation is on does not switch the type.
		run(CmdName.EnableFrameAnimation);
		Assert.Equal(CanvasAnimationType.Sprite, canvas.AnimationType);
		run(CmdName.DisableAnimation);
		Assert.Equal(CanvasAnimationType.None, canvas.AnimationType);
	});

	[Fact]
	public void FramesAreMadeRenamedPlayedAndStoppedOnQuit() => gl.Run(() =>
	{
		var (evm, app, domains) = start();
		var canvas = domains.CanvasRegistry.CurrentCanvas!;
		void run(CmdName cmd) => app.Command.Executor.Execute(cmd);
		run(CmdName.EnableFrameAnimation);
		evm.ViewModels.FrameAnimation.ListViewModel.Focus();
		var first = canvas.FrameSelector.CurrentFrame;

		// A new frame is current with its paper selected, so it can be drawn on at once.
		run(CmdName.NewFrame);
		var second = canvas.FrameSelector.CurrentFrame;
		Assert.True(canvas.LayerSelector.IsCurrentPaper());
		// The rename window is closed unanswered; the name is then applied through a fresh rename
		// view model.
		closingWindows(() => run(CmdName.RenameFrame));
		evm.SubWindowViewModelFactory.CreateRenameFrame().OK("Walk");
		run(CmdName.DuplicateFrames);
		run(CmdName.DuplicateLinkedFrame);
		var frames = canvas.Frames.GetFrameHashes();
		// DuplicateFrames copies the current "Walk" frame as frames[2], and DuplicateLinkedFrame
		// copies frames[2] as frames[3].
		Assert.Equal(["Frame 1", "Walk", "Walk", "Walk"], frames.Select(canvas.Frames.GetFrameInfoName));
		// A linked duplicate marks both frames as linked, and they share one root layer, while
		// frames[2] has a root apart from the second frame's.
		Assert.Equal([false, false, true, true], frames.Select(canvas.Frames.GetFrameInfoIsLinked));
		Assert.Equal(canvas.Frames.GetFrameInfoRootLayerID(frames[2]), canvas.Frames.GetFrameInfoRootLayerID(frames[3]));
		Assert.NotEqual(canvas.Frames.GetFrameInfoRootLayerID(second), canvas.Frames.GetFrameInfoRootLayerID(frames[2]));
		Assert.True(canvas.LayerSelector.IsCurrentPaper());

		var onion = domains.Settings.FrameAnimation.OnionSkinVisible;
		run(CmdName.OnionskinVisible);
		Assert.NotEqual(onion, domains.Settings.FrameAnimation.OnionSkinVisible);

		// While playing, the board shows each frame for 1/speed seconds, from the first.
		var group = domains.CanvasRegistry.GetCurrentGroupId();
		using var edit = app.Canvas.CreateCanvasEditCanvasBoardAppService(group);
		var camera = domains.CanvasRegistry.GetCanvasBoard(group).Camera;
		// At speed 4 each frame lasts 0.25 s: after 0.2 s the first frame still shows, and after
		// 0.3 s in total the second frame shows.
		canvas.AnimationSpeed = 4;
		run(CmdName.FramePlayPause);
		Assert.Equal(EditorModeType.PlayFrame, domains.Context.Mode);
		Assert.Equal(first, camera.FrameId);
		edit.Tick(0.2f);
		Assert.Equal(first, camera.FrameId);
		edit.Tick(0.1f);
		Assert.Equal(second, camera.FrameId);

		// Quitting asks the mode to end first: playback stops.
		domains.Context.RequestToDeactivateMode();
		Assert.Equal(EditorModeType.Normal, domains.Context.Mode);
		// After playback ends, the camera returns to frames[3], the frame that was current before
		// play started.
		Assert.Equal(frames[3], camera.FrameId);

		// In the file opened again, a layer made and deleted in the first frame leaves the second
		// frame's layers to it: a new layer there goes into the second frame.
		var path = new FilePath(Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ".spcv"));
		new SpriteEditor.Windows.WindowsCanvasStorage().Save(canvas, path);
		Assert.True(app.Canvas.Open.Open(path));
		File.Delete(path.FullPath);
		var opened = domains.CanvasRegistry.CurrentCanvas!;
		var layers = evm.ViewModels.LayerList.MenuViewModel;
		layers.CreateNewLayer();
		layers.DeleteLayers();
		var openedFrames = opened.Frames.GetFrameHashes();
		evm.ViewModels.FrameAnimation.ListViewModel.ExclusiveSelect(openedFrames[1]);
		layers.CreateNewLayer();
		// Expected child counts: one under the first frame's root and two under the second's.
		Assert.Equal([1, 2], openedFrames.Take(2).Select(f => opened.Layers.GetLayerChildrenHashes(opened.Frames.GetFrameInfoRootLayerID(f)).Length));
	});

	[Fact]
	public void SpeedDialogTakesWholeFpsAboveZero() => gl.Run(() =>
	{
		var (evm, _, domains) = start();
		var canvas = domains.CanvasRegistry.CurrentCanvas!;
		float enter(string text)
		{
			using var form = new ModalWindowAnimationSpeed(evm.SubWindowViewModelFactory.CreateAnimationSpeed());
			form.Show();
			// Typing the text and then Enter ('\r') commits the value and hides the form.
			TestApp.Type(TestApp.Field<ControlGroupNumericInputBox>(form, "groupInputBox").InputBox.NumericUpDown.Body, text, '\r');
			Assert.False(form.Visible);
			return canvas.AnimationSpeed;
		}

		// The entry is rounded to a whole number and held between 1 and 60: 12.6 gives 13, 0 and
		// an empty entry give 1, and 75 gives 60.
		Assert.Equal(13, enter("12.6"));
		Assert.Equal(1, enter("0"));
		Assert.Equal(1, enter(""));
		Assert.Equal(60, enter("75"));
	});

	[Fact]
	public void SpritesAreDrawnOutOnTheCanvasAndEditedInTheList() => gl.Run(() =>
	{
		var (evm, app, domains) = start();
		var canvas = domains.CanvasRegistry.CurrentCanvas!;
		void run(CmdName cmd) => app.Command.Executor.Execute(cmd);
		var rows = -1;
		// rows holds the length of the latest list update, so it shows how many rows the sprite
		// list has after each command.
		app.Sprite.List.EvListUpdated += x => rows = x.Length;
		run(CmdName.EnableSpriteAnimation);

		var group = domains.CanvasRegistry.GetCurrentGroupId();
		using var edit = app.Canvas.CreateCanvasEditCanvasBoardAppService(group);
		edit.SetViewport(1, new Size(200, 200));
		var camera = domains.CanvasRegistry.GetCanvasBoard(group).Camera;
		void drag(int x0, int y0, int x1, int y1)
		{
			// Canvas pixels are mapped to device pixels through the camera, so each drag lands on
			// the canvas pixels it names.
			SqMouseEventArgs at(int x, int y) => new(camera.CanvasPxToDevicePx(new PointF(x, y)), SqButtonType.Left, Keys.None, 0);
			edit.MouseMove(at(x0, y0));
			edit.MouseDown(at(x0, y0));
			edit.MouseMove(at((x0 + x1) / 2, (y0 + y1) / 2));
			edit.MouseMove(at(x1, y1));
			edit.MouseUp(at(x1, y1));
		}
		string rects() => string.Join(" ", Enumerable.Range(0, canvas.SpriteFrames.Count).Select(i => canvas.SpriteFrames.GetSpriteRectByIndex(i).Location));

		// The first sprite is dragged out; later clicks place sprites of its size centred on the point.
		run(CmdName.AddSprite);
		Assert.Equal(EditorModeType.AddSprite, domains.Context.Mode);
		drag(0, 0, 16, 16);
		// A near-zero drag acts as a click: a 16 by 16 sprite centred on (40, 40) starts at (32,
		// 32).
		drag(40, 40, 41, 41);
		// Running AddSprite a second time leaves the mode.
		run(CmdName.AddSprite);
		Assert.Equal(EditorModeType.Normal, domains.Context.Mode);
		Assert.Equal(new Size(16, 16), canvas.SpriteFrames.Size);
		Assert.Equal("{X=0,Y=0} {X=32,Y=32}", rects());
		Assert.Equal(2, rows);

		evm.ViewModels.SpriteAnimation.ListViewModel.Focus();
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);
		// The copy is inserted right after the current sprite at index 0.
		run(CmdName.DuplicateSprites);
		Assert.Equal("{X=0,Y=0} {X=0,Y=0} {X=32,Y=32}", rects());
		canvas.SpriteFrameSelector.SetCurrentByIndex(2);
		run(CmdName.CutSprites);
		Assert.Equal("{X=0,Y=0} {X=0,Y=0}", rects());
		Assert.Equal(2, rows);
		// The clipboard's change is not announced under Mono; choosing a sprite updates what can run.
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);
		run(CmdName.PasteSprites);
		// The pasted sprite is inserted after the current sprite at index 0, so it lands at index
		// 1.
		Assert.Equal("{X=0,Y=0} {X=32,Y=32} {X=0,Y=0}", rects());
		Assert.Equal(3, rows);
		run(CmdName.DeleteSprites);
		Assert.Equal(2, rows);
	});

	[Fact]
	public void SpritePlayerPlaysShowsAndZooms() => gl.Run(() =>
	{
		var (_, app, domains) = start();
		var canvas = domains.CanvasRegistry.CurrentCanvas!;
		void run(CmdName cmd) => app.Command.Executor.Execute(cmd);
		run(CmdName.EnableSpriteAnimation);
		canvas.Cmd.SpriteFrames.SetFirstSprite(new Size(16, 16), new CanvasSpriteFrame { Location = new Point(0, 0) });
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);
		canvas.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(16, 0) });
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);

		var player = app.Sprite.PlayerInteraction;
		player.SetViewport(1, new Size(100, 100));
		// The camera is reached through the service's private field "board" by reflection, so
		// renaming that field breaks this test.
		var camera = ((CanvasBoard)typeof(CanvasBoardInteractionAppService).GetField("board", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(player)!).Camera;
		Assert.True(player.Enabled);
		canvas.AnimationSpeed = 5;
		run(CmdName.SpritePlayPause);
		Assert.Equal(EditorModeType.PlaySpriteOnCanvas, domains.Context.Mode);
		// At speed 5 each sprite lasts 0.2 s: at 0.15 s the first rect shows, and at 0.30 s the
		// second rect, at (16, 0), shows.
		player.Tick(0.15f);
		Assert.Equal(new Rectangle(0, 0, 16, 16), camera.SrcRect);
		player.Tick(0.15f);
		Assert.Equal(new Rectangle(16, 0, 16, 16), camera.SrcRect);
		run(CmdName.SpritePlayPause);
		Assert.Equal(EditorModeType.Normal, domains.Context.Mode);

		var visible = domains.Settings.SpriteAnimation.PlayerVisible;
		run(CmdName.SpritePlayerVisible);
		Assert.NotEqual(visible, domains.Settings.SpriteAnimation.PlayerVisible);

		var scale = canvas.SpriteViewScale;
		run(CmdName.ZoomInSprite);
		Assert.True(canvas.SpriteViewScale > scale);
		run(CmdName.ZoomOutSprite);
		// One zoom step in and one step out return exactly to the starting scale.
		Assert.Equal(scale, canvas.SpriteViewScale);
	});
}
