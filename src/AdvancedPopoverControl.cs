namespace SpriteEditor;

/// <summary>
/// Invisible helper placed inside the control that opens a popover. It shows one popover at a
/// time, owned by the form it sits in, and reports when that popover has closed.
/// </summary>
internal class AdvancedPopoverControl : Control
{
    public bool IsShowing => popover != null;

    public event Action EvPopoverClosed = () => { };

    private AdvancedPopover? popover;

    public AdvancedPopoverControl()
    {
        Size = Size.Empty;
        TabStop = false;
    }

    /// <summary>
    /// Shows the popover, closing one that is still open first.
    /// </summary>
    public void ShowPopover(AdvancedPopover popover)
    {
        Close();
        this.popover = popover;
        popover.FormClosed += onPopoverClosed;
        popover.Show(FindForm());
    }

    public void Close()
    {
        popover?.Close();
    }

    private void onPopoverClosed(object? sender, FormClosedEventArgs e)
    {
        if (sender is AdvancedPopover closed)
        {
            closed.FormClosed -= onPopoverClosed;
            if (closed == popover)
            {
                popover = null;
            }
        }
        EvPopoverClosed();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) Close();
        base.Dispose(disposing);
    }
}
