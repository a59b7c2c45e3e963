/*
 * Round-trip tests for canvas files, PNG import and export, and the clipboard, each run on the
 * shared GL thread through gl.Run. Each test instance gets its own temporary directory: the
 * constructor creates it, Dispose deletes it with its contents, and file() builds paths inside it.
 * framedCanvas builds a three-frame canvas from intermediate data, and several tests use it as
 * their source. The save test compares its state after a round trip, and the clipboard tests copy
 * its layers, colours and frames into a second canvas. Truncated and altered bytes are checked
 * both through CanvasBinaryDecoder directly and through WindowsCanvasStorage.Load.
 */
using SpriteEditor.Application;
using SpriteEditor.Domain.Tool;
using SpriteEditor.Windows;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

/// <summary>
/// Joining the GL collection makes xUnit pass in the shared GLFixture and keeps these tests from
/// running in parallel with the other GL tests.
/// </summary>
[Collection("GL")]
public class CanvasFileTests : IDisposable
{
	/// <summary>
	/// Shared fixture whose Run executes each test body on the one thread where the GL context is
	/// current.
	/// </summary>
	readonly GLFixture gl;
	/// <summary>
	/// xUnit makes one instance per test, so each test gets a unique directory and tests share no
	/// files; the "N" format gives 32 hex digits without hyphens.
	/// </summary>
	readonly string directory = Path.Combine(Path.GetTempPath(), "canvas-files-" + Guid.NewGuid().ToString("N"));

	public CanvasFileTests(GLFixture gl)
	{
		this.gl = gl;
		// Created up front so that every path file() returns can be written before a test saves
		// into it.
		Directory.CreateDirectory(directory);
	}

	/// <summary>
	/// The recursive delete also removes the damaged copies that the refusal test writes.
	/// </summary>
	public void Dispose() => Directory.Delete(directory, true);

	/// <summary>
	/// Wraps a bare name as the FilePath type the storages take; FullPath turns it back into a
	/// string for System.IO and Bitmap calls.
	/// </summary>
	FilePath file(string name) => new(Path.Combine(directory, name));

	/// <summary>Three frames; the first holds a folder with two papers, the others one paper each.</summary>
	static ICanvas framedCanvas()
	{
		var med = TestCanvas.Data(4);
		med.AnimationType = CanvasAnimationType.Frame;
		// Folder ID 1 sits under root 0 and is stored closed; papers 2 and 3 name it as their
		// parent, so both live inside it in the first frame.
		med.Layers.Add(new IntermediateDataLayer { ID = 1, ParentID = 0, Name = "Body", LayerType = LayerType.Folder, FolderIsOpen = false });
		var ink = TestCanvas.Paper(2, 1, 2, 2, 0, 1);
		// A non-default alpha and blend mode on paper 2, so that both the file round trip and the
		// layer paste can show they are carried over (asserted as 0.5 and Multiply after pasting).
		ink.Alpha = 0.5f;
		ink.BlendMode = BlendMode.Multiply;
		// Paper 3's values reappear in the paste test as the bytes 1, 0, 3, 3.
		med.Layers.AddRange([ink, TestCanvas.Paper(3, 1, 1, 0, 3, 3)]);
		// An exact, partly transparent ARGB value at palette entry 5; the save test and the colour
		// paste both look for it.
		med.Palette[5] = BrabeniaColor.FromARGB(200, 1, 2, 3);
		// Root 0 is the root already in the data; roots 10 and 20 are new and leave room for their
		// paper at root + 1.
		foreach (var (root, name) in new[] { (0, "Idle"), (10, "Step"), (20, "Jump") })
		{
			if (root != 0)
			{
				// Each later frame needs its own top-level root (ParentID -1), because a frame
				// refers to its layers only through RootLayerID.
				med.Layers.Add(new IntermediateDataLayer { ID = root, ParentID = -1, LayerType = LayerType.Root });
				// (byte)(root / 10) is 1 for root 10 and 2 for root 20, so the Step and Jump
				// papers are built from different values.
				med.Layers.Add(TestCanvas.Paper(root + 1, root, (byte)(root / 10), 0, 0, 2));
			}
			// Frames are added in the order Idle, Step, Jump; the frame paste test expects the
			// names in this order.
			med.Frames.Add(new IntermediateDataFrame { Name = name, RootLayerID = root });
		}
		return TestCanvas.Open(med);
	}

