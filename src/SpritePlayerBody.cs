/*
 * Draws the sprite player with OpenGL and feeds it input and time. Mouse events are converted to
 * the view model's button type and forwarded, and drag start and end are reported to the UI state
 * service. A 60 FPS timer, started on load, calls vm.Tick on the control's thread. Painting clears
 * to the body's back color, draws each graphic from vm.GetViewData(), adds a translucent
 * window-colored overlay while the player is disabled, outlines the border and swaps buffers.
 * Repaints are requested when the view data or the enabled state changes, and size changes update
 * the view model's viewport.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteEditor.ViewModel;
using SpriteEditor.DataTransferObject;
using SpriteEditor.Windows;

namespace SpriteEditor;

class SpritePlayerBody : AdvancedGLControlForCanvas, IDefocusable
{
    /// <summary>
    /// Both styles are replaced as a whole by the theme binding; OnPaint uses Style for the
    /// background and border and windowStyle for the disabled overlay.
    /// </summary>
    public SqStylePlainBox Style = new SqStylePlainBox();
    public SqStylePlainBox windowStyle = new SqStylePlainBox();

    public event Action? EvDefocus;


    SpritePlayerViewModel vm;
    UiStateService uiState;
    TimerAgent timer = new TimerAgent();

    public SpritePlayerBody(SpritePlayerViewModel vm, UiStateService uiState)
    {
        this.vm = vm;
        this.uiState = uiState;

        vm.Bind.Theme.SpritePlayer(this, x =>
        {
            Style = x.Body;
            windowStyle = x.Components.Window;
        });
        vm.Enabled.Bind(this, x =>
        {
            Invalidate();
        });
        vm.CursorType.Bind(this, type =>
        {
            Cursor = WindowsResources.GetCursor(type);
        });
        // The view model only signals that data changed; OnPaint pulls the fresh data through
        // GetViewData.
        vm.EvViewDataUpdated += Invalidate;

        timer.FPS = 60.0;
        timer.EvTick += onTimerTick;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // The timer starts here rather than in the constructor, so ticks begin only after the
        // control has loaded.
        timer.Start();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);

        // Defocus is raised before the view model sees the press, and DragStart is reported after
        // it.
        EvDefocus?.Invoke();

        vm.MouseDown(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        uiState.DragStart();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        vm.MouseMove(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);

        vm.MouseUp(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
        uiState.DragEnd();
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);

        vm.MouseWheel(e.Location, convertButton(e.Button), ModifierKeys, Brabenia.Clamp(e.Delta, -1, 1));
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);

        vm.MouseEnter();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        vm.MouseLeave();
    }

    /// <summary>
    /// Matching is exact, so a combination such as Left|Right falls to the default and becomes
    /// None.
    /// </summary>
    SqButtonType convertButton(MouseButtons button)
    {
        switch (button)
        {
            case MouseButtons.Left: return SqButtonType.Left;
            case MouseButtons.Right: return SqButtonType.Right;
            case MouseButtons.Middle: return SqButtonType.Middle;
            default: return SqButtonType.None;
        }
    }
    void onTimerTick(float delta)
    {
        try
        {
            // Control.Invoke runs vm.Tick on the thread that owns the control's handle and waits
            // for it; any exception from the call is caught and dropped.
            Invoke(() =>
            {
                vm.Tick(delta);
            });
        }
        catch
        {

        }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        // The viewport receives both the DPI scale and the pixel size, so the view model can map
        // between them.
        vm.SetViewport(DpiScale, Size);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        GLPaint.SetTargetControl(this);
        GLPaint.Clear32(Style.Back);

        foreach (var g in vm.GetViewData().Data)
        {
            PaintWidgetGraphics(g);
        }

        // The overlay alpha is 255 minus DisabledOpacity; for example, DisabledOpacity 80 gives
        // alpha 175 over the window back color.
        if (vm.Enabled.Value == false)
        {
            GLPaint.FillRect32(new Rectangle(0, 0, Width, Height),
                BrabeniaColor.FromARGB(
                    (byte)(255 - windowStyle.DisabledOpacity),
                    windowStyle.Back.R, windowStyle.Back.G, windowStyle.Back.B),
                true);
        }

        // The border is drawn after the overlay so it stays fully visible while the player is
        // disabled.
        GLPaint.DrawRect32(0, 0, Width, Height, 1, Style.Border, false);

        SwapBuffers();
    }
}
