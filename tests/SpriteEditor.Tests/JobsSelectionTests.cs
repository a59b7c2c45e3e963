using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Command;
using SpriteEditor.Infrastructure;

namespace SpriteEditor.Tests;

/// <summary>
/// The editor built as the program builds it, with canvases opened from images through the open service.
/// Call only on the GL thread.
/// </summary>
static class JobsApp
{
	public static AppFactory Create(out SpriteEditor.ViewModel.EditorViewModel evm)
	{
		evm = TestApp.Create();
		return TestApp.Field<AppFactory>(evm, "factory");
	}

	public static ICanvas Current(AppFactory app) => app.Canvas.Registry.MainSlot.Canvas!;

	/// <summary>Opens a PNG of the given rows of colours (one char a pixel: r g b w, '.' clear).</summary>
	public static ICanvas Open(AppFactory app, params string[] rows)
	{
		var path = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N") + ".png");
		using (var bitmap = new Bitmap(rows[0].Length, rows.Length))
		{
			for (int y = 0; y < rows.Length; y++)
				for (int x = 0; x < rows[y].Length; x++)
					bitmap.SetPixel(x, y, rows[y][x] switch { 'r' => Color.Red, 'g' => Color.Lime, 'b' => Color.Blue, 'w' => Color.White, _ => Color.Transparent });
			bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
		}
		Assert.True(app.Canvas.Open.Open(new FilePath(path)));
		File.Delete(path);
		return Current(app);
	}

	/// <summary>The canvas as shown, in the letters Open takes.</summary>
	public static string View(ICanvas canvas)
	{
		canvas.Refresh();
		var view = canvas.ViewTexture;
		return string.Join("|", Enumerable.Range(0, view.Size.Height).Select(y => string.Concat(Enumerable.Range(0, view.Size.Width).Select(x =>
		{
			var c = view.GetPixel(x, y);
			return c.A == 0 ? '.' : c.R == 255 && c.G == 255 ? 'w' : c.R == 255 ? 'r' : c.G == 255 ? 'g' : c.B == 255 ? 'b' : '?';
		}))));
	}

	/// <summary>Which canvas pixels the marquee holds, as 1 and 0 rows.</summary>
	public static string Selected(ICanvas canvas) =>
		string.Join("|", Enumerable.Range(0, canvas.Size.Height).Select(y => string.Concat(Enumerable.Range(0, canvas.Size.Width).Select(x => canvas.Marquee.Contains(new Point(x, y)) ? '1' : '0'))));

	/// <summary>Selects a rectangle as the rectangular marquee tool leaves it.</summary>
	public static void Select(ICanvas canvas, Rectangle rect)
	{
		// Texture rows are padded to four bytes.
		using var mask = new GLTexture8(rect.Size, Enumerable.Repeat((byte)255, (rect.Width + 3) / 4 * 4 * rect.Height).ToArray());
		canvas.Cmd.Marquee.SetMask(mask, rect.Location);
	}

	public static void Undo(AppFactory app, int times)
	{
		for (int i = 0; i < times; i++) app.Command.Executor.Execute(CmdName.Undo);
	}
}

[Collection("GL")]
public class JobsSelectionTests
{
	readonly GLFixture gl;

	public JobsSelectionTests(GLFixture gl)
	{
		this.gl = gl;
	}

	static CanvasWidgetArgs widgetArgs(AppFactory app) => new(TestApp.Field<EditorDomainFactory>(app, "domains"),
		TestApp.Field<EditorServiceFactory>(app, "services"), TestApp.Field<AppHelperFactory>(app, "helpers"), TestApp.Field<DiContainer>(app, "di"));

	static CanvasWidgetKeyEventArgs key(ICanvas canvas, Keys k) => new(canvas, null!, new EditorKeyEventArgs(k, k, (int)k, Keys.None, false, false, false, false));

	[Fact]
	public void SelectAllInverseDeselectAndNudge() => gl.Run(() =>
	{
		var app = JobsApp.Create(out _);
		var canvas = JobsApp.Open(app, "rgb.", "wrgb");
		var run = app.Command.Executor;
		run.Execute(CmdName.MarqueeSelectAll);
		Assert.Equal("1111|1111", JobsApp.Selected(canvas));
		run.Execute(CmdName.MarqueeDisable);
		Assert.False(canvas.Marquee.Enabled);
		JobsApp.Select(canvas, new Rectangle(1, 0, 2, 1));
		run.Execute(CmdName.MarqueeInverse);
		Assert.Equal("1001|1111", JobsApp.Selected(canvas));
		JobsApp.Undo(app, 1);
		Assert.Equal("0110|0000", JobsApp.Selected(canvas));

		// An arrow key of a marquee tool moves the selection with its pixels.
		new CanvasWidgetKeyEventMarquee(widgetArgs(app)).KeyDown(key(canvas, Keys.Down));
		Assert.Equal("0000|0110", JobsApp.Selected(canvas));
		Assert.Equal("r...|wgbb", JobsApp.View(canvas));
		JobsApp.Undo(app, 3);
		Assert.Equal("rgb.|wrgb", JobsApp.View(canvas));
		Assert.Equal("1111|1111", JobsApp.Selected(canvas));
	});

