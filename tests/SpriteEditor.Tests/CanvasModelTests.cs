/*
 * Tests the canvas model through its commands and selectors. They cover creating a canvas with
 * ModalNewCanvasAppService, nesting and moving layers, current and checked layers with their
 * events, and adding and removing frames and sprites. The last test checks how visible layers are
 * composed into the view texture. Each body runs on the GL thread via gl.Run, and every test
 * except the first builds its canvas through TestCanvas helpers.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Settings;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

[Collection("GL")]
public class CanvasModelTests
{
	readonly GLFixture gl;

	public CanvasModelTests(GLFixture gl)
	{
		this.gl = gl;
	}

	[Fact]
	public void NewCanvasHasItsSizePaletteAndOneLayer() => gl.Run(() =>
	{
		var settings = new EditorSettings();
		var registry = TestCanvas.Registry(settings);
		var service = new ModalNewCanvasAppService(settings, registry, new CanvasGenerator());
		// The arguments are canvas size, grid visibility and grid size, in that order, as the
		// tuple assert below matches.
		service.Execute(new Size(40, 30), true, new Size(8, 4));
		var canvas = registry.CurrentCanvas!;

		Assert.Equal((new Size(40, 30), new Size(8, 4), true), (canvas.Size, canvas.GridSize, canvas.GridVisible));
		// A new palette starts with transparent, black and white at indexes 0 to 2.
		Assert.Equal((BrabeniaColor.Transparent, BrabeniaColor.Black, BrabeniaColor.White), (canvas.Palette.GetRealColor(0), canvas.Palette.GetRealColor(1), canvas.Palette.GetRealColor(2)));
		Assert.Equal(1, canvas.Frames.Count);
		var root = canvas.LayerSelector.CurrentRoot!.Hash;
		var layer = Assert.Single(canvas.Layers.GetLayerHashes(root));
		Assert.Equal(layer, canvas.LayerSelector.GetCurrentLayer());
		Assert.True(canvas.LayerSelector.IsCurrentPaper());
		Assert.Equal(new Size(40, 30), canvas.ViewTexture.Size);
		// Execute also stores the size and grid visibility in the session settings.
		Assert.Equal((40, 30, true), (settings.Session.CanvasW, settings.Session.CanvasH, settings.Session.GridVisible));

		service.Execute(new Size(16, 16), false, new Size(8, 8));
		// A second Execute makes a new current canvas with a different Id.
		Assert.NotEqual(canvas.Id, registry.CurrentCanvas!.Id);
		Assert.Equal(new Size(16, 16), registry.CurrentCanvas.Size);

		// A canvas without pixels is not made, and the remembered size stays.
		service.Execute(new Size(0, 16), false, new Size(8, 8));
		Assert.Equal(new Size(16, 16), registry.CurrentCanvas.Size);
		// 16 is the width of the previous canvas, which is still in the settings.
		Assert.Equal(16, settings.Session.CanvasW);
	});

	[Fact]
	public void LayersAndFoldersNestAndReorder() => gl.Run(() =>
	{
		var canvas = TestCanvas.New(8, 8);
		var root = canvas.LayerSelector.CurrentRoot!;
		var first = root.CurrentLayer;
		var paper = canvas.Cmd.Layers.CreateNewPaperLayer();
		var folder = canvas.Cmd.Layers.CreateNewFolderLayer();
		// Each created layer lands above the previous one, so the list, read from the top, is
		// folder, paper, first.
		Assert.Equal([folder, paper, first], canvas.Layers.GetLayerHashes(root.Hash));
		Assert.True(canvas.Layers.IsFolder(folder));

		// The current layer moves: into the folder, then out to the bottom of the root.
		root.SetCurrentLayer(paper);
		// MoveLayers moves the current layer to the given parent and position; (folder, 0) makes
		// paper the folder's first child, at depth 1.
		canvas.Cmd.Layers.MoveLayers(folder, 0);
		Assert.Equal(folder, canvas.Layers.GetLayerInfoAddress(paper).ParentID);
		Assert.Equal(1, canvas.Layers.GetLayerInfoDepth(paper));
		Assert.Equal([paper], canvas.Layers.GetLayerChildrenHashes(folder));

		canvas.Layers.SetLayerInfoFolderIsOpen(folder, false);
		// A closed folder hides its children from the shown list, and reopening brings them back.
		Assert.Equal([folder, first], canvas.Layers.GetLayerHashesShownOnList(root.Hash));
		canvas.Layers.SetLayerInfoFolderIsOpen(folder, true);
		Assert.Equal([folder, paper, first], canvas.Layers.GetLayerHashesShownOnList(root.Hash));

		// Position 2 under the root puts paper after folder and first, the bottom of three, which
		// leaves the folder empty.
		canvas.Cmd.Layers.MoveLayers(root.Hash, 2);
		Assert.Equal([folder, first, paper], canvas.Layers.GetLayerHashes(root.Hash));
		Assert.Empty(canvas.Layers.GetLayerChildrenHashes(folder));
	});

	[Fact]
	public void CurrentAndCheckedLayersFollowSelection() => gl.Run(() =>
	{
		var canvas = TestCanvas.New(8, 8);
		var root = canvas.LayerSelector.CurrentRoot!;
		var bottom = root.CurrentLayer;
		var folder = canvas.Cmd.Layers.CreateNewFolderLayer();
		root.SetCurrentLayer(folder);
		// With the folder current, the new paper is created inside it.
		var inner = canvas.Cmd.Layers.CreateNewPaperLayer();
		Assert.Equal(folder, canvas.Layers.GetLayerInfoAddress(inner).ParentID);

		int currentEvents = 0;
		// Holds the last set the checked event reported.
		IReadOnlySet<int>? checkedSeen = null;
		canvas.LayerSelector.EvCurrentLayerInCurrentRootChanged += (c, layer) => currentEvents++;
		canvas.LayerSelector.EvCheckedLayersInCurrentRootChanged += (c, set) => checkedSeen = set;

		root.SetCurrentLayer(bottom);
		root.SetCheckedLayers(new[] { folder });
		// One current-layer change since subscribing gives exactly one event.
		Assert.Equal(1, currentEvents);
		Assert.Equal([folder], checkedSeen);
		Assert.True(root.IsCurrentOrChecked(folder));
		Assert.False(root.IsCurrentOrChecked(inner));
		// A checked folder brings its papers with it.
		Assert.Equal(new[] { bottom, folder, inner }.OrderBy(x => x), root.GetCheckedLayerHashesIncludingInCheckedFolders(true).OrderBy(x => x));
		// The true call above includes bottom, which is current but not checked; this false call
		// leaves bottom out and returns only the folder, not its contents.
		Assert.Equal(new[] { folder }, root.GetCheckedLayerHashesExceptInsideCheckedFolders(false));

		root.SetCurrentLayer(folder);
		root.ClearCheckedLayers();
		// A folder as the current layer is not a paper.
		Assert.False(canvas.LayerSelector.IsCurrentPaper());
		// Clearing raised the checked event with an empty set.
		Assert.Empty(checkedSeen!);

		// Deleting the current layer selects the one that takes its place.
		canvas.Cmd.Layers.Delete();
		Assert.False(canvas.Layers.ContainsLayer(inner));
		// Deleting the folder removes its paper too, and bottom, the only layer left, becomes
		// current.
		Assert.Equal(bottom, root.CurrentLayer);
	});

	[Fact]
	public void FramesAndSpritesAreAddedSelectedAndRemoved() => gl.Run(() =>
	{
		var canvas = TestCanvas.New(32, 16);
		var firstFrame = canvas.FrameSelector.CurrentFrame;
		// CreateFrame gives the new frame its own root layer, as the next asserts show.
		var second = canvas.Cmd.Frames.CreateFrame();
		Assert.Equal(2, canvas.Frames.Count);
		Assert.Equal([firstFrame, second], canvas.Frames.GetFrameHashes());
		Assert.NotEqual(canvas.Frames.GetFrameInfoRootLayerID(firstFrame), canvas.Frames.GetFrameInfoRootLayerID(second));

		canvas.FrameSelector.SetCurrentFrame(second);
		Assert.Equal(1, canvas.FrameSelector.CurrentIndex);
		// Selecting a frame also switches the current root to that frame's root.
		Assert.Equal(canvas.Frames.GetFrameInfoRootLayerID(second), canvas.LayerSelector.CurrentRoot!.Hash);
		canvas.Cmd.Frames.Delete();
		Assert.Equal([firstFrame], canvas.Frames.GetFrameHashes());
		Assert.Equal(firstFrame, canvas.FrameSelector.CurrentFrame);
		// The last remaining frame cannot be deleted.
		Assert.False(canvas.FrameSelector.CanDelete());

		canvas.Cmd.SpriteFrames.SetFirstSprite(new Size(8, 8), new CanvasSpriteFrame { Location = new Point(0, 0) });
		canvas.SpriteFrameSelector.SetCurrentByIndex(0);
		canvas.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(8, 0) });
		canvas.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(16, 8) });
		Assert.Equal(3, canvas.SpriteFrames.Count);
		// After two adds, index 2 is current, which is the sprite added last.
		Assert.Equal(2, canvas.SpriteFrameSelector.CurrentIndex);
		// Added sprites take the 8x8 size fixed by the first sprite.
		Assert.Equal(new Rectangle(16, 8, 8, 8), canvas.SpriteFrames.GetSpriteRectByIndex(2));
		Assert.Equal(canvas.LayerSelector.CurrentRoot.Hash, canvas.SpriteFrames.GetSpriteBindingRootLayerIdByIndex(2));

		canvas.SpriteFrameSelector.SetCurrentByIndex(1);
		canvas.Cmd.SpriteFrames.DeleteSprite();
		Assert.Equal(2, canvas.SpriteFrames.Count);
		// Deleting sprite 1 moves the sprite at (16,8) down to index 1.
		Assert.Equal(new Point(16, 8), canvas.SpriteFrames.GetSpriteRectByIndex(1).Location);
	});

	[Fact]
	public void ViewTextureComposesVisibleLayers() => gl.Run(() =>
	{
		var med = TestCanvas.Data(4);
		var half = TestCanvas.Paper(1, 0, 2, 2, 0, 2);
		half.Alpha = 0.5f;
		var multiply = TestCanvas.Paper(2, 0, 3, 0, 0, 0);
		multiply.BlendMode = BlendMode.Multiply;
		var clipped = TestCanvas.Paper(3, 0, 0, 2, 2, 2);
		clipped.IsClipping = true;
		med.Layers.AddRange([half, multiply, clipped, TestCanvas.Paper(4, 0, 1, 1, 0, 0)]);
		var canvas = TestCanvas.Open(med);

		// Bottom red, blue clipped to it, grey multiplied, blue at half alpha on top.
		Assert.Equal("#FF400080 #FF0000FF #00000000 #800000FF", TestCanvas.Row(canvas.ViewTexture));
		// Hiding layer 1, the half-alpha paper, changes the first pixel and leaves the last one
		// transparent.
		canvas.Layers.SetLayerInfoVisible(1, false);
		// Refresh recomposes the view texture before it is read again.
		canvas.Refresh();
		Assert.Equal("#FF800000 #FF0000FF #00000000 #00000000", TestCanvas.Row(canvas.ViewTexture));
	});
}
