/*
 * Drives drawing, view and dialog behaviour end to end on the GL thread. DrawingBoard builds a
 * full editor with one new canvas and feeds its workspace board the mouse sequences the panel
 * would send. It then reads the current layer back as rows of palette indices. Each test makes its
 * own board inside gl.Run, picks tools or runs commands through the same executor the menus use,
 * and compares pixel rows, view position and scale, grid paint data or dialog fields. The window
 * tests open real forms by command and find them through window<T>, which pumps the message loop
 * first.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Command;
using SpriteEditor.Domain.Settings;
using SpriteEditor.Domain.Tool;
using SpriteEditor.ViewModel;
using SpriteEditor.Windows;

namespace SpriteEditor.Tests;

/// <summary>
/// A new canvas in the editor's wiring, with its workspace board fed mouse events as the panel feeds it.
/// The viewport is the canvas size at scale 1, so device points are canvas pixels. Call only on the GL thread.
/// </summary>
sealed class DrawingBoard
{
	public readonly EditorViewModel Evm;
	public readonly AppFactory App;
	public readonly CanvasEditGroupWorkspaceViewModel Workspace;
	public ICanvas Canvas => App.Canvas.Registry.MainSlot.Canvas!;

	public DrawingBoard(int width, int height)
	{
		Evm = TestApp.Create();
		// The factory is reached through the view model's field named "factory"; the Canvas
		// property and every test below depend on it.
		App = TestApp.Field<AppFactory>(Evm, "factory");
		CanvasGroupId? id = null;
		// Subscribed before OK so the id of the group that OK adds is caught; if no group is
		// added, id stays null and id!.Value below throws InvalidOperationException.
		App.Canvas.Registry.EvGroupAdded += x => id = x;
		// The 8 by 8 grid size is what the grid tests start from: the grid window reads 8, and
		// snapping fills an 8 by 8 cell.
		Evm.SubWindowViewModelFactory.CreateNewCanvas().OK(new Size(width, height), true, new Size(8, 8));
		Workspace = new CanvasEditGroupWorkspaceViewModel(id!.Value, new ViewModelArgs(App));
		Workspace.SetViewport(1, new Size(width, height));
	}

	public void Run(CmdName name, object? param = null) => App.Command.Executor.Execute(name, param);

	public void Tool(Tools tool) => App.CurrentTool.SetCurrent(tool);

	/// <summary>Moves over the first point, presses, moves through the rest and releases on the last.</summary>
	public void Drag(SqButtonType button, params Point[] points)
	{
		// A move with no button comes first so the board has the pointer position before the
		// press; an empty points array throws here.
		Workspace.MouseMove(points[0], SqButtonType.None, Keys.None, 0);
		Workspace.MouseDown(points[0], button, Keys.None, 0);
		foreach (var p in points.Skip(1))
		{
			Workspace.MouseMove(p, button, Keys.None, 0);
			// Advances the board by one 16 ms frame after each held move, so every move is
			// followed by a frame.
			Workspace.Tick(0.016f);
		}
		// With one point Skip(1) is empty, so press and release land on the same point, which is
		// how Click works.
		Workspace.MouseUp(points.Last(), button, Keys.None, 0);
	}

	public void Click(int x, int y, SqButtonType button = SqButtonType.Left) => Drag(button, new Point(x, y));

	/// <summary>The current layer's pixels as palette indices, one row a string.</summary>
	public string[] Pixels()
	{
		// Reads the current layer of the current root, not the composite, so pixels on other
		// layers do not show.
		var layer = Canvas.LayerSelector.CurrentRoot!.CurrentLayer;
		using var texture = Canvas.Layers.GetBaseTextureClone(layer);
		var bytes = texture.ToByteArray(true);
		// Row y is bytes y*Width up to y*Width+Width-1; for width 4, row 1 is bytes 4..7. Each
		// byte is written in decimal, so a row has one character per pixel only while every index
		// is below 10.
		return Enumerable.Range(0, Canvas.Size.Height).Select(y => string.Concat(bytes.Skip(y * Canvas.Size.Width).Take(Canvas.Size.Width))).ToArray();
	}
}

[Collection("GL")]
public class JobsDrawingTests
{
	readonly GLFixture gl;

	public JobsDrawingTests(GLFixture gl) => this.gl = gl;

	[Fact]
	public void ToolsByButtonAndByASharedShortcutThatCycles() => gl.Run(() =>
	{
		var b = new DrawingBoard(4, 4);
		var menu = b.Evm.ViewModels.ToolMenu;
		menu.SelectTool(Tools.Bucket);
		Assert.Equal(Tools.Bucket, b.App.CurrentTool.Current);
		// Select is lazy: the six U shortcuts run only when ToArray in the next assert enumerates
		// it, and enumerating again would run six more.
		var seen = Enumerable.Range(0, 6).Select(_ => { b.App.Command.Executor.ExecuteShortcut(Keys.U); return menu.CurrentTool.Value; });
		// From Bucket, U goes to Line, steps through the five shape tools and wraps from
		// FillEllipse back to Line.
		Assert.Equal([Tools.Line, Tools.DrawRectangle, Tools.FillRectangle, Tools.DrawEllipse, Tools.FillEllipse, Tools.Line], seen.ToArray());
		b.App.Command.Executor.ExecuteShortcut(Keys.E);
		Assert.Equal(Tools.Eraser, menu.CurrentTool.Value);
	});

	[Fact]
	public void PenAndEraserWithWidthSmoothingAndTheRightButton() => gl.Run(() =>
	{
		var b = new DrawingBoard(8, 8);
		var options = b.Evm.ViewModels.ToolOption;
		Point[] stairs = [new(0, 0), new(1, 0), new(1, 1), new(2, 1), new(2, 2), new(3, 2), new(3, 3)];
		// Without smoothing the stair keeps its corner pixels: row 0 holds x 0 and 1, row 1 holds
		// x 1 and 2.
		b.Drag(SqButtonType.Left, stairs);
		Assert.Equal(["11000000", "01100000", "00110000", "00010000"], b.Pixels().Take(4));
		b.Run(CmdName.Undo);
		options.Pen_SetLineSmoothing(true);
		// With smoothing the same path drops those corners, so rows 0 to 3 below keep only the
		// diagonal x = y.
		b.Drag(SqButtonType.Left, stairs);
		options.Pen_SetLineWidth(3);
		// The 3-wide stroke down x 5 from y 1 to 6 fills x 4..6 on rows 1..6, plus single pixels
		// at (5,0) and (5,7), as the expected rows show.
		b.Drag(SqButtonType.Left, new Point(5, 1), new Point(5, 6));
		Assert.Equal(["10000100", "01001110", "00101110", "00011110", "00001110", "00001110", "00001110", "00000100"], b.Pixels());

		// The eraser is 4 wide by default; the right button picks a colour, or erases when so set.
		b.Tool(Tools.Eraser);
		// The 4-wide eraser along row 4 clears rows 2 through 5 across the whole width.
		b.Drag(SqButtonType.Left, new Point(0, 4), new Point(7, 4));
		Assert.Equal(["10000100", "01001110", "00000000", "00000000", "00000000", "00000000", "00001110", "00000100"], b.Pixels());
		b.Canvas.Palette.MainColorIndex = 2;
		b.Tool(Tools.Pen);
		// The right click picks index 1 from (0,0), moving the main colour from 2 to 1 without
		// drawing.
		b.Click(0, 0, SqButtonType.Right);
		Assert.Equal(1, b.Canvas.Palette.MainColorIndex);
		b.App.Settings.EditorSettings.RightClickInDrawingTools = DrawingRightToolType.Eraser;
		// Now the right button erases even with the pen, clearing what the 3-wide line left on
		// rows 6 and 7.
		b.Drag(SqButtonType.Right, new Point(5, 6), new Point(5, 7));
		Assert.Equal(["10000100", "01001110", "00000000", "00000000", "00000000", "00000000", "00000000", "00000000"], b.Pixels());
	});

	[Fact]
	public void PenDrawsAcrossALayerPastedFromASmallerCanvas() => gl.Run(() =>
	{
		var b = new DrawingBoard(24, 8);
		var med = TestCanvas.Data(16);
		med.Layers.Add(TestCanvas.Paper(1, 0, 0, 1));
		var source = TestCanvas.Open(med);
		source.LayerSelector.CurrentRoot!.SetCurrentLayer(1);
		var clipboard = new ClipboardService(new WindowsClipboard(), new CanvasGenerator());
		clipboard.CopyLayers(source);
		// The pen click below lands on whichever layer is current after this paste.
		new PasteAppHelper(new CurrentTool()).PasteLayers(b.Canvas, clipboard.PasteLayers()!);
		b.Click(20, 2);
		// The current layer holds both the source pixel at (1,0) and the pen pixel at (20,2), so
		// the pasted layer spans the board's 24-pixel width.
		Assert.Equal(["010000000000000000000000", "000000000000000000000000", "000000000000000000001000"], b.Pixels().Take(3));
	});

	[Fact]
	public void LinesRectanglesAndEllipsesOutlinedOrFilled() => gl.Run(() =>
	{
		string draw(Tools tool, int width)
		{
			var b = new DrawingBoard(8, 8);
			b.Evm.ViewModels.ToolOption.Line_SetLineWidth(width);
			b.Evm.ViewModels.ToolOption.Shape_SetLineWidth(width);
			b.Tool(tool);
			// Shape tools use only press and release; the middle point (3,2) shows in no result,
			// and the release (8,7) lies past the right edge.
			b.Drag(SqButtonType.Left, new Point(1, 1), new Point(3, 2), new Point(8, 7));
			return string.Join("|", b.Pixels());
		}
		// The width-1 line is clipped at the canvas edge and ends at (7,6).
		Assert.Equal("00000000|01000000|00100000|00010000|00001100|00000010|00000001|00000000", draw(Tools.Line, 1));
		// Rectangles cover x 1..7 and rows 1..6, so the release point (8,7) is an exclusive
		// corner; width 2 gives the two-pixel border seen on rows 3 and 4.
		Assert.Equal("00000000|01111111|01111111|01100011|01100011|01111111|01111111|00000000", draw(Tools.DrawRectangle, 2));
		Assert.Equal("00000000|01111111|01111111|01111111|01111111|01111111|01111111|00000000", draw(Tools.FillRectangle, 1));
		// Ellipses are fitted to the same 7 by 6 box.
		Assert.Equal("00000000|00011100|01100011|01000001|01000001|01100011|00011100|00000000", draw(Tools.DrawEllipse, 1));
		Assert.Equal("00000000|00011100|01111111|01111111|01111111|01111111|00011100|00000000", draw(Tools.FillEllipse, 1));
	});

	[Fact]
	public void BucketFillsWithItsOptionsAndTheEyedropperPicks() => gl.Run(() =>
	{
		string fill(bool outline, bool currentOnly, out byte picked)
		{
			var b = new DrawingBoard(8, 8);
			b.Tool(Tools.DrawRectangle);
			// Outline rectangle on the first layer in index 1; its border runs over x 1..6 and
			// rows 1..6.
			b.Drag(SqButtonType.Left, new Point(1, 1), new Point(7, 7));
			// The bucket writes onto a new, empty layer, so Pixels shows only what the fill wrote.
			b.Run(CmdName.NewLayer);
			b.Canvas.Palette.MainColorIndex = 2;
			b.Evm.ViewModels.ToolOption.Bucket_SetOutlineFill(outline);
			b.Evm.ViewModels.ToolOption.Bucket_SetReferCurrentLayerOnly(currentOnly);
			b.Tool(Tools.Bucket);
			b.Click(3, 3);
			b.Tool(Tools.Eyedropper);
			// The eyedropper at (1,1) takes the visible colour there: the lower border unless the
			// new layer now covers it.
			b.Click(1, 1);
			picked = b.Canvas.Palette.MainColorIndex;
			return string.Join("|", b.Pixels());
		}
		// Referring to all layers, the fill from (3,3) stops at the lower layer's border, covering
		// x 2..5 on rows 2..5.
		Assert.Equal("00000000|00000000|00222200|00222200|00222200|00222200|00000000|00000000", fill(false, false, out var picked));
		Assert.Equal(1, picked);
		// Outline fill writes only the edge of that same region.
		Assert.Equal("00000000|00000000|00222200|00200200|00200200|00222200|00000000|00000000", fill(true, false, out _));
		// Referring to the empty current layer alone, nothing bounds the fill, so every pixel
		// becomes 2 and the eyedropper then picks 2.
		Assert.Equal(string.Join("|", Enumerable.Repeat("22222222", 8)), fill(false, true, out picked));
		Assert.Equal(2, picked);
	});

	[Fact]
	public void PanAndZoomByToolsWheelScrollBarsAndFooter() => gl.Run(() =>
	{
		var b = new DrawingBoard(16, 16);
		var c = b.Canvas;
		// A new board starts centred at (8,8), at scale 1.
		Assert.Equal((new PointF(8, 8), 1f), (c.ViewPosition, c.ViewScale));
		b.Tool(Tools.Hand);
		b.Drag(SqButtonType.Left, new Point(8, 8), new Point(10, 5));
		// Dragging the hand by (+2,−3) moves the view position the opposite way, to (8−2, 8+3) =
		// (6,11).
		Assert.Equal(new PointF(6, 11), c.ViewPosition);
		b.Tool(Tools.Pen);
		// The middle button pans with any tool: dragging back returns to (8,8), and the pen draws
		// nothing, so the layer stays all zeros.
		b.Drag(SqButtonType.Middle, new Point(8, 8), new Point(6, 11));
		Assert.Equal(new PointF(8, 8), c.ViewPosition);
		Assert.Equal("", string.Concat(b.Pixels()).Trim('0'));

		b.Tool(Tools.Zoom);
		b.Click(4, 4);
		// Zoom keeps the clicked canvas point under the pointer. At scale 1, device (4,4) is
		// canvas (4,4); at scale 2 it is P + (4−8)/2, which equals 4 when P = 6.
		Assert.Equal((new PointF(6, 6), 2f), (c.ViewPosition, c.ViewScale));
		b.Workspace.MouseWheel(new Point(8, 8), SqButtonType.None, Keys.None, 1);
		// One wheel notch steps the scale by 1, from 2 to 3.
		Assert.Equal(3f, c.ViewScale);
		b.Workspace.MouseWheel(new Point(8, 8), SqButtonType.None, Keys.None, -1);
		// After the wheel brings it back to 2, a right click with the zoom tool zooms out to 1.
		b.Click(8, 8, SqButtonType.Right);
		Assert.Equal(1f, c.ViewScale);
		b.Evm.ViewModels.Footer.ZoomIn();
		Assert.Equal(2f, c.ViewScale);
		b.Evm.ViewModels.Footer.ZoomOut();
		Assert.Equal(1f, c.ViewScale);

		b.Workspace.SetScroll(new PointF(0, 1));
		// A scroll fraction maps over the canvas size: y 1 of 16 pixels gives view y 16, and x 0
		// gives 0.
		Assert.Equal(new PointF(0, 16), c.ViewPosition);
		Assert.Equal(new PointF(0, 1), b.Workspace.GetViewData().Scroll.Position);
	});

	/// <summary>
	/// Looks at what the board draws, not at the canvas's GridVisible flag.
	/// </summary>
	bool gridShown(DrawingBoard b) => b.Workspace.GetViewData().Graphics.Data.Any(g => g.Type == CanvasWidgetGraphicsType.Grid);

	[Fact]
	public void ViewFlipsGridVisibilityAndGridSnap() => gl.Run(() =>
	{
		var b = new DrawingBoard(16, 16);
		b.Run(CmdName.ViewFlipH);
		b.Run(CmdName.ViewFlipV);
		// With both flips on, device (0,0) lands on canvas (15,15) and device (14,1) on canvas
		// (1,14), as rows 14 and 15 show.
		b.Click(0, 0);
		b.Click(14, 1);
		Assert.Equal("0100000000000000", b.Pixels()[14]);
		Assert.Equal("0000000000000001", b.Pixels()[15]);
		b.Run(CmdName.ViewFlipH);
		b.Run(CmdName.ViewFlipV);
		// The flips are undone first, then two undos remove the two clicks and leave the layer
		// empty for the snap checks.
		b.Run(CmdName.Undo);
		b.Run(CmdName.Undo);

		Assert.True(gridShown(b));
		b.Run(CmdName.GridSnap);
		b.Run(CmdName.GridVisible);
		Assert.False(b.Canvas.GridVisible || gridShown(b));
		b.Tool(Tools.FillRectangle);
		b.Drag(SqButtonType.Left, new Point(2, 2), new Point(5, 4));
		// With the grid hidden, snap has no effect: (2,2) to (5,4) fills x 2..4 on rows 2 and 3.
		Assert.Equal("0011100000000000", b.Pixels()[3]);
		b.Run(CmdName.Undo);
		b.Run(CmdName.GridVisible);
		b.Drag(SqButtonType.Left, new Point(2, 2), new Point(5, 4));
		// With the grid shown, the same drag snaps out to the whole 8 by 8 cell at the top left.
		Assert.Equal(Enumerable.Repeat("1111111100000000", 8).Concat(Enumerable.Repeat("0000000000000000", 8)), b.Pixels());
	});

	static T window<T>() where T : Form
	{
		// Pumping pending messages lets a form opened by a command appear in OpenForms; Single
		// throws when no form or more than one of the type is open.
		System.Windows.Forms.Application.DoEvents();
		return System.Windows.Forms.Application.OpenForms.OfType<T>().Single();
	}

	[Fact]
	public void GridSizeWindowShowsLiveAndKeepsOnlyOnOk() => gl.Run(() =>
	{
		var b = new DrawingBoard(16, 16);
		b.Run(CmdName.ResizeGrid);
		var form = window<SubWindowGridResize>();
		// Input 0 is the width and input 1 the height, as the GridSize asserts show.
		var size = TestApp.Field<ControlGroupNumericFieldArray>(form, "groupSize").Inputs;
		Assert.Equal(8m, size[0].Value);
		size[0].Value = 4;
		// A field change reaches the canvas at once, before OK.
		Assert.Equal(new Size(4, 8), b.Canvas.GridSize);
		var grid = (CanvasHostPainterDataGrid)b.Workspace.GetViewData().Graphics.Data.First(g => g.Type == CanvasWidgetGraphicsType.Grid).PaintData;
		// Vertical lines every 4 pixels across 16 make 16/4 + 1 = 5 lines; horizontal lines every
		// 8 make 16/8 + 1 = 3.
		Assert.Equal((4f, 5, 8f, 3), (grid.VerticalGap, grid.VerticalCount, grid.HorizontalGap, grid.HorizontalCount));
		form.Close();
		// Closing without OK puts the grid size back to 8 by 8.
		Assert.Equal(new Size(8, 8), b.Canvas.GridSize);

		b.Run(CmdName.ResizeGrid);
		form = window<SubWindowGridResize>();
		size = TestApp.Field<ControlGroupNumericFieldArray>(form, "groupSize").Inputs;
		// Unchecking the size headline hides the grid, as the GridVisible check below shows.
		TestApp.Field<ControlGroupHeadlineCheckBox>(form, "groupHeadlineSize").CheckBox.Checked = false;
		// A height of 0 ends as 1.
		size[1].Value = 0;
		// Typing in the width field and pressing Enter accepts the dialog, which closes and
		// disposes it.
		TestApp.Type(size[0].NumericUpDown.Body, "2", '\r');
		Assert.True(form.IsDisposed);
		Assert.Equal((new Size(2, 1), false), (b.Canvas.GridSize, b.Canvas.GridVisible));
	});

	[Fact]
	public void CanvasSizeWindowResizesAroundTheAnchorWithPreviewAndHandles() => gl.Run(() =>
	{
		var b = new DrawingBoard(32, 32);
		// Marks two opposite corners so the resize result shows which one was kept.
		b.Click(0, 0);
		b.Click(31, 31);
		b.Run(CmdName.ResizeCanvas);
		var form = window<SubWindowCanvasResize>();
		var size = TestApp.Field<ControlGroupNumericFieldArrayPlus>(form, "groupSize").Inputs;
		Assert.Equal((32m, 32m), (size[0].Value, size[1].Value));
		var types = b.Workspace.GetViewData().Graphics.Data.Select(g => g.Type).ToList();
		Assert.Contains(CanvasWidgetGraphicsType.CanvasResizePreview, types);
		// The resize preview comes with eight handles.
		Assert.Equal(8, types.Count(t => t == CanvasWidgetGraphicsType.CanvasResizeHandle));

		// The bottom right handle pulled out by 2 and 4 grows the fields; too large or zero is held within 1..10000.
		b.Drag(SqButtonType.Left, new Point(32, 32), new Point(33, 33), new Point(34, 36));
		// The fields track the handle: 32 + 2 = 34 wide and 32 + 4 = 36 high.
		Assert.Equal((34m, 36m), (size[0].Value, size[1].Value));
		// The result below keeps pixel (0,0) at the top of the kept column, so this anchor holds
		// the top-left corner in place.
		TestApp.Field<AnchorGrid>(form, "anchorGrid").SelectedCoords = new Point(-1, -1);
		size[1].Value = 20000;
		Assert.Equal(10000m, size[1].Value);
		size[1].Value = 5;
		TestApp.Type(size[0].NumericUpDown.Body, "0", '\r');
		Assert.True(form.IsDisposed);
		// Enter applies 1 by 5: the kept column is x 0, with the (0,0) mark on row 0 and the
		// (31,31) mark cut away.
		Assert.Equal(new Size(1, 5), b.Canvas.Size);
		Assert.Equal(["1", "0", "0", "0", "0"], b.Pixels());
	});
}