	[Fact]
	public void MoveToolAndDraggedSelectionsInTransparentMode() => gl.Run(() =>
	{
		var app = JobsApp.Create(out _);
		var canvas = JobsApp.Open(app, "r.bw");
		var move = new CanvasWidgetKeyEventMove(widgetArgs(app));
		move.KeyDown(key(canvas, Keys.Right));
		Assert.Equal(".r.b", JobsApp.View(canvas));
		JobsApp.Undo(app, 1);
		Assert.Equal("r.bw", JobsApp.View(canvas));

		// Dragging a selection of a red and a clear pixel onto the white one: the clear one covers it only out of transparent mode.
		JobsApp.Select(canvas, new Rectangle(0, 0, 2, 1));
		canvas.Cmd.Marquee.SetLocation(new Point(2, 0), "drag");
		Assert.Equal("0011", JobsApp.Selected(canvas));
		Assert.Equal("..rw", JobsApp.View(canvas));
		app.Settings.ToolOptions.MarqueeTransparentMode = false;
		Assert.Equal("..r.", JobsApp.View(canvas));
		app.Command.Executor.Execute(CmdName.MarqueeDisable);
		Assert.Equal("..r.", JobsApp.View(canvas));
		JobsApp.Undo(app, 1);
		app.Settings.ToolOptions.MarqueeTransparentMode = true;
		app.Command.Executor.Execute(CmdName.MarqueeDisable);
		Assert.Equal("..rw", JobsApp.View(canvas));
		JobsApp.Undo(app, 2);
		JobsApp.Undo(app, 1);
		Assert.Equal("r.bw", JobsApp.View(canvas));

		// A Move drag that the other button cancels before it moves leaves the stroke drawn before it.
		var b = new DrawingBoard(4, 4);
		b.Click(1, 0);
		b.Tool(Tools.Move);
		b.Workspace.MouseMove(new Point(2, 0), SqButtonType.None, Keys.None, 0);
		b.Workspace.MouseDown(new Point(2, 0), SqButtonType.Left, Keys.None, 0);
		b.Workspace.MouseDown(new Point(2, 0), SqButtonType.Right, Keys.None, 0);
		Assert.Equal("0100", b.Pixels()[0]);
	});

	[Fact]
	public void FlipRotateAndTransformTheSelection() => gl.Run(() =>
	{
		var app = JobsApp.Create(out var evm);
		var canvas = JobsApp.Open(app, "rg..", "b...");
		var run = app.Command.Executor;
		JobsApp.Select(canvas, new Rectangle(0, 0, 2, 2));
		run.Execute(CmdName.MarqueeFlipH);
		Assert.Equal("gr..|.b..", JobsApp.View(canvas));
		run.Execute(CmdName.MarqueeFlipV);
		Assert.Equal(".b..|gr..", JobsApp.View(canvas));
		run.Execute(CmdName.MarqueeRotate180);
		Assert.Equal("rg..|b...", JobsApp.View(canvas));
		run.Execute(CmdName.MarqueeRotate90);
		Assert.Equal("br..|.g..", JobsApp.View(canvas));
		run.Execute(CmdName.MarqueeRotate270);
		Assert.Equal("rg..|b...", JobsApp.View(canvas));

		var transform = evm.SubWindowViewModelFactory.CreateMarqueeTransform();
		transform.Init();
		transform.SetValue(2, 1, 0, false, false);
		transform.End(true, Point.Empty);
		// The sub-window scales the selection about its centre to twice its width.
		Assert.Equal("rgg.|b...", JobsApp.View(canvas));
		Assert.Equal(new Rectangle(-1, 0, 4, 2), canvas.Marquee.Bounds);
		// Cancelled with nothing changed, the window takes back no edit made before it.
		transform = evm.SubWindowViewModelFactory.CreateMarqueeTransform();
		transform.Init();
		transform.End(false, Point.Empty);
		Assert.Equal("rgg.|b...", JobsApp.View(canvas));
		JobsApp.Undo(app, 6);
		Assert.Equal("rg..|b...", JobsApp.View(canvas));
	});

	[Fact]
	public void ShiftColourIndexOfTheSelection() => gl.Run(() =>
	{
		var app = JobsApp.Create(out var evm);
		var canvas = JobsApp.Open(app, "rrb");
		var layer = canvas.LayerSelector.GetCurrentLayer();
		string pixels() { using var t = canvas.Layers.GetBaseTextureClone(layer); return string.Join(",", t.ToByteArray(true)); }
		var before = pixels();
		JobsApp.Select(canvas, new Rectangle(1, 0, 2, 1));
		var shift = evm.SubWindowViewModelFactory.CreateMarqueeShiftColor();
		shift.Init();
		shift.SetValue(3);
		shift.End(true, Point.Empty);
		var b = before.Split(',').Select(int.Parse).ToArray();
		Assert.Equal($"{b[0]},{b[1] + 3},{b[2] + 3}", pixels());
		JobsApp.Undo(app, 1);
		Assert.Equal(before, pixels());
	});
}
