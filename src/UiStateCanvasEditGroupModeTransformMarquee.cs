
/*
 * Tracks a marquee transform session: Enable records the bounds and resets scale, angle, flips and
 * movement, Transform and Translate update them without raising events, and Disable ends the
 * session.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupModeTransformMarquee
{
    /// <summary>
    /// Static, so shared by every instance: any instance's Disable changes the Id of all of them.
    /// </summary>
    private static int idCount;

    private Rectangle originalBounds;

    private bool enabled;
    private float scaleX;
    private float scaleY;
    private float angle;
    private bool flipH;
    private bool flipV;
    private Point totalMovement;

    public Rectangle OriginalBounds => this.originalBounds;
    public bool Enabled => this.enabled;
    public float ScaleX => this.scaleX;
    public float ScaleY => this.scaleY;
    public float Angle => this.angle;
    public bool FlipH => this.flipH;
    public bool FlipV => this.flipV;
    public Point TotalMovement => this.totalMovement;

    public string Id => $"SubWindowTransformMarquee{idCount}";

    public void Enable(Rectangle _originalBounds)
    {
        // Enabling twice throws, as does disabling while off, so calls must alternate, starting
        // with Enable.
        if (this.enabled) throw new Exception();

        this.originalBounds = _originalBounds;
        this.enabled = true;

        this.scaleX = 1;
        this.scaleY = 1;
        this.angle = 0;
        this.flipH = false;
        this.flipV = false;
        this.totalMovement = Point.Empty;

        this.EvEnabledChanged();
    }

    public void Disable()
    {
        if (!this.enabled) throw new Exception();

        this.enabled = false;
        idCount += 1;
        this.EvEnabledChanged();
    }

    public void Transform(float scaleX, float scaleY, float angle, bool flipH, bool flipV)
    {
        this.scaleX = scaleX;
        this.scaleY = scaleY;
        this.angle = angle;
        this.flipH = flipH;
        this.flipV = flipV;
    }

    /// <summary>
    /// Movements accumulate: (3, -2) then (1, 5) gives a total of (4, 3), whereas Transform
    /// replaces its values outright.
    /// </summary>
    public void Translate(Point movement)
    {
        var tm = this.totalMovement;
        this.totalMovement = new(tm.X + movement.X, tm.Y + movement.Y);
    }

    public event Action EvEnabledChanged = () => { };
}
