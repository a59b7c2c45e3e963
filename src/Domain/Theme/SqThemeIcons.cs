/*
 * Cuts fifty-three 24 by 24 images out of the src.Icon sheet and keeps each as a privately owned
 * GuiImage32. Callers see each image only through a matching property typed as
 * IReadOnlyGuiImage32. The constructor assigns every field by cell rectangle, and Dispose later
 * releases each field exactly once, so the object owns every image it hands out for its whole
 * life. Adding an icon means editing four places in step: the field, its property, its Clone call
 * and its Dispose call. Row 0 of the same sheet is shared with SqThemeComponents, so cells there
 * must not be reassigned without checking both files.
 */
namespace SpriteEditor.Domain.Theme;

internal class SqThemeIcons : IDisposable
{
    /// <summary>
    /// Each field holds one image cut by the constructor and is not reassigned anywhere in this
    /// class. Because the constructor sets all of them before returning, Dispose can call every
    /// field without a null check.
    /// </summary>
    GuiImage32 iconNew             ;
    GuiImage32 iconOpen            ;
    GuiImage32 iconSave            ;
    GuiImage32 iconUndo            ;
    GuiImage32 iconRedo            ;
    GuiImage32 iconGridVisible     ;
    GuiImage32 iconGridSnap        ;
    GuiImage32 iconGrisSize        ;
    GuiImage32 iconCursor          ;
    GuiImage32 iconRectSize        ;
    GuiImage32 iconCanvas          ;
    GuiImage32 iconZoomIn          ;
    GuiImage32 iconZoomOut         ;
    GuiImage32 iconPen             ;
    GuiImage32 iconDrawLine        ;
    GuiImage32 iconDrawRect        ;
    GuiImage32 iconBucket          ;
    GuiImage32 iconRectMarquee     ;
    GuiImage32 iconEyedropper      ;
    GuiImage32 iconDrawEllipse     ;
    GuiImage32 iconHand            ;
    GuiImage32 iconZoom            ;
    GuiImage32 iconMagicWand       ;
    GuiImage32 iconMove            ;
    GuiImage32 iconEraser          ;
    GuiImage32 iconMarqueePen      ;
    GuiImage32 iconFillRect        ;
    GuiImage32 iconFillEllipse     ;
    GuiImage32 iconPaletteCursor   ;
    GuiImage32 iconPaletteMarqueeSlide;
    GuiImage32 iconPaletteMarqueeFloat;
    GuiImage32 iconNewLayer        ;
    GuiImage32 iconNewFolder       ;
    GuiImage32 iconDeleteLayers    ;
    GuiImage32 iconMergeDown       ;
    GuiImage32 iconLockTransparent ;
    GuiImage32 iconClipping        ;
    GuiImage32 iconVisible         ;
    GuiImage32 iconInvisible       ;
    GuiImage32 iconFolderClosed    ;
    GuiImage32 iconFolderOpen      ;
    GuiImage32 iconPaper           ;
    GuiImage32 iconNewFrame        ;
    GuiImage32 iconDeleteFrames    ;
    GuiImage32 iconOnionskin       ;
    GuiImage32 iconAddSprite       ;
    GuiImage32 iconDeleteSprites   ;
    GuiImage32 iconPlay            ;
    GuiImage32 iconPause           ;
    GuiImage32 iconSpritePlayer    ;
    GuiImage32 iconKebab           ;
    GuiImage32 iconSelected        ; 
    GuiImage32 iconLinked          ; 
    
