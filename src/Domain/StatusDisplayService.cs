using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;

namespace SpriteEditor.Domain;

/// <summary>
/// The contents of the status bar. EditInfo, on the left, describes what is under the pointer or
/// being edited; CanvasInfo, on the right, describes the main canvas. Every change replaces a whole
/// container and raises EvDataChanged.
/// </summary>
internal class StatusDisplayService {
    private readonly ReadOnlyCanvasSlot slot;

    public StatusDisplayItemContainer EditInfo { get; private set; } = new( [] );
    public StatusDisplayItemContainer CanvasInfo { get; private set; } = new( [] );

    public event Action? EvDataChanged;

    public StatusDisplayService( CanvasRegistry registry ) {
        slot = registry.GetMainCanvasSlot();
        slot.EvChanged += updateCanvasInfo;
        slot.EvEmptied += updateCanvasInfo;
        slot.EvResized += updateCanvasInfo;
        slot.EvViewScaleChanged += updateCanvasInfo;
        updateCanvasInfo();
    }

    //--------Edit info--------

    public void ClearEditInfo() => setEditInfo( [] );

    public void SetEditInfoCursor( Point canvasPx ) => setEditInfo( [cursor( canvasPx )] );

    public void SetEditInfoRect( Point canvasPx, Rectangle rect ) =>
        setEditInfo( [cursor( canvasPx ), new StatusDisplayItemIconText( StatusDisplayIconType.Size, $"{rect.Width} x {rect.Height}" )] );

    /// <summary>
    /// The pointer, the picked index and its colour, and a note when only the current layer was
    /// read.
    /// </summary>
    public void SetEditInfoEyedropper( Point canvasPx, int index, BrabeniaColor color, bool referCurrentLayerOnly ) {
        var items = new List<IStatusDisplayItem> { cursor( canvasPx ) };
        items.AddRange( paletteItem( index, color ) );
        if( referCurrentLayerOnly ) items.Add( new StatusDisplayItemText( Text.StatusBar_ReferCurrentOnly ) );
        setEditInfo( items.ToArray() );
    }

    /// <summary>
    /// A palette entry under the pointer in the palette list.
    /// </summary>
    public void SetEditInfoPaletteItem( int index, BrabeniaColor color ) => setEditInfo( paletteItem( index, color ) );

    /// <summary>
    /// A colour under the pointer in the colour picker.
    /// </summary>
    public void SetEditInfoColor( BrabeniaColor color ) => setEditInfo( [colorItem( color )] );

    //--------Private--------

    private void setEditInfo( IStatusDisplayItem[] items ) {
        EditInfo = new StatusDisplayItemContainer( items );
        EvDataChanged?.Invoke();
    }

    /// <summary>
    /// The canvas size and the zoom, or nothing without a canvas.
    /// </summary>
    private void updateCanvasInfo() {
        var canvas = slot.Canvas;
        if( canvas != null ) {
            CanvasInfo = new StatusDisplayItemContainer( [
                new StatusDisplayItemIconText( StatusDisplayIconType.Canvas, $"{canvas.Size.Width} x {canvas.Size.Height}" ),
                new StatusDisplayItemText( $"{Nztk.RoundI( canvas.ViewScale * 100 )}%" ),
            ] );
        } else {
            CanvasInfo = new StatusDisplayItemContainer( [] );
        }
        EvDataChanged?.Invoke();
    }

    private static IStatusDisplayItem cursor( Point pt ) => new StatusDisplayItemIconText( StatusDisplayIconType.Cursor, $"{pt.X}, {pt.Y}" );

    /// <summary>
    /// Index 0 is the transparent colour and is labelled so; any other index shows its colour
    /// with its opacity.
    /// </summary>
    private static IStatusDisplayItem[] paletteItem( int index, BrabeniaColor color ) {
        var itemIndex = new StatusDisplayItemText( $"{Text.StatusBar_PaletteIndex} {index}" );
        if( index == 0 ) return [itemIndex, new StatusDisplayItemColorText( color, false, Text.StatusBar_Transparent )];
        return [itemIndex, colorItem( color )];
    }

    /// <summary>
    /// The opacity is given in percent after its label, e.g. alpha 128 gives "Opacity 50%".
    /// </summary>
    private static IStatusDisplayItem colorItem( BrabeniaColor color ) =>
        new StatusDisplayItemColorText( color, true, $"{Text.StatusBar_Opacity} {Nztk.RoundI( color.A * 100 / 255f )}%" );
}
