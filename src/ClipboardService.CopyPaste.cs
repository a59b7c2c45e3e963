using System.Linq;
using SpriteEditor.Infrastructure;
using InfraClipboardContentType = SpriteEditor.Infrastructure.ClipboardContentType;

namespace SpriteEditor;

/// <summary>
/// The clipboard as the editor's commands see it: copies layers, selections, colours, frames and
/// sprites as the editor's binary data (beside a plain image where there is one), reads them back
/// as copy objects, and builds new canvases from what the clipboard holds.
/// </summary>
partial class ClipboardService
{
	/// <summary>
	/// Raised when the clipboard content may have changed, and once when it is first ready.
	/// </summary>
	public event Action EvContentChanged = () => { };

	private IClipboard? system;
	private CanvasGenerator? generator;

	public ClipboardService(IClipboard clipboard, CanvasGenerator generator) : this()
	{
		this.system = clipboard;
		this.generator = generator;
		clipboard.EvInitialized += () => this.EvContentChanged();
		clipboard.EvChanged += () => this.EvContentChanged();
	}

	private IClipboard systemClipboard => this.system ?? throw new SqException(SqExceptionID.NotSupported);

	public bool ContainsImage => this.systemClipboard.Contains(InfraClipboardContentType.Image);
	public bool ContainsLayers => this.systemClipboard.Contains(InfraClipboardContentType.Layers);
	public bool ContainsColors => this.systemClipboard.Contains(InfraClipboardContentType.Colors);
	public bool ContainsFrames => this.systemClipboard.Contains(InfraClipboardContentType.Frames);
	public bool ContainsSprites => this.systemClipboard.Contains(InfraClipboardContentType.Sprites);

	/// <summary>
	/// The selected pixels of the current layer (or of the layers under the floating selection).
	/// </summary>
	public void CopyMarquee(ICanvas canvas)
	{
		using var med = IntermediateDataGenerator.Generate_ForLayerCopy(canvas, false);
		this.write(InfraClipboardContentType.Layers, med);
	}

	public void CopyLayers(ICanvas canvas)
	{
		using var med = IntermediateDataGenerator.Generate_ForLayerCopy(canvas, true);
		this.write(InfraClipboardContentType.Layers, med);
	}

	public void CopyColors(ICanvas canvas)
	{
		using var med = IntermediateDataGenerator.Generate_ForPaletteCopy(canvas);
		this.write(InfraClipboardContentType.Colors, med);
	}

	public void CopyFrames(ICanvas canvas)
	{
		using var med = IntermediateDataGenerator.Generate_ForFrameCopy(canvas);
		this.write(InfraClipboardContentType.Frames, med);
	}

	public void CopySprites(ICanvas canvas)
	{
		using var med = IntermediateDataGenerator.Generate_ForSpriteCopy(canvas);
		this.write(InfraClipboardContentType.Sprites, med);
	}

	/// <summary>
	/// Each Paste reads the clipboard and returns null when it holds nothing usable of that kind.
	/// </summary>
	public LayerCopyObject? PasteLayers()
	{
		using var med = this.read(InfraClipboardContentType.Layers);
		return med != null ? LayerCopyObjectGenerator.Generate(med) : null;
	}

	/// <summary>
	/// A plain image from the clipboard, as one paper to paste.
	/// </summary>
	public LayerCopyObject? PasteImages()
	{
		using var med = this.readImage();
		return LayerCopyObjectGenerator.Generate(med);
	}

	public PaletteCopyObject? PasteColors()
	{
		using var med = this.read(InfraClipboardContentType.Colors);
		return med != null ? PaletteCopyObjectGenerator.Generate(med) : null;
	}

	public FrameCopyObject? PasteFrames()
	{
		using var med = this.read(InfraClipboardContentType.Frames);
		return med != null ? FrameCopyObjectGenerator.Generate(med) : null;
	}

	public SpriteCopyObject? PasteSprites()
	{
		using var med = this.read(InfraClipboardContentType.Sprites);
		return med != null ? SpriteCopyObjectGenerator.Generate(med) : null;
	}

	/// <summary>
	/// A new canvas holding the copied frames; null when the clipboard holds none.
	/// </summary>
	public ICanvas? CreateCanvasFromFrames()
	{
		using var med = this.read(InfraClipboardContentType.Frames);
		if (med == null || med.Frames.Count == 0) return null;
		med.FormatType = IntermediateDataFormatType.Canvas;
		med.AnimationType = CanvasAnimationType.Frame;
		return this.generate(med);
	}

	/// <summary>
	/// A new canvas holding the copied layers. A copied selection gives a canvas the size of the
	/// selection, with the pixels moved to its top left.
	/// </summary>
	public ICanvas? CreateCanvasFromLayers()
	{
		using var med = this.read(InfraClipboardContentType.Layers);
		if (med == null || med.GetRoots().Length == 0) return null;
		if (med.Marquee != null)
		{
			var offset = med.Marquee.Location;
			foreach (var layer in med.Layers)
			{
				layer.Location = new Point(layer.Location.X - offset.X, layer.Location.Y - offset.Y);
			}
			med.Size = med.Marquee.Size;
			med.Marquee = null;
		}
		med.FormatType = IntermediateDataFormatType.Canvas;
		med.AnimationType = CanvasAnimationType.None;
		med.Frames.Clear();
		med.Sprites = new IntermediateDataSpriteContainer();
		return this.generate(med);
	}

	/// <summary>
	/// A new canvas from the clipboard image, its colours reduced to a palette.
	/// </summary>
	public ICanvas? CreateCanvasFromImage()
	{
		using var med = this.readImage();
		return this.generate(med);
	}

	private ICanvas? generate(IntermediateData med)
	{
		if (this.generator == null) throw new SqException(SqExceptionID.NotSupported);
		return this.generator.Generate(med);
	}

	/// <summary>
	/// Encodes the data as one byte array; layers and frames also go as a plain image.
	/// </summary>
	private void write(InfraClipboardContentType type, IntermediateData med)
	{
		var fragments = CanvasBinaryEncoder.Encode(med);
		if (fragments == null) return;
		var bytes = fragments.SelectMany(x => x).ToArray();
		var image = med.Image?.Image;
		if (image != null)
		{
			this.systemClipboard.Write(type, bytes, image);
		}
		else
		{
			this.systemClipboard.Write(type, bytes);
		}
	}

	/// <summary>
	/// The decoded clipboard data of one kind; null when it is absent or not readable.
	/// </summary>
	private IntermediateData? read(InfraClipboardContentType type)
	{
		if (!this.systemClipboard.Contains(type)) return null;
		return CanvasBinaryDecoder.Decode(this.systemClipboard.Read(type)).IntermediateData;
	}

	private IntermediateData readImage()
	{
		var image = this.systemClipboard.ReadImage();
		try
		{
			return IntermediateDataGenerator.Generate_FromImage(image);
		}
		finally
		{
			(image as IDisposable)?.Dispose();
		}
	}
}