	[Fact]
	public void CanvasSavesAndLoadsBackEqual() => gl.Run(() =>
	{
		var canvas = framedCanvas();
		var storage = new WindowsCanvasStorage();
		// Saves a real .spcv file, then loads it back through the same storage.
		storage.Save(canvas, file("walk.spcv"));

		// Load returns disposable intermediate data, not a canvas; CanvasGenerator turns it into a
		// canvas below.
		using var med = storage.Load(file("walk.spcv"));
		// A file saved just now carries the current format version.
		Assert.Equal(Formats.CanvasFormatVersion, med.FormatVersion);
		// Generate's result is nullable; the ! asserts that a canvas came back.
		var loaded = new CanvasGenerator().Generate(med)!;
		Assert.Equal(CanvasAnimationType.Frame, loaded.AnimationType);
		Assert.Equal(3, loaded.Frames.Count);
		// Equal TestCanvas.State values for the original and the reloaded canvas show the file
		// kept what State compares.
		Assert.Equal(TestCanvas.State(canvas), TestCanvas.State(loaded));
		Assert.Equal(BrabeniaColor.FromARGB(200, 1, 2, 3), loaded.Palette.GetRealColor(5));
	});

	[Fact]
	public void ForeignAndCutShortFilesAreRefused() => gl.Run(() =>
	{
		var storage = new WindowsCanvasStorage();
		storage.Save(TestCanvas.New(4, 2), file("a.spcv"));
		// The bytes of a small valid file, which the cases below truncate or alter.
		var bytes = File.ReadAllBytes(file("a.spcv").FullPath);

		// Decoding half a file reports corruption and gives no intermediate data at all.
		var cut = CanvasBinaryDecoder.Decode(bytes.Take(bytes.Length / 2).ToArray());
		Assert.True(cut.IsCorrupted);
		Assert.Null(cut.IntermediateData);
		File.WriteAllBytes(file("cut.spcv").FullPath, bytes.Take(bytes.Length / 2).ToArray());
		// Load on the same truncated bytes throws; ThrowsAny accepts any exception type.
		Assert.ThrowsAny<Exception>(() => storage.Load(file("cut.spcv")));

		var foreign = (byte[])bytes.Clone();
		// A changed first signature byte is reported as a different format (IsInvalidFormat), not
		// as corruption.
		foreign[0] = (byte)'X';
		var wrong = CanvasBinaryDecoder.Decode(foreign);
		Assert.True(wrong.IsInvalidFormat);
		Assert.False(wrong.IsCorrupted);
		File.WriteAllBytes(file("png-named.spcv").FullPath, foreign);
		Assert.ThrowsAny<Exception>(() => storage.Load(file("png-named.spcv")));

		// A newer format still loads, so opening can ask whether to go on: the major version
		// follows the 8-byte signature.
		var newer = (byte[])bytes.Clone();
		// The assert below equates this 1 with the current major + 1, which means the current
		// major version is 0.
		newer[8] = 1;
		File.WriteAllBytes(file("newer.spcv").FullPath, newer);
		using var med = storage.Load(file("newer.spcv"));
		Assert.Equal(Formats.CanvasFormatVersion.Major + 1, med.FormatVersion.Major);
		// The remaining bytes still decode, so the 4 by 2 size from the save is kept.
		Assert.Equal(new Size(4, 2), med.Size);
	});

