using SpriteEditor.Application;
using SpriteEditor.Domain;
using SpriteEditor.Domain.Settings;
using static SpriteEditor.Base.Brabenia;

namespace SpriteEditor.Tests;

/// <summary>
/// Canvases made as the program makes them: the new-canvas service or the generator from canvas
/// data, registered in a registry. Call only on the GL thread.
/// </summary>
static class TestCanvas
{
	public static CanvasRegistry Registry(EditorSettings settings) => new(new CanvasSettingsProvider(settings));

	public static ICanvas New(int width, int height)
	{
		var settings = new EditorSettings();
		var registry = Registry(settings);
		new ModalNewCanvasAppService(settings, registry, new CanvasGenerator()).Execute(new Size(width, height), false, new Size(8, 8));
		return registry.CurrentCanvas!;
	}

	/// <summary>Canvas data one pixel high with the palette 0 clear, 1 red, 2 blue, 3 grey, rest black.</summary>
	public static IntermediateData Data(int width)
	{
		var med = new IntermediateData { Size = new Size(width, 1), FormatType = IntermediateDataFormatType.Canvas };
		for (int i = 0; i < 256; i++) med.Palette[i] = BrabeniaColor.FromARGB(255, 0, 0, 0);
		med.Palette[0] = BrabeniaColor.Transparent;
		med.Palette[1] = BrabeniaColor.FromARGB(255, 255, 0, 0);
		med.Palette[2] = BrabeniaColor.FromARGB(255, 0, 0, 255);
		med.Palette[3] = BrabeniaColor.FromARGB(255, 128, 128, 128);
		med.Layers.Add(new IntermediateDataLayer { ID = 0, ParentID = -1, LayerType = LayerType.Root });
		return med;
	}

	public static IntermediateDataLayer Paper(int id, int parent, params byte[] pixels) =>
		new() { ID = id, ParentID = parent, Name = "P" + id, LayerType = LayerType.Paper, PixelsSize = new Size(pixels.Length, 1), Pixels = pixels };

	public static ICanvas Open(IntermediateData med)
	{
		var canvas = new CanvasGenerator().Generate(med)!;
		Registry(new EditorSettings()).AddCanvas(canvas);
		return canvas;
	}

	public static string Row(IReadOnlyGLTexture32 texture) =>
		string.Join(" ", Enumerable.Range(0, texture.Size.Width).Select(x => texture.GetPixel(x, 0).ToString()));

	/// <summary>
	/// What an undo or a file must give back: per frame its layer tree (depth, kind, name, alpha,
	/// blend, clipping, lock, pixels), then the view, palette, marquee and sprites.
	/// </summary>
	public static string State(ICanvas canvas)
	{
		var s = new System.Text.StringBuilder();
		foreach (var frame in canvas.Frames.GetFrameHashes())
		{
			var root = canvas.Frames.GetFrameInfoRootLayerID(frame);
			s.Append($"[{canvas.Frames.GetFrameInfoName(frame)}]");
			foreach (var h in canvas.Layers.GetLayerHashes(root))
			{
				s.Append($"{canvas.Layers.GetLayerInfoDepth(h)}/{canvas.Layers.GetLayerInfoAddress(h).Index} {canvas.Layers.GetLayerInfoLayerType(h)} {canvas.Layers.GetLayerInfoName(h)} {canvas.Layers.GetLayerInfoAlpha(h)} {canvas.Layers.GetLayerInfoBlendMode(h)} {canvas.Layers.GetLayerInfoIsClipping(h)} {canvas.Layers.GetLayerInfoPaperIsTransparentLocked(h)}");
				if (!canvas.Layers.IsFolder(h))
				{
					using var pixels = canvas.Layers.GetBaseTextureClone(h);
					s.Append(" " + string.Join("", pixels.ToByteArray(true)));
				}
				s.Append("; ");
			}
		}
		canvas.Refresh();
		s.Append(Row(canvas.ViewTexture) + " ");
		s.Append(string.Join(",", canvas.Palette.GetRealColors().Take(8)));
		s.Append($" marquee {canvas.Marquee.Enabled} {(canvas.Marquee.Enabled ? canvas.Marquee.Bounds : Rectangle.Empty)}");
		s.Append(" palette marquee " + (canvas.Palette.Marquee.Enabled ? $"{canvas.Palette.Marquee.Location} {string.Join("", canvas.Palette.Marquee.Mask.Take(8).Select(x => x ? 1 : 0))}" : "off"));
		s.Append(" sprites " + string.Join(",", Enumerable.Range(0, canvas.SpriteFrames.Count).Select(canvas.SpriteFrames.GetSpriteRectByIndex)));
		return s.ToString();
	}
}
