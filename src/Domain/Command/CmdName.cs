/*
 * Names each editor command as a value wrapping a string, so commands can be compared, used as
 * dictionary keys and matched by text against the shortcut table. Because it is a record struct,
 * two instances with the same string are equal, even though each property builds a new one on
 * every access. The availability table is keyed by these values, and the shortcut lookups compare
 * String with the command text stored in settings, so the text, not the property that produces it,
 * identifies a command.
 */
namespace SpriteEditor.Domain.Command;

/// <summary>
/// Equality and hash code come only from String, so a CmdName built anywhere from "Copy" equals
/// CmdName.Copy.
/// </summary>
internal record struct CmdName(
    string String
){
    public static CmdName ToolChange       => new( "ToolChange" );
    /// <summary>
    /// Cut, Copy, Paste and Delete each have an umbrella name plus one variant per target (marquee,
    /// layers, colors, frames, sprites); the umbrella's availability is computed from its variants.
    /// </summary>
    public static CmdName Cut              => new( "Cut" );
    public static CmdName CutMarquee       => new( "CutMarquee" );
    public static CmdName CutLayers        => new( "CutLayers" );
    public static CmdName CutColors        => new( "CutColors" );
    public static CmdName CutFrames        => new( "CutFrames" );
    public static CmdName CutSprites       => new( "CutSprites" );
    public static CmdName Copy             => new( "Copy" );
    public static CmdName CopyMarquee      => new( "CopyMarquee" );
    public static CmdName CopyLayers       => new( "CopyLayers" );
    public static CmdName CopyColors       => new( "CopyColors" );
    public static CmdName CopyFrames       => new( "CopyFrames" );
    public static CmdName CopySprites      => new( "CopySprites" );
    public static CmdName Paste            => new( "Paste" );
    public static CmdName PasteMarquee     => new( "PasteMarquee" );
    public static CmdName PasteLayers      => new( "PasteLayers" );
    public static CmdName PasteColors      => new( "PasteColors" );
    public static CmdName PasteFrames      => new( "PasteFrames" );
    public static CmdName PasteSprites     => new( "PasteSprites" );
    public static CmdName Delete           => new( "Delete" );
    public static CmdName DeleteMarquee    => new( "DeleteMarquee" );
    public static CmdName DeleteLayers     => new( "DeleteLayers" );
    public static CmdName DeleteColors     => new( "DeleteColors" );
    public static CmdName DeleteFrames     => new( "DeleteFrames" );
    public static CmdName DeleteSprites    => new( "DeleteSprites" );
    /// <summary>
    /// Duplicate has layer, color, frame and sprite variants but no marquee variant.
    /// </summary>
    public static CmdName Duplicate        => new( "Duplicate" );
    public static CmdName DuplicateLayers  => new( "DuplicateLayers" );
    public static CmdName DuplicateColors  => new( "DuplicateColors" );
    public static CmdName DuplicateFrames  => new( "DuplicateFrames" );
    public static CmdName DuplicateSprites => new( "DuplicateSprites" );
    /// <summary>
    /// Rename is enabled when either its layer variant or its frame variant is.
    /// </summary>
    public static CmdName Rename           => new( "Rename" );
    public static CmdName RenameLayer      => new( "RenameLayer" );
    public static CmdName RenameFrame      => new( "RenameFrame" );
    /// <summary>
    /// Canvas file commands; save, save-as and single-image export need an open canvas to be
    /// enabled.
    /// </summary>
    public static CmdName CanvasNew                     => new( "CanvasNew" );
    public static CmdName CanvasNewFromClipboard       => new( "CanvasNewFromClipboard" );
    public static CmdName CanvasOpen                    => new( "CanvasOpen" );
    public static CmdName CanvasOpenRecent              => new( "CanvasOpenRecent" );
    public static CmdName CanvasSave                    => new( "CanvasSave" );
    public static CmdName CanvasSaveAs                  => new( "CanvasSaveAs" );
    public static CmdName ExportImage                   => new( "ExportImage" );
    public static CmdName ExportImageSequence           => new( "ExportImageSequence" );
    /// <summary>
    /// Quit, like OpenManual, is always enabled.
    /// </summary>
    public static CmdName Quit                          => new( "Quit" );
    /// <summary>
    /// Undo and Redo are also allowed in sprite-add mode, not only in normal mode.
    /// </summary>
    public static CmdName Undo                          => new( "Undo" );
    public static CmdName Redo                          => new( "Redo" );
    public static CmdName ResizeCanvas                  => new( "ResizeCanvas" );
    public static CmdName ResizeGrid                     => new( "ResizeGrid" );
    /// <summary>
    /// Marquee commands; all except disable and select-all also require the current paper to be in
    /// the selection.
    /// </summary>
    public static CmdName MarqueeDisable                => new( "MarqueeDisable" );
    public static CmdName MarqueeSelectAll              => new( "MarqueeSelectAll" );
    public static CmdName MarqueeInverse                => new( "MarqueeInverse" );
    public static CmdName MarqueeFlipH                  => new( "MarqueeFlipH" );
    public static CmdName MarqueeFlipV                  => new( "MarqueeFlipV" );
    public static CmdName MarqueeRotate90              => new( "MarqueeRotate90" );
    public static CmdName MarqueeRotate180             => new( "MarqueeRotate180" );
    public static CmdName MarqueeRotate270             => new( "MarqueeRotate270" );
    public static CmdName MarqueeTransform              => new( "MarqueeTransform" );
    public static CmdName MarqueeShiftColor             => new( "MarqueeShiftColor" );
    /// <summary>
    /// View and grid toggles depend on an open canvas rather than on normal mode, and GridSnap
    /// depends only on the grid being visible.
    /// </summary>
    public static CmdName ViewFlipH                     => new( "ViewFlipH" );
    public static CmdName ViewFlipV                     => new( "ViewFlipV" );
    public static CmdName GridVisible                   => new( "GridVisible" );
    public static CmdName GridSnap                      => new( "GridSnap" );
    public static CmdName EditorSettings                => new( "EditorSettings" );
    public static CmdName LayoutSettings                => new( "LayerSettings" );
    public static CmdName PreviewVisible                => new( "PreviewVisible" );
    /// <summary>
    /// The four palette moves are enabled together, in normal mode with a canvas open.
    /// </summary>
    public static CmdName PaletteSelectUp               => new( "PaletteSelectUp" );
    public static CmdName PaletteSelectLeft             => new( "PaletteSelectLeft" );
    public static CmdName PaletteSelectDown             => new( "PaletteSelectDown" );
    public static CmdName PaletteSelectRight            => new( "PaletteSelectRight" );
    /// <summary>
    /// Layer commands; merge-down and lock-transparent each depend on a precondition flag of their
    /// own.
    /// </summary>
    public static CmdName NewLayer                      => new( "NewLayer" );
    public static CmdName NewFolder                     => new( "NewFolder" );
    public static CmdName LayerMergeDown                => new( "LayerMergeDown" );
    public static CmdName LayerLockTransparent          => new( "LayerLockTransparent" );
    public static CmdName LayerClipping                 => new( "LayerClipping" );
    /// <summary>
    /// Either animation type can be enabled only while neither is active, and disabled only while
    /// one is.
    /// </summary>
    public static CmdName EnableFrameAnimation          => new( "EnableFrameAnimation" );
    public static CmdName EnableSpriteAnimation         => new( "EnableSpriteAnimation" );
    public static CmdName DisableAnimation              => new( "DisableAnimation" );
    /// <summary>
    /// FramePlayPause stays enabled in frame-play mode as well as in normal mode.
    /// </summary>
    public static CmdName NewFrame                      => new( "NewFrame" );
    public static CmdName FramePlayPause                => new( "FramePlayPause" );
    public static CmdName DuplicateLinkedFrame          => new( "DuplicateLinkedFrame" );
    public static CmdName OnionskinVisible              => new( "OnionskinVisible" );
    /// <summary>
    /// AddSprite is also enabled in sprite-add mode, and SpritePlayPause while sprites play on the
    /// canvas.
    /// </summary>
    public static CmdName AddSprite                     => new( "AddSprite" );
    public static CmdName SpritePlayPause               => new( "SpritePlayPause" );
    public static CmdName SpritePlayerVisible           => new( "SpritePlayerVisible" );
    public static CmdName AnimationSpeed                => new( "AnimationSpeed" );
    /// <summary>
    /// Canvas zoom is disabled while sprites play on the canvas; sprite zoom needs sprite animation
    /// with sprites present.
    /// </summary>
    public static CmdName ZoomIn                        => new( "ZoomIn" );
    public static CmdName ZoomOut                       => new( "ZoomOut" );
    public static CmdName ZoomInSprite                 => new( "ZoomInSprite" );
    public static CmdName ZoomOutSprite                => new( "ZoomOutSprite" );
    public static CmdName OpenManual                    => new( "OpenManual" );
    public static CmdName About                         => new( "About" );
}