    /// <summary>
    /// Each property returns its field typed as IReadOnlyGuiImage32, so callers can draw the image
    /// but cannot change it through this type. The instance they receive is the same one Dispose
    /// releases, so callers should not keep it past this object's Dispose.
    /// </summary>
    public IReadOnlyGuiImage32 New              => iconNew             ; 
    public IReadOnlyGuiImage32 Open             => iconOpen            ; 
    public IReadOnlyGuiImage32 Save             => iconSave            ; 
    public IReadOnlyGuiImage32 Undo             => iconUndo            ; 
    public IReadOnlyGuiImage32 Redo             => iconRedo            ; 
    public IReadOnlyGuiImage32 GridVisible      => iconGridVisible     ; 
    public IReadOnlyGuiImage32 GridSnap         => iconGridSnap        ; 
    public IReadOnlyGuiImage32 GrisSize         => iconGrisSize        ; 
    public IReadOnlyGuiImage32 Cursor           => iconCursor          ; 
    public IReadOnlyGuiImage32 RectSize         => iconRectSize        ; 
    public IReadOnlyGuiImage32 Canvas           => iconCanvas          ; 
    public IReadOnlyGuiImage32 ZoomIn           => iconZoomIn          ; 
    public IReadOnlyGuiImage32 ZoomOut          => iconZoomOut         ; 
    public IReadOnlyGuiImage32 Pen              => iconPen             ; 
    public IReadOnlyGuiImage32 DrawLine         => iconDrawLine        ; 
    public IReadOnlyGuiImage32 DrawRect         => iconDrawRect        ; 
    public IReadOnlyGuiImage32 Bucket           => iconBucket          ; 
    public IReadOnlyGuiImage32 RectMarquee      => iconRectMarquee     ; 
    public IReadOnlyGuiImage32 Eyedropper       => iconEyedropper      ; 
    public IReadOnlyGuiImage32 DrawEllipse      => iconDrawEllipse     ; 
    public IReadOnlyGuiImage32 Hand             => iconHand            ; 
    public IReadOnlyGuiImage32 Zoom             => iconZoom            ; 
    public IReadOnlyGuiImage32 MagicWand        => iconMagicWand       ; 
    public IReadOnlyGuiImage32 Move             => iconMove            ; 
    public IReadOnlyGuiImage32 Eraser           => iconEraser          ; 
    public IReadOnlyGuiImage32 MarqueePen       => iconMarqueePen      ; 
    public IReadOnlyGuiImage32 FillRect         => iconFillRect        ; 
    public IReadOnlyGuiImage32 FillEllipse      => iconFillEllipse     ; 
    public IReadOnlyGuiImage32 PaletteCursor    => iconPaletteCursor   ; 
    public IReadOnlyGuiImage32 PaletteMarqueeSlide => iconPaletteMarqueeSlide; 
    public IReadOnlyGuiImage32 PaletteMarqueeFloat => iconPaletteMarqueeFloat; 
    public IReadOnlyGuiImage32 NewLayer         => iconNewLayer        ; 
    public IReadOnlyGuiImage32 NewFolder        => iconNewFolder       ; 
    public IReadOnlyGuiImage32 DeleteLayers     => iconDeleteLayers    ; 
    public IReadOnlyGuiImage32 MergeDown        => iconMergeDown       ; 
    public IReadOnlyGuiImage32 LockTransparent  => iconLockTransparent ; 
    public IReadOnlyGuiImage32 Clipping         => iconClipping        ;
    public IReadOnlyGuiImage32 Visible          => iconVisible         ; 
    public IReadOnlyGuiImage32 Invisible        => iconInvisible       ; 
    public IReadOnlyGuiImage32 FolderClosed     => iconFolderClosed    ; 
    public IReadOnlyGuiImage32 FolderOpen       => iconFolderOpen      ;
    public IReadOnlyGuiImage32 Paper            => iconPaper           ;
    public IReadOnlyGuiImage32 NewFrame         => iconNewFrame        ; 
    public IReadOnlyGuiImage32 DeleteFrames     => iconDeleteFrames    ;
    public IReadOnlyGuiImage32 Onionskin        => iconOnionskin       ;
    public IReadOnlyGuiImage32 AddSprite        => iconAddSprite       ; 
    public IReadOnlyGuiImage32 DeleteSprites    => iconDeleteSprites   ;
    public IReadOnlyGuiImage32 Play             => iconPlay            ; 
    public IReadOnlyGuiImage32 Pause            => iconPause           ;
    public IReadOnlyGuiImage32 SpritePlayer     => iconSpritePlayer    ;
    public IReadOnlyGuiImage32 Kebab            => iconKebab           ;
    public IReadOnlyGuiImage32 Selected         => iconSelected        ; 
    public IReadOnlyGuiImage32 Linked           => iconLinked          ; 
    
