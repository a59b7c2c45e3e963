/*
 * Shows a menu strip that keeps its hover feedback while its form is inactive. When the form is
 * deactivated, an overlay panel holding a bitmap snapshot of the strip is shown in front of it.
 * The overlay passes mouse input to the strip by hiding itself for a moment, calling the strip's
 * protected handlers, forcing a repaint and showing itself again. Each time the strip paints, the
 * snapshot is captured again. When the form becomes active again, the overlay is hidden and the
 * strip takes input directly.
 */
using System;

namespace SpriteEditor;

internal class AdvancedMenuStrip : AdvancedPanel
{
    public readonly AdvancedMenuStripBody MenuStrip;
    public readonly AdvancedMenuStripFilter Filter;

    /// <summary>
    /// Holds the owning form once it is found, so the activation handlers are attached only once.
    /// </summary>
    private System.Windows.Forms.Form? form = null;

    public AdvancedMenuStrip()
    {
        this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);

        MenuStrip = new AdvancedMenuStripBody();
        Filter = new AdvancedMenuStripFilter(MenuStrip);
        // The filter is added first, so it sits in front of the strip in z-order and receives
        // mouse input while it is visible.
        Controls.Add(Filter);
        Controls.Add(MenuStrip);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        if (form == null)
        {
            // FindForm returns null until the control has been parented into a form, so the lookup
            // is retried on each visibility change until it succeeds.
            form = this.FindForm();
            if (form != null)
            {
                form.Activated += onFormActivated;
                form.Deactivate += onFormDeactivate;
            }
        }
    }

    private void onFormActivated(object? sender, EventArgs e)
    {
        Filter.Stop();
    }

    private void onFormDeactivate(object? sender, EventArgs e)
    {
        Filter.Start();
    }
}

internal class AdvancedMenuStripBody : System.Windows.Forms.MenuStrip
{
    public AdvancedMenuStripBody()
    {
    }

    /// <summary>
    /// These wrappers expose the strip's protected input handlers so the overlay can pass events on
    /// to it.
    /// </summary>
    public void DoMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        OnMouseDown(e);
    }

    public void DoMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
        OnMouseMove(e);
        // Update paints the strip synchronously, which raises its Paint event and so refreshes the
        // overlay's snapshot straight away.
        Update();
    }

    public void DoMouseLeave(EventArgs e)
    {
        OnMouseLeave(e);
        Update();
    }

    public void DoEscape()
    {
        // Escape is processed as a dialog key, the same way the strip handles a real Escape press.
        ProcessDialogKey(System.Windows.Forms.Keys.Escape);
    }
}

internal class AdvancedMenuStripFilter : AdvancedPanel
{
    private AdvancedMenuStripBody body;
    /// <summary>
    /// Starting from an impossible location means the first real mouse move always counts as a
    /// change.
    /// </summary>
    private System.Drawing.Point lastLocationInMouseMove = new System.Drawing.Point(int.MinValue, int.MinValue);
    private System.Drawing.Bitmap mainImage;
    private bool isRunning = false;

    public AdvancedMenuStripFilter(AdvancedMenuStripBody body)
    {
        this.body = body;
        body.SizeChanged += onMainSizeChanged;
        body.Paint += onMainPaint;
        body.MenuDeactivate += onMainMenuDeactivate;
        Size = body.Size;
        Padding = body.Padding;

        // The overlay stays hidden until Start runs when the form is deactivated.
        Visible = false;

        this.DoubleBuffered = true;
        mainImage = new System.Drawing.Bitmap(Size.Width, Size.Height);
    }

    private void onMainMenuDeactivate(object? sender, EventArgs e)
    {
        UpdateImage();
    }

    public void Start()
    {
        isRunning = true;
        this.Visible = true;
    }

    public void Stop()
    {
        isRunning = false;
        this.Visible = false;
    }

    public void UpdateImage()
    {
        // The overlay is hidden during the repaint so the strip itself paints and is captured, and
        // is then shown again over the fresh snapshot. Nothing is done while the overlay is
        // hidden.
        if (Visible)
        {
            Visible = false;
            body.Update();
            Visible = true;
        }
    }

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseDown(e);
        body.DoMouseDown(e);
    }

    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
        if (!isRunning) return;

        // Repeated move events at the same point are ignored, so the hide, repaint and show cycle
        // runs only when the pointer really moves.
        if (e.Location != lastLocationInMouseMove)
        {
            base.OnMouseMove(e);
            Visible = false;
            body.DoMouseMove(e);
            Visible = true;
            lastLocationInMouseMove = e.Location;
        }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        if (!isRunning) return;

        base.OnMouseLeave(e);
        Visible = false;
        body.DoMouseLeave(e);
        Visible = true;
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        base.OnPaint(e);
        e.Graphics.DrawImage(mainImage, 0, 0);
    }

    private void onMainSizeChanged(object? sender, EventArgs e)
    {
        Size = body.Size;
    }

    private void onMainPaint(object? sender, System.Windows.Forms.PaintEventArgs e)
    {
        // The bitmap is recreated whenever the overlay's size, kept equal to the strip's by
        // onMainSizeChanged, no longer matches it.
        if (this.Width != mainImage.Width || this.Height != mainImage.Height)
        {
            mainImage = new System.Drawing.Bitmap(Size.Width, Size.Height);
        }

        // DrawToBitmap paints the strip again, which raises this handler once more (it does
        // under Mono); the nested call is skipped.
        if (isCapturing) return;
        isCapturing = true;
        body.DrawToBitmap(mainImage, new System.Drawing.Rectangle(System.Drawing.Point.Empty, body.Size));
        isCapturing = false;
        // The overlay is invalidated so that it redraws with the newly captured image.
        Invalidate();
    }
    private bool isCapturing;
}