	[Fact]
	public void PngOpensAsOnePaperAndSavesItsColours() => gl.Run(() =>
	{
		var green = Color.FromArgb(255, 10, 200, 30);
		var red = Color.FromArgb(255, 250, 0, 0);
		// A 3x1 bitmap: opaque green, fully transparent, opaque red.
		using (var bitmap = new Bitmap(3, 1))
		{
			bitmap.SetPixel(0, 0, green);
			bitmap.SetPixel(1, 0, Color.FromArgb(0, 0, 0, 0));
			bitmap.SetPixel(2, 0, red);
			bitmap.Save(file("in.png").FullPath);
		}

		var images = new WindowsImageStorage();
		// The PNG becomes intermediate data and then a canvas through the same generator that
		// loaded .spcv files use.
		using var med = IntermediateDataGenerator.Generate_FromImage(images.LoadAsImage(file("in.png")));
		var canvas = new CanvasGenerator().Generate(med)!;
		Assert.Equal(new Size(3, 1), canvas.Size);
		// Exactly one layer is not a root, so the image became a single paper; Assert.Single with
		// a predicate returns that layer.
		var paper = Assert.Single(canvas.Layers.GetAllLayerHashes(), x => !canvas.Layers.ContainsRootLayer(x));
		var indexes = Enumerable.Range(0, 3).Select(x => canvas.Layers.GetPixelByBaseImage(paper, new Point(x, 0))).ToArray();
		// The fully transparent pixel becomes index 0, and the opaque pixels get palette entries
		// that hold their exact colours.
		Assert.Equal(0, indexes[1]);
		Assert.Equal(BrabeniaColor.FromColor(green), canvas.Palette.GetRealColor(indexes[0]));
		Assert.Equal(BrabeniaColor.FromColor(red), canvas.Palette.GetRealColor(indexes[2]));

		// An image of more colours than a palette holds gets the nearest palette colours.
		using (var bitmap = new Bitmap(32, 32))
		{
			// Pixel i sits at (i % 32, i / 32) with red and green stepping by 8 from 0 to 248 and
			// blue fixed at 128; for example, i = 33 is (1, 1) with colour (8, 8, 128).
			for (int i = 0; i < 1024; i++) bitmap.SetPixel(i % 32, i / 32, Color.FromArgb(255, i % 32 * 8, i / 32 * 8, 128));
			bitmap.Save(file("many.png").FullPath);
		}
		using var many = IntermediateDataGenerator.Generate_FromImage(images.LoadAsImage(file("many.png")));
		var reduced = new CanvasGenerator().Generate(many)!;
		// Collects the reduced palette's colours as a set, so each composed pixel can be checked
		// against it.
		var colours = reduced.Palette.GetRealColors().ToHashSet();
		var worst = 0;
		for (int i = 0; i < 1024; i++)
		{
			var c = reduced.ViewTexture.GetPixel(i % 32, i / 32);
			Assert.Contains(c, colours);
			// The error is the sum of the absolute R, G and B differences between the shown and
			// the source colour, and the worst over all pixels is kept.
			worst = Math.Max(worst, Math.Abs(c.R - i % 32 * 8) + Math.Abs(c.G - i / 32 * 8) + Math.Abs(c.B - 128));
		}
		// 24 allows, for example, an error of 8 in each of the three channels, which is one step
		// of the source grid.
		Assert.InRange(worst, 0, 24);

		// Saves the first 3x1 canvas with an upper-case extension.
		images.Save(canvas.ViewTexture, file("out.PNG"));
		using var saved = new Bitmap(file("out.PNG").FullPath);
		// Index 0 comes back as ARGB 0, and the other pixels come back as the exact original
		// colours.
		Assert.Equal(new[] { green.ToArgb(), 0, red.ToArgb() }, Enumerable.Range(0, 3).Select(x => saved.GetPixel(x, 0).ToArgb()));
	});

	[Fact]
	public void CopiedLayersAndColoursPasteThroughTheClipboard() => gl.Run(() =>
	{
		var source = framedCanvas();
		var root = source.LayerSelector.CurrentRoot!;
		// Layer 1 (the closed Body folder) becomes current with nothing checked, so the copy takes
		// the folder together with its two papers.
		root.SetCurrentLayer(1);
		root.ClearCheckedLayers();
		var clipboard = new ClipboardService(new WindowsClipboard(), new CanvasGenerator());
		clipboard.CopyLayers(source);
		Assert.True(clipboard.ContainsLayers);

		var target = TestCanvas.Open(TestCanvas.Data(4));
		target.Cmd.Layers.CreateNewPaperLayer();
		var paste = new PasteAppHelper(new CurrentTool());
		// The pasted value is nullable; the ! relies on the copy above having filled the
		// clipboard.
		paste.PasteLayers(target, clipboard.PasteLayers()!);
		var pasted = target.Layers.GetLayerHashes(target.LayerSelector.CurrentRoot!.Hash);
		// The pasted layers sit at the top of the target root in source order: the folder, then
		// its two papers.
		Assert.Equal(["Body", "P2", "P3"], pasted.Take(3).Select(target.Layers.GetLayerInfoName));
		Assert.Equal(pasted[0], target.LayerSelector.GetCurrentLayer());
		// Paper 2's alpha and blend mode survive the clipboard.
		Assert.Equal((0.5f, BlendMode.Multiply), (target.Layers.GetLayerInfoAlpha(pasted[1]), target.Layers.GetLayerInfoBlendMode(pasted[1])));
		using (var pixels = target.Layers.GetBaseTextureClone(pasted[2]))
		{
			// Paper 3's pixels are read back row by row without padding and match the values it
			// was built with.
			Assert.Equal(new byte[] { 1, 0, 3, 3 }, pixels.ToByteArray(true));
		}

		// Colours 4 and 5 of the source float over the target's palette until the selection ends.
		source.Cmd.Palette.SetMarquee([true, true], 4, "select");
		// Copying colours takes the place of the copied layers, as the next assert shows.
		clipboard.CopyColors(source);
		Assert.False(clipboard.ContainsLayers);
		paste.PasteColors(target, clipboard.PasteColors()!);
		Assert.True(target.Palette.Marquee.IsFloating);
		// While the marquee floats, the surface colour already shows the pasted value.
		Assert.Equal(BrabeniaColor.FromARGB(200, 1, 2, 3), target.Palette.GetSurfaceColor(5));
		target.Cmd.Palette.DisableMarquee();
		// Disabling the marquee writes the floating colours into the real palette, so entries 4
		// and 5 then match the source.
		Assert.Equal(source.Palette.GetRealColors().Skip(4).Take(2), target.Palette.GetRealColors().Skip(4).Take(2));
		Assert.Equal(BrabeniaColor.FromARGB(200, 1, 2, 3), target.Palette.GetRealColor(5));
	});