    /// <summary>
    /// Every rectangle is 24 by 24 with both coordinates multiples of 24, so a cell's column is x /
    /// 24 and its row is y / 24. For example, (240, 168) is column 10 of row 7. This constructor
    /// reads rows 1 to 8 and only column 0 of row 0; SqThemeComponents reads columns 1 to 5 of row
    /// 0 from the same sheet.
    /// </summary>
    public SqThemeIcons(SqThemeSource src)
    {
        // Define icons
        iconNew              = src.Icon.Clone(new Rectangle(  0, 168, 24, 24));
        iconOpen             = src.Icon.Clone(new Rectangle( 24, 168, 24, 24));
        iconSave             = src.Icon.Clone(new Rectangle( 48, 168, 24, 24));
        iconUndo             = src.Icon.Clone(new Rectangle( 72, 168, 24, 24));
        iconRedo             = src.Icon.Clone(new Rectangle( 96, 168, 24, 24));
        iconGridVisible      = src.Icon.Clone(new Rectangle(120, 168, 24, 24));
        iconGridSnap         = src.Icon.Clone(new Rectangle(144, 168, 24, 24));
        iconGrisSize         = src.Icon.Clone(new Rectangle(168, 168, 24, 24));
        // Cursor and RectSize are columns 0 and 1 of row 6, the only cells read from that row.
        iconCursor           = src.Icon.Clone(new Rectangle(  0, 144, 24, 24));
        iconRectSize         = src.Icon.Clone(new Rectangle( 24, 144, 24, 24));
        // Canvas reads cell (0, 72), column 0 of row 3, the same cell Paper reads below. The two
        // are cut by separate Clone calls and disposed as separate fields, so changing either
        // rectangle splits them.
        iconCanvas           = src.Icon.Clone(new Rectangle(  0,  72, 24, 24));
        iconZoomIn           = src.Icon.Clone(new Rectangle(240, 168, 24, 24));
        iconZoomOut          = src.Icon.Clone(new Rectangle(264, 168, 24, 24));
        // Pen through FillEllipse fill row 1 from column 0 to column 14 in unbroken order: x runs
        // 0, 24, ..., 336, and 336 / 24 = 14.
        iconPen              = src.Icon.Clone(new Rectangle(  0,  24, 24, 24));
        iconDrawLine         = src.Icon.Clone(new Rectangle( 24,  24, 24, 24));
        iconDrawRect         = src.Icon.Clone(new Rectangle( 48,  24, 24, 24));
        iconBucket           = src.Icon.Clone(new Rectangle( 72,  24, 24, 24));
        iconRectMarquee      = src.Icon.Clone(new Rectangle( 96,  24, 24, 24));
        iconEyedropper       = src.Icon.Clone(new Rectangle(120,  24, 24, 24));
        iconDrawEllipse      = src.Icon.Clone(new Rectangle(144,  24, 24, 24));
        iconHand             = src.Icon.Clone(new Rectangle(168,  24, 24, 24));
        iconZoom             = src.Icon.Clone(new Rectangle(192,  24, 24, 24));
        iconMagicWand        = src.Icon.Clone(new Rectangle(216,  24, 24, 24));
        iconMove             = src.Icon.Clone(new Rectangle(240,  24, 24, 24));
        iconEraser           = src.Icon.Clone(new Rectangle(264,  24, 24, 24));
        iconMarqueePen       = src.Icon.Clone(new Rectangle(288,  24, 24, 24));
        iconFillRect         = src.Icon.Clone(new Rectangle(312,  24, 24, 24));
        iconFillEllipse      = src.Icon.Clone(new Rectangle(336,  24, 24, 24));
        // The three palette images are columns 0 to 2 of row 4.
        iconPaletteCursor    = src.Icon.Clone(new Rectangle(  0,  96, 24, 24));
        iconPaletteMarqueeSlide = src.Icon.Clone(new Rectangle( 24,  96, 24, 24));
        iconPaletteMarqueeFloat = src.Icon.Clone(new Rectangle( 48,  96, 24, 24));
        // Row 2 is read out of order. NewLayer, NewFolder and DeleteLayers are columns 0 to 2;
        // MergeDown, LockTransparent and Clipping are 8 to 10; Visible through FolderOpen are 3 to
        // 6; Selected, set near the end, is column 7.
        iconNewLayer         = src.Icon.Clone(new Rectangle(  0,  48, 24, 24));
        iconNewFolder        = src.Icon.Clone(new Rectangle( 24,  48, 24, 24));
        iconDeleteLayers     = src.Icon.Clone(new Rectangle( 48,  48, 24, 24));
        iconMergeDown        = src.Icon.Clone(new Rectangle(192,  48, 24, 24));
        iconLockTransparent  = src.Icon.Clone(new Rectangle(216,  48, 24, 24));
        iconClipping         = src.Icon.Clone(new Rectangle(240,  48, 24, 24));
        iconVisible          = src.Icon.Clone(new Rectangle( 72,  48, 24, 24));
        iconInvisible        = src.Icon.Clone(new Rectangle( 96,  48, 24, 24));
        iconFolderClosed     = src.Icon.Clone(new Rectangle(120,  48, 24, 24));
        iconFolderOpen       = src.Icon.Clone(new Rectangle(144,  48, 24, 24));
        // Same cell as iconCanvas, column 0 of row 3.
        iconPaper            = src.Icon.Clone(new Rectangle(  0,  72, 24, 24));
        // Row 5 holds NewFrame at column 0, DeleteFrames and DeleteSprites both at column 1, Play
        // at 2, Pause at 3, Onionskin at 8 and Linked at 9.
        iconNewFrame         = src.Icon.Clone(new Rectangle(  0, 120, 24, 24));
        iconDeleteFrames     = src.Icon.Clone(new Rectangle( 24, 120, 24, 24));
        iconOnionskin        = src.Icon.Clone(new Rectangle(192, 120, 24, 24));
        // AddSprite and SpritePlayer are columns 0 and 1 of row 8, the lowest row read here.
        iconAddSprite        = src.Icon.Clone(new Rectangle(  0, 192, 24, 24));
        // Reads cell (24, 120), the same cell as iconDeleteFrames. Each is cut by its own Clone
        // call and disposed as its own field.
        iconDeleteSprites    = src.Icon.Clone(new Rectangle( 24, 120, 24, 24));
        iconPlay             = src.Icon.Clone(new Rectangle( 48, 120, 24, 24));
        iconPause            = src.Icon.Clone(new Rectangle( 72, 120, 24, 24));
        iconSpritePlayer     = src.Icon.Clone(new Rectangle( 24, 192, 24, 24));
        // Column 0 of row 0 is the only row-0 cell read here; columns 1 to 5 of that row are cut
        // in SqThemeComponents.
        iconKebab            = src.Icon.Clone(new Rectangle(  0,   0, 24, 24));
        iconSelected         = src.Icon.Clone(new Rectangle(168,  48, 24, 24));
        iconLinked           = src.Icon.Clone(new Rectangle(216, 120, 24, 24));
    } 
    
