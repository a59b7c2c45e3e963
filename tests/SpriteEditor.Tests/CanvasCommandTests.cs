/*
 * Checks that edits made through canvas.Cmd undo and redo to exact states, each test body running
 * through gl.Run. twoPapers builds a small fixed canvas, state turns everything an edit can change
 * into one string, and undoRedo compares that string before an edit, after it, after Undo and
 * after Redo. The other tests trace pixel results of nudges and flips, and check the undo limit,
 * redo clearing and the merging of one gesture's steps.
 */
using SpriteEditor.Domain.Settings;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another, so these tests never use GL at the
/// same time.
/// </summary>
[Collection("GL")]
public class CanvasCommandTests
{
	readonly GLFixture gl;

	public CanvasCommandTests(GLFixture gl)
	{
		this.gl = gl;
	}

	/// <summary>Two papers in one root, 4 by 1: top 2 2 0 0 over bottom 1 0 1 3.</summary>
	static ICanvas twoPapers()
	{
		var med = TestCanvas.Data(4);
		// Hash 1 holds 2 2 0 0 and hash 2 holds 1 0 1 3, as the nudge test reads them back:
		// "2200|1013".
		med.Layers.AddRange([TestCanvas.Paper(1, 0, 2, 2, 0, 0), TestCanvas.Paper(2, 0, 1, 0, 1, 3)]);
		return TestCanvas.Open(med);
	}

	/// <summary>The shared canvas state, with what only edits change: size, animation type, linked frames, the whole palette
	/// as stored and as shown, the marquee's status, location and mask, and whether the palette selection floats.</summary>
	static string state(ICanvas canvas)
	{
		var m = canvas.Marquee;
		var pm = canvas.Palette.Marquee;
		// Masks print as bare digits and a null mask prints as nothing, so a change to the mask's
		// presence, size or content each changes the string.
		return TestCanvas.State(canvas) + $" {canvas.Size} {canvas.AnimationType} linked {string.Join("", canvas.Frames.GetFrameHashes().Select(f => canvas.Frames.GetFrameInfoIsLinked(f) ? 1 : 0))}"
			+ $" {string.Join(",", canvas.Palette.GetRealColors())} {string.Join(",", canvas.Palette.GetSurfaceColors())}"
			+ $" marquee {m.Status} {m.Location} {(m.Mask == null ? "" : string.Join("", m.Mask.ToByteArray(true)))} floating {pm.IsFloating} {string.Join("", pm.Mask?.Select(x => x ? 1 : 0) ?? [])}";
	}

	/// <summary>Runs one edit, then checks that undo gives the state before and redo the state after.</summary>
	static void undoRedo(ICanvas canvas, Action edit)
	{
		var before = state(canvas);
		edit();
		var after = state(canvas);
		// Without this guard an edit that did nothing would pass both undo and redo checks
		// trivially.
		Assert.True(before != after, "the edit changed nothing: " + after);
		canvas.Cmd.Undo();
		Assert.Equal(before, state(canvas));
		// Redo must rebuild the after-state exactly, so each command has to keep enough to replay
		// itself, not just to revert.
		canvas.Cmd.Redo();
		Assert.Equal(after, state(canvas));
	}

	/// <summary>Paints as the pen does: into the temporary image, then onto the layer.</summary>
	static void paint(ICanvas canvas, int layer, Rectangle rect, byte index)
	{
		canvas.TemporaryImage.FillRectangle(rect);
		canvas.Cmd.Layers.CopyTextureFromTemporaryToMain(layer, rect, index);
		// Clearing the same rectangle returns the temporary image to how it was before the paint.
		canvas.TemporaryImage.Clear(rect);
	}

	/// <summary>
	/// Every byte is 255, so the whole width by height area is selected.
	/// </summary>
	static GLTexture8 mask(int width, int height) => new(new Size(width, height), Enumerable.Repeat((byte)255, width * height).ToArray());

	[Fact]
	public void LayerEditsUndoAndRedo() => gl.Run(() =>
	{
		var canvas = twoPapers();
		var root = canvas.LayerSelector.CurrentRoot!;
		undoRedo(canvas, () => canvas.Cmd.Layers.CreateNewPaperLayer());
		undoRedo(canvas, () => canvas.Cmd.Layers.CreateNewFolderLayer());
		root.SetCurrentLayer(1);
		root.ClearCheckedLayers();
		// Moving to the index equal to root's child count puts the layer after the last child;
		// clearing the checks first leaves only the current layer to move.
		undoRedo(canvas, () => canvas.Cmd.Layers.MoveLayers(root.Hash, canvas.Layers.GetLayerChildrenHashes(root.Hash).Length));
		undoRedo(canvas, () => canvas.Cmd.Layers.SetLayerInfoAlpha(1, 0.25f));
		undoRedo(canvas, () => canvas.Cmd.Layers.SetLayerInfoBlendMode(1, BlendMode.Multiply));
		undoRedo(canvas, () => canvas.Cmd.Layers.SetLayerInfoIsClipping(2, true));
		undoRedo(canvas, () => canvas.Cmd.Layers.SetLayerInfoIsTransparentLocked(1, true));
		undoRedo(canvas, () => canvas.Cmd.Layers.SetLayerInfoName(1, "Ink"));
		undoRedo(canvas, () => paint(canvas, 1, new Rectangle(2, 0, 2, 1), 3));
		undoRedo(canvas, () => canvas.Cmd.Layers.TranslateBaseTexture(new Point(1, 0), "move"));
		root.SetCurrentLayer(2);
		undoRedo(canvas, () => canvas.Cmd.Layers.MergeDown());
		undoRedo(canvas, () => canvas.Cmd.Layers.Delete());
	});