	[Fact]
	public void CopiedFramesPasteAfterTheCurrentOneOrMakeACanvas() => gl.Run(() =>
	{
		var source = framedCanvas();
		var frames = source.Frames.GetFrameHashes();
		// Jump (index 2) is current and Step (index 1) is checked, so both frames are copied.
		source.FrameSelector.SetCurrentFrame(frames[2]);
		source.FrameSelector.SetCheckedFrames([frames[1]]);
		var clipboard = new ClipboardService(new WindowsClipboard(), new CanvasGenerator());
		clipboard.CopyFrames(source);

		var target = framedCanvas();
		// The paste goes after index 0, so the copies take indexes 1 and 2, in front of the
		// target's own Step and Jump.
		target.FrameSelector.SetCurrentFrameIndex(0);
		new PasteAppHelper(new CurrentTool()).PasteFrames(target, clipboard.PasteFrames()!);
		var names = target.Frames.GetFrameHashes().Select(target.Frames.GetFrameInfoName);
		Assert.Equal(["Idle", "Step", "Jump", "Step", "Jump"], names);
		// The first pasted frame becomes current and the second is checked.
		Assert.Equal(1, target.FrameSelector.CurrentIndex);
		Assert.Equal([target.Frames.GetFrameIdByIndex(2)], target.FrameSelector.CheckedFrames);
		// The pasted Jump at index 2 shows the same pixels as the source Jump, compared as rows of
		// each frame root's view texture.
		Assert.Equal(TestCanvas.Row(source.Layers.GetViewTexture(source.Frames.GetFrameInfoRootLayerID(frames[2]))),
			TestCanvas.Row(target.Layers.GetViewTexture(target.Frames.GetFrameInfoRootLayerID(target.Frames.GetFrameIdByIndex(2)))));

		// Builds a new canvas from the copied frames only, in frame order, with the source
		// palette.
		var made = clipboard.CreateCanvasFromFrames()!;
		Assert.Equal(["Step", "Jump"], made.Frames.GetFrameHashes().Select(made.Frames.GetFrameInfoName));
		Assert.Equal(source.Palette.GetRealColors(), made.Palette.GetRealColors());
	});

	[Fact]
	public void CopiedSpritesPasteIntoAnotherCanvas() => gl.Run(() =>
	{
		var source = TestCanvas.New(32, 16);
		// The first sprite fixes the 8x8 size; the later sprites pass only their locations.
		source.Cmd.SpriteFrames.SetFirstSprite(new Size(8, 8), new CanvasSpriteFrame { Location = new Point(0, 0) });
		source.SpriteFrameSelector.SetCurrentByIndex(0);
		source.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(8, 0) });
		source.Cmd.SpriteFrames.AddSprite(new CanvasSpriteFrame { Location = new Point(16, 8) });
		source.SpriteFrameSelector.SetCurrentByIndex(1);
		// Sprite 1 is current and sprite 2 is checked, so those two are copied and sprite 0 is
		// not.
		source.SpriteFrameSelector.SetCheckedSpriteIndexes([2]);
		var clipboard = new ClipboardService(new WindowsClipboard(), new CanvasGenerator());
		clipboard.CopySprites(source);

		var target = TestCanvas.New(32, 16);
		new PasteAppHelper(new CurrentTool()).PasteSprites(target, clipboard.PasteSprites()!);
		// In a canvas without sprites, the copies keep their locations (8,0) and (16,8) and the
		// 8x8 size.
		Assert.Equal(new[] { new Rectangle(8, 0, 8, 8), new Rectangle(16, 8, 8, 8) }, Enumerable.Range(0, target.SpriteFrames.Count).Select(target.SpriteFrames.GetSpriteRectByIndex));
		// Each pasted sprite is bound to the target's current root.
		Assert.All(Enumerable.Range(0, 2), i => Assert.Equal(target.LayerSelector.CurrentRoot!.Hash, target.SpriteFrames.GetSpriteBindingRootLayerIdByIndex(i)));
	});
}
