using SpriteEditor.Domain.Settings;

namespace SpriteEditor.Domain;

/// <summary>
/// Snaps canvas points and rectangles to the canvas grid. Snapping applies only while the grid is
/// visible and grid snap is on; otherwise values pass through unchanged.
/// </summary>
internal class CanvasGridService {
    private readonly EditorSettings settings;

    public CanvasGridService( EditorSettings settings ) {
        this.settings = settings;
    }

    public bool IsSnapping( ICanvas canvas ) => settings.CanvasEdit.GridSnap && canvas.GridVisible && canvas.GridSize.Width > 0 && canvas.GridSize.Height > 0;

    /// <summary>
    /// Moves the point to the top-left corner of its grid cell. The division floors, so negative
    /// coordinates go to the cell on their left or above: with grid 8, -1 gives -8.
    /// </summary>
    public Point GetSnapPt( ICanvas canvas, Point pt ) {
        if( !IsSnapping( canvas ) ) return pt;
        var grid = canvas.GridSize;
        return new Point( floorTo( pt.X, grid.Width ), floorTo( pt.Y, grid.Height ) );
    }

    /// <summary>
    /// Grows the rectangle to whole grid cells. With grid 8, Left 3 and Right 10 give 0 and 16.
    /// </summary>
    public Rectangle GetSnapRect( ICanvas canvas, Rectangle rect ) {
        if( !IsSnapping( canvas ) ) return rect;
        var grid = canvas.GridSize;
        int x = floorTo( rect.Left, grid.Width );
        int y = floorTo( rect.Top, grid.Height );
        int r = floorTo( rect.Right - 1, grid.Width ) + grid.Width;
        int b = floorTo( rect.Bottom - 1, grid.Height ) + grid.Height;
        return new Rectangle( x, y, r - x, b - y );
    }

    private static int floorTo( int value, int cell ) => (int)Math.Floor( (double)value / cell ) * cell;
}
