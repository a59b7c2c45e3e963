namespace SpriteEditor;

/// <summary>
/// Borderless window that pops up at the Location it is given (screen coordinates) and closes
/// itself as soon as it loses activation, as when the user clicks elsewhere.
/// </summary>
internal class AdvancedPopover : AdvancedForm
{
    public AdvancedPopover()
    {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.Manual;
        ShowInTaskbar = false;
        ControlBox = false;
        MinimizeBox = false;
        MaximizeBox = false;
        KeyPreview = true;
    }

    protected override void OnDeactivate(EventArgs e)
    {
        base.OnDeactivate(e);
        Close();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Escape)
        {
            Close();
        }
    }
}
