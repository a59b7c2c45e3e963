using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Domain;

/// <summary>
/// The checkered background shown through transparent pixels. The texture is a 2 by 2 checker
/// that repeats; one tile of it covers two checks in each direction.
/// </summary>
internal class CanvasTransparencyGridService : IDisposable {
    private readonly EditorSettings settings;
    private GLTexture32? texture;

    /// <summary>
    /// Raised when the texture is rebuilt or a setting changes the checks' size.
    /// </summary>
    public event Action? EvChanged;

    public CanvasTransparencyGridService( EditorSettings settings ) {
        this.settings = settings;
        // Textures cannot be made before GL is ready, so the texture is also built on GL's
        // initialisation and the call below may do nothing.
        GLPaint.EvInitialized += updateTexture;
        settings.Palette.EvBgPatternChanged += updateTexture;
        settings.CanvasEdit.EvBackgroundPatternSizeChanged += onSizeChanged;
        settings.CanvasEdit.EvMatchBackgroundToGridChanged += onSizeChanged;
        settings.CanvasEdit.EvAutoSwitchOnGridVisibilityChanged += onSizeChanged;
        settings.CanvasEdit.EvIsZoomIgnoredChanged += onSizeChanged;
        updateTexture();
    }

    public void Dispose() {
        GLPaint.EvInitialized -= updateTexture;
        settings.Palette.EvBgPatternChanged -= updateTexture;
        settings.CanvasEdit.EvBackgroundPatternSizeChanged -= onSizeChanged;
        settings.CanvasEdit.EvMatchBackgroundToGridChanged -= onSizeChanged;
        settings.CanvasEdit.EvAutoSwitchOnGridVisibilityChanged -= onSizeChanged;
        settings.CanvasEdit.EvIsZoomIgnoredChanged -= onSizeChanged;
        texture?.Dispose();
    }

    /// <summary>
    /// Null until GL has been initialised.
    /// </summary>
    public IReadOnlyGLTexture32? GetTexture() => texture;

    /// <summary>
    /// One tile in canvas pixels. With auto switch on, the checks follow the grid while the grid
    /// is visible; otherwise the match-to-grid setting decides. A grid of 8 gives a 16 by 16 tile.
    /// With a flip the tile is shifted by one check, so the checks keep their parity from the
    /// flipped edge.
    /// </summary>
    public Rectangle GetDstRect( ICanvas canvas, bool flipH, bool flipV ) {
        Size cell = matchesGrid( canvas ) ? canvas.GridSize : new Size( settings.CanvasEdit.BackgroundPatternSize, settings.CanvasEdit.BackgroundPatternSize );
        int w = 2 * cell.Width;
        int h = 2 * cell.Height;
        return new Rectangle( flipH ? cell.Width : 0, flipV ? cell.Height : 0, w, h );
    }

    /// <summary>
    /// Whether the checks scale with the canvas zoom. They always do when they follow the grid.
    /// </summary>
    public bool ShouldReflectZoom( ICanvas canvas ) => matchesGrid( canvas ) || !settings.CanvasEdit.IsZoomIgnored;

    private bool matchesGrid( ICanvas canvas ) {
        if( settings.CanvasEdit.AutoSwitchOnGridVisibility ) return canvas.GridVisible;
        return settings.CanvasEdit.MatchBackgroundToGrid;
    }

    private void onSizeChanged() {
        EvChanged?.Invoke();
    }

    private void updateTexture() {
        if( !GLPaint.IsInitialized ) return;

        var option = new GLTextureOption( OpenTK.Graphics.OpenGL.TextureWrapMode.Repeat, OpenTK.Graphics.OpenGL.TextureWrapMode.Repeat );
        texture?.Dispose();
        texture = new GLTexture32( new Size( 2, 2 ), option );
        GLPaint.SaveTarget( "transparency_grid" );
        GLPaint.SetTarget32( texture );
        // Colour A fills the tile, then B covers (1,0) and (0,1); repeating gives the checker.
        var pattern = settings.Palette.GetBgPattern();
        GLPaint.FillRect32( 0, 0, 2, 2, pattern.A, false );
        GLPaint.FillRect32( 1, 0, 1, 1, pattern.B, false );
        GLPaint.FillRect32( 0, 1, 1, 1, pattern.B, false );
        GLPaint.RestoreTarget( "transparency_grid" );
        EvChanged?.Invoke();
    }
}