	[Fact]
	public void MarqueeEditsUndoAndRedo() => gl.Run(() =>
	{
		var canvas = twoPapers();
		canvas.LayerSelector.CurrentRoot!.SetCurrentLayer(2);
		using var two = mask(2, 1);
		using var one = mask(1, 1);
		// The selection covers columns 0 and 1, which the bounds check confirms.
		undoRedo(canvas, () => canvas.Cmd.Marquee.SetMask(two, new Point(0, 0)));
		Assert.Equal(new Rectangle(0, 0, 2, 1), canvas.Marquee.Bounds);
		// Adding and then subtracting the same one-pixel mask at column 3 gives two distinct edits
		// to undo.
		undoRedo(canvas, () => canvas.Cmd.Marquee.AddMask(one, new Point(3, 0)));
		undoRedo(canvas, () => canvas.Cmd.Marquee.SubtractMask(one, new Point(3, 0)));
		undoRedo(canvas, () => canvas.Cmd.Marquee.ShiftColorIndex(4, "shift"));
		undoRedo(canvas, () => canvas.Cmd.Marquee.SetLocation(new Point(1, 0), "move"));
		undoRedo(canvas, () => canvas.Cmd.Marquee.Flip(true, false));
		undoRedo(canvas, () => canvas.Cmd.Marquee.Transform(new Point(1, 0), new Point(4, 0), new Point(1, 1), new Point(4, 1), "transform"));
		undoRedo(canvas, () => canvas.Cmd.Marquee.FinishFloating());
		undoRedo(canvas, () => canvas.Cmd.Marquee.Disable());
		// The mask is set outside undoRedo so that Delete has a selection to remove.
		canvas.Cmd.Marquee.SetMask(two, new Point(2, 0));
		undoRedo(canvas, () => canvas.Cmd.Marquee.Delete());
		// With no paper selected only the outline moves.
		canvas.Cmd.Marquee.SetMask(two, new Point(0, 0));
		canvas.Cmd.Layers.CreateNewFolderLayer();
		undoRedo(canvas, () => canvas.Cmd.Marquee.SetLocation(new Point(2, 0), "outline"));
		// Moving only the outline must leave the marquee selected rather than floating.
		Assert.Equal(MarqueeStatus.Selected, canvas.Marquee.Status);
	});

	[Fact]
	public void FlipAfterANudgeMirrorsTheNudgedPixels() => gl.Run(() =>
	{
		var med = TestCanvas.Data(4);
		med.Layers.Add(TestCanvas.Paper(1, 0, 1, 2, 0, 0));
		var canvas = TestCanvas.Open(med);
		canvas.Cmd.Layers.TranslateBaseTexture(new Point(1, 0), "move");
		using var all = mask(4, 1);
		canvas.Cmd.Marquee.SetMask(all, Point.Empty);
		canvas.Cmd.Marquee.Flip(true, false);
		canvas.Cmd.Marquee.Disable();
		using var pixels = canvas.Layers.GetBaseTextureClone(1);
		// Tracing 1 2 0 0: the nudge gives 0 1 2 0, and flipping all four columns gives 0 2 1 0.
		Assert.Equal("0210", string.Join("", pixels.ToByteArray(true)));
	});

	[Fact]
	public void ANudgeAfterChoosingAnotherLayerMovesThatLayer() => gl.Run(() =>
	{
		var canvas = twoPapers();
		var root = canvas.LayerSelector.CurrentRoot!;
		string papers() => string.Join("|", new[] { 1, 2 }.Select(h => { using var t = canvas.Layers.GetBaseTextureClone(h); return string.Join("", t.ToByteArray(true)); }));
		root.SetCurrentLayer(1);
		root.ClearCheckedLayers();
		// The same id is used on two different layers, yet the two nudges still undo one at a
		// time.
		canvas.Cmd.Layers.TranslateBaseTexture(new Point(1, 0), "move_tool_button_move");
		root.SetCurrentLayer(2);
		root.ClearCheckedLayers();
		canvas.Cmd.Layers.TranslateBaseTexture(new Point(1, 0), "move_tool_button_move");
		// Layer 1 goes 2200 to 0220; layer 2 goes 1013 to 0101, its rightmost 3 dropped off the
		// edge.
		Assert.Equal("0220|0101", papers());
		canvas.Cmd.Undo();
		Assert.Equal("0220|1013", papers());
		canvas.Cmd.Undo();
		Assert.Equal("2200|1013", papers());
	});

