
/*
 * Holds a canvas-size mode's on flag and four edge values. It raises EvEnabledChanged only on
 * actual on/off transitions, and EvValuesChanged only from SetValues when a value differs.
 */
namespace SpriteEditor;

internal class UiStateCanvasEditGroupModeCanvasSize
{
    private bool enabled;
    private int left;
    private int top;
    private int right;
    private int bottom;

    public bool Enabled => this.enabled;
    public int Left => this.left;
    public int Top => this.top;
    public int Right => this.right;
    public int Bottom => this.bottom;

    /// <summary>
    /// The values are always overwritten, even when already enabled, yet no EvValuesChanged fires
    /// here; only EvEnabledChanged, and only on the off-to-on step, reports them.
    /// </summary>
    public void Enable(int left, int top, int right, int bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;

        if (!enabled)
        {
            this.enabled = true;
            this.EvEnabledChanged();
        }
    }

    public void Disable()
    {
        this.left = 0;
        this.top = 0;
        this.right = 0;
        this.bottom = 0;

        if (enabled)
        {
            this.enabled = false;
            this.EvEnabledChanged();
        }
    }

    /// <summary>
    /// Example: from 0,0,0,0, SetValues(0,0,4,0) stores the values and raises the event; repeating
    /// the call raises nothing. It also works while disabled.
    /// </summary>
    public void SetValues(int left, int top, int right, int bottom)
    {
        if (left != this.left || top != this.top || right != this.right || bottom != this.bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.EvValuesChanged();
        }
    }

    public event Action EvEnabledChanged = () => { };
    public event Action EvValuesChanged = () => { };
}
