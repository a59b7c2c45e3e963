namespace SpriteEditor;
using System;

/// <summary>
/// Base of the horizontal and vertical scroll bars. The thumb position runs from 0 (start) to 1
/// (end) and the thumb size is the fraction of the track the thumb covers. Clicks on the track
/// before or after the thumb move it by one page, repeating while the button is held.
/// </summary>
internal class AdvancedScrollBar : AdvancedPanel
{
    //==============================================================
    //  Events

    public event Action<float> EvThumbPositionChanged = x => { };

    //==============================================================
    //  Properties

    public float ThumbPosition
    {
        get => thumbPosition;
        set
        {
            var v = Nztk.Clamp(value, 0f, 1f);
            if (v != thumbPosition)
            {
                thumbPosition = v;
                Invalidate();
                EvThumbPositionChanged(thumbPosition);
            }
        }
    }

    public float ThumbSize
    {
        get => thumbSize;
        set
        {
            var v = Nztk.Clamp(value, 0f, 1f);
            if (v != thumbSize)
            {
                thumbSize = v;
                Invalidate();
            }
        }
    }

    /// <summary>
    /// Change of the thumb position for one wheel notch, as a fraction of the whole range.
    /// </summary>
    public float WheelMovement { get; set; }

    public SqThemeComponentScrollBar Style
    {
        get => style;
        set
        {
            style = value;
            BackColor = style.Back.ToColor();
            Invalidate();
        }
    }

    //==============================================================

    private float thumbPosition = 0;
    private float thumbSize = 1;
    private SqThemeComponentScrollBar style = new SqThemeComponentScrollBar();

    private System.Windows.Forms.Timer trackTimer = new System.Windows.Forms.Timer();
    private bool isTrackBefore;

    //==============================================================
    //  Methods
    //--------------------------------------------------------------
    //  Constructors

    public AdvancedScrollBar()
    {
        DoubleBuffered = true;

        // Like the up-down buttons: one step at once, again after 500 ms, then every 100 ms.
        trackTimer.Interval = 500;
        trackTimer.Tick += (x, y) =>
        {
            trackTimer.Interval = 100;
            trackStep();
        };
    }

    //--------------------------------------------------------------
    //  Mutators

    /// <summary>
    /// Starts a track click on the side before (true) or after (false) the thumb.
    /// </summary>
    protected void TrackMouseDown(bool isBefore)
    {
        isTrackBefore = isBefore;
        trackStep();
        trackTimer.Interval = 500;
        trackTimer.Start();
    }

    protected void TrackMouseUp()
    {
        trackTimer.Stop();
    }

    /// <summary>
    /// One page is the visible part of the content. Example: with ThumbSize 0.25 the content
    /// range is three views long, so one page is 1/3 of the position range.
    /// </summary>
    private void trackStep()
    {
        float page = ThumbSize < 1f ? ThumbSize / (1f - ThumbSize) : 1f;
        ThumbPosition += isTrackBefore ? -page : page;
    }

    //==============================================================
    //  Overrided Methods

    protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        // Turning the wheel toward the user moves the thumb toward the end.
        ThumbPosition += WheelMovement * (e.Delta < 0 ? 1 : -1);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) trackTimer.Dispose();
        base.Dispose(disposing);
    }
}