	[Fact]
	public void PaletteEditsUndoAndRedo() => gl.Run(() =>
	{
		var canvas = twoPapers();
		undoRedo(canvas, () => canvas.Cmd.Palette.SetColor(1, BrabeniaColor.FromARGB(255, 0, 255, 0)));
		undoRedo(canvas, () => canvas.Cmd.Palette.SetColors([BrabeniaColor.White, BrabeniaColor.Black], 4));
		// Swapping entries 1 and 2 swaps the pixels that use them too.
		var map = Enumerable.Range(0, 256).Select(i => (byte)(i == 1 ? 2 : i == 2 ? 1 : i)).ToArray();
		undoRedo(canvas, () => canvas.Cmd.Palette.Rearrange(map));
		undoRedo(canvas, () => canvas.Cmd.Palette.SetMarquee([true, true], 2, "select"));
		undoRedo(canvas, () => canvas.Cmd.Palette.SetFloatingMarqueeLocation(5, "float"));
		undoRedo(canvas, () => canvas.Cmd.Palette.DisableMarquee());
		// The palette selection is made outside undoRedo so DeleteMarquee has something to delete.
		canvas.Cmd.Palette.SetMarquee([true], 5, "select");
		undoRedo(canvas, () => canvas.Cmd.Palette.DeleteMarquee());
	});

	[Fact]
	public void FrameAndSpriteEditsUndoAndRedo() => gl.Run(() =>
	{
		var canvas = twoPapers();
		undoRedo(canvas, () => canvas.Cmd.Frames.CreateFrame());
		undoRedo(canvas, () => canvas.Cmd.Frames.SetFrameInfoName(canvas.FrameSelector.CurrentFrame, "Walk"));
		undoRedo(canvas, () => canvas.Cmd.Frames.DuplicateLinked());
		undoRedo(canvas, () => canvas.Cmd.Frames.Delete());
		undoRedo(canvas, () => canvas.Cmd.Basis.Resize(1, 0, 2, 1));
		undoRedo(canvas, () => canvas.Cmd.Basis.SetAnimationType(CanvasAnimationType.Sprite));

		// Sprite edits follow the switch to the Sprite animation type; the first sprite is 2 by 1
		// at the origin.
		undoRedo(canvas, () => canvas.Cmd.SpriteFrames.SetFirstSprite(new Size(2, 1), new CanvasSpriteFrame { Location = new Point(0, 0) }));
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);
		undoRedo(canvas, () => canvas.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(2, 0) }));
		canvas.SpriteFrameSelector.SetCurrentByIndex(1);
		undoRedo(canvas, () => canvas.Cmd.SpriteFrames.MoveSprites(0));
		undoRedo(canvas, () => canvas.Cmd.SpriteFrames.DeleteSprite());
	});

	[Fact]
	public void UndoLimitDropsTheOldestAndANewEditClearsRedo() => gl.Run(() =>
	{
		var settings = new EditorSettings();
		var registry = TestCanvas.Registry(settings);
		var med = TestCanvas.Data(2);
		med.Layers.Add(TestCanvas.Paper(1, 0, 1, 1));
		var canvas = new CanvasGenerator().Generate(med)!;
		registry.AddCanvas(canvas);
		// The limit is set after the canvas is registered, and it takes effect for the edits that
		// follow.
		settings.CanvasEdit.UndoLimit = 2;

		foreach (var name in new[] { "a", "b", "c" })
		{
			canvas.Cmd.Layers.SetLayerInfoName(1, name);
		}
		// With a limit of 2, only the renames to "b" and "c" stay undoable: undoing gives "b" then
		// "a", and the rename to "a" is gone.
		canvas.Cmd.Undo();
		canvas.Cmd.Undo();
		Assert.False(canvas.Cmd.CanUndo);
		Assert.Equal("a", canvas.Layers.GetLayerInfoName(1));

		canvas.Cmd.Redo();
		Assert.True(canvas.Cmd.CanRedo);
		// After the redo the name is "b" and "c" could still be redone; a new edit drops that
		// redo.
		canvas.Cmd.Layers.SetLayerInfoName(1, "d");
		Assert.False(canvas.Cmd.CanRedo);
		var undone = new List<Type[]>();
		canvas.Cmd.EvUndoExecutedWithType += (c, types) => undone.Add(types);
		canvas.Cmd.Undo();
		Assert.Equal("b", canvas.Layers.GetLayerInfoName(1));
		// Undoing "d" raises the event once, listing just the rename command's type.
		Assert.Equal([typeof(CanvasCommandSetLayerName)], Assert.Single(undone));

		// The steps of one gesture (one id) make one undo entry.
		using var one = mask(1, 1);
		canvas.Cmd.Marquee.SetMask(one, Point.Empty);
		var beforeMove = state(canvas);
		canvas.Cmd.Marquee.SetLocation(new Point(1, 0), "move");
		// Both moves share the id "move", so a single Undo below returns to the state before the
		// first.
		canvas.Cmd.Marquee.SetLocation(new Point(2, 0), "move");
		Assert.Equal(new Point(2, 0), canvas.Marquee.Location);
		canvas.Cmd.Undo();
		Assert.Equal(beforeMove, state(canvas));
	});
}
