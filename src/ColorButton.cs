/*
 * Paints a color swatch as a button and toggles a color picker popover that opens just below it. A
 * mouse press or the Enter key calls the same action. That action closes the popover if it is
 * showing, and otherwise opens a new one. A close raised by the popover sets a flag that swallows
 * the next action once. Entering the button with the mouse, or pressing Enter, clears that flag
 * first.
 */
using System;
using System.Drawing;

namespace SpriteEditor;

internal class ColorButton : AdvancedButton
{
    private AdvancedPopoverControl popoverCtrl;
    private NztkColor color = NztkColor.FromARGB(128, 255, 128, 0);
    /// <summary>
    /// This flag is set when the popover reports that it closed. The next action is then swallowed,
    /// so the click that arrives just after the close does not open the popover again.
    /// </summary>
    private bool isJustClosing = false;

    public ColorButton() : base(true)
    {
        popoverCtrl = new AdvancedPopoverControl();
        popoverCtrl.EvPopoverClosed += onPopoverClosed;

        Controls.Add(popoverCtrl);
    }

    private void doAction()
    {
        if (popoverCtrl.IsShowing)
        {
            popoverCtrl.Close();
            return;
        }
        else
        {
            if (isJustClosing)
            {
                isJustClosing = false;
                return;
            }
            var popover = new ColorPickerPopover();
            // The popover is placed in screen coordinates at the button's bottom-left corner.
            popover.Location = PointToScreen(new Point(0, Height));
            popoverCtrl.ShowPopover(popover);
        }
    }

    protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
    {
        if (keyData == System.Windows.Forms.Keys.Enter)
        {
            // Clearing the flag before acting makes Enter always toggle the popover, even straight
            // after a close.
            isJustClosing = false;
            doAction();
            return true;
        }
        return base.IsInputKey(keyData);
    }

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseDown(e);
        doAction();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        isJustClosing = false;
    }

    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        base.OnPaintBackground(e, args);

        GeneralPainter.ColorSample(
            e.Graphics,
            new RectangleF(0.5f, 0.5f, this.Width - 2, this.Height - 2),
            default(SqStyleDuoColor),
            color,
            true);
    }

    protected override void OnPaintBorder(System.Windows.Forms.PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        var gp = GraphicsPathGenerator.RoundedRectangle(new RectangleF(1, 1, this.Width - 3, this.Height - 3), this.CornerRadius);
        using (var pen = new Pen(args.Style.Back.ToColor()))
        {
            e.Graphics.DrawPath(pen, gp);
        }
        // The back-colored outline is drawn one pixel inside the edge, and the base border is
        // painted over it afterwards.
        base.OnPaintBorder(e, args);
    }

    private void onPopoverClosed()
    {
        isJustClosing = true;
    }
}
