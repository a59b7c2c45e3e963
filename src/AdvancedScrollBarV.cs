/*
 * Adds vertical painting and mouse handling to AdvancedScrollBar, which supplies ThumbPosition,
 * ThumbSize, Style and track handling. ThumbSize is the thumb's share of Height, and ThumbPosition
 * slides it through the remaining space, so 0 puts it at the top and 1 flush with the bottom. A
 * mouse down above or below the thumb goes to TrackMouseDown, and one on the thumb starts a drag
 * that moves ThumbPosition by the vertical offset from the drag's start. Hover and pressed are
 * EmittingObject values whose change events invalidate, and each drag step calls the public Drag
 * method before raising the matching event.
 */
namespace SpriteEditor;
using System;

internal class AdvancedScrollBarV : AdvancedScrollBar
{

    //==============================================================
    //  Events

    public event Action<DragAndDrop> EvDragStart = x => { };
    public event Action<DragAndDrop> EvDragMove = x => { };
    public event Action<DragAndDrop> EvDragEnd = x => { };
    
    //==============================================================
    
    private EmittingObject<bool> isHover = new(false);
    private EmittingObject<bool> isPressed = new(false);

    //==============================================================
    //  Methods
    //--------------------------------------------------------------
    //  Constructors
    
    public AdvancedScrollBarV()
    {
        Size = DpiSize(16, 96);
        
        isHover.EvChanged += () =>
        {
            Invalidate();
        };
        isPressed.EvChanged += () =>
        {
            Invalidate();
        };
        
    }    
    
    //--------------------------------------------------------------
    //  Accessors
    
    private int getThumbTop() => Nztk.RoundI(ThumbPosition * (1f - ThumbSize) * Height);
    /// <summary>
    /// With Height 120, ThumbSize 0.5 and ThumbPosition 1, the top is round(1 * 0.5 * 120) = 60,
    /// the height is 60 and the bottom is 120, flush with the end.
    /// </summary>
    private int getThumbBottom() => getThumbTop() + getThumbHeight();
    private int getThumbHeight() => Nztk.RoundI(ThumbSize * Height);
    
    //--------------------------------------------------------------
    //  Mutators
    
    private float dragStartThumbPosition = 0;
    private DragAndDrop drag = new(); // : Special
    /// <summary>
    /// Stores the starting position so every move is computed from the same base.
    /// </summary>
    public void DragStart(DragAndDrop _drag) // : Special
    {
        dragStartThumbPosition = ThumbPosition;
        isPressed.Value = true;
    }
    public void DragMove(DragAndDrop _drag) // : Special
    {
        // Returns early when the divisors would be zero. For example, with Height 120 and
        // ThumbSize 0.5, a 12 px downward move adds 12 / 120 / 0.5 = 0.2 to the start position.
        if (Height == 0 || (1f - ThumbSize) == 0f) return; //あんまりよくはないが
    
        //基準位置からunrounded_offset移動したとして変化量を算出
        ThumbPosition =
            dragStartThumbPosition
            + (_drag.Location.Y - (float)_drag.BeginLocation.Y) / Height / (1f - ThumbSize);
        
    }
    public void DragEnd(DragAndDrop _drag) // : Special
    {
        isPressed.Value = false;
    }

    //==============================================================
    //  Overrided Methods
    //--------------------------------------------------------------
    //  Events

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // The top thumb edge counts as on the thumb and the bottom edge as off it, matching the
        // hover test.
        if (e.Y < getThumbTop())
        {
            TrackMouseDown(true);
        }
        else if (getThumbBottom() <= e.Y)
        {
            TrackMouseDown(false);
        }
        else
        {
            drag.Start(e.Location);
            DragStart(drag);
            EvDragStart(drag);
        }
    }
    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (drag.IsDragging)
        {
            drag.Update(e.Location);
            DragMove(drag);
            EvDragMove(drag);
        }
        else
        {
            // Hover is recomputed only outside a drag, so the pressed look persists while dragging
            // past the thumb.
            isHover.Value = getThumbTop() <= e.Y && e.Y < getThumbBottom();
        }
    }
    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (drag.IsDragging)
        {
            drag.End(e.Location);
            DragEnd(drag);
            EvDragEnd(drag);
        }
        else
        {
            // A mouse up with no drag ends the track action begun in OnMouseDown.
            TrackMouseUp();
        }
    }
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        isHover.Value = false;
    }    
    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        Invalidate();
    }
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        base.OnPaint(e);
        var g = e.Graphics;
        // The thumb is inset 1 pixel on every side; a thumb at 60 to 120 on a 16 px wide bar fills
        // (1, 61, 14, 58).
        int x = 1, y = getThumbTop() + 1;
        int w = Width - 2, h = getThumbHeight() - 2;
        
        using (var back = new System.Drawing.SolidBrush(Style.Thumb.Get(isHover.Value, isPressed.Value, false, false).ToColor()))
        {
            g.FillRectangle(back, x, y, w, h);
        }        
        
        if (!Enabled)
        {
            // The veil uses the bar's own BackColor with alpha 255 - DisabledOpacity, drawn over
            // the thumb.
            using (var frost = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255 - Style.DisabledOpacity, BackColor.R, BackColor.G, BackColor.B)))
            {
                g.FillRectangle(frost, e.ClipRectangle);
            }
        }
    }
    
}
