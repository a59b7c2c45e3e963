/*
 * Runs the marquee-transform sub-window on the current canvas edit group. Start captures the
 * group, enters SubWindowTransformMarquee mode and enables the group's transform mode with the
 * marquee's current bounds. Update and Translate change the parameters stored in that mode and
 * then reapply the whole transform to the canvas through its marquee command, passing the stored
 * Id. End either keeps the result or drops the newest undo entry, then leaves the mode. The
 * read-only properties forward to the group's transform state.
 */
namespace SpriteEditor;

using System.Drawing;

internal class UiStateManagerSubWindowTransformMarquee
{
    private UiState uiState;
    private UiStateOperator op;

    private UiStateCanvasEditGroup? uiStateGroup;

    /// <summary>
    /// This property and the ones below dereference the captured group with the null-forgiving
    /// operator, so reading any of them before Start or after End throws a NullReferenceException.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.Enabled;
        }
    }

    public Rectangle OriginalBounds
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.OriginalBounds;
        }
    }

    public float ScaleX
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.ScaleX;
        }
    }

    public float ScaleY
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.ScaleY;
        }
    }

    public float Angle
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.Angle;
        }
    }

    public bool FlipH
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.FlipH;
        }
    }

    public bool FlipV
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.FlipV;
        }
    }

    public Point TotalMovement
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.TotalMovement;
        }
    }

    public string Id
    {
        get
        {
            return uiStateGroup!.Modes.TransformMarquee.Id;
        }
    }

    public UiStateManagerSubWindowTransformMarquee(UiState uiState, UiStateOperator op)
    {
        this.uiState = uiState;
        this.op = op;
    }

    public void Start()
    {
        if (uiState.CanvasEdit.Current == null) throw new Exception();
        if (uiState.CanvasEdit.Current.Canvas == null) throw new Exception();
        this.uiStateGroup = uiState.CanvasEdit.Current;

        op.SetMode(UiStateEditorModeType.SubWindowTransformMarquee);
        // The mode starts from the marquee's location and size at this moment, and later
        // transforms are computed against these original bounds.
        this.uiStateGroup.Modes.TransformMarquee.Enable(
            new Rectangle(this.uiStateGroup.Canvas.Marquee.Location, this.uiStateGroup.Canvas.Marquee.Size)
        );
    }

    public void Update(float scaleX, float scaleY, float angle, bool flipH, bool flipV)
    {
        if (this.uiStateGroup == null) throw new Exception();
        if (this.uiStateGroup.Canvas == null) throw new Exception();

        // The new values are stored first, and the canvas command reads them back through the
        // properties. Each call therefore rebuilds the transform from the original bounds instead
        // of stacking it on the previous result.
        this.uiStateGroup.Modes.TransformMarquee.Transform(scaleX, scaleY, angle, flipH, flipV);

        this.uiStateGroup.Canvas.Cmd.Marquee.Transform(
            this.OriginalBounds,
            this.ScaleX, this.ScaleY,
            this.Angle, this.FlipH, this.FlipV,
            this.TotalMovement,
            this.Id
        );

        this.uiStateGroup.Canvas.Refresh();
    }

    public void Translate(Point movement)
    {
        if (this.uiStateGroup == null) throw new Exception();
        if (this.uiStateGroup.Canvas == null) throw new Exception();

        // Only the movement changes here; the scale, angle and flips from the last Update are
        // passed again together with the stored total movement.
        this.uiStateGroup.Modes.TransformMarquee.Translate(movement);

        this.uiStateGroup.Canvas.Cmd.Marquee.Transform(
            this.OriginalBounds,
            this.ScaleX, this.ScaleY,
            this.Angle, this.FlipH, this.FlipV,
            this.TotalMovement,
            this.Id
        );

        this.uiStateGroup.Canvas.Refresh();
    }

    public void End(bool apply)
    {
        if (this.uiStateGroup == null) throw new Exception();
        if (this.uiStateGroup.Canvas == null) throw new Exception();

        // Cancelling discards the canvas's newest undo entry and refreshes the canvas.
        if (!apply)
        {
            this.uiStateGroup.Canvas.Cmd.DeleteNewestUndoEntry(refreshCanvas: true);
            this.uiStateGroup.Canvas.Refresh();
        }
        // The transform mode is disabled on both paths, before the editor returns to Normal and
        // the group is released.
        this.uiStateGroup.Modes.TransformMarquee.Disable();

        op.SetMode(UiStateEditorModeType.Normal);

        this.uiStateGroup = null;
    }
}
