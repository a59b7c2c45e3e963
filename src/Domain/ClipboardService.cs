using SpriteEditor.Infrastructure;

namespace SpriteEditor.Domain;

/// <summary>
/// Copies canvas content to the system clipboard and reads it back as copy objects. Each kind is
/// stored as the canvas binary format of its intermediate data; layers also carry a plain image so
/// that other applications can paste them.
/// </summary>
internal class ClipboardService {
    private readonly IClipboard clipboard;
    private readonly CanvasGenerator generator;

    /// <summary>
    /// Raised when the clipboard content changes, here or in another application.
    /// </summary>
    public event Action? EvContentChanged;

    public bool ContainsImage => clipboard.Contains( ClipboardContentType.Image );
    public bool ContainsLayers => clipboard.Contains( ClipboardContentType.Layers );
    public bool ContainsColors => clipboard.Contains( ClipboardContentType.Colors );
    public bool ContainsFrames => clipboard.Contains( ClipboardContentType.Frames );
    public bool ContainsSprites => clipboard.Contains( ClipboardContentType.Sprites );

    public ClipboardService( IClipboard clipboard, CanvasGenerator generator ) {
        this.clipboard = clipboard;
        this.generator = generator;
        clipboard.EvInitialized += () => EvContentChanged?.Invoke();
        clipboard.EvChanged += () => EvContentChanged?.Invoke();
    }

    //--------Copy--------

    /// <summary>
    /// The marquee is copied as layers, which a paste can turn back into a floating marquee.
    /// </summary>
    public void CopyMarquee( ICanvas canvas ) {
        using var med = IntermediateDataGenerator.Generate_ForLayerCopy( canvas, false );
        writeWithImage( ClipboardContentType.Layers, med );
    }

    public void CopyLayers( ICanvas canvas ) {
        using var med = IntermediateDataGenerator.Generate_ForLayerCopy( canvas, true );
        writeWithImage( ClipboardContentType.Layers, med );
    }

    public void CopyColors( ICanvas canvas ) {
        using var med = IntermediateDataGenerator.Generate_ForPaletteCopy( canvas );
        write( ClipboardContentType.Colors, med );
    }

    public void CopyFrames( ICanvas canvas ) {
        using var med = IntermediateDataGenerator.Generate_ForFrameCopy( canvas );
        write( ClipboardContentType.Frames, med );
    }

    public void CopySprites( ICanvas canvas ) {
        using var med = IntermediateDataGenerator.Generate_ForSpriteCopy( canvas );
        write( ClipboardContentType.Sprites, med );
    }

    //--------Paste--------

    public LayerCopyObject PasteLayers() {
        using var med = read( ClipboardContentType.Layers );
        return LayerCopyObjectGenerator.Generate( med );
    }

    /// <summary>
    /// An image from another application is pasted like a single copied layer.
    /// </summary>
    public LayerCopyObject PasteImages() {
        using var med = IntermediateDataGenerator.Generate_FromImage( clipboard.ReadImage() );
        return LayerCopyObjectGenerator.Generate( med );
    }

    public PaletteCopyObject PasteColors() {
        using var med = read( ClipboardContentType.Colors );
        return PaletteCopyObjectGenerator.Generate( med );
    }

    public FrameCopyObject PasteFrames() {
        using var med = read( ClipboardContentType.Frames );
        return FrameCopyObjectGenerator.Generate( med );
    }

    public SpriteCopyObject PasteSprites() {
        using var med = read( ClipboardContentType.Sprites );
        return SpriteCopyObjectGenerator.Generate( med );
    }

    //--------New canvas--------

    /// <summary>
    /// These return null when the clipboard data cannot be read or turned into a canvas.
    /// </summary>
    public ICanvas? CreateCanvasFromFrames() => createCanvas( () => read( ClipboardContentType.Frames ) );
    public ICanvas? CreateCanvasFromLayers() => createCanvas( () => read( ClipboardContentType.Layers ) );
    public ICanvas? CreateCanvasFromImage() => createCanvas( () => IntermediateDataGenerator.Generate_FromImage( clipboard.ReadImage() ) );

    //--------Private--------

    private ICanvas? createCanvas( Func<IntermediateData?> readData ) {
        try {
            using var med = readData();
            return med != null ? generator.Generate( med ) : null;
        } catch {
            return null;
        }
    }

    private void write( ClipboardContentType type, IntermediateData med ) {
        clipboard.Write( type, encode( med ) );
    }

    private void writeWithImage( ClipboardContentType type, IntermediateData med ) {
        var image = med.Image?.Image;
        if( image != null ) {
            clipboard.Write( type, encode( med ), image );
        } else {
            clipboard.Write( type, encode( med ) );
        }
    }

    /// <summary>
    /// The encoder yields the format in fragments; the clipboard keeps them as one array.
    /// </summary>
    private static byte[] encode( IntermediateData med ) {
        var fragments = CanvasBinaryEncoder.Encode( med );
        return fragments.SelectMany( x => x ).ToArray();
    }

    /// <summary>
    /// Null when the bytes are not a readable canvas binary.
    /// </summary>
    private IntermediateData? read( ClipboardContentType type ) {
        var result = CanvasBinaryDecoder.Decode( clipboard.Read( type ) );
        if( result.IsInvalidFormat || result.IsCorrupted ) return null;
        return result.IntermediateData;
    }
}
