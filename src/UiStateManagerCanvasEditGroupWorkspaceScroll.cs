/*
 * Caches a snapshot of a group's canvas view: position, limits, flips, scale and scaled size.
 * EvUpdated is raised only when at least one field differs from the cached snapshot. The class
 * also drives auto-scroll: a WinForms timer adds a fixed movement to the canvas's view position on
 * each tick until StopAutoScroll runs. Any change of the workspace's operation-in-progress flag
 * stops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor;

class UiStateManagerCanvasEditGroupWorkspaceScroll
{
    private UiStateCanvasEditGroup groupState;
    public bool Enabled { get; private set; }
    public PointF ViewPosition { get; private set; }
    public PointLimitsF ViewPositionLimits { get; private set; }
    public bool ViewFlipH { get; private set; }
    public bool ViewFlipV { get; private set; }
    public float ViewScale { get; private set; }
    public SizeF ViewSize { get; private set; }

    public event Action EvUpdated = delegate{};

    private System.Windows.Forms.Timer autoScrollTimer = new System.Windows.Forms.Timer();
    private PointF autoScrollMovement = PointF.Empty;


    public UiStateManagerCanvasEditGroupWorkspaceScroll(
        UiStateCanvasEditGroup groupState)
    {
        this.groupState = groupState;
        // At 30 ms per tick, a movement of (5,0) shifts the view by 5 units about 33 times a
        // second.
        autoScrollTimer.Interval = 30;
        autoScrollTimer.Tick += onAutoScrollTimerTick;

        // Fires on both transitions, so starting or ending an operation each halts auto-scroll.
        groupState.Workspace.IsOperationInProgress.EvChanged += StopAutoScroll;

        groupState.Slot.EvChanged                    += setState;
        groupState.Slot.EvEmptied                    += setState;
        groupState.Slot.EvResized                    += setState;
        groupState.Slot.EvViewPositionChanged        += setState;
        groupState.Slot.EvViewPositionLimitsChanged  += setState;
        groupState.Slot.EvViewScaleChanged           += setState;
        groupState.Slot.EvViewFlipHChanged           += setState;
        groupState.Slot.EvViewFlipVChanged           += setState;
        // The properties start at their defaults, with ViewScale at 0, while setState always
        // produces a scale of 1 or the canvas's scale. The first call therefore fills the
        // snapshot, although no listener can be attached yet.
        setState();
    }


    public void StartAutoScroll(PointF movement)
    {
        // Calling this again while the timer runs only replaces the step used by later ticks.
        autoScrollMovement = movement;
        autoScrollTimer.Start();
    }

    public void StopAutoScroll()
    {
        autoScrollTimer.Stop();
    }


    private void onAutoScrollTimerTick(object? sender, EventArgs e)
    {
        // An empty slot skips the step, but the timer keeps running until stopped.
        if (groupState.Canvas == null)
            return;

        var point = new PointF(
            groupState.Canvas.ViewPosition.X + autoScrollMovement.X, 
            groupState.Canvas.ViewPosition.Y + autoScrollMovement.Y);

        groupState.Canvas.ViewPosition = point;
    }

    private void setState()
    {
        bool enabled;
        PointF vp;
        PointLimitsF vpl;
        bool vh;
        bool vv;
        float vs;
        SizeF vsz;

        if (groupState.Canvas == null)
        {
            // These fixed defaults let the comparison below detect the slot becoming empty.
            enabled = false;
            vp = PointF.Empty;
            vpl = PointLimitsF.Empty;
            vh = false;
            vv = false;
            vs = 1;
            vsz = SizeF.Empty;
        }
        else
        {
            enabled = true;
            vp = groupState.Canvas.ViewPosition;
            vpl = groupState.Canvas.ViewPositionLimits;
            vh = groupState.Canvas.ViewFlipH; 
            vv = groupState.Canvas.ViewFlipV;
            vs = groupState.Canvas.ViewScale;

            // For example, a 64x32 canvas at scale 3 gives a ViewSize of 192x96.
            vsz = new SizeF(
                groupState.Canvas.Size.Width * groupState.Canvas.ViewScale, 
                groupState.Canvas.Size.Height * groupState.Canvas.ViewScale);
        }


        // The limits are compared with Equals and the other fields with ==. All fields are then
        // replaced together and EvUpdated is raised once.
        if (enabled != this.Enabled
        || vp != this.ViewPosition
        || ! vpl.Equals(this.ViewPositionLimits)
        || vh != this.ViewFlipH 
        || vv != this.ViewFlipV 
        || vs != this.ViewScale
        || vsz != this.ViewSize
        )
        {
            this.Enabled = enabled;
            this.ViewPosition = vp;
            this.ViewPositionLimits = vpl;
            this.ViewFlipH = vh;
            this.ViewFlipV = vv;
            this.ViewScale = vs;
            this.ViewSize = vsz;
            EvUpdated.Invoke();
        }
    }
}
