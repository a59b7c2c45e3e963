/*
 * Checks the executor's edit jobs across open canvases: undo history per canvas and its limit,
 * pixel cut, copy, paste and delete through the clipboard, and copying layers, palette entries,
 * frames and sprites from one canvas to another. JobsApp.Open builds a small one-row canvas from a
 * string, and View reads it back in the same form, with '.' for an emptied pixel. Commands act on
 * the canvas made current through the registry. The executor keeps the last target type given to
 * SetTarget, so later commands act on that kind until it is set again.
 */
using SpriteEditor.Application.Command;
using SpriteEditor.Domain.Command;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class JobsEditTests
{
	readonly GLFixture gl;

	public JobsEditTests(GLFixture gl)
	{
		this.gl = gl;
	}

	static byte[] pixels(ICanvas canvas)
	{
		// Raw bytes of the current layer, one per pixel, for exact index compares.
		using var t = canvas.Layers.GetBaseTextureClone(canvas.LayerSelector.GetCurrentLayer());
		return t.ToByteArray(true);
	}

	/// <summary>
	/// Counts every layer under the current root, not only those shown on the list.
	/// </summary>
	static int layerCount(ICanvas canvas) => canvas.Layers.GetLayerHashes(canvas.LayerSelector.CurrentRoot!.Hash).Length;

	[Fact]
	public void UndoAndRedoFollowEachCanvasAndTheUndoLimit() => gl.Run(() =>
	{
		var app = JobsApp.Create(out _);
		// Set before any edit, so each canvas keeps at most two undo steps.
		app.Settings.EditorSettings.UndoLimit = 2;
		var first = JobsApp.Open(app, "rg");
		var second = JobsApp.Open(app, "bw");
		var run = app.Command.Executor;
		foreach (var canvas in new[] { first, second })
		{
			app.Canvas.Registry.SetCurrentCanvas(canvas.Id);
			for (int x = 0; x < 2; x++)
			{
				JobsApp.Select(canvas, new Rectangle(x, 0, 1, 1));
				run.Execute(CmdName.Delete);
			}
		}
		// Only the last two steps of the current canvas undo.
		JobsApp.Undo(app, 4);
		// ".w" shows pixel 1 back and pixel 0 still deleted: of second's four steps, only the
		// selection and deletion of pixel 1 stayed in its history.
		Assert.Equal(".w", JobsApp.View(second));
		Assert.False(second.Cmd.CanUndo);
		// Undo touches only the current canvas, so first keeps both deletions.
		Assert.Equal("..", JobsApp.View(first));
		run.Execute(CmdName.Redo);
		// One redo restores the selection of pixel 1, not a deletion.
		Assert.Equal("01", JobsApp.Selected(second));

		app.Canvas.Registry.SetCurrentCanvas(first.Id);
		JobsApp.Undo(app, 3);
		// first has the same limit: three undos bring back only pixel 1.
		Assert.Equal(".g", JobsApp.View(first));
	});

	[Fact]
	public void CutCopyPasteAndDeletePixelsThroughTheClipboard() => gl.Run(() =>
	{
		var app = JobsApp.Create(out _);
		var canvas = JobsApp.Open(app, "rb..");
		var run = app.Command.Executor;
		var start = pixels(canvas);
		JobsApp.Select(canvas, new Rectangle(0, 0, 2, 1));
		run.Execute(CmdName.Copy);
		Assert.True(Clipboard.ContainsImage());
		run.Execute(CmdName.Paste);
		// The paste floats at the copied place; moving it to x 2 shows the copy beside the
		// original.
		canvas.Cmd.Marquee.SetLocation(new Point(2, 0), "drag");
		Assert.Equal("rbrb", JobsApp.View(canvas));

		// A copy of floating pixels takes those pixels; pasted as a new layer they stay apart.
		canvas.Cmd.Marquee.SetLocation(new Point(1, 0), "drag2");
		run.Execute(CmdName.Copy);
		run.Execute(CmdName.MarqueeDisable);
		// The floating copy, moved to x 1, lands over the original when disabled, giving "rrb.".
		Assert.Equal("rrb.", JobsApp.View(canvas));
		var layers = layerCount(canvas);
		run.Execute(CmdName.PasteLayers);
		Assert.Equal(layers + 1, layerCount(canvas));
		// The new layer holds the floating pixels at x 1 and 2, where they were copied, and is
		// empty elsewhere.
		Assert.Equal(new byte[] { 0, start[0], start[1], 0 }, pixels(canvas));
		JobsApp.Undo(app, 1);
		Assert.Equal(layers, layerCount(canvas));

		JobsApp.Select(canvas, new Rectangle(1, 0, 1, 1));
		run.Execute(CmdName.Cut);
		// With no target set, Cut acts on pixels and empties the selected one.
		Assert.Equal("r.b.", JobsApp.View(canvas));
		run.Execute(CmdName.Paste);
		canvas.Cmd.Marquee.SetLocation(new Point(3, 0), "drag3");
		Assert.Equal("r.br", JobsApp.View(canvas));
		run.Execute(CmdName.MarqueeDisable);
		JobsApp.Select(canvas, new Rectangle(0, 0, 1, 1));
		run.Execute(CmdName.Delete);
		Assert.Equal("..br", JobsApp.View(canvas));
	});

	[Fact]
	public void LayersFramesColoursAndSpritesCopyBetweenCanvases() => gl.Run(() =>
	{
		var app = JobsApp.Create(out _);
		var source = JobsApp.Open(app, "r.");
		var target = JobsApp.Open(app, ".b");
		var run = app.Command.Executor;
		void inSource(CommandTargetType type, CmdName cmd)
		{
			app.Canvas.Registry.SetCurrentCanvas(source.Id);
			run.SetTarget(type);
			run.Execute(cmd);
		}
		// Each panel's menu pastes its own kind.
		void intoTarget(CmdName paste)
		{
			app.Canvas.Registry.SetCurrentCanvas(target.Id);
			run.Execute(paste);
		}

		inSource(CommandTargetType.Layer, CmdName.Duplicate);
		Assert.Equal(2, layerCount(source));
		inSource(CommandTargetType.Layer, CmdName.Cut);
		Assert.Equal(1, layerCount(source));
		intoTarget(CmdName.PasteLayers);
		Assert.Equal(2, layerCount(target));
		// Pasted layers keep their colour indices.
		Assert.Equal("bb", JobsApp.View(target));
		// Delete still uses the Layer target last set by inSource, so it removes the pasted layer
		// from target.
		run.Execute(CmdName.Delete);
		Assert.Equal(".b", JobsApp.View(target));

		// Selects entry 1 of the source palette as the range to copy.
		source.Cmd.Palette.SetMarquee([true], 1, "select");
		var colour = source.Palette.GetRealColor(1);
		inSource(CommandTargetType.Palette, CmdName.Copy);
		intoTarget(CmdName.PasteColors);
		// Disabling the marquee lands the pasted colour in entry 1.
		target.Cmd.Palette.DisableMarquee();
		Assert.Equal(colour, target.Palette.GetRealColor(1));

		foreach (var canvas in new[] { source, target })
		{
			app.Canvas.Registry.SetCurrentCanvas(canvas.Id);
			// Frame commands run only after frame animation is on in both canvases.
			run.Execute(CmdName.EnableFrameAnimation);
		}
		inSource(CommandTargetType.Frame, CmdName.Duplicate);
		Assert.Equal(2, source.Frames.Count);
		inSource(CommandTargetType.Frame, CmdName.Copy);
		intoTarget(CmdName.PasteFrames);
		Assert.Equal(2, target.Frames.Count);
		// Delete now uses the Frame target.
		run.Execute(CmdName.Delete);
		Assert.Equal(1, target.Frames.Count);

		source.Cmd.Basis.SetAnimationType(CanvasAnimationType.Sprite);
		target.Cmd.Basis.SetAnimationType(CanvasAnimationType.Sprite);
		source.Cmd.SpriteFrames.SetFirstSprite(new Size(1, 1), new CanvasSpriteFrame { Location = new Point(1, 0) });
		source.SpriteFrameSelector.SetCurrentByIndex(0);
		inSource(CommandTargetType.Sprite, CmdName.Copy);
		intoTarget(CmdName.PasteSprites);
		// The pasted sprite keeps its 1 by 1 rectangle at (1,0).
		Assert.Equal(new Rectangle(1, 0, 1, 1), target.SpriteFrames.GetSpriteRectByIndex(0));
		inSource(CommandTargetType.Sprite, CmdName.Duplicate);
		Assert.Equal(2, source.SpriteFrames.Count);
	});
}
