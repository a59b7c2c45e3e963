/*
 * Adds horizontal painting and mouse handling to AdvancedScrollBar, which supplies ThumbPosition,
 * ThumbSize, Style and track handling. ThumbSize is the thumb's share of Width, and ThumbPosition
 * slides it along the remaining space, so 0 puts it at the left edge and 1 flush with the right. A
 * mouse down beside the thumb goes to TrackMouseDown, and one on the thumb starts a drag that
 * moves ThumbPosition by the pointer offset from where the drag began. Hover and pressed are
 * EmittingObject values whose change events invalidate, and each drag step calls the public Drag
 * method before raising the matching event.
 */
namespace SpriteEditor;
using System;

internal class AdvancedScrollBarH : AdvancedScrollBar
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
    
    public AdvancedScrollBarH()
    {
        Size = DpiSize(96, 16);
        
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
    
    private int getThumbLeft() => Nztk.RoundI(ThumbPosition * (1f - ThumbSize) * Width);
    /// <summary>
    /// With Width 200, ThumbSize 0.25 and ThumbPosition 0.5, the left edge is round(0.5 * 0.75 *
    /// 200) = 75, the width is 50 and the right edge is 125.
    /// </summary>
    private int getThumbRight() => getThumbLeft() + getThumbWidth();
    private int getThumbWidth() => Nztk.RoundI(ThumbSize * Width);
    
    //--------------------------------------------------------------
    //  Mutators
    
    private float dragStartThumbPosition = 0;
    private DragAndDrop drag = new(); // : Special
    /// <summary>
    /// Records the position at drag start so each move is measured from it, not from the previous
    /// step.
    /// </summary>
    public void DragStart(DragAndDrop _drag) // : Special
    {
        dragStartThumbPosition = ThumbPosition;
        isPressed.Value = true;
    }
    public void DragMove(DragAndDrop _drag) // : Special
    {     
        // Returns early when the divisors would be zero. For example, with Width 200 and ThumbSize
        // 0.25, a 30 px move adds 30 / 200 / 0.75 = 0.2 to the start position, and measuring from
        // the start keeps rounding from accumulating.
        if (Width == 0 || (1f - ThumbSize) == 0f) return;

        //基準位置からunrounded_offset移動したとして変化量を算出
        ThumbPosition =
            dragStartThumbPosition
            + (_drag.Location.X - (float)_drag.BeginLocation.X) / Width / (1f - ThumbSize);
        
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
        // The left thumb edge counts as on the thumb and the right edge as off it, matching the
        // hover test.
        if (e.X < getThumbLeft())
        {
            TrackMouseDown(true);
        }
        else if (getThumbRight() <= e.X)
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
            // Hover is recomputed only when not dragging, so a drag keeps its pressed look even if
            // the pointer leaves the thumb.
            isHover.Value = getThumbLeft() <= e.X && e.X < getThumbRight();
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
        // The thumb is inset 1 pixel on every side; a thumb at 75 to 125 on a 16 px bar fills (76,
        // 1, 48, 14).
        int x = getThumbLeft() + 1, y = 1;
        int w = getThumbWidth() - 2, h = Height - 2;
        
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