    /// <summary>
    /// Releases every field in a single pass. The order differs from the declaration order, with
    /// Open and Save ahead of New, but each of the 53 fields appears exactly once. An icon added
    /// elsewhere needs its own line here, or this class will not release its image.
    /// </summary>
    public void Dispose()
    {
        iconOpen                .Dispose();
        iconSave                .Dispose();
        iconNew                 .Dispose();
        iconUndo                .Dispose();
        iconRedo                .Dispose();
        iconGridVisible         .Dispose();
        iconGridSnap            .Dispose();
        iconGrisSize            .Dispose();
        iconCursor              .Dispose();
        iconRectSize            .Dispose();
        iconCanvas              .Dispose();
        iconZoomIn              .Dispose();
        iconZoomOut             .Dispose();
        iconPen                 .Dispose();
        iconDrawLine            .Dispose();
        iconDrawRect            .Dispose();
        iconBucket              .Dispose();
        iconRectMarquee         .Dispose();
        iconEyedropper          .Dispose();
        iconDrawEllipse         .Dispose();
        iconHand                .Dispose();
        iconZoom                .Dispose();
        iconMagicWand           .Dispose();
        iconMove                .Dispose();
        iconEraser              .Dispose();
        iconMarqueePen          .Dispose();
        iconFillRect            .Dispose();
        iconFillEllipse         .Dispose();
        iconPaletteCursor       .Dispose();
        iconPaletteMarqueeSlide .Dispose();
        iconPaletteMarqueeFloat .Dispose();
        iconNewLayer            .Dispose();
        iconNewFolder           .Dispose();
        iconDeleteLayers        .Dispose();
        iconMergeDown           .Dispose();
        iconLockTransparent     .Dispose();
        iconClipping            .Dispose();
        iconVisible             .Dispose();
        iconInvisible           .Dispose();
        iconFolderClosed        .Dispose();
        iconFolderOpen          .Dispose();
        iconPaper               .Dispose();
        iconNewFrame            .Dispose();
        iconDeleteFrames        .Dispose();
        iconOnionskin           .Dispose();
        iconAddSprite           .Dispose();
        iconDeleteSprites       .Dispose();
        iconPlay                .Dispose();
        iconPause               .Dispose();
        iconSpritePlayer        .Dispose();
        iconKebab               .Dispose();
        iconSelected            .Dispose();
        iconLinked              .Dispose();
    }
}
